using UnityEngine;

/// <summary>
/// ジャックポットデータ
/// </summary>
public class JackpotData
{
	// ジャックポット用コイン初期値
	private const float JACKPOT_NUM = 500.0f;

	// ソーシャルジャックポット用コイン初期値
	private const float SOCIAL_JACKPOT_NUM = 1000.0f;

	// ジャックポット用コイン
	private float m_JackpotNum;

	// ソーシャルジャックポット用コイン
	private float m_SocialJackpotNum;

	/// <summary>
	/// 取得ジャックポットタイプ
	/// </summary>
	public enum EGetJackpotType
	{
		/// <summary>
		/// Must stay 0: Load falls back to 0 when no type was saved, and Reset sets it.
		/// </summary>
		eTYPE_NONE = 0,
		eTYPE_JACKPOT,              // ジャックポット
		eTYPE_SOCIAL_JACKPOT,       // ソーシャルジャックポット

		eTYPE_NUM
	}

	// 取得したジャックポットタイプ
	private EGetJackpotType m_GetJackpotType;

	// 取得コイン数
	private int m_GetCoinNum;

	//----------------------------------------
	// プラグコイン作成用パラメータ
	//----------------------------------------

	// ボールの初期座標X
	private float m_PgcBallPosX;

	// ボールの初期座標Y
	private float m_PgcBallPosY;

	// ボールの初期座標Z
	private float m_PgcBallPosZ;

	// ボールの回転量X
	private float m_PgcBallRotateX;

	// ボールの回転量Y
	private float m_PgcBallRotateY;

	// ボールの回転量Z
	private float m_PgcBallRotateZ;

	// 台の回転量X
	private float m_PgcBoardRotateX;

	// 台の回転量Y
	private float m_PgcBoardRotateY;

	// 台の回転量Z
	private float m_PgcBoardRotateZ;

	// 台の移動速度
	private float m_PgcBoardSpeed;

	//----------------------------------------------------------------------
	// プロパティ
	//----------------------------------------------------------------------

	/// <summary>
	/// ジャックポットコイン数を取得・設定
	/// </summary>
	public float jackpotNum
	{
		set { m_JackpotNum = value; }
		get { return m_JackpotNum; }
	}

	/// <summary>
	/// ソーシャルジャックポットコイン数を取得・設定
	/// </summary>
	public float socialJackpotNum
	{
		set { m_SocialJackpotNum = value; }
		get { return m_SocialJackpotNum; }
	}

	/// <summary>
	/// 取得ジャックポットタイプを取得・設定
	/// </summary>
	public EGetJackpotType getJackpotType
	{
		set { m_GetJackpotType = value; }
		get { return m_GetJackpotType; }
	}

	/// <summary>
	/// 取得コイン数を取得・設定
	/// </summary>
	public int getCoinNum
	{
		set { m_GetCoinNum = value; }
		get { return m_GetCoinNum; }
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public JackpotData()
	{
		// Reset runs before the pools are set because it never touches them. It clears only the
		// won type and coin count and also resets the roulette and jackpot managers.
		Reset();

		m_JackpotNum = JACKPOT_NUM;
		m_SocialJackpotNum = SOCIAL_JACKPOT_NUM;
	}

	/// <summary>
	/// ローカル保存したデータを読み込む
	/// </summary>
	public void Load()
	{
		// A missing key loads as the same 500 or 1000 the constructor sets, so a fresh save
		// starts with the initial pools.
		m_JackpotNum = McPrefs.GetFloat("JackpotCoinNum", JACKPOT_NUM);
		m_SocialJackpotNum = McPrefs.GetFloat("SocialJackpotCoinNum", SOCIAL_JACKPOT_NUM);
		// The stored int is cast back without a range check. Reordering EGetJackpotType changes
		// what already saved ids mean.
		m_GetJackpotType = (JackpotData.EGetJackpotType)McPrefs.GetInt("GetJackpotTypeId", 0);
		m_GetCoinNum = McPrefs.GetInt("GetCoinNum", 0);

		// ルーレットのデータを読み込む
		if (RouletteManager.Instance() != null) {
			RouletteManager.Instance().Load();
		}

		// ジャックポットのデータを読み込む
		if (JackPotManager.Instance() != null) {
			JackPotManager.Instance().Load();
		}
	}

	/// <summary>
	/// ローカルデータの保存
	/// </summary>
	public void Save()
	{
		// These keys must match the ones read in Load.
		McPrefs.SetFloat("JackpotCoinNum", m_JackpotNum);
		McPrefs.SetFloat("SocialJackpotCoinNum", m_SocialJackpotNum);
		McPrefs.SetInt("GetJackpotTypeId", (int)m_GetJackpotType);
		McPrefs.SetInt("GetCoinNum", m_GetCoinNum);

		// ルーレットのデータを保存
		if (RouletteManager.Instance() != null) {
			RouletteManager.Instance().Save();
		}

		// ジャックポットのデータを保存
		if (JackPotManager.Instance() != null) {
			JackPotManager.Instance().Save();
		}
	}

	/// <summary>
	/// ジャックポット情報のリセット
	/// </summary>
	public void Reset()
	{
		m_GetJackpotType = EGetJackpotType.eTYPE_NONE;
		m_GetCoinNum = 0;

		// ルーレット情報のリセット
		if (RouletteManager.Instance() != null) {
			RouletteManager.Instance().Reset();
		}

		// ジャックポット情報のリセット
		if (JackPotManager.Instance() != null) {
			JackPotManager.Instance().Reset();
		}
	}

	/// <summary>
	/// ジャックポットのコイン数を取得
	/// </summary>
	/// <param name="num">コイン数</param>
	public void SetGetCoinNum(int num)
	{
		// This both records the amount and grants it to the player, so calling it twice pays
		// twice. Nothing is saved here.
		m_GetCoinNum = num;

		// コインを付与
		DataManager.Instance().playerData.AddBonusCoin(num);
	}
}
