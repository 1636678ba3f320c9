/*
 * Holds card catalogue records and parses them from a tab-separated text asset. A record covers
 * identifiers, rarity, attribute, type, cost, growth type, minimum and maximum HP, attack and
 * defense, skill IDs, sell price, composition experience, evolution links, event ID and sex. Load
 * creates each record with constructor defaults and writes every mapped cell through the setters,
 * using ECardDataType as the column map. Name and description are not read from the table;
 * cardName and text look them up in TextData by adding a fixed offset to the card ID, so cardId
 * must be set before either is read. Empty cells are turned into "0" before parsing.
 */
using UnityEngine;
using System;


/// <summary>
/// [Database:Card] カード図鑑データベース
/// </summary>
public class DatabaseCard
{
	/// <summary>
	/// 性別区分
	/// </summary>
	public enum ESexType
	{
		/// <summary>
		/// This is the default for new records. Load replaces it with the integer in the last table
		/// column, cast to this type with no range check.
		/// </summary>
		eSEX_NONE = 0,		// 未定

		eSEX_MAN,			// 男
		eSEX_WOMAN,			// 女
		eSEX_UNKNOWN,		// 不明

		/// <summary>
		/// Equals 4. Load does not use it, so a loaded sex value of 4 or more is stored anyway.
		/// </summary>
		eSEX_NUM
	};
	
	/// <summary>
	/// カードデータの種類
	/// </summary>
	private enum ECardDataType
	{
		// カードID
		eTYPE_CARD_ID = 0,
		// 図鑑ID
		eTYPE_BOOK_ID,
		// カード名
		eTYPE_CARD_NAME,
		// レアリティ
		eTYPE_RARITY,
		// 属性
		eTYPE_ATTRIBUTE,
		// タイプ
		eTYPE_TYPE,
		// コスト
		eTYPE_COST,
		// 初期状態：0、中成長：1、終盤成長：2
		eTYPE_GROWTH_TYPE,
		// HPMin
		eTYPE_HP_MIN,
		// ATKMin
		eTYPE_ATTACK_MIN,
		// DEFMin
		eTYPE_DEFENSE_MIN,
		// HPMax
		eTYPE_HP_MAX,
		// ATKMax
		eTYPE_ATTACK_MAX,
		// DEFMax
		eTYPE_DEFENSE_MAX,
		// スキルID（アクティブ）
		eTYPE_ACTIVE_SKILL_ID,
		// スキルID（パッシブ）
		eTYPE_PASSIVE_SKILL_ID,
		// 売却
		eTYPE_SELL,
		// 合成経験値
		eTYPE_COMPOSITION_EXP,
		// 進化の際、次のcardID
		eTYPE_NEXT_CARD_ID,
		// 素材カードグループID
		eTYPE_MATERIAL_CARD_GROUP_ID,
		// エレメントカードのID
		eTYPE_ELEMENT_CARD_ID,
		// 進化ランク
		eTYPE_EVOLUTION_RANK,
		// このカードに関係するイベントのID
		eTYPE_EVENT_ID,
		// テキスト
		eTYPE_TEXT,
		// 性別
		eTYPE_SEX,

		/// <summary>
		/// Equals 25; the members above take columns 0 through 24 in order, with the sex column
		/// last at 24. Load casts the column index to this type, so adding a member anywhere but
		/// just before eTYPE_NUM shifts the later columns.
		/// </summary>
		eTYPE_NUM
	}
	
	/// <summary>
	/// カードID
	/// </summary>
	private int m_CardId;

	/// <summary>
	/// 図鑑ID
	/// </summary>
	private int m_BookId;
	
	/// <summary>
	/// レアリティ
	/// </summary>
	private CommonDefine.ECardRarity m_Rarity;
	
	/// <summary>
	/// 属性
	/// </summary>
	private CommonDefine.EAttribute m_Attribute;
	
	/// <summary>
	/// 種類
	/// </summary>
	private CommonDefine.EType m_Type;
	
	/// <summary>
	/// コスト
	/// </summary>
	private int m_Cost;
	
	/// <summary>
	/// 初期状態：0、中成長：1、終盤成長：2
	/// </summary>
	private CardData.EGrowthType m_GrowthType;
	
	/// <summary>
	/// 初期HP
	/// </summary>
	private int m_HpMin;
	
	/// <summary>
	/// 初期ATTACK
	/// </summary>
	private int m_AttackMin;
	
	/// <summary>
	/// 初期DEFENSE
	/// </summary>
	private int m_DefenseMin;
	
	/// <summary>
	/// 終了時期HP
	/// </summary>
	private int m_HpMax;
	
	/// <summary>
	/// 終了時期ATTACK
	/// </summary>
	private int m_AttackMax;
	
	/// <summary>
	/// 終了時期DEFENSE
	/// </summary>
	private int m_DefenseMax;
	
	/// <summary>
	/// アクティブスキルID
	/// </summary>
	private int m_ActiveSkillId;
	
	/// <summary>
	/// パッシブスキルID
	/// </summary>
	private int m_PassiveSkillId;

	/// <summary>
	/// 売却価格
	/// </summary>
	private int m_Sell;

	/// <summary>
	/// 合成レベルアップ経験値
	/// </summary>
	private int m_CompositionExp;

	/// <summary>
	/// 進化の際の次のカードID
	/// </summary>
	private int m_NextCardId;

	/// <summary>
	/// 素材カードグループID
	/// </summary>
	private int m_MaterialCardGroupId;

	/// <summary>
	/// 属性カードのID
	/// </summary>
	private int m_ElementCardId;
	
	/// <summary>
	/// 進化段階
	/// </summary>
	private int m_EvolutionRank;

	/// <summary>
	///	関係するイベントのID
	/// </summary>
	private int m_EventId;

	/// <summary>
	///	性別区分
	/// </summary>
	private ESexType m_SexType;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public DatabaseCard()
	{
		// IDs start at -1 and stats at 0. These defaults survive only for columns missing from a
		// short row, since Load turns empty cells into "0" and assigns them.
		m_CardId = -1;
		m_BookId = -1;
		m_Rarity = CommonDefine.ECardRarity.eRARITY_NONE;
		m_Attribute = CommonDefine.EAttribute.eATTR_NONE;
		m_Type = CommonDefine.EType.eTYPE_NONE;
		m_Cost = 0;
		m_GrowthType = CardData.EGrowthType.eGROWTH_TYPE_EARLY;
		m_HpMin = 0;
		m_AttackMin = 0;
		m_DefenseMin = 0;
		m_HpMax = 0;
		m_AttackMax = 0;
		m_DefenseMax = 0;
		m_ActiveSkillId = 0;
		m_PassiveSkillId = 0;
		m_Sell = 0;
		m_CompositionExp = 0;
		m_NextCardId = 0;
		m_MaterialCardGroupId = 0;
		m_ElementCardId = 0;
		// Evolution rank defaults to 1, but an empty rank cell in the table loads as 0, not 1,
		// because the blank is replaced with "0" before parsing.
		m_EvolutionRank = 1;
		m_EventId = 0;
		m_SexType = ESexType.eSEX_NONE;
	}
	
	/// <summary>
	/// カードID
	/// </summary>
	public int cardId
	{
		// This is also the key for cardName and text, which add their offsets to it.
		get{return m_CardId;}
		set{m_CardId = value;}
	}

	/// <summary>
	/// 図鑑ID
	/// </summary>
	public int bookId
	{
		get{return m_BookId;}
		set{m_BookId = value;}
	}
	
	/// <summary>
	/// カード名
	/// </summary>
	public string cardName
	{
		// The name is derived, not stored: 31000000 plus the card ID is passed to
		// TextData.GetTextByID. Card 125 uses text ID 31000125, and a record still at ID -1 uses
		// 30999999.
		get{return TextData.GetTextByID(31000000+m_CardId);}
	}
	
	/// <summary>
	/// レアリティ
	/// </summary>
	public CommonDefine.ECardRarity rarity
	{
		get{return m_Rarity;}
		set{m_Rarity = value;}
	}
	
	/// <summary>
	/// 属性
	/// </summary>
	public CommonDefine.EAttribute attribute
	{
		get{return m_Attribute;}
		set{m_Attribute = value;}
	}
	
	/// <summary>
	/// 種類
	/// </summary>
	public CommonDefine.EType type
	{
		get{return m_Type;}
		set{m_Type = value;}
	}
	
	/// <summary>
	/// コスト
	/// </summary>
	public int cost
	{
		get{return m_Cost;}
		set{m_Cost = value;}
	}
	
	/// <summary>
	/// 初期状態：0、中成長：1、終盤成長：2
	/// </summary>
	public CardData.EGrowthType growthType
	{
		get{return m_GrowthType;}
		set{m_GrowthType = value;}
	}
	
	/// <summary>
	/// 最小HP
	/// </summary>
	public int hpMin
	{
		get{return m_HpMin;}
		set{m_HpMin = value;}
	}
	
	/// <summary>
	/// 最小ATTACK
	/// </summary>
	public int attackMin
	{
		get{return m_AttackMin;}
		set{m_AttackMin = value;}
	}
	
	/// <summary>
	/// 最小DEFENSE
	/// </summary>
	public int defenseMin
	{
		get{return m_DefenseMin;}
		set{m_DefenseMin = value;}
	}
	
	/// <summary>
	/// 最大HP
	/// </summary>
	public int hpMax
	{
		get{return m_HpMax;}
		set{m_HpMax = value;}
	}
	
	/// <summary>
	/// 最大ATTACK
	/// </summary>
	public int attackMax
	{
		get{return m_AttackMax;}
		set{m_AttackMax = value;}
	}
	
	/// <summary>
	/// 最大DEFENSE
	/// </summary>
	public int defenseMax
	{
		get{return m_DefenseMax;}
		set{m_DefenseMax = value;}
	}
	
	/// <summary>
	/// アクティブスキルID
	/// </summary>
	public int activeSkillId
	{
		get{return m_ActiveSkillId;}
		set{m_ActiveSkillId = value;}
	}
	
	/// <summary>
	/// パッシブスキルID
	/// </summary>
	public int passiveSkillId
	{
		get{return m_PassiveSkillId;}
		set{m_PassiveSkillId = value;}
	}

	/// <summary>
	/// 売却価格
	/// </summary>
	public int sell
	{
		get {return m_Sell;}
		set {m_Sell = value;}
	}

	/// <summary>
	/// 合成レベルアップ経験値
	/// </summary>
	public int compotisionExp
	{
		get {return m_CompositionExp;}
		set {m_CompositionExp = value;}
	}

	/// <summary>
	/// 進化の際の次のカードID
	/// </summary>
	public int nextCardId
	{
		get { return m_NextCardId; }
		set { m_NextCardId = value; }
	}

	/// <summary>
	/// 素材カードグループID
	/// </summary>
	public int materialCardGroupId
	{
		get { return m_MaterialCardGroupId; }
		set { m_MaterialCardGroupId = value; }
	}

	/// <summary>
	/// エレメントカードのID
	/// </summary>
	public int elementCardId
	{
		get { return m_ElementCardId; }
		set { m_ElementCardId = value; }
	}

	/// <summary>
	/// 進化ランク
	/// </summary>
	public int evolutionRank
	{ 
		get{return m_EvolutionRank;}
		set{m_EvolutionRank = value;}
	}

	/// <summary>
	/// このカードに関係するイベントのID
	/// </summary>
	public int eventId
	{
		get { return m_EventId; }
		set { m_EventId = value; }
	}

	/// <summary>
	/// テキストを取得
	/// </summary>
	/// <value>The text.</value>
	public string text
	{
		// Like cardName, this is derived from the card ID, here with offset 32000000, so card 125
		// reads text ID 32000125.
		get{return TextData.GetTextByID(32000000+m_CardId);}
	}

	/// <summary>
	/// 性別区分
	/// </summary>
	public ESexType sexType
	{
		get { return m_SexType; }
		set { m_SexType = value; }
	}
	
	/// <summary>
	/// データロード
	/// </summary>
	public static DatabaseCard[] Load(string path)
	{
		
		// The cast throws if the loaded object is not a TextAsset, and a null result fails at
		// .text below.
		TextAsset textAsset = (TextAsset)LoadAssetBundle.Load( path );
		
		string[] lines = textAsset.text.Split('\n');
		DatabaseCard[] cardDatas = new DatabaseCard[lines.Length-2];
		
		for(int i=0; i<(lines.Length-2); i++)
		{
			cardDatas[i] = new DatabaseCard();
			
			// The lines[i+1] skips the header. The split array is edited in place when blanks are
			// replaced below.
			string[] items = lines[i+1].Split('\t');
			for(int j=0; j<items.Length; j++)
			{
				int val = 0;
				// The column index is cast without a range check. A cell at index 25 or beyond
				// matches no case and is ignored, though the blank replacement still runs on it.
				ECardDataType type = (ECardDataType)j;

				// 空の項目には0を入れる
				if( items[j] == string.Empty )	items[j]="0";

				// Every numeric case follows the same rule: if TryParse fails, it has set val to
				// 0. After DebugCommon.Assert(false) returns, the field is written as 0.
				switch(type)
				{
					case ECardDataType.eTYPE_CARD_ID:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].cardId = val;
						break;
					case ECardDataType.eTYPE_BOOK_ID:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].bookId = val;
						break;
					case ECardDataType.eTYPE_CARD_NAME:
						// キャラクター名は固有IDリンなので、ここには記述しない
						break;
					case ECardDataType.eTYPE_RARITY:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						// Rarity, attribute, type and growth type are cast from the parsed int
						// with no range check, so any integer is stored even without a matching
						// member.
						cardDatas[i].rarity = (CommonDefine.ECardRarity)val;
						break;
					case ECardDataType.eTYPE_ATTRIBUTE:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].attribute = (CommonDefine.EAttribute)val;
						break;
					case ECardDataType.eTYPE_TYPE:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].type = (CommonDefine.EType)val;
						break;
					case ECardDataType.eTYPE_COST:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].cost = val;
						break;
					case ECardDataType.eTYPE_GROWTH_TYPE:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].growthType = (CardData.EGrowthType)val;
						break;
					case ECardDataType.eTYPE_HP_MIN:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].hpMin = val;
						break;
					case ECardDataType.eTYPE_ATTACK_MIN:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].attackMin = val;
						break;
					case ECardDataType.eTYPE_DEFENSE_MIN:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].defenseMin = val;
						break;
					case ECardDataType.eTYPE_HP_MAX:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].hpMax = val;
						break;
					case ECardDataType.eTYPE_ATTACK_MAX:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].attackMax = val;
						break;
					case ECardDataType.eTYPE_DEFENSE_MAX:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].defenseMax = val;
						break;
					case ECardDataType.eTYPE_ACTIVE_SKILL_ID:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].activeSkillId = val;
						break;
					case ECardDataType.eTYPE_PASSIVE_SKILL_ID:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].passiveSkillId = val;
						break;
					case ECardDataType.eTYPE_SELL:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].sell = val;
						break;
					case ECardDataType.eTYPE_COMPOSITION_EXP:
						if (!Int32.TryParse(items[j], out val))
						{
							DebugCommon.Assert(false);
						}
						cardDatas[i].compotisionExp = val;
						break;
					case ECardDataType.eTYPE_NEXT_CARD_ID:
						if (!Int32.TryParse(items[j], out val))
						{
							DebugCommon.Assert(false);
						}
						cardDatas[i].nextCardId = val;
						break;
					case ECardDataType.eTYPE_MATERIAL_CARD_GROUP_ID:
						if (!Int32.TryParse(items[j], out val))
						{
							DebugCommon.Assert(false);
						}
						cardDatas[i].materialCardGroupId = val;
						break;
					case ECardDataType.eTYPE_ELEMENT_CARD_ID:
						if (!Int32.TryParse(items[j], out val))
						{
							DebugCommon.Assert(false);
						}
						cardDatas[i].elementCardId = val;
						break;
					case ECardDataType.eTYPE_EVOLUTION_RANK:
						if (!Int32.TryParse(items[j], out val))
						{
							DebugCommon.Assert(false);
						}
						cardDatas[i].evolutionRank = val;
						break;
					case ECardDataType.eTYPE_EVENT_ID:
						if (!Int32.TryParse(items[j], out val))
						{
							DebugCommon.Assert(false);
						}
						cardDatas[i].eventId = val;
						break;
					// テキスト項目は固有IDを参照するようにするので、不要になります
					case ECardDataType.eTYPE_TEXT:
						break;

					// The sex column is last, so with CR-LF line ends its cell reads like "1\r".
					// Int32.TryParse's default style allows trailing white space and yields 1. A
					// lone "\r" is not turned into "0", fails to parse and stores 0 after the
					// assert.
					case ECardDataType.eTYPE_SEX:
						if(!Int32.TryParse(items[j], out val))
						{     
							DebugCommon.Assert(false);
						}
						cardDatas[i].sexType = (ESexType)val;
						break;
				}
			}

		}
		// Every element is a constructed record, in table order, one per body line. A blank line
		// inside the body becomes a record with card ID 0, since its single empty cell is replaced
		// with "0".
		return cardDatas;
	}
}
