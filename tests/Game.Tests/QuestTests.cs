using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
	// A quest on stage 1 with the given deck (GameTest.StartStageOneQuest), then LoadQuestScene
	// (its mission draw replaced by the given one), and frames until the pusher plays.
	PlayerData StartQuest( int mission = 0, params int[] deck )
	{
		PlayerData player = StartStageOneQuest( null, deck );
		DataManager.Instance().questManager.LoadQuestScene();
		if( mission > 0 ) DataManager.Instance().questManager.currentMissionId = mission;
		Assert.True( Play( () => Application.loadedLevelName == GameLoader.PUSHER, 10 ) );
		Assert.True( Play( () => State( PusherManager.Instance() ) == "eSTATE_GAME", 600 ) );
		return player;
	}

	bool Play( Func<bool> cond, int maxFrames )
	{
		return RunUntil( cond, maxFrames );
	}

	static string State( object target )
	{
		return target.GetType().GetField( "m_State", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( target ).ToString();
	}

	static void Call( object target, string method, params object[] args )
	{
		target.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public ).Invoke( target, args );
	}

	static void AssertNoException()
	{
		string exception = EngineHost.log.FirstOrDefault( l => l.StartsWith( "Exception:" ) );
		Assert.True( exception == null, exception );
	}

	// A tap at the table's middle (the drop box maps it to the floor), once a progress coin is ready;
	// the coin it dropped.
	Collider DropCoin()
	{
		Assert.True( Play( () => GameObject.Find( "progress_coin" ).GetComponent<ProgressCoin>().GetCoin() > 0, 120 ) );
		Transform coins = GameObject.Find( "coins" ).transform;
		Transform[] before = Enumerable.Range( 0, coins.childCount ).Select( coins.GetChild ).ToArray();
		EngineHost.Tap( new Vector2( Screen.width / 2f, Screen.height / 2f ) );
		Func<Transform[]> added = () => Enumerable.Range( 0, coins.childCount ).Select( coins.GetChild ).Except( before ).ToArray();
		Assert.True( Play( () => Input.touchCount == 0 && added().Length > 0, 10 ) );
		return added().Single().GetComponent<Collider>();
	}

	// A quest with a deck of six cards starts with a character a card; taps on the table drop
	// coins from the drop box (1 coin each; a tap beside the table drops none); the collectors of
	// the six columns take them in, the side drops them; the combo they start adds quest progress
	// when it ends. A chest on the table is kept by the table's save and counted once collected.
	[Fact]
	public void PusherDropsCoinsThatCollectorsTurnIntoProgress()
	{
		int[] deck = { 100201, 100301, 100501, 101802, 102201, 102302 };
		PlayerData player = StartQuest( 0, deck );
		Assert.Equal( deck.Select( id => "card_s_" + id ), Player.Instance().character.Select( c => c.skillButton.GetComponent<UITexture>().material.name ) );
		QuestManager quest = DataManager.Instance().questManager;
		int coin = player.coin;
		EngineHost.Tap( new Vector2( 0f, 0f ) );
		Play( () => false, 5 );
		Assert.Equal( coin, player.coin );
		string[] columns = { "pc1", "pc2", "pc3", "pc4", "pc5", "pc6_1" };
		Collider[] dropped = columns.Select( c => DropCoin() ).ToArray();
		Assert.Equal( coin - 6, player.coin );
		for( int i = 0; i < columns.Length; i++ ) GameObject.Find( columns[i] ).SendMessage( "OnTriggerEnter", dropped[i] );
		GameObject.Find( "side" ).SendMessage( "OnTriggerEnter", DropCoin() );
		Assert.Equal( 6, quest.comboNum );
		Assert.Equal( 1, quest.dropCoinSide );
		Assert.Equal( coin - 1, player.coin );
		Assert.True( Play( () => quest.GetProgressRate() > 0f, 120 ) );
		Assert.Equal( 6f / quest.questData.databaseStage.coin, quest.GetProgressRate() );
		Assert.Equal( 0, GameObject.Find( "coins" ).transform.childCount );

		GameObject chest = DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN );
		DataManager.Instance().SaveCoins();
		Assert.Equal( DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN, DataManager.Instance().GetDropObjectData( 0 ).type );
		GameObject.Find( "pc6_2" ).SendMessage( "OnTriggerEnter", chest.GetComponent<Collider>() );
		Assert.Equal( 1, quest.GetTreasureGreenNum() );
		AssertNoException();
	}

	// Coins falling into the pot light the slot's lamps (five at most); a spin uses one up.
	// A quest left in the middle of a 777 spin takes it up again: the sevens show their text, pay
	// 100 bonus coins and drop their prizes onto the table. A crown dropped onto the table and
	// collected switches the slot to its fever weights.
	[Fact]
	public void PotCoinsSpinTheSlotAndACrownStartsFever()
	{
		PlayerData player = StartQuest();
		SlotManager slot = SlotManager.Instance();
		QuestManager quest = DataManager.Instance().questManager;
		int[] normal = slot.hitWeight;
		quest.slotHitType = (int)SlotManager.ESlotHitType.eTYPE_SEVEN;	// the saved spin
		for( int i = 0; i < 3; i++ ) quest.slotPictNumer[i] = (int)SlotManager.EPictType.ePICT_SEVEN;
		int bonus = player.bonusCoinNum;
		for( int i = 0; i < 6; i++ ) GameObject.Find( "pot_remover" ).SendMessage( "OnTriggerEnter", DropCoin() );
		Assert.Equal( 5, player.slotNum );
		EngineHost.Step();
		Assert.NotNull( GameObject.Find( "redlamp_5" ) );
		Assert.True( Play( () => GameObject.Find( "e_777get" ) != null, 600 ) );
		Assert.True( Play( () => player.slotNum == 4, 600 ) );
		Assert.Null( GameObject.Find( "redlamp_5" ) );
		Assert.Equal( -1, quest.slotHitType );
		Assert.Equal( bonus + 100, player.bonusCoinNum );
		Transform table = GameObject.Find( "coins" ).transform;
		Collider[] prizes = Enumerable.Range( 0, table.childCount ).Select( table.GetChild )
			.Where( t => t.name != DropObjectData.OBJECT_NAME[0] ).Select( t => t.GetComponent<Collider>() ).ToArray();
		Assert.Equal( 4, prizes.Length );
		foreach( Collider prize in prizes ) GameObject.Find( "side" ).SendMessage( "OnTriggerEnter", prize );
		GameObject crown = DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_CROWN );
		GameObject.Find( "pc1" ).SendMessage( "OnTriggerEnter", crown.GetComponent<Collider>() );
		Assert.True( player.isFever );
		Assert.Equal( BgmPlayerPusher.EBgmType.eTYPE_FEVER, BgmPlayerPusher.Instance().currentType );
		Assert.True( normal[(int)SlotManager.ESlotHitType.eTYPE_BLANK] > 0 );
		Assert.Equal( 0, slot.hitWeight[(int)SlotManager.ESlotHitType.eTYPE_BLANK] );
		AssertNoException();
	}

	void Tap( string path )
	{
		Assert.True( Play( () => GameObject.Find( path ) != null, 30 ), path );
		GameObject.Find( path ).SendMessage( "OnClick" );
		EngineHost.Step();
	}

	// The menu button opens the quest menu (the game pauses); the options turn BGM and SE off;
	// the cross closes it; the items-got tab counts the chests taken and the how-to-play tab goes
	// back to the top; retire asks first (No keeps playing, Yes retires to the tips).
	[Fact]
	public void QuestMenuSetsOptionsAndRetires()
	{
		PlayerData player = StartQuest( 0, 100301, 100201 );
		DataManager.Instance().questManager.AddTreasureBox( CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_RED );
		GameObject.Find( "menu_button" ).SendMessage( "OnPress", true );
		Assert.True( PauseManager.IsPause( 32 ) );
		Tap( "menu_top/menu_option_button" );
		Tap( "option_top/option_bgm_off_button" );
		Tap( "option_top/option_se_off_button" );
		Assert.False( player.isBgmOn );
		Assert.False( player.isSeOn );
		Assert.Equal( "pusher_on_button2", GameObject.Find( "option_se_on_button" ).GetComponent<UIImageButton>().normalSprite );
		Tap( "option_top/common_window/cross_button" );
		Assert.True( Play( () => !PauseManager.IsPause( 32 ), 30 ) );
		Assert.Null( GameObject.Find( "option_top" ) );

		GameObject.Find( "menu_button" ).SendMessage( "OnPress", true );
		Tap( "menu_top/menu_get_button" );
		Assert.True( Play( () => GameObject.Find( "get_top/box_red/box_red_num" ) != null, 30 ) );
		Assert.Equal( "1", GameObject.Find( "get_top/box_red/box_red_num" ).GetComponent<UILabel>().text );
		Assert.Equal( "0", GameObject.Find( "get_top/box_green/box_green_num" ).GetComponent<UILabel>().text );
		Tap( "get_top/common_window/cross_button" );
		Assert.True( Play( () => !PauseManager.IsPause( 32 ) && GameObject.Find( "get_top" ) == null, 30 ) );

		GameObject.Find( "menu_button" ).SendMessage( "OnPress", true );
		Tap( "menu_top/menu_close_button" );
		Tap( "how2play/close_btn" );
		Assert.True( Play( () => GameObject.Find( "how2play" ) == null && GameObject.Find( "menu_top" ) != null, 30 ) );
		Tap( "menu_top/menu_retire_button" );
		Assert.True( Play( () => GameObject.Find( "retire_top/no_button" ) != null, 30 ) );
		GameObject.Find( "retire_top/no_button" ).SendMessage( "OnPress", true );
		Assert.True( Play( () => GameObject.Find( "menu_top" ) != null, 30 ) );
		Assert.Equal( "eSTATE_GAME", State( PusherManager.Instance() ) );
		Tap( "menu_top/menu_retire_button" );
		Assert.True( Play( () => GameObject.Find( "retire_top/yes_button" ) != null, 30 ) );
		GameObject.Find( "retire_top/yes_button" ).SendMessage( "OnPress", true );
		Assert.True( Play( () => State( PusherManager.Instance() ) == "eSTATE_GAME_TIPS", 30 ) );
		Assert.Equal( QuestManager.EQuestState.eSTATE_RETIRE, DataManager.Instance().questManager.questState );
		AssertNoException();
	}

	static void Collect( GameObject drop )
	{
		GameObject.Find( "pc1" ).SendMessage( "OnTriggerEnter", drop.GetComponent<Collider>() );
	}

	// Two roulette balls collected on the table send the quest to the roulette, a round a ball;
	// only the ball counts in a hole (the board touching one does nothing); the hole pays its coins
	// and the quest goes on.
	[Fact]
	public void RouletteBallsPayTheirHolesAndReturnToTheQuest()
	{
		PlayerData player = StartQuest();
		for( int i = 0; i < 2; i++ ) Collect( DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH ) );
		foreach( string hole in new[] { "planet_hole01_prefab", "planet_hole02_prefab" } )
		{
			Assert.True( Play( () => Application.loadedLevelName == GameLoader.ROULETTE && RouletteManager.Instance() != null &&
				State( RouletteManager.Instance() ) == "eSTATE_LOOP", 600 ), hole );
			GameObject.Find( hole ).SendMessage( "OnTriggerEnter", GameObject.Find( "planet_board_prefab" ).GetComponent<Collider>() );
			Assert.False( RouletteManager.Instance().isHoleIn );
			int bonus = player.bonusCoinNum;
			GameObject.Find( hole ).SendMessage( "OnTriggerEnter", GameObject.Find( "planet_ball" ).GetComponent<Collider>() );
			Assert.Equal( bonus + ( hole.EndsWith( "01_prefab" ) ? 75 : 50 ), player.bonusCoinNum );
			Assert.True( Play( () => Application.loadedLevelName == GameLoader.PUSHER, 600 ), hole );
		}
		Assert.True( Play( () => State( PusherManager.Instance() ) == "eSTATE_GAME", 60 ) );
		Assert.False( player.IsRouletteRequestNext() );
		AssertNoException();
	}

	// The roulette's jackpot hole leads to the jackpot; only its ball counts in a hole (a hole
	// touching another does nothing) and the first hole decides; the jackpot hole pays the pool and
	// the client reports the hit (Quest.getJackpot, whose reply empties the pool); the quest goes on.
	// All seven key letters (one twice) start the social jackpot: the stop button stops its reel on
	// a side that pays its coins, and the quest goes on.
	[Fact]
	public void JackpotAndSocialJackpotPayAndReturnToTheQuest()
	{
		m_Server.JackpotPool = 300;	// filled by other players' quests
		PlayerData player = StartQuest();
		JackpotData jackpot = DataManager.Instance().jackpotData;
		Collect( DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH ) );
		Assert.True( Play( () => Application.loadedLevelName == GameLoader.ROULETTE && State( RouletteManager.Instance() ) == "eSTATE_LOOP", 600 ) );
		GameObject.Find( "planet_hole05_prefab" ).SendMessage( "OnTriggerEnter", GameObject.Find( "planet_ball" ).GetComponent<Collider>() );
		Assert.True( Play( () => Application.loadedLevelName == GameLoader.JACKPOT && State( JackPotManager.Instance() ) == "eSTATE_BALL_IN", 600 ) );
		Collider ball = GameObject.Find( JackPotManager.Instance().ballName ).GetComponent<Collider>();
		GameObject hole = GameObject.Find( "jackpot_nomalflag09_col" ), other = GameObject.Find( "jackpot_nomalflag01_col" );
		hole.SendMessage( "OnCollisionEnter", new Collision( other.GetComponent<Collider>(), Vector3.zero ) );
		Assert.False( JackPotManager.Instance().isHoleIn );
		int bonus = player.bonusCoinNum;
		hole.SendMessage( "OnCollisionEnter", new Collision( ball, Vector3.zero ) );
		other.SendMessage( "OnCollisionEnter", new Collision( ball, Vector3.zero ) );
		Assert.Equal( JackpotData.EGetJackpotType.eTYPE_JACKPOT, jackpot.getJackpotType );
		Assert.True( Play( () => State( JackPotManager.Instance() ) == "eSTATE_BACK_TO_QUEST", 600 ) );
		Assert.Equal( bonus + 300, player.bonusCoinNum );
		Assert.Equal( 0f, jackpot.jackpotNum );
		Assert.Equal( 0, m_Server.JackpotPool );
		Assert.True( Play( () => Application.loadedLevelName == GameLoader.PUSHER && State( PusherManager.Instance() ) == "eSTATE_GAME", 600 ) );

		foreach( string letter in new[] { "J", "J", "A", "C", "K", "P", "O", "T" } )
		{
			Assert.Contains( false, player.jackpotLamp );
			Collect( DropBoxObject.Instance().Drop( (DropObjectData.EDropType)System.Enum.Parse( typeof( DropObjectData.EDropType ), "eDROP_TYPE_JP_" + letter ) ) );
		}
		Assert.True( Play( () => Application.loadedLevelName == GameLoader.JACKPOT && State( JackPotManager.Instance() ) == "eSTATE_SOCIAL_JACKPOT_LOOP", 900 ) );
		Assert.DoesNotContain( true, player.jackpotLamp );
		GameObject.Find( "sjp_start/stop_btn" ).SendMessage( "OnClick" );
		JackPotSuperRoll reel = GameObject.Find( "jackpot_Superroll" ).GetComponent<JackPotSuperRoll>();
		bonus = player.bonusCoinNum;
		Assert.True( Play( () => State( JackPotManager.Instance() ) == "eSTATE_BACK_TO_QUEST", 1800 ) );
		Assert.Equal( GameParam.SOCIAL_JACKPOT_BONUS_COIN_NUM[reel.stopSideNum], jackpot.getCoinNum );
		Assert.Equal( bonus + jackpot.getCoinNum, player.bonusCoinNum );
		Assert.True( Play( () => Application.loadedLevelName == GameLoader.PUSHER, 600 ) );
		AssertNoException();
	}

	// ---- Rules the quest tests rest on ----

	// Progress is the decided combos against the stage's coin target (stage 1: 100), capped at
	// full; a forced rate is whole coins; a stage without a target counts as done. Exp is the won
	// exp plus half the coins taken (at most twice the target), capped at five times the stage exp.
	[Fact]
	public void QuestProgressAndExpFollowTheStageTarget()
	{
		StartStageOneQuest();
		QuestManager quest = DataManager.Instance().questManager;
		quest.AddProgress( 30 );
		Assert.Equal( 0.3f, quest.GetProgressRate() );
		quest.AddProgress( 80 );
		Assert.Equal( 1f, quest.GetProgressRate() );
		quest.SetProgressRate( 45 );
		Assert.Equal( 0.45f, quest.GetProgressRate() );
		quest.AddExp( 10 );
		quest.AddDropCoin( 60 );
		Assert.Equal( 60, quest.dropCoin );
		Assert.Equal( 40, quest.GetExp() );
		quest.AddDropCoin( 200 );
		Assert.Equal( 50, quest.GetExp() );
		quest.questData.databaseStage.coin = 0;
		Assert.Equal( 1f, quest.GetProgressRate() );
	}

	// A quest left midway (the app paused) comes back as it was: progress, coins taken, chests,
	// queued monsters and the mission.
	[Fact]
	public void QuestStateSurvivesSaveAndLoad()
	{
		StartStageOneQuest();
		QuestManager quest = DataManager.Instance().questManager;
		quest.AddProgress( 42 );
		quest.AddDropCoin( 17 );
		quest.AddTreasureBox( CommonDefine.ETreasureBoxType.eBOX_TYPE_RED );
		quest.AddMonsterPatternID( 1 );
		quest.currentMissionId = 2;
		quest.Save();
		DataManager.Instance().DestroyQuestData();
		DataManager.Instance().CreateQuestDataLoad();
		QuestManager loaded = DataManager.Instance().questManager;
		Assert.NotSame( quest, loaded );
		Assert.Equal( 0.42f, loaded.GetProgressRate() );
		Assert.Equal( 17, loaded.dropCoin );
		Assert.Equal( 1, loaded.GetTreasureRedNum() );
		Assert.Equal( 1, loaded.GetMonsterPatternID( 0 ) );
		Assert.Equal( 2, loaded.currentMissionId );
	}

	// A quest left midway after two enemies fell, only the first dropping a bonus object (odds 100):
	// the quest is saved, and each enemy's coins and the one object come back with their id, place
	// and odds.
	[Fact]
	public void EnemyBonusObjectSurvivesSaveAndLoad()
	{
		StartStageOneQuest();
		QuestManager quest = DataManager.Instance().questManager;
		Vector3 pos = new Vector3( -1f, 11f, 4f );
		quest.SetEnemyBonusList( 5, pos );
		quest.SetEnemyBonusObjectList( 3, pos, 100 );
		quest.SetEnemyBonusList( 7, new Vector3( 1f, 11f, 3f ) );
		quest.Save();
		DataManager.Instance().DestroyQuestData();
		DataManager.Instance().CreateQuestDataLoad();
		QuestManager loaded = DataManager.Instance().questManager;
		Assert.Equal( 3, loaded.GetEnemyBonusObjectId( 0 ) );
		Assert.Equal( pos, loaded.GetEnemyBonusObjectPos( 0 ) );
		Assert.Equal( 100, loaded.GetEnemyBonusObjectOdds( 0 ) );
		Assert.Equal( 5, loaded.GetEnemyBonusNum( 0 ) );
		Assert.Equal( pos, loaded.GetEnemyBonusPos( 0 ) );
		loaded.RemoveList( 0 );
		Assert.Equal( 0, loaded.GetEnemyBonusObjectId( 0 ) );
	}

	// Mission 1: 10 combos (its bonus 30 coins); mission 2: 100 coins within 30 seconds (its bonus
	// two potions on the table); one combo short keeps the mission running, time out fails it.
	[Theory]
	[InlineData( 1, 9, 0, 30f, QuestMissionData.EMissionResult.eMISSION_RESULT_NONE, 0, 0 )]
	[InlineData( 1, 10, 0, 30f, QuestMissionData.EMissionResult.eMISSION_RESULT_CLEAR, 30, 0 )]
	[InlineData( 2, 0, 100, 30f, QuestMissionData.EMissionResult.eMISSION_RESULT_CLEAR, 0, 2 )]
	[InlineData( 2, 0, 99, 0.05f, QuestMissionData.EMissionResult.eMISSION_RESULT_TIME_UP, 0, 0 )]
	public void MissionsClearOnTheirGoalInTimeAndPayTheirBonus( int mission, int combo, int coins, float timeLeft,
		QuestMissionData.EMissionResult result, int bonusCoins, int drops )
	{
		PlayerData player = StartQuest( mission );
		QuestManager quest = DataManager.Instance().questManager;
		Assert.True( Play( () => quest.missionState == QuestMissionData.EMissionState.eSTATE_UPDATE, 60 ) );
		DropBox.Instance().pause = true;
		Transform table = GameObject.Find( "coins" ).transform;
		int objects = table.childCount;
		quest.comboNum = combo;
		quest.missionDropCoin = coins;
		quest.missionTime = Mathf.Min( quest.missionTime, timeLeft );
		Play( () => quest.missionState == QuestMissionData.EMissionState.eSTATE_CHANGE_WAIT, 120 );
		Assert.Equal( result, quest.missionResult );
		Assert.Equal( bonusCoins, player.bonusCoinNum );
		Assert.Equal( objects + drops, table.childCount );
		AssertNoException();
	}

	// A slot for stage 1, its draw weights set so that one hit type alone can come up.
	SlotManager SlotFor( SlotManager.ESlotHitType only )
	{
		StartStageOneQuest();
		SlotManager slot = new GameObject( "slot_manager" ).AddComponent<SlotManager>();
		int[] weights = new int[slot.hitWeight.Length];
		weights[(int)only] = 1;
		typeof( SlotManager ).GetField( "m_HitWeight", BindingFlags.Instance | BindingFlags.NonPublic ).SetValue( slot, weights );
		return slot;
	}

	static SlotManager.EPictType[] Draw( SlotManager slot )
	{
		Call( slot, "_DecideReel" );
		Assert.Equal( DataManager.Instance().questManager.slotHitType,
			(int)typeof( SlotManager ).GetField( "m_HitType", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( slot ) );
		return (SlotManager.EPictType[])typeof( SlotManager ).GetField( "m_aPictNumber", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( slot );
	}

	// The reels show the drawn hit: three sevens, three of the 5-coin pictures, a reach (two sevens
	// and no third), or a blank that is no line of any kind.
	[Theory]
	[InlineData( SlotManager.ESlotHitType.eTYPE_SEVEN )]
	[InlineData( SlotManager.ESlotHitType.eTYPE_COIN_5 )]
	[InlineData( SlotManager.ESlotHitType.eTYPE_SEVEN_REACH )]
	[InlineData( SlotManager.ESlotHitType.eTYPE_BLANK )]
	public void SlotReelsShowTheDrawnHit( SlotManager.ESlotHitType hit )
	{
		SlotManager slot = SlotFor( hit );
		var seven = SlotManager.EPictType.ePICT_SEVEN;
		var coin5 = new[] { SlotManager.EPictType.ePICT_COIN_5, SlotManager.EPictType.ePICT_COIN_5_2, SlotManager.EPictType.ePICT_COIN_5_3 };
		for( int n = 0; n < 20; n++ )
		{
			SlotManager.EPictType[] reels = Draw( slot );
			Assert.Equal( (int)hit, DataManager.Instance().questManager.slotHitType );
			switch( hit )
			{
			case SlotManager.ESlotHitType.eTYPE_SEVEN:		Assert.All( reels, r => Assert.Equal( seven, r ) ); break;
			case SlotManager.ESlotHitType.eTYPE_COIN_5:		Assert.All( reels, r => Assert.Contains( r, coin5 ) ); break;
			case SlotManager.ESlotHitType.eTYPE_SEVEN_REACH:	Assert.Equal( new[] { seven, seven }, reels.Take( 2 ).ToArray() ); Assert.NotEqual( seven, reels[2] ); break;
			default:
				Assert.All( reels, r => Assert.NotEqual( SlotManager.EPictType.ePICT_NONE, r ) );
				Assert.False( reels.All( r => coin5.Contains( r ) ) );
				Assert.False( reels[0] == reels[1] && reels[1] == reels[2] );
				break;
			}
		}
	}

	// What may come up: hits opened at a later stage (sword, crown, key) weigh nothing; while fever
	// spins remain neither a blank nor a reach comes up (a spin used each draw); after ten chests no
	// chest does.
	[Fact]
	public void SlotDrawLeavesOutLockedHitsAndBlanksInFeverAndChestsPastTen()
	{
		SlotManager slot = SlotFor( SlotManager.ESlotHitType.eTYPE_COIN_25 );
		int[] table = DatabaseSlot.Load( "database/slot" )[0].hitWeight;
		int[] normal = (int[])typeof( SlotManager ).GetField( "m_NormalWeight", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( slot );
		Assert.True( table[(int)SlotManager.ESlotHitType.eTYPE_CROWN] > 0 );
		Assert.Equal( 0, normal[(int)SlotManager.ESlotHitType.eTYPE_CROWN] );
		Assert.Equal( table[(int)SlotManager.ESlotHitType.eTYPE_WATCH], normal[(int)SlotManager.ESlotHitType.eTYPE_WATCH] );
		int[] weights = slot.hitWeight;
		weights[(int)SlotManager.ESlotHitType.eTYPE_BLANK] = weights[(int)SlotManager.ESlotHitType.eTYPE_SEVEN_REACH] = 100;
		PlayerData player = DataManager.Instance().playerData;
		player.feverRestNum = 5;
		for( int n = 0; n < 5; n++ )
		{
			Draw( slot );
			Assert.Equal( (int)SlotManager.ESlotHitType.eTYPE_COIN_25, DataManager.Instance().questManager.slotHitType );
		}
		Assert.Equal( 0, player.feverRestNum );
		weights[(int)SlotManager.ESlotHitType.eTYPE_BLANK] = weights[(int)SlotManager.ESlotHitType.eTYPE_SEVEN_REACH] = 0;
		weights[(int)SlotManager.ESlotHitType.eTYPE_TREASURE_UNIT_RED] = 100;
		for( int n = 0; n < 10; n++ ) DataManager.Instance().questManager.AddTreasureBox( CommonDefine.ETreasureBoxType.eBOX_TYPE_RED );
		for( int n = 0; n < 10; n++ )
		{
			Draw( slot );
			Assert.Equal( (int)SlotManager.ESlotHitType.eTYPE_COIN_25, DataManager.Instance().questManager.slotHitType );
		}
	}

	// The social jackpot reel stops on a side drawn by the weights of the row for the quest's hit
	// type (here all weight on side 7 of the "lucky" row).
	[Fact]
	public void SocialJackpotReelDrawsItsSideByTheHitTypesRow()
	{
		StartStageOneQuest();
		JackPotSuperRoll reel = new GameObject( "jackpot_Superroll" ).AddComponent<JackPotSuperRoll>();
		DatabaseSocialJackpot lucky = reel.databaseSocialJackpot.Single( row => row.id == 2 );
		for( int i = 0; i < lucky.rate.Length; i++ ) lucky.rate[i] = i == 7 ? 1 : 0;
		DataManager.Instance().questManager.sjpHitType = 2;
		for( int n = 0; n < 10; n++ )
		{
			reel.DecideStopSide();
			Assert.Equal( 7, reel.stopSideNum );
		}
	}

	// Slowed to its crawl, the reel stops only in the first half of its side's span (21 sides of
	// 360/21 degrees) and pays that side; side 0 is the social jackpot, side 14 the jackpot.
	[Theory]
	[InlineData( 3, 1f, true, JackpotData.EGetJackpotType.eTYPE_NONE )]
	[InlineData( 3, 9f, false, JackpotData.EGetJackpotType.eTYPE_NONE )]
	[InlineData( 0, 8f, true, JackpotData.EGetJackpotType.eTYPE_SOCIAL_JACKPOT )]
	[InlineData( 14, 0f, true, JackpotData.EGetJackpotType.eTYPE_JACKPOT )]
	public void SocialJackpotReelStopsFacingItsSide( int side, float pastSide, bool stops, JackpotData.EGetJackpotType type )
	{
		PlayerData player = StartStageOneQuest();
		JackPotSuperRoll reel = new GameObject( "jackpot_Superroll" ).AddComponent<JackPotSuperRoll>();
		reel.InitSlowDown();
		reel.stopSideNum = side;
		typeof( JackPotSuperRoll ).GetField( "m_EulerX", BindingFlags.Instance | BindingFlags.NonPublic ).SetValue( reel, 360f / JackPotSuperRoll.SIDE_NUM * side + pastSide );
		reel.SetSpeed( 6f, 1f );
		Assert.False( reel.IsStopSlot() );
		reel.SetSpeed( 5f, 1f );
		Assert.Equal( stops, reel.IsStopSlot() );
		JackpotData jackpot = DataManager.Instance().jackpotData;
		Assert.Equal( stops ? GameParam.SOCIAL_JACKPOT_BONUS_COIN_NUM[side] : 0, player.bonusCoinNum );
		Assert.Equal( type, jackpot.getJackpotType );
	}
}
