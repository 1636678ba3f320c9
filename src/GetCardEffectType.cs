/*
 * Holds one reward entry for a get-card effect: which kind of thing was obtained, plus an integer
 * parameter stored with it. A new instance starts empty, with eTYPE_NONE and 0, and both fields
 * can be read and written through the properties.
 */
using UnityEngine;

public class GetCardEffectType
{
	public enum EGetType
	{
		eTYPE_NONE = -1,			// なし
		eTYPE_CARD = 0,				// 新しいカードが入手
		eTYPE_STAR,					// ポイント入手
		eTYPE_COIN,					// コイン入手
		eTYPE_GACHA_TICKET_1,		// ガチャ券(青)入手
		eTYPE_GACHA_TICKET_2,		// ガチャ券(緑)入手
		eTYPE_GACHA_TICKET_3,		// ガチャ券(黄)入手
		eTYPE_GACHA_TICKET_4,		// ガチャ券(紫)入手
		eTYPE_GACHA_TICKET_5,		// ガチャ券(赤)入手
		eTYPE_GACHA_TICKET_6,		// ガチャ券(ミッション限定)入手
		eTYPE_GACHA_TICKET_7,		// ガチャ券(メダル)入手
		eTYPE_GACHA_TICKET_8,		// ガチャ券(クリア20演出視聴報酬)入手
		eTYPE_GACHA_TICKET_9,		// ガチャ券(ニコ生ログボ)入手
		eTYPE_GACHA_TICKET_10,		// ガチャ券(ニコ生ログボ初回)入手

		/// <summary>
		/// Equals the number of real entries, because eTYPE_NONE is -1 and counting starts at
		/// eTYPE_CARD = 0; here that is 13.
		/// </summary>
		eTYPE_NUM
	}

	//=========================================================================
	// メンバ変数定義
	//=========================================================================
	private EGetType 	m_GetType;
	/// <summary>
	/// No range checks are made; any integer may be stored.
	/// </summary>
	private int 		m_Param;

	//=========================================================================
	// プロパティ
	//=========================================================================
	public EGetType getType {
		get { return m_GetType; }
		set { m_GetType = value; }
	}

	public int param {
		get { return m_Param; }
		set { m_Param = value; }
	}

	//=========================================================================
	// メンバ関数
	//=========================================================================
	// コンストラクタ
	public GetCardEffectType()
	{
		m_GetType = EGetType.eTYPE_NONE;
		m_Param = 0;
	}

	~GetCardEffectType()
	{
	}
}
