/*
 * Loads game resources either from downloaded asset bundles or from the built-in Resources folder,
 * chosen by m_UseAssetBundle, which Awake copies into a static flag. LaunchAssetBundle checks
 * connectivity and starts the _AssetBundleDownload coroutine. That coroutine reads a manifest of
 * "hash,filename" tokens and compares each hash with the one stored in McPrefs. It raises a stored
 * version number for each changed file, fetches every bundle through the platform cache, then
 * preloads listed resources and waits until each per-file progress slot reaches 1. Callers poll
 * the static Status and Progress. Load, LoadAsync and _PreLoad route each path by its prefix to
 * the database bundle, the permanent bundle or a table bundle; the database/ and _PERMANENT/
 * bundles are opened by LoadParmanentAsset, its Android coroutine or the download.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// LoadAssetBundleクラス
/// アセットバンドルのファイルがないか確認するクラス
/// </summary>
public class LoadAssetBundle : MonoBehaviour
{
	/// <summary>アセットバンドル状態</summary>
	public enum EAssetBundleStatus
	{
		eASSET_BUNDLE_STATUS_READY		= 0,	// 処理待機中
		eASSET_BUNDLE_STATUS_LOADING	= 1,	// ロード中
		eASSET_BUNDLE_STATUS_FINISHED	= 2,	// 完了
		/// <summary>
		/// NOCONNECT is set only by LaunchAssetBundle when reachability reports no network, TIMEOUT
		/// when a request shows no progress change for WAIT_TIME seconds, and ERROR when a request
		/// reports a non-empty error.
		/// </summary>
		eASSET_BUNDLE_STATUS_NOCONNECT	= 3,	// 未接続エラー
		eASSET_BUNDLE_STATUS_TIMEOUT	= 4,	// 時間切れ
		eASSET_BUNDLE_STATUS_APPUPDATE	= 5,	// アプリバージョンが低い アップデート要求
		eASSET_BUNDLE_STATUS_ERROR		= 6,	// エラー

		/// <summary>
		/// Equals the count of the values above it, seven.
		/// </summary>
		eASSET_BUNDLE_STATUS_NUM
	};

	/// <summary>待ち時間（秒）</summary>
	private const float WAIT_TIME						= 20f;
	/// <summary>キャッシュの保存件数上限（ストリングでアクセスするリソースのみカウントする</summary>
	private const int ASSET_BUNDLE_CACHE_MAX			= 500;
	/// <summary>各バンドルのとりあえずファイルを落とした時を100%にした時の割合</summary>
	private const float PROGRESS_RATE					= 0.8f;
	/// <summary>アセットバンドルファイルの置かれるディレクトリ名</summary>
	private const string ASSET_BUNDLE_DIR_NAME			= "asset_bundle_dir/android/current/";
	/// <summary>アセットファイル一括取得用のファイル名</summary>
	private const string ASSETFILES_ASSET_NAME			= "files.unity3d";
	/// <summary>アセットバンドルロード時のパス：永続ファイルのパス</summary>
	private const string PARMANENT_ASSET_NAME			= "Parmanent.unity3d";
	/// <summary>アセットバンドルロード時のパス：マスタのパス</summary>
	private const string DATABASE_ASSET_NAME			= "Database.unity3d";
	/// <summary>アセットバンドルバージョンチェック中のテキストID アプリバージョンが低い場合</summary>
	private const int TEXT_ID_VERSION_TITLE				= 440003;
	/// <summary>アセットバンドルバージョンチェック中のテキストID アプリバージョンが低い場合</summary>
	private const int TEXT_ID_VERSION_INFO				= 440012;
	/// <summary>アセットバンドルバージョンチェック中のテキストID アプリバージョンが低い場合</summary>
	private const int TEXT_ID_VERSION_BUTTON			= 440005;
	/// <summary>キャッシュに使用するディスク容量の上限</summary>
	private const int CACHE_MAX_DISKSPACE				= 943718400;

	/// <summary>
	/// アセットバンドルファイル名テーブル。files.unity3dに登録されている項目と合わせる
	/// </summary>
	private static readonly string[] ASSET_FILE_NAME_TABLE = new string[] {
		"sound.unity3d",			// SE・BGM関係
		"effect.unity3d",			// スキルのエフェクトデータ格納
		"event.unity3d",			// スキル登場時のイベント
		"model.unity3d",			// モデル・テーブル関係
		"script.unity3d",			// Script格納
		"UI.unity3d",				// UI格納
		DATABASE_ASSET_NAME,
		"card.unity3d"				// とりあえず昔なんかマテリアルから送られてきたので追加
	};
	/// <summary>アセットバンドルディレクトリ名テーブル PERMANENTから始まるディレクトリは独自管理</summary>
	private static readonly string[] ASSET_DIR_TABLE = new string[] {
		"sound/",					// SE・BGM関係
		"effect/",					// スキルのエフェクトデータ格納
		"event/",					// スキル登場時のイベント
		"model/",					// モデル・テーブル関係
		"script/",					// Script格納
		"UI/"						// UI格納
	};

	/// <summary>
	/// アセットバンドルから事前に読み込んでおくリソースのパス一覧
	/// アセットバンドルファイル名テーブルと添え字番号をあわせること!!
	/// </summary>
	private static readonly string[][] PRE_LOAD_TABLE_NAME_TABLE = new string[][]{
		new string[]{
		"sound/prefab/sound_bgm_quest"
		, "sound/prefab/sound_bgm_pgc"
		, "sound/prefab/sound_se_planet_fall"
		, "sound/prefab/sound_se_planet_roll"
		, "sound/prefab/sound_se_planet_fall02"
		, "sound/prefab/sound_coin_point"
		, "sound/prefab/coin_fall_effect01"
		, "sound/prefab/sound_slotroll01"
		, "sound/prefab/sound_se_skill_cutin"
		, "sound/prefab/sound_se_objectget"
		, "sound/prefab/sound_se_stun"
		, "sound/prefab/sound_se_dokuro_explosion"
		, "sound/prefab/sound_dead"
		, "sound/prefab/sound_se_slot_hit"
		, "sound/prefab/sound_se_skill_cutin03"
		, "sound/prefab/sound_skill_cure02"
		, "sound/prefab/sound_se_dokuro_in"
		, "sound/prefab/sound_se_wallhit"
		, "sound/prefab/sound_se_boss_appear_warning"
		},
		new string[]{
		  "effect/prefab/fx_skull_colorchange"
		, "effect/prefab/fx_skull_stuncolor"
		},
		new string[]{
		  "event/prefab/skill_event"
		, "event/prefab/e_gacha_get"
		, "event/prefab/e_cat_get_card_item"
		},
		new string[]{
		  "model/prefab/table"
		, "model/prefab/pot_manager"
		, "model/prefab/planet_wall"
		, "model/prefab/planet_board"
		, "model/prefab/coins"
		, "model/prefab/enemy_card/en_card_1"
		, "model/prefab/enemy_card/en_card_2l"
		, "model/prefab/enemy_card/en_card_2r"
		, "model/prefab/enemy_card/en_card_3l"
		, "model/prefab/enemy_card/en_card_3r"
		, "model/prefab/enemy_card/en_card_1_atk"
		, "model/prefab/enemy_card/en_card_2l_atk"
		, "model/prefab/enemy_card/en_card_2r_atk"
		, "model/prefab/enemy_card/en_card_3l_atk"
		, "model/prefab/enemy_card/en_card_3r_atk"
		, "model/prefab/battle_back_black"
		, "model/Materials/pc_card/card_skill_ready"
		},
		new string[]{
		},
		new string[]{
		//BattleScene
		  "UI/prefab/parts/menu/headerfooter"
		//MyPage
		, "UI/prefab/parts/menu/mypage/21_mypage"
		//QuestAreaList
		, "UI/prefab/parts/menu/quest/quest_area_list"
		//DeckTop
		, "UI/prefab/parts/menu/deck/deck_top"
		//ShopItem
		, "UI/prefab/parts/menu/shop/shop_item"
		//Gacha_21
		, "UI/prefab/parts/menu/gacha/21_gacha"
		//R_headerFooter
		, "UI/prefab/parts/result/result_headerfooter"
		//R_Normal
		, "UI/prefab/parts/result/result_result"
		//R_LevelUp
		, "UI/prefab/parts/result/result_level_up"
		//PGC_Start
		, "UI/prefab/parts/jackpot/pgc_start"
		//pgc_footer
		, "UI/prefab/parts/jackpot/pgc_footer"
		//pgc_header
		, "UI/prefab/parts/jackpot/pgc_header"
		//win_Coin_Get
		, "UI/prefab/parts/jackpot/win_coin_get"
		, "UI/prefab/parts/pusher/VFX/drop_vfx"
		, "UI/prefab/parts/pusher/VFX/drop_coin"
		, "UI/prefab/parts/pusher/VFX/atk_pc_in"
		, "UI/prefab/parts/pusher/VFX/atk_pc_out"
		, "UI/prefab/parts/pusher/VFX/skill_popup_window"
        , "UI/prefab/parts/pusher/VFX/skill_popup_window_r"
		, "UI/prefab/parts/pusher/normal/damage_num_player"
        , "UI/prefab/parts/pusher/normal/combo_num"
        , "UI/prefab/parts/pusher/normal/font_hit_combo"
        , "UI/prefab/parts/pusher/normal/font_combo"
        , "UI/prefab/parts/pusher/VFX/status_sigh_bs_1"
        , "UI/prefab/parts/pusher/VFX/status_sigh_bs_2l"
        , "UI/prefab/parts/pusher/VFX/status_sigh_bs_2r"
        , "UI/prefab/parts/pusher/VFX/status_sigh_bs_3l"
        , "UI/prefab/parts/pusher/VFX/status_sigh_bs_3r"
		, "UI/prefab/parts/pusher/VFX/damage_num_enemy_1"
		, "UI/prefab/parts/pusher/VFX/damage_num_enemy_2l"
		, "UI/prefab/parts/pusher/VFX/damage_num_enemy_2r"
		, "UI/prefab/parts/pusher/VFX/damage_num_enemy_3l"
		, "UI/prefab/parts/pusher/VFX/damage_num_enemy_3r"
		, "UI/prefab/parts/pusher/VFX/fx_shield1"
		, "UI/prefab/parts/pusher/VFX/fx_shield2"
		, "UI/prefab/parts/pusher/VFX/fx_shield3"
		, "UI/prefab/parts/pusher/VFX/fx_shield4"
		, "UI/prefab/parts/pusher/VFX/fx_shield5"
		, "UI/prefab/parts/pusher/VFX/fx_shield6"
		, "UI/prefab/parts/pusher/VFX/hit_dmg_num_1"
		, "UI/prefab/parts/pusher/VFX/hit_dmg_num_2l"
		, "UI/prefab/parts/pusher/VFX/hit_dmg_num_2r"
		, "UI/prefab/parts/pusher/VFX/hit_dmg_num_3l"
		, "UI/prefab/parts/pusher/VFX/hit_dmg_num_3r"
		, "UI/prefab/parts/pusher/VFX/atk_bs_in_1"
		, "UI/prefab/parts/pusher/VFX/atk_bs_in_2l"
		, "UI/prefab/parts/pusher/VFX/atk_bs_in_2r"
		, "UI/prefab/parts/pusher/VFX/atk_bs_in_3l"
		, "UI/prefab/parts/pusher/VFX/atk_bs_in_3r"
		, "UI/prefab/parts/pusher/VFX/fx_sword"
		, "UI/prefab/parts/pusher/VFX/drop_obj"
		, "UI/prefab/parts/pusher/VFX/bomb_count"
		, "UI/prefab/parts/pusher/VFX/skull_cursor"
		, "UI/prefab/parts/pusher/VFX/hit_vfx_pc_to_bs"
		, "UI/prefab/parts/pusher/VFX/atk_bs_in"
		, "UI/prefab/parts/pusher/VFX/atk_bs_out"
		, "UI/prefab/parts/pusher/VFX/watch_get_1coin"
		, "UI/prefab/parts/pusher/VFX/skull_count"
		, "UI/prefab/parts/pusher/normal/enemy_target_1"
		, "UI/prefab/parts/pusher/normal/enemy_target_2l"
		, "UI/prefab/parts/pusher/normal/enemy_target_2r"
		, "UI/prefab/parts/pusher/normal/enemy_target_3l"
		, "UI/prefab/parts/pusher/normal/enemy_target_3r"

		, "UI/prefab/parts/pusher/normal/pusher_bsgauge1"
		, "UI/prefab/parts/pusher/normal/pusher_bsgauge2l"
		, "UI/prefab/parts/pusher/normal/pusher_bsgauge2r"
		, "UI/prefab/parts/pusher/normal/pusher_bsgauge3l"
		, "UI/prefab/parts/pusher/normal/pusher_bsgauge3r"
		, "UI/prefab/parts/pusher/normal/atk_pc1"
		, "UI/prefab/parts/pusher/normal/atk_pc2"
		, "UI/prefab/parts/pusher/normal/atk_pc3"
		, "UI/prefab/parts/pusher/normal/atk_pc4"
		, "UI/prefab/parts/pusher/normal/atk_pc5"
		, "UI/prefab/parts/pusher/normal/atk_pc6"
		, "UI/prefab/parts/pusher/popup/boss_popup_window"

		, "UI/atlas/common/font_bomb_num"
		, "UI/atlas/common/font_bomb_stun_num"
		, "UI/atlas/common/font_skull_num"
		, "UI/atlas/common/font_stun"
		, "UI/atlas/common/hit_dmg_num1"
		, "UI/atlas/common/hit_dmg_num2"
		, "UI/atlas/common/hit_dmg_num3"
		, "UI/atlas/common/hit_dmg_num4"
		, "UI/atlas/common/hit_dmg_num5"
		}
		,new string[]{
		}
		,new string[]{
		}
	};
	/// <summary>メニュー画面シーンアセット登録</summary>
	private static readonly string[] PRE_LOAD_ASSETS_FOR_MENU = new string[] {
		};
	/// <summary>クエスト画面シーンアセット登録</summary>
	private static readonly string[] PRE_LOAD_ASSETS_FOR_QUEST = new string[] {
		};
	/// <summary>データ保存用</summary>
	public static bool hasChanged = false;

	//-------------------------------------

	/// <summary>現在のアセットバンドルを使用するかどうか</summary>
	public bool m_UseAssetBundle;
	/// <summary>現在のアセットバンドルを使用するかどうか</summary>
	private static bool m_AssetBundleEnable;
	/// <summary>現在のアセットバンドルがDLされたかどうか（Resetで最初から）</summary>
	private static bool m_AssetBundleLoaded;
	/// <summary>LoadAssetBundleのインスタンス</summary>
	private static LoadAssetBundle m_Instance;
	/// <summary>アセットバンドル配列</summary>
	private static AssetBundle[] m_AssetBundle;
	/// <summary>アセットバンドル配列 永続ファイル (最後まで保持)</summary>
	private static AssetBundle m_ParmanentAsset;
	/// <summary>アセットバンドル配列 マスタ情報 (ハッシュが終わればアンロード可なのでアセットバンドル配列と分離）</summary>
	private static AssetBundle m_DatabaseAsset;
	/// <summary>キャッシュ管理リスト</summary>
	private static Dictionary<string, Object> m_CachedResources;
	/// <summary>キャッシュ管理の優先度用パスリスト</summary>
	private static List<string> m_CachedPath;
	/// <summary>キャッシュをするかどうか</summary>
	private static bool m_UseCache;
	/// <summary>進捗経緯配列</summary>
	private static float[] m_LoadProgress = null;
	/// <summary>アセットバンドルロードの進捗状態</summary>
	private static float m_Progress = 0f;
	/// <summary>ファイルが更新されているかのフラグ配列</summary>
	private static bool[] m_UpdateFile;
	/// <summary>各ファイルのハッシュ値配列</summary>
	private static string[] m_Hash = null;
	/// <summary>
	/// Holds the manifest filename for each slot of ASSET_FILE_NAME_TABLE, parallel to m_Hash; a
	/// slot stays null when the manifest does not list that file.
	/// </summary>
	private static string[] m_Filename = null;
	/// <summary>アセットバンドルの状態</summary>
	public static EAssetBundleStatus m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_READY;
	/// <summary>アップデート要求ダイアログ表示用</summary>
	private AppNetworkEtcetera m_Etcetera;
	/// <summary>アセットバンドルステータスを返す</summary>
	public static EAssetBundleStatus Status { get { return m_Status; } }
	/// <summary>アセットバンドルの進捗を返す</summary>
	public static float Progress { get { return m_Progress; } }

	/// <summary>LoadAssetBundleのインスタンスを返す</summary>
	public static LoadAssetBundle Instance { get { return m_Instance; } }

    /// <summary>DL画面に表示するアセット名</summary>
    public static string DebugDispFileName { get; set; }
	
	//-------------------------------------

	public static void ClearStatus(){
		// Resets only the status, leaving progress values, loaded bundles and the cache as they
		// are.
		m_Status	= EAssetBundleStatus.eASSET_BUNDLE_STATUS_READY;
	}


	private void Awake() {
		// Every Awake replaces m_Instance and reallocates the static arrays and cache, so
		// references held in the previous arrays are dropped.
		m_Instance = this;
		
		// Keeps this object, its running coroutines and the bundle references alive across scene
		// loads.
		DontDestroyOnLoad(gameObject);

		m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_READY;

		// 値の初期設定
		m_AssetBundleEnable = m_UseAssetBundle;
		// False here so the first download run does not try to unload bundles it never loaded.
		m_AssetBundleLoaded = false;
		m_ParmanentAsset = null;
		m_DatabaseAsset = null;
		// Both arrays have one slot per ASSET_FILE_NAME_TABLE entry (eight). The same index is
		// used in PRE_LOAD_TABLE_NAME_TABLE and, for the first six, in ASSET_DIR_TABLE. The
		// database slot stays null here because that bundle is kept in m_DatabaseAsset.
		m_AssetBundle = new AssetBundle[ASSET_FILE_NAME_TABLE.Length];
		m_LoadProgress = new float[ASSET_FILE_NAME_TABLE.Length];
		// Must follow the allocation of m_LoadProgress, which this loop writes into.
		_SetAllProgress(0f);
		m_Progress = 0f;
		m_CachedResources = new Dictionary<string, Object>();
		m_CachedPath = new List<string>();
		m_UseCache = true;

		Debug.Log( "AssetBundleLoader Wake Up.");

		DebugDispFileName	= string.Empty;
		// This literal equals CACHE_MAX_DISKSPACE and caps the platform cache that
		// LoadFromCacheOrDownload fills.
		Caching.maximumAvailableDiskSpace		= 943718400L;//900*1024*1024 
	}

	
	//アセットバンドルの更新が必要かどうか調べる
	public void  LaunchAssetBundle() {

		//ネットワークの状態を直接確認
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.LogError("Network not connect!!! MainAsset DownLoad Faild.");
			// Returns without starting anything, so the caller learns of the failure only by
			// polling Status.
			m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_NOCONNECT;
			return;
		}

		m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_READY;

		// Status is READY at this point, whether or not an earlier run ended in an error.
		_StartAssetBundle();
	}

	/// <summary>
	/// With bundles enabled the download runs as a coroutine over many frames. Otherwise the
	/// database is reloaded and the status becomes FINISHED before this method returns.
	/// </summary>
	private void _StartAssetBundle() {
		if(m_AssetBundleEnable) {
			// Started by name so that QuitAssetBundleDownload can stop it with StopCoroutine by
			// the same name, which Unity allows only for coroutines started from a string.
			StartCoroutine("_AssetBundleDownload");
			// Opens the analytics mission that _FinishAssetBundle completes or
			// QuitAssetBundleDownload fails.
			TalkingDataManager.Get.OnBeginTDGAMission( ETDMission.ASSETBUNDLE.ToString());
		} else {
			DataManager.Instance().ReloadDatabase();
			_FinishAssetBundle();
		}
	}

	/// <summary>
	/// アセットバンドル読み込みが終わった時の終了処理
	/// </summary>
	private void _FinishAssetBundle() {
		TalkingDataManager.Get.OnCompleteTDGAMission(ETDMission.ASSETBUNDLE.ToString());
		// Sets every slot and the overall value to 1, so a progress display reads full even on the
		// path that skips downloading.
		_SetAllProgress(1f);
		m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_FINISHED;
		// Restores the sleep setting that _AssetBundleDownload changed to NeverSleep.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		DebugDispFileName	= string.Empty;
	}

	/// <summary>
	/// 進捗状況を全てリセット致します
	/// </summary>
	private void _ClearAllProgress() {
		// Same effect as _SetAllProgress(0f); used when a previous run is being thrown away.
		for(int i = 0; i < m_LoadProgress.Length; i ++) {
			m_LoadProgress[i] = 0f;
		}
		m_Progress = 0f;
	}
	
	/// <summary>
	/// 進捗状況を全て変更致します
	/// </summary>
	/// <param name='progress'>
	/// 進捗率
	/// </param>
	private void _SetAllProgress(float progress) {
		for(int i = 0; i < m_LoadProgress.Length; i ++) {
			m_LoadProgress[i] = progress;
		}
		m_Progress = progress;
	}
	
	/// <summary>
	/// 現在の進捗状況を元に全体の進捗状態を算出致します	
	/// </summary>
	private void _CalcProgress() {
		// Overall progress is the plain mean of the per-file slots. For example, with sound done
		// (1), effect half downloaded (0.5 × 0.8 = 0.4) and the other six at 0, the result is (1 +
		// 0.4) / 8 = 0.175.
		m_Progress = 0f;
		for(int i = 0; i < m_LoadProgress.Length; i ++) {
			m_Progress += m_LoadProgress[i];
		}
		// The divisor is the slot count fixed in Awake, eight, so it is never zero.
		m_Progress /= m_LoadProgress.Length;
	}

	/// <summary>
	/// Shows a one-button alert whose title, message and button text come from three text IDs; the
	/// message is prefixed with "ASSET:".
	/// </summary>
	private void _UpdateApp() {
		string[] button  = new string[1];
		string title	 = TextData.GetTextByID(TEXT_ID_VERSION_TITLE);
		string message	 = "ASSET:" + TextData.GetTextByID(TEXT_ID_VERSION_INFO);
		button[0]		 = TextData.GetTextByID(TEXT_ID_VERSION_BUTTON);
		m_Etcetera = AppNetworkManager.Instance().etcetera;
		m_Etcetera.ShowAlertWithTitleMessageAndButtons(title,message,button);

		// The handler removes itself on its first call, so each dialog opens the store page at
		// most once.
		EtceteraAndroidManager.alertButtonClickedEvent += _CloseVersionUpdateWindow;
	}

	private void _CloseVersionUpdateWindow(string clickText) {
		// The clicked button text is not used; any click leads to the same page.
		EtceteraAndroidManager.alertButtonClickedEvent -= _CloseVersionUpdateWindow;

		// アプリのストアページを開く GoogleストアなどURL変えればアプリの違いはない
		Application.OpenURL("http://update.example/coinsaga/update/?pf=DOWNJOY");
	}

	// アセットダウンロード処理中断
	public void QuitAssetBundleDownload(){
		// The name must match the string used in _StartAssetBundle for the stop to take effect.
		StopCoroutine("_AssetBundleDownload");
		TalkingDataManager.Get.OnFailTDGAMission( ETDMission.ASSETBUNDLE.ToString(), ETDMissionFailReason.Quit.ToString());
		// Releases the table bundles and the resource cache, but not the database or permanent
		// bundles.
		UnloadAssets();
	}


    /// <summary>
    /// コルーチン_アセットバンドルダウンロード
    /// </summary>
    /// <returns></returns>
    private IEnumerator _AssetBundleDownload() {
		// Keeps the screen awake while downloading; the timeout, error and finish paths set it
		// back to SystemSetting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// A repeated run first unloads the bundles from the earlier run, so stale objects are not
		// left in the cache or slots.
		if (m_AssetBundleLoaded) {
			UnloadAssets();
			_ClearAllProgress();
			m_AssetBundleLoaded = false;
		} else {
			_SetAllProgress(0f);
		}
		//WWWのuriプロパティに指定する文字列にはAsciiエンコードが必要
		string ASSET_BUNDLE_URL = AppNetworkManager.Instance().GetCdnUrl("CDN_USER","CDN_PASSWORD") + AppNetworkManager.Instance().assetBundleDirectory;
		// The base URL for every request below is assetBundleURI followed by assetBundleDirectory.
		ASSET_BUNDLE_URL = AppNetworkManager.Instance().assetBundleURI + AppNetworkManager.Instance().assetBundleDirectory;

		// The stall timer resets whenever progress changes, so a timeout means WAIT_TIME seconds
		// with no change in progress, not a limit on total download time.
		float waitTime = WAIT_TIME;
		float beforeProgress	= 0f;
		bool timeOut			= false;

		string assetBundleUrl = ASSET_BUNDLE_URL + ASSETFILES_ASSET_NAME + "?time=";
		// Appending the current time in sortable "s" format gives each request a distinct URL down
		// to the second.
		WWW www = new WWW(assetBundleUrl + System.DateTime.Now.ToString("s"));
		m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_LOADING;
		// Runs once per frame. If progress sticks at 0.3, deltaTime is subtracted each frame until
		// 20 seconds have passed, and then timeOut ends the loop.
		while(!www.isDone && !timeOut) {
			if(beforeProgress != www.progress) {
				beforeProgress = www.progress;
				waitTime = WAIT_TIME;
			} else {
				waitTime -= Time.deltaTime;
				timeOut = waitTime < 0f;
			}
			// Yielding any value, false included, suspends the coroutine until the next frame.
			yield return false;
		}
		// 待ち時間によるキャンセル
		if(timeOut) {
			Debug.LogError("TimeOut!!! " + ASSETFILES_ASSET_NAME + " DownLoad Faild.");
			www = null;
			m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_TIMEOUT;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			yield break;
		}
		// サーバーが見つからない・アクセス権がないなどのエラーによるキャンセル
		if(!string.IsNullOrEmpty(www.error)) {
			Debug.LogError("WWW error!!! AssetBundle DownLoad Faild." + assetBundleUrl);
			Debug.LogError(www.error);
			www.Dispose();
			www = null;
			m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_ERROR;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			yield break;
		}

		// Maps each table filename to its slot, so manifest lines can arrive in any order and
		// unknown names are ignored.
		var FilenameToIndex = new Dictionary<string, int>();
		for (int i = 0; i < ASSET_FILE_NAME_TABLE.Length; i++)
		{
			FilenameToIndex[ASSET_FILE_NAME_TABLE[i]] = i;
		}

		// ファイルアップデート状況のリセット
		m_UpdateFile = new bool[ASSET_FILE_NAME_TABLE.Length];
		m_Hash = new string[ASSET_FILE_NAME_TABLE.Length];
		m_Filename = new string[ASSET_FILE_NAME_TABLE.Length];

		// 更新チェック手動
		hasChanged = false;
		// Split() with no arguments splits on whitespace. The loop skips the final token, so
		// "a,sound.unity3d\nb,UI.unity3d\n" yields three tokens, and the trailing empty one is not
		// read.
		string[] files = www.text.Split();
		for(int i=0;i< (files.Length-1);i++)
		{
			// Each token is expected to hold a comma: the hash is the text before the first comma
			// and the filename is the rest.
			int pos = files[i].IndexOf(',');
			string hash = files[i].Substring(0,pos);
			string file = files[i].Substring(pos+1);
			Debug.Log(file+" - "+hash+":"+McPrefs.GetString( "asset"+file,string.Empty));

			int idx;
			if (FilenameToIndex.TryGetValue (file, out idx)) {
				m_Hash[idx]	= hash;
				m_Filename[idx]	= file;
				m_UpdateFile[idx]	= false;

				// The stored key is "asset" plus the filename. Its default is empty, so on a first
				// run with no stored hashes every listed file counts as changed.
				if( McPrefs.GetString( "asset"+file,string.Empty) != hash ){
					m_UpdateFile[idx] = true;
					hasChanged		  = true;
				}
				continue;
			}

			// The permanent bundle is never downloaded here; a mismatch with the built-in hash is
			// only logged.
			if(file == PARMANENT_ASSET_NAME && ParmanentAssetBundle.PARMANENT_ASSETBUNDLE_HASH != hash ){
				Debug.LogWarning("different parmanent hash !!!");
				Debug.Log( "hash:"+hash);
				Debug.Log( "ParmanentAssetBundle.PARMANENT_ASSETBUNDLE_HASH:"+ParmanentAssetBundle.PARMANENT_ASSETBUNDLE_HASH);
			}
		}

		// キャッシュのリセット
		m_CachedResources.Clear();
		m_CachedPath.Clear();
		// アセットバンドルの更新がある場合、バージョンをアップデートしてDL
		for (int i = 0; i < ASSET_FILE_NAME_TABLE.Length; i++) {
			waitTime			= WAIT_TIME;
			beforeProgress		= 0f;
			timeOut				= false;
			// Each file has a stored version that starts at 0 and rises by one when its hash
			// changed. With stored 3 and a new hash the request uses 4, so the cache fetches anew;
			// with an unchanged hash it uses 3 and may reuse the cached copy.
			int version = McPrefs.GetInt("version" + ASSET_FILE_NAME_TABLE[i], 0);
			if (m_UpdateFile[i]) {
				version++;
			}

			// The previously loaded database bundle is released before its replacement is loaded,
			// so two copies are not open at once.
			if(ASSET_FILE_NAME_TABLE[i] == DATABASE_ASSET_NAME) {
				// アンロードできないのでバージョンアップした際は差し変える
				if(m_DatabaseAsset != null) {
					m_DatabaseAsset.Unload(true);
					m_DatabaseAsset = null;
				}
			}

			// ファイルがダウロードできる状況になるまで待機
			while(!Caching.ready) {
	            yield return false;
	        }
			assetBundleUrl = ASSET_BUNDLE_URL + ASSET_FILE_NAME_TABLE[i] + "?time=" + System.DateTime.Now.ToString("s");
			// Lets the download screen show which file is being fetched.
			DebugDispFileName = ASSET_FILE_NAME_TABLE[i];
            Debug.Log(assetBundleUrl + " : ver." + version + " : " + m_Hash[i] + " : fileName" + m_Filename[i] + McPrefs.GetString("asset" + m_Filename[i], string.Empty));
			Debug.Log("##############IsVersionCached Check="+Caching.IsVersionCached( assetBundleUrl ,version));
			www = WWW.LoadFromCacheOrDownload(assetBundleUrl, version);

			// Runs once per download, on the first slot only, and only when some hash changed. It
			// sends the Base64 of the UTF-8 device identifier together with slot 0's manifest
			// hash.
			if (hasChanged && i == 0) {//データが変わっているときはここ...
                string deviceId = SystemInfo.deviceUniqueIdentifier;
                byte [] b_Id = System.Text.Encoding.UTF8.GetBytes(deviceId);
                deviceId = System.Convert.ToBase64String(b_Id);
                if (deviceId.Length > 64)
                {
                    deviceId.Substring(0, 64);
                }
                AppNetworkManager.Instance().RequestDownloadReward(deviceId, m_Hash[0]);
            }

			// Uses the same stall timer as the manifest request. The slot gets the download
			// fraction scaled by PROGRESS_RATE, so 50% downloaded shows 0.4, leaving 0.2 for
			// preloading.
			while(!www.isDone && !timeOut) {
				if(beforeProgress != www.progress) {
					beforeProgress = www.progress;
					waitTime = WAIT_TIME;
				} else {
					waitTime -= Time.deltaTime;
					timeOut = waitTime < 0f;
				}
				// _CalcProgress is called every frame so the overall Progress follows each byte
				// received.
				m_LoadProgress[i] = www.progress * PROGRESS_RATE;
				_CalcProgress();
				yield return false;
			}
			// 待ち時間によるキャンセル
			if(timeOut) {
				Debug.LogError("TimeOut!!! " + ASSET_FILE_NAME_TABLE[i] + " DownLoad Faild.");
				www = null;
				m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_TIMEOUT;
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
				yield break;
			}
			// サーバーが見つからない・アクセス権がないなどのエラーによるキャンセル
			if(!string.IsNullOrEmpty(www.error)) {
				Debug.LogError("WWW error!!! AssetBundle DownLoad Faild." + assetBundleUrl);
				Debug.LogError(www.error);
				www.Dispose();
				www = null;
				// On a bundle error the platform cache and every stored version and hash are
				// wiped, so the next run treats every file as changed.
				CleanCache();//キャッシュ掃除
				m_Status = EAssetBundleStatus.eASSET_BUNDLE_STATUS_ERROR;
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
				yield break;
			}

			// The version and hash are stored only after a successful fetch. A file that failed
			// still differs on the next run and is bumped to the same version again.
			McPrefs.SetInt("version"+ASSET_FILE_NAME_TABLE[i], version);

			McPrefs.SetString("asset"+m_Filename[i],m_Hash[i]);
			// 取得完了
			if(ASSET_FILE_NAME_TABLE[i] == DATABASE_ASSET_NAME) {
				// データベースに関しては最初から保持するので独自管理
				m_DatabaseAsset = www.assetBundle;
				// The database bundle skips preloading, so its slot is marked complete at once
				// after the reload.
				DataManager.Instance().ReloadDatabase();
				m_LoadProgress[i] = 1f;
			} else {
				// 古いアセットバンドルを使い回す場合もあるのでその場合はUnload
				if(m_AssetBundle[i] != null) {
					m_AssetBundle[i].Unload(true);
					m_AssetBundle[i] = null;
				}
				m_AssetBundle[i] = www.assetBundle;

				// キャッシュ保持
				if(PRE_LOAD_TABLE_NAME_TABLE[i].Length > 0) {
					// Preloading is started and not awaited, so it overlaps later downloads. Each
					// item adds 0.2 / count: the effect list has two items, so its slot goes 0.8,
					// 0.9, 1.0.
					StartCoroutine(PreLoadCacheCommon(PRE_LOAD_TABLE_NAME_TABLE[i], i, (1f - PROGRESS_RATE) / PRE_LOAD_TABLE_NAME_TABLE[i].Length));
				} else {
					// Slots with an empty preload list, such as script, are marked complete as
					// soon as the bundle is loaded.
					m_LoadProgress[i] = 1f;
				}
			}
			_CalcProgress();
			Debug.Log(ASSET_FILE_NAME_TABLE[i] + " DownLoaded !"+m_Progress);
		}
		// Drop-object preloading is awaited here, before the loop below waits for the parallel
		// preloads.
		yield return StartCoroutine(PreLoadCache());

		// キャッシュ保持待ち
		while(true){
			bool loadingFlag = false;
			for(int i = 0; i < ASSET_FILE_NAME_TABLE.Length; i ++) {
				if(m_LoadProgress[i] < 1f) {
					loadingFlag = true;
				}
			}
			if(loadingFlag) {
				yield return false;
			} else {
				break;
			}
		}


		// Marks the bundles as loaded, so the next run unloads them before downloading again.
		m_AssetBundleLoaded = true;
		_FinishAssetBundle();
	}

	/// <summary>
	/// リソースの破棄
	/// </summary>
	/// <param name='obj'>
	/// 対象オブジェクト
	/// </param>
	private static void _DestroyObjs(Object[] obj) {
		// Destroys each element in order; the array itself must be non-null.
		for(int i = 0; i < obj.Length; i ++) {
			Object.Destroy(obj[i]);
		}
	}

	/// <summary>
	/// リソースフォルダからリソースをロード/取得します
	/// </summary>
	/// <returns>ターゲットリソースオブジェクト</returns>
	/// <param name='path'>ターゲットの指定パス</param>
	public static Object Load(string path) {
		// typeof(Object) lets any asset type match.
		return Load(path, typeof(Object));
	}

	/// <summary>
	/// アセットバンドル/リソースフォルダからリソースをロード/取得します
	/// </summary>
	/// <returns>ターゲットリソースオブジェクト</returns>
	/// <param name='path'>ターゲットの指定パス</param>
	/// <param name='type'>ターゲットの型</param>
	public static Object Load(string path, System.Type type) {
		// On a hit, the path is moved to the end of m_CachedPath, so the list runs from least to
		// most recently used and _AddCache evicts from the front.
		if(m_CachedResources.ContainsKey(path)) {
			m_CachedPath.Remove(path);
			m_CachedPath.Add(path);
			return m_CachedResources[path];
		}
		Object loadAsset = null;
		if(m_AssetBundleEnable) {
			// A "database/" prefix loads from the database bundle after the first segment is
			// stripped, so "database/foo" becomes "foo".
			if(path.IndexOf("database/") == 0) {
				loadAsset = m_DatabaseAsset.Load(path.Substring(path.IndexOf('/') +1), type);
			} else if(path.IndexOf("_PERMANENT/") == 0){
				loadAsset = m_ParmanentAsset.Load(path.Substring(path.IndexOf('/')+1), type);
			} else {
				// The first directory prefix that matches picks the slot. UI card and illustration
				// paths go to the last slot, card.unity3d. Other paths lose their first segment,
				// so "UI/prefab/parts/menu/headerfooter" loads "prefab/parts/menu/headerfooter"
				// from slot 5.
				for(int i = 0; i < ASSET_DIR_TABLE.Length; i ++) {
					if(path.IndexOf(ASSET_DIR_TABLE[i]) == 0) {
						if(ASSET_DIR_TABLE[i] == "UI/") {
							if(path.IndexOf("UI/material/card/image") == 0 ||
								path.IndexOf("UI/material/card_s") == 0 ||
								path.IndexOf("UI/texture/card") == 0 ||
								path.IndexOf("UI/texture/illust") == 0) {
								loadAsset = m_AssetBundle[ASSET_FILE_NAME_TABLE.Length - 1].Load(path.Substring(path.IndexOf('/') + 1), type);
							} else {
								loadAsset = m_AssetBundle[i].Load(path.Substring(path.IndexOf('/') + 1), type);
							}
						} else {
							loadAsset = m_AssetBundle[i].Load(path.Substring(path.IndexOf('/') + 1), type);
						}
						break;
					}
				}
				// The permanent bundle is checked with the full path afterwards, and a hit
				// replaces any earlier result. It must already be loaded by LoadParmanentAsset or
				// its Android coroutine.
				if(m_ParmanentAsset.Contains(path)) {
					loadAsset = m_ParmanentAsset.Load(path, type);
				}
			}
			// Only found assets are cached, so a missing path is looked up again on every call.
			if(loadAsset != null) {
				_AddCache(path, loadAsset);
			} else {
				Debug.LogError("Asset not found Error:" + path + "::" + type);
			}
		} else {
			// Resources results are not added to the cache.
			loadAsset = Resources.Load(path, type);
			if(loadAsset == null) {
				Debug.LogWarning("Resources Load Error:" + path + "::" + type);
			}
		}
		return loadAsset;
	}
	/// <summary>
	/// リソースフォルダからリソースを非同期ロードします
	/// </summary>
	/// <returns>ターゲットリソースオブジェクト</returns>
	/// <param name='path'>ターゲットの指定パス</param>
	public static LoadRequest LoadAsync(string path) {
		return LoadAsync(path, typeof(Object));
	}

	/// <summary>
	/// アセットバンドル/リソースフォルダからリソースを非同期ロードします
	/// </summary>
	/// <returns>ターゲットリソースオブジェクト</returns>
	/// <param name='path'>ターゲットの指定パス</param>
	/// <param name='type'>ターゲットの型</param>
	public static LoadRequest LoadAsync(string path, System.Type type) {
		// Routes paths the same way as Load but neither reads nor fills the cache. With bundles
		// disabled it loads synchronously and wraps the finished object; an unmatched path wraps a
		// null request.
		LoadRequest loadRequest;
		if(m_AssetBundleEnable) {
			AssetBundleRequest loadAssetBundleRequest = null;
			if(path.IndexOf("database/") == 0) {
				loadAssetBundleRequest = m_DatabaseAsset.LoadAsync(path.Substring(path.IndexOf('/') +1), type);
			} else if(path.IndexOf("_PERMANENT/") == 0){
				loadAssetBundleRequest = m_ParmanentAsset.LoadAsync(path.Substring(path.IndexOf('/')+1), type);
			} else {
				for(int i = 0; i < ASSET_DIR_TABLE.Length; i ++) {
					if(path.IndexOf(ASSET_DIR_TABLE[i]) == 0) {
						if(ASSET_DIR_TABLE[i] == "UI/") {
							if(path.IndexOf("UI/material/card/image") == 0 ||
								path.IndexOf("UI/material/card_s") == 0 ||
								path.IndexOf("UI/texture/card") == 0 ||
								path.IndexOf("UI/texture/illust") == 0) {
								loadAssetBundleRequest = m_AssetBundle[ASSET_FILE_NAME_TABLE.Length - 1].LoadAsync(path.Substring(path.IndexOf('/') + 1), type);
							} else {
								loadAssetBundleRequest = m_AssetBundle[i].LoadAsync(path.Substring(path.IndexOf('/') + 1), type);
							}
						} else {
							loadAssetBundleRequest = m_AssetBundle[i].LoadAsync(path.Substring(path.IndexOf('/') + 1), type);
						}
						break;
					}
				}
				if(m_ParmanentAsset.Contains(path)) {
					loadAssetBundleRequest = m_ParmanentAsset.LoadAsync(path, type);
				}
			}
			loadRequest = new LoadRequest(loadAssetBundleRequest);
		} else {
			Object loadAsset = Resources.Load(path, type);
			loadRequest = new LoadRequest(loadAsset);
		}



		return loadRequest;
	}

	/// <summary>
	/// リソースキャッシュ管理への登録
	/// </summary>
	/// <param name='path'>ターゲットの指定パス</param>
	/// <param name='obj'>ターゲットオブジェクト</param>
	private static void _AddCache(string path, Object obj) {
		// Awake is the only place that assigns m_UseCache, and it sets it to true.
		if(!m_UseCache) {
			return;
		}
		// Null objects and paths already cached are ignored, so an entry is never overwritten.
		if((obj == null) || (m_CachedResources.ContainsKey(path))) {
			Debug.Log("Cache Error (null or dup):" + path);
			return;
		}
		// Eviction checks the count before adding, so entries grow to 501 and each later insert
		// first drops the least recently used path.
		if(m_CachedResources.Count > ASSET_BUNDLE_CACHE_MAX) {
			m_CachedResources.Remove(m_CachedPath[0]);
			m_CachedPath.Remove(m_CachedPath[0]);
		}
		m_CachedResources.Add(path, obj);
		m_CachedPath.Add(path);
	}

	/// <summary>
	/// Cacheリストをデバッグ出力（大量に出ます！）
	/// </summary>
	public void CachedList() {
		// Logs one line per cached path with a three-digit index, oldest first.
		string strLog = string.Empty;
		for(int i = 0; i < m_CachedPath.Count; i ++) {
			strLog = "|=======| " + string.Format("{0:000}", i) + ":" + m_CachedPath[i] + "\n";
			Utility.Log(strLog);
		}
	}

	/// <summary>
	/// デコレーションのロードキャッシュを行います
	/// </summary>
	public IEnumerator PreLoadCache() {
		// Preloads each drop-object prefab under "model/prefab/drop_obj/" one after another, each
		// waiting for the previous one.
		if(m_UseCache) {
			string path = "model/prefab/drop_obj/";
			foreach (string s in DropBoxObject.DROP_OBJECT_FILE_NAME) {
				yield return StartCoroutine(_PreLoad(path + s));
			}
		}
	}

	/// <summary>
	/// ロードキャッシュを行います
	/// </summary>
	public IEnumerator PreLoadCacheCommon(string[] stringTable, int no, float ratio) {
		// The slot is set to 1 at the end even when caching is off, so the wait loop in
		// _AssetBundleDownload can always finish.
		if(m_UseCache) {
			foreach (string s in stringTable) {
				yield return StartCoroutine(_PreLoad(s));
				m_LoadProgress[no] += ratio;
				_CalcProgress();
			}
		}
		m_LoadProgress[no] = 1f;
		_CalcProgress();
	}

	/// <summary>
	/// キャッシュロード
	/// </summary>
	/// <returns>コルーチンのイタレータ</returns>
	/// <param name='path'>パス</param>
	private IEnumerator _PreLoad(string path) {
		// A path already cached ends at once, so repeated preload lists cost nothing.
		if(m_CachedResources.ContainsKey(path)) { 
			Utility.Log("PreLoad PASS:" + path);
			yield break;
		}
		AssetBundleRequest sync = null;
		if(m_AssetBundleEnable) {
			if(path.IndexOf("database/") == 0) {
				sync = m_DatabaseAsset.LoadAsync(path.Substring(path.IndexOf('/') +1), typeof(Object));
			} else if(path.IndexOf("_PERMANENT/") == 0){
				sync = m_ParmanentAsset.LoadAsync(path.Substring(path.IndexOf('/')+1), typeof(Object));
			} else {
				for(int i = 0; i < ASSET_DIR_TABLE.Length; i ++) {
					// Unlike Load, this skips slots whose bundle is still null, because preloads
					// run while later bundles are still downloading.
					if(m_AssetBundle[i] != null && path.IndexOf(ASSET_DIR_TABLE[i]) == 0) {
						if(ASSET_DIR_TABLE[i] == "UI/") {
							if(path.IndexOf("UI/material/card/image") == 0 ||
								path.IndexOf("UI/material/card_s") == 0 ||
								path.IndexOf("UI/texture/card") == 0 ||
								path.IndexOf("UI/texture/illust") == 0) {
								sync = m_AssetBundle[ASSET_FILE_NAME_TABLE.Length - 1].LoadAsync(path.Substring(path.IndexOf('/') + 1), typeof(Object));
							} else {
								sync = m_AssetBundle[i].LoadAsync(path.Substring(path.IndexOf('/') + 1), typeof(Object));
							}
						} else {
							sync = m_AssetBundle[i].LoadAsync(path.Substring(path.IndexOf('/') + 1), typeof(Object));
						}
						break;
					}
				}
				if(m_ParmanentAsset.Contains(path)) {
					sync = m_ParmanentAsset.LoadAsync(path, typeof(Object));
				}
			}
			// Waits frame by frame for the request, then hands the asset to _AddCache, which
			// rejects a null result.
			if(sync != null) {
				while(!sync.isDone) {
					yield return null;
				}
				_AddCache(path, sync.asset);
			} else {
				Debug.Log("preload failed. " + path);
			}
		}
	}
	
	/// <summary>
	/// 永続アセットバンドルの同期ロード
	/// </summary>
	public void LoadParmanentAsset() {
		// Both prefs stores are initialised before any McPrefs key is written below.
		McPrefs.InitMcPrefs();
		TextPrefs.InitMcPrefs();
		if(m_AssetBundleEnable) {
			// The MD5 of the shipped permanent file is stored as lowercase hex without dashes
			// under "asset" plus its name; bytes 0A-1B become "0a1b".
			FileStream file		= new FileStream(Application.streamingAssetsPath + "/" + PARMANENT_ASSET_NAME, FileMode.Open ,FileAccess.Read, FileShare.Read);
			MD5 md5				= new MD5CryptoServiceProvider();
			byte[] md5_data		= md5.ComputeHash(file);
			file.Close();

			McPrefs.SetString("asset"+PARMANENT_ASSET_NAME, BitConverter.ToString(md5_data).ToLower().Replace("-", string.Empty));

			// Opens both shipped bundles synchronously from the streaming assets folder.
			m_DatabaseAsset	  = AssetBundle.CreateFromFile(Application.streamingAssetsPath + "/" + DATABASE_ASSET_NAME);
			m_ParmanentAsset  = AssetBundle.CreateFromFile(Application.streamingAssetsPath + "/" + PARMANENT_ASSET_NAME);
		}
	}

	/// <summary>
	/// 永続アセットバンドルの同期ロード
	/// </summary>
	public IEnumerator LoadParmanentAssetAndroid() {
		// A coroutine form for Android, reading each file through WWW and building the bundle from
		// memory. Unlike LoadParmanentAsset, it stores no MD5 hash.
		McPrefs.InitMcPrefs();
		TextPrefs.InitMcPrefs();
		if(m_AssetBundleEnable) {
			string filePath = Path.Combine(Application.streamingAssetsPath, DATABASE_ASSET_NAME);
			// Turns "/!/" into "!/" in the combined path before it is used as the WWW address.
			filePath = filePath.Replace("/!/", "!/");	// Unityエディターなど用の変換
			Debug.Log("PATH = " + filePath);
			WWW www = new WWW(filePath);
			Utility.Log(DateTime.Now.Ticks.ToString());
			www.threadPriority	= ThreadPriority.High;
			yield return www;
			// A failed database read ends the coroutine, so the permanent bundle is not loaded
			// either.
			if(!string.IsNullOrEmpty(www.error)) {
				Debug.LogError("LoadParmanentAssetAndroid error!!! " + DATABASE_ASSET_NAME);
				Debug.LogError(www.error);
				www.Dispose();
				www = null;
				yield break;
			}
			Utility.Log(DateTime.Now.Ticks.ToString());
			// The bundle is created asynchronously from the downloaded bytes, and the yield waits
			// for it to finish.
			AssetBundleCreateRequest create = AssetBundle.CreateFromMemory(www.bytes);
			yield return create;
			Utility.Log(DateTime.Now.Ticks.ToString());
			m_DatabaseAsset = create.assetBundle;


			Debug.Log("LOAD Finished : " + filePath);

			filePath = Path.Combine(Application.streamingAssetsPath, PARMANENT_ASSET_NAME);
			filePath = filePath.Replace("/!/", "!/");	// Unityエディターなど用の変換
			Debug.Log("PATH = " + filePath);
			www = new WWW(filePath);
			Utility.Log(DateTime.Now.Ticks.ToString());
			www.threadPriority	= ThreadPriority.High;
			yield return www;
			if(!string.IsNullOrEmpty(www.error)) {
				Debug.LogError("LoadParmanentAssetAndroid error!!! " + PARMANENT_ASSET_NAME);
				Debug.LogError(www.error);
				www.Dispose();
				www = null;
				yield break;
			}
			Utility.Log(DateTime.Now.Ticks.ToString());

			 create = AssetBundle.CreateFromMemory(www.bytes);
			yield return create;
			Utility.Log(DateTime.Now.Ticks.ToString());
			m_ParmanentAsset = create.assetBundle;
			Debug.Log("LOAD Finished : " + filePath);
		}
	}


	/// <summary>
	/// アセット情報を破棄して次回の
	/// </summary>
	public void UnloadAssets() {
		// キャッシュのリセット
		m_CachedResources.Clear();
		// Unloads each table bundle with true, which also destroys objects loaded from it; the
		// database and permanent bundles stay loaded.
		m_CachedPath.Clear();
		// 全てのアセットバンドルを破棄
		for(int i = 0; i < m_AssetBundle.Length; i ++) {
			if(m_AssetBundle[i] != null) {
				m_AssetBundle[i].Unload(true);
				m_AssetBundle[i] = null;
			}
		}
	}

	/// <summary>
	/// アセットバンドルやバージョンに関するキャッシュを削除
	/// </summary>
	public void CleanCache() {
		// Besides unloading, this empties the platform cache and deletes the stored version and
		// hash of each table file and the permanent file. The next manifest check then finds empty
		// stored hashes and marks every file changed.
		UnloadAssets();
		Caching.CleanCache();
		for(int i = 0; i < ASSET_FILE_NAME_TABLE.Length; i ++) {
			McPrefs.DeleteKey("version" + ASSET_FILE_NAME_TABLE[i]);
			McPrefs.DeleteKey("asset" + ASSET_FILE_NAME_TABLE[i]);
		}
		McPrefs.DeleteKey("version" + PARMANENT_ASSET_NAME);
		McPrefs.DeleteKey("asset" + PARMANENT_ASSET_NAME);
		Debug.Log("Cache Clear !!!!!!!!!!!!");
	}

	/// <summary>
	/// 各シーン遷移時に先読みするアセットをキャッシュに登録する
	/// </summary>
	public static void PreLoadAssetsForMenu() {
		if(m_UseCache) {
			foreach (string s in PRE_LOAD_ASSETS_FOR_MENU) {
				Load(s);
			}
		}
	}

	/// <summary>
	/// 各シーン遷移時に先読みするアセットをキャッシュに登録する
	/// </summary>
	public static void PreLoadAssetsForQuest() {
		if(m_UseCache) {
			foreach (string s in PRE_LOAD_ASSETS_FOR_QUEST) {
				Load(s);
			}
		}
	}

	/// <summary>
	/// アプリ終了時にアセットバンドルの破棄を行います
	/// </summary>
	private void OnApplicationQuit() {
		// Releases the permanent and database bundles, which UnloadAssets leaves loaded, then the
		// table bundles.
		if(m_ParmanentAsset != null) {
			m_ParmanentAsset.Unload(true);
			m_ParmanentAsset = null;
		}
		if(m_DatabaseAsset != null) {
			m_DatabaseAsset.Unload(true);
			m_DatabaseAsset = null;
		}
		UnloadAssets();
	}
	
	/// <summary>
	/// AssetBundleを更新した際のバックアップ処理を行います
	/// </summary>
	private static string[] m_Backup_Hash;
	/// <summary>
	/// Filled by BackupMcPrefs; RecoverMcPrefs reads these arrays, so the backup must run first.
	/// </summary>
	private static int[] m_Backup_Version;
/// <summary>
/// Copies each table file's stored hash (default empty) and version (default 0) into the backup
/// arrays, by table index.
/// </summary>
public void BackupMcPrefs()
	{

		m_Backup_Hash = new string[ASSET_FILE_NAME_TABLE.Length];
		m_Backup_Version = new int[ASSET_FILE_NAME_TABLE.Length];
		Debug.Log("##BackupMcPrefs start");
		for(int i = 0 ;i<ASSET_FILE_NAME_TABLE.Length;i++)
		{
			Debug.Log("##BackupMcPrefs i="+i);
			Debug.Log("###McPrefs.GetString(assetm_AssetFileNameTable[i])"+McPrefs.GetString("asset"+ASSET_FILE_NAME_TABLE[i],string.Empty));
			Debug.Log("###McPrefs.GetInt(version+m_AssetFileNameTable[i])"+McPrefs.GetInt("version"+ASSET_FILE_NAME_TABLE[i],0));
			m_Backup_Hash[i] = McPrefs.GetString("asset"+ASSET_FILE_NAME_TABLE[i],string.Empty);
			m_Backup_Version[i] = McPrefs.GetInt("version" + ASSET_FILE_NAME_TABLE[i], 0);
			Debug.Log("m_Backup_Hash[i]"+m_Backup_Hash[i]);
			Debug.Log("m_Backup_Version[i]"+m_Backup_Version[i]);
		}
		Debug.Log("##BackupMcPrefs end");

	}
	
	/// <summary>
	/// バックアップを元に値を書き戻します
	/// </summary>
	public void RecoverMcPrefs()
	{
		// Writes each backed-up hash and version back under the same keys, by table index.
		Debug.Log("##RecoverMcPrefs start");
		for(int i = 0 ;i<ASSET_FILE_NAME_TABLE.Length;i++)
		{
			Debug.Log("##RecoverMcPrefs i="+i);
			McPrefs.SetString("asset"+ASSET_FILE_NAME_TABLE[i],m_Backup_Hash[i]);
			McPrefs.SetInt("version" + ASSET_FILE_NAME_TABLE[i], m_Backup_Version[i]);
			Debug.Log("m_Backup_Hash[i]"+McPrefs.GetString("asset"+ASSET_FILE_NAME_TABLE[i],string.Empty));
			Debug.Log("m_Backup_Version[i]"+McPrefs.GetInt("version" + ASSET_FILE_NAME_TABLE[i],0));
		}
		Debug.Log("##RecoverMcPrefs end");
		

	}

}
