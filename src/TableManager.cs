/*
 * Bumps the table up and back once when StartVibrate is called, and otherwise pins it to the
 * position it had in Awake. StartVibrate also wakes each coin rigidbody directly under
 * DataManager's coins object so that resting coins respond.
 */
using UnityEngine;

public class TableManager : MonoBehaviour
{
	////////////////////////////////////////////////
	// 定数.
	////////////////////////////////////////////////
	// 移動量.
	private const float UP_OFFSET = 1.0f;
	// 移動時間.
	private const float UP_TIME = 0.25f;

	////////////////////////////////////////////////
	// メンバ変数.
	////////////////////////////////////////////////
	
	// 時間加算.
	private float m_Time;
	// 初期位置.
	private Vector3 m_InitPosition;
	// 上昇フラグ.
	private bool m_IsUp;

	private void Awake()
	{
		m_Time = 0.0f;
	
		m_InitPosition = transform.position;
		m_IsUp = false;
	}

	// Use this for initialization
	private void Start()
	{

	}
	
	// Update is called once per frame
	private void Update()
	{
		if (m_IsUp)
		{
			// 時間進める.
			m_Time += Time.deltaTime;

			if (m_Time < UP_TIME)
			{
				float t = m_Time / UP_TIME;
				// A half sine: the offset rises from 0 to UP_OFFSET at 0.125 s and returns to 0 at
				// 0.25 s; at 0.0625 s, t is 0.25 and the offset is about 0.71.
				float offset_y = UP_OFFSET * Mathf.Sin(Mathf.PI  * t); 
				// Y方向に移動する情報を加算で保持.
				transform.position = m_InitPosition + new Vector3(0.0f, offset_y, 0.0f);
			}
			else
			{
				transform.position = m_InitPosition;
				m_IsUp = false;
			}
		}
		else
		{
			// Resetting every frame overrides any other movement of the table.
			transform.position = m_InitPosition;
		}
	}

	// 振動開始.
	public void StartVibrate()
	{
		m_IsUp = true;
		m_Time = 0.0f;

        // テーブル上のコインたちは起こさないとおかしくなる.
        GameObject coins = DataManager.Instance().coins;
        for( int i = 0; i < coins.transform.childCount; ++i )
        {
            Transform coin = coins.transform.GetChild( i );
            // Only direct children of the coins object are woken.
            coin.rigidbody.WakeUp();
        }
    }
}
