using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	// The engine stops and starts again on the same save folder: the startup's resident layer
	// reads the files back (McPrefs, TextPrefs) and DataManager loads what it saved.
	void Restart()
	{
		EngineHost.Reset();
		Program.RegisterBuildSettings();
		CreateResident();
	}

	// DataManager saves on pause and on quit into the McPrefs file (no value in plain text),
	// texts live in the TextPrefs file; both are read back after a restart. An empty string keeps
	// the earlier value, a value too short for an int reads as the default; a damaged text file is
	// dropped.
	[Fact]
	public void PauseAndQuitSaveToFilesReadBackAfterRestart()
	{
		int userId = LoginNewUser( "Saver" ).userId;
		DataManager.Instance().isFinishTutorial = true;
		TextData.SaveAddText( 990001, "hello" );
		EngineHost.Pause( true );
		RunUntil( () => File.Exists( Path.Combine( m_DataPath, "CoinSagaText" ) ), 60 );
		Assert.DoesNotContain( "Saver", Encoding.UTF8.GetString( File.ReadAllBytes( Path.Combine( m_DataPath, "McPrefsData" ) ) ) );

		Restart();
		PlayerData player = DataManager.Instance().playerData;
		Assert.Equal( userId, player.userId );
		Assert.Equal( "Saver", player.userName );
		Assert.True( DataManager.Instance().isFinishTutorial );
		Assert.Equal( "hello", TextData.GetTextByID( 990001 ) );

		DataManager.Instance().playerData.coin = 321;
		player.userName = "";
		McPrefs.SetString( "Short", "ab" );
		EngineHost.Quit();
		File.WriteAllBytes( Path.Combine( m_DataPath, "CoinSagaText" ), new byte[] { 1, 2, 3 } );
		Restart();
		Assert.Equal( 321, DataManager.Instance().playerData.coin );
		Assert.Equal( "Saver", DataManager.Instance().playerData.userName );
		Assert.Equal( 7, McPrefs.GetInt( "Short", 7 ) );
		Assert.Contains( "Error: TextFile Read Error", EngineHost.log );
		Assert.Equal( "?????(TextID:990001)", TextData.GetTextByID( 990001 ) );
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) );
	}

	// The device clock set back an hour before the saved quit time: loading the save and resuming
	// from a pause recover no coins and take none away.
	[Fact]
	public void ClockSetBackTakesNoCoins()
	{
		PlayerData player = LoginNewUser();
		player.coin = 10;
		player.Save();
		McPrefs.SetString( "PlayerQuitTime", DateTime.Now.AddHours( 1 ).Ticks.ToString() );
		player.Load();
		Assert.True( player.coin == 10, "coin after the load: " + player.coin );
		player.MeltPause();
		Assert.True( player.coin == 10, "coin after the resume: " + player.coin );
	}

	static byte[] Call( string method, params byte[] data )
	{
		typeof( TextPrefs ).GetMethod( method, BindingFlags.NonPublic | BindingFlags.Static ).Invoke( null, new object[] { data } );
		return data;
	}

	// Values are XORed with 90; the file is chained: each byte XORed with the previous output byte minus 1.
	[Fact]
	public void ScramblesAreTheirOwnInverse()
	{
		Assert.Equal( new byte[] { 0x5A, 0x00, 0xA5 }, Call( "Scramble", 0x00, 0x5A, 0xFF ) );
		Assert.Equal( new byte[] { 0x5A, 0x59, 0x58 }, Call( "SaveScramble", 0, 0, 0 ) );
		byte[] data = Encoding.UTF8.GetBytes( "PlayerName\u00ffAlice" );
		Assert.Equal( data, Call( "LoadScramble", Call( "SaveScramble", (byte[])data.Clone() ) ) );
	}

	// Reward keys are one-based; the clear removes the counted entries and the count only.
	[Fact]
	public void PlayerRewardKeysAndClear()
	{
		McPrefs.InitMcPrefs();
		Assert.Equal( "PlayerRewardAppID_1", SaveDataList.GetPlayerRewardKey( "PlayerRewardAppID", 0 ) );
		Assert.Equal( "PlayerRewardAppID_3", SaveDataList.GetPlayerRewardKey( "PlayerRewardAppID", 2 ) );
		McPrefs.SetString( "PlayerRewardAppID_1", "a" );
		McPrefs.SetString( "PlayerRewardAppName_2", "b" );
		McPrefs.SetString( "PlayerRewardAppID_3", "c" );
		McPrefs.SetInt( SaveDataList.PLAYER_REWARD_COUNT, 2 );
		SaveDataList.DeletePlayerReward();
		Assert.False( McPrefs.HasKey( "PlayerRewardAppID_1" ) );
		Assert.False( McPrefs.HasKey( "PlayerRewardAppName_2" ) );
		Assert.False( McPrefs.HasKey( SaveDataList.PLAYER_REWARD_COUNT ) );
		Assert.True( McPrefs.HasKey( "PlayerRewardAppID_3" ) );
	}
}
