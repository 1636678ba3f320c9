/*
 * Each physics step, moves the wall from its start position toward the world origin in proportion
 * to WallManager's position ratio. A ratio of 0 leaves it at the start, and 1 puts it at the
 * origin.
 */
using UnityEngine;

public class WallRight : MonoBehaviour
{
	private Vector3 m_BasePos;
	private WallManager m_WallManager;
	
	void Awake()
	{
		m_WallManager = GameObject.Find("wall_manager").GetComponent<WallManager>();
	}
	
	// Use this for initialization
	void Start ()
	{
		m_BasePos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void FixedUpdate()
	{
		float positionRatio = m_WallManager.GetPositionRatio();
		
		Vector3 basePos;
		basePos.x = m_BasePos.x;
		basePos.y = m_BasePos.y;
		basePos.z = m_BasePos.z;
		
		Vector3 destPos = new Vector3(0.0f, 0.0f, 0.0f);
		
		Vector3 moveValue = destPos - basePos;
		
		Vector3 newMovePos;
		newMovePos.x = moveValue.x * positionRatio;
		newMovePos.y = moveValue.y * positionRatio;
		newMovePos.z = moveValue.z * positionRatio;
		
		// For example, a start x of 6 with ratio 0.25 gives x 4.5.
		this.rigidbody.MovePosition(m_BasePos + newMovePos);
	}
}
