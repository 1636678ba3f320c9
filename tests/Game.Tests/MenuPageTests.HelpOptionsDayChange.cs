// Menu pages (help, support, options, the menu tutorial) and the date rules they rest on (the 05:00 day change, the login bonus).
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public partial class MenuPageTests
{
	// The help top lists the categories and topics of the help tables; a topic opens its entries.
	[Fact]
	public void Help()
	{
		EnterMenu();
		MenuPageHelp help = Menu.helpPage;
		Open( MenuManager.EMenuState.eSTATE_HELP, 0, () => help.pageObject != null );
		GameObject top = help.pageObject;
		Assert.Equal( "?????(TextID:171107)", LabelText( top, "scroll_panel/scroll_grid/help_object_01/help_grid/help_btn_01/title_text" ) );

		Press( top, "scroll_panel/scroll_grid/help_object_01/help_grid/help_btn_01" );
		Assert.True( RunUntil( () => help.pageObject != null && help.pageObject.name == "help/help_detail_text" ), "detail" );
		GameObject detail = help.pageObject;
		Assert.Equal( "?????(TextID:171306)", LabelText( detail, "scroll_panel/table_01/text" ) );
		Assert.Null( detail.transform.Find( "scroll_panel/table_02" ) );

		Press( detail, "back_btn" );
		Assert.True( RunUntil( () => help.pageObject != null && help.pageObject.name == "help/help_top" ), "top" );
		AssertNoException();
	}

	// Each support category opens the text page with its title and text; back goes to the list,
	// back again to My Page.
	[Fact]
	public void Support()
	{
		EnterMenu();
		MenuPageSupport support = Menu.supportPage;
		Open( MenuManager.EMenuState.eSTATE_SUPPORT, 0, () => support.pageObject != null );
		foreach( string category in new[] { "support_btn_00", "support_btn_04" } )
		{
			Press( support.pageObject, "scroll_panel/scroll_grid/" + category + "/support_btn" );
			Assert.True( RunUntil( () => support.pageObject != null && support.pageObject.name == "support/support_detail" ), "detail" );
			int title = category == "support_btn_00" ? 173110 : 32115812, text = category == "support_btn_00" ? 173117 : 32115820;
			Assert.Equal( "?????(TextID:" + title + ")", LabelText( support.pageObject, "main_table/title" ) );
			Assert.Equal( "?????(TextID:" + text + ")", LabelText( support.pageObject, "scroll_panel/text" ) );
			Press( support.pageObject, "back_red_btn" );
			Assert.True( RunUntil( () => support.pageObject != null && support.pageObject.name == "support/support_top" ), "top" );
		}
		// Two categories tapped in one frame: the last one's page opens.
		Press( support.pageObject, "scroll_panel/scroll_grid/support_btn_00/support_btn" );
		Press( support.pageObject, "scroll_panel/scroll_grid/support_btn_04/support_btn" );
		RunUntil( () => support.pageObject != null && support.pageObject.name == "support/support_detail" );
		AssertNoException();
		Assert.Equal( "?????(TextID:32115812)", LabelText( support.pageObject, "main_table/title" ) );
		Press( support.pageObject, "back_red_btn" );
		Assert.True( RunUntil( () => support.pageObject != null && support.pageObject.name == "support/support_top" ), "top" );
		Press( support.pageObject, "back_btn" );
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_MYPAGE ), "My Page" );
		AssertNoException();
	}

	// Options switch BGM and SE off and on into the player data (the menu music follows); the credits list
	// the credit table; My Page's VIP button asks the server for the VIP tiers and opens the VIP page with them,
	// at VIP level 0 and at 3.
	[Fact]
	public void OptionsCreditsVip()
	{
		PlayerData player = EnterMenu();
		MenuPageOption option = Menu.optionPage;
		Open( MenuManager.EMenuState.eSTATE_OPTION, 0, () => option.pageObject != null );
		Press( option.pageObject, "bgm_off_btn" );
		Press( option.pageObject, "se_off_btn" );
		Assert.True( RunUntil( () => !player.isBgmOn && !player.isSeOn, 5 ), "off" );
		Assert.True( RunUntil( () => GameObject.Find( "sound_bgm_menu" ).audio.mute, 2 ), "the menu music muted" );
		Assert.Equal( "btn_gray_on1", option.pageObject.transform.Find( "bgm_on_btn" ).GetComponent<UIImageButton>().normalSprite );
		Press( option.pageObject, "se_on_btn" );
		Assert.True( RunUntil( () => player.isSeOn, 5 ), "on" );
		Assert.False( player.isBgmOn );
		Press( option.pageObject, "ok_btn" );
		WaitMyPage();

		MenuPageCredit credit = Menu.creditPage;
		Open( MenuManager.EMenuState.eSTATE_CREDIT, 0, () => credit.pageObject != null );
		Assert.Equal( "Thank you for playing", LabelText( credit.pageObject, "scroll_panel/scroll_grid/credit_text_003/Label" ) );
		Press( credit.pageObject, "back_btn" );
		WaitMyPage();

		Press( Menu.myPage.pageObject, "title/vip_btn" );
		MenuPageVIPDetail vip = Menu.vipPage;
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_VIP && vip.pageObject != null ), "VIP page" );
		Assert.Equal( "VIP 0", LabelText( vip.pageObject, "scroll_panel/scroll_grid/credit_text_000/vip_number" ) );
		Assert.Equal( "card", LabelText( vip.pageObject, "scroll_panel/scroll_grid/credit_text_010/card/name_text" ) );
		Assert.Equal( "coin*1000", LabelText( vip.pageObject, "scroll_panel/scroll_grid/credit_text_010/coin/text" ) );

		m_Server.GetUser( player.userId ).VipLevel = 3;
		Press( vip.pageObject, "back_btn" );
		Assert.True( RunUntil( () => Menu.myPage.pageObject != null ), "My Page" );
		WaitMyPage();
		Press( Menu.myPage.pageObject, "title/vip_btn" );
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_VIP && vip.pageObject != null ), "VIP page at 3" );
		Assert.Equal( "VIP 3", LabelText( vip.pageObject, "scroll_panel/scroll_grid/credit_text_000/vip_number" ) );
		Assert.Equal( "coin*200", LabelText( vip.pageObject, "scroll_panel/scroll_grid/credit_text_002/coin/text" ) );
		AssertNoException();
	}

	// Past the tutorial the menu opens with the day-change dialog; its OK claims the day's login
	// bonus, which the server grants and the "bonus" scene shows (the stamp, then the item) before it
	// goes back to My Page; the client keeps 05:00 of the day. Claimed again that day (the client's
	// record lost), the server refuses; on the next day the one-day program is over: straight to My Page.
	[Fact]
	public void DayChange()
	{
		m_Server.LoginBonuses.Add( new GameServer.Reward { Id = 200001, Num = 3 } );
		PlayerData player = LoadMenu( latestStage: 3 );
		GameServer.User user = m_Server.GetUser( player.userId );
		ClaimBonus();
		CommonButton back = null;
		Assert.True( RunUntil( () => ( back = GameObject.Find( "e_login_bonus/back_black" )?.GetComponent<CommonButton>() ) != null ), "bonus scene" );
		Assert.True( RunUntil( () => { if( !back.isTap ) back.SendMessage( "OnClick" ); return GameObject.Find( "e_login_bonus/serif_table/get_obj" ) != null; } ), "today's item" );
		GameObject bonus = GameObject.Find( "e_login_bonus" );
		Assert.Equal( "bonus_friendship_100", bonus.transform.Find( "serif_table/get_obj/item_icon" ).GetComponent<UISprite>().spriteName );
		Assert.Equal( player.itemData.databaseItem[0].name + TextData.GetTextByID( 160008 ) + "3", LabelText( bonus, "serif_table/serif_text" ) );
		Assert.True( RunUntil( () => { if( back && !back.isTap ) back.SendMessage( "OnClick" ); return Menu != null; } ), "menu" );
		WaitMyPage();
		Assert.Equal( BonusDay( 0 ), DataManager.Instance().loginBonusData.lastBonusTime );
		Assert.Equal( 3, user.Items[200001] );

		DataManager.Instance().loginBonusData.Reset();
		LoadMenuScene();
		ClaimBonus();
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null ), "refusal" );
		Assert.True( Menu.dialyPage.bonusInOneDay );
		GameObject.Find( "connect_w_a/ok_btn" ).SendMessage( "OnClick" );
		WaitMyPage();
		Assert.Equal( BonusDay( 0 ), DataManager.Instance().loginBonusData.lastBonusTime );

		user.BonusDay = null;	// the next day
		DataManager.Instance().loginBonusData.Reset();
		LoadMenuScene();
		ClaimBonus();
		WaitMyPage();
		Assert.Equal( BonusDay( 0 ), DataManager.Instance().loginBonusData.lastBonusTime );
		Assert.Equal( 3, user.Items[200001] );
		AssertNoException();
	}

	void ClaimBonus()
	{
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_DIALY && Menu.dialyPage.dialogObject != null && !Fade.IsFade() ), "dialog" );
		Assert.Equal( "?????(TextID:410002)", LabelText( Menu.dialyPage.dialogObject, "text" ) );
		Press( Menu.dialyPage.dialogObject, "ok_btn" );
	}

	// Behind the title with the tutorial not done (the partner just chosen), the menu starts the
	// quest tour instead of My Page: the cat comes in, the first text shows, the footer and menu
	// buttons are switched off, and the tutorial step becomes MENU_QUEST; tapped through, the tour
	// leads to the quest button, a stage, a helper (Bob) and the start confirm's OK, which (the decks
	// complete with the new account's starter cards) starts the quest, where the quest tutorial shows
	// its first window. Back from the quest, the tour goes on at the gacha, whose tutorial draw (for
	// the player's stones) brings a card, then at the deck top, whose edit button leads to deck edit,
	// where the cat explains the edit, has the drawn card set into the helper slot (the decks, now
	// complete, saved on leaving), explains the result and evolution, and ends: the tutorial is done.
	[Fact]
	public void MenuTutorialStart()
	{
		LoginNewUser( "Bob" );	// a player who may come along as the helper
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100301, 1 ) ) );
		PlatformsUnity.Instance.userName = "user-Alice";
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlRegisterPlatforms( "Alice" ) ) );
		PlayerData player = DataManager.Instance().playerData;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );	// the partner
		m_Server.GetUser( player.userId ).Dia = 5;	// the stones for the tour's draw
		m_Server.Gachas.Add( new GameServer.Gacha { Id = 1, CostType = 3, Cost = 5, GachaType = 5, CardIds = { 102201 } } );	// the tutorial's
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		DataManager.Instance().CreateTutorialManager();
		DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_PARTNER;
		LoadMenuScene();
		Assert.True( RunUntil( () => Menu.menuTutorial != null && Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_TEXT1_1 ), "tour" );
		Assert.Equal( "?????(TextID:211018)", LabelText( GameObject.Find( "tutorial_d21" ), "d21_window_a/text" ) );
		Assert.Equal( TutorialManager.ETutorialState.eSTATE_MENU_QUEST, DataManager.Instance().tutorialManager.state );
		Assert.All( new[] { "footer_btn01", "footer_btn02", "footer_btn05", "menu_btn" }, b => Assert.False( GameObject.Find( b ).GetComponent<BoxCollider>().enabled ) );
		Assert.Equal( MenuManager.EMenuState.eSTATE_NONE, Menu.state );
		Assert.True( TapUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_TEXT3 ), "the quest button's text" );
		Press( GameObject.Find( "headerfooter" ), "footer_btn02" );
		Assert.True( RunUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_TAP_WAIT ), "stages" );
		Press( Menu.questPage.pageObject, "scroll_panel/scroll_grid/quest_stage_00/start_btn" );
		Assert.True( RunUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_COOP_TEXT ), "helpers" );
		Assert.True( TapUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_COOP_TAP_WAIT ), "helper tap" );
		Press( Menu.questPage.pageObject, "scroll_panel/scroll_grid/traveller_table_00/call_btn" );
		Assert.True( RunUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_DECK_TEXT1_1 ), "deck" );
		Assert.True( TapUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_QUEST_DECK_TAP_WAIT ), "deck tap" );
		Assert.True( GameObject.Find( "tutorial_hand_sigh/d24_3_skill_sigh" ) != null );	// on the start confirm's OK
		Assert.Equal( "quest/quest_start_confirm", Menu.questPage.dialogObject.name );
		Press( Menu.questPage.dialogObject, "ok_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.PUSHER && PusherManager.Instance() != null &&
			PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_PROGRESS1_TEXT1, 1200 ), "the quest's tutorial" );
		Assert.NotNull( GameObject.Find( "tutorial_m4_m5/m4_01window_a/text1" ) );

		DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_RESULT;	// as the quest's result leaves it
		LoadMenuScene();
		Assert.True( RunUntil( () => Menu.menuTutorial != null && Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_GACHA_TEXT1 ), "the draw's text" );
		Assert.True( TapUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_GACHA_TEXT2 ), "the gacha button" );
		Press( GameObject.Find( "headerfooter" ), "footer_btn05" );
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_GACHA && Menu.gachaPage.state == MenuPageGacha.EGachaPageState.eSTATE_GACHA_LOOP ), "gacha" );
		Press( Menu.gachaPage.pageObject, "scroll_panel/scroll_grid/gacha_table_00/open_btn_active" );
		Assert.True( RunUntil( () => Menu.gachaPage.state == MenuPageGacha.EGachaPageState.eSTATE_GACHA_CONFIRM_LOOP ), "confirm" );
		Press( Menu.gachaPage.dialogObject, "yes_btn" );
		Assert.True( RunUntil( () =>
		{
			GameObject card = GameObject.Find( "e_cat_get_card_item" );
			if( card != null ) Press( card, "e_cat_back/e_cat_back" );
			return Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_CARD_TEXT1;
		}, 900 ), "the card drawn" );
		Assert.Equal( 0, player.dia );
		Assert.Contains( 102201, m_Server.GetUser( player.userId ).Cards.Select( c => c.CardId ) );
		Assert.True( TapUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_TAP_WAIT ), "the deck button" );
		Press( GameObject.Find( "headerfooter" ), "footer_btn03" );
		Assert.True( RunUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_TOP_WAIT ), "deck top" );
		Press( Menu.deckTopPage.pageObject, "edit_btn" );
		Assert.True( RunUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_EDIT_TEXT1 ), "deck edit" );
		Assert.Equal( "?????(TextID:173150)", LabelText( GameObject.Find( "tutorial_cat_window_mid" ), "d32_window_a/text" ) );
		Assert.True( TapUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_ASSIST_TAP_WAIT ), "the helper slot" );
		Press( Menu.deckEditPage.pageObject, "scroll_panel/card_table/active_card/card_01" );
		Assert.True( RunUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_CARD_TAP_WAIT ), "the card list" );
		Press( Menu.deckEditPage.pageObject, "page_top/scroll_panel/scroll_grid/card_004" );	// the drawn card, listed after the deck's
		RunUntil( () => false, 1 );
		Press( Menu.deckEditPage.pageObject, "ok_btn" );
		Assert.True( RunUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_EDIT_RESULT_TEXT1 ), "the edit's result" );
		Assert.True( TapUntil( () => Menu.menuTutorial.state == MenuTutorial.ETutorialMenuState.eSTATE_DECK_EVOL_TEXT1 ), "evolution" );
		Assert.Equal( "?????(TextID:211133)", LabelText( GameObject.Find( "tutorial_m6" ), "window_a/text_top/text01" ) );
		Assert.True( TapUntil( () => Menu.menuTutorial == null, 3000 ), "the tour's end" );
		Assert.True( DataManager.Instance().isFinishTutorial );
		Assert.Null( DataManager.Instance().tutorialManager );
		Assert.Equal( 102201, DataManager.Instance().deckDataManager.GetSelectedDeckData().deckCardData[1].databaseCard.cardId );
		AssertNoException();
	}

	// The bonus is due at menu start and on page changes once the tutorial is done and more than a
	// day has passed since the stored bonus day; a value that does not parse counts as 1970.
	[Theory]
	[InlineData( "not a date", 0, 3, true )]
	[InlineData( null, 0, 3, false )]
	[InlineData( null, -1, 3, true )]
	[InlineData( null, -1, 1, false )]
	public void LoginBonusDue( string stored, int days, int latestStage, bool due )
	{
		LoginNewUser();
		m_Server.GetUser( DataManager.Instance().playerData.userId ).LatestStage = latestStage;
		PlayerData player = DataManager.Instance().playerData;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		DataManager.Instance().loginBonusData.lastBonusTime = stored ?? BonusDay( days );
		LoadMenuScene();
		Assert.True( RunUntil( () => ( Menu.state == MenuManager.EMenuState.eSTATE_DIALY || Menu.state == MenuManager.EMenuState.eSTATE_MYPAGE ) ) );
		Assert.Equal( due, Menu.state == MenuManager.EMenuState.eSTATE_DIALY );
	}

	// The bonus effect shows the next day's gift while the bonus period goes on past tomorrow; on its
	// last day, or after it, there is none (end dates as the server sends them, "yyyy-MM-dd").
	[Theory]
	[InlineData( 2, true )]
	[InlineData( 0, false )]
	[InlineData( -1, false )]
	public void NextLoginBonusExists( int endInDays, bool exists )
	{
		LoginBonusData bonus = new LoginBonusData { endDate = DateTime.Now.AddDays( endInDays ).ToString( "yyyy-MM-dd" ) };
		Assert.Equal( exists, bonus.IsExistNextBonus() );
	}

	// The same on a device whose culture writes dates with dots (de-DE).
	[Fact]
	public void NextLoginBonusExistsUnderAnotherCulture()
	{
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo( "de-DE" );
		try { NextLoginBonusExists( 2, true ); }
		finally { Thread.CurrentThread.CurrentCulture = culture; }
	}
}
