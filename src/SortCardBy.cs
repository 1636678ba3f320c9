/// <summary>
/// Orders CardData items for a non-generic sort that takes an IComparer, using the option fixed at
/// construction. Each plain option compares one stat first. It then falls back through cost, level,
/// total param, or book or card id, and finally uniqueId. The passive options rank cards by their
/// passive skill. IsMatchSkillType checks the skill against the card array given to the
/// constructor, and IsMatchSkillOption checks it against the chosen option. CompareSubCard breaks
/// the remaining ties by the skill's scaled param1 and then by card stats.
/// </summary>
public class SortCardBy : System.Collections.IComparer
{
	/// <summary>
	/// Values 0 to 15 are stat sorts counted by eSORT_OPTION_NUM; the passive options 17 to 24 sit
	/// after it, and eSORT_NONE, eSORT_OPTION_NUM and eSORT_NUM reach the default branch of Compare
	/// and compare every pair as equal.
	/// </summary>
	public enum ESortOption
	{
		eSORT_NONE        = -1,
		eSORT_ATTRIBUTE_ASC = 0,
		eSORT_LEVEL_DESC  = 1,
		eSORT_LEVEL_ASC   = 2,
		eSORT_TOTAL_PARAM_DESC = 3,
		eSORT_TOTAL_PARAM_ASC  = 4,
		eSORT_RARELITY_DESC    = 5,
		eSORT_RARELITY_ASC     = 6,
		eSORT_ATK_DESC         = 7,
		eSORT_ATK_ASC          = 8,
		eSORT_HP_DESC          = 9,
		eSORT_HP_ASC           = 10,
		eSORT_COST_DESC        = 11,
		eSORT_COST_ASC         = 12,
		eSORT_GET_TIME_DESC    = 13,
		eSORT_GET_TIME_ASC     = 14,
		eSORT_ID_ASC           = 15,
		eSORT_OPTION_NUM       = 16,

		eSORT_PASSIVE_AUTO     = 17,
		eSORT_PASSIVE_HP       = 18,
		eSORT_PASSIVE_ATK      = 19,
		eSORT_PASSIVE_FIRE     = 20,
		eSORT_PASSIVE_WATER    = 21,
		eSORT_PASSIVE_TREE     = 22,
		eSORT_PASSIVE_STAR     = 23,
		eSORT_PASSIVE_DARK     = 24,
		eSORT_NUM = 25,
	}

	public enum ESortAttribute
	{
		eSORT_NONE = -1,

		eSORT_ALL,

		eSORT_FIRE,		// 火.
		eSORT_WATER,	// 水.
		eSORT_TREE, 	// 木.
		eSORT_STAR,		// 星.
		eSORT_DARK, 	// 闇.

		eSORT_FIGHTER, 		// ファイター.
		eSORT_HEALER, 		// ヒーラー.
		eSORT_TRICKSTER, 	// トリックスター.
		eSORT_MAGICIAN,		// 魔法使い.
		eSORT_DRAGON, 		// ドラゴン.
		eSORT_MACHINE, 		// 機械.
		eSORT_MONSTER, 		// モンスター.
		eSORT_GOD, 			// 神.
		eSORT_NUM,
	}

	/// <summary>
	/// Read by Compare to pick a branch, and again by CompareSubCard and IsMatchSkillOption to tune
	/// passive comparisons.
	/// </summary>
	private ESortOption m_Option = ESortOption.eSORT_NONE;
	/// <summary>
	/// Only IsMatchSkillType reads this, through its Length, so it must be non-null when a passive
	/// option compares two cards that both have a passive skill.
	/// </summary>
	private CardData[]  m_CardData;

	public SortCardBy( ESortOption option, CardData[] cardData = null )
	{
		m_Option = option;
		m_CardData = cardData;
	}

	/// <summary>
	/// Both arguments are cast to CardData, so any other type throws; a negative result puts a
	/// first. Within each case, left minus right sorts a key ascending and right minus left sorts
	/// it descending.
	/// </summary>
	public int Compare( object a, object b )
	{
		CardData left = (CardData)a;
		CardData right = (CardData)b;

		switch( m_Option )
		{
		case ESortOption.eSORT_ATTRIBUTE_ASC:
			// 属性.
			if( left.databaseCard.attribute != right.databaseCard.attribute ) 
			{
				// Attribute goes ascending by enum value, while the rarity and level tie-breakers
				// below go descending.
				return ( ( int ) left.databaseCard.attribute - ( int ) right.databaseCard.attribute );
			}
			// レアリティ.
			if( left.databaseCard.rarity != right.databaseCard.rarity ) 
			{
				return ( ( int ) right.databaseCard.rarity - ( int ) left.databaseCard.rarity );
			}
			// レベル.
			if( left.level != right.level ) 
			{
				return ( right.level - left.level );
			}
			// ID順.
			if( left.databaseCard.bookId != right.databaseCard.bookId ) 
			{
				return ( left.databaseCard.bookId - right.databaseCard.bookId );
			}
			// UniqueID順.
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_LEVEL_DESC:
			// Example: left level 5 and right level 8 returns 3, so the right card comes first and
			// higher levels lead.
			if( left.level != right.level ) { return right.level - left.level; }
			if( left.databaseCard.cost != right.databaseCard.cost ) { return right.databaseCard.cost - left.databaseCard.cost; }
			// Card id always breaks ties ascending, even in the descending options, and uniqueId
			// always ends descending.
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_LEVEL_ASC:
			if( left.level != right.level ) { return left.level - right.level; }
			if( left.databaseCard.cost != right.databaseCard.cost ) { return left.databaseCard.cost - right.databaseCard.cost; }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_TOTAL_PARAM_DESC:
			// GetTotalParam is evaluated again for the return value, so it runs up to twice per
			// card for each comparison.
			if( left.GetTotalParam() != right.GetTotalParam() ) { return right.GetTotalParam() - left.GetTotalParam(); }
			if( left.databaseCard.cost != right.databaseCard.cost ) { return right.databaseCard.cost - left.databaseCard.cost; }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_TOTAL_PARAM_ASC:
			if( left.GetTotalParam() != right.GetTotalParam() ) { return left.GetTotalParam() - right.GetTotalParam(); }
			if( left.databaseCard.cost != right.databaseCard.cost ) { return left.databaseCard.cost - right.databaseCard.cost; }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_HP_DESC:
			// HP and ATK sorts fall back to total param rather than cost.
			if( left.hp != right.hp ) { return right.hp - left.hp; }
			if( left.GetTotalParam() != right.GetTotalParam() ) { return right.GetTotalParam() - left.GetTotalParam(); }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_HP_ASC:
			if( left.hp != right.hp ) { return left.hp - right.hp; }
			if( left.GetTotalParam() != right.GetTotalParam() ) { return left.GetTotalParam() - right.GetTotalParam(); }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_ATK_DESC:
			if( left.attack != right.attack ) { return right.attack - left.attack; }
			if( left.GetTotalParam() != right.GetTotalParam() ) { return right.GetTotalParam() - left.GetTotalParam(); }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_ATK_ASC:
			if( left.attack != right.attack ) { return left.attack - right.attack; }
			if( left.GetTotalParam() != right.GetTotalParam() ) { return left.GetTotalParam() - right.GetTotalParam(); }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_RARELITY_DESC:
			if( left.databaseCard.rarity != right.databaseCard.rarity ) { return ( int ) right.databaseCard.rarity - ( int ) left.databaseCard.rarity; }
			if( left.databaseCard.cost != right.databaseCard.cost ) { return right.databaseCard.cost - left.databaseCard.cost; }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_RARELITY_ASC:
			if( left.databaseCard.rarity != right.databaseCard.rarity ) { return ( int ) left.databaseCard.rarity - ( int ) right.databaseCard.rarity; }
			if( left.databaseCard.cost != right.databaseCard.cost ) { return left.databaseCard.cost - right.databaseCard.cost; }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_COST_DESC:
			if( left.databaseCard.cost != right.databaseCard.cost ) { return right.databaseCard.cost - left.databaseCard.cost; }
			if( left.level != right.level ) { return right.level - left.level; }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_COST_ASC:
			if( left.databaseCard.cost != right.databaseCard.cost ) { return left.databaseCard.cost - right.databaseCard.cost; }
			if( left.level != right.level ) { return left.level - right.level; }
			if( left.databaseCard.cardId != right.databaseCard.cardId ) { return left.databaseCard.cardId - right.databaseCard.cardId; }
			return right.uniqueId - left.uniqueId;

		// Only uniqueId decides these two options, with no stat tie-breakers.
		case ESortOption.eSORT_GET_TIME_DESC:
			return right.uniqueId - left.uniqueId;

		case ESortOption.eSORT_GET_TIME_ASC:
			return left.uniqueId - right.uniqueId;

		case ESortOption.eSORT_ID_ASC:
			// ID順.
			if( left.databaseCard.bookId != right.databaseCard.bookId ) 
			{
				return ( left.databaseCard.bookId - right.databaseCard.bookId );
			}
			// UniqueID順.
			return right.uniqueId - left.uniqueId;

		// Passive options rank first by team fit, then by option fit, then by CompareSubCard, with
		// cards lacking a skill last.
		case ESortOption.eSORT_PASSIVE_AUTO:
		case ESortOption.eSORT_PASSIVE_HP:
		case ESortOption.eSORT_PASSIVE_ATK:
		case ESortOption.eSORT_PASSIVE_FIRE:
		case ESortOption.eSORT_PASSIVE_WATER:
		case ESortOption.eSORT_PASSIVE_TREE:
		case ESortOption.eSORT_PASSIVE_STAR:
		case ESortOption.eSORT_PASSIVE_DARK:
			{
				DatabasePassiveSkill leftSkill = left.GetPassiveSkill();
				DatabasePassiveSkill rightSkill = right.GetPassiveSkill();
				if( leftSkill != null && rightSkill != null )
				{
					EResultType leftResult = IsMatchSkillType( leftSkill );
					EResultType rightResult = IsMatchSkillType( rightSkill );
					// Both skills fit the card array, so the option check decides, and
					// CompareSubCard breaks an equal result.
					if( leftResult == EResultType.eTYPE_TRUE && rightResult == EResultType.eTYPE_TRUE )
					{
						leftResult = IsMatchSkillOption( leftSkill );
						rightResult = IsMatchSkillOption( rightSkill );
						if( leftResult == rightResult ) 
						{
							return CompareSubCard( left, right, leftSkill, rightSkill );
						} else {
							// EResultType values are ordered, so right minus left puts the larger
							// result first: left TRUE (1) against right NONE (0) gives -1, and the
							// left card leads.
							return ( int ) rightResult - ( int ) leftResult;
						}
					} else if( leftResult == EResultType.eTYPE_NONE && rightResult == EResultType.eTYPE_NONE )
					{
						// Two NONE results are ranked by skill strength like two matches.
						return CompareSubCard( left, right, leftSkill, rightSkill );
					} else {
						// Mixed results sort TRUE before NONE before FALSE; left FALSE (-1)
						// against right NONE (0) gives 1. Two FALSE results also land here and
						// return 0, with no further tie-break.
						return ( int ) rightResult - ( int ) leftResult;
					}
				} else if( leftSkill == null && rightSkill == null )
				{
					return 0;
				} else {
					// A card with a passive skill sorts before one without.
					if( leftSkill != null )
					{
						return -1;
					} else {
						return 1;
					}
				}
			}

		default:
			return 0;
		}
	}

	/// <summary>
	/// 2体比較.
	/// </summary>
	/// <param name="cardA"></param>
	/// <param name="cardB"></param>
	/// <param name="skillA"></param>
	/// <param name="skillB"></param>
	/// <returns></returns>
	public int CompareSubCard( CardData cardA, CardData cardB, DatabasePassiveSkill skillA, DatabasePassiveSkill skillB )
	{
		// Param1の規模が大きいスキルを含むカードを前に.
		int paramA = skillA.param1;
		int paramB = skillB.param1;
		// For double-up skill types param1 is doubled before comparing: param1 15 becomes 30 and
		// outranks a plain 20.
		if( PassiveSkillManager.IsDoubleUpType( skillA.skillType ) ) { paramA = paramA * 2; }
		if( PassiveSkillManager.IsDoubleUpType( skillB.skillType ) ) { paramB = paramB * 2; }
		// Equal skill strength falls back to the stat the option names: attack for ATK, HP for HP,
		// total param otherwise.
		if( paramA == paramB )
		{
			// ATK、HPを選択している場合、パラメータの個別比較を行ってみる.
			if( m_Option == ESortOption.eSORT_PASSIVE_ATK ) 
			{
				paramA = cardA.attack;
				paramB = cardB.attack;
			} else if( m_Option == ESortOption.eSORT_PASSIVE_HP ) 
			{
				paramA = cardA.hp;
				paramB = cardB.hp;
			} else {
				// さらに合計パラメータで比較.
				paramA = cardA.GetTotalParam();
				paramB = cardB.GetTotalParam();
			}
			// 同率の場合はコストを比較.
			if( paramA == paramB ) 
			{
				// Unlike the stat sorts, a full stat tie puts the lower cost first, and an equal
				// cost puts the lower card id first.
				if( cardA.databaseCard.cost == cardB.databaseCard.cost ) 
				{
					// ほんとに完全な同率だった場合はIDで比較.
					return cardA.databaseCard.cardId - cardB.databaseCard.cardId;
				} else {
					return cardA.databaseCard.cost - cardB.databaseCard.cost;
				}
			} else {
				return paramB - paramA;
			}
		} else 
		{
			// The larger scaled param1 comes first.
			return paramB - paramA;
		}
	}

	/// <summary>
	/// The numeric values matter, because Compare subtracts them to rank TRUE above NONE above
	/// FALSE.
	/// </summary>
	public enum EResultType
	{
		eTYPE_FALSE = -1,
		eTYPE_NONE = 0,
		eTYPE_TRUE = 1,
		eTYPE_NUM,
	}

	/// <summary>
	/// スキルのタイプ属性チェック.
	/// </summary>
	/// <returns>1:OK -1:NG 0:対象外.</returns>
	public EResultType IsMatchSkillType( DatabasePassiveSkill skill )
	{
		// A skill with no attribute (eATTR_NONE) targets a card type rather than an element. It matches if
		// any non-empty team card has a type that fits the skill type.
		if( skill.attribute == CommonDefine.EAttribute.eATTR_NONE ) 
		{
			// Empty slots are skipped; the first non-empty card whose type fits the skill type
			// gives TRUE.
			for( int i = 0; i < m_CardData.Length; i++ )
			{
				if( m_CardData[ i ].IsEmpty() == true ) { continue; }
				if( PassiveSkillManager.IsSkillTypeMatch( m_CardData[ i ].databaseCard.type, skill.skillType ) == true ) {
					return EResultType.eTYPE_TRUE;
				}
			}
			// どれにも引っかからなかった場合、バフの一部はNGにする.
			if( PassiveSkillManager.IsGeneralSkillType( skill.skillType ) == true )
			{
				// When no card fits, a general skill type yields NONE and is ranked neutrally; any
				// other attribute-less skill falls through to FALSE.
				return EResultType.eTYPE_NONE;
			}
		} else {
			// A skill with an attribute matches when any non-empty card shares that attribute.
			for( int i = 0; i < m_CardData.Length; i++ )
			{
				if( m_CardData[ i ].IsEmpty() == true ) { continue; }
				if( skill.attribute == m_CardData[ i ].databaseCard.attribute ) { return EResultType.eTYPE_TRUE; }
			}
		}

		return EResultType.eTYPE_FALSE;
	}

	/// <summary>
	/// ソート詳細項目が一致しているかチェック.
	/// </summary>
	public EResultType IsMatchSkillOption( DatabasePassiveSkill skill )
	{
		// The HP option accepts HP-up skills and the ATK option accepts attack-up skills. Every
		// other option, including AUTO and the elements, accepts either. FALSE is never returned,
		// so this step only splits TRUE from NONE.
		switch( m_Option )
		{
		case ESortOption.eSORT_PASSIVE_HP:
			if( PassiveSkillManager.IsHpUpType( skill.skillType ) == true ) {
				return EResultType.eTYPE_TRUE;
			} else {
				return EResultType.eTYPE_NONE;
			}

		case ESortOption.eSORT_PASSIVE_ATK:
			if( PassiveSkillManager.IsAttackUpType( skill.skillType ) == true ) {
				return EResultType.eTYPE_TRUE;
			} else {
				return EResultType.eTYPE_NONE;
			}

		default:
			if( PassiveSkillManager.IsAttackUpType( skill.skillType ) == true ||
			    PassiveSkillManager.IsHpUpType( skill.skillType ) == true )
			{
				return EResultType.eTYPE_TRUE;
			} else {
				return EResultType.eTYPE_NONE;
			}
		}
	}
}
