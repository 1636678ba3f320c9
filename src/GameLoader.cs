/*
 * Loads scenes and instantiates assets, and unloads unused assets lazily through a single manager
 * object. The static Load and LoadAsync fire the before and after events around the scene load and
 * record the previous and next scene names in DataManager, which _QuitSave later reads. Object
 * helpers load from asset bundles and parent instances while keeping the prefab's offsets.
 * AssetUnload only sets a flag, and Update turns that flag into at most one unload operation at a
 * time.
 */
using UnityEngine;
using System.Collections;

public class GameLoader : MonoBehaviour
{
	private const string OBJECT_NAME = "game_loader";
	
	public const string START_UP			= "startup";
	public const string DEBUG_MENU			= "debugscene";
	public const string TITLE				= "title";
	public const string PUSHER				= "coinsaga";
	public const string RESULT				= "game_result";
	public const string ROULETTE			= "roulette";
	public const string MENU				= "menu";
	public const string JACKPOT				= "jackpot";
	public const string PARTNER				= "partner_select";
	public const string OPENING				= "opening";
	public const string SERVICE				= "service_terms";
	public const string LOGIN_BONUS			= "bonus";
	public const string QUEST_EVENT			= "quest_event";
	public const string INVITE				= "invite";
	public const string LOGIN				= "login";
	public const string CREATE_ID			= "createID";
	
	private const float UNLOAD_INTERVAL = 0.5f;

	private static GameLoader m_Instance;

	public static event System.Action m_OnLoadSceneBefore;
	public static event System.Action m_OnLoadSceneAfter;
	public static event System.Action m_OnLoadAsyncSceneStartBefore;
	public static event System.Action<AsyncOperation> m_OnLoadAsyncSceneStartAfter;
	
	private bool m_IsUnload;
	private AsyncOperation m_UnloadOperation;

	public static GameLoader Instance()
	{
		if( m_Instance == null ){
			GameObject obj = GameObject.Find( OBJECT_NAME );
			if( obj != null ){
				m_Instance = obj.GetComponent<GameLoader>();
			}
		}
		
		return m_Instance;
	}
	
	private void Awake()
	{
		m_IsUnload = false;
		m_UnloadOperation = null;

		// Low priority keeps background loading from stalling frames.
		Application.backgroundLoadingPriority = ThreadPriority.Low;
	}

	private void Start()
	{
		Instance();
	}
	
	/// <summary>
	/// Starts an unload only when none is running. Requests made while one is running coalesce into
	/// a single follow-up unload, which starts on the frame after the running one is cleared.
	/// </summary>
	private void Update()
	{
		if( m_UnloadOperation == null ){
			if( m_IsUnload == true ){
				m_UnloadOperation = Resources.UnloadUnusedAssets();
				m_IsUnload = false;
			}
		}else if( m_UnloadOperation.isDone ){
			m_UnloadOperation = null;
		}
	}

	/// <summary>
	/// Scene names are recorded before the load starts, so lastSceneName already points to the
	/// target while it loads.
	/// </summary>
	public static AsyncOperation LoadAsync( string sceneName )
	{
		m_OnLoadAsyncSceneStartBefore();
		
		DataManager.Instance().prevSceneName = Application.loadedLevelName;
		DataManager.Instance().lastSceneName = sceneName;
		
		AsyncOperation result = Application.LoadLevelAsync( sceneName );
		
		m_OnLoadAsyncSceneStartAfter( result );
		
		return result;
	}

	public static void Load( string sceneName )
	{
		m_OnLoadSceneBefore();

		DataManager.Instance().prevSceneName = Application.loadedLevelName;
		DataManager.Instance().lastSceneName = sceneName;

		Application.LoadLevel( sceneName );
		
		m_OnLoadSceneAfter();
	}
	
	public GameObject AssetLoadObject( string path, Transform parent = null, string name = null )
	{
		GameObject resource = LoadAssetBundle.Load( path ) as GameObject;
		if( resource == null ){
			return null;
		}
		
		return LoadObject( resource, parent, name );
	}

	public void AssetLoadAsyncObjectOnce( string path, Transform parent = null, string name = null )
	{
		LoadAssetBundle.Instance.StartCoroutine( _AssetLoadAsyncObjectOnce( path, parent, name ));
	}

	/// <summary>
	/// Runs on LoadAssetBundle's instance, so it lives as long as that object does. It polls once
	/// per frame until the request completes and gives no result back to the caller.
	/// </summary>
	private IEnumerator _AssetLoadAsyncObjectOnce( string path, Transform parent = null, string name = null )
	{
		LoadRequest req = LoadAssetBundle.LoadAsync( path );
		if( req == null ){
			yield break;
		}

		while ( req.isDone == false ){
			yield return 0;
		}

		GameObject resource = req.gameObject;
		if( resource != null ){
			LoadObject( resource, parent, name );
		}
	}

	/// <summary>
	/// The instance's transform values are captured before parenting and then reapplied as local
	/// values, so the prefab's own offsets become relative to the parent rather than world space.
	/// Names default to the resource's name, which avoids Unity's "(Clone)" suffix.
	/// </summary>
	public GameObject LoadObject( GameObject resource, Transform parent = null, string name = null )
	{
		GameObject obj = Instantiate( resource ) as GameObject;

		Vector3 position = obj.transform.position;
		Quaternion rotation = obj.transform.rotation;
		Vector3 localScale = obj.transform.localScale;
		
		if( parent != null ){
			obj.transform.parent = parent;
			obj.transform.localPosition = position;
			obj.transform.localRotation = rotation;
			obj.transform.localScale = localScale;
		}
		
		if( name != null ){
			obj.name = name;
		}else{
			obj.name = resource.name;
		}
		
		return obj;
	}
	
	public void AssetUnload()
	{
		m_IsUnload = true;
	}
}
