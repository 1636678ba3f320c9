/*
 * Builds an automatic deck from the player's cards for a chosen organize type, and checks
 * beforehand whether that is possible. OrganizeDeck copies the selected deck's slot types and
 * takes the top five matching cards by the main sort. If those five cost too much, it swaps in
 * later cards from the back. It then places them on the non-coop slots among 0–5 and fills passive
 * slots 6–9 by the sub sort within the remaining cost. IsAbleOrganize applies the same five-card
 * and cost tests to the cheapest five, so a caller can tell in advance why organizing would fail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AutoDeckOrganize
{
	public enum EDeckOrganizeType
	{
		/// <summary>
		/// eTYPE_NONE and eTYPE_AUTO share -1, so no switch can tell them apart; both fall to the
		/// attribute-less and default sort branches below.
		/// </summary>
		eTYPE_NONE = -1,
		eTYPE_AUTO = -1,

		eTYPE_ATTACK = 0,
		eTYPE_HP,

		eTYPE_FIRE,
		eTYPE_WATER,
		eTYPE_TREE,
		eTYPE_STAR,
		eTYPE_DARK,

		eTYPE_NUM,
	}

	public enum EErrorType
	{
		eTYPE_NONE = -1,

		eTYPE_SUCCESS = 0,
		eTYPE_SHORTAGE_CARD_NUM,
		eTYPE_SHORTAGE_COST_NUM,

		eTYPE_NUM,
	}

	//--------------------------------------------------
	// Data

	private static readonly int[] DECK_PRIORITY = new int[]
		{
			2, 3, 1, 4, 0, 5
		};
	
	//--------------------------------------------------
	// Method

	public static DeckData OrganizeDeck( EDeckOrganizeType type )
	{
		// The selected deck only supplies slot types; the result goes into a new DeckData, so the
		// selected deck is not written by this method.
		DeckData selectDeckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		DeckData deckData = new DeckData();

		// Copying all ten slot types keeps coop slots where the player put them, which the
		// slot-filling loop below relies on.
		for( int i = 0; i < 10; ++i )
		{
			deckData.cardType[i] = selectDeckData.cardType[i];
		}

		CommonDefine.EAttribute attribute = _GetAttributeByOrganizeType( type );

		CardData[] targetCardData = _GetCardsByAttribute( attribute );
		
		// Fewer than five candidates returns null; IsAbleOrganize reports the same case as
		// eTYPE_SHORTAGE_CARD_NUM.
		if( targetCardData.Length < 5 )
		{
			return null;
		}

		SortCardBy.ESortOption optionMain = _GetSortOptionByOrganizeType( type, true );
		_SortCardData( targetCardData, optionMain );

		int limitMain = 5;
		CardData[] mainCardData = new CardData[limitMain];

		for( int i = 0; i < mainCardData.Length; ++i )
		{
			mainCardData[i] = targetCardData[i];
		}

		int costLimit = DataManager.Instance().playerData.costMax;

		// Starting from the last of the five slots, each slot i tries later-sorted candidates not
		// already chosen, stopping once the total fits. The range of j narrows with i: with 8
		// candidates, slot 4 tries indices 5–7 and slot 3 tries 4–6. If no swap fits, the last
		// cards tried stay and the method carries on.
		if( _GetTotalCost( mainCardData ) > costLimit )
		{
			int end = limitMain - 1;

			for( int i = end; 0 <= i; --i )
			{
				for( int j = i + 1; j < targetCardData.Length - (end - i); ++j )
				{
					if( _IsNotInclude( mainCardData, targetCardData[j] ) )
					{
						mainCardData[i] = targetCardData[j];

						if( _GetTotalCost( mainCardData ) <= costLimit )
						{
							break;
						}
					}
				}

				if( _GetTotalCost( mainCardData ) <= costLimit )
				{
					break;
				}
			}
		}

		int mainIndex = 0;

		// Visits slots 0–5 in DECK_PRIORITY order 2, 3, 1, 4, 0, 5. The first non-coop slot met
		// becomes leader with the top card, later non-coop slots take the next cards as normal,
		// and coop slots get an empty CardData.
		for( int i = 0; i < 6; ++i )
		{
			if( deckData.cardType[DECK_PRIORITY[i]] != DeckData.ECardType.eTYPE_COOP )
			{
				if( mainIndex == 0 )
				{
					deckData.cardType[DECK_PRIORITY[i]] = DeckData.ECardType.eTYPE_LEADER;
				}
				else
				{
					deckData.cardType[DECK_PRIORITY[i]] = DeckData.ECardType.eTYPE_NORMAL;
				}

				deckData.deckCardData[DECK_PRIORITY[i]] = mainCardData[mainIndex];
				++mainIndex;
			}
			else
			{
				deckData.deckCardData[DECK_PRIORITY[i]] = new CardData();
			}
		}

		// This is the player's own array, so Array.Sort below reorders it in place; the main five
		// are handed to the comparer along with the sub option.
		CardData[] allCardData = DataManager.Instance().playerData.cardData;

		SortCardBy.ESortOption optionSub = _GetSortOptionByOrganizeType( type, false );
		_SortCardData( allCardData, optionSub, mainCardData );

		mainIndex = 0;
		int totalCost = 0;

		// Each passive slot 6–9 takes the first card, scanning from just after the previous pick,
		// that is not yet in the deck and keeps the deck total within costLimit. A slot with no
		// such card keeps whatever the new DeckData holds.
		for( int i = 6; i < 10; ++i )
		{
			for( int j = mainIndex; j < allCardData.Length; ++j )
			{
				if( deckData.IsNotInclude( allCardData[j] ) )
				{
					totalCost = deckData.GetTotalCost() + allCardData[j].databaseCard.cost;

					if( totalCost <= costLimit )
					{
						deckData.deckCardData[i] = allCardData[j];
						mainIndex = j + 1;

						break;
					}
				}
			}
		}

		return deckData;
	}

	public static EErrorType IsAbleOrganize( EDeckOrganizeType type )
	{
		CommonDefine.EAttribute attribute = _GetAttributeByOrganizeType( type );
		
		CardData[] targetCardData = _GetCardsByAttribute( attribute );
		
		if( targetCardData.Length < 5 )
		{
			return EErrorType.eTYPE_SHORTAGE_CARD_NUM;
		}

		// The cheapest five give the lowest possible five-card total, so if even they exceed
		// costMax, no five can fit.
		_SortCardData( targetCardData, SortCardBy.ESortOption.eSORT_COST_ASC );

		int totalCost = 0;

		for( int i = 0; i < 5; ++i )
		{
			totalCost += targetCardData[i].databaseCard.cost;
		}

		if( totalCost > DataManager.Instance().playerData.costMax )
		{
			return EErrorType.eTYPE_SHORTAGE_COST_NUM;
		}

		return EErrorType.eTYPE_SUCCESS;
	}

	/// <summary>
	/// With eATTR_NONE every non-empty card qualifies, otherwise only cards of that attribute. The
	/// result is a new array, so sorting it leaves the player's card order unchanged.
	/// </summary>
	private static CardData[] _GetCardsByAttribute( CommonDefine.EAttribute attribute )
	{
		List<CardData> targetCardList = new List<CardData>();

		CardData[] allCardData = DataManager.Instance().playerData.cardData;

		for( int i = 0; i < allCardData.Length; ++i )
		{
			if( !allCardData[i].IsEmpty() )
			{
				if( attribute != CommonDefine.EAttribute.eATTR_NONE )
				{
					if( allCardData[i].databaseCard.attribute == attribute )
					{
						targetCardList.Add( allCardData[i] );
					}
				}
				else
				{
					targetCardList.Add( allCardData[i] );
				}
			}
		}

		return targetCardList.ToArray();
	}

	private static void _SortCardData( CardData[] cardData, SortCardBy.ESortOption option, CardData[] mainCard = null )
	{
		System.Collections.IComparer comparer = new SortCardBy( option, mainCard );
		System.Array.Sort( cardData, comparer );
	}

	private static CommonDefine.EAttribute _GetAttributeByOrganizeType( EDeckOrganizeType type )
	{
		// Attack, HP and the -1 types keep eATTR_NONE, which means all cards are candidates.
		CommonDefine.EAttribute attribute = CommonDefine.EAttribute.eATTR_NONE;

		switch( type )
		{
		case EDeckOrganizeType.eTYPE_FIRE:	attribute = CommonDefine.EAttribute.eATTR_FIRE;				break;
		case EDeckOrganizeType.eTYPE_WATER:	attribute = CommonDefine.EAttribute.eATTR_WATER;			break;
		case EDeckOrganizeType.eTYPE_TREE:	attribute = CommonDefine.EAttribute.eATTR_TREE;				break;
		case EDeckOrganizeType.eTYPE_STAR:	attribute = CommonDefine.EAttribute.eATTR_STAR;				break;
		case EDeckOrganizeType.eTYPE_DARK:	attribute = CommonDefine.EAttribute.eATTR_DARK;				break;
		}

		return attribute;
	}

	/// <summary>
	/// The main option ranks candidates for the five deck slots; the sub option picks a passive
	/// sort per type, with eSORT_PASSIVE_AUTO for any type not listed.
	/// </summary>
	private static SortCardBy.ESortOption _GetSortOptionByOrganizeType( EDeckOrganizeType type, bool isMain = true )
	{
		SortCardBy.ESortOption option = SortCardBy.ESortOption.eSORT_NONE;

		if( isMain )
		{
			switch( type )
			{
			case EDeckOrganizeType.eTYPE_ATTACK:	option = SortCardBy.ESortOption.eSORT_ATK_DESC;					break;
			case EDeckOrganizeType.eTYPE_HP:		option = SortCardBy.ESortOption.eSORT_HP_DESC;					break;

			default:								option = SortCardBy.ESortOption.eSORT_TOTAL_PARAM_DESC;			break;
			}
		}
		else
		{
			switch( type )
			{
			case EDeckOrganizeType.eTYPE_ATTACK:	option = SortCardBy.ESortOption.eSORT_PASSIVE_ATK;				break;
			case EDeckOrganizeType.eTYPE_HP:		option = SortCardBy.ESortOption.eSORT_PASSIVE_HP;				break;
			case EDeckOrganizeType.eTYPE_FIRE:		option = SortCardBy.ESortOption.eSORT_PASSIVE_FIRE;				break;
			case EDeckOrganizeType.eTYPE_WATER:		option = SortCardBy.ESortOption.eSORT_PASSIVE_WATER;			break;
			case EDeckOrganizeType.eTYPE_TREE:		option = SortCardBy.ESortOption.eSORT_PASSIVE_TREE;				break;
			case EDeckOrganizeType.eTYPE_STAR:		option = SortCardBy.ESortOption.eSORT_PASSIVE_STAR;				break;
			case EDeckOrganizeType.eTYPE_DARK:		option = SortCardBy.ESortOption.eSORT_PASSIVE_DARK;				break;
			
			default:								option = SortCardBy.ESortOption.eSORT_PASSIVE_AUTO;				break;
			}
		}

		return option;
	}

	private static int _GetTotalCost( CardData[] cardData )
	{
		int cost = 0;

		for( int i = 0; i < cardData.Length; ++i )
		{
			// Empty entries add nothing, so a partly filled array can still be costed.
			if( !cardData[i].IsEmpty() )
			{
				cost += cardData[i].databaseCard.cost;
			}
		}

		return cost;
	}

	private static bool _IsNotInclude( CardData[] cardData, CardData targetCard )
	{
		for( int i = 0; i < cardData.Length; ++i )
		{
			// Identity is by uniqueId, so two owned copies of the same card ID count as different
			// cards.
			if( cardData[i].uniqueId == targetCard.uniqueId )
			{
				return false;
			}
		}

		return true;
	}
}
