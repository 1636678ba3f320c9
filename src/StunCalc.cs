/*
 * Holds combo, hit, stun and critical values set by callers; Calc derives a stun score from the
 * hit count alone.
 */
using UnityEngine;
////////////////////////////////////////////////////////////////////
// スタン計算クラス
////////////////////////////////////////////////////////////////////
public class StunCalc
{
	const int BASIC_POINT = 100;
	const float BASIC_POINT_F = 100;
	const int HIT_BONUS_MAX = 6;

	private int 	m_ComboNum;			//コンボ数
	private int 	m_HitNum;			//ヒット数
	private int		m_StunNum;			//スタン値
	private bool	m_IsCritical;		//クリティカルON／OFF

    //--------------------------------------------------------
    // プロパティ
    //--------------------------------------------------------
	public int comboNum{
		set { m_ComboNum = value;}
		get { return m_ComboNum;}
	}

	public int hitNum{
		set { m_HitNum = value;}
		get { return m_HitNum;}
	}
	
	public int stunNum{
		set { m_StunNum = value;}
		get { return m_StunNum;}
	}

	public bool isCritical{
		set { m_IsCritical = value;}
		get { return m_IsCritical;}
	}

	//--------------------------------------------------------
    // コンストラク
    //--------------------------------------------------------
    public StunCalc()
    {
    }

	//--------------------------------------------------------
    // デストラクタ
    //--------------------------------------------------------
    ~StunCalc()
    {
    }

	//--------------------------------------------------------
    // 計算
    //--------------------------------------------------------
	public float Calc()
	{
		float totalPoint = 0;
		// The score is 100 × (1 + (0.5 × (hits − 1))^1.6), with hits capped at 6. So 1 hit gives
		// 100, 3 hits give 200, and 6 or more give about 533. A hit count below 1 makes the base
		// negative, and Pow with this non-integer exponent then returns NaN.
		int hitbon = m_HitNum;
		
		// ヒット数ボーナスの上限
		if(hitbon > HIT_BONUS_MAX) hitbon = HIT_BONUS_MAX;
		
		//計算式
        totalPoint =  BASIC_POINT_F * (1 + Mathf.Pow((128.0f * (hitbon-1) / 256.0f), 1.6f));
		return totalPoint;
	}

}
