using UnityEngine;

//=========================================
// コインクラス
//=========================================
public class ProgressCoin : MonoBehaviour
{
	/// <summary>
	/// 増減する数字
	/// </summary>
	private int m_Coin;

	// コイン回復制御用時間
	private float m_RecoverTime;

	/// <summary>
	/// コインが規定枚数あるかのフラグ
	/// </summary>
	public bool isSubContinue
	{
		get
		{
			return m_IsSubContinue;
		}
	}
	private bool m_IsSubContinue;

	void Start()
	{
		// コインの最大値を表示
		m_Coin = 5;
		// The displayed count starts at most at 5 and never above the real coin total.
		if( DataManager.Instance().playerData.coin <= m_Coin ){
			m_Coin = DataManager.Instance().playerData.coin;
		}

		// 回復時間を初期化
		m_RecoverTime = 0.0f;

		m_IsSubContinue = ( m_Coin >= 5 );
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// pause中は動かないことに
		if( PauseManager.IsPause( 1022 ) ){
			return;
		}
		int trueCoin = DataManager.Instance().playerData.coin;
		bool isAccele = false;

		// 加速時間の更新
		if( DataManager.Instance().playerData.acceleReloadTime > 0.0f ){
			DataManager.Instance().playerData.acceleReloadTime -= Time.deltaTime;
			isAccele = true;
			if( DataManager.Instance().playerData.acceleReloadTime <= 0.0f ){
				DataManager.Instance().playerData.acceleReloadTime = 0.0f;
				isAccele = false;
			}
		}

		// 回復処理
		if (m_Coin < 5 && m_RecoverTime > 0.0f )
		{
			// Refill runs only while the display is below 5 and a timer is armed. Each expiry adds
			// at most one coin, and only if the real total allows it.
			m_RecoverTime -= Time.deltaTime * 1.0f;
			if (m_RecoverTime <= 0.0f)
			{
				//実際のコインが足りていればコインを増加
				if( m_Coin + 1 <= trueCoin ){
					m_Coin++;
				}

				// 加速中なら速く回復させる
				if( isAccele ){
					m_RecoverTime = 0.08f;
				}else{
					// コインを回復
					m_RecoverTime = 0.2f;
				}

				// 規定枚数未満ならバトル開始不可にする
				if (m_Coin < 5)
				{
					// isSubContinue becomes true only when the displayed count reaches 5. Until
					// the first refill tick it keeps the value set in Start.
					m_IsSubContinue = false;
				}
				else
				{
					m_IsSubContinue = true;
				}
			}
		}
		// 止まってて尚且つ増えるときはリカバリータイムを回復
		if (trueCoin > m_Coin && m_RecoverTime <= 0.0f)
		{
			if( isAccele ){
				m_RecoverTime = 0.02f;
			}else{
				m_RecoverTime = 0.2f;
			}
		}
	}

	/// <summary>
	/// 数値を返す
	/// </summary>
	/// <returns>数値</returns>
	public int GetCoin()
	{
		return m_Coin;
	}

	/// <summary>
	/// 減算
	/// </summary>
	/// <param name="sub">減算する値</param>
	public void SubCoin( int sub = 1 )
	{
		m_Coin -= sub;
		// Spending a coin delays the refill by 0.3 s, or 0.12 s while boosted (0.3 / 2.5). m_Coin
		// is not clamped, so it can go negative.
		m_RecoverTime = 0.3f;

		if( DataManager.Instance().playerData.acceleReloadTime > 0.0f ){
			m_RecoverTime /= 2.5f;
		}
	}
}
