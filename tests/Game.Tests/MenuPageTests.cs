// Menu pages: each driven as the game drives it, from the menu scene that the game loads
// behind the title, the pages switched by MenuManager.RequestNextState and the buttons pressed by OnClick.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public partial class MenuPageTests : GameTest
{
	static MenuManager Menu { get { return MenuManager.Instance(); } }

	// A new user with a partner card (past the tutorial from stage 3 on), logged in again so the
	// client reads it, then the menu scene loaded as the game loads it.
	PlayerData LoadMenu( string name = "Alice", int latestStage = 1 )
	{
		PlayerData player = LoginNewUser( name );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		m_Server.GetUser( player.userId ).LatestStage = latestStage;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		LoadMenuScene();
		return player;
	}

	void LoadMenuScene()
	{
		GameLoader.LoadAsync( GameLoader.MENU );
		RunUntil( () => Menu == null, 5 );
		Assert.True( RunUntil( () => Menu != null ), "menu" );
	}

	PlayerData EnterMenu( string name = "Alice" )
	{
		PlayerData player = LoadMenu( name );
		WaitMyPage();
		return player;
	}

	// My Page is in once its VIP data request (sent as it comes in) is answered.
	static void WaitMyPage()
	{
		AppNetworkManager net = AppNetworkManager.Instance();
		Assert.True( RunUntil( () => Menu.state == MenuManager.EMenuState.eSTATE_MYPAGE &&
			net.IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_VIP_DATA ) && net.nextSequenceOK ), "My Page" );
	}

	// The page switch as a page button asks for it; run until the new page is in.
	static void Open( MenuManager.EMenuState state, int pageStateIndex, Func<bool> ready )
	{
		Menu.RequestNextState( state, pageStateIndex );
		Assert.True( RunUntil( () => Menu.state == state && ready() ), "page " + state + " not ready" );
	}

	// The start of the bonus day the client stores: 05:00 of today, or of yesterday before 05:00.
	static string BonusDay( int days )
	{
		DateTime now = DateTime.Now.AddDays( days );
		return ( now.Hour < 5 ? now.AddDays( -1 ) : now ).ToString( "yyyy/MM/dd" ) + ",05:00:00";
	}

	static void Press( GameObject page, string path )
	{
		page.transform.Find( path ).gameObject.SendMessage( "OnClick" );
	}

	// The shown copy of a list row (the row in the prefab stays hidden as the template).
	static GameObject Row( GameObject page, string name )
	{
		Transform grid = page.transform.Find( "scroll_panel/scroll_grid" );
		for( int i = 0; i < grid.childCount; i++ )
			if( grid.GetChild( i ).name == name && grid.GetChild( i ).gameObject.activeSelf ) return grid.GetChild( i ).gameObject;
		return null;
	}

	// A label's text, or that of the system-font label that stands in for it (the label hidden or gone).
	static string LabelText( GameObject go, string path )
	{
		Transform t = go.transform.Find( path );
		UILabel label = t.GetComponent<UILabel>();
		UISysFontLabel sys = t.GetComponent<UISysFontLabel>();
		return sys != null && ( label == null || !label.enabled ) ? sys.Text : label.text;
	}

	static void AssertNoException()
	{
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) );
	}

	// Alice, new, enters Bob's invite code; she searches Bob by his ID (a name typed instead is
	// refused), applies to him; Bob, logged in on the same client, finds her request in his friend list
	// and approves it, then opens his invite page: his code, one user invited, the campaign's period,
	// its first band's card got (sent to his present box), the second not yet.
	[Fact]
	public void Friends()
	{
		PlayerData player = LoginNewUser( "Bob" );
		m_Server.InviteStart = "2015-03-01";
		m_Server.InviteEnd = "2015-03-31";
		m_Server.InviteRewards.Add( new GameServer.InviteBand { Count = 2, CardId = 100502 } );
		TextData.SaveAddText( 169016, "_STRING_ invited" );
		TextData.SaveAddText( 169017, "_STRING_ - _STRING_" );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		int bobId = player.userId;
		string bobPassword = player.password, bobCode = player.inviteId;
		PlatformsUnity.Instance.userName = "user-Alice";
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlRegisterPlatforms( "Alice" ) ) );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlInviteConfirmation( bobCode ) ) );
		int aliceId = player.userId;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100201, 1 ) ) );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( aliceId, player.password ) ) );
		LoadMenuScene();
		WaitMyPage();

		MenuPageFriend friend = Menu.friendPage;
		Open( MenuManager.EMenuState.eSTATE_FRIEND, (int)MenuPageFriend.EFriendPageState.eSTATE_SEARCH_IN,
			() => friend.State == MenuPageFriend.EFriendPageState.eSTATE_SEARCH_LOOP );
		GameObject search = friend.pageObject;
		UIInput input = search.transform.Find( "id_search_input" ).GetComponent<UIInput>();
		input.text = "Bob";
		Press( search, "id_search_btn" );
		Assert.True( RunUntil( () => friend.dialogObject != null, 5 ), "refused" );
		Assert.Equal( "?????(TextID:200053)", LabelText( friend.dialogObject, "text" ) );
		Press( friend.dialogObject, "ok_btn" );
		// An ID no player has finds no one (a dialog says so); the next search that finds Bob shows its list.
		input.text = "999999";
		Press( search, "id_search_btn" );
		Assert.True( RunUntil( () => friend.dialogObject != null && LabelText( friend.dialogObject, "text" ) == "?????(TextID:200052)" ), "none found" );
		Press( friend.dialogObject, "ok_btn" );

		input.text = bobId.ToString();
		Press( search, "id_search_btn" );
		Assert.True( RunUntil( () => Row( search, "friend_table_00" ) != null ), "found" );
		Assert.True( search.transform.Find( "scroll_panel/scroll_grid" ).gameObject.activeInHierarchy, "list shown" );
		Assert.Equal( "Bob", LabelText( Row( search, "friend_table_00" ), "user_name" ) );
		Press( Row( search, "friend_table_00" ), "apply_btn" );
		Assert.True( RunUntil( () => friend.dialogObject != null ), "applied" );
		Assert.StartsWith( "向Bob", LabelText( friend.dialogObject, "text" ) );
		Press( friend.dialogObject, "ok_btn" );
		Assert.Equal( 2, m_Server.GetUser( aliceId ).Friends[bobId] );

		player.password = bobPassword;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( bobId, bobPassword ) ) );
		new GameObject().AddComponent<MenuPageFriendMono>().SendMessage( "GetFriendList" );	// as a friend notice does
		Assert.True( RunUntil( () => friend.State == MenuPageFriend.EFriendPageState.eSTATE_ADMIN_LOOP ), "friend list" );
		GameObject row = Row( friend.pageObject, "friend_table_00" );
		Assert.Equal( "Alice", LabelText( row, "user_name" ) );
		Assert.True( row.transform.Find( "btn_approval_pending" ).gameObject.activeSelf );
		Press( row, "btn_approval_pending" );
		Assert.True( RunUntil( () => friend.dialogObject != null, 5 ), "confirm" );
		Press( friend.dialogObject, "ok_btn" );
		Assert.True( RunUntil( () => friend.dialogObject != null && friend.dialogObject.name == "friend/friend_dialog_approve" ), "approved" );
		Press( friend.dialogObject, "ok_btn" );
		Assert.True( RunUntil( () => row.transform.Find( "btn_greeting" ).gameObject.activeSelf, 5 ), "greeting" );
		Assert.Equal( 1, m_Server.GetUser( aliceId ).Friends[bobId] );
		Assert.Equal( 1, m_Server.GetUser( bobId ).Friends[aliceId] );

		Press( friend.pageObject, "back_btn" );
		Assert.True( RunUntil( () => friend.State == MenuPageFriend.EFriendPageState.eSTATE_TOP_LOOP ), "friend top" );
		Press( GameObject.Find( "announcement_text" ), "close_btn" );	// the friend tutorial, over the top on the first visit
		Assert.True( RunUntil( () => GameObject.Find( "announcement_text" ) == null ), "tutorial closed" );
		Press( friend.pageObject, "invite_btn" );
		Assert.True( RunUntil( () => friend.State == MenuPageFriend.EFriendPageState.eSTATE_INVITE_LOOP ), "invite page" );
		GameObject invite = friend.pageObject;
		Assert.Equal( bobCode, LabelText( invite, "scroll_panel/invite_btn_table/invite_id/invite_num" ) );
		Assert.Equal( "1 invited", LabelText( invite, "scroll_panel/success_table/success_num" ) );
		Assert.Equal( "3/1 - 3/31", LabelText( invite, "scroll_panel/success_table/period" ) );
		Assert.EndsWith( "\n" + CardData.GetDatabaseCardStatic( 100501 ).cardName, LabelText( invite, "scroll_panel/reward_table/table00/text" ) );
		Assert.True( invite.transform.Find( "scroll_panel/reward_table/table00/stamp_image" ).gameObject.activeSelf );
		Assert.False( invite.transform.Find( "scroll_panel/reward_table/table01/stamp_image" ).gameObject.activeSelf );
		Assert.Contains( m_Server.GetUser( bobId ).Presents, p => p.Kind == 1 && p.ObjectId == 100501 );	// the band's card
		AssertNoException();
	}

	// A wrong gift code gets the server's refusal, the right one puts its stones in the present box.
	[Fact]
	public void GiftCode()
	{
		m_Server.GiftCodes["SPRING"] = 50;
		PlayerData player = EnterMenu();
		MenuPageFriend friend = Menu.friendPage;
		Open( MenuManager.EMenuState.eSTATE_FRIEND, (int)MenuPageFriend.EFriendPageState.eSTATE_CDK_IN,
			() => friend.State == MenuPageFriend.EFriendPageState.eSTATE_CDK_LOOP );
		UIInput input = friend.pageObject.transform.Find( "id_search_input" ).GetComponent<UIInput>();

		input.text = "AUTUMN";
		Press( friend.pageObject, "ok_btn" );
		Assert.True( RunUntil( () => friend.dialogObject != null && GameObject.Find( "MenuPageFriendMono" ) == null ), "refused" );
		Assert.Equal( "Unknown code.", LabelText( friend.dialogObject, "text" ) );

		Press( friend.pageObject, "reset_btn" );
		RunUntil( () => input.text == "", 5 );
		Assert.Equal( "", input.text );
		input.text = "SPRING";
		Press( friend.pageObject, "ok_btn" );
		Assert.True( RunUntil( () => LabelText( friend.dialogObject, "text" ) != "Unknown code." ), "sent" );
		Assert.Equal( "Sent to the present box.", LabelText( friend.dialogObject, "text" ) );
		Assert.Equal( 50, m_Server.GetUser( player.userId ).Presents.Single().Amount );
		AssertNoException();
	}

	// The notices that came with My Page's reply are listed; a text notice shows its message
	// (the first has no "back"), "next" opens the web notice in the web view, "close" returns to the list.
	[Fact]
	public void Notices()
	{
		m_Server.Notices.Add( new[] { "Maintenance", "Tonight from 2:00.", "1" } );
		m_Server.Notices.Add( new[] { "Event", "http://127.0.0.1/event", "5" } );
		EnterMenu();
		MenuPageInfo info = Menu.infoPage;
		Open( MenuManager.EMenuState.eSTATE_INFO, (int)MenuPageInfo.EInfoPageState.eSTATE_MANAGE_INFO_LIST_IN, () => info.pageObject != null );
		GameObject list = info.pageObject;
		Assert.Equal( "Event", LabelText( list, "scroll_panel/scroll_grid/info_01/message" ) );
		Assert.Null( list.transform.Find( "scroll_panel/scroll_grid/info_02" ) );

		Press( list, "scroll_panel/scroll_grid/info_00/detail_btn" );
		Assert.True( RunUntil( () => info.pageObject != null && info.pageObject.name == "announcement/announcement_text" ), "text" );
		GameObject text = info.pageObject;
		Assert.Equal( "Tonight from 2:00.", LabelText( text, "scroll_panel/scroll_grid/text" ) );
		Assert.False( text.transform.Find( "back_btn" ).gameObject.activeSelf );
		Press( text, "next_btn" );
		Assert.True( RunUntil( () => info.pageObject != null && info.pageObject.name == "announcement/announcement_web" ), "web" );
		Assert.NotNull( GameObject.Find( "webViewObject" ) );
		Press( info.pageObject, "close_btn" );
		Assert.True( RunUntil( () => info.pageObject != null && info.pageObject.name == "mypage/mypage_info_list" ), "list" );
		Assert.Null( GameObject.Find( "webViewObject" ) );
		AssertNoException();
	}

	// The present box lists what the server holds for the player (stones and coin items); one
	// present is received alone, "get all" asks to confirm and receives the rest into the player's
	// stock, and a second "get all" finds nothing; then the item page uses one coin item.
	[Fact]
	public void PresentBox()
	{
		PlayerData player = EnterMenu();
		m_Server.GivePresent( player.userId, 2, 100001, 50 );
		m_Server.GivePresent( player.userId, 2, 200007, 2 );
		MenuPageItem item = Menu.itemPage;
		Open( MenuManager.EMenuState.eSTATE_ITEM, 29, () => item.pageObject != null && !item.pageObject.animation.isPlaying );
		GameObject box = item.pageObject;
		string grid = "page_top/scroll_panel/scroll_grid/";
		Assert.Equal( "2", LabelText( box, "count_num" ) );
		Assert.Equal( "?????(TextID:380006)", LabelText( box, grid + "table_01/name" ) );
		Assert.False( box.transform.Find( grid + "table_02" ).gameObject.activeSelf );

		Press( box, grid + "table_00/get_btn" );	// the stones alone
		Assert.True( RunUntil( () => GameObject.Find( "item_get_confirm" ) != null ), "one received" );
		Assert.EndsWith( "*50", LabelText( GameObject.Find( "item_get_confirm" ), "grid_00/Label" ) );
		Assert.Equal( 50, player.dia );
		Assert.Equal( 200007, m_Server.GetUser( player.userId ).Presents.Single().ObjectId );
		Press( GameObject.Find( "item_get_confirm" ), "ok_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "item_get_confirm" ) == null ), "closed" );
		RunUntil( () => false, 6 );	// the list turns its page (rebuilt, its buttons reset) before it reads them again

		Press( box, "get_all_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "item_getall_confirm" ) != null ), "confirm" );
		Press( GameObject.Find( "item_getall_confirm" ), "ok_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "item_getall_finish" ) != null ), "received" );
		Assert.Equal( 50, m_Server.GetUser( player.userId ).Dia );
		Assert.Equal( 2, m_Server.GetUser( player.userId ).Items[200007] );
		Assert.Empty( m_Server.GetUser( player.userId ).Presents );
		Press( GameObject.Find( "item_getall_finish" ), "ok_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "item_getall_finish" ) == null ), "closed" );
		RunUntil( () => false, 6 );

		Press( box, "get_all_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "item_get_error" ) != null ), "nothing" );
		Assert.Equal( "?????(TextID:144005)", LabelText( GameObject.Find( "item_get_error" ), "grid_00/hold_num" ) );
		Press( GameObject.Find( "item_get_error" ), "ok_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "item_get_error" ) == null ), "closed" );

		int coin = player.coin;
		Press( box, "hold_item_btn" );
		Assert.True( RunUntil( () => item.pageObject != null && item.pageObject.name == "item_hold_list" && !item.pageObject.animation.isPlaying ), "items" );
		Assert.Equal( "?????(TextID:380006)", LabelText( item.pageObject, "scroll_panel/scroll_grid/table_00/name" ) );
		Press( item.pageObject, "scroll_panel/scroll_grid/table_00/use_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "item_use_confirm" ) != null ), "use" );
		Press( GameObject.Find( "item_use_confirm" ), "ok_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "item_use_finish" ) != null ), "used" );
		Assert.Equal( coin + " ?????(TextID:144202) " + ( coin + 120 ), LabelText( GameObject.Find( "item_use_finish" ), "text_coin_num" ) );
		Assert.Equal( coin + 120, player.coin );
		Assert.Equal( 1, m_Server.GetUser( player.userId ).Items[200007] );
		AssertNoException();
	}

	// The daily tasks from the server are listed with their state; an ongoing task only shows
	// its description (in a dialog), a finished one is claimed (the server marks it) and then shows
	// as claimed, each time on a new list. With no task, at first or later, the list opens empty.
	[Fact]
	public void DailyTaskRewards()
	{
		EnterMenu();
		MenuPageReward reward = Menu.rewardsPage;
		string grid = "scroll_panel/scroll_grid/";
		Open( MenuManager.EMenuState.eSTATE_REWARD, (int)MenuPageReward.ERewardPageState.eSTATE_Reward_NET, () => reward.pageObject != null );
		RunUntil( () => false, 10 );
		AssertNoException();
		m_Server.DailyTasks.Add( new[] { "11", "Log in", "Log in today.", "6", "1" } );
		m_Server.DailyTasks.Add( new[] { "12", "Clear a quest", "Clear any stage.", "4", "0" } );
		Menu.RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE, 0 );
		WaitMyPage();
		Open( MenuManager.EMenuState.eSTATE_REWARD, (int)MenuPageReward.ERewardPageState.eSTATE_Reward_NET, () => reward.pageObject != null );
		Assert.Equal( "Clear a quest", LabelText( reward.pageObject, grid + "item_table_01/rewards_text" ) );
		Assert.True( reward.pageObject.transform.Find( grid + "item_table_00/get_button" ).gameObject.activeSelf );
		Assert.True( reward.pageObject.transform.Find( grid + "item_table_01/ongoing_button" ).gameObject.activeSelf );

		GameObject list = reward.pageObject;
		Press( list, grid + "item_table_01/ongoing_button" );
		Assert.True( RunUntil( () => reward.dialogObject != null && reward.dialogObject.name == "rewards/rewards_detail" ), "detail" );
		Assert.Equal( "Clear any stage.", LabelText( reward.dialogObject, "text" ) );
		Press( reward.dialogObject, "yes_btn" );
		Assert.True( RunUntil( () => reward.pageObject != null && reward.pageObject != list ), "listed again" );
		Assert.True( list == null, "the old list is gone" );
		Assert.Equal( "0", m_Server.DailyTasks[1][4] );

		list = reward.pageObject;
		Press( list, grid + "item_table_00/get_button" );
		Assert.True( RunUntil( () => reward.dialogObject != null && reward.dialogObject.name == "rewards/rewards_confirm" ), "claimed" );
		Assert.Equal( "2", m_Server.DailyTasks[0][4] );
		Press( reward.dialogObject, "ok_btn" );
		Assert.True( RunUntil( () => reward.pageObject != null && reward.pageObject != list ), "listed after claim" );
		Assert.True( list == null, "the list before the claim is gone" );
		Assert.True( reward.pageObject.transform.Find( grid + "item_table_00/finished_button" ).gameObject.activeSelf );

		m_Server.DailyTasks.Clear();
		Menu.RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE, 0 );
		WaitMyPage();
		Open( MenuManager.EMenuState.eSTATE_REWARD, (int)MenuPageReward.ERewardPageState.eSTATE_Reward_NET, () => reward.pageObject != null );
		RunUntil( () => false, 10 );
		Assert.Null( reward.pageObject.transform.Find( grid + "item_table_01" ) );
		AssertNoException();
	}

	// The card book marks the cards the server says the user has had (the partner and one sold), the
	// client's own record cleared; an unknown card does not open, an owned one opens its detail (its cost,
	// HP, attack, skill and attribute), and the arrow moves to the next owned card.
	[Fact]
	public void CardBook()
	{
		m_Server.BookId = id => CardData.GetDatabaseCardStatic( id ).bookId;
		PlayerData player = EnterMenu();
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100201, 0 ) ) );
		CardData water = player.cardData.First( c => c.databaseCard.cardId == 100201 );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlSelloutCard( new[] { water }, 0 ) ) );
		DataManager.Instance().bookData.Reset();
		MenuPageBook book = Menu.bookPage;
		Open( MenuManager.EMenuState.eSTATE_BOOK, 0, () => book.pageObject != null );
		GameObject list = book.pageObject;
		Assert.Equal( "1/1", LabelText( list, "page_table/page_num" ) );
		string grid = "page_top/scroll_panel/scroll_grid/";
		Assert.Equal( new[] { false, true, false }, new[] { "card_0000", "card_0001", "card_0002" }
			.Select( c => list.transform.Find( grid + c + "/question" ).gameObject.activeSelf ).ToArray() );

		Press( list, grid + "card_0001" );
		RunUntil( () => book.pageObject != list, 10 );
		Assert.Same( list, book.pageObject );
		Press( list, grid + "card_0000" );
		Assert.True( RunUntil( () => book.pageObject != null && book.pageObject.name == "book/book_card_detail" ), "detail" );
		GameObject detail = book.pageObject;
		Assert.Equal( "0001", LabelText( detail, "scroll_panel/status_table/id_text" ) );
		CardData partner = new CardData();
		partner.SetCardData( 100101, -1, 1 );
		Assert.Equal( new[] { partner.databaseCard.cost.ToString(), partner.hp.ToString(), partner.attack.ToString(), partner.GetActiveSkill().skillName, partner.GetAttributeString() },
			new[] { "cost_text", "hp_text", "atk_text", "active_name", "attribute_text" }.Select( l => LabelText( detail, "scroll_panel/status_table/" + l ) ) );
		Press( detail, "right_btn" );
		Assert.True( RunUntil( () => LabelText( detail, "scroll_panel/status_table/id_text" ) == "0003" ), "next card" );
		Press( detail, "back_btn" );
		Assert.True( RunUntil( () => book.pageObject != null && book.pageObject.name == "book/book_card_list" ), "list" );
		AssertNoException();
	}

	// The ranking top asks the server for the current ranking. Alice played today, Bob on earlier days: the
	// daily ranking lists Alice alone, the total lists both by experience on one page, so "previous" does not page;
	// the daily reward page lists the daily bands' rewards.
	[Fact]
	public void Ranking()
	{
		GameServer.User alice = m_Server.GetUser( LoginNewUser( "Alice" ).userId );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		alice.Exp = alice.DayExp[DateTime.Now.AddHours( -5 ).ToString( "yyyy-MM-dd" )] = 20;	// her quests of the game day
		PlatformsUnity.Instance.userName = "user-Bob";
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlRegisterPlatforms( "Bob" ) ) );
		PlayerData player = DataManager.Instance().playerData;
		m_Server.GetUser( player.userId ).Exp = 500;	// from earlier days
		m_Server.GetUser( player.userId ).DayExp[DateTime.Now.AddHours( -5 ).AddDays( -1 ).ToString( "yyyy-MM-dd" )] = 30;	// his quests of the day before
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		m_Server.RankingRewards.Add( new GameServer.RankingBand { LastRank = 3, Rewards = {
			new GameServer.Reward { Type = 3, Num = 5 }, new GameServer.Reward { Id = 100101 } } } );
		m_Server.RankingRewards.Add( new GameServer.RankingBand { Type = 2, Rewards = { new GameServer.Reward { Type = 3 } } } );
		LoadMenuScene();
		WaitMyPage();

		MenuPageRanking ranking = Menu.rankingPage;
		Open( MenuManager.EMenuState.eSTATE_RANKING, 0, () => ranking.pageObject != null );
		Assert.Equal( 1, ranking.currentRankingID );
		// With a daily ranking of the day before, its button is shown.
		Assert.True( ranking.pageObject.transform.Find( "scroll_panel/btn_grid/btn_04" ).gameObject.activeSelf, "previous daily button" );
		string grid = "page_top/scroll_panel/scroll_grid/";
		GameObject list = OpenRanking( ranking, "btn_00", "ranking/ranking_list" );
		Assert.Equal( "Alice", LabelText( list, grid + "table_00/name" ) );
		Assert.Equal( "20?????(TextID:190414)", LabelText( list, grid + "table_00/ranking_point" ) );	// her points
		Assert.Equal( "Lv1", LabelText( list, grid + "table_00/level" ) );
		Assert.False( list.transform.Find( grid + "table_01" ).gameObject.activeSelf );
		Assert.Equal( 0, ranking.dailyRankNum );
		Press( list, "back_btn" );
		Assert.True( RunUntil( () => ranking.pageObject != null && ranking.pageObject.name == "ranking/ranking_top" ), "top" );

		list = OpenRanking( ranking, "btn_02", "ranking/ranking_list" );
		Assert.Equal( "Bob", LabelText( list, grid + "table_00/name" ) );
		Assert.Equal( "Alice", LabelText( list, grid + "table_01/name" ) );
		Assert.Equal( "2?????(TextID:190410)", LabelText( list, grid + "table_01/ranking" ) );
		Assert.Equal( "?????(TextID:190411) 1 ?????(TextID:190410)", LabelText( list, grid + "table_00/prev_ranking" ) );
		Assert.Equal( "?????(TextID:190411) - ?????(TextID:190410)", LabelText( list, grid + "table_01/prev_ranking" ) );
		Assert.False( list.transform.Find( grid + "table_02" ).gameObject.activeSelf );
		Assert.Equal( 1, ranking.totalRankNum );
		Press( list, "prev_btn" );
		RunUntil( () => ranking.pageObject != list, 10 );
		Assert.Same( list, ranking.pageObject );
		Press( list, "back_btn" );
		Assert.True( RunUntil( () => ranking.pageObject != null && ranking.pageObject.name == "ranking/ranking_top" ), "top" );

		GameObject reward = OpenRanking( ranking, "btn_01", "ranking/ranking_payment" );
		Assert.Equal( "1?????(TextID:190410)?????(TextID:190412)3?????(TextID:190410)", LabelText( reward, grid + "table_00/title" ) );
		Assert.Equal( "?????(TextID:143007) ?????(TextID:190413)5\n" + CardData.GetDatabaseCardStatic( 100101 ).cardName,
			LabelText( reward, grid + "table_00/text" ) );
		Assert.Null( reward.transform.Find( grid + "table_01" ) );
		Press( reward, "back_btn" );
		Assert.True( RunUntil( () => ranking.pageObject != null && ranking.pageObject.name == "ranking/ranking_top" ), "top" );
		AssertNoException();
	}

	static GameObject OpenRanking( MenuPageRanking ranking, string button, string page )
	{
		Press( ranking.pageObject, "scroll_panel/btn_grid/" + button );
		Assert.True( RunUntil( () => ranking.pageObject != null && ranking.pageObject.name == page ), page );
		return ranking.pageObject;
	}
}
