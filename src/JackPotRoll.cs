/*
 * Spins this object about its z axis at a speed that decays every frame down to a floor of 5
 * degrees per second, and persists the rotation and speed through McPrefs. Awake sets a speed of
 * 50 and an attenuation of 0.999. Start randomizes the z angle unless quitSceneName is "jackpot".
 * Load, Save and Reset restore, write or reinitialize the rotation and speed; attenuation is never
 * saved.
 */
using UnityEngine;
using System;

public class JackPotRoll : MonoBehaviour
{
    public float m_RotationSpeed;
    public float m_Attenuation;

    public void Load()
    {
        float[] rotation = new float[4];
        for (int i = 0; i < 4; i++)
        {
            // A missing w reads as 1, so a first Load gives the identity rotation.
            rotation[i] = McPrefs.GetFloat("JackpotRollRotation" + i, i == 3 ? 1.0f : 0.0f);
        }
        transform.localRotation = new Quaternion(rotation[0], rotation[1], rotation[2], rotation[3]);

        m_RotationSpeed = McPrefs.GetFloat("JackpotRollSpeed", 0.0f);
    }

    public void Save()
    {
        McPrefs.SetFloat("JackpotRollRotation" + 0, transform.localRotation.x);
        McPrefs.SetFloat("JackpotRollRotation" + 1, transform.localRotation.y);
        McPrefs.SetFloat("JackpotRollRotation" + 2, transform.localRotation.z);
        McPrefs.SetFloat("JackpotRollRotation" + 3, transform.localRotation.w);
        McPrefs.SetFloat("JackpotRollSpeed", m_RotationSpeed);
    }

    public void Reset()
    {
        //穴部の初期化
        transform.localRotation = Quaternion.identity;
        m_RotationSpeed = 50f;
    }

	void Awake ()
    {
        //初期速度
        m_RotationSpeed = 50f;
        //減衰率
        m_Attenuation = 0.999f;
	}

	// Use this for initialization
    void Start()
    {
        // QuitSceneが「jackpot」でないときだけ
        if (DataManager.Instance().quitSceneName != "jackpot")
        {
            System.Random rnd = new System.Random();
            Vector3 euler = transform.rotation.eulerAngles;
            // Next() is never negative, so the z angle is a whole number from 0 to 359.
            euler.z = rnd.Next() % 360;
            transform.rotation = Quaternion.Euler(euler);
        }
    }
	
	void Update ()
    {
        Vector3 euler = transform.rotation.eulerAngles;
        // Speed is in degrees per second because it is scaled by deltaTime.
        euler.z += m_RotationSpeed * Time.deltaTime;
        transform.rotation = Quaternion.Euler(euler);

        // The decay is applied per frame, so it depends on frame rate: at 0.999 the speed halves
        // in about 693 frames.
        m_RotationSpeed *= m_Attenuation;
        // Floor value: the spin never slows below 5 degrees per second.
        if (m_RotationSpeed <= 5f)
        {
            m_RotationSpeed = 5f;
        }
	}
}
