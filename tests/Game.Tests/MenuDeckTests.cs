using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The deck pages driven as the game drives them, then the deck and card rules they rest on.
public class MenuDeckTests : MenuTest
{
	static DeckDataManager Decks { get { return DataManager.Instance().deckDataManager; } }

	// Deck top's recommend dialog pages through the decks (not before the first), and yes
	// builds the shown deck from the owned cards (AutoDeckOrganize), then the result dialog leads
	// to deck edit.
	[Fact]
	public void DeckTopRecommendsADeckForTheChosenPage()
	{
		EnterMenu( 1, 100101, 100201, 100301, 100501, 103701, 102201 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Footer( "footer_btn03" );
		WaitShown( MenuManager.EMenuState.eSTATE_DECK_TOP, Menu.deckTopPage );
		Click( Menu.deckTopPage.pageObject, "recommend_btn" );
		Assert.True( RunUntil( () => Menu.deckTopPage.state == MenuPageDeckTop.EDeckTopPageState.eSTATE_CONFIRM_LOOP, 60 ) );
		GameObject dialog = Menu.deckTopPage.dialogObject;
		Click( dialog, "btn_table/prev_btn" );	// no deck before the first
		Frames( 3 );
		Assert.Equal( 1, Decks.selectedDeckNum );
		Assert.Equal( MenuPageDeckTop.EDeckTopPageState.eSTATE_CONFIRM_LOOP, Menu.deckTopPage.state );
		Click( dialog, "btn_table/next_btn" );
		Assert.True( RunUntil( () => Decks.selectedDeckNum == 2 && Menu.deckTopPage.state == MenuPageDeckTop.EDeckTopPageState.eSTATE_CONFIRM_LOOP, 60 ) );
		Assert.Equal( "num_2", Part( dialog, "card_table/page_num/current_num" ).GetComponent<UISprite>().spriteName );

		Click( dialog, "yes_btn" );
		Assert.True( RunUntil( () => Menu.deckTopPage.state == MenuPageDeckTop.EDeckTopPageState.eSTATE_RESULT_LOOP, 60 ) );
		DeckData deck = Decks.GetSelectedDeckData();
		Assert.Equal( 6, deck.deckCardData.Count( c => !c.IsEmpty() ) );
		Assert.Equal( DeckData.ECardType.eTYPE_COOP, deck.cardType[5] );
		Assert.True( deck.GetLeaderCard().databaseCard.cardId == 103701 );	// the strongest
		Assert.Single( Decks.deckData[0].deckCardData, c => !c.IsEmpty() );	// deck 1 kept
		Click( Menu.deckTopPage.dialogObject, "ok_btn" );
		Frames( 1 );
		Assert.Equal( MenuManager.EMenuState.eSTATE_DECK_EDIT, Menu.nextState );
		AssertNoException();
	}

	// Deck edit: a slot opens the card list; a card that would put the deck over its cost
	// is refused with a dialog, one that fits is set; leaving the page saves the decks to the server.
	[Fact]
	public void DeckEditSetsACardWithinTheCostAndSavesTheDeck()
	{
		PlayerData player = EnterMenu( 5, 100101, 102302, 102502, 110803, 101802, 109203, 103801 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Footer( "footer_btn03" );
		WaitShown( MenuManager.EMenuState.eSTATE_DECK_TOP, Menu.deckTopPage );
		Click( Menu.deckTopPage.pageObject, "edit_btn" );
		MenuPageDeckEdit edit = Menu.deckEditPage;
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_DECK_EDIT && edit.state == MenuPageDeckEdit.EDeckEditPageState.eSTATE_EDIT_LOOP, 300 ) );
		Assert.Equal( "43/" + player.GetCostMax(), Text( edit.pageObject, "scroll_panel/status_table/cost_text" ) );

		Click( edit.pageObject, "scroll_panel/card_table/passive_card/card_06" );
		Assert.True( RunUntil( () => edit.state == MenuPageDeckEdit.EDeckEditPageState.eSTATE_CARD_LIST_LOOP, 300 ) );
		// The deck's cards come first, then the others (tree 103801, star 109203) by attribute.
		GameObject list = edit.pageObject;
		Click( list, "page_top/scroll_panel/scroll_grid/card_006" );
		Frames( 1 );
		Assert.Equal( "[E60012]58 / " + player.costMax + "[E60012]", Text( list, "total_cost_table/Label" ) );
		Click( list, "ok_btn" );
		Frames( 1 );
		Assert.Equal( "common/common_result", edit.dialogObject.name );
		Assert.Equal( MenuPageDeckEdit.EDeckEditPageState.eSTATE_CARD_LIST_LOOP, edit.state );
		Click( edit.dialogObject, "ok_btn" );
		Click( list, "page_top/scroll_panel/scroll_grid/card_005" );
		Frames( 1 );
		Assert.Equal( "44 / " + player.costMax, Text( list, "total_cost_table/Label" ) );
		Click( list, "ok_btn" );
		Assert.True( RunUntil( () => edit.state == MenuPageDeckEdit.EDeckEditPageState.eSTATE_EDIT_LOOP, 300 ) );
		CardData tree = player.cardData.First( c => c.databaseCard.cardId == 103801 );
		Assert.Same( tree, Decks.GetSelectedDeckData().deckCardData[6] );
		Assert.Equal( "44/" + player.GetCostMax(), Text( edit.pageObject, "scroll_panel/status_table/cost_text" ) );

		Footer( "footer_btn01" );	// leaving saves the decks
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Assert.Equal( tree.uniqueId, m_Server.GetUser( player.userId ).Decks[0][6][0] );
		AssertNoException();
	}

	// Deck edit's recommendation by kind needs five owned cards of it: fire (two owned) is
	// refused with a dialog, attack (any card) builds the shown deck within the cost.
	[Fact]
	public void DeckEditRecommendsOnlyWithFiveCardsOfTheKind()
	{
		PlayerData player = EnterMenu( 1, 100101, 102302, 102502, 110803, 101802, 109203, 103801 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Menu.RequestNextState( MenuManager.EMenuState.eSTATE_DECK_EDIT, 0 );
		MenuPageDeckEdit edit = Menu.deckEditPage;
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_DECK_EDIT && edit.state == MenuPageDeckEdit.EDeckEditPageState.eSTATE_EDIT_LOOP, 300 ) );
		Click( edit.pageObject, "recommend_btn" );
		Frames( 1 );
		Click( edit.dialogObject, "scroll_panel/scroll_grid/select_btn_02" );	// fire
		Frames( 1 );
		Assert.Equal( "common/common_result", edit.dialogObject.name );
		Assert.Single( Decks.GetSelectedDeckData().deckCardData, c => !c.IsEmpty() );
		Click( edit.dialogObject, "ok_btn" );
		Frames( 1 );
		Click( edit.pageObject, "recommend_btn" );
		Frames( 1 );
		Click( edit.dialogObject, "scroll_panel/scroll_grid/select_btn_00" );	// attack
		Frames( 1 );
		DeckData deck = Decks.GetSelectedDeckData();
		Assert.Equal( 109203, deck.GetLeaderCard().databaseCard.cardId );
		Assert.True( deck.GetTotalCost() <= player.costMax );
		Assert.Equal( deck.GetTotalCost() + "/" + player.GetCostMax(), Text( edit.pageObject, "scroll_panel/status_table/cost_text" ) );
		AssertNoException();
	}

	// Sell: cards out of every deck are picked (a deck card is not taken), their price
	// shown and summed; selling removes them on the client and the server and pays stars.
	[Fact]
	public void SellTakesOnlyCardsOutsideTheDecks()
	{
		PlayerData player = EnterMenu( 1, 100101, 103801, 100501, 102201 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Menu.RequestNextState( MenuManager.EMenuState.eSTATE_DECK_SELL, 0 );
		WaitShown( MenuManager.EMenuState.eSTATE_DECK_SELL, Menu.deckSellPage );
		// The deck's card first, then tree 103801, star 100501, star 102201.
		GameObject list = Menu.deckSellPage.pageObject;
		Click( list, "page_top/scroll_panel/scroll_grid/card_000" );
		Frames( 1 );
		Assert.Equal( 0, Menu.deckSellPage.cardListSell.GetSellCardNum() );
		Click( list, "page_top/scroll_panel/scroll_grid/card_001" );
		Frames( 1 );
		Click( list, "page_top/scroll_panel/scroll_grid/card_003" );
		Frames( 1 );
		Assert.Equal( "200", Text( list, "star_table/get_star_num" ) );
		int star = player.star;

		// Back and OK on the confirm dialog in one frame: back wins, nothing is sold.
		Click( list, "ok_btn" );
		Frames( 2 );
		Click( Menu.deckSellPage.dialogObject, "back_btn" );
		Click( Menu.deckSellPage.dialogObject, "ok_btn" );
		Frames( 300 );
		Assert.True( star == player.star, "sold on back" );
		Assert.Equal( 4, m_Server.GetUser( player.userId ).Cards.Count );

		Click( list, "ok_btn" );
		Frames( 2 );
		Click( Menu.deckSellPage.dialogObject, "ok_btn" );
		Assert.True( RunUntil( () => Menu.deckSellPage.dialogObject != null && Menu.deckSellPage.dialogObject.name == "deck/sell_result", 300 ) );
		Assert.Equal( star + 200, player.star );
		Assert.Equal( new[] { 100101, 100501 }, player.cardData.Where( c => !c.IsEmpty() ).Select( c => c.databaseCard.cardId ) );
		Assert.Equal( new[] { 100101, 100501 }, m_Server.GetUser( player.userId ).Cards.Select( c => c.CardId ) );
		AssertNoException();
	}

	// Buildup: a base card, then materials from outside the decks (a deck card is not
	// taken), taken back by the reset (confirmed) and picked again; the server pays the stars and the base gains the materials' exp (a level here), the
	// materials are gone, and the composition and result effects play.
	[Fact]
	public void BuildupFeedsMaterialsOutsideTheDecksToTheBase()
	{
		PlayerData player = EnterMenu( u => u.Star = 100, 2, 100101, 100501, 103801, 102201, 103701 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Menu.RequestNextState( MenuManager.EMenuState.eSTATE_DECK_BUILDUP, 0 );
		MenuPageDeckBuildup page = Menu.deckBuildupPage;
		WaitShown( MenuManager.EMenuState.eSTATE_DECK_BUILDUP, page );
		Click( page.pageObject, "page_top/scroll_panel/scroll_grid/card_000" );	// the leader 100101
		Frames( 1 );
		Click( page.pageObject, "ok_btn" );
		Assert.True( RunUntil( () => IsShown( page ) && page.pageObject.name == "deck/buildup_confirm", 300 ) );
		SelectMaterials( page );
		Click( page.pageObject, "scroll_panel/reset_btn" );	// the materials taken back
		Assert.True( RunUntil( () => page.dialogObject != null && page.dialogObject.name == "common/common_confirm" && !page.dialogObject.animation.isPlaying, 60 ) );
		Click( page.dialogObject, "yes_btn" );
		Assert.True( RunUntil( () => page.dialogObject == null, 60 ) );
		Assert.Equal( "0", Text( page.pageObject, "scroll_panel/star_table/star_cost_num" ) );
		Assert.False( Part( page.pageObject, "scroll_panel/ok_btn" ).gameObject.activeSelf );
		SelectMaterials( page );
		Click( page.pageObject, "scroll_panel/ok_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "e_cat_buildup" ) != null, 900 ) );
		CardData card = player.cardData.First( c => c.databaseCard.cardId == 100101 );
		Assert.Equal( 30, card.exp );
		Assert.Equal( 2, card.level );
		Assert.Equal( 88, player.star );
		Assert.Equal( new[] { 100101, 100501 }, player.cardData.Where( c => !c.IsEmpty() ).Select( c => c.databaseCard.cardId ) );
		GameServer.User user = m_Server.GetUser( player.userId );
		Assert.Equal( new[] { 100101, 100501 }, user.Cards.Select( c => c.CardId ) );
		Assert.Equal( 30, user.Cards[0].Exp );
		Frames( 120 );
		AssertNoException();
	}

	// From the buildup confirm: the material list, four materials picked, back to the confirm.
	static void SelectMaterials( MenuPageDeckBuildup page )
	{
		Click( page.pageObject, "scroll_panel/material_card_table/card_grid/card_000" );
		Assert.True( RunUntil( () => IsShown( page ) && page.pageObject.name == "deck/buildup_select_material", 300 ) );
		// The other deck card first (100501), then 103701, 103801, 102201.
		for( int i = 0; i < 4; i++ )
		{
			Click( page.pageObject, "page_top/scroll_panel/scroll_grid/card_" + i.ToString( "D3" ) );
			Frames( 1 );
		}
		Assert.Equal( "12", Text( page.pageObject, "star_table/star_cost_num" ) );
		Click( page.pageObject, "ok_btn" );
		Assert.True( RunUntil( () => IsShown( page ) && page.pageObject.name == "deck/buildup_confirm", 300 ) );
	}

	// Evolution: a card that does not evolve is refused as the base with a dialog; the capped leader takes a
	// material of its group (its cost in stars shown) and its element card, picked for it (a reset not confirmed keeps
	// them); the server takes the stars and replaces the three cards by the evolved card, which takes the leader's
	// place and which the result shows.
	[Fact]
	public void EvolutionReplacesBaseMaterialAndElementByTheNextCard()
	{
		m_Server.NextCardId = id => CardData.GetDatabaseCardStatic( id ).nextCardId;
		PlayerData player = EnterMenu( u => { u.Star = 150; u.Cards.Add( new GameServer.Card { Uid = 100, CardId = 100101, Level = 20 } ); }, 1, 103801, 190001 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Menu.RequestNextState( MenuManager.EMenuState.eSTATE_DECK_EVOLUTION, 0 );
		MenuPageDeckEvolution page = Menu.deckEvolutionPage;
		WaitShown( MenuManager.EMenuState.eSTATE_DECK_EVOLUTION, page );
		// The deck's card first (the leader 100101), then the material and the element card.
		Click( page.pageObject, "page_top/scroll_panel/scroll_grid/card_001" );
		Frames( 1 );
		Click( page.pageObject, "ok_btn" );
		Frames( 1 );
		Assert.Equal( "common/common_dialog_left", page.dialogObject.name );
		Assert.Equal( "deck/evolution_select_base", page.pageObject.name );
		Click( page.dialogObject, "ok_btn" );
		Click( page.pageObject, "page_top/scroll_panel/scroll_grid/card_000" );
		Frames( 1 );
		Click( page.pageObject, "ok_btn" );
		Assert.True( RunUntil( () => IsShown( page ) && page.pageObject.name == "deck/evolution_confirm", 300 ) );
		Click( page.pageObject, "scroll_panel/material_card_table/select_material_btn" );
		Assert.True( RunUntil( () => IsShown( page ) && page.pageObject.name == "deck/evolution_select_material", 300 ) );
		Click( page.pageObject, "page_top/scroll_panel/scroll_grid/card_000" );
		Frames( 1 );
		Assert.Equal( "100", Text( page.pageObject, "star_table/star_cost_num" ) );
		Click( page.pageObject, "ok_btn" );
		Assert.True( RunUntil( () => IsShown( page ) && page.pageObject.name == "deck/evolution_confirm", 300 ) );
		Assert.Equal( CardData.GetDatabaseCardStatic( 190001 ).cardName, Text( page.pageObject, "scroll_panel/element_card_table/name" ) );
		Click( page.pageObject, "scroll_panel/reset_btn" );	// asked, then not reset
		Assert.True( RunUntil( () => page.dialogObject != null && page.dialogObject.name == "common/common_confirm" && !page.dialogObject.animation.isPlaying, 60 ) );
		Click( page.dialogObject, "no_btn" );
		Assert.True( RunUntil( () => page.dialogObject == null, 60 ) );
		Assert.Equal( CardData.GetDatabaseCardStatic( 190001 ).cardName, Text( page.pageObject, "scroll_panel/element_card_table/name" ) );
		Click( page.pageObject, "scroll_panel/ok_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "e_cat_evolution" ) != null, 900 ) );
		CardData evolved = player.cardData.Single( c => !c.IsEmpty() );
		Assert.Equal( 100102, evolved.databaseCard.cardId );
		Assert.Same( evolved, Decks.GetSelectedDeckData().GetLeaderCard() );
		Assert.Equal( 50, player.star );
		GameServer.User user = m_Server.GetUser( player.userId );
		Assert.Equal( new[] { 100102 }, user.Cards.Select( c => c.CardId ) );
		Assert.Equal( evolved.uniqueId, user.Cards[0].Uid );
		Assert.Equal( evolved.uniqueId, user.Decks[0][0][0] );
		Frames( 120 );
		AssertNoException();
	}

	// ---- the rules the deck and card pages rest on, on the player data behind the title ----

	// Owned cards at level 1 with unique ids 1.. in the given order (the new account's starter cards
	// gone from the cards and the decks).
	static PlayerData Own( PlayerData player, params int[] cardIds )
	{
		foreach( CardData c in player.cardData.Where( c => !c.IsEmpty() ).ToArray() ) player.DeleteCard( c.uniqueId );
		DataManager.Instance().deckDataManager.Reset();
		for( int i = 0; i < cardIds.Length; i++ ) player.AddCard( cardIds[i], i + 1 );
		return player;
	}

	static DeckData DefaultDeck( PlayerData player, params int[] uniqueIds )
	{
		DeckData deck = new DeckData();
		for( int i = 0; i < 10; i++ ) deck.cardType[i] = i == 0 ? DeckData.ECardType.eTYPE_LEADER : i == 5 ? DeckData.ECardType.eTYPE_COOP : DeckData.ECardType.eTYPE_NORMAL;
		for( int i = 0; i < uniqueIds.Length; i++ ) deck.deckCardData[i] = player.GetCardDataById( uniqueIds[i] );
		return deck;
	}

	// A deck is complete with five active cards (the helper slot not counted), within the cost
	// limit (equal to it is fine), a replaced card's cost given back; one leader at a time.
	[Fact]
	public void DeckNeedsFiveActiveCardsWithinTheCost()
	{
		PlayerData player = Own( LoginNewUser(), 100101, 102302, 102502, 110803, 101802, 109203 );
		Assert.Equal( 50, player.costMax );
		DeckData deck = DefaultDeck( player, 1, 2, 3, 4 );
		Assert.False( deck.IsComplete() );
		deck.SetCard( DeckData.EPositionType.eTYPE_ACTIVE_4, player.GetCardDataById( 5 ) );
		deck.deckCardData[5] = player.GetCardDataById( 6 );	// a helper's card costs nothing
		Assert.True( deck.IsComplete() );
		Assert.Equal( 43, deck.GetTotalCost() );
		deck.deckCardData[5] = new CardData();
		Assert.False( deck.IsEnoughCost( DeckData.EPositionType.eTYPE_PASSIVE_0, player.GetCardDataById( 6 ) ) );	// 58
		Assert.True( deck.IsEnoughCost( DeckData.EPositionType.eTYPE_ACTIVE_4, player.GetCardDataById( 6 ) ) );	// 43 - 8 + 15
		Assert.False( deck.IsNotInclude( player.GetCardDataById( 2 ) ) );
		deck.SetLeader( DeckData.EPositionType.eTYPE_ACTIVE_2 );
		Assert.Equal( new[] { 2 }, Enumerable.Range( 0, 10 ).Where( k => deck.cardType[k] == DeckData.ECardType.eTYPE_LEADER ) );
		Assert.Equal( DeckData.ECardType.eTYPE_COOP, deck.cardType[5] );
	}

	// A card's level follows its total exp (cost 3, normal growth: 30 for level 2, 118 for 3)
	// up to its rarity's cap (20 for N), where the exp stops.
	[Theory]
	[InlineData( 29, 1, 29 )]
	[InlineData( 30, 2, 30 )]
	[InlineData( 118, 3, 118 )]
	[InlineData( 5000, 20, 1620 )]
	public void CardLevelFollowsExpUpToTheRarityCap( int exp, int level, int keptExp )
	{
		LoginNewUser();
		CardData card = new CardData();
		card.SetCardData( 100101, 1, 1 );
		card.AddExp( exp );
		Assert.Equal( level, card.level );
		Assert.Equal( keptExp, card.exp );
		Assert.Equal( level == 20, card.IsLevelMax() );
	}

	// Evolution needs the card at its cap, a material of its group and its element card, both
	// out of every deck; a base in a deck must not push that deck over the cost when it grows
	// (a full deck without it doesn't matter).
	[Fact]
	public void EvolutionNeedsTheCapAMaterialAndTheElementOutsideTheDecks()
	{
		PlayerData player = Own( LoginNewUser() );
		player.AddCard( 100101, 1, 19 );
		player.AddCard( 103801, 2 );
		player.AddCard( 190001, 3 );
		player.AddCard( 102302, 4 );
		player.AddCard( 110803, 5 );
		DeckDataManager decks = DataManager.Instance().deckDataManager;
		CardData baseCard = player.GetCardDataById( 1 );
		Assert.False( EvolveCardChecker.IsAbleEvolution( baseCard ) );
		baseCard.SetCardData( 100101, 1, 20 );
		Assert.True( EvolveCardChecker.IsAbleEvolution( baseCard ) );

		decks.deckData[1] = DefaultDeck( player, 4, 3 );	// the element in deck 2
		Assert.True( EvolveCardChecker.IsHoldElementCard( baseCard ) );
		Assert.False( EvolveCardChecker.IsAbleEvolution( baseCard ) );
		decks.deckData[1] = DefaultDeck( player, 4 );
		player.AddCard( 109203, 6 );
		player.AddCard( 102502, 7 );
		decks.deckData[0] = DefaultDeck( player, 1, 4, 5, 6 );	// 3 + 10 + 12 + 15 = 40 of 50, 42 grown
		Assert.False( EvolveCardChecker.IsCostOverAfterEvolve( baseCard ) );
		Assert.True( EvolveCardChecker.IsAbleEvolution( baseCard ) );
		player.AddCard( 100101, 8 );
		decks.deckData[1] = DefaultDeck( player, 4, 5, 6, 7, 8 );	// 50 of 50 without the base
		Assert.False( EvolveCardChecker.IsCostOverAfterEvolve( baseCard ) );
		decks.deckData[0].SetCard( DeckData.EPositionType.eTYPE_ACTIVE_4, player.GetCardDataById( 7 ) );	// 50, 52 grown
		Assert.True( EvolveCardChecker.IsCostOverAfterEvolve( baseCard ) );
		Assert.False( EvolveCardChecker.IsAbleEvolution( baseCard ) );
	}

	// The recommended deck needs five cards of the kind whose five cheapest fit the cost; the
	// five best by attack that go over the cost are swapped from the last for cheaper ones; the
	// best leads from the middle slot, the helper slot stays.
	[Fact]
	public void RecommendedDeckTakesTheBestFiveThatFitTheCost()
	{
		PlayerData player = Own( LoginNewUser(), 109203, 110803, 102302, 102502, 101802 );
		DataManager.Instance().deckDataManager.deckData[0] = DefaultDeck( player, 1 );
		Assert.Equal( AutoDeckOrganize.EErrorType.eTYPE_SHORTAGE_CARD_NUM, AutoDeckOrganize.IsAbleOrganize( AutoDeckOrganize.EDeckOrganizeType.eTYPE_FIRE ) );
		Assert.Equal( AutoDeckOrganize.EErrorType.eTYPE_SHORTAGE_COST_NUM, AutoDeckOrganize.IsAbleOrganize( AutoDeckOrganize.EDeckOrganizeType.eTYPE_ATTACK ) );	// 55
		player.AddCard( 103701, 6 );
		player.AddCard( 103801, 7 );
		Assert.Equal( AutoDeckOrganize.EErrorType.eTYPE_SUCCESS, AutoDeckOrganize.IsAbleOrganize( AutoDeckOrganize.EDeckOrganizeType.eTYPE_ATTACK ) );

		DeckData deck = AutoDeckOrganize.OrganizeDeck( AutoDeckOrganize.EDeckOrganizeType.eTYPE_ATTACK );
		Assert.Equal( 109203, deck.deckCardData[2].databaseCard.cardId );
		Assert.Equal( DeckData.ECardType.eTYPE_LEADER, deck.cardType[2] );
		Assert.True( deck.deckCardData[5].IsEmpty() );
		Assert.Equal( new[] { 102302, 102502, 103801, 109203, 110803 }, deck.deckCardData.Where( c => !c.IsEmpty() ).Select( c => c.databaseCard.cardId ).OrderBy( id => id ) );
		Assert.Equal( 48, deck.GetTotalCost() );
	}
}
