/// <summary>
/// Decides whether a card may evolve. It must be at max level, and the player must own, outside
/// every deck, another card matching one of its material IDs and another matching its element card
/// ID. A card in no deck passes once those hold. A card in a deck also must not push any of the
/// first five decks containing it over costMax once its cost becomes the next form's. The IsHold
/// methods without NotDeck do the same searches but also count cards sitting in decks.
/// </summary>
public class EvolveCardChecker
{
	public EvolveCardChecker(){}

	//進化符と属性カードの所持チェック
	//trueで進化出来る
	public static bool IsAbleEvolution( CardData baseCardData )
	{
		//レベルが足りてない＝＞貯蔵庫で進化できない
		if( baseCardData.IsLevelMax() == false )
		{
			return false;
		}
		
		//進化素材の所持チェック＝＞貯蔵庫で進化できない
		if( IsHoldMaterialCardNotDeck( baseCardData ) == false )
		{
			return false;
		}
		
		//属性カードの所持チェック＝＞貯蔵庫で進化できない
		if( IsHoldElementCardNotDeck( baseCardData ) == false )
		{
			return false;
		}
		
		// A card in no deck cannot change any deck's cost, so the cost check is skipped.
		bool isNotDeck = DataManager.Instance().deckDataManager.IsNotIncludeAllDeck( baseCardData );
		
		if( isNotDeck )
		{
			return true;
		}
		
		if( IsCostOverAfterEvolve( baseCardData ) )
		{
			return false;
		}

		return true;
	}

	//進化素材の所持チェック
	public static bool IsHoldMaterialCard( CardData baseCardData )
	{
		PlayerData			playerData		= DataManager.Instance().playerData;
		int[]				materialCardIds	= baseCardData.GetMaterialCardIds();

		// Scans up to GetCardNum, skipping empty slots and the base card itself by uniqueId; one
		// owned card matching any material ID is enough for true.
		for( int i = 0; i < playerData.GetCardNum(); ++i )
		{
			if( playerData.cardData[ i ].IsEmpty() )
			{
				continue;
			}

			if( playerData.cardData[ i ].uniqueId == baseCardData.uniqueId )
			{
				continue;//baseCardData自体はスキップ
			}

			for( int j = 0; j < materialCardIds.Length; ++j )
			{
				if( playerData.cardData[ i ].databaseCard.cardId == materialCardIds[ j ] )
				{
					return true;
				}
			}
		}

		return false;
	}

	public static bool IsHoldMaterialCardNotDeck( CardData baseCardData )
	{
		PlayerData			playerData		= DataManager.Instance().playerData;
		int[]				materialCardIds	= baseCardData.GetMaterialCardIds();
		
		for( int i = 0; i < playerData.GetCardNum(); ++i )
		{
			if( playerData.cardData[ i ].IsEmpty() )
			{
				continue;
			}
			
			if( playerData.cardData[ i ].uniqueId == baseCardData.uniqueId )
			{
				continue;//baseCardData自体はスキップ
			}

			// Cards in any deck are skipped, so only cards outside all decks can satisfy the
			// check.
			if( DataManager.Instance().deckDataManager.IsNotIncludeAllDeck(playerData.cardData[i]) == false )
			{
				continue;//デッキに入ってるカード自体はスキップ
			}
			
			for( int j = 0; j < materialCardIds.Length; ++j )
			{
				if( playerData.cardData[ i ].databaseCard.cardId == materialCardIds[ j ] )
				{
					return true;
				}
			}
		}
		
		return false;
	}

	//属性カードの所持チェック
	public static bool IsHoldElementCard( CardData baseCardData )
	{
		PlayerData playerData = DataManager.Instance().playerData;
		
		for( int i = 0; i < playerData.GetCardNum(); ++i )
		{
			if( playerData.cardData[ i ].IsEmpty() )
			{
				continue;
			}

			if( playerData.cardData[ i ].uniqueId == baseCardData.uniqueId )
			{
				continue;//baseCardData自体はスキップ
			}
			
			// The match is the owned card's cardId against the base card's elementCardId.
			if( playerData.cardData[ i ].databaseCard.cardId == baseCardData.databaseCard.elementCardId )
			{
				return true;
			}
		}
		
		return false;
	}
	
	//属性カードの所持チェック
	public static bool IsHoldElementCardNotDeck( CardData baseCardData )
	{
		PlayerData playerData = DataManager.Instance().playerData;
		
		for( int i = 0; i < playerData.GetCardNum(); ++i )
		{
			if( playerData.cardData[ i ].IsEmpty() )
			{
				continue;
			}
			
			if( playerData.cardData[ i ].uniqueId == baseCardData.uniqueId )
			{
				continue;//baseCardData自体はスキップ
			}

			if( DataManager.Instance().deckDataManager.IsNotIncludeAllDeck( playerData.cardData[ i ] ) == false )
			{
				continue;//デッキに入ってるカード自体はスキップ
			}
			
			if( playerData.cardData[ i ].databaseCard.cardId == baseCardData.databaseCard.elementCardId )
			{
				return true;
			}
		}

		return false;
	}

	public static bool IsCostOverAfterEvolve( CardData baseCardData )
	{
		if( DataManager.Instance().deckDataManager.IsNotIncludeAllDeck( baseCardData ) == false )
		{
			DatabaseCard afterDatabaseCard	= CardData.GetDatabaseCardStatic( baseCardData.databaseCard.nextCardId );
			int			totalCost			= 0;
			int			prevUsedCost		= baseCardData.databaseCard.cost;
			int			afterUsedCost		= afterDatabaseCard.cost;
			
			// Checks the first five decks. A deck that holds this card and goes over the limit after
			// the cost change blocks evolution.
			for( int j = 0; j < 5; ++j )
			{
				if( DataManager.Instance().deckDataManager.deckData[ j ].IsNotInclude( baseCardData ) )
				{
					continue;
				}

				totalCost = DataManager.Instance().deckDataManager.deckData[ j ].GetTotalCost();
				
				// Example: a deck totals 40, the card costs 8 and its next form 12, with costMax
				// 42; 40 − 8 + 12 = 44 > 42, so evolution is blocked.
				if( ( totalCost - prevUsedCost + afterUsedCost ) > DataManager.Instance().playerData.costMax )
				{
					return true;
				}
			}

			return false;
		}

		return false;
	}
}
