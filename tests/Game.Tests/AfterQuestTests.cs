using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AfterQuestTests : GameTest
{
	readonly List<string> m_Calls = new List<string>();	// "method kind" of each call the server stand-in answered

	string[] Calls() { lock( m_Calls ) return m_Calls.ToArray(); }

	static void NoException()
	{
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) );
	}

	static void Tap( string path )
	{
		Assert.True( RunUntil( () => GameObject.Find( path ) != null, 600 ), path );
		CommonButton button = GameObject.Find( path ).GetComponent<CommonButton>();
		button.SendMessage( "OnClick" );
		Assert.True( RunUntil( () => !button.isTap, 600 ), path );
	}

	static string Label( string path ) { return GameObject.Find( path ).GetComponent<UILabel>().text; }

	static bool In( ResultManager.EResultState state ) { return ResultManager.Instance() != null && ResultManager.Instance().state == state; }

	// Opens the boxes and taps each shown reward once it has come in, up to the list of rewards.
	static void OpenTheBoxes()
	{
		Tap( "result_get_gacha/open_btn" );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_CAT_GET ), 600 ) );
		ObnerenAnimation reveal = GameObject.Find( "e_cat_get_card_item" ).GetComponent<ObnerenAnimation>();
		CommonButton next = reveal.transform.Find( "e_cat_back/e_cat_back" ).GetComponent<CommonButton>();
		Assert.True( RunUntil( () => {
			if( reveal && reveal.IsStopOwn( true, true ) && !next.isTap ) next.SendMessage( "OnClick" );
			return In( ResultManager.EResultState.eSTATE_GET_LIST ); }, 600 ) );
	}

	// Behind the title: Alice (partner card, default decks) has just cleared a quest on the given
	// stage with Bob's card as her helper, as the quest page and the quest scene leave it: the
	// quest data, the start request, the end state, the exp gained, a green card box and a red coin box.
	PlayerData AfterQuest( int stageId, int exp )
	{
		LoginNewUser( "Bob" );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		int bob = DataManager.Instance().playerData.userId;
		PlatformsUnity.Instance.userName = "user-Alice";
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlRegisterPlatforms( "Alice" ) ) );
		PlayerData player = DataManager.Instance().playerData;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		m_Server.Log = s => { lock( m_Calls ) m_Calls.Add( s ); };
		DataManager.Instance().deckDataManager.CreateDefaultDeckData( true );
		QuestCoopInfo helper = new QuestCoopInfo { coop_id = bob, card_id = 100101, card_level = 1, coop_level = 1, coop_name = "Bob", rest_time = 1430 };
		CardData coop = new CardData();
		coop.SetCardData( helper.card_id, 0, helper.card_level );
		DataManager.Instance().deckDataManager.SetSelectedDeck( coop );

		QuestData data = new QuestData();
		data.databaseStage = DatabaseStage.Load( "database/stage/stage" + stageId.ToString( "D6" ) ).First( s => s.stageId == stageId );
		data.databaseArea = DatabaseArea.Load( "database/area" ).First( a => a.areaId == data.databaseStage.areaId );
		DataManager.Instance().CreateQuestData( data );
		DataManager.Instance().CreateBossDataManager();
		QuestManager quest = DataManager.Instance().questManager;
		quest.questData.SetQuestDrop();
		quest.coopInfo = helper;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlQuestStart( stageId, helper.coop_id ) ) );
		player.SetQuestParam();
		quest.questState = QuestManager.EQuestState.eSTATE_CLEAR;
		quest.isBattleWinLooseEvent = true;
		quest.AddExp( exp );
		quest.AddFindCardId( 100101 );
		quest.AddTreasureBox( CommonDefine.ETreasureBoxType.eBOX_TYPE_GREEN );
		quest.AddTreasureBox( CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_RED );
		return player;
	}

	// Loads the result scene by name as the quest scene does.
	void LoadResult()
	{
		EngineHost.log.Clear();
		GameLoader.LoadAsync( GameLoader.RESULT );
	}

	// The result sends the quest's outcome (again after a server error, the helper's card found
	// once), counts the exp up, offers a friend request to the helper (declined), opens the two
	// boxes (a card and 100 coins) and lists them; starting the next quest with too little stamina
	// shows the stamina dialog; My Page leaves for the menu.
	[Fact]
	public void ResultGivesTheBoxRewardsAndGoesToMyPage()
	{
		PlayerData player = AfterQuest( 2, 5 );
		int cards = player.GetCardNum(), coin = player.coin;
		m_Server.GetUser( player.userId ).Stamina = 2;
		QuestManager quest = DataManager.Instance().questManager;
		int found = quest.GetFindCardIdNum();
		m_Server.ErrorId = 21003;
		LoadResult();
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null, 300 ), "server error" );
		m_Server.ErrorId = 0;
		GameObject.Find( "connect_w_a/ok_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_TOP ), 300 ) );
		Assert.Equal( found + 1, quest.GetFindCardIdNum() );
		Assert.Contains( "Quest.closeQuest ok", Calls() );
		Tap( "result_result/ok_btn" );
		Assert.Equal( "5/100", Label( "result_result/exp_num2" ) );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_FRIEND ), 60 ) );
		Assert.Equal( "Bob", GameObject.Find( "result_dialog_friend_apply/text_coop_name" ).GetComponent<UISysFontLabel>().Text );
		Tap( "result_dialog_friend_apply/cancel_btn" );
		OpenTheBoxes();
		Assert.Equal( CardData.GetDatabaseCardStatic( 100101 ).cardName, Label( "table_01/text_name" ) );
		Assert.Equal( "100", Label( "table_end/text_coin_num" ) );
		Assert.Equal( cards + 1, player.GetCardNum() );
		Assert.Equal( coin + 100, player.coin );
		Tap( "result_card_multi_detail/ok_btn" );

		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_NEXT_QUEST ), 600 ) );
		Assert.Equal( DatabaseStage.Load( "database/stage/stage000003" )[0].stageName, Label( "next_quest/stage_name" ) );
		Tap( "next_quest/start_btn" );
		Tap( "result_dialog_need_stamina/yes_btn" );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_NEXT_QUEST ), 60 ) );
		NoException();
		Tap( "btn_mypage" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.MENU, 600 ) );
		Assert.Equal( MenuManager.EMenuState.eSTATE_MYPAGE, DataManager.Instance().nextState );
		Assert.DoesNotContain( Calls(), c => c.StartsWith( "Friend.application" ) );
	}

	// A stage's story events come with its quest start; at the quest's end they play in
	// "quest_event" one after the other, each prefab's FSM running the game's actions to its
	// "finish" state (the speaker and a line set, the window hidden, a picture set, an effect made);
	// an event without a prefab is skipped; then the result scene loads.
	[Fact]
	public void QuestEndEventsPlayInTurnThenTheResultLoads()
	{
		m_Server.StoryEvents[2] = new[] { new[] { 1, 1, 2 }, new[] { 1, 3, 2 }, new[] { 1, 2, 2 } };
		AfterQuest( 2, 5 );
		TextData.SaveAddText( 211046, "The end" );
		TextData.SaveAddText( 31100101, "Cat" );
		EventData events = DataManager.Instance().eventData;	// as the quest scene ends a cleared quest
		events.playType = EventData.EPlayType.eTYPE_QUEST_END;
		events.nextSceneName = GameLoader.RESULT;
		GameLoader.LoadAsync( GameLoader.QUEST_EVENT );

		Assert.True( RunUntil( () => GameObject.Find( "event_001_001" ) != null, 60 ) );
		PlayMakerFSM talk = GameObject.Find( "event_001_001" ).GetComponent<PlayMakerFSM>();
		GameObject serif = GameObject.Find( "event_001_001/serif" );
		UILabel text = serif.transform.Find( "text" ).GetComponent<UILabel>(), name = serif.transform.Find( "serif_name_text" ).GetComponent<UILabel>();
		Assert.True( RunUntil( () => GameObject.Find( "event_001_002" ) != null, 60 ) );
		Assert.Equal( "finish", talk.ActiveStateName );
		PlayMakerFSM show = GameObject.Find( "event_001_002" ).GetComponent<PlayMakerFSM>();
		UITexture still = GameObject.Find( "event_001_002/still" ).GetComponent<UITexture>();
		Assert.True( RunUntil( () => GameObject.Find( "event_001_002" ) == null, 5 ) );
		Assert.Equal( "finish", show.ActiveStateName );
		Assert.NotNull( GameObject.Find( "fever" ) );
		Assert.NotNull( still.mainTexture );
		Assert.Same( LoadAssetBundle.Load( "UI/texture/event/ev_001", typeof( Texture ) ), still.mainTexture );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.RESULT, 60 ) );
		Assert.Equal( "The end", text.text );
		Assert.Equal( "Cat", name.text );
		Assert.False( serif.activeSelf );
		NoException();
	}

	// The server offers a share after the quest: the result enters its share screen with the
	// share buttons shown; sharing is a plain stand-in (the buttons only ask to sign in, the plug-in's
	// failure report asks no reward, "share again" with no failure dialog open changes nothing), so
	// the player goes on to the boxes as after a cancelled share, the share buttons hidden again.
	[Fact]
	public void WeiboShareRaisesNoSuccess()
	{
		AfterQuest( 2, 5 );
		m_Server.ShareQuest = true;
		for( int id = 32221601; id < 32221606; id++ ) TextData.SaveAddText( id, "Play *!" );
		LoadResult();
		Tap( "result_result/ok_btn" );
		Tap( "result_dialog_friend_apply/cancel_btn" );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_SHARE_WEIBO ) && GameObject.Find( "share/ShareS" ) != null, 600 ) );
		Assert.NotNull( GameObject.Find( "share/ShareT" ) );
		Assert.True( AppNetworkManager.Instance().weiboShareFlag );

		UnishareDeliver.ud.SinaWeiboShare();
		UnishareDeliver.ud.TencentWeiboShare();
		UniShareSample.Instance.onUpdateReturn( new UniShare.ResponseResult { returnType = UniShare.ReturnType.ACTION_FAILED } );
		UniShareSample.Instance.ShareAgain();
		RunUntil( () => false, 30 );
		Assert.DoesNotContain( Calls(), c => c.StartsWith( "Microblog.succeed" ) );
		Assert.Null( GameObject.Find( "share/level_share_complete" ) );
		Assert.Null( GameObject.Find( "share/level_share_fails" ) );
		Assert.True( In( ResultManager.EResultState.eSTATE_SHARE_WEIBO ) );
		Tap( "result_get_weibo/open_btn" );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_TREASURE ), 600 ) );
		Assert.Null( GameObject.Find( "share/ShareS" ) );
		NoException();
	}

	// A quest cleared with no battle just won (no share is asked for): after the top screen's OK and
	// the declined friend request the result goes on to the boxes.
	[Fact]
	public void ResultWithoutABattleWonGoesOnToTheBoxes()
	{
		AfterQuest( 2, 5 );
		DataManager.Instance().questManager.isBattleWinLooseEvent = false;
		LoadResult();
		Tap( "result_result/ok_btn" );
		Tap( "result_dialog_friend_apply/cancel_btn" );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_TREASURE ), 600 ), "result state " + ResultManager.Instance().state );
		NoException();
	}

	// Result rewards: the box counts shown before opening (green: card, star, coin and item boxes;
	// red: red and gold boxes), the helper's friend points added, and the exp counted up past the
	// next level (the server raising the level by the level table) opens the level-up table (level,
	// deck cost, coins, stamina, friends before and after). The table waits for a tap on the screen;
	// after it the top screen counts the rest of the exp and its OK goes on to the friend request.
	[Fact]
	public void ResultCountsTheBoxesAddsFriendPointsAndLevelsUpOnTheCountedExp()
	{
		PlayerData player = AfterQuest( 2, 50 );
		m_Server.GetUser( player.userId ).Exp = player.exp = 60;	// from earlier quests
		QuestManager quest = DataManager.Instance().questManager;
		quest.coopInfo.friend_point = 10;
		quest.AddTreasureBox( CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_GREEN );
		quest.AddTreasureBox( CommonDefine.ETreasureBoxType.eBOX_TYPE_GOLD );
		DatabasePlayerLevelupParam[] levels = DatabasePlayerLevelupParam.Load( "database/player_level_param" );
		m_Server.LevelExp.AddRange( levels.Select( l => l.exp ) );
		LoadResult();
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_LEVEL_UP ), 600 ) );
		Assert.Equal( 10, player.friendPoint );
		Assert.Equal( new[] { "Lv1", "Lv2" }, new[] { Label( "level_table/before_num" ), Label( "level_table/after_num" ) } );
		Assert.Equal( levels[1].cost - levels[0].cost, int.Parse( Label( "deck_cost_table/after_num" ) ) - int.Parse( Label( "deck_cost_table/before_num" ) ) );
		Assert.Equal( levels[1].stamina - levels[0].stamina, int.Parse( Label( "stamina_table/after_num" ) ) - int.Parse( Label( "stamina_table/before_num" ) ) );
		Assert.Equal( 1, ResultManager.Instance().resultData.levelupNum );
		Assert.Equal( 2, ResultManager.Instance().resultData.greenTreasureNum );
		Assert.Equal( 2, ResultManager.Instance().resultData.redTreasureNum );
		RunUntil( () => false, 60 );
		Assert.True( In( ResultManager.EResultState.eSTATE_LEVEL_UP ) );
		EngineHost.Tap( new Vector2( 320, 480 ) );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_TOP ), 120 ) );
		Assert.Null( GameObject.Find( "level_table" ) );
		Tap( "result_result/ok_btn" );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_FRIEND ), 60 ) );
		NoException();
	}

	// The friend page's first visit opens its tutorial window (title and text from the text
	// table) over the page, whose buttons are ignored meanwhile (a tap on "back" does nothing);
	// closing it marks the tutorial done in the save data.
	[Fact]
	public void FriendTutorialShowsOnceOverTheFriendPage()
	{
		PlayerData player = LoginNewUser();
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		TextData.SaveAddText( 211044, "Friends" );
		GameLoader.LoadAsync( GameLoader.MENU );
		Assert.True( RunUntil( () => MenuManager.Instance() != null && MenuManager.Instance().state == MenuManager.EMenuState.eSTATE_MYPAGE, 600 ) );
		Assert.False( FriendTutorial.IsFinishFriendTutorial() );
		MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_FRIEND, (int)MenuPageFriend.EFriendPageState.eSTATE_TOP_IN );
		Assert.True( RunUntil( () => GameObject.Find( "announcement_text/close_btn" ) != null, 600 ) );
		Assert.Equal( "Friends", Label( "announcement_text/title" ) );
		Assert.Equal( TextData.GetTextByID( 211045 ), Label( "announcement_text/scroll_panel/scroll_grid/text" ) );
		MenuManager.Instance().friendPage.pageObject.transform.Find( "back_btn" ).SendMessage( "OnClick" );
		RunUntil( () => false, 30 );
		Assert.Equal( MenuManager.EMenuState.eSTATE_FRIEND, MenuManager.Instance().state );
		Tap( "announcement_text/close_btn" );
		Assert.True( RunUntil( () => GameObject.Find( "announcement_text" ) == null, 300 ) );
		Assert.True( FriendTutorial.IsFinishFriendTutorial() );
		Assert.Equal( 1, McPrefs.GetInt( "TutorialFriend" ) );
		NoException();
	}

	// The result tutorial (first quest) starts on the result's top screen: its cat window tells
	// about the exp and holds the result (pause 512: the OK button is not taken) until the player taps
	// on through it; then the OK goes on, the window tells about friend points and friends, and at
	// the tour's end the friend request to the helper comes with its buttons to answer; after the
	// boxes the tutorial's bonus screen leads to the menu.
	[Fact]
	public void ResultTutorialHoldsTheResultUntilTappedThrough()
	{
		AfterQuest( 2, 5 );
		DataManager.Instance().CreateTutorialManager();
		DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_RESULT;
		string[] texts = { "Exp!", "Stars!", "Friend points!", "Friends!" };
		int[] ids = { 211026, 211027, 211031, 211032 };
		for( int i = 0; i < ids.Length; i++ ) TextData.SaveAddText( ids[i], texts[i] );
		LoadResult();
		Assert.True( RunUntil( () => GameObject.Find( "tutorial_cat_window_result" ) != null, 600 ) );
		Assert.Equal( "Exp!", Label( "tutorial_cat_window_result/window_mid_a/text" ) );
		GameObject.Find( "result_result/ok_btn" ).SendMessage( "OnClick" );
		RunUntil( () => false, 60 );
		ResultTutorial tutorial = ResultManager.Instance().resultTutorial;
		Assert.Equal( ResultTutorial.ETutorialResultState.eSTATE_EXP, tutorial.state );
		Assert.True( PauseManager.IsPause( 512 ) );
		Assert.True( In( ResultManager.EResultState.eSTATE_TOP ) );

		Assert.True( TapUntil( () => tutorial.state == ResultTutorial.ETutorialResultState.eSTATE_STAR ) );
		Assert.Equal( "Stars!", Label( "tutorial_cat_window_result/window_mid_a/text" ) );
		Assert.True( TapUntil( () => tutorial.state == ResultTutorial.ETutorialResultState.eSTATE_LEVELUP_WAIT ) );
		Assert.False( PauseManager.IsPause( 512 ) );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_FRIEND_IN_WAIT ), 600 ) );
		Assert.True( RunUntil( () => tutorial.state == ResultTutorial.ETutorialResultState.eSTATE_FRIEND_POINT, 600 ) );
		Assert.Equal( "Friend points!", Label( "tutorial_cat_window_result/window_mid_a/text" ) );
		Assert.True( TapUntil( () => tutorial.state == ResultTutorial.ETutorialResultState.eSTATE_FRIEND ) );
		Assert.Equal( "Friends!", Label( "tutorial_cat_window_result/window_mid_a/text" ) );
		Assert.True( TapUntil( () => In( ResultManager.EResultState.eSTATE_FRIEND ) ) );
		Assert.Equal( ResultTutorial.ETutorialResultState.eSTATE_RESULT_FIN_WAIT, tutorial.state );
		Assert.Null( GameObject.Find( "tutorial_cat_window_result" ) );
		Assert.True( GameObject.Find( "result_dialog_friend_apply/cancel_btn" ).GetComponent<BoxCollider>().enabled );
		Assert.True( GameObject.Find( "result_dialog_friend_apply/friend_btn" ).GetComponent<BoxCollider>().enabled );
		Tap( "result_dialog_friend_apply/cancel_btn" );
		OpenTheBoxes();
		Tap( "result_card_multi_detail/ok_btn" );
		Assert.True( RunUntil( () => In( ResultManager.EResultState.eSTATE_BONUS ), 600 ) );
		Assert.Equal( "+30", Label( "tutorial_s36/stone_num1" ) );
		Tap( "tutorial_s36/ok_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.MENU, 600 ) );
		NoException();
	}

	// A player's quest at the quest tutorial's step on stage 1 with the given deck (user changes the
	// server's account first), played until the pusher runs.
	void StartTutorialQuest( Action<GameServer.User> user, params int[] deck )
	{
		StartStageOneQuest( user, deck );
		DataManager.Instance().CreateTutorialManager();
		DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_QUEST;
		DataManager.Instance().questManager.LoadQuestScene();
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.PUSHER && PusherManager.Instance() != null && !Fade.IsFade(), 600 ) );
	}

	// A new player's first quest, as the title sets it up (stage 1, the battle deck's seven
	// cards, 200 coins) and the terms' agree starts it: coins shot by taps and collected fill the
	// progress until the first battle comes, a checkpoint's monster or the stage's boss as the draws
	// go, and its tutorial starts: its coin window tells about the shot over two pages that the
	// player taps through; then a tap on the table shoots a coin, and once it lands the attack's
	// window opens; a coin in a card's column makes the attack that the combo pages tell about;
	// after the pot, reel, chain and skill pages a swipe up from the third card's button plays its
	// skill; a skull coin falls, and its pages follow once it lands; the enemy's attack takes a
	// card's HP, the reserve card comes in, and the last pages hand over to the battle: the pause
	// lifted, the enemy still standing and the battle going on, skull coins dropped again.
	[Fact]
	public void BattleTutorialTeachesTheCoinShot()
	{
		CreateResident();
		DataManager.Instance().ReloadDatabase();
		EngineHost.LoadScene( GameLoader.TITLE );
		EngineHost.Step();
		typeof( TitleManager ).GetMethod( "_LoadScene", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( GameObject.Find( "title_manager" ).GetComponent<TitleManager>(), null );
		Tap( "agree_btn" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.PUSHER && GameObject.Find( "coins" ) != null && !Fade.IsFade(), 600 ) );
		TextData.SaveAddText( 211002, "Tap the table!" );
		TextData.SaveAddText( 211003, "It hits!" );
		PusherBattleTutorial tutorial = PusherManager.Instance().battleTutorial;
		Transform table = GameObject.Find( "coins" ).transform;
		string coinName = DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_COIN];
		Assert.True( RunUntil( () => {
			if( tutorial.state != PusherBattleTutorial.ETutorialBattleState.eSTATE_NONE ) return tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_TEXT1;
			if( table.childCount >= 10 )	// a handful of coins at a time, each handful its own combo
				for( int i = table.childCount - 1; i >= 0; i-- )
					if( table.GetChild( i ).name == coinName ) GameObject.Find( "pc1" ).SendMessage( "OnTriggerEnter", table.GetChild( i ).GetComponent<Collider>() );
			if( Input.touchCount == 0 ) EngineHost.Tap( new Vector2( Screen.width / 2f, Screen.height / 2f ) );
			return false; }, 12000 ) );
		Assert.True( TapUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_TEXT2 ) );
		Assert.Equal( "Tap the table!", Label( "tutorial_d1_d6/d12456_window_a/text" ) );
		Assert.True( GameObject.Find( "tutorial_d1_d6/d2_s3_area_touch" ) != null );
		Assert.True( TapUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_SHOOT_WAIT ) );
		Assert.False( PauseManager.IsPause( (int)PauseManager.EPauseType.ePAUSE_TOUCH ) );
		Assert.True( TapUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_LAND_WAIT, 120 ) );
		GameObject coin = table.GetChild( table.childCount - 1 ).gameObject;
		coin.SendMessage( "OnCollisionEnter", new Collision( GameObject.Find( "floor" ).GetComponent<Collider>(), Vector3.zero ) );
		Assert.True( RunUntil( () => GameObject.Find( "tutorial_d3_7_13/window_a/text" ) != null, 60 ) );
		Assert.Equal( "It hits!", Label( "tutorial_d3_7_13/window_a/text" ) );
		Assert.True( TapUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_WAIT ) );
		GameObject.Find( "pc1" ).SendMessage( "OnTriggerEnter", DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_COIN ).GetComponent<Collider>() );
		Assert.True( RunUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_ATTACK_TEXT1, 600 ) );
		Assert.True( TapUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKILL_USE_WAIT, 3000 ) );
		GameObject button = Player.Instance().character[2].skillButton.gameObject;
		EngineHost.Swipe( new Vector2( 100f, 100f ), new Vector2( 160f, 180f ) );
		button.SendMessage( "OnPress", true );
		Assert.True( RunUntil( () => tutorial.isPressCheck && Input.touchCount == 0, 60 ) );
		button.SendMessage( "OnPress", false );
		Assert.True( RunUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKILL4_TEXT1, 300 ) );
		PlayerData player = DataManager.Instance().playerData;
		Assert.Equal( 1, player.activeSkillUseNum[2] );
		Assert.True( TapUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_SKULL_COIN_DROP ) );
		GameObject skull = GameObject.Find( "coins/" + DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_SKULL] );
		skull.SendMessage( "OnCollisionEnter", new Collision( GameObject.Find( "floor" ).GetComponent<Collider>(), Vector3.zero ) );
		Assert.True( TapUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_HP1_CHANGE_CHARACTER, 3000 ) );
		Assert.Equal( 0, player.GetHp( (int)player.activeCardPosition[3] ) );
		Assert.True( TapUntil( () => tutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_BATTLE, 3000 ) );
		Assert.Equal( PusherBattleTutorial.BATTLE_CARD_IDS[6], player.GetActiveCard( 3 ).databaseCard.cardId );
		Assert.True( DataManager.Instance().bossDataManager.GetTotalHP() > 0 );	// the enemy still stands
		Assert.True( PusherManager.Instance().pusherBattle.IsAttackEnable() );
		Assert.False( PauseManager.IsPause( 512 ) );
		Assert.True( DropBoxObject.Instance().isDropSkullCoin );
		NoException();
	}

	// The quest tutorial (a player come from the menu's quest tutorial, with a deck of two and a
	// coin pack) pages through its windows on the progress, the coins, the shop and the items as the
	// player taps; then a planet falls onto the table, and once it lands the cat tells about it; a tap
	// leads to the frame around the item button, which opens the item list with its back button off
	// and only its third row usable: the wall given by the tutorial, used; once the wall has risen the
	// green orb pages lead to a second round, the long pusher's. The planet collected in a column takes
	// the quest to the roulette, whose tutorial pages are tapped through; its ball in a hole brings the
	// quest back, where the tutorial resumes after the roulette: its roulette pages, then play goes on.
	// Coins fill the progress to the first checkpoint, whose fixed drop is a battle with a left and a
	// right enemy: the target pages are tapped through, a tap on the right enemy's gauge (the only one
	// tappable) targets it, more pages lead on; once it falls its bonus drop is told about, and a tap
	// ends the tutorial in its last state with play going on (the quest step kept for the result).
	[Fact]
	public void QuestTutorialRunsFromTheItemsAndRouletteToTheBonusDrop()
	{
		StartTutorialQuest( u => u.Items[200005] = 1, 100201, 100301 );
		TextData.SaveAddText( 211047, "A planet!" );
		TextData.SaveAddText( 211077, "Roulette!" );
		PusherQuestTutorial tutorial = PusherManager.Instance().questTutorial;
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_PROGRESS1_TEXT1, 300 ) );
		Assert.NotNull( GameObject.Find( "tutorial_m4_m5/m4_01window_a/text1" ) );
		Assert.True( TapUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_FALL_PLANET, 3000 ) );
		GameObject planet = GameObject.Find( "coins/" + DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH] );
		Assert.True( RunUntil( () => !planet.GetComponent<DropObject>().isFirstHit, 10 ) );	// falling
		planet.SendMessage( "OnCollisionEnter", new Collision( GameObject.Find( "floor" ).GetComponent<Collider>(), Vector3.zero ) );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_GET_PLANET_TEXT1, 120 ) );
		Assert.Equal( "A planet!", Label( "tutorial_cat_window_mid/d32_window_a/text" ) );
		Assert.True( TapUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TAP_ITEM1_WAIT ) );
		Assert.NotNull( GameObject.Find( "tutorial_d25_3_9" ) );
		GameObject.Find( "Button_item" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_LIST1, 300 ) );
		Assert.False( GameObject.Find( "item_use_list/back_btn" ).GetComponent<BoxCollider>().enabled );
		Transform grid = GameObject.Find( "item_use_list/scroll_panel/scroll_grid" ).transform;
		Assert.Equal( new[] { "icon_coin", "icon_longpusher", "icon_wall" }, Enumerable.Range( 0, grid.childCount ).Select( i => grid.Find( "item_table_" + i.ToString( "D2" ) + "/icon_item" ).GetComponent<UISprite>().spriteName ) );
		grid.Find( "item_table_02/use_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_USE1, 300 ) );
		GameObject.Find( "item_use_confirm/ok_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_RESULT1, 300 ) );
		GameObject.Find( "item_use_pusher_item/ok_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_MOVE_WALL, 300 ) );
		Assert.True( TapUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TAP_ITEM2_WAIT, 3000 ) );
		GameObject.Find( "Button_item" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_LIST2, 300 ) );
		GameObject.Find( "item_use_list/scroll_panel/scroll_grid/item_table_01/use_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_USE2, 300 ) );
		GameObject.Find( "item_use_confirm/ok_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ITEM_RESULT2, 300 ) );
		GameObject.Find( "item_use_pusher_item/ok_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_LONG_PUSHER, 300 ) );
		ItemData items = DataManager.Instance().playerData.itemData;
		Assert.Equal( new[] { 1, 0, 0 }, new[] { ItemData.EItemType.eITEM_TYPE_COIN_25, ItemData.EItemType.eITEM_TYPE_LONG_PUSHER, ItemData.EItemType.eITEM_TYPE_WALL }.Select( items.GetItemNum ) );

		FieldInfo roulette = typeof( RouletteManager ).GetField( "m_State", BindingFlags.Instance | BindingFlags.NonPublic );
		Func<string> rouletteState = () => RouletteManager.Instance() == null ? null : roulette.GetValue( RouletteManager.Instance() ).ToString();
		GameObject.Find( "pc1" ).SendMessage( "OnTriggerEnter", planet.GetComponent<Collider>() );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.ROULETTE && rouletteState() == "eSTATE_TUTORIAL_TEXT1", 600 ) );
		Assert.True( TapUntil( () => rouletteState() == "eSTATE_LOOP", 1200 ) );
		GameObject.Find( "planet_hole01_prefab" ).SendMessage( "OnTriggerEnter", GameObject.Find( "planet_ball" ).GetComponent<Collider>() );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.PUSHER && PusherManager.Instance() != null && PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_ROULETTE_TEXT1, 1200 ) );
		Assert.True( DataManager.Instance().tutorialManager.isGoRoulette );
		Assert.Equal( "Roulette!", Label( "tutorial_cat_window_mid/d32_window_a/text" ) );
		tutorial = PusherManager.Instance().questTutorial;
		Assert.True( TapUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_QUEST, 600 ) );
		Assert.False( PauseManager.IsPause( 512 ) );
		Assert.False( DropBox.Instance().pause );

		TextData.SaveAddText( 211110, "Two enemies!" );
		TextData.SaveAddText( 211114, "A bonus!" );
		for( int i = 0; i < 25; i++ )	// a combo of 25 coins: the progress reaches the first checkpoint
			GameObject.Find( "pc1" ).SendMessage( "OnTriggerEnter", DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_COIN ).GetComponent<Collider>() );
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TARGET_TEXT1, 1200 ) );
		BossDataManager bosses = DataManager.Instance().bossDataManager;
		Assert.Equal( new[] { BossData.EEnemyPosition.eSTATE_ENEMY_POS_2L, BossData.EEnemyPosition.eSTATE_ENEMY_POS_2R }, bosses.bossDataList.Select( b => b.positionType ).ToArray() );
		Assert.Equal( "Two enemies!", Label( "tutorial_cat_window_small/window_small_a/text" ) );
		Assert.True( TapUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_TARGET_TAP_WAIT ) );
		Assert.NotNull( GameObject.Find( "tutorial_d25_20" ) );
		Assert.False( GameObject.Find( "pusher_bsgauge2l" ).GetComponent<BoxCollider>().enabled );
		GameObject.Find( "pusher_bsgauge2r" ).SendMessage( "OnClick" );
		Assert.Equal( 1, bosses.targetNo );
		Assert.True( TapUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_BONUS_DROP_START_WAIT ) );
		Assert.True( GameObject.Find( "pusher_bsgauge2l" ).GetComponent<BoxCollider>().enabled );
		BossData right = bosses.bossDataList[1];
		while( right.hp > 0 )	// four coins in each card's column charge its attack
		{
			int hp = right.hp;
			foreach( string column in new[] { "pc1", "pc2" } )
				for( int i = 0; i < 4; i++ )
					GameObject.Find( column ).SendMessage( "OnTriggerEnter", DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_COIN ).GetComponent<Collider>() );
			Assert.True( RunUntil( () => right.hp < hp, 600 ) );
		}
		Assert.True( RunUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_BONUS_DROP_TEXT, 600 ) );
		Assert.Equal( "A bonus!", Label( "tutorial_cat_window_small/window_small_a/text" ) );
		Assert.True( TapUntil( () => tutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_FINISH_WAIT ) );
		Assert.Null( GameObject.Find( "tutorial_cat_window_small" ) );
		Assert.False( PauseManager.IsPause( 512 ) );
		Assert.Equal( TutorialManager.ETutorialState.eSTATE_QUEST, DataManager.Instance().tutorialManager.state );	// the result's tutorial follows on it
		NoException();
	}
}
