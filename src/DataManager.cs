/*
 * Holds the game's persistent state in one object that survives scene loads: player, quest, boss,
 * tutorial, jackpot, event, info, login-bonus, book and deck data, plus scene-tracking and date
 * values, all stored through McPrefs. Awake builds the sub-objects, Reset puts defaults in place,
 * and Init then overwrites them from saved prefs, so that order matters. The pusher's loose
 * objects pass from live children of the "coins" object to a DropObjectData list (SaveCoins) to
 * indexed pref keys (_SaveCoins), and back through _LoadCoins and SetupCoins. Every save goes
 * through _QuitSave, which runs on quit, on pause and from SaveDataToTitle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DataManager : MonoBehaviour
{
	private const string OBJECT_NAME = "data_manager";
	/// <summary>
	/// Upper bound on the indexed pusher-object slots that _LoadCoins reads back, and the child
	/// count that SaveCoins asserts against.
	/// </summary>
	public const int DROP_OBJECT_MAX = 250;

	public const string DEFAULT_PAYMENT_STOP_DATE = "2015-03-01 00:00:00";
	public const string DEFAULT_CLOSE_DATE = "2015-04-01 00:00:00";

	private static DataManager m_Instance;

	public int serverAccessType;
	//for android
	public int serverAccessTypeAndroid;
	
	private GameObject m_Coins;
	private MenuManager.EMenuState m_NextState;
	private int m_PageStateIndex;
	
	/// <summary>
	/// Flags kept as 0/1 ints so they can be written straight to McPrefs; the bool properties below
	/// turn them into true/false.
	/// </summary>
	private int m_FinishFirst;
	private int m_FinishTutorial;
	private int m_FinishFirstCoins;
	private string m_LastSceneName;
	private string m_QuitSceneName;
	private string m_PrevSceneName;
	private int m_QuestQuit;
	
	private PlayerData m_PlayerData;
	private BossDataManager m_BossDataManager;
	private QuestManager m_QuestManager;
	private TutorialManager m_TutorialManager;
	/// <summary>
	/// Snapshot of the pusher objects, filled by SaveCoins or _LoadCoins and read by SetupCoins and
	/// _SaveCoins.
	/// </summary>
	private List<DropObjectData> m_aDropObjectData;
	
	private string m_AppVersion;
	private string m_MaintenanceStartDate;
	private int m_MaintenanceRestTime;
	private bool m_NotResetPusherObject;
	
	private JackpotData m_JackpotData;
	private EventData m_EventData;
	private InfoDataManager m_InfoDataManager;
	private LoginBonusData m_LoginBonusData;
	private BookData m_BookData;
	private DeckDataManager m_DeckDataManager;
	private Crypt m_Crypt;
	private DateTime m_PaymentStopDate;
	private DateTime m_CloseDate;


	public bool isFinishTutorial
	{
		get 
		{
			if( m_FinishTutorial == 1 ){
				return true;
			}
			
			return false;
		}
		// Setting true also reports the tutorial mission as complete, and does so on every true
		// assignment, not only the first.
		set
		{
			if( value == true ){
				m_FinishTutorial = 1;

				TalkingDataManager.Get.OnCompleteTDGAMission(ETDMission.TUTORIAL.ToString());
			}else{
				m_FinishTutorial = 0;
			}
		}
	}
	
	public string lastSceneName
	{
		get
		{
			return m_LastSceneName;
		}
		set
		{
			m_LastSceneName = value;
		}
	}

	public string quitSceneName
	{
		get
		{
			return m_QuitSceneName;
		}
		set
		{
			m_QuitSceneName = value;
		}
	}
	
	public string prevSceneName
	{
		get
		{
			return m_PrevSceneName;
		}
		set
		{
			m_PrevSceneName = value;
		}
	}

	public bool isQuestQuit
	{
		get
		{
			if( m_QuestQuit == 1 ){
				return true;
			}
			
			return false;
		}
		set
		{
			if( value == true ){
				m_QuestQuit = 1;
			}else{
				m_QuestQuit = 0;
			}
		}
	}
	
	/// <summary>
	/// Raw int view of the same field as isQuestQuit, so any nonzero value reads as false there
	/// unless it is exactly 1.
	/// </summary>
	public int questQuit
	{
		get
		{	
			return m_QuestQuit;
		}
		set
		{
			m_QuestQuit = value;
		}
	}
	
	public PlayerData playerData
	{
		get
		{
			return m_PlayerData;
		}
	}

	public Crypt crypt
	{
		get
		{
			return m_Crypt;
		}
	}

	public BossDataManager bossDataManager
	{
		get
		{
			return m_BossDataManager;
		}
	}
	
	public QuestManager questManager
	{
		get
		{
			return m_QuestManager;
		}
	}

	public TutorialManager tutorialManager
	{
		get
		{
			return m_TutorialManager;
		}
	}

	public GameObject coins
	{
		get
		{
			return m_Coins;
		}
	}
	
	public string appVersion
	{
		get
		{
			return m_AppVersion;
		}
		set
		{
			m_AppVersion = value;
		}
	}
	
	public string maintenanceStartDate
	{
		get
		{
			return m_MaintenanceStartDate;
		}
		set
		{
			m_MaintenanceStartDate = value;
		}
	}
	
	public int maintenanceRestTime
	{
		get
		{
			return m_MaintenanceRestTime;
		}
		set
		{
			m_MaintenanceRestTime = value;
		}
	}
	
	public bool notResetPusherObject
	{
		get
		{
			return m_NotResetPusherObject;
		}
	}

	public JackpotData jackpotData
	{
		get
		{
			return m_JackpotData;
		}
		set
		{
			m_JackpotData = value;
		}
	}
	
	public EventData eventData
	{
		get
		{
			return m_EventData;
		}
		set
		{
			m_EventData = value;
		}
	}

	public InfoDataManager infoDataManager
	{
		get
		{
			return m_InfoDataManager;
		}
		set
		{
			m_InfoDataManager = value;
		}
	}
	
	public LoginBonusData loginBonusData
	{
		get
		{
			return m_LoginBonusData;
		}
		set
		{
			m_LoginBonusData = value;
		}
	}
	
	public BookData bookData
	{
		get
		{
			return m_BookData;
		}
		set
		{
			m_BookData = value;
		}
	}
	
	public DeckDataManager deckDataManager
	{
		get
		{
			return m_DeckDataManager;
		}
		set
		{
			m_DeckDataManager = value;
		}
	}

	public MenuManager.EMenuState nextState
	{
		get
		{
			return m_NextState;
		}
		set
		{
			m_NextState = value;
		}
	}
	
	public int pageStateIndex
	{
		get
		{
			return m_PageStateIndex;
		}
		set
		{
			m_PageStateIndex = value;
		}
	}

	public DateTime paymentStopDate
	{
		get
		{
			return m_PaymentStopDate;
		}
		set
		{
			m_PaymentStopDate = value;
		}
	}
	
	public DateTime closeDate
	{
		get
		{
			return m_CloseDate;
		}
		set
		{
			m_CloseDate = value;
		}
	}

	/// <summary>
	/// Finds the component on the object named OBJECT_NAME on first use and caches it; returns null
	/// while no such object exists.
	/// </summary>
	public static DataManager Instance()
	{
		if( m_Instance == null ){
			GameObject obj = GameObject.Find( OBJECT_NAME );
			if( obj != null ){
				m_Instance = obj.GetComponent<DataManager>();
			}
		}
		
		return m_Instance;
	}


	/// <summary>
	/// The sub-objects must exist before Reset, because ResetSub calls Reset on them, and Reset
	/// must come before Init so that saved prefs override the defaults. Quest, boss, tutorial and
	/// book data start null and are created later by their Create methods or ReloadDatabase.
	/// </summary>
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);

		Utility.FoxPluginSendStartSession();

		m_Crypt = new Crypt();
		m_PlayerData = new PlayerData();
		m_QuestManager = null;
		m_BossDataManager = null;
		m_TutorialManager = null;
		m_aDropObjectData = new List<DropObjectData>();
		
		m_JackpotData = new JackpotData();
		m_EventData = new EventData();
		m_InfoDataManager = new InfoDataManager();
		m_LoginBonusData = new LoginBonusData();
		m_BookData = null;
		m_DeckDataManager = new DeckDataManager();
		m_NotResetPusherObject = false;
		m_PageStateIndex = 0;
		serverAccessType = serverAccessTypeAndroid;
		Reset();
		Init();
	}

	/// <summary>
	/// Loads saved values over the defaults from Reset. Player data is loaded only once a previous
	/// save has written GameStart, and coins only once FinishFirstCoins is set.
	/// </summary>
	private void Init()
	{
		m_FinishFirst      = McPrefs.GetInt( "GameStart", 0 );
		m_FinishTutorial   = McPrefs.GetInt( "FinishTutorial", 0 );
		m_FinishFirstCoins = McPrefs.GetInt( "FinishFirstCoins", 0 );
		m_QuitSceneName    = McPrefs.GetString( "LastSceneName", string.Empty );
		m_LastSceneName    = null;
		m_PrevSceneName    = null;
		m_QuestQuit        = McPrefs.GetInt( "PlayerQuestQuit", 0 );
		m_NotResetPusherObject = (McPrefs.GetInt( "PusherObjectNotReset", 0 ) == 1)?true:false;

		string payment = McPrefs.GetString( "PaymentStopDate", DEFAULT_PAYMENT_STOP_DATE );
		m_PaymentStopDate = DateTime.Parse( payment );
		
		string closedt = McPrefs.GetString( "ApplicationCloseDate", DEFAULT_CLOSE_DATE );
		m_CloseDate = DateTime.Parse( closedt );

		// The saved version replaces the built-in one only when the first two dot-separated parts
		// match, so "3.1.5" saved against built-in "3.1.0" is kept, while "3.2.0" is ignored. This
		// relies on Reset having set m_AppVersion, and both strings need at least two parts.
		if( McPrefs.GetString( "GameVersion", string.Empty ).Length > 0 ){
			string tmp_appversion = McPrefs.GetString( "GameVersion", string.Empty );
			string[] current   = m_AppVersion.Split( '.' );
			string[] prefsData = tmp_appversion.Split( '.' );
			
			if( current[0] == prefsData[0] && current[1] == prefsData[1] ){
				m_AppVersion = tmp_appversion;
			}
		}
		if( McPrefs.GetString( "MaintenanceStartDate", string.Empty ).Length > 0 ){
			m_MaintenanceStartDate = McPrefs.GetString( "MaintenanceStartDate", string.Empty );
		}
		m_MaintenanceRestTime = McPrefs.GetInt( "MaintenanceRestTime", 0 );
		if( m_FinishFirst == 1 ){
			m_PlayerData.Load();
		}
		if( m_FinishFirstCoins == 1 ){
			_LoadCoins();
		}
		m_InfoDataManager.Load();
		m_LoginBonusData.Load();
		m_JackpotData.Load();
		m_EventData.Load();
		// m_BookData is still null when Awake calls this, so book data is loaded here only when
		// ReloadDatabase has already created it.
		if( m_BookData != null ){
			m_BookData.Load();
		}
	}

	/// <summary>
	/// Runs after every Awake, so database loading can depend on other objects that are already set
	/// up. Setting m_FinishFirst marks that a session has started.
	/// </summary>
	private void Start()
	{
		Instance();
		m_PlayerData.LoadDatabase();
		m_DeckDataManager.Load();
		m_FinishFirst = 1;
	}
	
	/// <summary>
	/// Always replaces m_BookData with a new instance, which makes book data non-null from here on,
	/// so ResetSub and _QuitSave include it after this call.
	/// </summary>
	public void ReloadDatabase()
	{
		DatabaseConstParam.Load( true );
		m_PlayerData.LoadDatabase();
		m_EventData.Load();
		m_BookData = new BookData();
		m_BookData.Load();
		m_PlayerData.itemData.LoadDatabase();
	}
	
	
	private void OnApplicationQuit()
	{
		_QuitSave();
	}
	
	
	/// <summary>
	/// Pausing saves everything, because the app may be killed while in the background. Resuming
	/// lets player data handle the pause ending and starts a new plugin session.
	/// </summary>
	private void OnApplicationPause( bool pause )
	{
		if( pause == true ){
			_QuitSave();
		}else{
			_MeltPause();

			Utility.FoxPluginSendStartSession();
		}
	}
	
	
	/// <summary>
	/// Restores in-memory defaults only and touches no prefs. AllDataClear pairs it with deleting
	/// prefs.
	/// </summary>
	public void Reset()
	{
		m_Coins = null;
		
		m_NextState = MenuManager.EMenuState.eSTATE_NONE;
		m_PageStateIndex = 0;
		
		m_FinishFirst      = 0;
		m_FinishTutorial   = 0;
		m_FinishFirstCoins = 0;

		m_QuitSceneName = null;
		m_LastSceneName = null;
		m_PrevSceneName = null;
		m_QuestQuit = 0;
		m_AppVersion = "2.30.01.00";
		m_MaintenanceStartDate = string.Empty;
		m_MaintenanceRestTime = 0;
		
		m_PaymentStopDate = DateTime.Parse( DEFAULT_PAYMENT_STOP_DATE );
		m_CloseDate = DateTime.Parse( DEFAULT_CLOSE_DATE );
		ResetSub();
	}

	/// <summary>
	/// Book and tutorial managers may not exist yet, so they are reset only when present.
	/// </summary>
	private void ResetSub()
	{
		m_PlayerData.Reset();
		m_aDropObjectData.Clear();
		m_LoginBonusData.Reset();
		m_JackpotData.Reset();
		m_InfoDataManager.Reset();
		if( m_BookData != null ){
			m_BookData.Reset();
		}
		m_DeckDataManager.Reset();
		if(m_TutorialManager != null){
			m_TutorialManager.Reset();
		}
	}
	
	/// <summary>
	/// Deletes all saved prefs first and then resets memory. Init is not rerun, so the defaults
	/// stay in effect until the next launch.
	/// </summary>
	public void AllDataClear()
	{
		McPrefs.DeleteAll();
		Reset();
	}
	
	
	/// <summary>
	/// Returns the cached coins object if one already exists. Otherwise it builds a fresh layout
	/// from the prefab when no coin save exists or isInit is true, or rebuilds the saved layout
	/// from m_aDropObjectData. The "resident_object" scene object must exist, since both paths
	/// parent under it.
	/// </summary>
	public GameObject SetupCoins( bool isInit = false )
	{
		if( m_Coins != null ){
			return m_Coins;
		}
		GameObject resident = GameObject.Find( "resident_object" );

		// Marking coins as created here means the next _QuitSave writes FinishFirstCoins as 1, and
		// later launches take the restore path.
		if( m_FinishFirstCoins == 0 || isInit == true ){
			GameObject obj = LoadAssetBundle.Load( "model/prefab/coins" ) as GameObject;
			m_Coins = Instantiate( obj ) as GameObject;
			m_Coins.transform.parent = resident.transform;
			m_Coins.name = "coins";
			
			m_FinishFirstCoins = 1;
			
			return m_Coins;
		}
		
		m_Coins = new GameObject( "coins" );
		m_Coins.transform.parent = resident.transform;

		// Last blast id given out to each controller's skulls and bombs, so at most three
		// controller ids (0 to 2) can be used. -1 lets the first search accept any id of 0 or
		// more.
		int[] skullID = new int[3];
		int[] bombID  = new int[3];
		for(int k = 0; k < 3; k++){
			skullID[k] = -1;
			bombID[k] = -1;
		}
		
		// A NONE entry ends the rebuild, so entries after an unrecognised name saved by SaveCoins
		// are dropped. m_QuestManager is read for every other entry, so quest data must already
		// have been created.
		for( int i = 0; i < m_aDropObjectData.Count; i++ ){
			DropObjectData.EDropType type = m_aDropObjectData[i].type;
			if( type == DropObjectData.EDropType.eDROP_TYPE_NONE ){
				break;
			}else if( m_QuestManager.isBattle == false ){
				// Outside battle, enemy skulls and bombs are not restored: the assert flags them
				// and the loop moves to the next entry.
				if(type == DropObjectData.EDropType.eDROP_TYPE_SKULL ||
				   type == DropObjectData.EDropType.eDROP_TYPE_BOMB  ||
				   type == DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL ||
				   type == DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB) {
					DebugCommon.Assert(false,"Exist Object  "+type+":"+m_aDropObjectData[i].controllerID);
					continue;
				}
			}
			
			GameObject obj = null;
			string path = "model/prefab/drop_obj/";
			// Several drop names share three treasure-box prefabs, but the instance is still named
			// from OBJECT_NAME so that SaveCoins can map it back to its exact type.
			name = DropObjectData.OBJECT_NAME[type.GetHashCode()];
			string objName = name;
			if(name == DropObjectData.OBJECT_NAME[14] ||
			   name == DropObjectData.OBJECT_NAME[17] ||
			   name == DropObjectData.OBJECT_NAME[20] ||
			   name == DropObjectData.OBJECT_NAME[23] ) {
				objName = "obj_treasureBox1";
			}else if(name == DropObjectData.OBJECT_NAME[15] ||
			         name == DropObjectData.OBJECT_NAME[18] ||
			         name == DropObjectData.OBJECT_NAME[21] ||
			         name == DropObjectData.OBJECT_NAME[24] ) {
				objName = "obj_treasureBox2";
			}else if(name == DropObjectData.OBJECT_NAME[16] ||
			         name == DropObjectData.OBJECT_NAME[19] ||
			         name == DropObjectData.OBJECT_NAME[22] ) {
				objName = "obj_treasureBox3";
			}
			obj = LoadAssetBundle.Load( path + objName ) as GameObject;
			
			if( obj != null ){
				GameObject chip = Instantiate( obj ) as GameObject;
				chip.transform.position = m_aDropObjectData[i].position;
				chip.transform.rotation = m_aDropObjectData[i].rotation;
				chip.GetComponent<DropObject>().isChacherHit = m_aDropObjectData[i].isChackerHit;
				chip.GetComponent<DropObject>().controllerID = m_aDropObjectData[i].controllerID;
				chip.name = name;
				chip.transform.parent = m_Coins.transform;
				
				switch(type){
				case DropObjectData.EDropType.eDROP_TYPE_SKULL:
				case DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL:{
						SkullCoin skull = chip.GetComponent<SkullCoin>();
						skull.controllerID =  chip.GetComponent<DropObject>().controllerID;
						int min = 10000;
						// Picks the smallest of the boss's ten skull blast ids that is above the
						// last one given out for this controller. For ids {5, 3, 8, ...},
						// successive skulls get 3, then 5, then 8. When none is left, min stays at
						// 10000 and dropNo is left unchanged.
						for(int j = 0; j < 10; j++){
							int id = m_BossDataManager.bossDataList[skull.controllerID].skullBlastId[j];
							if( id < min && id > skullID[skull.controllerID]){
								min = id;
							}
						}
						if(min < 10000){
							skull.dropNo = min;
							skullID[skull.controllerID] = min;
						}
					}
					break;
				case DropObjectData.EDropType.eDROP_TYPE_BOMB:
				case DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB:{
						SkullBomb skull = chip.GetComponent<SkullBomb>();
						skull.controllerID =  chip.GetComponent<DropObject>().controllerID;
						int min = 10000;
						// Same ascending hand-out as the skull case, using the boss's bomb blast
						// ids and the separate bombID tracker.
						for(int j = 0; j < 10; j++){
							int id = m_BossDataManager.bossDataList[skull.controllerID].bombBlastId[j];
							if( id < min && id > bombID[skull.controllerID]){
								min = id;
							}
						}
						if(min < 10000){
							skull.dropNo = min;
							bombID[skull.controllerID] = min;
						}
					}
					break;
				default:
					break;
				}
			}
		}
		
		return m_Coins;
	}
	
	
	/// <summary>
	/// Rebuilds the list from the live children of the coins object. It does nothing if coins were
	/// never set up, and then the previous list is kept.
	/// </summary>
	public void SaveCoins()
	{
		if( m_Coins == null ){
			return;
		}
		
		m_aDropObjectData.Clear();

		DebugCommon.Assert(m_Coins.transform.childCount < DROP_OBJECT_MAX,"coin num:"+m_Coins.transform.childCount);
		for( int i = 0; i < m_Coins.transform.childCount; i++ ){
			Transform chip = m_Coins.transform.GetChild(i);
			
			DropObjectData.EDropType type = DropObjectData.EDropType.eDROP_TYPE_NONE;
			// Finds the type by matching the child's name against OBJECT_NAME. An unmatched name
			// stays NONE, and that entry later stops both SetupCoins and _LoadCoins.
			for( int j = 0; j < DropObjectData.EDropType.eDROP_TYPE_NUM.GetHashCode(); j++ ){
				if( chip.name == DropObjectData.OBJECT_NAME[j] ){
					type = (DropObjectData.EDropType)j;
					break;
				}
			}
			
			DropObjectData data = new DropObjectData();
			data.type = type;
			data.position = chip.position;
			data.rotation = chip.rotation;
			data.isChackerHit  = chip.GetComponent<DropObject>().isChacherHit;
			data.controllerID  = chip.GetComponent<DropObject>().controllerID;

			m_aDropObjectData.Add( data );
		}
	}
	
	public int GetDropObjectDataNum()
	{
		return m_aDropObjectData.Count;
	}
	
	public DropObjectData GetDropObjectData( int index )
	{
		return m_aDropObjectData[index];
	}
	
	/// <summary>
	/// The index advances only when an entry is kept, so neighbouring matches are not skipped after
	/// RemoveAt shifts the list. Only the small skull and bomb types are removed; RemoveEnemyDrop
	/// also removes the big ones.
	/// </summary>
	public void RemoveSkullCoin()
	{
		int i = 0;
		while(i < m_aDropObjectData.Count){
			if(m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_SKULL ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_BOMB) {
				m_aDropObjectData.RemoveAt(i);
			}else{
				i++;
			}
		}
	}
	
	/// <summary>
	/// Removes the treasure-box types listed below from the saved list with the same in-place scan.
	/// </summary>
	public void RemoveTreasureBox()
	{
		int i = 0;
		while(i < m_aDropObjectData.Count){
			if(m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_RED   ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GOLD  ||
			   
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GREEN ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_RED   ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GOLD  ||
			   
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GREEN ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_RED   ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GOLD  ||
			   
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_GREEN ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_RED) {
				m_aDropObjectData.RemoveAt(i);
			}else{
				i++;
			}
		}
	}
	
	public void RemoveEnemyDrop()
	{
		int i = 0;
		while(i < m_aDropObjectData.Count){
			if(m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_SKULL ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_BOMB ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL ||
			   m_aDropObjectData[i].type == DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB) {
				m_aDropObjectData.RemoveAt(i);
			}else{
				i++;
			}
		}
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, but clearing the reference at once makes the
	/// next SetupCoins build a new object.
	/// </summary>
	public void DestroyCoins()
	{
		Destroy( m_Coins );
		m_Coins = null;
	}
	
	/// <summary>
	/// Keeps an existing manager, so a repeated call does not discard boss state.
	/// </summary>
	public void CreateBossDataManager()
	{
		if( m_BossDataManager == null ){
			m_BossDataManager = new BossDataManager();
		}
	}
	
	public void DestroyBossDataManager()
	{
		m_BossDataManager = null;
	}
	
	/// <summary>
	/// Reuses an existing quest manager and replaces only its quest data.
	/// </summary>
	public void CreateQuestData( QuestData questData )
	{
		if( m_QuestManager == null ){
			m_QuestManager = new QuestManager();
		}
		
		m_QuestManager.questData = questData;
	}
	
	public void CreateQuestDataLoad()
	{
		if( m_QuestManager == null ){
			m_QuestManager = new QuestManager();
		}
		
		m_QuestManager.questData = new QuestData();
		m_QuestManager.Load();
	}
	
	public void DestroyQuestData()
	{
		m_QuestManager = null;
	}

	/// <summary>
	/// Replaces any existing manager without saving it; DestroyTutorialManager is the path that
	/// saves first.
	/// </summary>
	public void CreateTutorialManager()
	{
		m_TutorialManager = new TutorialManager();
	}
	
	public void DestroyTutorialManager()
	{
		if(m_TutorialManager != null){
			m_TutorialManager.Save();
			m_TutorialManager = null;
		}
	}

	/// <summary>
	/// Writes every piece of state to prefs and flushes at the end. When the last scene loaded is
	/// the title, LastSceneName and PlayerQuestQuit are not written, so their previous values
	/// remain for the next Init.
	/// </summary>
	private void _QuitSave()
	{
		bool titleFlg = false;
		if( m_LastSceneName != null && m_LastSceneName.Equals( GameLoader.TITLE ) ){
			titleFlg = true;
		}
		
		// Always written as 1, so the next launch's Init loads player data.
		McPrefs.SetInt( "GameStart", 1 );
		McPrefs.SetInt( "FinishTutorial", m_FinishTutorial );
		McPrefs.SetInt( "FinishFirstCoins", m_FinishFirstCoins );
		if( titleFlg == false ){
			McPrefs.SetString( "LastSceneName", m_LastSceneName );
		}
		McPrefs.SetString( "GameVersion", m_AppVersion );
		McPrefs.SetString( "MaintenanceStartDate", m_MaintenanceStartDate );
		McPrefs.SetInt( "MaintenanceRestTime", m_MaintenanceRestTime );
		if( m_NotResetPusherObject == true ){
			McPrefs.SetInt( "PusherObjectNotReset", 1 );
		}else{
			McPrefs.SetInt( "PusherObjectNotReset", 0 );
		}
		McPrefs.SetString( "PaymentStopDate", m_PaymentStopDate.ToString( "yyyy-MM-dd HH:mm:ss" ) );
		McPrefs.SetString( "ApplicationCloseDate", m_CloseDate.ToString( "yyyy-MM-dd HH:mm:ss" ) );
		
		// SaveCoins first snapshots the live objects into the list, then _SaveCoins writes that
		// list to indexed keys.
		SaveCoins();
		_SaveCoins();
		m_PlayerData.Save();
		if( titleFlg == false ){
			if( m_QuestManager != null ){
				m_QuestManager.Save();
				// The quit flag records whether quest state was saved, based on whether a quest
				// manager was active.
				McPrefs.SetInt( "PlayerQuestQuit", 1 );
			}else{
				McPrefs.SetInt( "PlayerQuestQuit", 0 );
			}
		}
		if( m_BossDataManager != null ){
			m_BossDataManager.Save();
		}
		if(m_TutorialManager != null){
			m_TutorialManager.Save();
		}
		if( m_InfoDataManager != null ){
			m_InfoDataManager.Save();
		}
		if( m_LoginBonusData != null ){
			m_LoginBonusData.Save();
		}
		if( m_JackpotData != null ){
			m_JackpotData.Save();
		}
		if( m_BookData != null ){
			m_BookData.Save();
		}
		if( m_DeckDataManager != null ){
			m_DeckDataManager.Save();
		}
		m_EventData.Save();
		WatchDog.Instance().Save();
		McPrefs.Save();
	}
	
	private void _MeltPause()
	{
		m_PlayerData.MeltPause();
	}
	
	/// <summary>
	/// Reads slots 000, 001 and so on until a slot has no type key (the default is NONE) or
	/// DROP_OBJECT_MAX is reached. For example, key "PusherObjectType007" holds slot 7.
	/// isChackerHit is not among the stored keys, so loaded entries keep the DropObjectData
	/// default.
	/// </summary>
	private void _LoadCoins()
	{
		m_aDropObjectData.Clear();
		
		for( int i = 0; i < DROP_OBJECT_MAX; i++ ){
			DropObjectData.EDropType type = (DropObjectData.EDropType)McPrefs.GetInt( "PusherObjectType" + i.ToString("D3"), (int)DropObjectData.EDropType.eDROP_TYPE_NONE );
			if( type == DropObjectData.EDropType.eDROP_TYPE_NONE ){
				break;
			}
			Vector3 position = Vector3.zero;
			position.x = McPrefs.GetFloat( "PusherObjectPositionX" + i.ToString("D3"), 0.0f );
			position.y = McPrefs.GetFloat( "PusherObjectPositionY" + i.ToString("D3"), 0.0f );
			position.z = McPrefs.GetFloat( "PusherObjectPositionZ" + i.ToString("D3"), 0.0f );
			
			Vector3 eulerAngles = Vector3.zero;
			eulerAngles.x = McPrefs.GetFloat( "PusherObjectRotationX" + i.ToString("D3"), 0.0f );
			eulerAngles.y = McPrefs.GetFloat( "PusherObjectRotationY" + i.ToString("D3"), 0.0f );
			eulerAngles.z = McPrefs.GetFloat( "PusherObjectRotationZ" + i.ToString("D3"), 0.0f );
			Quaternion rotation = Quaternion.Euler( eulerAngles );
			
			int controllerID = McPrefs.GetInt( "PusherObjectControllerID" + i.ToString("D3"), 0 );

			DropObjectData data = new DropObjectData();
			data.type = type;
			data.position = position;
			data.rotation = rotation;
			data.controllerID = controllerID;

			m_aDropObjectData.Add( data );
		}
	}
	
	/// <summary>
	/// Writes Count slots and deletes the keys of slot Count, so the following load stops there.
	/// Saving 3 entries after an earlier save of 5 writes 000 to 002 and deletes 003; slot 004
	/// remains but is never reached.
	/// </summary>
	private void _SaveCoins()
	{
		for( int i = 0; i < m_aDropObjectData.Count + 1; i++ ){
			if( i < m_aDropObjectData.Count ){
				DropObjectData.EDropType type = m_aDropObjectData[i].type;
				Vector3 position = m_aDropObjectData[i].position;
				Vector3 eulerAngles = m_aDropObjectData[i].rotation.eulerAngles;
				int controllerID = m_aDropObjectData[i].controllerID;
				
				McPrefs.SetInt( "PusherObjectType" + i.ToString("D3"), (int)type );
				
				McPrefs.SetFloat( "PusherObjectPositionX" + i.ToString("D3"), position.x );
				McPrefs.SetFloat( "PusherObjectPositionY" + i.ToString("D3"), position.y );
				McPrefs.SetFloat( "PusherObjectPositionZ" + i.ToString("D3"), position.z );
				
				McPrefs.SetFloat( "PusherObjectRotationX" + i.ToString("D3"), eulerAngles.x );
				McPrefs.SetFloat( "PusherObjectRotationY" + i.ToString("D3"), eulerAngles.y );
				McPrefs.SetFloat( "PusherObjectRotationZ" + i.ToString("D3"), eulerAngles.z );

				McPrefs.SetInt( "PusherObjectControllerID" + i.ToString("D3"), controllerID );
			}else{
				McPrefs.DeleteKey( "PusherObjectType" + i.ToString("D3") );
				
				McPrefs.DeleteKey( "PusherObjectPositionX" + i.ToString("D3") );
				McPrefs.DeleteKey( "PusherObjectPositionY" + i.ToString("D3") );
				McPrefs.DeleteKey( "PusherObjectPositionZ" + i.ToString("D3") );
				
				McPrefs.DeleteKey( "PusherObjectRotationX" + i.ToString("D3") );
				McPrefs.DeleteKey( "PusherObjectRotationY" + i.ToString("D3") );
				McPrefs.DeleteKey( "PusherObjectRotationZ" + i.ToString("D3") );

				McPrefs.DeleteKey( "PusherObjectControllerID" + i.ToString("D3") );
			}
		}
	}
	
	/// <summary>
	/// Acts only once: it clears the coin flag so the next SetupCoins builds from the prefab, and
	/// sets a flag that _QuitSave keeps so later calls do nothing.
	/// </summary>
	public void ResetPusherObject()
	{
		if( m_NotResetPusherObject == false ){
			m_FinishFirstCoins = 0;
			m_NotResetPusherObject = true;
		}
	}
	
	public void SaveDataToTitle()
	{
		_QuitSave();
	}
	
	/// <summary>
	/// True once local time is strictly past the stored payment-stop date.
	/// </summary>
	public bool IsPaymentStopped()
	{
		Debug.Log("AAAAAAA==m_PaymentStopDate=="+m_PaymentStopDate);
		if( m_PaymentStopDate < DateTime.Now ){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// True once local time is strictly past the stored close date.
	/// </summary>
	public bool IsApplicationClosed()
	{
		if( m_CloseDate < DateTime.Now ){
			return true;
		}
		
		return false;
	}
}
