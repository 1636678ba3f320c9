// Rule tests of the game's own logic that need no scene: Crypt, card level/exp and evolution, gacha counts,
// quest areas and progress, the maintenance countdown and the service-end dates.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	// The master data read as the title's asset step reads it; a player with an empty card box of 50.
	PlayerData LoadedPlayer()
	{
		CreateResident();
		DataManager.Instance().ReloadDatabase();
		return DataManager.Instance().playerData;
	}

	static CardData Card( int cardId, int level = 1 )
	{
		CardData card = new CardData();
		card.SetCardData( cardId, -1, level );
		return card;
	}

	// The held form (the Crypt's own IV) and the network form (the IV sent in hex, read by another
	// Crypt) give back what was put in; a cut cipher takes Decrypt's error path (null).
	[Fact]
	public void CryptRoundTripsAndRefusesACutCipher()
	{
		Crypt crypt = new Crypt();
		Assert.Equal( 123456, crypt.DecodeInt( crypt.EncodeInt( 123456 ) ) );
		byte[] iv = new byte[32];
		for( int i = 0; i < iv.Length; i++ ) iv[i] = (byte)i;	// bytes below 16 keep their leading zero in hex
		string ivHex = Crypt.ToHexString( iv );
		string coin = crypt.EncodeForNetwork( 987, iv );
		Assert.Equal( 987, new Crypt().DecodeToIntForNetwork( coin, ivHex ) );
		Assert.Equal( "名前", new Crypt().DecodeToStringForNetwork( crypt.EncodeForNetwork( "名前", iv ), ivHex ) );
		Assert.Null( crypt.DecodeToByteArrayForNetwork( coin.Substring( 2 ), ivHex ) );
	}

	// Card 100101 (rarity 1: cap 20, cost 3, normal growth): 30 exp make level 2, the next level takes 88;
	// exp past the cap is cut to the cap's total (30 * 3 * 18). An element card counts as at its cap.
	[Fact]
	public void CardLevelFollowsExpUpToItsRarityCap()
	{
		LoadedPlayer();
		CardData card = Card( 100101 );
		card.AddExp( 29 );
		Assert.Equal( 1, card.level );
		card.AddExp( 1 );
		Assert.Equal( new[] { 2, 0 }, new[] { card.level, card.GetExpPercent() } );
		card.AddExp( 44 );
		Assert.Equal( 50, card.GetExpPercent() );
		card.AddExp( 1000000 );
		Assert.Equal( new[] { 20, 1620, 100 }, new[] { card.level, card.exp, card.GetExpPercent() } );
		Assert.True( card.IsLevelMax() );
		Assert.True( Card( 190001 ).IsLevelMax() );
	}

	// Each growth curve runs from the card's min stats on level 1 to its max stats at the cap, and bends its own way between.
	[Theory]
	[InlineData( 100201, 325 )]	// early growth (exponent 0.75), hp 120-480
	[InlineData( 100101, 242 )]	// normal growth (straight), hp 100-400
	[InlineData( 100301, 166 )]	// late growth (exponent 1.75), hp 90-360
	public void CardStatsFollowTheirGrowthCurve( int cardId, int hpAtLevel10 )
	{
		LoadedPlayer();
		DatabaseCard db = Card( cardId ).databaseCard;
		CardData first = Card( cardId ), last = Card( cardId, 20 );
		Assert.Equal( new[] { db.hpMin, db.attackMin, db.defenseMin }, new[] { first.hp, first.attack, first.defense } );
		Assert.Equal( new[] { db.hpMax, db.attackMax, db.defenseMax }, new[] { last.hp, last.attack, last.defense } );
		Assert.Equal( hpAtLevel10, Card( cardId, 10 ).hp );
	}

	// Skill 1 (card 100101): 100 exp to level 1, then 50 more a level; at the cap (5) leftover exp is
	// dropped, more exp does nothing, and the charge needed is 8 less the skill level.
	[Fact]
	public void SkillLevelsUpInGrowingStepsToItsCap()
	{
		LoadedPlayer();
		CardData card = Card( 100101 );
		Assert.Equal( 2, card.AddSkillExp( 250 ) );
		Assert.Equal( new[] { 2, 0 }, new[] { card.skillLevel, card.skillExp } );
		Assert.Equal( 3, card.AddSkillExp( 100000 ) );
		Assert.Equal( new[] { 5, 0, 3 }, new[] { card.skillLevel, card.skillExp, card.GetSkillChargeMax() } );
		Assert.Equal( 0, card.AddSkillExp( 10 ) );
	}

	// Evolving card 100101 needs its cap level, another card of its material group (103801) and its
	// element card (190001), both outside every deck; the card itself is no material.
	[Fact]
	public void EvolutionNeedsTheCapMaterialAndElementOutsideDecks()
	{
		CardData[] cards = LoadedPlayer().cardData;
		cards[0].SetCardData( 100101, 1, 1 );
		cards[1].SetCardData( 190001, 2 );
		cards[0].level = 20;
		Assert.False( EvolveCardChecker.IsAbleEvolution( cards[0] ) );
		cards[2].SetCardData( 103801, 3 );
		Assert.True( EvolveCardChecker.IsAbleEvolution( cards[0] ) );
		cards[0].level = 19;
		Assert.False( EvolveCardChecker.IsAbleEvolution( cards[0] ) );
		cards[0].level = 20;
		DataManager.Instance().deckDataManager.deckData[0].SetCard( DeckData.EPositionType.eTYPE_ACTIVE_1, cards[2] );
		Assert.False( EvolveCardChecker.IsAbleEvolution( cards[0] ) );
		Assert.True( EvolveCardChecker.IsHoldMaterialCard( cards[0] ) );
	}

	// A multi friend draw can be drawn as often as the least of: the room in the card box, the points
	// over the cost, the draw's own count; a single draw needs room and the cost. A stone draw's box
	// bonus is the growth left below the card limit (200), at most its count.
	[Fact]
	public void GachaCountsFollowCardRoomAndPoints()
	{
		PlayerData player = LoadedPlayer();
		GachaInfo info = new GachaInfo { choiceNum = 10, cost = 20 };
		FriendGachaTable friend = new FriendGachaTable( new GameObject( "friend_table" ) );
		StoneGachaTable stone = new StoneGachaTable( new GameObject( "stone_table" ) );
		FieldInfo gachaInfo = typeof( GachaTableBase ).GetField( "m_GachaInfo", BindingFlags.NonPublic | BindingFlags.Instance );
		gachaInfo.SetValue( friend, info );
		gachaInfo.SetValue( stone, info );
		player.friendPoint = 230;
		Assert.Equal( 10, friend.GetEnableNum() );
		player.friendPoint = 100;
		Assert.Equal( 5, friend.GetEnableNum() );
		for( int i = 0; i < 47; i++ ) player.cardData[i].SetCardData( 103801, i + 1 );
		Assert.Equal( 3, friend.GetEnableNum() );
		info.choiceNum = 1;
		Assert.Equal( 1, friend.GetEnableNum() );
		player.friendPoint = 19;
		Assert.Equal( 0, friend.GetEnableNum() );
		info.choiceNum = 10;
		Assert.Equal( 10, stone.GetUpBonusNum( player ) );
		player.AddCardMax( 145 );
		Assert.Equal( 5, stone.GetUpBonusNum( player ) );
	}

	// Area ids fall into the kinds by range; ids between the ranges are of no kind.
	[Theory]
	[InlineData( 999, "normal" )]
	[InlineData( 1000, "" )]
	[InlineData( 100001, "day" )]
	[InlineData( 201001, "event" )]
	[InlineData( 300000, "guerrilla" )]
	public void QuestAreaKindFollowsItsIdRange( int areaId, string kind )
	{
		string got = ( QuestData.IsNormalQuestArea( areaId ) ? "normal" : "" ) + ( QuestData.IsDayQuestArea( areaId ) ? "day" : "" )
			+ ( QuestData.IsEventQuestArea( areaId ) ? "event" : "" ) + ( QuestData.IsGuerrillaQuestArea( areaId ) ? "guerrilla" : "" );
		Assert.Equal( kind, got );
	}

	// Progress is the coins pushed against the stage's target (stage 1: 100), capped at 1 and forced by
	// percent; a stage without a target counts as done.
	[Fact]
	public void QuestProgressRateIsCappedAndForcedByPercent()
	{
		CreateResident();
		DatabaseStage stage = DatabaseStage.Load( "database/stage/stage000001" )[0];
		QuestManager quest = new QuestManager { questData = new QuestData { databaseStage = stage } };
		quest.AddProgress( 40 );
		Assert.Equal( 0.4f, quest.GetProgressRate() );
		quest.AddProgress( 100 );
		Assert.Equal( 1f, quest.GetProgressRate() );
		quest.SetProgressRate( 25 );
		Assert.Equal( 25, quest.progress );
		stage.coin = 0;
		Assert.Equal( 1f, quest.GetProgressRate() );
	}

	// The service-end and payment-stop checks stay in force: with the client's own dates both are past.
	[Fact]
	public void ServiceEndAndPaymentStopAreInForce()
	{
		CreateResident();
		Assert.True( DataManager.Instance().IsApplicationClosed() );
		Assert.True( DataManager.Instance().IsPaymentStopped() );
	}

	// The maintenance countdown shows the rest time less the seconds since the start, also across a
	// month end. (A start in an earlier year ends the countdown at once, so January has no month case.)
	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void MaintenanceCountdownCountsTheSecondsSinceItsStart( bool lastMonth )
	{
		CreateResident();
		DateTime now = DateTime.Now;
		if( lastMonth && now.Month == 1 ) return;
		DateTime start = lastMonth ? new DateTime( now.Year, now.Month, 1 ).AddHours( -1 ) : now.AddSeconds( -90 );
		DataManager.Instance().maintenanceStartDate = start.ToString( "yyyy/MM/dd/HH/mm/ss" );
		DataManager.Instance().maintenanceRestTime = (int)( now - start ).TotalSeconds + 600;
		typeof( AppNetworkManager ).GetMethod( "_UpdateMaintenance", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( AppNetworkManager.Instance(), null );
		Assert.InRange( MaintenanceManager.Instance().restSecond, 600, 601 );
	}
}
