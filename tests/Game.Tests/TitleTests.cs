using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The title, maintenance, the version-up prompt, texts, the clock check.
public class TitleTests : GameTest
{
	const string CLOSE_DIALOG = "Title_UI Root (2D)/popup_Camera/Anchor/Panel/close_confirm_a";
	readonly List<string> m_Calls = new List<string>();

	public TitleTests()
	{
		m_Server.Log = call => { lock( m_Calls ) m_Calls.Add( call ); };
	}

	// Runs frames until cond holds; the player taps the connect dialog's OK whenever it shows one.
	internal static bool RunTappingOk( Func<bool> cond, int maxFrames = 3000 )
	{
		return RunUntil( () => {
			GameObject ok = GameObject.Find( "connect_w_a/ok_btn" );
			if( ok != null ) ok.SendMessage( "OnClick" );
			return cond();
		}, maxFrames );
	}

	static string DialogText() { return GameObject.Find( "connect_w_a/text_title" ).GetComponent<UILabel>().text; }

	// The title asks the server for the version, reads the reply and, the service having
	// ended, stops in its CLOSE state with the close dialog.
	[Fact]
	public void TitleAsksTheServerThenStopsInItsCloseState()
	{
		CreateResident();
		EngineHost.LoadScene( GameLoader.TITLE );
		Assert.True( RunTappingOk( () => GameObject.Find( CLOSE_DIALOG ) != null ) );
		lock( m_Calls ) Assert.Equal( new[] { "Version.getVersionData ok" }, m_Calls );
		Assert.Equal( "http://127.0.0.1:" + m_Server.Port + "/", AppNetworkManager.Instance().assetBundleURI );
		Assert.Equal( new DateTime( 2015, 4, 1 ), DataManager.Instance().closeDate );
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception" ) );
	}

	// No server: the failed request is closed by the player and the same check stops the title.
	[Fact]
	public void TitleWithoutServerStillStopsInItsCloseState()
	{
		m_Server.Dispose();
		CreateResident();
		EngineHost.LoadScene( GameLoader.TITLE );
		Assert.True( RunTappingOk( () => GameObject.Find( CLOSE_DIALOG ) != null ) );
		Assert.Empty( m_Calls );
	}

	// The server marks maintenance; the window counts the rest time down on the clock (a
	// negative one is taken as 5 seconds), offers OK once it is over, and the game goes back to the
	// title.
	[Fact]
	public void MaintenanceCountsDownThenGoesBackToTheTitle()
	{
		LoginNewUser();
		m_Server.Maintenance = true;
		m_Server.MaintenanceSeconds = -1;
		AppNetworkManager.Instance().RequestXmlUpdateData();
		Assert.True( RunUntil( () => AppNetworkManager.Instance().IsMaintenanceMode() ) );
		Assert.Equal( 5, DataManager.Instance().maintenanceRestTime );
		Assert.Equal( "Maintenance", GameObject.Find( "maintenance_text/title" ).GetComponent<UILabel>().text );
		Assert.Contains( "The server is under maintenance.", GameObject.Find( "maintenance_text/scroll_panel/scroll_grid/text" ).GetComponent<UILabel>().text );
		EngineHost.Step();
		Assert.InRange( MaintenanceManager.Instance().restSecond, 5, 6 );
		Assert.Null( GameObject.Find( "maintenance_text/ok_btn" ) );
		m_Server.Maintenance = false;
		Assert.True( RunUntil( () => { System.Threading.Thread.Sleep( 5 ); return GameObject.Find( "maintenance_text/ok_btn" ) != null; }, 2000 ) );
		GameObject.Find( "maintenance_text/ok_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.TITLE ) );
		Assert.False( AppNetworkManager.Instance().IsMaintenanceMode() );
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception" ) );
	}

	// A clock set back behind the maintenance start counts as time up.
	[Fact]
	public void MaintenanceEndsAtOnceWhenTheClockWentBack()
	{
		LoginNewUser();
		m_Server.Maintenance = true;
		m_Server.MaintenanceSeconds = 600;
		AppNetworkManager.Instance().RequestXmlUpdateData();
		Assert.True( RunUntil( () => AppNetworkManager.Instance().IsMaintenanceMode() ) );
		DataManager.Instance().maintenanceStartDate = DateTime.Now.AddDays( 1 ).ToString( "yyyy/MM/dd/HH/mm/ss" );
		Assert.True( RunUntil( () => GameObject.Find( "maintenance_text/ok_btn" ) != null, 120 ) );
	}

	// A server whose version reply asks for an update (code 1) gets the update window, whose button
	// ends the request as failed; a server that wants a newer app answers the version request with the
	// version-up prompt; its OK leads back to the title.
	[Fact]
	public void AnOlderAppIsPromptedAndSentBackToTheTitle()
	{
		LoginNewUser();
		AppNetworkManager network = AppNetworkManager.Instance();
		m_Server.VersionCode = 1;
		network.ResetValue();
		network.RequestXmlVersionInitGame();
		Assert.True( RunTappingOk( () => { EtceteraAndroidManager.alertButtonClicked( "update" ); return network.nextSequenceNG; } ) );
		Assert.False( network.nextSequenceOK );
		network.ResetValue();
		m_Server.VersionCode = 0;
		m_Server.RequiredAppVersion = "99.0";
		AppNetworkManager.Instance().RequestXmlVersionInitGame();
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null ) );
		Assert.Equal( TextData.GetTextByID( 440008 ), DialogText() );
		Assert.True( RunTappingOk( () => Application.loadedLevelName == GameLoader.TITLE ) );
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception" ) );
	}

	// The texts sent with the version reply are stored in TextPrefs, kept in its file and
	// read back by id; an id the table lacks shows the game's placeholder.
	[Fact]
	public void TextsFromTheVersionReplyAreKept()
	{
		CreateResident();
		m_Server.Texts = "{410001}Loading{410002}Tap & go";
		AppNetworkManager.Instance().RequestXmlVersionInitGame();
		Assert.True( RunTappingOk( () => AppNetworkManager.Instance().nextSequenceOK ) );
		Assert.True( RunUntil( () => File.Exists( Application.persistentDataPath + "/CoinSagaText" ) ) );
		TextPrefs.InitMcPrefs();
		Assert.Equal( "Loading", TextData.GetTextByID( 410001 ) );
		Assert.Equal( "Tap & go", TextData.GetTextByID( 410002 ) );
		Assert.Equal( "?????(TextID:410003)", TextData.GetTextByID( 410003 ) );
	}

	// The time hosts cannot be reached here (the engine stand-in contacts only this machine):
	// the check ends on its error path at once, without a server time and without a cheat flag.
	[Fact]
	public void ClockCheckEndsOnItsErrorPathWhenTheTimeHostIsUnreachable()
	{
		CreateResident();
		WatchDog dog = WatchDog.Instance();
		dog.StartCoroutine( dog.GetCurrentServerTime() );
		Assert.True( RunUntil( () => dog.IsDone, 60 ) );
		Assert.False( dog.IsCheat );
		Assert.Equal( 0, dog.CurrentTimeErrorCount );
		Assert.True( ConnectDialog.Instance().IsEnable() );
	}

	// A saved last time later than now (a clock set back) counts once as a cheat.
	[Fact]
	public void ClockCheckFlagsAClockSetBack()
	{
		CreateResident();
		WatchDog dog = WatchDog.Instance();
		dog.CheckElapsedTime();
		Assert.False( dog.IsCheat );
		McPrefs.SetInt( "WatchDogLastTicks_HighValue", int.MaxValue );
		dog.CheckElapsedTime();
		dog.CheckElapsedTime();
		Assert.True( dog.IsCheat );
		Assert.Equal( 1, dog.ElapsedTimeErrorCount );
	}
}
