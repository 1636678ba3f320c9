/*
 * Saves, restores and resets the jackpot ball's local pose and rigidbody motion through McPrefs.
 * Save writes position, rotation, velocity and angular velocity one component per key, a prefix
 * plus an index, and Load reads the same keys back in the same component order, so the two must
 * keep matching prefixes and indices. Reset ignores the saved state: it moves the ball to the
 * world pose of the scene object named ball_position and relaunches it with m_BallInitVelocity.
 */
using UnityEngine;

public class JackPotBall : MonoBehaviour
{
    /// <summary>
    /// Velocity that Reset gives the ball, by default 3 units per second along +y; as a public
    /// field it can be set per instance in the Inspector.
    /// </summary>
    public Vector3 m_BallInitVelocity = new Vector3(0f, 3f, 0f);

    /// <summary>
    /// Keys not yet saved read as 0, so a first Load gives the origin and zero velocity; the
    /// rotation's w reads as 1, so it gives the identity rotation.
    /// </summary>
    public void Load()
    {
        float[] pos = new float[3];
        for (int i = 0; i < 3; i++)
        {
            pos[i] = McPrefs.GetFloat("JackpotBallPosition" + i, 0.0f);
        }
        // Restores the local position, matching Save, which writes localPosition rather than the
        // world position.
        transform.localPosition = new Vector3(pos[0], pos[1], pos[2]);

        float[] rotation = new float[4];
        for (int i = 0; i < 4; i++)
        {
            rotation[i] = McPrefs.GetFloat("JackpotBallRotation" + i, i == 3 ? 1.0f : 0.0f);
        }
        // The four stored components are used as they are, with no normalization.
        transform.localRotation = new Quaternion(rotation[0], rotation[1], rotation[2], rotation[3]);

        float[] velocity = new float[3];
        for (int i = 0; i < 3; i++)
        {
            velocity[i] = McPrefs.GetFloat("JackpotBallVelocity" + i, 0.0f);

        }
        rigidbody.velocity = new Vector3(velocity[0], velocity[1], velocity[2]);

        float[] angleVelocity = new float[3];
        for (int i = 0; i < 3; i++)
        {
            angleVelocity[i] = McPrefs.GetFloat("JackpotBallAngleVelocity" + i, 0.0f);
        }
        rigidbody.angularVelocity = new Vector3(angleVelocity[0], angleVelocity[1], angleVelocity[2]);
    }

    public void Save()
    {
        // Each component has its own key, so y goes under "JackpotBallPosition1"; Load reads the
        // same suffixes 0 to 2 back in x, y, z order.
        McPrefs.SetFloat("JackpotBallPosition" + 0, transform.localPosition.x);
        McPrefs.SetFloat("JackpotBallPosition" + 1, transform.localPosition.y);
        McPrefs.SetFloat("JackpotBallPosition" + 2, transform.localPosition.z);

        McPrefs.SetFloat("JackpotBallRotation" + 0, transform.localRotation.x);
        McPrefs.SetFloat("JackpotBallRotation" + 1, transform.localRotation.y);
        McPrefs.SetFloat("JackpotBallRotation" + 2, transform.localRotation.z);
        McPrefs.SetFloat("JackpotBallRotation" + 3, transform.localRotation.w);

        McPrefs.SetFloat("JackpotBallVelocity" + 0, rigidbody.velocity.x);
        McPrefs.SetFloat("JackpotBallVelocity" + 1, rigidbody.velocity.y);
        McPrefs.SetFloat("JackpotBallVelocity" + 2, rigidbody.velocity.z);

        McPrefs.SetFloat("JackpotBallAngleVelocity" + 0, rigidbody.angularVelocity.x);
        McPrefs.SetFloat("JackpotBallAngleVelocity" + 1, rigidbody.angularVelocity.y);
        McPrefs.SetFloat("JackpotBallAngleVelocity" + 2, rigidbody.angularVelocity.z);
    }

    /// <summary>
    /// Unlike Load and Save, Reset sets world position and rotation, taken from a scene marker.
    /// </summary>
    public void Reset()
    {
        GameObject ball_position = GameObject.Find("ball_position");

        // If no object named ball_position is found, the ball's pose and motion are left
        // unchanged.
        if (ball_position != null)
        {
            //ボールの初期化
            transform.position = ball_position.transform.position;
            transform.rotation = ball_position.transform.rotation;
            rigidbody.velocity = m_BallInitVelocity;
            // Clears any spin so that only m_BallInitVelocity drives the relaunch.
            rigidbody.angularVelocity = new Vector3(0, 0, 0);
        }
    }

	// Use this for initialization
	void Start ()
    {
	}

	// Update is called once per frame
	void Update ()
    {
	}
}
