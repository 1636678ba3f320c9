// Rule tests of the game's own logic that need no scene: Crypt, card stats and skill levels, quest
// area kinds, the maintenance countdown and the service-end dates.
using System;
using System.Reflection;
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

	// The service-end and payment-stop checks stay in force: with the client's own dates both are past.
	[Fact]
	public void ServiceEndAndPaymentStopAreInForce()
	{
		CreateResident();
		Assert.True( DataManager.Instance().IsApplicationClosed() );
		Assert.True( DataManager.Instance().IsPaymentStopped() );
	}

	// The maintenance countdown shows the rest time less the seconds since the start, also across a
	// month end; a start in an earlier year (the month end, in January) is time up at once and the
	// countdown keeps what the reply set.
	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void MaintenanceCountdownCountsTheSecondsSinceItsStart( bool lastMonth )
	{
		CreateResident();
		DateTime now = DateTime.Now;
		DateTime start = lastMonth ? new DateTime( now.Year, now.Month, 1 ).AddHours( -1 ) : now.AddSeconds( -90 );
		int rest = (int)( now - start ).TotalSeconds + 600;
		DataManager.Instance().maintenanceStartDate = start.ToString( "yyyy/MM/dd/HH/mm/ss" );
		DataManager.Instance().maintenanceRestTime = rest;
		MaintenanceManager.Instance().restSecond = rest;	// as the maintenance reply sets both
		typeof( AppNetworkManager ).GetMethod( "_UpdateMaintenance", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( AppNetworkManager.Instance(), null );
		if( start.Year < now.Year ) Assert.Equal( rest, MaintenanceManager.Instance().restSecond );
		else Assert.InRange( MaintenanceManager.Instance().restSecond, 600, 601 );
	}
}
