using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu scene behind the title: a new user with cards, the scene loaded by name, pages driven
// the way the game drives them (footer and page buttons, MenuManager.RequestNextState).
public abstract class MenuTest : GameTest
{
	protected static MenuManager Menu { get { return MenuManager.Instance(); } }

	// A new user (its server state set up first, as earlier play left it) given cards as the
	// partner step gives them and logged in again, with the default decks that the title builds
	// for the menu (leader, helper slot 5); the first deckCards cards fill the decks in slot order
	// (the tutorial sets a card into all five decks), saved to the server; then the menu loaded.
	protected PlayerData EnterMenu( int deckCards, params int[] cardIds ) { return EnterMenu( null, deckCards, cardIds ); }

	protected PlayerData EnterMenu( Action<GameServer.User> setup, int deckCards, params int[] cardIds )
	{
		PlayerData player = m_HelperCard == 0 ? LoginNewUser() : _LoginAfterHelper();
		GameServer.User user = m_Server.GetUser( player.userId );
		user.Cards.Clear();	// the new account's starter cards gone (sold): it holds the given cards only
		foreach( int[][] deck in user.Decks ) foreach( int[] slot in deck ) slot[0] = 0;
		setup?.Invoke( user );
		for( int i = 0; i < cardIds.Length; i++ )
		{
			int id = cardIds[i], leader = i == 0 ? 1 : 0;
			Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( id, leader ) ) );
		}
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		DeckDataManager decks = DataManager.Instance().deckDataManager;
		decks.CreateDefaultDeckData( false );
		for( int i = 1, slot = 1; i < deckCards; i++, slot += slot == 4 ? 2 : 1 )
			foreach( DeckData deck in decks.deckData ) deck.deckCardData[slot] = player.cardData[i];
		decks.SetSelectedDeck( null );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlDeckSet() ) );
		// Today's login bonus (the day turns at 05:00) already taken.
		DataManager.Instance().loginBonusData.lastBonusTime = DateTime.Now.AddHours( -5 ).ToString( "yyyy/MM/dd" ) + ",05:00:00";
		GameLoader.LoadAsync( GameLoader.MENU );
		Assert.True( RunUntil( () => Menu != null, 10 ) );
		return player;
	}

	// A helper for the quests (another player with this leader card) registered first on the client.
	protected int m_HelperCard;

	PlayerData _LoginAfterHelper()
	{
		LoginNewUser( "Bob" );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( m_HelperCard, 1 ) ) );
		PlatformsUnity.Instance.userName = "user-Alice";
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlRegisterPlatforms( "Alice" ) ) );
		return DataManager.Instance().playerData;
	}

	// A page is shown once its object is in, its clip has ended and no request is in flight.
	protected static bool IsShown( MenuPageBase page )
	{
		return page.pageObject != null && !page.pageObject.animation.isPlaying && !page.IsPlayOut()
			&& !AppNetworkManager.Instance().connectionWWW;
	}

	protected static void WaitShown( MenuManager.EMenuState state, MenuPageBase page )
	{
		Assert.True( RunUntil( () => Menu.state == state && IsShown( page ), 600 ), "page " + state + " not shown" );
	}

	protected static void Frames( int n ) { RunUntil( () => false, n ); }

	protected static Transform Part( GameObject root, string path )
	{
		Transform t = root.transform.Find( path );
		Assert.True( t != null, path );
		return t;
	}

	protected static string Text( GameObject root, string path ) { return Part( root, path ).GetComponent<UILabel>().text; }

	protected static void Click( GameObject root, string path ) { Part( root, path ).gameObject.SendMessage( "OnClick" ); }

	protected static void Footer( string button ) { Click( GameObject.Find( "headerfooter" ), button ); }

	protected static void AssertNoException()
	{
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) );
	}
}

public class MenuTests : MenuTest
{
	// The shell shows My Page first, with the header (the coins) and the footer badge of
	// new cards; footer buttons play the shown page out and the next one in.
	[Fact]
	public void FooterButtonsSwitchPagesUnderTheHeader()
	{
		PlayerData player = EnterMenu( 1, 100101, 100501, 103801 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		GameObject header = GameObject.Find( "headerfooter" );
		Assert.Equal( player.coin.ToString(), Text( header, "current_coin" ) );
		Assert.Equal( "3", Text( header, "footer_btn03_balloon/balloon_num" ) );

		Footer( "footer_btn03" );
		WaitShown( MenuManager.EMenuState.eSTATE_DECK_TOP, Menu.deckTopPage );
		Assert.Null( Menu.myPage.pageObject );
		// Deck again while on Deck top: nothing is requested.
		Footer( "footer_btn03" );
		Assert.Equal( MenuManager.EMenuState.eSTATE_NONE, Menu.nextState );

		Footer( "footer_btn01" );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Assert.Null( Menu.deckTopPage.pageObject );
		AssertNoException();
	}

	// My Page shows the Message.getMessage reply (present box count, friend points) and the
	// deck; a tapped card shows large, a tapped empty slot changes nothing.
	[Fact]
	public void MyPageShowsTheServersMessageReplyAndTheDeck()
	{
		PlayerData player = EnterMenu( 2, 100101, 100501 );
		m_Server.GivePresent( player.userId, 2, 200002, 1 );
		m_Server.GivePresent( player.userId, 2, 200003, 1 );
		m_Server.GetUser( player.userId ).FriendPoint = 30;
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		GameObject page = Menu.myPage.pageObject;
		Assert.Equal( "2", Text( page, "scroll_panel/fukidashi/Label" ) );
		Assert.Equal( "30/10000", Text( page, "scroll_panel/friend_table/friend_points" ) );
		CardData leader = DataManager.Instance().deckDataManager.GetSelectedDeckData().GetLeaderCard();
		Assert.Equal( leader.databaseCard.cardName, Text( page, "scroll_panel/status_table/name_text" ) );

		Click( page, "scroll_panel/card_table/card_05" );	// an empty slot
		Frames( 2 );
		Assert.Equal( leader.databaseCard.cardName, Text( page, "scroll_panel/status_table/name_text" ) );
		Click( page, "scroll_panel/card_table/card_01" );
		Frames( 2 );
		CardData second = DataManager.Instance().deckDataManager.GetSelectedDeckData().GetCardByIndex( 1 );
		Assert.Equal( 100501, second.databaseCard.cardId );
		Assert.Equal( second.databaseCard.cardName, Text( page, "scroll_panel/status_table/name_text" ) );
		AssertNoException();
	}

	// The header's menu button opens the scrolling menu; Notices opens the managers' notice
	// list; the new notices, of which there is none, show the alert instead, which closes alone
	// (the list stays); Owned cards opens the having page, listing every owned card.
	[Fact]
	public void MenuOverlayOpensPagesOrAlertsWhenEmpty()
	{
		m_Server.Notices.Add( new[] { "Maintenance", "Tonight from 2:00.", "1" } );
		PlayerData player = EnterMenu( 1, 100101, 103801, 100501 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		GameObject overlay = OpenMenuOverlay();
		Click( overlay, "scroll_panel/scroll_grid/menu_btn_00" );	// notices from the managers
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_INFO && Menu.infoPage.pageObject != null
			&& !MenuUtility.IsPlayColorObneren( Menu.infoPage.pageObject, true ), 300 ) );
		GameObject list = Menu.infoPage.pageObject;

		overlay = OpenMenuOverlay();
		Click( overlay, "scroll_panel/scroll_grid/menu_btn_01" );	// new notices: none
		Assert.True( RunUntil( () => Menu.menuPage.dialogObject != null && Menu.menuPage.dialogObject.name == "common/common_dialog", 200 ) );
		Assert.Equal( "?????(TextID:420193)", Text( Menu.menuPage.dialogObject, "text" ) );
		Assert.Equal( MenuManager.EMenuState.eSTATE_NONE, Menu.nextState );
		Click( Menu.menuPage.dialogObject, "ok_btn" );
		Assert.True( RunUntil( () => Menu.menuPage.dialogObject == null, 200 ) );
		Frames( 1 );	// the alert's out state ends on the next frame
		Assert.Same( list, Menu.infoPage.pageObject );
		Assert.True( list != null );

		overlay = OpenMenuOverlay();
		Click( overlay, "scroll_panel/scroll_grid/menu_btn_07" );	// owned cards
		WaitShown( MenuManager.EMenuState.eSTATE_DECK_HAVING, Menu.deckHavingPage );
		GameObject cards = Menu.deckHavingPage.pageObject;
		Assert.Equal( 3, Enumerable.Range( 0, 50 ).Count( i => Part( cards, "page_top/scroll_panel/scroll_grid/card_" + i.ToString( "D3" ) ).gameObject.activeSelf ) );
		Click( cards, "page_top/scroll_panel/scroll_grid/card_002" );
		Frames( 1 );
		Assert.Equal( player.cardData[2].databaseCard.cardName, Text( cards, "card_data_table/name" ) );
		AssertNoException();
	}

	static GameObject OpenMenuOverlay()
	{
		Footer( "menu_btn" );
		GameObject overlay = null;
		Assert.True( RunUntil( () => ( overlay = Menu.menuPage.dialogObject ) != null && !MenuUtility.IsPlayColorObneren( overlay, true ), 200 ) );
		return overlay;
	}

	// The gacha page lists the server's gachas; the friend gacha draws a card from its table
	// for friend points (the box opens, the card is shown, the result lists it); the stone gacha
	// without enough stones alerts and leads to the shop's stone tab.
	[Fact]
	public void GachaDrawsForFriendPointsAndSendsShortStonesToTheShop()
	{
		m_Server.Gachas.Add( new GameServer.Gacha { Id = 1, CostType = 3, Cost = 5, GachaType = 4, CardIds = { 109203 } } );
		m_Server.Gachas.Add( new GameServer.Gacha { Id = 2, CostType = 2, Cost = 100, GachaType = 2, CardIds = { 100501, 103801 } } );
		m_Server.Shop.Add( new GameServer.Goods { Type = 1, GoodsNo = 10, ItemId = 100001, SetNum = 5, Cost = 6 } );
		PlayerData player = EnterMenu( 1, 100101 );
		m_Server.GetUser( player.userId ).FriendPoint = 250;
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Footer( "footer_btn05" );
		WaitShown( MenuManager.EMenuState.eSTATE_GACHA, Menu.gachaPage );
		GameObject page = Menu.gachaPage.pageObject;
		Assert.EndsWith( "250", Text( page, "scroll_panel/scroll_grid/gacha_table_01/friend_text/having_friend_point" ) );
		Assert.EndsWith( "5", Text( page, "scroll_panel/scroll_grid/gacha_table_00/stone_cost/text_stone_cost" ) );

		Click( page, "scroll_panel/scroll_grid/gacha_table_01/open_btn_active" );
		// The box opens, then the card is shown until tapped.
		Assert.True( RunUntil( () =>
		{
			GameObject card = GameObject.Find( "e_cat_get_card_item" );
			if( card != null ) Click( card, "e_cat_back/e_cat_back" );
			return Menu.gachaPage.pageObject != null && Menu.gachaPage.pageObject.name == "gacha/21_gacha_result";
		}, 900 ) );
		Assert.Equal( 150, player.friendPoint );
		Assert.Equal( 2, player.GetCardNum() );
		int drawn = player.cardData[1].databaseCard.cardId;
		Assert.Contains( drawn, new[] { 100501, 103801 } );
		Assert.Equal( player.cardData[1].databaseCard.cardName, Text( Menu.gachaPage.pageObject, "scroll_panel/scroll_grid/table_00/name" ) );
		Assert.Equal( new[] { 100101, drawn }, m_Server.GetUser( player.userId ).Cards.Select( c => c.CardId ) );

		Click( Menu.gachaPage.pageObject, "scroll_panel/scroll_grid/table_end/ok_btn" );
		Assert.True( RunUntil( () => IsShown( Menu.gachaPage ) && Menu.gachaPage.pageObject.name == "gacha/21_gacha", 300 ) );
		Click( Menu.gachaPage.pageObject, "scroll_panel/scroll_grid/gacha_table_00/open_btn_active" );	// stones: 0 of 5
		Assert.True( RunUntil( () => Menu.gachaPage.dialogObject != null && Menu.gachaPage.dialogObject.name == "gacha/gacha_alert", 60 ) );
		Assert.Equal( "?????(TextID:150031)\n?????(TextID:150032)", Text( Menu.gachaPage.dialogObject, "text" ) );
		Click( Menu.gachaPage.dialogObject, "ok_btn" );
		WaitShown( MenuManager.EMenuState.eSTATE_SHOP, Menu.shopPage );
		Assert.Equal( "shop/shop_stone", Menu.shopPage.pageObject.name );
		Assert.Equal( 2, m_Server.GetUser( player.userId ).Cards.Count );
		AssertNoException();
	}

	// The shop lists the server's goods; items are bought with stones (the count chosen in
	// the list), a purchase beyond the stones left is refused and leads to the stone tab; a stone
	// pack goes to the platform's payment, which the user cancels: no stone is added.
	[Fact]
	public void ShopSellsItemsForStonesAndStonesOnlyWhenPaid()
	{
		m_Server.Shop.Add( new GameServer.Goods { Type = 0, GoodsNo = 1, ItemId = 200014, Cost = 4 } );
		m_Server.Shop.Add( new GameServer.Goods { Type = 1, GoodsNo = 10, ItemId = 100001, SetNum = 5, Cost = 6 } );
		PlayerData player = EnterMenu( u => u.Dia = 10, 1, 100101 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Footer( "footer_btn04" );
		WaitShown( MenuManager.EMenuState.eSTATE_SHOP, Menu.shopPage );
		GameObject table = Part( Menu.shopPage.pageObject, "scroll_panel/scroll_grid/item_table_00" ).gameObject;
		Assert.Equal( "item_portion_half", Part( table, "icon_item" ).GetComponent<UISprite>().spriteName );

		Assert.Equal( "1", Part( table, "count_num" ).GetComponent<UIPopupList>().selection );	// the count offered first
		Part( table, "count_num" ).GetComponent<UIPopupList>().selection = "2";
		Click( table, "buy_btn" );
		Frames( 2 );
		Click( Menu.shopPage.dialogObject, "yes_btn" );
		Assert.True( RunUntil( () => Menu.shopPage.dialogObject != null && Menu.shopPage.dialogObject.name == "shop/shop_buy_confirm", 300 ) );
		Assert.Equal( "?????(TextID:143009)\n2", Text( Menu.shopPage.dialogObject, "text" ) );	// held now
		Assert.Equal( 2, player.dia );
		Assert.Equal( 2, player.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_PORTION_HALF ) );
		Assert.Equal( 2, m_Server.GetUser( player.userId ).Dia );
		Click( Menu.shopPage.dialogObject, "ok_btn" );
		Frames( 2 );

		Part( table, "count_num" ).GetComponent<UIPopupList>().selection = "1";	// 4 stones, 2 left
		Click( table, "buy_btn" );
		Frames( 2 );
		Assert.False( Part( Menu.shopPage.dialogObject, "yes_btn" ).gameObject.activeSelf );
		Assert.Equal( "?????(TextID:143000)", Text( Menu.shopPage.dialogObject, "title" ) );
		Click( Menu.shopPage.dialogObject, "ok_btn" );
		Assert.True( RunUntil( () => IsShown( Menu.shopPage ) && Menu.shopPage.pageObject.name == "shop/shop_stone", 300 ) );
		Frames( 1 );	// the stone tab's loop begins with its taps cleared

		Click( Menu.shopPage.pageObject, "scroll_panel/scroll_grid/stone_table_00/buy_btn" );
		Frames( 2 );
		Click( Menu.shopPage.dialogObject, "yes_btn" );
		Assert.True( RunUntil( () => !string.IsNullOrEmpty( PlatformsUnity.Instance.orderNumer ), 300 ) );
		Frames( 5 );
		Assert.True( Menu.shopPage.dialogObject == null );	// waiting for the platform's payment
		PlatformsUnity.Instance.gameObject.SendMessage( "onPaymentCancel", "cancel" );
		Assert.True( RunUntil( () => Menu.shopPage.dialogObject != null && Menu.shopPage.dialogObject.name == "shop/shop_buy_confirm", 60 ) );
		Assert.Equal( 2, player.dia );
		Assert.Equal( 2, m_Server.GetUser( player.userId ).Dia );
		AssertNoException();
	}

	// Calls the first helper of the page's list; the confirm refuses deck 1 (not complete), then
	// takes deck 2 and the quest scene loads.
	void StartWithTheFirstHelperOnDeckTwo( MenuPageBase page )
	{
		Click( page.pageObject, "scroll_panel/scroll_grid/traveller_table_00/call_btn" );
		Assert.True( RunUntil( () => page.dialogObject != null && !page.dialogObject.animation.isPlaying, 60 ) );
		GameObject confirm = page.dialogObject;
		Click( confirm, "ok_btn" );	// deck 1 is not complete
		Frames( 3 );
		Assert.False( AppNetworkManager.Instance().connectionWWW );
		Assert.Same( confirm, page.dialogObject );
		Click( confirm, "btn_table/next_btn" );
		Assert.True( RunUntil( () => DataManager.Instance().deckDataManager.selectedDeckNum == 2 && !Part( confirm, "card_table" ).GetComponent<Animation>().isPlaying, 60 ) );
		Frames( 1 );
		Click( confirm, "ok_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.PUSHER, 600 ) );
	}

	// Quest: the areas are listed, an area's released stages; a stage that costs more stamina
	// than is left asks to recover it: no stays, yes leads to the shop (no potion held); a stage
	// within the stamina lists the helpers (Bob); the start confirm pages through the decks and
	// refuses an incomplete one; a complete deck starts the quest on the server with that deck and
	// helper, and the menu loads the quest scene.
	[Fact]
	public void QuestStartsOnAStageWithAHelperAndACompleteDeck()
	{
		m_HelperCard = 100301;
		PlayerData player = EnterMenu( u => { u.LatestArea = 4; u.LatestStage = 5; u.Stamina = 6; }, 5, 100101, 100501, 103801, 102201, 103701 );
		DataManager.Instance().deckDataManager.deckData[0].deckCardData[4] = new CardData();	// the first deck one card short
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		GameObject stage = OpenStageList( 0 );	// area 4, the latest: 8 stamina a stage
		Click( stage, "start_btn" );
		Assert.True( RunUntil( () => Menu.questPage.dialogObject != null && !Menu.questPage.dialogObject.animation.isPlaying, 60 ) );
		Assert.Equal( "common/common_confirm", Menu.questPage.dialogObject.name );
		Assert.Equal( "?????(TextID:200072)", Text( Menu.questPage.dialogObject, "title" ) );
		Assert.Equal( "?????(TextID:200073)", Text( Menu.questPage.dialogObject, "text" ) );
		Click( Menu.questPage.dialogObject, "no_btn" );
		Assert.True( RunUntil( () => Menu.questPage.dialogObject == null, 60 ) );
		Assert.Equal( "quest/quest_stage_list", Menu.questPage.pageObject.name );
		Click( stage, "start_btn" );
		Assert.True( RunUntil( () => Menu.questPage.dialogObject != null && !Menu.questPage.dialogObject.animation.isPlaying, 60 ) );
		Click( Menu.questPage.dialogObject, "yes_btn" );
		WaitShown( MenuManager.EMenuState.eSTATE_SHOP, Menu.shopPage );

		stage = OpenStageList( 1 );	// area 3: 5 stamina
		Assert.Equal( 4, Part( stage, "start_btn" ).GetComponent<MenuPageQuestStageButton>().stageId );
		Click( stage, "start_btn" );
		Assert.True( RunUntil( () => IsShown( Menu.questPage ) && Menu.questPage.pageObject.name == "quest/quest_select_cooperator", 300 ) );
		Assert.Equal( "Bob", Part( Menu.questPage.pageObject, "scroll_panel/scroll_grid/traveller_table_00/user_name" ).GetComponent<UISysFontLabel>().Text );
		// Back on the helper page while the server fails (its error closed with OK): the helper page stays in use.
		m_Server.ErrorId = 21003;
		Click( Menu.questPage.pageObject, "back_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null ), "server error" );
		GameObject.Find( "connect_w_a/ok_btn" ).SendMessage( "OnClick" );
		m_Server.ErrorId = 0;
		Frames( 30 );
		AssertNoException();
		Assert.Equal( "quest/quest_select_cooperator", Menu.questPage.pageObject.name );
		StartWithTheFirstHelperOnDeckTwo( Menu.questPage );
		GameServer.User user = m_Server.GetUser( player.userId );
		Assert.Equal( 2, user.SelectedDeck );
		Assert.Equal( 4, DataManager.Instance().questManager.questData.databaseStage.stageId );
		Assert.Equal( m_Server.Users.First( u => u.Name == "Bob" ).Id, user.CoopId );
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) && l.Contains( " at Menu" ) );	// the quest scene is not this test's
	}

	// The Quest page from the footer, an area of its list (0: the latest), its first stage listed.
	static GameObject OpenStageList( int area )
	{
		Footer( "footer_btn02" );
		WaitShown( MenuManager.EMenuState.eSTATE_QUEST, Menu.questPage );
		Click( Menu.questPage.pageObject, "page_top/scroll_panel/scroll_grid/area_btn_0" + area );
		Assert.True( RunUntil( () => IsShown( Menu.questPage ) && Menu.questPage.pageObject.name == "quest/quest_stage_list", 300 ) );
		return Part( Menu.questPage.pageObject, "scroll_panel/scroll_grid/quest_stage_00" ).gameObject;
	}

	// A held event: the Quest page offers it (not new: a stage of it is cleared), the event page lists its area with
	// the time left, its stages with the server's clear state; the start confirm refuses an incomplete deck, a complete
	// one starts the event stage on the server with the helper, and the menu loads the quest scene.
	[Fact]
	public void EventQuestListsTheHeldEventAndStartsItsStage()
	{
		m_Server.Events.Add( new GameServer.HeldEvent { AreaId = 201001, RestMinutes = 3 * 24 * 60 + 5, StageIds = { 2010011, 2010012 } } );
		m_HelperCard = 100301;
		PlayerData player = EnterMenu( u => u.Cleared.Add( 2010011 ), 5, 100101, 100501, 103801, 102201, 103701 );
		DataManager.Instance().deckDataManager.deckData[0].deckCardData[4] = new CardData();	// the first deck one card short
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Footer( "footer_btn02" );
		WaitShown( MenuManager.EMenuState.eSTATE_QUEST, Menu.questPage );
		Assert.True( Part( Menu.questPage.pageObject, "event_btn" ).gameObject.activeSelf );
		Assert.False( Part( Menu.questPage.pageObject, "event_btn/new_icon" ).gameObject.activeSelf );
		Click( Menu.questPage.pageObject, "event_btn" );
		MenuPageEventQuest page = Menu.eventQuestPage;
		WaitShown( MenuManager.EMenuState.eSTATE_EVENT_QUEST, page );
		GameObject area = Part( page.pageObject, "scroll_panel/scroll_grid/area_object_00" ).gameObject;
		Assert.Equal( DatabaseArea.Load( "database/area" ).First( a => a.areaId == 201001 ).areaName, Text( area, "area_btn/Label" ) );
		Assert.Equal( "num_g3", Part( area, "area_btn/limit_object/font_num01" ).GetComponent<UISprite>().spriteName );
		Assert.Equal( "font_day", Part( area, "area_btn/limit_object/font_time" ).GetComponent<UISprite>().spriteName );

		Click( area, "area_btn" );
		Assert.True( RunUntil( () => IsShown( page ) && page.pageObject.name == "quest/quest_event_stage_list", 300 ) );
		GameObject stages = Part( page.pageObject, "scroll_panel/scroll_grid" ).gameObject;	// listed from the last stage
		Assert.True( Part( stages, "quest_stage_01/clear_icon" ).gameObject.activeSelf );
		Assert.False( Part( stages, "quest_stage_01/new_icon" ).gameObject.activeSelf );
		Assert.False( Part( stages, "quest_stage_00/clear_icon" ).gameObject.activeSelf );
		Assert.True( Part( stages, "quest_stage_00/new_icon" ).gameObject.activeSelf );
		Assert.Equal( 2010012, Part( stages, "quest_stage_00/start_btn" ).GetComponent<MenuPageQuestStageButton>().stageId );
		Click( stages, "quest_stage_00/start_btn" );
		Assert.True( RunUntil( () => IsShown( page ) && page.pageObject.name == "quest/quest_select_cooperator", 300 ) );
		StartWithTheFirstHelperOnDeckTwo( page );
		GameServer.User user = m_Server.GetUser( player.userId );
		Assert.Equal( 2, user.SelectedDeck );
		Assert.Equal( m_Server.Users.First( u => u.Name == "Bob" ).Id, user.CoopId );
		Assert.Equal( 2010012, DataManager.Instance().questManager.questData.databaseStage.stageId );
		Assert.Equal( 201001, DataManager.Instance().questManager.questData.databaseArea.areaId );
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) && l.Contains( " at Menu" ) );	// the quest scene is not this test's
	}

	// The server's legend sheets, newest first: My Page's legend buttons; the Quest page's legend pages list each
	// sheet's areas, with no page newer than the first; the legend button opens the sheet (new:
	// first opened) with its reward card and panels, the panel pages to the newer sheet, where a panel cleared in play
	// vanishes and its clear shows, once.
	[Fact]
	public void LegendSheetsListTheirAreasAndShowAClearedPanelOnce()
	{
		GameServer.LegendSheet older = new GameServer.LegendSheet { Id = 1, StartArea = 3, EndArea = 3, CardId = 103701 };
		GameServer.LegendSheet newer = new GameServer.LegendSheet { Id = 2, StartArea = 4, EndArea = 4, CardId = 109203 };
		older.Panels[0].TextId = 189100;
		newer.Panels[4].RewardId = 200014;	// a half potion
		newer.Panels[4].State = 1;
		m_Server.LegendSheets.Add( older );
		m_Server.LegendSheets.Add( newer );
		EnterMenu( u => u.LatestArea = 4, 1, 100101 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		Assert.Equal( "panel002", Sprite( Menu.myPage.pageObject, "scroll_panel/legend_grid/panel_00/banner_image" ) );
		Assert.Equal( "panel001", Sprite( Menu.myPage.pageObject, "scroll_panel/legend_grid/panel_01/banner_image" ) );
		Footer( "footer_btn02" );
		WaitShown( MenuManager.EMenuState.eSTATE_QUEST, Menu.questPage );
		GameObject list = Menu.questPage.pageObject;
		Func<int, int> area = i => Part( list, "page_top/scroll_panel/scroll_grid/area_btn_0" + i ).gameObject.activeSelf
			? Part( list, "page_top/scroll_panel/scroll_grid/area_btn_0" + i ).GetComponent<MenuPageQuestAreaButton>().areaId : 0;
		Assert.Equal( new[] { 4, 0 }, new[] { area( 0 ), area( 1 ) } );
		Assert.Equal( "panel002", Sprite( list, "page_top/scroll_panel/legend_btn/banner_image" ) );
		Assert.Equal( "status_new", Sprite( list, "page_top/scroll_panel/legend_btn/status_icon" ) );
		Click( list, "page_top/scroll_panel/scroll_grid/btn_object/next_btn" );	// no newer page
		Frames( 3 );
		Assert.Equal( "panel002", Sprite( list, "page_top/scroll_panel/legend_btn/banner_image" ) );
		Click( list, "page_top/scroll_panel/scroll_grid/btn_object/prev_btn" );
		Assert.True( RunUntil( () => !Part( list, "page_top" ).GetComponent<Animation>().isPlaying
			&& Sprite( list, "page_top/scroll_panel/legend_btn/banner_image" ) == "panel001", 120 ) );
		Assert.Equal( new[] { 3, 0 }, new[] { area( 0 ), area( 1 ) } );

		Click( list, "page_top/scroll_panel/legend_btn" );
		GameObject panel = null;
		Assert.True( RunUntil( () => ( panel = Child( "Panel(VFX)", "quest/quest_legend_panel_3x3" ) ) != null && !panel.animation.isPlaying, 300 ) );
		Frames( 1 );
		Assert.Equal( CardData.GetDatabaseCardStatic( 103701 ).cardName, Text( panel, "page_top/scroll_panel/card_status/name" ) );
		Assert.Equal( TextData.GetTextByID( 189100 ), Text( panel, "page_top/scroll_panel/scroll_grid/condition_00/title" ) );
		Assert.False( Part( panel, "page_top/scroll_panel/left_btn" ).gameObject.activeSelf );
		Click( panel, "page_top/scroll_panel/right_btn" );
		Assert.True( RunUntil( () => Child( "Panel(POPUP)", "quest/quest_legend_panel_clear" ) != null, 600 ) );
		GameObject clear = Child( "Panel(POPUP)", "quest/quest_legend_panel_clear" );
		Assert.Equal( "item_portion_half", Sprite( clear, "item_icon" ) );
		Assert.Equal( CardData.GetDatabaseCardStatic( 109203 ).cardName, Text( panel, "page_top/scroll_panel/card_status/name" ) );
		Assert.False( Part( panel, "page_top/scroll_panel/panel_top/panel_4/panel" ).gameObject.activeSelf );
		Assert.True( Part( panel, "page_top/scroll_panel/panel_top/panel_3/panel" ).gameObject.activeSelf );
		Assert.Equal( 2, newer.Panels[4].State );	// shown once
		Assert.True( older.Opened && newer.Opened );
		AssertNoException();
	}

	static string Sprite( GameObject root, string path ) { return Part( root, path ).GetComponent<UISprite>().spriteName; }

	// The gacha tables count the draws the player can pay: the friend gacha the least of the card
	// box's room, the points over the cost and its draw count (a single draw: 1 or 0), shown on its
	// multiple draw button; the stone gacha its draw count; the footer badge is the friend points
	// over 100.
	[Theory]
	[InlineData( 10, 350, 10, 3 )]
	[InlineData( 10, 2000, 2, 2 )]
	[InlineData( 10, 5000, 50, 10 )]
	[InlineData( 1, 99, 50, 0 )]
	public void GachaTablesCountTheDrawsThePlayerCanPay( int choiceNum, int points, int room, int draws )
	{
		PlayerData player = EnterMenu( 1, 100101 );
		WaitShown( MenuManager.EMenuState.eSTATE_MYPAGE, Menu.myPage );
		player.AddCardMax( player.GetCardNum() + room - player.cardMax );
		player.friendPoint = points;
		Transform tables = ( (GameObject)UnityEngine.Object.Instantiate( LoadAssetBundle.Load( "UI/prefab/parts/menu/gacha/21_gacha" ) ) ).transform.Find( "scroll_panel/scroll_grid" );
		FriendGachaTable friend = new FriendGachaTable( tables.Find( "friend_table_00" ).gameObject );
		friend.SetGachaTable( new GachaInfo { gachaType = GachaInfo.EGachaType.eTYPE_FRIEND, cost = 100, choiceNum = choiceNum } );
		Assert.Equal( draws, friend.GetEnableNum() );
		if( choiceNum > 1 )	// the multiple draw's button shows the count
			Assert.Equal( "num" + draws % 10, tables.Find( "friend_table_00/open_btn_multiple/num_01" ).GetComponent<UISprite>().spriteName );
		StoneGachaTable stone = new StoneGachaTable( tables.Find( "stone_table_00" ).gameObject );
		stone.SetGachaTable( new GachaInfo { gachaType = GachaInfo.EGachaType.eTYPE_STONE, cost = 50, choiceNum = choiceNum } );
		Assert.Equal( choiceNum, stone.GetEnableNum() );
		Assert.Equal( points / 100, MenuPageGacha.GetFriendGachaNum() );
	}
}
