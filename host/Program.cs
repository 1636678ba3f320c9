// The host: does Unity's part at start. It registers the build settings, sets the inspector values
// that the scenes would set, creates build index 0 and runs frames at a fixed step.
// It also plays the player's one part that the start needs: it taps the connect dialog's OK.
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
		// Starts from an empty scene table so that the indices registered below are the only build
		// settings; the indices run from 0 to 16 without gaps.
		EngineHost.ClearScenes();
		// After the index and scene name come the manager object's name and its component types,
		// then each child path followed by its own component types. Only the logo scene passes its
		// name as a literal; the others use GameLoader constants.
		EngineHost.RegisterScene( 0, "logo", "logo_loader", typeof( LogoLoader ), "Camera", typeof( Camera ), "Camera/Anchor/Panel/logo", typeof( UISprite ) );
		EngineHost.RegisterScene( 1, GameLoader.START_UP, "startup_manager", typeof( StartupManager ) );
		// The bgm_player_title entry carries its own component type, as the manager object does.
		EngineHost.RegisterScene( 2, GameLoader.TITLE, "title_manager", typeof( TitleManager ),
			"Camera/Anchor/Panel", "Title_UI Root (2D)/popup_Camera/Anchor/Panel", "bgm_player_title", typeof( BgmPlayerTitle ) );
		EngineHost.RegisterScene( 3, GameLoader.OPENING, "opening_manager", typeof( OpeningManager ), "normal_panel" );
		EngineHost.RegisterScene( 4, GameLoader.CREATE_ID, "createID_manager", typeof( CreateIDManager ), "Camera/Anchor/Panel", "popup_Camera/Anchor/Panel(POPUP)" );
		EngineHost.RegisterScene( 5, GameLoader.PARTNER, "partner_manager", typeof( PartnerManager ), "Camera2D/Anchor/normal_panel" );
		EngineHost.RegisterScene( 6, GameLoader.INVITE, "invite_manager", typeof( InviteManager ), "normal_panel", "popup_panel" );
		EngineHost.RegisterScene( 7, GameLoader.SERVICE, "service_terms_manager", typeof( ServiceTermsManager ), "normal_panel" );
		// Strings of the form "Type.member = value" sit among the paths here and in the quest
		// scene; they are not object paths.
		EngineHost.RegisterScene( 8, GameLoader.MENU, "menu_manager", typeof( MenuManager ),
			"menu_UI Root (2D)/Camera/Anchor/Panel", "menu_UI Root (2D)/Camera/Anchor/Panel(POPUP)", "menu_UI Root (2D)/Camera/Anchor/Panel(VFX)",
			"legend_panel_manager", typeof( LegendPanelManager ), "vip_manager", typeof( VIPManager ), "VIPManager.VIPRequest_userID = userID", "VIPManager.VIPRequest_userCode = password", "friendlist_obj", typeof( FriendList ),
			"menu_UI Root (2D)/Camera(POPUP)", typeof( Camera ) );
		EngineHost.RegisterScene( 9, GameLoader.LOGIN_BONUS, "bonus_manager", typeof( BonusManager ), "UI Root (2D)/Camera/Anchor/Panel(POPUP)" );
		// The quest scene's pusher wakes before its manager, which resets it when a quest tutorial starts.
		EngineHost.RegisterScene( 10, GameLoader.PUSHER, "init_loader", typeof( InitLoader ), "pusher", typeof( BoxCollider ), typeof( Rigidbody ), typeof( Pusher ),
			"pusher_manager", typeof( PusherManager ), "PusherManager.m_BombEffect = effect/prefab/bomb_effect", "PusherManager.m_BombSe = effect/prefab/bomb_se",
			"3d", "ui_pusher", "ui_pusher_popup", "ui_pusher_vfx", "ui_manager", "clip_panel", typeof( UIPanel ), typeof( MarqueeText ), "clip_panel/label", typeof( UILabel ),
			"Main Camera", typeof( Camera ), "GameObject.tag = MainCamera", "Transform.localPosition = 0 10 -14", "Camera2D", typeof( Camera ), "drop_box", typeof( DropBox ), "drop_object", typeof( DropBoxObject ),
			"player", typeof( Player ), "ui_player", typeof( UIPlayer ), "progress_coin", typeof( ProgressCoin ), "rest_coin", typeof( RestCoin ),
			"slot_manager", typeof( SlotManager ), "SlotManager.m_ReelFlash = effect/prefab/reel_flash", "SlotManager.m_ReelSpark = effect/prefab/reel_spark",
			"SlotManager.m_FeverVfxRes = effect/prefab/fever", "SlotManager.m_feverFrameVfxRes = effect/prefab/fever_frame", "wall_manager", typeof( WallManager ), "boss_manager", typeof( BossManager ),
			"active_skill_manager", typeof( ActiveSkillManager ), "boss_skill_manager", typeof( BossSkillManager ),
			"ui_pusher_menu", typeof( UIPusherMenu ), "camera_root", typeof( Animation ), typeof( PusherCameraRoot ),
			"bgm_player", typeof( BgmPlayerPusher ), "jackpot_lamp_manager", typeof( JackpotLampManager ) );
		EngineHost.RegisterScene( 11, GameLoader.QUEST_EVENT, "quest_event_manager", typeof( QuestEventManager ), "Camera/Anchor/panel_normal", "Camera/Anchor/panel_popup" );
		// The share object under the result root carries two components; ShareS and ShareT are
		// plain children with no types.
		EngineHost.RegisterScene( 12, GameLoader.RESULT, "result_manager", typeof( ResultManager ),
			"result_UI Root (2D)/Camera2D/Anchor/Panel", "result_UI Root (2D)/Camera2D/Anchor/Panel(POPUP)", "result_UI Root (2D)/Camera2D/Anchor/Panel(VFX)",
			"result_UI Root (2D)/share", typeof( UnishareDeliver ), typeof( UniShareSample ), "result_UI Root (2D)/share/ShareS", "result_UI Root (2D)/share/ShareT",
			"pgc_logger", typeof( PgcLogger ), "jackpot_logger", typeof( JpcLogger ), "sjp_logger", typeof( SjpLogger ) );
		EngineHost.RegisterScene( 13, GameLoader.ROULETTE, "roulette_manager", typeof( RouletteManager ), "UI Root (2D)/Camera2D/Anchor/Panel",
			"UI Root (2D)/popup_Camera/Anchor/popup_Panel", "3d", "Main Camera", typeof( Camera ), typeof( Animation ), "planet_cover", "ball_position" );
		EngineHost.RegisterScene( 14, GameLoader.JACKPOT, "jackpot_manager", typeof( JackPotManager ), "UI Root (2D)/Camera2D/Anchor/Panel",
			"UI Root (2D)/popup_Camera/Anchor/popup_Panel", "3d/bg", "Main Camera", typeof( Camera ), typeof( Animation ), "jackpot_door_top",
			"jackpot_roll_top", typeof( JackPotRoll ), "ball_position" );
		// The debug menu lists each template child with its label child, each with the components
		// it needs.
		EngineHost.RegisterScene( 15, GameLoader.DEBUG_MENU, "debug_scene_manager", typeof( DebugSceneManager ),
			"debugmenu", typeof( DebugMenu ), "debugmenu/debugmenu_camera/Anchor/Panel", typeof( UIPanel ),
			"debugmenu/debugmenu_camera/Anchor/Panel/debugmenu_button_base", typeof( DebugMenuButton ), "debugmenu/debugmenu_camera/Anchor/Panel/debugmenu_button_base/Label", typeof( UILabel ),
			"debugmenu/debugmenu_camera/Anchor/Panel/debugmenu_checkbox_base", typeof( UICheckbox ), typeof( DebugMenuCheckbox ), "debugmenu/debugmenu_camera/Anchor/Panel/debugmenu_checkbox_base/Label", typeof( UILabel ),
			"debugmenu/debugmenu_camera/Anchor/Panel/debugmenu_label_base", typeof( UILabel ),
			"debugmenu/debugmenu_camera/Anchor/Panel/debugmenu_input_base", typeof( UIInput ), typeof( DebugMenuInput ), "debugmenu/debugmenu_camera/Anchor/Panel/debugmenu_input_base/Label", typeof( UILabel ),
			"debugmenu/debugmenu_camera/Anchor/Panel/debugmenu_background", "debugmenu/debugmenu_camera/Anchor/Panel2D/scroll_bar", typeof( UIScrollBar ),
			"debugmenu/debugmenu_camera/Anchor/Panel2D/debugmenu_slot_log/Label", typeof( UILabel ), "debugmenu/debugmenu_camera/Anchor/Panel2D/debugmenu_boss_pattern_log/Label", typeof( UILabel ),
			"debugmenu/debugmenu_camera/Anchor/Panel2D/debugmenu_open", typeof( DebugMenuOpen ) );
		EngineHost.RegisterScene( 16, GameLoader.LOGIN, "login_manager", typeof( LoginManager ), "Camera/Anchor/Panel" );
	}

	// The inspector values that point the client at the server: server choice 0 (local), the local server's URL.
	public static void SetInspectorValues( string serverUrl )
	{
		// Called every frame because the singletons may not exist until a scene creates them. For
		// example, if DataManager.Instance() is null on frame 1, nothing is set; the first frame
		// it returns an object, it is set.
		DataManager data = DataManager.Instance();
		// Server choice 0 is the local server, whose URL is set just below.
		if( data != null ) data.serverAccessTypeAndroid = 0;
		AppNetworkManager network = AppNetworkManager.Instance();
		// The URL is written only while it is still null or empty, so a value already there is
		// kept.
		if( network != null && string.IsNullOrEmpty( network.localServerURL ) ) network.localServerURL = serverUrl;
	}

	public static int Main( string[] args )
	{
		// With no argument the loop runs until the engine requests a quit. A non-numeric argument
		// makes int.Parse throw before any scene is registered.
		int frames = args.Length > 0 ? int.Parse( args[0] ) : int.MaxValue;
		// The ?? only replaces a null, meaning the variable is not set; the default is used then.
		string serverUrl = Environment.GetEnvironmentVariable( "GAME_SERVER_URL" ) ?? DEFAULT_SERVER_URL;
		RegisterBuildSettings();
		// Build index 0 is the logo scene; later scenes are reached from there, not by this host.
		EngineHost.LoadScene( 0 );
		// Ends at the frame count or as soon as EngineHost.quitRequested is set, whichever comes
		// first.
		for( int i = 0; i < frames && !EngineHost.quitRequested; i++ ) {
			SetInspectorValues( serverUrl );
			// The player's part: a shown OK of the connect dialog is tapped.
			GameObject ok = GameObject.Find( "connect_w_a/ok_btn" );
			// The dialog object exists only while it is shown, so Find returns null on other
			// frames and nothing is tapped. While it stays shown, the OK is tapped again every
			// frame.
			if( ok != null ) ok.SendMessage( "OnClick" );
			EngineHost.Step();
			// frameStep is in seconds; with 1/30 the sleep is (int)33.33 = 33 ms. The time Step
			// itself takes is not subtracted, so real frames run slower than the step.
			Thread.Sleep( (int)( EngineHost.frameStep * 1000 ) );
		}
		// Builds a list of the popup panel's child names for the closing line. If no object is
		// found at that path, the list stays empty.
		string shown = "";
		GameObject popup = GameObject.Find( "popup_Camera/Anchor/Panel" );
		for( int i = 0; popup != null && i < popup.transform.childCount; i++ ) shown += " " + popup.transform.GetChild( i ).name;
		// Reports the last frame number, the loaded scene name and the popup children, e.g. "popup
		// panel: a b".
		Console.WriteLine( "host: stopped after frame " + Time.frameCount + " in scene \"" + Application.loadedLevelName + "\"; popup panel:" + shown );
		// The exit code is 0 whichever way the loop ended.
		return 0;
	}
}
