using UnityEngine;

/// <summary>
/// Creates the objects that live for the whole run and that the code finds by name, each with
/// its component, kept across scene loads. Every scene manager calls Create first in its Awake:
/// the first call creates them, later calls find resident_object and do nothing.
/// The order matters because AddComponent runs Awake at once: fade_camera and fadePanel come
/// before touch_effect, which attaches to both in its Awake, and camera_mask and connect_dialog
/// before network_manager, whose Awake resets both.
/// </summary>
public class ResidentObject
{
	private const string OBJECT_NAME = "resident_object";

	public static void Create()
	{
		if( GameObject.Find( OBJECT_NAME ) != null )
		{
			return;
		}

		// The root of the resident layer: the coins table and TalkingDataManager are put under it,
		// and TitleManager scales BG Root (2D)/BGCamera. The two prefs stores save from their
		// Update, so they live here.
		GameObject resident = _CreateObject( OBJECT_NAME, null );
		resident.AddComponent<McPrefs>();
		resident.AddComponent<TextPrefs>();
		GameObject bgRoot = _CreateObject( "BG Root (2D)", resident.transform );
		_CreateObject( "BGCamera", bgRoot.transform ).AddComponent<Camera>();

		// The fade screen; the connect and maintenance dialogs and the touch effects are put
		// under fadePanel.
		GameObject fadeCamera = _CreateObject( "fade_camera", null );
		fadeCamera.AddComponent<Camera>();
		fadeCamera.AddComponent<FadeCamera>();
		GameObject fadePanel = _CreateObject( "fadePanel", fadeCamera.transform );
		fadePanel.AddComponent<UIPanel>();
		fadePanel.AddComponent<UITexture>();
		fadePanel.AddComponent<Fade>();

		// A sound moves under bgm_root or se_root when it starts.
		GameObject soundRoot = _CreateObject( "sound_root", null );
		_CreateObject( "bgm_root", soundRoot.transform );
		_CreateObject( "se_root", soundRoot.transform );

		_CreateObject( "game_loader", null ).AddComponent<GameLoader>();
		_CreateObject( "data_manager", null ).AddComponent<DataManager>();
		_CreateObject( "watchdog", null ).AddComponent<WatchDog>();
		_CreateObject( "camera_mask", null ).AddComponent<CameraMask>();
		_CreateObject( "connect_dialog", null ).AddComponent<ConnectDialog>();
		_CreateObject( "maintenance_dialog", null ).AddComponent<MaintenanceManager>();
		_CreateObject( "network_manager", null ).AddComponent<AppNetworkManager>();
		_CreateObject( "stone_receipt_manager", null ).AddComponent<StoneReceiptManager>();
		_CreateObject( "event_manager", null ).AddComponent<EventManager>();
		_CreateObject( "touch_effect", null ).AddComponent<TouchEffect>();
		// The platform SDK's callbacks and the payments are used from every scene.
		_CreateObject( "PlatformsUnity", null ).AddComponent<PlatformsUnity>();
		_CreateObject( "AndroidPayment", null ).AddComponent<AndroidPayment>();
	}

	/// <summary>
	/// A root object is kept across scene loads; a child goes with its root.
	/// </summary>
	private static GameObject _CreateObject( string name, Transform parent )
	{
		GameObject obj = new GameObject( name );
		if( parent != null )
		{
			obj.transform.parent = parent;
		}
		else
		{
			Object.DontDestroyOnLoad( obj );
		}
		return obj;
	}
}
