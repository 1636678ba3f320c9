/*
 * Runs a legend panel sheet, of quest or gacha type, as a state machine that advances once per
 * frame. OpenPanel stores the sheet ID, request type and panel type, then enters a network wait.
 * Once the reply is accepted, _GetNextState picks one of three paths: a page slide, a first-open
 * step, or the plain entrance animation. _ChangeState pairs each state's exit handler with the
 * next state's init handler, and Update calls the current state's update handler. Cleared
 * conditions queued through InitClearCondition and AddClearCondition are shown one at a time by
 * the vanish and popup states before the panel returns to its interactive loop.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegendPanelManager : MonoBehaviour
{
	/// <summary>
	/// Each value except eSTATE_NONE and eSTATE_NUM has its own Init, Exit and Update handler, and
	/// the three switch statements below dispatch to them.
	/// </summary>
	private enum EPanelState
	{
		/// <summary>
		/// -1 marks the idle state, which no switch case matches, so nothing runs each frame;
		/// IsOpenPanel reports only this value as closed, and the other values count up from 0.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_NETWORK_WAIT,			// 通信待ち(レジェンドのパネルの情報を取得する)
		eSTATE_PANEL_IN,				// パネル登場待ち
		eSTATE_PANEL_LOOP,				// パネルループ
		eSTATE_PANEL_OUT,				// パネル退場待ち
		eSTATE_CHANGE_PAGE_IN,			// パネル切り替え待ち
		eSTATE_CHANGE_PAGE_LOOP,		// パネル切り替えループ
		eSTATE_CHANGE_PAGE_OUT,			// パネル切り替え終了待ち
		eSTATE_PANEL_VANISH_IN,			// パネルの消える演出開始
		eSTATE_PANEL_VANISH_LOOP,		// パネルの消える演出ループ
		eSTATE_PANEL_VANISH_OUT,		// パネルの消える演出終了
		eSTATE_POPUP_IN,				// ポップアップ表示演出開始
		eSTATE_POPUP_LOOP,				// ポップアップ表示演出ループ
		eSTATE_POPUP_OUT,				// ポップアップ表示演出終了
		eSTATE_HELP_IN,					// ヘルプ表示演出開始
		eSTATE_HELP_LOOP,				// ヘルプ表示演出ループ
		eSTATE_HELP_OUT,				// ヘルプ表示演出終了
		eSTATE_CONDITION_SCROLL,		// 条件のスクロール中
		eSTATE_NEW_PANEL_EFFECT,		// 新規演出中
		eSTATE_PANEL_COMPLETE_EFFECT,	// パネル全クリア演出中
		eSTATE_NUM,
	}

	/// <summary>
	/// パネルの種類
	/// </summary>
	public enum EPanelType
	{
		/// <summary>
		/// The value is cast to int and sent with the sheet request; _OpenPanel defaults to 0 (this
		/// value), and with it _InitStatePanelIn neither finds nor loads a page object.
		/// </summary>
		eTYPE_NONE = 0,

		eTYPE_QUEST,	// クエストのレジェンドパネル
		eTYPE_GACHA,	// ガチャのレジェンドパネル

		eTYPE_NUM,
	}

	/// <summary>
	/// リクエストの種類
	/// </summary>
	public enum ERequestType
	{
		/// <summary>
		/// Cast to int and sent with the sheet ID in the network request.
		/// </summary>
		eTYPE_NONE = 0,

		eTYPE_CURRENT,		// 現在のパネル
		/// <summary>
		/// PREV and NEXT take the page-slide states; only CURRENT goes through the entrance
		/// animation.
		/// </summary>
		eTYPE_PREV,			// 前のパネルへいく
		eTYPE_NEXT,			// 後ろのパネルへいく

		eTYPE_NUM,
	}

	// ***** 定数 *****
	private const string MANAGER_OBJECT_NAME = "legend_panel_manager";		// マネージャーのオブジェクト名
	/// <summary>
	/// Each object name below is used in two ways: as the scene search name for an existing page,
	/// and, joined to FILE_PATH, as the asset path when the page has to be loaded.
	/// </summary>
	private const string FILE_PATH = "UI/prefab/parts/menu/";				// パネルファイルのパス
	private const string QUEST_PANEL_OBJECT_NAME = "quest/quest_legend_panel_3x3";	// 3x3パネルオブジェクト名
	private const string GACHA_PANEL_OBJECT_NAME = "quest/quest_gacha_panel_3x3";	// 3x3パネルオブジェクト名
	private const string DIALOG_OBJECT_NAME = "quest/quest_legend_panel_clear";		// パネルクリアダイアログオブジェクト名
	private const string IN_ANIM_NAME = "scale_in";							// パネルが出てくるアニメーション名
	private const string OUT_ANIM_NAME = "scale_out";						// パネルが消えるアニメーション名
	private const string TO_RIGHT_ANIM_NAME = "menu_list_to_right";			// パネルが右へ動く
	private const string TO_LEFT_ANIM_NAME = "menu_list_to_left";			// パネルが左へ動く
	private const string FROM_RIGHT_ANIM_NAME = "menu_list_from_right";		// パネルが右から来る
	private const string FROM_LEFT_ANIM_NAME = "menu_list_from_left";		// パネルが左から来る
	private const string VFX_PANEL_NAME = "Panel(VFX)";						// エフェクトパネル
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";					// ポップアップパネル
	private const string NEW_LEGEND_COMPLETE = "sound_jingle_SJPC_hit";			// パネルクリア時の効果音
	/// <summary>
	/// These feed _InitStateConditionScroll; for example, tapping cell 2 on a quest sheet gives 550
	/// + 2 * 310 = 1170, and a gacha sheet adds 180 to reach 1350.
	/// </summary>
	private const int UPPER_LIMIT_POS = 550;								// ダイアログの上限位置	
	private const int WINDOW_DISTANCE = 310;								// 窓の距離
	private const int GACHA_PANEL_ADD_DIS = 180;
	private const int GACHA_PANEL_HELP_TEXT = 110047;						// ガチャ詳細のテキストID

	// ***** 静的メンバ変数 ******
	private static LegendPanelManager m_Instance;	// マネージャー

	// ***** メンバ変数 *****
	private float m_Time;							// 時間

	/// <summary>
	/// Outside Awake this is changed only through _ChangeState, so every exit handler runs before
	/// the next init handler.
	/// </summary>
	private EPanelState m_State;					// 状態

	/// <summary>
	/// Null means no page is loaded; _InitStatePanelIn fills it and _ExitStatePanelOut clears it,
	/// and most update handlers dereference it without a check.
	/// </summary>
	private GameObject m_PageObject;				// ページオブジェクト
	private GameObject m_DialogObject;				// ダイアログオブジェクト
	/// <summary>
	/// Caches the "page_top" child in _InitStateChangePageIn, and the later change-page states
	/// reuse it for both slide animations.
	/// </summary>
	private Transform m_TopTrans;					// ページを動かすユニット

	// 情報
	private LegendPanelData m_LegendPanelData;		// パネルのデータ
	/// <summary>
	/// Set only by _OpenPanel; it picks the slide direction and decides whether _GetNextState and
	/// _UpdateStateNewPanel take the slide path.
	/// </summary>
	private ERequestType m_RequestType;				// リクエストの種類
	private EPanelType m_PanelType;					// パネルタイプ
	/// <summary>
	/// Works as a first-in-first-out queue: entry 0 is the condition currently animating, and it is
	/// removed in _InitStatePopupLoop.
	/// </summary>
	private List<PanelConditionData> m_ClearConditionData;	// 新規クリアしている条件データ
	/// <summary>
	/// Assigned from outside through gachaPanelButtonData; while it is non-null on a gacha sheet,
	/// the gauge is refilled after each network reply.
	/// </summary>
	private PanelButtonData m_GachaPanelButtonData;

	// 引数で受け取るフラグ
	private bool m_EscapeKeyValidFlag;			// エスケープキー有効化フラグ

	// 回転に使うもの
	private float m_ScrollPos;					// スクロールの位置
	/// <summary>
	/// m_TargetIndex is the tapped cell (0 to 8), m_TargetPos is the scroll offset derived from it,
	/// and m_ScrollPos eases from 0 toward that offset.
	/// </summary>
	private float m_TargetPos;					// ターゲットの位置
	private int m_TargetIndex;					// ターゲットのインデックス

	// ************************************ Public ************************************
	public LegendPanelData legendPanelData { get { return m_LegendPanelData; } }
	/// <summary>
	/// The sheet ID lives inside m_LegendPanelData.panelButtonData, so this needs the data object
	/// that Awake creates; _OpenPanel writes it before each request.
	/// </summary>
	public int sheetID { get { return m_LegendPanelData.panelButtonData.sheetID; } set { m_LegendPanelData.panelButtonData.sheetID = value; } }
	public EPanelType panelType { get { return m_PanelType; } set { m_PanelType = value; } }
	public PanelButtonData gachaPanelButtonData {
		get { return m_GachaPanelButtonData; } 
		set { m_GachaPanelButtonData = value; }
	}

	/// <summary>
	/// マネージャー
	/// </summary>
	/// <returns>マネージャー</returns>
	public static LegendPanelManager Instance()
	{
		// シーン上から探す(プレハブ方式)
		if(m_Instance == null)
		{
			// The lookup is by scene object name and is cached after the first success; the method
			// returns null while no such object or component exists.
			GameObject obj = GameObject.Find(MANAGER_OBJECT_NAME);
			if(obj != null)
			{
				m_Instance = obj.GetComponent<LegendPanelManager>();
			}
		}
		return m_Instance;
	}

	// ***** MonoBehaviour *****
	private void Awake()
	{
		// Caches this component as the singleton if the scene object with the manager name is
		// found.
		Instance();

		// 状態
		m_State = EPanelState.eSTATE_NONE;	// 状態
		m_Time = 0.0f;						// 時間

		// スクロールの位置初期化
		m_ScrollPos = 0.0f;
		m_TargetPos = 0.0f;
		m_TargetIndex = 0;

		// 情報
		m_LegendPanelData = new LegendPanelData();
		m_ClearConditionData = new List<PanelConditionData>();

		// 引数で受け取るフラグ
		m_EscapeKeyValidFlag = false;
	}

	private void Start()
	{
		
	}

	private void OnDestroy()
	{

	}

	/// <summary>
	/// Drives the state machine; while the state is eSTATE_NONE, each frame does nothing except
	/// advance m_Time.
	/// </summary>
	private void Update()
	{
		_UpdateState();
	}

	/// <summary>
	/// 状態変更
	/// </summary>
	/// <param name="state">状態</param>
	private void _ChangeState(EPanelState state)
	{
		// 現在の状態の処理
		_ExitState();

		// 状態を変更
		m_State = state;

		// 変更先での状態の初期化
		_InitState();
	}

	/// <summary>
	/// 状態初期化
	/// </summary>
	private void _InitState()
	{
		// Resetting here makes each state's time thresholds count from the moment it was entered.
		m_Time = 0.0f;

		// Handlers may call _ChangeState from inside an update handler, so a whole init chain can
		// run within one frame.
		switch(m_State)
		{
		case EPanelState.eSTATE_NETWORK_WAIT:		// 通信待ち
			_InitStateNetworkWait();
			break;
		case EPanelState.eSTATE_PANEL_IN:			// パネル登場開始
			_InitStatePanelIn();
			break;
		case EPanelState.eSTATE_PANEL_LOOP:			// パネルループ
			_InitStatePanelLoop();
			break;
		case EPanelState.eSTATE_PANEL_OUT:			// パネル登場開始
			_InitStatePanelOut();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_IN:		// パネル切り替え開始
			_InitStateChangePageIn();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_LOOP:	// パネル切り替えループ
			_InitStateChangePageLoop();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_OUT:	// パネル切り替え終了
			_InitStateChangePageOut();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_IN:	// パネルの消える演出開始
			_InitStatePanelVanishIn();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_LOOP:	// パネルの消える演出ループ
			_InitStatePanelVanishLoop();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_OUT:	// パネルの消える演出終了
			_InitStatePanelVanishOut();
			break;
		case EPanelState.eSTATE_POPUP_IN:			// ポップアップ表示演出開始
			_InitStatePopupIn();
			break;
		case EPanelState.eSTATE_POPUP_LOOP:			// ポップアップ表示演出ループ
			_InitStatePopupLoop();
			break;
		case EPanelState.eSTATE_POPUP_OUT:			// ポップアップ表示演出終了
			_InitStatePopupOut();
			break;
		case EPanelState.eSTATE_HELP_IN:			// ヘルプ表示演出開始
			_InitStateHelpIn();
			break;
		case EPanelState.eSTATE_HELP_LOOP:			// ヘルプ表示演出ループ
			_InitStateHelpLoop();
			break;
		case EPanelState.eSTATE_HELP_OUT:			// ヘルプ表示演出終了
			_InitStateHelpOut();
			break;
		case EPanelState.eSTATE_CONDITION_SCROLL:	// 条件のスクロール中
			_InitStateConditionScroll();
			break;
		case EPanelState.eSTATE_NEW_PANEL_EFFECT:	// 新規演出中
			_InitStateNewPanel();
			break;
		case EPanelState.eSTATE_PANEL_COMPLETE_EFFECT:	// パネル全クリア演出中
			_InitStatePanelComplete();
			break;
		}
	}

	/// <summary>
	/// 状態終了
	/// </summary>
	private void _ExitState()
	{
		// Runs for the old state before m_State changes; for example, leaving eSTATE_PANEL_OUT
		// destroys the page and the dialog.
		switch(m_State)
		{
		case EPanelState.eSTATE_NETWORK_WAIT:		// 通信待ち
			_ExitStateNetworkWait();
			break;
		case EPanelState.eSTATE_PANEL_IN:			// パネル登場開始
			_ExitStatePanelIn();
			break;
		case EPanelState.eSTATE_PANEL_LOOP:			// パネルループ
			_ExitStatePanelLoop();
			break;
		case EPanelState.eSTATE_PANEL_OUT:			// パネル登場開始
			_ExitStatePanelOut();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_IN:		// パネル切り替え開始
			_ExitStateChangePageIn();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_LOOP:	// パネル切り替えループ
			_ExitStateChangePageLoop();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_OUT:	// パネル切り替え終了
			_ExitStateChangePageOut();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_IN:	// パネルの消える演出開始
			_ExitStatePanelVanishIn();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_LOOP:	// パネルの消える演出ループ
			_ExitStatePanelVanishLoop();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_OUT:	// パネルの消える演出終了
			_ExitStatePanelVanishOut();
			break;
		case EPanelState.eSTATE_POPUP_IN:			// ポップアップ表示演出開始
			_ExitStatePopupIn();
			break;
		case EPanelState.eSTATE_POPUP_LOOP:			// ポップアップ表示演出ループ
			_ExitStatePopupLoop();
			break;
		case EPanelState.eSTATE_POPUP_OUT:			// ポップアップ表示演出終了
			_ExitStatePopupOut();
			break;
		case EPanelState.eSTATE_HELP_IN:			// ヘルプ表示演出開始
			_ExitStateHelpIn();
			break;
		case EPanelState.eSTATE_HELP_LOOP:			// ヘルプ表示演出ループ
			_ExitStateHelpLoop();
			break;
		case EPanelState.eSTATE_HELP_OUT:			// ヘルプ表示演出終了
			_ExitStateHelpOut();
			break;
		case EPanelState.eSTATE_CONDITION_SCROLL:	// 条件のスクロール中
			_ExitStateConditionScroll();
			break;
		case EPanelState.eSTATE_NEW_PANEL_EFFECT:	// 新規演出中
			_ExitStateNewPanel();
			break;
		case EPanelState.eSTATE_PANEL_COMPLETE_EFFECT:	// パネル全クリア演出中
			_ExitStatePanelComplete();
			break;
		}
	}

	/// <summary>
	/// 状態更新
	/// </summary>
	private void _UpdateState()
	{
		// eSTATE_NONE and eSTATE_NUM have no case, so no handler runs for them.
		switch(m_State)
		{
		case EPanelState.eSTATE_NETWORK_WAIT:		// 通信待ち
			_UpdateStateNetworkWait();
			break;
		case EPanelState.eSTATE_PANEL_IN:			// パネル登場開始
			_UpdateStatePanelIn();
			break;
		case EPanelState.eSTATE_PANEL_LOOP:			// パネルループ
			_UpdateStatePanelLoop();
			break;
		case EPanelState.eSTATE_PANEL_OUT:			// パネル登場開始
			_UpdateStatePanelOut();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_IN:		// パネル切り替え開始
			_UpdateStateChangePageIn();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_LOOP:	// パネル切り替えループ
			_UpdateStateChangePageLoop();
			break;
		case EPanelState.eSTATE_CHANGE_PAGE_OUT:	// パネル切り替え終了
			_UpdateStateChangePageOut();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_IN:	// パネルの消える演出開始
			_UpdateStatePanelVanishIn();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_LOOP:	// パネルの消える演出ループ
			_UpdateStatePanelVanishLoop();
			break;
		case EPanelState.eSTATE_PANEL_VANISH_OUT:	// パネルの消える演出終了
			_UpdateStatePanelVanishOut();
			break;
		case EPanelState.eSTATE_POPUP_IN:			// ポップアップ表示演出開始
			_UpdateStatePopupIn();
			break;
		case EPanelState.eSTATE_POPUP_LOOP:			// ポップアップ表示演出ループ
			_UpdateStatePopupLoop();
			break;
		case EPanelState.eSTATE_POPUP_OUT:			// ポップアップ表示演出終了
			_UpdateStatePopupOut();
			break;
		case EPanelState.eSTATE_HELP_IN:			// ヘルプ表示演出開始
			_UpdateStateHelpIn();
			break;
		case EPanelState.eSTATE_HELP_LOOP:			// ヘルプ表示演出ループ
			_UpdateStateHelpLoop();
			break;
		case EPanelState.eSTATE_HELP_OUT:			// ヘルプ表示演出終了
			_UpdateStateHelpOut();
			break;
		case EPanelState.eSTATE_CONDITION_SCROLL:	// 条件のスクロール
			_UpdateStateConditionScroll();
			break;
		case EPanelState.eSTATE_NEW_PANEL_EFFECT:	// 新規演出中
			_UpdateStateNewPanel();
			break;
		case EPanelState.eSTATE_PANEL_COMPLETE_EFFECT:	// パネル全クリア演出中
			_UpdatePanelComplete();
			break;
		}

		// 時間加算
		m_Time += Time.deltaTime;
	}

	// ************************************
	// 通信待ち
	// ************************************
	private void _InitStateNetworkWait()
	{
		// パネルのデータ取得リクエスト送信
		AppNetworkManager.Instance().RequestXmlLegendPanelGetSheet(sheetID, (int)m_RequestType, (int)m_PanelType);

		// カメラマスクを消す
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
	}
	private void _ExitStateNetworkWait()
	{
		
	}
	/// <summary>
	/// Polls the network manager until the last call is the sheet fetch. On OK it resets the
	/// manager and moves to the state chosen by _GetNextState. On NG it re-enters this same state,
	/// whose init resends the request with the unchanged sheet, request and panel type. With
	/// neither flag set, it keeps waiting.
	/// </summary>
	private void _UpdateStateNetworkWait()
	{
		// タイプが一致しているか？
		if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_LEGEND_PANEL_GET_SHEET))
		{
			// 次のシーケンスにいけるか？
			if(AppNetworkManager.Instance().nextSequenceOK)
			{
				// 値リセット
				AppNetworkManager.Instance().ResetValue();

				// カメラマスク
				CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

				// 次のシーンへ
				_ChangeState(_GetNextState());
			}
			// 次のシーケンスにいけない
			else if(AppNetworkManager.Instance().nextSequenceNG)
			{
				// データ初期化
				AppNetworkManager.Instance().ResetValue();

				// 再度リクエスト送信
				_ChangeState(EPanelState.eSTATE_NETWORK_WAIT);
			}
		}
	}

	// ************************************
	// パネルが入ってくる
	// ************************************
	private void _InitStatePanelIn()
	{
		// 読み込みがまだならば
		if(m_PageObject == null)
		{
			// 親オブジェクトを探す
			switch(m_PanelType)
			{
			// On a first open, the page is looked up in the scene by name first.
			case EPanelType.eTYPE_QUEST:	m_PageObject = GameObject.Find(QUEST_PANEL_OBJECT_NAME);	break;
			case EPanelType.eTYPE_GACHA:	m_PageObject = GameObject.Find(GACHA_PANEL_OBJECT_NAME);	break;
			}

			// 親オブジェクトが見つからなかった場合
			if(m_PageObject == null)
			{
				//  ページオブジェクト(パネル)を生成
				Transform parentTrans = GameObject.Find(VFX_PANEL_NAME).transform;
				// If the lookup fails, the prefab is loaded under the VFX panel object, which must
				// exist in the scene.
				switch(m_PanelType)
				{
				case EPanelType.eTYPE_QUEST:	m_PageObject = GameLoader.Instance().AssetLoadObject(FILE_PATH + QUEST_PANEL_OBJECT_NAME, parentTrans, QUEST_PANEL_OBJECT_NAME);	break;
				case EPanelType.eTYPE_GACHA:
					m_PageObject = GameLoader.Instance().AssetLoadObject(FILE_PATH + GACHA_PANEL_OBJECT_NAME, parentTrans, GACHA_PANEL_OBJECT_NAME);
					// On a first open, _GetNextState runs before the page exists, so its gauge
					// call finds m_PageObject null and does nothing; this call fills the gauge
					// once the page is loaded.
					if(m_GachaPanelButtonData!= null){
						_GachaPanelInfo();
					}
					break;
				}
			}
		}
		//  ページオブジェクト(パネル)初期化
		LegendPanelView.InitLegendPanel(m_PageObject);

		// ページオブジェクト(パネル)初期化(データを埋める)
		LegendPanelView.SetLegendPanel(m_PageObject, m_LegendPanelData);

		// 演出
		_PlayAnimation(IN_ANIM_NAME, 0.01f);
	}
	private void _ExitStatePanelIn()
	{
		
	}
	/// <summary>
	/// Waits until the entrance animation stops, then routes: queued cleared conditions lead to the
	/// vanish sequence, the debug flag forces the full-clear effect, and otherwise the panel goes
	/// to the interactive loop.
	/// </summary>
	private void _UpdateStatePanelIn()
	{

		// パネルが入ってくる演出が終わっているか？
		if(m_PageObject.animation.isPlaying == true)
		{
			return;
		}

		// 消えるパネルが存在するか
		if(m_ClearConditionData.Count > 0)
		{
			// パネルが消えていく演出
			_ChangeState(EPanelState.eSTATE_PANEL_VANISH_IN);
		}
		else
		{
			// デバッグ
			if(DebugMenu.Instance())
			{
				// The debug value is cast straight to bool, so the debug menu entry must hold a
				// bool.
				bool flag = (bool)DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_LEGEND_PANEL, 1);
				if(flag == true)
				{
					_ChangeState(EPanelState.eSTATE_PANEL_COMPLETE_EFFECT);
					return;
				}
			}

			// ループへ
			_ChangeState(EPanelState.eSTATE_PANEL_LOOP);
		}
	}

	// ************************************
	// パネルの表示
	// ************************************
	private void _InitStatePanelLoop()
	{
		// エフェクトを映るようにする
		CameraMask.Instance().CameraMaskOn(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_VFX);
	}
	private void _ExitStatePanelLoop()
	{
		
	}
	/// <summary>
	/// Each frame checks the buttons in a fixed order: close or back, previous, next, receive box,
	/// the two gacha-only buttons, then the nine condition cells. Each branch that returns after
	/// changing state skips the remaining checks for that frame.
	/// </summary>
	private void _UpdateStatePanelLoop()
	{
		// 戻るボタン
		{
			// Children are found by fixed hierarchy paths, so the prefab must contain them; a
			// missing child makes the GetComponent call throw.
			CommonButton closeBtn = m_PageObject.transform.FindChild("close_btn").GetComponent<CommonButton>();
			if(closeBtn.isTap)
			{
				// タップ情報リセット
				closeBtn.ResetTap();

				// サウンド再生
				SoundCommon.PlaySound("sound_sys_cancel");

				// 閉じる演出へ
				_ChangeState(EPanelState.eSTATE_PANEL_OUT);
				return;
			}
			else if(m_EscapeKeyValidFlag == true && Utility.PushBackButton())
			{
				// タップ情報リセット
				closeBtn.ResetTap();

				// サウンド再生
				SoundCommon.PlaySound("sound_sys_cancel");

				// 閉じる演出へ
				_ChangeState(EPanelState.eSTATE_PANEL_OUT);
				return;
			}
		}

		// 前のパネルへ
		{
			CommonButton prev = m_PageObject.transform.FindChild("page_top/scroll_panel/left_btn").GetComponent<CommonButton>();
			if(prev.isTap)
			{
				prev.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide");
				// Sends the current sheet ID with a PREV or NEXT direction; the reply then takes
				// the slide path through eSTATE_CHANGE_PAGE_IN.
				_OpenPanel(sheetID, ERequestType.eTYPE_PREV, m_PanelType);
				return;	// Updateに来ない為
			}
		}

		// 後ろのパネルへ
		{
			CommonButton next = m_PageObject.transform.FindChild("page_top/scroll_panel/right_btn").GetComponent<CommonButton>();
			if(next.isTap)
			{
				next.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide");
				_OpenPanel(sheetID, ERequestType.eTYPE_NEXT, m_PanelType);
				return;	// Updateに来ない為
			}
		}

		// 受取BOXボタン
		{
			// Inside the menu scene this asks MenuManager for the item state; otherwise it stores
			// the target state in DataManager and returns to the menu scene. In both cases the
			// panel then plays its close animation.
			CommonButton recieveBtn = m_PageObject.transform.FindChild("page_top/scroll_panel/getbox_btn").GetComponent<CommonButton>();
			if(recieveBtn.isTap)
			{
				recieveBtn.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide");

				// メニュー画面内での処理
				if(MenuManager.Instance() != null)
				{
					// 次のステートへ
					MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_ITEM, 29);
				}
				// メニュー画面へ遷移
				else
				{
					// 次のステートを設定する
					DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_ITEM;
					DataManager.Instance().pageStateIndex = 27;

					// メニュー画面へ戻る
					ResultManager.Instance().GoMenuScene();
				}

				// パネルを閉じる演出へ
				_ChangeState(EPanelState.eSTATE_PANEL_OUT);

				return;	// Updateに来ない為
			}

		}
		//	ガチャパネル時ボタン押下時の処理
		if (Instance().panelType == EPanelType.eTYPE_GACHA)
		{
			// ？ボタン
			{
				// These buttons are checked only on gacha sheets; the question button opens the
				// web help dialog.
				CommonButton questionBtn = m_PageObject.transform.FindChild("page_top/scroll_panel/question_btn").GetComponent<CommonButton>();
				if(questionBtn.isTap)
				{
					questionBtn.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide");
					_ChangeState(EPanelState.eSTATE_HELP_IN);
				}
			}
			//　ガチャボタン
			{
				// The gacha menu state is requested only when a MenuManager exists, but the panel
				// closes either way.
				CommonButton recieveBtn = m_PageObject.transform.FindChild("page_top/scroll_panel/gacha_btn").GetComponent<CommonButton>();
				if(recieveBtn.isTap)
				{
					recieveBtn.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide");
	
					// メニュー画面内での処理
					if(MenuManager.Instance() != null)
					{
						// 次のステートへ
						MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_GACHA, 0);
					}
	
					// パネルを閉じる演出へ
					_ChangeState(EPanelState.eSTATE_PANEL_OUT);
				}
			}
		}
		// 条件ボタン
		{
			CommonButton condBtn = null;
			// The nine cells panel_0 to panel_8 match the 3x3 grid; "D" formats the index as a
			// plain integer.
			for(int i = 0; i < 9; ++i)
			{
				condBtn = m_PageObject.transform.FindChild("page_top/scroll_panel/panel_top/panel_" + i.ToString("D")).GetComponent<CommonButton>();
				if(condBtn.isTap)
				{
					condBtn.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide");

					// 押した位置へ移動する演出へ
					m_TargetIndex = i;
					_ChangeState(EPanelState.eSTATE_CONDITION_SCROLL);
					return;	// Updateに来ない為
				}
			}
		}
	}

	// ************************************
	// 消える
	// ************************************
	private void _InitStatePanelOut()
	{
		// Starts the close animation slightly past its start and samples that pose at once.
		_PlayAnimation(OUT_ANIM_NAME, 0.01f);
	}
	/// <summary>
	/// Cleanup happens on leaving the out state, and clearing m_PageObject makes the next open
	/// search for or load the page again.
	/// </summary>
	private void _ExitStatePanelOut()
	{
		// ページ(パネル)削除
		Destroy(m_PageObject);
		m_PageObject = null;

		// ダイアログ削除
		Destroy(m_DialogObject);
		m_DialogObject = null;

		// カメラマスクOn
		CameraMask.Instance().CameraMaskAllOn();
	}
	private void _UpdateStatePanelOut()
	{
		// When the close animation ends, moving to eSTATE_NONE triggers the exit cleanup above.
		if(m_PageObject.animation.isPlaying == false)
		{
			_ChangeState(EPanelState.eSTATE_NONE);
		}
	}

	// ************************************
	// パネルを切り替える(入ってくる演出)
	// ************************************
	private void _InitStateChangePageIn()
	{
		// パネルを上げトップトランスフォームを手に入れる
		m_TopTrans = m_PageObject.transform.FindChild("page_top");

		// 新し目のパネルに行くならば左へ、古め行くならば右へ動かす
		if(m_RequestType == ERequestType.eTYPE_NEXT)
		{
			// NEXT slides the page out to the left, and any other request slides it out to the
			// right; _InitStateChangePageOut brings it back in from the opposite side.
			m_TopTrans.gameObject.animation.Play(TO_LEFT_ANIM_NAME);
		}
		else
		{
			m_TopTrans.gameObject.animation.Play(TO_RIGHT_ANIM_NAME);
		}
	}
	private void _ExitStateChangePageIn()
	{
		
	}
	/// <summary>
	/// After the slide-out, a first-opened sheet passes through eSTATE_NEW_PANEL_EFFECT, which for
	/// PREV or NEXT comes straight back to the change loop.
	/// </summary>
	private void _UpdateStateChangePageIn()
	{
		// パネルが規定量移動し終わったか？
		if(m_TopTrans.animation.isPlaying == true)
		{
			return;
		}

		// 初めて開けるパネルか
		if(m_LegendPanelData.IsFirstOpen() == true)
		{
			_ChangeState(EPanelState.eSTATE_NEW_PANEL_EFFECT);
		}
		else
		{
			// 情報を埋める為にパネル表示へ遷移
			_ChangeState(EPanelState.eSTATE_CHANGE_PAGE_LOOP);
		}
	}

	// ************************************
	// パネルを切り替える(切り替え)
	// ************************************
	private void _InitStateChangePageLoop()
	{
		
	}
	private void _ExitStateChangePageLoop()
	{
		
	}
	/// <summary>
	/// Refills the page while it is off-screen, then starts the slide-in, all within one frame.
	/// </summary>
	private void _UpdateStateChangePageLoop()
	{
		// 情報を埋める
		LegendPanelView.SetLegendPanel(m_PageObject, m_LegendPanelData);

		// パネルが入ってくる演出へ
		_ChangeState(EPanelState.eSTATE_CHANGE_PAGE_OUT);
	}

	// ************************************
	// パネルを切り替える(出ていく演出)
	// ************************************
	private void _InitStateChangePageOut()
	{
		// 新し目のパネルに行くならば左から、古め行くならば右から来る
		if(m_RequestType == ERequestType.eTYPE_NEXT)
		{
			// NEXT enters from the right, and PREV enters from the left.
			m_TopTrans.gameObject.animation.Play(FROM_RIGHT_ANIM_NAME);
		}
		else
		{
			m_TopTrans.gameObject.animation.Play(FROM_LEFT_ANIM_NAME);
		}
	}
	private void _ExitStateChangePageOut()
	{
		
	}
	/// <summary>
	/// Uses the same routing as _UpdateStatePanelIn, but without the debug shortcut.
	/// </summary>
	private void _UpdateStateChangePageOut()
	{
		// アニメーションが終わっているか？
		if(m_TopTrans.animation.isPlaying == true)
		{
			return;
		}

		// 消えるパネルが存在するか
		if(m_ClearConditionData.Count > 0)
		{
			// パネルが消えていく演出
			_ChangeState(EPanelState.eSTATE_PANEL_VANISH_IN);
		}
		else
		{
			// パネルの表示へ
			_ChangeState(EPanelState.eSTATE_PANEL_LOOP);
		}
	}

	// ************************************
	// パネルが消える演出(入ってくる)
	// ************************************
	private void _InitStatePanelVanishIn()
	{
		// Entered only while the queue is non-empty; the head entry's panelIndex picks the cell,
		// so index 3 gives "panel_3". If that cell is missing, the particle effect is skipped but
		// the sequence still continues.
		int index = m_ClearConditionData[0].panelIndex;
		Transform baseTrans = m_PageObject.transform.FindChild("page_top/scroll_panel/panel_top/panel_" + index);

		// パネルのエフェクト再生
		if(baseTrans != null)
		{
			ParticleSystem ps = baseTrans.FindChild("panel_fx").GetComponent<ParticleSystem>();
			ps.Play();
		}

		// カメラマスクを消す
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_VFX);

		// パネルクリアの効果音
		SoundCommon.PlaySoundAsyncOnce(NEW_LEGEND_COMPLETE, false);	// すぐに鳴らしてほしいため
	}
	private void _ExitStatePanelVanishIn()
	{

	}
	/// <summary>
	/// Waits just over one second from entry before hiding the cell.
	/// </summary>
	private void _UpdateStatePanelVanishIn()
	{
		// パネル演出が終わり後ろの「！」が拡縮する時間を待つ
		if(m_Time > 1.0f)
		{
			// パネルが消える演出
			_ChangeState(EPanelState.eSTATE_PANEL_VANISH_LOOP);
		}
	}

	// ************************************
	// パネルが消える演出(演出中)
	// ************************************
	private void _InitStatePanelVanishLoop()
	{
		// Still reads the same head entry, because the entry is removed only when the popup loop
		// begins.
		int index = m_ClearConditionData[0].panelIndex;
		Transform baseTrans = m_PageObject.transform.FindChild("page_top/scroll_panel/panel_top/panel_" + index);
		if(baseTrans != null)
		{
			baseTrans.FindChild("panel").gameObject.SetActive(false);
		}
	}

	private void _ExitStatePanelVanishLoop()
	{
		
	}
	/// <summary>
	/// Passes straight through to the end state on its first update.
	/// </summary>
	private void _UpdateStatePanelVanishLoop()
	{
		// パネルが消えた演出の終了へ
		_ChangeState(EPanelState.eSTATE_PANEL_VANISH_OUT);
	}

	// ************************************
	// パネルが消える演出(終了)
	// ************************************
	private void _InitStatePanelVanishOut()
	{
		
	}
	private void _ExitStatePanelVanishOut()
	{
		
	}
	/// <summary>
	/// Waits another second from entry before opening the clear popup.
	/// </summary>
	private void _UpdateStatePanelVanishOut()
	{
		// 減ったパネル分のエフェクトへの時間を待つ
		if(m_Time > 1.0f)
		{
			_ChangeState(EPanelState.eSTATE_POPUP_IN);
		}
	}

	// ************************************
	// ポップアップ表示演出(開始)
	// ************************************
	private void _InitStatePopupIn()
	{
		// ダイアログを作る
		m_DialogObject = MenuUtility.OpenDialog(DIALOG_OBJECT_NAME, "", "", POPUP_PANEL_NAME);

		// 条件の数/井戸の報酬
		LegendPanelView.SetConditionTable(m_DialogObject, m_ClearConditionData[0], false);
	}
	/// <summary>
	/// The popup dialog was filled from the head entry in _InitStatePopupIn.
	/// </summary>
	private void _ExitStatePopupIn()
	{
		
	}
	/// <summary>
	/// Waits for the dialog's opening animation to finish.
	/// </summary>
	private void _UpdateStatePopupIn()
	{
		// 演出が終わっているかどうか
		if(m_DialogObject.animation.isPlaying == false)
		{
			// ループ演出へ
			_ChangeState(EPanelState.eSTATE_POPUP_LOOP);
		}
	}

	// ************************************
	// ポップアップ表示演出(表示)
	// ************************************
	private void _InitStatePopupLoop()
	{
		// 消えていくパネルのデータを消す
		m_ClearConditionData.RemoveAt(0);
	}
	/// <summary>
	/// The head entry is dropped in _InitStatePopupLoop after the dialog was filled from it, so the
	/// next vanish cycle uses the following entry.
	/// </summary>
	private void _ExitStatePopupLoop()
	{
		
	}
	/// <summary>
	/// Any Fire1 press closes the popup, wherever it lands on the screen.
	/// </summary>
	private void _UpdateStatePopupLoop()
	{
		// タップしたら消える
		if(Input.GetButtonDown("Fire1"))
		{
			_ChangeState(EPanelState.eSTATE_POPUP_OUT);
		}
	}

	// ************************************
	// ポップアップ表示演出(終了)
	// ************************************
	private void _InitStatePopupOut()
	{
		// ダイアログを戻す
		MenuUtility.CloseDialog(m_DialogObject);
	}
	private void _ExitStatePopupOut()
	{
		
	}
	/// <summary>
	/// After the close animation, loops back through the vanish states while entries remain. For
	/// example, two entries run vanish, popup, vanish, popup, and then either the first full-clear
	/// effect or the loop.
	/// </summary>
	private void _UpdateStatePopupOut()
	{
		// 演出終了
		if(m_DialogObject.animation.isPlaying)
		{
			return;
		}

		// まだ消えるパネルが残っているか
		if(m_ClearConditionData.Count > 0)
		{
			// また消えるパネルの演出へ
			_ChangeState(EPanelState.eSTATE_PANEL_VANISH_IN);
		}
		// レジェンドパネルクリアが初めてか？
		else if(m_LegendPanelData.IsFirstComplete())
		{
			// 全クリア演出
			_ChangeState(EPanelState.eSTATE_PANEL_COMPLETE_EFFECT);
		}
		// 全部演出が終わったらパネル上を開けるようにする待ち状態へ
		else
		{
			_ChangeState(EPanelState.eSTATE_PANEL_LOOP);
		}
	}

	// ************************************
	// ヘルプ表示演出(開始)
	// ************************************
	private void _InitStateHelpIn()
	{
		// メッセージデータを作る
		ManageInfoData messageData = new ManageInfoData();
		// The sheet's detail URL becomes the web view's message, and the title comes from the text
		// table by ID.
		messageData.message = legendPanelData.detailURL;
		messageData.title = TextData.GetTextByID(GACHA_PANEL_HELP_TEXT);	//	ガチャ詳細

		// ウェブビューを表示するダイアログを作る
		m_DialogObject = MenuUtility.OpenDialog("announcement/announcement_web", messageData.title, null, string.Empty);

		// ウェブビューを表示
		MenuPageInfo.SetWebTable(messageData);

		// シーン遷移ボタンを消す
		m_DialogObject.transform.FindChild("back_btn").gameObject.SetActive(false);
		// Hides the announcement dialog's back and next buttons, so only its close button drives
		// this flow.
		m_DialogObject.transform.FindChild("next_btn").gameObject.SetActive(false);

		//ウィンドウを生成
		MenuUtility.PlayColorObneren(m_DialogObject, true);
	}
	private void _ExitStateHelpIn()
	{

	}
	/// <summary>
	/// Moves on once the colour fade-in of the dialog reports finished.
	/// </summary>
	private void _UpdateStateHelpIn()
	{
		// 演出が終わっているか？
		if(MenuUtility.IsPlayColorObneren(m_DialogObject, true) == false)
		{
			// 表示中へ
			_ChangeState(EPanelState.eSTATE_HELP_LOOP);
		}
	}

	// ************************************
	// ヘルプ表示演出(終了)
	// ************************************
	private void _InitStateHelpOut()
	{
		// 色演出開始
		MenuUtility.PlayColorObneren(m_DialogObject, false);

		// ウェブビューを破棄
		MenuManager.Instance().infoPage.DestroyWebView();
	}
	/// <summary>
	/// The dialog is destroyed only when the fade-out ends and the state moves back to the loop.
	/// </summary>
	private void _ExitStateHelpOut()
	{
		// ダイアログを破棄
		Destroy(m_DialogObject);
	}
	/// <summary>
	/// Waits for the fade-out before the panel becomes interactive again.
	/// </summary>
	private void _UpdateStateHelpOut()
	{
		// 演出が終わっているか？
		if(MenuUtility.IsPlayColorObneren(m_DialogObject, false) == false)
		{
			// パネルを出せるようにする状態へ移る
			_ChangeState(EPanelState.eSTATE_PANEL_LOOP);
		}
	}
	// ************************************
	// ヘルプ表示演出(表示中)
	// ************************************
	private void _InitStateHelpLoop()
	{
	}
	private void _ExitStateHelpLoop()
	{

	}
	/// <summary>
	/// Polls the dialog's close button each frame and starts the help fade-out when it is tapped.
	/// </summary>
	private void _UpdateStateHelpLoop()
	{
		// 閉じるボタンが押されたか
		CommonButton closeBtn = m_DialogObject.transform.FindChild("close_btn").GetComponent<CommonButton>();
		if(closeBtn.isTap)
		{
			// タップ情報リセット
			closeBtn.ResetTap();

			// サウンド再生
			SoundCommon.PlaySound("sound_sys_cancel");

			// 閉じる演出へ
			_ChangeState(EPanelState.eSTATE_HELP_OUT);
		}
	}

	// ************************************
	// 新規演出(演出中)
	// ************************************
	private void _InitStateNewPanel()
	{
	}
	private void _ExitStateNewPanel()
	{

	}
	/// <summary>
	/// Has no effect of its own and routes after one frame: PREV or NEXT go back to the change
	/// loop, since the page is off-screen, and CURRENT goes to the entrance animation.
	/// </summary>
	private void _UpdateStateNewPanel()
	{
		// 次のパネルを除く？
		if(m_RequestType != ERequestType.eTYPE_CURRENT)
		{
			// 移動終了へ
			_ChangeState(EPanelState.eSTATE_CHANGE_PAGE_LOOP);
		}
		else
		{
			// ポップアップのでなく現在のパネルならば表示へ
			_ChangeState(EPanelState.eSTATE_PANEL_IN);
		}
	}

	// ************************************
	// パネル全クリア演出(演出中)
	// ************************************
	private void	_InitStatePanelComplete()
	{
		// イベントを確保！
		EventManager.Instance().InitializeEventParameter();

		// イベント追加
		EventManager.Instance().AddEventParameter(900, sheetID, EventData.EPlayType.eTYPE_PANEL_COMPLETE);


		// 見えている背景と吹き出しを消す
		EventManager.Instance().HideChildObject(VFX_PANEL_NAME);

		// 音
		EventManager.Instance().FadeOutBGM("sound_bgm_menu");

		// イベントAPI呼び出し
		//	フェードなし
		EventManager.Instance().PlayEvent(EventData.EPlayType.eTYPE_PANEL_COMPLETE, POPUP_PANEL_NAME);
	}
	private void	_ExitStatePanelComplete()
	{
	}
	/// <summary>
	/// Polls the event manager. A quest sheet returns to the loop. A gacha sheet with a non-zero
	/// nextSheetID reopens as CURRENT for that sheet through a new network wait; otherwise it
	/// returns to the loop.
	/// </summary>
	private void	_UpdatePanelComplete()
	{
		//	全クリア演出が終わったか？
		if(EventManager.Instance().IsEventFinished())
		{
			//	パネル表示
			if(m_PanelType == EPanelType.eTYPE_QUEST)
			{
				//	クエスト時
				//	ループ演出へ
				_ChangeState(EPanelState.eSTATE_PANEL_LOOP);
			}
			else if(m_PanelType == EPanelType.eTYPE_GACHA)
			{
				//	ガチャ時
				//	　次のパネルがあるかチェック
				if(legendPanelData.nextSheetID != 0)
				{
					//	　あったら現在シートを開く	自動的に次のパネルが用意される
					_OpenPanel(legendPanelData.nextSheetID, ERequestType.eTYPE_CURRENT, m_PanelType);
					
				}
				else
				{
					//	　なかったらループ演出へ
					_ChangeState(EPanelState.eSTATE_PANEL_LOOP);
				}
			}
		}
	}

	//	ガチャパネル情報をゲージ表記。現在のパネルが切り替わるたびに呼び出す必要がある
	private void _GachaPanelInfo(){
		// Does nothing until the page exists. The period text is parsed with DateTime.Parse, which
		// throws on text it cannot read.
		if(m_PageObject!=null){
			GachaPanelLink panelLink = m_PageObject.transform.FindChild("page_top/scroll_panel/gacha_panel_table").GetComponent<GachaPanelLink>();
			System.DateTime endTime = System.DateTime.Parse(m_GachaPanelButtonData.period);
			panelLink.Init();
			panelLink.Load(m_GachaPanelButtonData.pictURL);
			// Three display modes: a completed sheet, a sheet whose leftPoint is 0 (count only),
			// or remaining points together with the count.
			if(m_GachaPanelButtonData.clearType == PanelButtonData.EClearType.eTYPE_COMPLETE){
				panelLink.SetDataComplete(endTime);
			}else if(m_GachaPanelButtonData.leftPoint  == 0){
				panelLink.SetDataCountOnly(m_GachaPanelButtonData.panelNo, endTime, m_GachaPanelButtonData.clearType);
			}else {
				panelLink.SetData(m_GachaPanelButtonData.leftPoint , m_GachaPanelButtonData.panelNo, endTime, m_GachaPanelButtonData.clearType);
			}
		}
	}

	//	パネルを開きにいくメソッド（GameLoopから呼び出す）
	public void OpenPanel(PanelButtonData data, EPanelType panelType, bool escapeKeyValidFlag = false)
	{
		// パネルを開く
		_OpenPanel(data.sheetID, ERequestType.eTYPE_CURRENT, panelType);

		// 直前演出完了
		data.clearType = PanelButtonData.EClearType.eTYPE_NONE;

		// エスケープキー有効化フラグ
		m_EscapeKeyValidFlag = escapeKeyValidFlag;
	}

	/// <summary>
	/// Runs the current state's exit handler and the network-wait init synchronously. OpenPanel
	/// calls this with CURRENT, then clears the caller's clearType and sets the escape flag before
	/// the first update reads it.
	/// </summary>
	private void _OpenPanel(int currentSheetID, ERequestType requestType = ERequestType.eTYPE_CURRENT, EPanelType panelType = 0)
	{
		// 各変数初期化
		sheetID = currentSheetID;					// どのパネルの情報をもらうか
		m_RequestType = requestType;				// 現在パネルを開くため
		m_PanelType = panelType;					// パネルの種類

		// 通信待ち状態へ遷移
		_ChangeState(EPanelState.eSTATE_NETWORK_WAIT);
	}

	// 起動中か
	public bool IsOpenPanel()
	{
		// Stays true from the first request until the close animation returns to eSTATE_NONE.
		return (m_State != EPanelState.eSTATE_NONE);
	}

	// アニメーションを再生し指定した時間に移動する
	private void _PlayAnimation(string animName, float time = 0.01f)
	{
		// Sample applies the pose at the given time immediately, so the page shows that frame
		// before the next animation update.
		m_PageObject.animation.Play(animName);
		m_PageObject.animation[animName].time = time;
		m_PageObject.animation.Sample();
	}

	// ネットワーク通信後に行く場所を決める(ページ情報
	private EPanelState _GetNextState()
	{
		//	ガチャパネル無限ループ対応
		if (m_PanelType == EPanelType.eTYPE_GACHA && m_GachaPanelButtonData != null)
		{
			// Refills the gauge after each accepted reply on a gacha sheet that has button data.
			_GachaPanelInfo();
		}

		// The direction is checked first, so a first-opened sheet reached by PREV or NEXT still
		// slides out before the new-panel step.
		if(m_RequestType != ERequestType.eTYPE_CURRENT)
		{
			return EPanelState.eSTATE_CHANGE_PAGE_IN;
		}
		if(m_LegendPanelData.IsFirstOpen() == true)
		{
			return EPanelState.eSTATE_NEW_PANEL_EFFECT;
		}
		return EPanelState.eSTATE_PANEL_IN;
	}

	// ************************************
	// 条件項目へ移動する演出(開始)
	// ************************************
	private void _InitStateConditionScroll()
	{
		// スクロールさせる
		float nextPos = UPPER_LIMIT_POS + (m_TargetIndex * WINDOW_DISTANCE);

		//	ガチャパネル用
		if(m_PanelType == EPanelType.eTYPE_GACHA)
		{
			nextPos += GACHA_PANEL_ADD_DIS;
		}

		// SpringPanelがあるか？
		SpringPanel spring = m_PageObject.transform.FindChild("page_top/scroll_panel").GetComponent<SpringPanel>();
		if(spring != null)
		{
			// オートスクロールを無効化する
			spring.enabled = false;
		}

		// Scrolling starts from 0 each time, not from wherever the user left the panel.
		m_TargetPos = nextPos;
		m_ScrollPos = 0.0f;
	}
	private void _ExitStateConditionScroll()
	{
		
	}
	/// <summary>
	/// Each frame moves 10% of the remaining distance plus 0.1, so the position reaches the target
	/// instead of only approaching it. For a target of 1170, the first frame gives 117.1 and the
	/// second 222.49. The step is per frame and not scaled by deltaTime.
	/// </summary>
	private void _UpdateStateConditionScroll()
	{
		// 差分をとる
		float sa = m_TargetPos - m_ScrollPos;

		// 差分分移動(ちょっとぐらい少し多めにした方が気持ち良い)
		m_ScrollPos += 0.1f * sa + 0.1f;

		// Only the y offset changes, and it is applied through the scroll panel's collider
		// component.
		Vector3 scroll = new Vector3(0.0f, m_ScrollPos, 0.0f);
		m_PageObject.transform.FindChild("page_top/scroll_panel").GetComponent<ScrollPanelCollider>().SetColliderPos(scroll);

		// 目標値到達か
		if(m_ScrollPos >= m_TargetPos)
		{
			_ChangeState(EPanelState.eSTATE_PANEL_LOOP);
		}
	}

	/// <summary>
	/// クリア条件情報の初期化
	/// </summary>
	public void InitClearCondition()
	{
		// 存在していなかったら新規作成
		if(m_ClearConditionData == null)
		{
			// Call this before a series of AddClearCondition calls, so conditions left over from
			// an earlier open are not shown again.
			m_ClearConditionData = new List<PanelConditionData>();
		}
		// 条件データ存在していたら中身を消す
		else
		{
			m_ClearConditionData.Clear();
		}
	}
	/// <summary>
	/// Entries are shown in the order they are added, and each one drives one vanish and popup
	/// cycle when the panel is next shown.
	/// </summary>
	public void AddClearCondition(PanelConditionData data)
	{
		m_ClearConditionData.Add(data);
	}

}
