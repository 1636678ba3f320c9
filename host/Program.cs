// The host: does Unity's part at start. It registers the build settings, sets the inspector values
// that the scenes would set, creates build index 0 and runs frames at a fixed step.
// Usage: Host [frames]   (GAME_SERVER_URL names the server stand-in, default http://127.0.0.1:8080/xmlrpc)
using System;
using System.Threading;
using UnityEngine;

public static class Program
{
	public const string DEFAULT_SERVER_URL = "http://127.0.0.1:8080/xmlrpc";

	// Build settings: scene index and name -> the manager object, its component types and the
	// child objects (by path) that its scene holds.
	public static void RegisterBuildSettings()
	{
		EngineHost.ClearScenes();
		EngineHost.RegisterScene( 0, "logo", "logo_loader", typeof( LogoLoader ), "Camera", typeof( Camera ), "Camera/Anchor/Panel/logo", typeof( UISprite ) );
		EngineHost.RegisterScene( 1, GameLoader.START_UP, "startup_manager", typeof( StartupManager ) );
		EngineHost.RegisterScene( 2, GameLoader.TITLE, "title_manager", typeof( TitleManager ),
			"Camera/Anchor/Panel", "popup_Camera/Anchor/Panel", "bgm_player_title", typeof( BgmPlayerTitle ) );
		EngineHost.RegisterScene( 3, GameLoader.OPENING, "opening_manager", typeof( OpeningManager ) );
		EngineHost.RegisterScene( 4, GameLoader.CREATE_ID, "createID_manager", typeof( CreateIDManager ) );
		EngineHost.RegisterScene( 5, GameLoader.PARTNER, "partner_manager", typeof( PartnerManager ) );
		EngineHost.RegisterScene( 6, GameLoader.INVITE, "invite_manager", typeof( InviteManager ) );
		EngineHost.RegisterScene( 7, GameLoader.SERVICE, "service_terms_manager", typeof( ServiceTermsManager ) );
		EngineHost.RegisterScene( 8, GameLoader.MENU, "menu_manager", typeof( MenuManager ) );
		EngineHost.RegisterScene( 9, GameLoader.LOGIN_BONUS, "bonus_manager", typeof( BonusManager ) );
		EngineHost.RegisterScene( 10, GameLoader.PUSHER, "pusher_manager", typeof( PusherManager ) );
		EngineHost.RegisterScene( 11, GameLoader.QUEST_EVENT, "quest_event_manager", typeof( QuestEventManager ) );
		EngineHost.RegisterScene( 12, GameLoader.RESULT, "result_manager", typeof( ResultManager ) );
		EngineHost.RegisterScene( 13, GameLoader.ROULETTE, "roulette_manager", typeof( RouletteManager ) );
		EngineHost.RegisterScene( 14, GameLoader.JACKPOT, "jackpot_manager", typeof( JackPotManager ) );
		EngineHost.RegisterScene( 15, GameLoader.DEBUG_MENU, "debug_scene_manager", typeof( DebugSceneManager ) );
		EngineHost.RegisterScene( 16, GameLoader.LOGIN, "login_manager", typeof( LoginManager ) );
	}

	// The inspector values: server choice 0 (local) and the local server's URL.
	public static void SetInspectorValues( string serverUrl )
	{
		DataManager data = DataManager.Instance();
		if( data != null ) data.serverAccessTypeAndroid = 0;
		AppNetworkManager network = AppNetworkManager.Instance();
		if( network != null && string.IsNullOrEmpty( network.localServerURL ) ) network.localServerURL = serverUrl;
	}

	public static int Main( string[] args )
	{
		int frames = args.Length > 0 ? int.Parse( args[0] ) : int.MaxValue;
		string serverUrl = Environment.GetEnvironmentVariable( "GAME_SERVER_URL" ) ?? DEFAULT_SERVER_URL;
		RegisterBuildSettings();
		EngineHost.LoadScene( 0 );
		for( int i = 0; i < frames && !EngineHost.quitRequested; i++ ) {
			SetInspectorValues( serverUrl );
			EngineHost.Step();
			Thread.Sleep( (int)( EngineHost.frameStep * 1000 ) );
		}
		Console.WriteLine( "host: stopped after frame " + Time.frameCount + " in scene \"" + Application.loadedLevelName + "\"" );
		return 0;
	}
}
