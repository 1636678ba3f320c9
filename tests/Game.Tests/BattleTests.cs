using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	// A quest on stage 1 with the given deck (GameTest.StartStageOneQuest), then LoadQuestScene;
	// ready runs with the quest manager as the start reply left it.
	PlayerData StartQuest( Action<GameServer.User> user = null, Action<QuestManager> ready = null, params int[] deck )
	{
		PlayerData player = StartStageOneQuest( user, deck );
		if( ready != null ) ready( DataManager.Instance().questManager );
		DataManager.Instance().questManager.LoadQuestScene();
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.PUSHER, 10 ) );
		return player;
	}

	bool Play( Func<bool> cond, int maxFrames = 600 )
	{
		return RunUntil( cond, maxFrames );
	}

	// Runs frames until the quest plays (after the ready effect, the fade-in over).
	void RunUntilPlaying()
	{
		FieldInfo state = typeof( PusherManager ).GetField( "m_State", BindingFlags.Instance | BindingFlags.NonPublic );
		Assert.True( Play( () => state.GetValue( PusherManager.Instance() ).ToString() == "eSTATE_GAME" && !Fade.IsFade() ) );
	}

	// Once the quest plays, a monster battle starts as the progress gauge's monster drop starts
	// one (database/quest_drop: pattern 2, a tree and a fire monster); frames run until the party
	// may attack.
	BossDataManager StartBattle()
	{
		RunUntilPlaying();
		UnityEngine.Random.seed = 1;	// the fire monster comes at 50 %: a repeatable draw that brings it
		DataManager.Instance().questManager.AddMonsterPatternID( 2 );
		Assert.True( Play( () => PusherManager.Instance().pusherBattle.IsAttackEnable() ) );
		return DataManager.Instance().bossDataManager;
	}

	// The enemies' hits take every card's HP, as a bomb's blast does.
	static void DefeatParty( PlayerData player )
	{
		for( int i = 0; i < 6; i++ )
		{
			int position = (int)player.activeCardPosition[i];
			player.SubHp( position, player.GetHp( position ) );
		}
	}

	static void Tap( GameObject root, string path )
	{
		root.transform.Find( path ).SendMessage( "OnClick" );
	}

	static void AssertNoException()
	{
		string e = EngineHost.log.FirstOrDefault( l => l.StartsWith( "Exception:" ) );
		Assert.True( e == null, e );
	}

	// An event stage's event cards (its start reply's cards and rates, each +50 % attack, no
	// coin bonus) play the special-bonus effect before the ready effect: the layout for their
	// count with a slot a card, the attack bonus with its x sign for three figures, no coin figures;
	// then the quest goes on to its ready effect.
	[Theory]
	[InlineData( 1, "character01" )]
	[InlineData( 2, "character02" )]
	[InlineData( 4, "character04_05" )]
	public void TokkouEffectShowsTheEventCardBonusBeforeReady( int cards, string layout )
	{
		m_Server.Events.Add( new GameServer.HeldEvent { AreaId = 201001, StageIds = { 2010011 } } );
		m_Server.EventCards[2010011] = new[] { 100101, 100201, 100301, 100501 }.Take( cards ).Select( id => new[] { id, 50, 0 } ).ToArray();
		PlayerData player = LoginNewUser();
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( 100101, 1 ) ) );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		DataManager.Instance().deckDataManager.SetSelectedDeck();
		QuestData data = new QuestData();	// as the event quest page starts its stage
		data.databaseArea = DatabaseArea.Load( "database/area" ).First( a => a.areaId == 201001 );
		data.databaseStage = DatabaseStage.Load( "database/stage/stage201001" )[0];
		DataManager.Instance().CreateQuestData( data );
		DataManager.Instance().CreateBossDataManager();
		DataManager.Instance().questManager.questData.SetQuestDrop();
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlEventQuestStart( 2010011, 0 ) ) );
		DataManager.Instance().questManager.LoadQuestScene();

		Assert.True( Play( () => GameObject.Find( StartTokkouEffect.OBJECT_NAME ) != null, 120 ) );
		Assert.Null( GameObject.Find( "e_ready_go" ) );
		GameObject effect = GameObject.Find( StartTokkouEffect.OBJECT_NAME );
		foreach( string tag in new[] { "character01", "character02", "character03", "character04_05", "character06_10" } )
			Assert.Equal( tag == layout, Utility.FindChild( effect, tag ).activeSelf );
		Transform slots = Utility.FindChild( effect, layout ).transform;
		Assert.Equal( cards, Enumerable.Range( 1, slots.childCount ).Count( i => slots.Find( "char" + i ).gameObject.activeSelf ) );
		Assert.True( effect.transform.Find( "f_atk_num/x2" ).gameObject.activeInHierarchy );
		Assert.False( effect.transform.Find( "f_atk_num/x1" ).gameObject.activeSelf );
		Assert.False( Utility.FindChild( effect, "f_coin_num" ).activeSelf );
		Assert.True( Play( () => GameObject.Find( StartTokkouEffect.OBJECT_NAME ) == null && GameObject.Find( "e_ready_go" ) != null, 120 ) );
		AssertNoException();
	}

	// The item button lists the usable items the server holds (coin pack x2, wall x1); using
	// a coin pack asks the server, adds its 25 coins and leaves one; with coins near the cap the
	// same pack is refused (cannot-use popup) and nothing is sent.
	[Fact]
	public void ItemButtonUsesACoinPackThroughTheServer()
	{
		PlayerData player = StartQuest( u => { u.Items[200005] = 2; u.Items[200011] = 1; } );
		GameServer.User user = m_Server.GetUser( player.userId );
		RunUntilPlaying();
		int coin = player.coin;
		GameObject.Find( "Button_item" ).SendMessage( "OnClick" );
		Assert.True( Play( () => GameObject.Find( "item_use_list" ) != null ) );
		Transform grid = GameObject.Find( "item_use_list" ).transform.Find( "scroll_panel/scroll_grid" );
		Assert.Equal( 2, grid.childCount );
		Assert.Equal( "icon_wall", grid.Find( "item_table_01/icon_item" ).GetComponent<UISprite>().spriteName );
		Tap( grid.gameObject, "item_table_00/use_btn" );
		Assert.True( Play( () => GameObject.Find( "item_use_confirm" ) != null ) );
		Tap( GameObject.Find( "item_use_confirm" ), "ok_btn" );
		Assert.True( Play( () => GameObject.Find( "item_use_result" ) != null ) );
		Assert.Equal( coin + 25, player.coin );
		Assert.Equal( 1, player.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_COIN_25 ) );
		Assert.Equal( 1, user.Items[200005] );
		Tap( GameObject.Find( "item_use_result" ), "ok_btn" );
		Assert.True( Play( () => PusherManager.Instance().pusherItem.IsClose() ) );

		player.coin = 9999990;
		GameObject.Find( "Button_item" ).SendMessage( "OnClick" );
		Assert.True( Play( () => GameObject.Find( "item_use_list" ) != null ) );
		Tap( GameObject.Find( "item_use_list" ), "scroll_panel/scroll_grid/item_table_00/use_btn" );
		Assert.True( Play( () => GameObject.Find( "item_use_impossible" ) != null ) );
		Assert.Null( GameObject.Find( "item_use_confirm" ) );
		Assert.Equal( 1, user.Items[200005] );
		AssertNoException();
	}

	// The shop button lists the server's goods; buying one coin pack (1 stone of 3) asks the
	// server and adds the pack; a wall (5 stones) is more than is left, so the need-stones dialog
	// leads to the stone shop, where a purchase goes to the platform's payment, which answers
	// unpaid: no stones arrive.
	[Fact]
	public void ShopButtonBuysWithStonesAndStoneShopStaysUnpaid()
	{
		m_Server.Shop.Add( new GameServer.Goods { GoodsNo = 1, Type = 2, ItemId = 200005, Cost = 1 } );
		m_Server.Shop.Add( new GameServer.Goods { GoodsNo = 2, Type = 2, ItemId = 200011, Cost = 5 } );
		m_Server.Shop.Add( new GameServer.Goods { GoodsNo = 3, Type = (int)CommonDefine.EShopSaleType.STONE_SALE, SetNum = 10, Cost = 100 } );
		PlayerData player = StartQuest( u => u.Dia = 3 );
		GameServer.User user = m_Server.GetUser( player.userId );
		RunUntilPlaying();
		GameObject.Find( "Button_shop" ).SendMessage( "OnClick" );
		Assert.True( Play( () => GameObject.Find( "quest_item_shop" ) != null ) );
		Transform grid = GameObject.Find( "quest_item_shop" ).transform.Find( "scroll_panel/scroll_grid" );
		Assert.Equal( 2, grid.childCount );
		grid.Find( "table_00/count_num" ).GetComponent<UIPopupList>().selection = "1";
		Tap( grid.gameObject, "table_00/buy_btn" );
		Assert.True( Play( () => GameObject.Find( "quest_dialog_buy_item1" ) != null ) );
		Tap( GameObject.Find( "quest_dialog_buy_item1" ), "yes_btn" );
		Assert.True( Play( () => GameObject.Find( "quest_dialog_use_confirm" ) != null ) );
		Assert.Equal( 2, player.dia );
		Assert.Equal( 2, user.Dia );
		Assert.Equal( 1, player.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_COIN_25 ) );
		Tap( GameObject.Find( "quest_dialog_use_confirm" ), "buy_btn" );
		Assert.True( Play( () => GameObject.Find( "quest_dialog_use_confirm" ) == null ) );

		grid.Find( "table_01/count_num" ).GetComponent<UIPopupList>().selection = "1";
		Tap( grid.gameObject, "table_01/buy_btn" );
		Assert.True( Play( () => GameObject.Find( "quest_dialog_need_stone" ) != null ) );
		Tap( GameObject.Find( "quest_dialog_need_stone" ), "ok_btn" );
		Assert.True( Play( () => GameObject.Find( "quest_stone_shop" ) != null ) );
		Tap( GameObject.Find( "quest_stone_shop" ), "scroll_panel/scroll_grid/table_00/buy_btn" );
		Play( () => false, 120 );
		Assert.StartsWith( "order", PlatformsUnity.Instance.orderNumer );
		Assert.Equal( 2, player.dia );
		Assert.Equal( 2, user.Dia );
		Assert.Equal( 0, player.itemData.GetItemNum( ItemData.EItemType.eITEM_TYPE_WALL ) );
		AssertNoException();
	}

	// A coin collected in a card's column (its collector); true once an enemy's HP falls, when the
	// combo it started ends in the card's attack (no reply to wait for: frames run at full speed).
	static bool CoinAttack( string column, BossData enemy )
	{
		int hp = enemy.hp;
		GameObject.Find( column ).SendMessage( "OnTriggerEnter", DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_COIN ).GetComponent<Collider>() );
		return EngineHost.RunUntil( () => enemy.hp < hp, 600 );
	}

	// A monster pattern starts a battle: its two monsters come with their stats from
	// database/boss, coins in the party's columns charge their cards' attacks, which hit the target
	// through the damage rules until both fall, while the enemies' attacks take the party's HP; a
	// tap on the fallen one changes no target, and the win gives the enemies' stars, drops the
	// pattern and ends the battle. Full progress then brings the stage's boss: its intro shows its
	// name and waits for taps; below half its HP the boss plays its skill (slow pusher, its cut-in
	// pausing the game), and the battle goes on, past a minute of the quest (the rest coin's refill
	// pays a coin).
	[Fact]
	public void MonsterBattleIsWonByThePartysCoinAttacks()
	{
		PlayerData player = StartQuest( deck: new[] { 100201, 100301, 102302 } );
		float start = Time.time;
		BossDataManager bosses = StartBattle();
		Assert.Equal( new[] { 2, 3 }, bosses.bossDataList.Select( b => b.databaseBoss.id ) );
		Assert.Equal( 300 + 2700 * 4 / 98, bosses.bossDataList[0].hpMax );	// monster_tree, level 5
		Assert.Equal( 2, BossManager.Instance().bossUIList.Count );
		QuestManager quest = DataManager.Instance().questManager;
		int star = quest.star, partyHp = player.GetTotalHp();
		for( int i = 0; i < 3; i++ ) player.swordNum[i] = 99;	// swords: every hit critical
		while( bosses.bossDataList[0].hp > 0 ) Assert.True( CoinAttack( "pc3", bosses.bossDataList[0] ) );
		Assert.True( Play( () => player.GetTotalHp() < partyHp, 1200 ) );
		GameObject.Find( "pusher_bsgauge2l" ).SendMessage( "OnClick" );
		Assert.False( bosses.targetLockOn );
		Assert.Equal( 1, bosses.targetNo );
		while( bosses.bossDataList[1].hp > 0 ) Assert.True( CoinAttack( "pc1", bosses.bossDataList[1] ) );
		Assert.True( Play( () => !quest.isBattle && !quest.isBattleWinLooseEvent, 1200 ) );
		Assert.Equal( star + 1 + 2, quest.star );
		Assert.Equal( 0, quest.GetMonsterPatternIDNum() );

		quest.AddProgress( quest.questData.databaseStage.coin );
		// The checkpoints the gauge passes on its way may bring monsters first: they are beaten too.
		Func<bool> bossComing = () => GameObject.Find( "e_boss_coming" ) != null;
		Func<bool> monsters = () => quest.isBattle && PusherManager.Instance().pusherBattle.IsAttackEnable();
		while( !bossComing() )
		{
			Assert.True( Play( () => bossComing() || monsters(), 1200 ) );
			while( monsters() && bosses.bossDataList.Any( b => b.hp > 0 ) ) Assert.True( CoinAttack( "pc1", bosses.bossDataList[bosses.targetNo] ) );
			Assert.True( Play( () => bossComing() || !quest.isBattle && !quest.isBattleWinLooseEvent, 1200 ) );
		}
		Assert.Equal( "boss_dark", GameObject.Find( "e_boss_coming/e_bc_font/e_bc_f_bsname_a/text_bsname01" ).GetComponent<UILabel>().text );
		Assert.True( TapUntil( () => PusherManager.Instance().pusherBattle.IsAttackEnable(), 1200 ) );
		BossData boss = bosses.bossDataList.Single();
		while( boss.hp * 2 > boss.hpMax ) Assert.True( CoinAttack( "pc2", boss ) );
		Assert.True( Play( () => GameObject.Find( "skill_event_boss" ) != null && PauseManager.IsPause( 16 ), 300 ) );
		Assert.Equal( "slow_pusher", GameObject.Find( "skill_event_boss/skill_title_a/skl_name" ).GetComponent<UILabel>().text );
		Assert.True( Play( () => GameObject.Find( "skill_event_boss" ) == null && !PauseManager.IsPause( 16 ), 600 ) );
		Assert.True( CoinAttack( "pc2", boss ) );
		Assert.True( quest.isBattle );
		Assert.True( Play( () => Time.time - start > 61f, 600 ) );
		while( boss.hp > 0 ) Assert.True( CoinAttack( "pc2", boss ) );
		Assert.True( Play( () => quest.questState == QuestManager.EQuestState.eSTATE_CLEAR, 600 ) );
		GameObject tip = null;
		Assert.True( Play( () => ( tip = GameObject.Find( "tips_text_dialog" ) ?? GameObject.Find( "tips_icon_dialog" ) ) != null, 600 ) );
		Tap( tip, "ok_btn" );
		Assert.True( Play( () => Application.loadedLevelName == GameLoader.RESULT, 600 ) );
		AssertNoException();
	}

	// The party falls in battle and the continue offer opens with the stones held (1);
	// declining and then refusing to give up comes back to it; continuing spends the stone on the
	// server, restores HP and resumes the battle; a second defeat with no stones left leads to
	// the need-stones window, and the server is not asked; it leads on to the stone shop, which
	// lists the server's stone goods with their prices, and its back button returns to the offer.
	[Fact]
	public void ContinueAfterDefeatSpendsAStoneAndResumesTheBattle()
	{
		m_Server.Shop.Add( new GameServer.Goods { GoodsNo = 1, Type = (int)CommonDefine.EShopSaleType.STONE_SALE, SetNum = 10, Cost = 100 } );
		m_Server.Shop.Add( new GameServer.Goods { GoodsNo = 2, Type = (int)CommonDefine.EShopSaleType.STONE_SALE, SetNum = 50, Cost = 450 } );
		PlayerData player = StartQuest( u => u.Dia = 1, null, 100201, 100501 );
		GameServer.User user = m_Server.GetUser( player.userId );
		StartBattle();
		DefeatParty( player );
		Assert.True( Play( () => GameObject.Find( "continue_continue" ) != null, 1200 ) );
		Assert.Equal( "1", GameObject.Find( "continue_continue/stone_num" ).GetComponent<UILabel>().text );
		Tap( GameObject.Find( "continue_continue" ), "no_btn" );
		Assert.True( Play( () => GameObject.Find( "continue_retire" ) != null ) );
		Tap( GameObject.Find( "continue_retire" ), "no_btn" );
		Assert.True( Play( () => GameObject.Find( "continue_continue" ) != null ) );
		Tap( GameObject.Find( "continue_continue" ), "yes_btn" );
		Assert.True( Play( () => GameObject.Find( "continue_restart" ) != null ) );
		Assert.Equal( 0, user.Dia );
		Assert.Equal( 0, player.dia );
		Assert.Equal( player.GetHpMaxAll(), player.GetTotalHp() );
		Tap( GameObject.Find( "continue_restart" ), "yes_btn" );
		Assert.True( Play( () => PusherManager.Instance().pusherBattle.IsAttackEnable() ) );

		DefeatParty( player );
		Assert.True( Play( () => GameObject.Find( "continue_continue" ) != null, 1200 ) );
		Tap( GameObject.Find( "continue_continue" ), "yes_btn" );
		Assert.True( Play( () => GameObject.Find( "continue_need_stamina" ) != null ) );
		Assert.Null( GameObject.Find( "continue_restart" ) );
		Assert.Equal( 0, player.GetTotalHp() );
		Tap( GameObject.Find( "continue_need_stamina" ), "yes_btn" );
		Assert.True( Play( () => GameObject.Find( "continue_stoneshop/shop_inner/scroll_panel/scroll_grid/table_01" ) != null ) );
		Transform grid = GameObject.Find( "continue_stoneshop/shop_inner/scroll_panel/scroll_grid" ).transform;
		Assert.Equal( 2, grid.childCount );
		Assert.EndsWith( "450", grid.Find( "table_01/text_price" ).GetComponent<UILabel>().text );
		Tap( GameObject.Find( "continue_stoneshop" ), "shop_inner/back_btn" );
		Assert.True( Play( () => GameObject.Find( "continue_stoneshop" ) == null && GameObject.Find( "continue_continue" ) != null ) );
		Assert.Equal( 0, user.Dia );
		AssertNoException();
	}

	// A card's active skill (fire_attack_1, charge 8): held down with the charge short, the
	// card's skill window shows without its ready sign and the skill cannot be used; a fire jewel
	// taken in the water card's column fills the charge of that card and of every fire card; the
	// window then shows ready, and a swipe up from the button plays the cut-in and hits every enemy.
	[Fact]
	public void ChargedCardSkillHitsEveryEnemy()
	{
		PlayerData player = StartQuest( deck: new[] { 100101, 100201, 100301 } );
		BossDataManager bosses = StartBattle();
		PusherCharacter card = Player.Instance().character[0];
		GameObject button = GameObject.Find( "pusher_pc1/pc_a/pusher_pc" );
		button.SendMessage( "OnPress", true );
		Assert.True( Play( () => GameObject.Find( "skill_popup_window" ) != null ) );
		Assert.Null( GameObject.Find( "skill_popup_window/skill_sigh" ) );
		card.UseSkill();
		Assert.Equal( ActiveSkillManager.ESkillState.eSTATE_NONE, ActiveSkillManager.Instance().state );
		button.SendMessage( "OnPress", false );
		Play( () => GameObject.Find( "skill_popup_window" ) == null );

		GameObject.Find( "pc2" ).SendMessage( "OnTriggerEnter", DropBoxObject.Instance().Drop( DropObjectData.EDropType.eDROP_TYPE_JEM_RED ).GetComponent<Collider>() );
		Assert.Equal( new[] { 8, 8, 0 }, Enumerable.Range( 0, 3 ).Select( i => player.GetActiveCard( i ).skillCharge ) );
		Vector2 from = new Vector2( 100f, 100f );
		EngineHost.Swipe( from, new Vector2( from.x + 60f, from.y + 80f ) );
		button.SendMessage( "OnPress", true );
		Assert.True( Play( () => GameObject.Find( "skill_popup_window/skill_sigh" ) != null ) );
		int[] hp = bosses.bossDataList.Select( b => b.hp ).ToArray();
		Assert.True( Play( () => Input.touchCount == 0 ) );
		button.SendMessage( "OnPress", false );
		Assert.True( Play( () => GameObject.Find( "skill_event" ) != null ) );
		Assert.True( Play( () => bosses.bossDataList[0].hp < hp[0] && bosses.bossDataList[1].hp < hp[1] ) );
		Assert.Equal( 1, player.activeSkillUseNum[0] );
		Assert.Equal( 0, player.GetActiveCard( 0 ).skillCharge );
		AssertNoException();
	}

	// Damage: a critical player hit ignores defence and scales by charge (+0.25 each) plus 2.0,
	// the element match-up (+100 %, -50 %, -20 %) and, for a skill, the active rate alone; an enemy
	// hit takes its element ratio (+25 %) and a level correction clamped to +-5 %.
	[Theory]
	[InlineData( true, CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_TREE, 1, false, 1, 1, 600 )]
	[InlineData( true, CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, 1, false, 1, 1, 150 )]
	[InlineData( true, CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_STAR, 1, false, 1, 1, 240 )]
	[InlineData( true, CommonDefine.EAttribute.eATTR_STAR, CommonDefine.EAttribute.eATTR_DARK, 5, false, 1, 1, 800 )]
	[InlineData( true, CommonDefine.EAttribute.eATTR_NONE, CommonDefine.EAttribute.eATTR_NONE, 5, true, 1, 1, 150 )]
	[InlineData( false, CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_TREE, 1, false, 99, 1, 131 )]
	[InlineData( false, CommonDefine.EAttribute.eATTR_FIRE, CommonDefine.EAttribute.eATTR_WATER, 1, false, 1, 99, 47 )]
	public void DamageFollowsChargeElementSkillAndLevel( bool isPlayer, CommonDefine.EAttribute atk, CommonDefine.EAttribute def, int charge, bool isSkill, int atkLevel, int defLevel, int expected )
	{
		CreateResident();
		DamageCalc calc = new DamageCalc();
		calc.isPlayerAttack = isPlayer;
		calc.attack = 100;
		calc.attackAttr = atk;
		calc.defenseAttr = def;
		calc.attackChargeNum = charge;
		calc.attackActive = 0.5f;
		calc.attackLevel = atkLevel;
		calc.defenseLevel = defLevel;
		calc.isCritical = true;
		calc.defense = 1000;
		Assert.Equal( expected, calc.Calc( isSkill ) );
	}

	// A hit that the defence outweighs still deals one point a hit; the quest's special attack
	// rate (event cards) multiplies the player's hit; a zeroed element ratio keeps the match-up shown.
	[Fact]
	public void DamageFloorsAtHitCountAndTakesTheQuestRate()
	{
		CreateResident();
		DamageCalc calc = new DamageCalc { attack = 100, defense = 1000, attackHitNum = 3 };
		Assert.Equal( 3, calc.Calc() );
		DataManager.Instance().CreateQuestData( new QuestData() );
		DataManager.Instance().questManager.attackSpecialRate = 2f;
		calc = new DamageCalc { attack = 100, isCritical = true, attackAttr = CommonDefine.EAttribute.eATTR_FIRE, defenseAttr = CommonDefine.EAttribute.eATTR_TREE };
		Assert.Equal( 1200, calc.Calc() );
		Assert.Equal( 600, calc.Calc( false, true ) );
		Assert.Equal( DamageCalc.EDamageAttributeCompare.eDAMAGE_ATTRIBUTE_COMPARE_BIG, calc.attrCompType );
	}

	// Stun: 100 * (1 + (hits-1)/2 ^ 1.6), the hit bonus capped at 6 hits.
	[Theory]
	[InlineData( 1, 100f )]
	[InlineData( 3, 200f )]
	[InlineData( 6, 533.2155f )]
	[InlineData( 9, 533.2155f )]
	public void StunGrowsWithHitsUpToTheCap( int hits, float expected )
	{
		Assert.Equal( expected, new StunCalc { hitNum = hits }.Calc(), 2 );
	}

	// Boss skills (database/boss_skill, boss 1's three slots): a skill fires only at its timing,
	// under its HP condition, and no more often than its use limit.
	[Fact]
	public void BossSkillNeedsTimingConditionAndUsesLeft()
	{
		LoginNewUser();
		BossSkillManager skills = new GameObject( "boss_skill_manager" ).AddComponent<BossSkillManager>();
		DataManager.Instance().CreateBossDataManager();
		BossDataManager bosses = DataManager.Instance().bossDataManager;
		bosses.SetAutoEnemyParameter( 1 );
		bosses.CreateBossDataAll( false );
		BossData boss = bosses.bossDataList[0];
		Assert.Equal( 1000 + 9000 * 9 / 98, boss.hpMax );	// level 10 between level 1 and 99
		Assert.Equal( -1, skills.GetEnableSkillId( 1, BossSkillManager.EBossSkillTiming.eTYPE_TIMING_DAMAGE, 0 ) );
		boss.SubHp( boss.hpMax / 2 );
		Assert.Equal( -1, skills.GetEnableSkillId( 1, BossSkillManager.EBossSkillTiming.eTYPE_TIMING_ATTACK, 0 ) );
		Assert.Equal( 20, skills.GetEnableSkillId( 1, BossSkillManager.EBossSkillTiming.eTYPE_TIMING_DAMAGE, 0 ) );
		skills.AddPlaySkill( 0, 20 );
		Assert.Equal( -1, skills.GetEnableSkillId( 1, BossSkillManager.EBossSkillTiming.eTYPE_TIMING_DAMAGE, 0 ) );
	}

	// Item use (database/item params): a coin pack adds its amount per use, up to the coin cap;
	// an item not held, or more uses than held, does nothing; a half potion adds half the stamina
	// maximum, capped there.
	[Fact]
	public void ItemUseAppliesItsTableEffect()
	{
		PlayerData player = LoginNewUser();
		ItemData items = player.itemData;
		items.SetItemNum( ItemData.EItemType.eITEM_TYPE_COIN_50, 2 );
		player.coin = 100;
		items.UseItem( ItemData.EItemType.eITEM_TYPE_COIN_50, 2 );
		Assert.Equal( 200, player.coin );
		items.UseItem( ItemData.EItemType.eITEM_TYPE_COIN_50 );
		Assert.Equal( 200, player.coin );
		items.SetItemNum( ItemData.EItemType.eITEM_TYPE_COIN_50, 1 );
		items.UseItem( ItemData.EItemType.eITEM_TYPE_COIN_50, 5 );
		Assert.Equal( 200, player.coin );
		Assert.Equal( 1, items.GetItemNum( ItemData.EItemType.eITEM_TYPE_COIN_50 ) );
		items.SetItemNum( ItemData.EItemType.eITEM_TYPE_COIN_500, 1 );
		player.coin = 9999990;
		items.UseItem( ItemData.EItemType.eITEM_TYPE_COIN_500 );
		Assert.Equal( 9999999, player.coin );
		items.SetItemNum( ItemData.EItemType.eITEM_TYPE_PORTION_HALF, 1 );
		player.stamina = player.staminaMax - 1;
		items.UseItem( ItemData.EItemType.eITEM_TYPE_PORTION_HALF );
		Assert.Equal( player.staminaMax, player.stamina );
		Assert.Equal( 0, items.GetItemNum( ItemData.EItemType.eITEM_TYPE_PORTION_HALF ) );
	}

	// Passive skills count for a card only when their class matches the card's type.
	[Theory]
	[InlineData( CommonDefine.EType.eTYPE_FIGHTER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATK_HP_UP_FIGHTER, true )]
	[InlineData( CommonDefine.EType.eTYPE_HEALER, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_FIGHTER, false )]
	[InlineData( CommonDefine.EType.eTYPE_GOD, PassiveSkillManager.EPassiveSkillType.eSKILL_HP_UP_GOD, true )]
	[InlineData( CommonDefine.EType.eTYPE_DRAGON, PassiveSkillManager.EPassiveSkillType.eSKILL_ATTACK_UP_FIRE, false )]
	public void PassiveSkillMatchesTheCardType( CommonDefine.EType cardType, PassiveSkillManager.EPassiveSkillType skill, bool expected )
	{
		Assert.Equal( expected, PassiveSkillManager.IsSkillTypeMatch( cardType, skill ) );
	}
}
