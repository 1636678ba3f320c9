/*
 * One friend news entry: InfoData's title, time, priority and link type, plus a category and a
 * snapshot of a card with its id, level, skill level and skill experience. Save and Load store
 * each field in McPrefs under a key made of a field name and an index, so one index names one
 * stored entry. Copy makes a new entry through the public properties, and it also copies
 * linkInfoID, which Save and Load leave out. GetCardData turns the card snapshot into a CardData
 * with its parameters calculated.
 */
using UnityEngine;

/// <summary>
/// フレンド情報.
/// </summary>
public class FriendInfoData : InfoData {
	/// <summary>
	/// -1 from the constructor; Load gives 0 when the key is missing.
	/// </summary>
	int								m_UniqueId;					// ユニークID.
	ECategoryType					m_CategoryType;				// カテゴリータイプ.
	int								m_CardId;					// カードID.
	int								m_CardLevel;				// カードレベル.
	int								m_SkillLevel;				// スキルレベル.
	int								m_SkillExp;					// スキル経験値.

	public FriendInfoData() {
		// Defaults are 1970-01-01 00:00:00, priority 10 and unique id -1; Load uses 0 for missing
		// keys instead, so a missing entry gives year 0 and priority 0.
		m_Title							= string.Empty;
		m_Year							= 1970;
		m_Month							= 1;
		m_Day							= 1;
		m_Hour							= 0;
		m_Minute						= 0;
		m_Second						= 0;
		m_Priority						= 10;
		m_LinkType						= EInfoLinkType.eTYPE_NONE;
		m_UniqueId						= -1;
		m_CategoryType					= ECategoryType.eTYPE_NONE;
		m_CardId						= 0;
		m_CardLevel						= 0;
		m_SkillLevel					= 0;
		m_SkillExp						= 0;
	}

	/// <summary>ユニークID.</summary>
	public int uniqueId {
		get {
			return m_UniqueId;
		}
		set {
			m_UniqueId = value;
		}
	}
	
	/// <summary>カテゴリータイプ.</summary>
	public ECategoryType categoryType {
		get {
			return m_CategoryType;
		}
		set {
			m_CategoryType = value;
		}
	}
	
	/// <summary>カードID.</summary>
	public int cardId {
		get {
			return m_CardId;
		}
		set {
			m_CardId = value;
		}
	}
	
	/// <summary>カードのレベル.</summary>
	public int cardLevel {
		get {
			return m_CardLevel;
		}
		set {
			m_CardLevel = value;
		}
	}

	/// <summary>カードのスキルレベル.</summary>
	public int skillLevel {
		get {
			return m_SkillLevel;
		}
		set {
			m_SkillLevel = value;
		}
	}

	/// <summary>カードのスキル経験値.</summary>
	public int skillExp {
		get {
			return m_SkillExp;
		}
		set {
			m_SkillExp = value;
		}
	}

	/// <summary>
	/// ロード.
	/// </summary>
	/// <param name="index">インデックス.</param>
	public void Load(int index) {
		// Keys join a field name and the index; for example, index 3 gives "FriendInfoTitle3".
		m_Title							= McPrefs.GetString("FriendInfoTitle" + index.ToString(), string.Empty);
		m_Year							= McPrefs.GetInt("FriendInfoYear" + index.ToString(), 0);
		m_Month							= McPrefs.GetInt("FriendInfoMonth" + index.ToString(), 0);
		m_Day							= McPrefs.GetInt("FriendInfoDay" + index.ToString(), 0);
		m_Hour							= McPrefs.GetInt("FriendInfoHour" + index.ToString(), 0);
		m_Minute						= McPrefs.GetInt("FriendInfoMinute" + index.ToString(), 0);
		m_Second						= McPrefs.GetInt("FriendInfoSecond" + index.ToString(), 0);
		m_Priority						= McPrefs.GetInt("FriendInfoPriority" + index.ToString(), 0);
		// The stored int is cast to the enum without a range check.
		m_LinkType						= (EInfoLinkType)McPrefs.GetInt("FriendInfoLinkType" + index.ToString(), 0);
		m_UniqueId						= McPrefs.GetInt("FriendInfoUniqueId" + index.ToString(), 0);
		// Read back as a raw int, so the numbers in ECategoryType must stay as they are for saved
		// entries to load correctly.
		m_CategoryType					= (ECategoryType)McPrefs.GetInt("FriendInfoCategoryType" + index.ToString(), 0);
		m_CardId						= McPrefs.GetInt("FriendInfoCardId" + index.ToString(), 0);
		m_CardLevel						= McPrefs.GetInt("FriendInfoCardLevel" + index.ToString(), 0);
		m_SkillLevel					= McPrefs.GetInt("FriendInfoSkillLevel" + index.ToString(), 0);
		m_SkillExp						= McPrefs.GetInt("FriendInfoSkillExp" + index.ToString(), 0);
	}

	/// <summary>
	/// セーブ.
	/// </summary>
	/// <param name="index">インデックス.</param>
	public void Save(int index) {
		// Writes the same keys Load reads, replacing whatever entry was stored at this index.
		McPrefs.SetString("FriendInfoTitle" + index.ToString(), m_Title);
		McPrefs.SetInt("FriendInfoYear" + index.ToString(), m_Year);
		McPrefs.SetInt("FriendInfoMonth" + index.ToString(), m_Month);
		McPrefs.SetInt("FriendInfoDay" + index.ToString(), m_Day);
		McPrefs.SetInt("FriendInfoHour" + index.ToString(), m_Hour);
		McPrefs.SetInt("FriendInfoMinute" + index.ToString(), m_Minute);
		McPrefs.SetInt("FriendInfoSecond" + index.ToString(), m_Second);
		McPrefs.SetInt("FriendInfoPriority" + index.ToString(), m_Priority);
		// Enums are saved as their int values, which Load casts back.
		McPrefs.SetInt("FriendInfoLinkType" + index.ToString(), (int)m_LinkType);
		McPrefs.SetInt("FriendInfoUniqueId" + index.ToString(), m_UniqueId);
		McPrefs.SetInt("FriendInfoCategoryType" + index.ToString(), (int)m_CategoryType);
		McPrefs.SetInt("FriendInfoCardId" + index.ToString(), m_CardId);
		McPrefs.SetInt("FriendInfoCardLevel" + index.ToString(), m_CardLevel);
		McPrefs.SetInt("FriendInfoSkillLevel" + index.ToString(), m_SkillLevel);
		McPrefs.SetInt("FriendInfoSkillExp" + index.ToString(), m_SkillExp);
	}

	/// <summary>
	/// コピー.
	/// </summary>
	public FriendInfoData Copy() {
		// A new object starts from constructor defaults, and then each field below is overwritten.
		FriendInfoData data = new FriendInfoData();

		data.title = m_Title;
		data.year = m_Year;
		data.month = m_Month;
		data.day = m_Day;
		data.hour = m_Hour;
		data.minute = m_Minute;
		data.second = m_Second;
		data.priority = m_Priority;
		data.linkType = m_LinkType;
		// Copied here even though Save and Load do not store it.
		data.linkInfoID = m_LinkInfoID;
		data.uniqueId = m_UniqueId;
		data.categoryType = m_CategoryType;
		data.cardId = m_CardId;
		data.cardLevel = m_CardLevel;
		data.skillLevel = m_SkillLevel;
		data.skillExp = m_SkillExp;

		return data;
	}

	/// <summary>
	/// カードデータを取得.
	/// </summary>
	/// <returns>カード情報.</returns>
	public CardData GetCardData() {
		// A fresh CardData; this entry's fields are not changed.
		CardData data = new CardData();
		
		// The card id and level come from this entry, and the second argument is fixed at 0.
		data.SetCardData(m_CardId, 0, m_CardLevel);

		// カードパラメータを計算.
		data.CalcParam();

		// スキルを設定.
		data.skillLevel = m_SkillLevel;
		// The skill values are set after CalcParam has run.
		data.skillExp = m_SkillExp;
		
		return data;
	}

	/// <summary>カテゴリータイプ.</summary>
	public enum ECategoryType {
		/// <summary>
		/// Values are explicit and saved as ints, so changing a number changes what saved entries
		/// mean.
		/// </summary>
		eTYPE_NONE						= 0,						// ヌルタイプ.
		eTYPE_HIT_SJP					= 1,						// SJポット抽選獲得.
		eTYPE_GET_RARE_CARD				= 2,						// レアカードゲット.
		eTYPE_FRIEND_COOP				= 3,						// フレンド助っ人.
		eTYPE_GREETING					= 4,						// あいさつ.
		eTYPE_DEFEAT_BOSS				= 5,						// ボス撃破.
		eTYPE_FRIEND_APPROVAL			= 6,						// フレンド承認.
		eTYPE_INVITE_START				= 7,						// 招待開始.
		eTYPE_INVITE_BONUS				= 8,						// 招待ボーナス.
		eTYPE_EVENT_PROGRESS			= 9,						// イベント進捗.
		/// <summary>
		/// Equals 10, the count of categories 0 through 9.
		/// </summary>
		eTYPE_NUM						= 10,						// 数.
	};
}
