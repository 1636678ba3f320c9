// Rule tests of the master-data readers (the Database* classes) on the tables shipped in src/Resources/database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class DatabaseTests : GameTest
{
	// A table's reader, the data row checked, and the columns whose cells the given fields hold.
	sealed class Reader
	{
		public Func<string, Array> Load;
		public Func<object, object[]> Fields;
		public Func<object> Blank;
		public int Row;
		public int[] Columns;
	}

	static Reader R<T>( Func<string, T[]> load, int row, int[] columns, Func<T, object[]> fields ) where T : new()
	{
		return new Reader { Load = p => load( p ), Fields = o => fields( (T)o ), Blank = () => new T(), Row = row, Columns = columns };
	}

	static readonly Dictionary<string, Reader> s_Readers = new Dictionary<string, Reader>
	{
		{ "area", R<DatabaseArea>( DatabaseArea.Load, 0, new[] { 1, 2 }, r => new object[] { r.areaNameId, (int)r.category } ) },
		{ "stage/stage000001", R<DatabaseStage>( DatabaseStage.Load, 0, new[] { 1, 11 }, r => new object[] { r.stageNameId, r.checkPointNum } ) },
		{ "quest_drop/quest_drop0000001", R<DatabaseQuestDrop>( DatabaseQuestDrop.Load, 0, new[] { 2, 4 }, r => new object[] { (int)r.type, r.odds } ) },
		{ "quest_mission", R<DatabaseQuestMission>( DatabaseQuestMission.Load, 0, new[] { 1, 4 }, r => new object[] { r.textId, r.param2 } ) },
		{ "quest_mission_bonus", R<DatabaseQuestMissionBonus>( DatabaseQuestMissionBonus.Load, 1, new[] { 2, 3 }, r => new object[] { (int)r.itemType, r.itemNum } ) },
		{ "card", R<DatabaseCard>( DatabaseCard.Load, 0, new[] { 6, 18 }, r => new object[] { r.cost, r.nextCardId } ) },
		{ "activeskill", R<DatabaseActiveSkill>( DatabaseActiveSkill.Load, 0, new[] { 4, 9 }, r => new object[] { r.param1, r.addExp } ) },
		{ "passiveskill", R<DatabasePassiveSkill>( DatabasePassiveSkill.Load, 0, new[] { 3, 4 }, r => new object[] { (int)r.skillType, r.param1 } ) },
		{ "material_group", R<DatabaseMaterialGroup>( DatabaseMaterialGroup.Load, 0, new[] { 1, 2 }, r => new object[] { r.groupId, r.cardId } ) },
		{ "player_level_param", R<DatabasePlayerLevelupParam>( DatabasePlayerLevelupParam.Load, 0, new[] { 4, 5 }, r => new object[] { r.coin, r.exp } ) },
		{ "element_card_list", R<DatabaseElementCardList>( DatabaseElementCardList.Load, 0, new[] { 0, 1 }, r => new object[] { r.cardId, r.cardName } ) },
		{ "const_param", R<DatabaseConstParam>( p => DatabaseConstParam.Load( true ), 0, new[] { 1, 2 }, r => new object[] { r.key, r.param } ) },
		{ "item", R<DatabaseItem>( DatabaseItem.Load, 0, new[] { 3, 5 }, r => new object[] { r.serverId, r.bonusSpriteName } ) },
		// the stun time column holds tenths
		{ "boss", R<DatabaseBoss>( DatabaseBoss.Load, 0, new[] { 1, 7, 20 }, r => new object[] { r.name, r.hpMax, r.stunTime * 10 } ) },
		{ "boss_attack", R<DatabaseBossAttack>( DatabaseBossAttack.Load, 1, new[] { 2, 8 }, r => new object[] { (int)r.attackType, r.restHpRatio } ) },
		{ "boss_pattern", R<DatabaseBossPattern>( DatabaseBossPattern.Load, 1, new[] { 7, 11 }, r => new object[] { r.enemy1ObjectID, r.enemy2AppearOdds } ) },
		{ "boss_skill", R<DatabaseBossSkill>( DatabaseBossSkill.Load, 0, new[] { 2, 7 }, r => new object[] { r.skillDetail, r.conditionParam2 } ) },
		{ "slot", R<DatabaseSlot>( DatabaseSlot.Load, 0, new[] { 1, 40 }, r => new object[] { r.hitWeight[0], r.hitWeight[39] } ) },
		{ "slot_unlock", R<DatabaseSlotUnlock>( DatabaseSlotUnlock.Load, 0, new[] { 1, 2 }, r => new object[] { r.hitType, r.unlockStageId } ) },
		{ "social_jackpot", R<DatabaseSocialJackpot>( DatabaseSocialJackpot.Load, 1, new[] { 11, 22 }, r => new object[] { r.rate[10], r.text } ) },
		{ "tips", R<DatabaseTips>( DatabaseTips.Load, 2, new[] { 4, 7 }, r => new object[] { r.imageId, r.maxLevel } ) },
		{ "credit", R<DatabaseCredit>( DatabaseCredit.Load, 0, new[] { 1, 3 }, r => new object[] { r.name, (int)r.align } ) },
		{ "help_category", R<DatabaseHelpCategory>( DatabaseHelpCategory.Load, 0, new[] { 0, 1 }, r => new object[] { r.categoryId, r.title } ) },
		{ "help_sub_category", R<DatabaseHelpSubCategory>( DatabaseHelpSubCategory.Load, 1, new[] { 1, 2 }, r => new object[] { r.title, r.categoryId } ) },
		{ "help_entry", R<DatabaseHelpEntry>( DatabaseHelpEntry.Load, 2, new[] { 2, 3 }, r => new object[] { r.text, r.subCategoryId } ) },
		{ "vipdetail", R<DatabaseVIP>( DatabaseVIP.Load, 0, new[] { 1, 2 }, r => new object[] { r.name, r.fontSize } ) },
	};

	public static IEnumerable<object[]> Tables() { return s_Readers.Keys.Select( k => new object[] { k } ); }
	// const_param takes a fixed path and is kept once read; its own error path is the unknown key (below)
	public static IEnumerable<object[]> RowTables() { return Tables().Where( t => (string)t[0] != "const_param" ); }

	static string[] ShippedLines( string table )
	{
		return File.ReadAllLines( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Resources", "database", table + ".txt" ) );
	}

	static string Text( object value ) { return Convert.ToString( value, CultureInfo.InvariantCulture ); }

	public override void Dispose()
	{
		Environment.SetEnvironmentVariable( "GAME_RESOURCES_PATH", null );
		base.Dispose();
	}

	// The title's asset step: every table it reads is found and read, the log shows no load error.
	[Fact]
	public void ReloadDatabaseReadsTheTablesCleanly()
	{
		CreateResident();
		EngineHost.log.Clear();
		DataManager.Instance().ReloadDatabase();
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Error:" ) || l.StartsWith( "Exception:" ) || l.Contains( "Load Error" ) );
		PlayerData player = DataManager.Instance().playerData;
		Assert.Equal( ShippedLines( "card" ).Length - 1, player.databaseCardAll.Length );
		Assert.Equal( 50, player.cardMax );
	}

	// Each reader puts a shipped row's cells into the fields their columns name.
	[Theory, MemberData( nameof( Tables ) )]
	public void ReaderPutsEachCellInItsField( string table )
	{
		CreateResident();
		Reader reader = s_Readers[table];
		string[] cells = ShippedLines( table )[reader.Row + 1].Split( '\t' );
		object[] fields = reader.Fields( reader.Load( "database/" + table ).GetValue( reader.Row ) );
		Assert.Equal( reader.Columns.Select( c => cells[c] ), fields.Select( Text ) );
	}

	// A row cut short after its first cell is still one row; the fields it lacks keep the reader's defaults.
	[Theory, MemberData( nameof( RowTables ) )]
	public void ShortRowKeepsTheReadersDefaults( string table )
	{
		UnityEngine.Object.Instantiate( Resources.Load( "AssetBundleLoader" ) );	// the loader alone: no table read before
		Reader reader = s_Readers[table];
		string[] lines = ShippedLines( table );
		string first = lines[reader.Row + 1].Split( '\t' )[0];
		string folder = Path.Combine( m_DataPath, "resources" ), file = Path.Combine( folder, "database", table + ".txt" );
		Directory.CreateDirectory( Path.GetDirectoryName( file ) );
		File.WriteAllText( file, lines[0] + "\n" + first + "\n" );
		Environment.SetEnvironmentVariable( "GAME_RESOURCES_PATH", folder );
		Array rows = reader.Load( "database/" + table );
		Assert.Single( rows );
		object[] blank = reader.Fields( reader.Blank() );
		Assert.Equal( reader.Columns.Select( ( c, i ) => c == 0 ? first : Text( blank[i] ) ), reader.Fields( rows.GetValue( 0 ) ).Select( Text ) );
	}

	// The stage reader alone answers a missing table (an area without stages) with null.
	[Fact]
	public void MissingStageTableReadsAsNull()
	{
		CreateResident();
		Assert.Null( DatabaseStage.Load( "database/stage/stage999999" ) );
	}

	// Empty boss pattern cells are skipped: an enemy without an id keeps -1, which marks it absent.
	[Fact]
	public void EmptyBossPatternCellsLeaveTheEnemyAbsent()
	{
		CreateResident();
		DatabaseBossPattern first = DatabaseBossPattern.Load( "database/boss_pattern" )[0];
		Assert.Equal( new[] { 1, -1, -1 }, new[] { first.enemy1ID, first.enemy2ID, first.enemy3ID } );
	}

	// Constants are found by key type (the row at the key's index) or by key, read once and kept;
	// an unknown key gives -1.
	[Fact]
	public void ConstantsAreFoundByKeyTypeAndByKey()
	{
		CreateResident();
		DatabaseConstParam[] rows = DatabaseConstParam.Load( true );
		for( var key = (DatabaseConstParam.EConstParamKey)0; key < DatabaseConstParam.EConstParamKey.eKEY_NUM; key++ )
			Assert.Equal( key.ToString(), "eKEY_" + rows[(int)key].key );
		Assert.Equal( 200, DatabaseConstParam.GetParamIntByKeyType( DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX ) );
		Assert.Equal( 1.5f, DatabaseConstParam.GetParamFloatByKey( "EXPONENT_EXP_LATE" ) );
		Assert.Equal( -1, DatabaseConstParam.GetParamIntByKey( "NO_SUCH_KEY" ) );
		Assert.Same( rows, DatabaseConstParam.Load() );
	}

	// On a device whose culture writes "1,5" for one and a half (de-DE), the constants are read as
	// the table writes them.
	[Fact]
	public void ConstantsReadTheSameUnderAnotherCulture()
	{
		CreateResident();
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo( "de-DE" );
		try
		{
			float byKey = DatabaseConstParam.GetParamFloatByKey( "EXPONENT_EXP_LATE" );
			float byKeyType = DatabaseConstParam.GetParamFloatByKeyType( DatabaseConstParam.EConstParamKey.eKEY_EXPONENT_EXP_LATE );
			Assert.True( byKey == 1.5f && byKeyType == 1.5f, "by key " + byKey + ", by key type " + byKeyType );
		}
		finally { Thread.CurrentThread.CurrentCulture = culture; }
	}
}
