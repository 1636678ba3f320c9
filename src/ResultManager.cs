/*
 * Runs the result screen shown after a quest, as a Unity MonoBehaviour that other code reaches
 * through the scene object named by OBJECT_NAME. Awake sets up the result data, an optional
 * tutorial helper and the GoogleIABManager purchase callbacks. Start loads the header/footer UI,
 * turns the quest's drops into treasure boxes, then either builds fresh result data or reloads
 * saved data, and enters the fade-in wait state. After that, Update steps a state machine each
 * frame unless paused, and every transition goes through _ChangeState, which runs the old state's
 * exit before the new state's init. The remaining helpers redraw the exp/star gauge, the header
 * stamina/coin/dia readout and the tokkou ranking counters from the shared ResultData.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ResultManager : MonoBehaviour
{

	private const string OBJECT_NAME = "result_manager";

	private const string PREFAB_PATH = "UI/prefab/parts/result/";

	private const string DETAIL_OBJECT_NAME = "common/card_detail";

	private const string NORMAL_PANEL_NAME = "Camera2D/Anchor/Panel";			// パネル
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";						// ポップアップパネル

	private const string RESOURCE_REVIEW_CONFIRM    = "result_review01";        // レビュー確認
	private const string RESOURCE_REVIEW_RESULT     = "result_review02";        // レビュー結果

	private const string SPRITE_BIG_COIN = "icon_bigcoin";
	private const string SPRITE_MEAT = "icon_meat";
	private const string SPRITE_CROWN = "icon_crown";
	private const string SPRITE_KEY = "icon_jackpot";
	private const string SPRITE_AMBULANCE = "icon_rescue";
	private const string SPRITE_SHIELD = "icon_shield";
	private const string SPRITE_WATCH = "icon_watch";
	private const string SPRITE_SWORD = "icon_sword";

	private const string VOICE_LEVEL_UP = "sound_levelup01";		// レベルアップ

	private const string SE_BAR_UP = "sound_se_bar";

	private const int STAMINA_BAR_WAIT_FRAME = 5;
	private const float STAMINA_BAR_WAIT = 30.0f;

	private const int DEFAULT_LEVELUP_TABLE_POS = -58;
	private const int DISTANCE_LEVELUP_TABLE_POS = 62;

	private const int DEFAULT_BABI_GOBLIN = 3;

	private const string HEADER_IN_ANIM = "result_header_in";
	private const string HEADER_OUT_ANIM = "result_header_out";
	private const string FOOTER_IN_ANIM = "result_footer_in";
	private const string FOOTER_OUT_ANIM = "result_footer_out";

	private const string TOP_IN_ANIM = "menu_in";
	private const string TOP_OUT_ANIM = "menu_out";

	private const string IN_ANIM_POPUP_NAME = "scale_in";
	private const string OUT_ANIM_POPUP_NAME = "scale_out";

	private const string TO_RIGHT_ANIM_NAME = "menu_list_to_right";
	private const string TO_LEFT_ANIM_NAME = "menu_list_to_left";
	private const string FROM_RIGHT_ANIM_NAME = "menu_list_from_right";
	private const string FROM_LEFT_ANIM_NAME = "menu_list_from_left";

	private const int CARD_BABI_GOBLIN = 103801;		// プリズライト（緑箱で貰えるカード）

	private const int TEXT_ID_BUY = 143001;				// 購入しますか？
	private const int TEXT_ID_BOUGHT = 143005;			// 購入しました
	private const int TEXT_ID_COST1 = 143002;			// 費用
	private const int TEXT_ID_ITEM_COUNT = 140007;		// 所持
	private const int TEXT_ID_COST2 = 140008;			// もちもの
	private const int TEXT_ID_COST3 = 143003;			// 残高
	private const int TEXT_ID_BUY_OK = 143004;			// 購入
	private const int TEXT_ID_STONE_NAME = 143007;		// 石
	private const int TEXT_ID_LACK = 143008;			// 不足
	private const int TEXT_ID_MAX1 = 143010;			// 購入しますか？
	private const int TEXT_ID_MAX2 = 143011;			// 持てるキャラが多いので購入をご遠慮ください
	private const int TEXT_ID_HAVE = 143009;			// しかし石を		
	private const int TEXT_ID_BONUS1 = 140010;			// 石売るので所持
	private const int TEXT_ID_BONUS2 = 140011;			// 倍で交換出来る。

	private const int HOUR_TEXT = 120007;
	private const int MINUTE_TEXT = 120008;
	private const int REMAINING_TIME_TEXT = 120009;

	private const int FRIEND_POINT_TEXT = 120011;
	
	private const int GET_FROM_GREEN_BOX = 144017;
	private const int GET_FROM_RED_BOX = 144016;

	private const int TEXT_ID_UNLOCK_NAME_BIG_COIN = 174000;
	private const int TEXT_ID_UNLOCK_NAME_MEAT = 174001;
	private const int TEXT_ID_UNLOCK_NAME_CROWN = 174002;
	private const int TEXT_ID_UNLOCK_NAME_KEY = 174003;
	private const int TEXT_ID_UNLOCK_NAME_AMBULANCE = 174004;
	private const int TEXT_ID_UNLOCK_NAME_SHIELD = 174005;
	private const int TEXT_ID_UNLOCK_NAME_WATCH = 174006;
	private const int TEXT_ID_UNLOCK_NAME_SWORD = 174007;
	private const int TEXT_ID_UNLOCK_DETAIL_BIG_COIN = 174008;
	private const int TEXT_ID_UNLOCK_DETAIL_MEAT = 174009;
	private const int TEXT_ID_UNLOCK_DETAIL_CROWN = 174010;
	private const int TEXT_ID_UNLOCK_DETAIL_KEY = 174011;
	private const int TEXT_ID_UNLOCK_DETAIL_AMBULANCE = 174012;
	private const int TEXT_ID_UNLOCK_DETAIL_SHIELD = 174013;
	private const int TEXT_ID_UNLOCK_DETAIL_WATCH = 174014;
	private const int TEXT_ID_UNLOCK_DETAIL_SWORD = 174015;
	private const int TEXT_ID_UNLOCK_SERIF_BIG_COIN = 174016;
	private const int TEXT_ID_UNLOCK_SERIF_MEAT = 174017;
	private const int TEXT_ID_UNLOCK_SERIF_CROWN = 174018;
	private const int TEXT_ID_UNLOCK_SERIF_KEY = 174019;
	private const int TEXT_ID_UNLOCK_SERIF_AMBULANCE = 174020;
	private const int TEXT_ID_UNLOCK_SERIF_SHIELD = 174021;
	private const int TEXT_ID_UNLOCK_SERIF_WATCH = 174022;
	private const int TEXT_ID_UNLOCK_SERIF_SWORD = 174023;

	private const int TEXT_ID_REVIEW_CONFIRM_INFO   = 175000;
	private const int TEXT_ID_REVIEW_CONFIRM_OK     = 175001;
	private const int TEXT_ID_REVIEW_CONFIRM_CANCEL = 175002;
	private const int TEXT_ID_REVIEW_RESULT_INFO    = 175003;

	private const int TEXT_ID_APPLE_MODE_TITLE = 454001;
	private const int TEXT_ID_APPLE_MATTER_TITLE = 454002;
	private const int TEXT_ID_APPLE_MODE_INFO = 454101;
	private const int TEXT_ID_APPLE_MATTER_INFO = 454102;

	private const int TEXT_ID_APPLE_PRODUCT_TITLE = 440006;
	private const int TEXT_ID_APPLE_PRODUCT_INFO = 440007;

	private const int TEXT_ID_APPLE_BUY_TIME_OUT = 455008;
	
	private const int TEXT_ID_GOOGLE_PRODUCT_TITLE = 440006;
	private const int TEXT_ID_GOOGLE_PRODUCT_INFO = 440007;
	private const int TEXT_ID_CLOCK_CHEAT_DETECT = 455003;

	private const int TEXT_ID_SCALE = 32115803;

	private const int APPSTONE = 32222001;			// アプリ内限定通貨

	private const int TEXT_ID_LEAD_BUILD_UP = 175006;
	private const int TEXT_ID_LEAD_DECK_EDIT = 175008;
	private const int TEXT_ID_LEAD_GACHA = 175010;
	private const int TEXT_ID_LEAD_FRIEND = 175012;

	private const int TEXT_ID_STOP_PAYMENT_TITLE = 456008;
	private const int TEXT_ID_STOP_PAYMENT_CONTENT = 456009;

	/// <summary>
	/// Item types listed here in this order; the array is static and shared by every instance.
	/// </summary>
	private static readonly ItemData.EItemType[] DISP_ITEM_LIST = new ItemData.EItemType[]
	{
		ItemData.EItemType.eITEM_TYPE_PORTION_HALF,
		ItemData.EItemType.eITEM_TYPE_PORTION,
	};

	/// <summary>
	/// Cached by Instance() on first successful lookup and reused afterwards.
	/// </summary>
	private static ResultManager m_Instance = null;

	/// <summary>
	/// Current screen state; change it through _ChangeState so the exit and init hooks run in
	/// pairs.
	/// </summary>
	private EResultState m_State;
	private EResultState m_NextPageState;
	private EResultState m_OldPageState;
	private float m_Time;
	private GameObject m_Bgm;

	private ResultData m_ResultData;
	private ResultTutorial m_ResultTutorial;

	private GameObject m_HeaderFooterTop;
	private GameObject m_HeaderGauge;
	private GameObject m_HeaderGaugeInner;
	/// <summary>
	/// The coin and dia caches start at -1 so the first header refresh always writes the text,
	/// because a real count will differ from -1.
	/// </summary>
	private int m_HeaderGaugeInnerCoin;
	private int m_HeaderGaugeInnerDia;
	private GameObject m_HeaderResult;
	private GameObject m_FooterTokkou;

	private GameObject m_ResultTop;
	private GameObject m_LevelUpTop;
	private GameObject m_FriendTop;
	private GameObject m_TreasureTop;
	private GameObject m_GetListTop;
	private GameObject m_CardDetailTop;
	private GameObject m_CompleteBonusTop;
	private GameObject m_BonusTop;
	private GameObject m_SlotUnlockTop;
	private GameObject m_DialogCardOver;

	private GameObject m_PopupTop;
	private GameObject m_ReviewStoneConfirmTop;
	private GameObject m_ReviewStoneResultTop;
	private GameObject m_NextQuestTop;
	private GameObject m_NextQuestImpossibleTop;
	private GameObject m_NextQuestCoopTop;
	private GameObject m_QuestStartConfirm;

	private GameObject m_ItemListTop;
	private GameObject m_ItemUseConfirmTop;
	private GameObject m_ItemUseImpossibleTop;
	private GameObject m_ItemUseResultTop;
	private GameObject m_ItemUseNoItemTop;

	private GameObject m_ShopListTop;
	private GameObject m_ShopBuyConfirmTop;
	private GameObject m_ShopBuyImpossibleTop;
	private GameObject m_ShopBuyHoldOverTop;
	private GameObject m_ShopBuyResultTop;
	private GameObject m_StoneShopTop;
	private GameObject m_StoneBuyResultTop;
	private string m_productName = string.Empty;
	private GameObject m_StopPaymentTop;
	private IOSPayment m_IOSPayment;
	public int paycount;

	private Animation m_HeaderAnim;
	private Animation m_FooterAnim;

	private GachaGetEffect m_GachaGetEffect;
	private GetCardEffect m_GetCardEffect;
	private CardData[] m_GetCardData;
	/// <summary>
	/// Scene name checked in OnDestroy: "coinsaga" keeps boss and quest data alive, while any other
	/// value, including null, discards it.
	/// </summary>
	private string m_NextScene;
	private bool m_IsGoNextPage;
	private bool m_IsLeaderCardFound;

	private CardData m_SelectedCardData;

	private int m_CoopId;
	private CommonButton[] m_CoopCardButton;
	private MenuCoopSelect m_CoopSelect;

	private Transform m_TopTrans;

	// スロットアンロック情報
	private List<int> m_SlotUnlockId;

	private bool m_CanPopup;

	private string m_LeadBtn;
	private ELeadState m_LeadState;

	/// <summary>
	/// Holds four sprites for the digit objects num001, num010, num100 and num1000, in that index
	/// order (0 to 3), filled in Start.
	/// </summary>
	private UISprite[] m_TokkouSprite;

	public EResultState state
	{
		get
		{
			return m_State;
		}
	}

	public ResultData resultData
	{
		get
		{
			return m_ResultData;
		}
	}

	public ResultTutorial resultTutorial
	{
		get
		{
			return m_ResultTutorial;
		}
	}

	public MenuCoopSelect coopSelect
	{
		get
		{
			return m_CoopSelect;
		}
	}

	/// <summary>
	/// Looks up the scene object only while the cache is empty, so it returns null when no
	/// "result_manager" object exists yet. Unity's overloaded == also treats a destroyed component
	/// as null, which makes a later call search again.
	/// </summary>
	public static ResultManager Instance()
	{
		if (m_Instance == null)
		{
			GameObject gameobject = GameObject.Find(OBJECT_NAME);
			if (gameobject != null)
			{
				m_Instance = gameobject.GetComponent<ResultManager>();
			}
		}
		return m_Instance;
	}

	/// <summary>
	/// Runs before Start and puts every field into a known state. The ResultData built here is the
	/// object that Start either fills or reloads, so it must exist before Start runs.
	/// </summary>
	private void Awake()
	{
		ResidentObject.Create();

		m_State = EResultState.eSTATE_NONE;
		m_NextPageState = EResultState.eSTATE_NONE;
		m_OldPageState = EResultState.eSTATE_NONE;

		m_Time = 0.0f;

		m_Bgm = null;

		m_ResultData = new ResultData();
		m_ResultData.Reset();
		// A ResultTutorial is created only when the tutorial is at its quest or result step.
		// Elsewhere a null m_ResultTutorial is the signal that no tutorial is running.
		if (DataManager.Instance().tutorialManager != null)
		{
			if (DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_QUEST ||
				DataManager.Instance().tutorialManager.state == TutorialManager.ETutorialState.eSTATE_RESULT)
			{
				m_ResultTutorial = new ResultTutorial();
			}
		}
		
		m_HeaderFooterTop = null;
		m_HeaderGauge = GameObject.Find("header_gage");
		m_HeaderGaugeInner = GameObject.Find("header_gage_inner");
		m_HeaderGaugeInnerCoin = -1;
		m_HeaderGaugeInnerDia = -1;
		m_HeaderResult = GameObject.Find("header_result");
		m_FooterTokkou = GameObject.Find("tokkou_top");
		
		m_ResultTop = null;
		m_LevelUpTop = null;
		m_FriendTop = null;
		m_TreasureTop = null;
		m_GetListTop = null;
		m_CardDetailTop = null;
		m_CompleteBonusTop = null;
		m_BonusTop = null;
		m_SlotUnlockTop = null;
		m_DialogCardOver = null;

		m_PopupTop = null;
		m_ReviewStoneConfirmTop = null;
		m_ReviewStoneResultTop = null;
		m_NextQuestTop = null;
		m_NextQuestImpossibleTop = null;
		m_NextQuestCoopTop = null;

		m_ItemListTop = null;
		m_ItemUseConfirmTop = null;
		m_ItemUseResultTop = null;

		m_ShopListTop = null;
		m_ShopBuyConfirmTop = null;
		m_ShopBuyHoldOverTop = null;
		m_ShopBuyResultTop = null;
		m_StoneShopTop = null;
		m_StoneBuyResultTop = null;
		m_StopPaymentTop = null;

		m_IOSPayment = null;

		m_HeaderAnim = null;
		m_FooterAnim = null;

		// Both effects are built on the popup panel, and Start hides their objects until a state
		// shows them.
		m_GachaGetEffect = new GachaGetEffect(CommonDefine.ETreasureBoxType.eBOX_TYPE_NONE, POPUP_PANEL_NAME);
		m_GetCardEffect = new GetCardEffect(null, POPUP_PANEL_NAME);

		m_NextScene = null;

		m_CoopSelect = new MenuCoopSelect();

		m_SlotUnlockId = new List<int>();

		m_CanPopup = true;

		m_LeadBtn = null;
		m_LeadState = ELeadState.eLEAD_STATE_NONE;
		
		m_TokkouSprite = new UISprite[4];

		// These six subscriptions go to static events and are matched one for one by the
		// unsubscriptions in OnDestroy. Adding a handler here without removing it there would
		// leave the event pointing at a destroyed manager.
		GoogleIABManager.billingSupportedEvent += _ResultShop_CallBackBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += _ResultShop_CallBackBillingNotSupported;
		GoogleIABManager.purchaseSucceededEvent += _ResultShop_CallBackPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += _ResultShop_CallBackPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += _ResultShop_CallBackConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += _ResultShop_CallBackConsumePurchaseFailed;

		// Releases the pause for the two given flag values so the result screen starts unpaused.
		PauseManager.SetPause(false, 256);
		PauseManager.SetPause(false, 64);

		Fade.FadeIn(0.5f);
	}

	/// <summary>
	/// Runs after Awake. Header objects are re-bound here from the freshly loaded headerfooter
	/// prefab, so every later lookup uses the copies under that prefab rather than the ones Awake
	/// found by global name.
	/// </summary>
	private void Start()
	{
		DataManager.Instance().isQuestQuit = false;
		StartCoroutine(WatchDog.Instance().GetCurrentServerTime());

		m_Bgm = LoadAssetBundle.Load("sound/prefab/sound_win") as GameObject;
		Instantiate(m_Bgm);

		Transform panel = GameObject.Find(NORMAL_PANEL_NAME).transform;
		GameLoader.Instance().AssetLoadObject("UI/prefab/parts/menu/menu_bg", panel, null);
		m_HeaderFooterTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_headerfooter", panel, null);

		// These paths are relative to the loaded prefab; if any child is renamed, Find returns
		// null and the .gameObject access throws.
		m_HeaderGauge = m_HeaderFooterTop.transform.Find("header_a/header_gage").gameObject;
		m_HeaderGaugeInner = m_HeaderFooterTop.transform.Find("header_a/header_gage_inner").gameObject;
		m_HeaderGaugeInnerCoin = -1;
		m_HeaderGaugeInnerDia = -1;
		m_HeaderResult = m_HeaderFooterTop.transform.Find("header_a/header_result").gameObject;
		m_FooterTokkou = m_HeaderFooterTop.transform.Find("footer_a/tokkou_top").gameObject;
		// Indices 0 to 3 match the num001, num010, num100 and num1000 children under num_top.
		m_TokkouSprite[0] = m_FooterTokkou.transform.Find("window_top_a/num_top/num001").GetComponent<UISprite>();
		m_TokkouSprite[1] = m_FooterTokkou.transform.Find("window_top_a/num_top/num010").GetComponent<UISprite>();
		m_TokkouSprite[2] = m_FooterTokkou.transform.Find("window_top_a/num_top/num100").GetComponent<UISprite>();
		m_TokkouSprite[3] = m_FooterTokkou.transform.Find("window_top_a/num_top/num1000").GetComponent<UISprite>();

		m_HeaderAnim = GameObject.Find("header_a").GetComponent<Animation>();
		m_FooterAnim = GameObject.Find("footer_a").GetComponent<Animation>();

		// Speed zero freezes the header and footer in-animations until a state resumes them.
		m_HeaderAnim[HEADER_IN_ANIM].speed = 0.0f;
		m_FooterAnim[FOOTER_IN_ANIM].speed = 0.0f;

		m_HeaderGauge.SetActive(false);
		m_HeaderGaugeInner.SetActive(false);

		m_GachaGetEffect.effectObject.SetActive(false);
		m_GetCardEffect.effectObject.SetActive(false);

		QuestManager questManager = DataManager.Instance().questManager;

		// After a clear, each treasure-box drop becomes a box of the same kind and colour in the
		// quest manager, for example a COIN_RED drop adds one eBOX_TYPE_COIN_RED. Drop types with
		// no case are skipped.
		if (questManager.questState == QuestManager.EQuestState.eSTATE_CLEAR)
		{
			int dropNum = DataManager.Instance().GetDropObjectDataNum();
			for (int i = 0; i < dropNum; i++)
			{
				DropObjectData dropData = DataManager.Instance().GetDropObjectData(i);
				switch (dropData.type)
				{
					// ユニット(号泣箱)
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_GREEN);
						break;
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_RED:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_RED);
						break;
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GOLD:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_GOLD);
						break;
					// スター(スター箱)
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GREEN:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_GREEN);
						break;
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_RED:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_RED);
						break;
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GOLD:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_GOLD);
						break;
					// コイン(号泣箱)
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GREEN:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_GREEN);
						break;
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_RED:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_RED);
						break;
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GOLD:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_GOLD);
						break;
					// アイテム(召喚箱)
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_GREEN:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_ITEM_GREEN);
						break;
					case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_RED:
						questManager.AddTreasureBox(CommonDefine.ETreasureBoxType.eBOX_TYPE_ITEM_RED);
						break;
				}
			}
		}
		else
		{
			// A quest that was not cleared grants nothing, so progress and collected boxes are
			// wiped.
			questManager.ResetProgress();
			questManager.ResetTreasureBox();
		}
		// 取得した宝箱は破棄
		DataManager.Instance().RemoveTreasureBox();
		// 敵ドロップも破棄
		DataManager.Instance().RemoveEnemyDrop();
		// Marks the quest as no longer running once its drops have been handled.
		DataManager.Instance().questManager.isStart = false;
		
		// When the result network step is not finished yet, the data is computed now; otherwise
		// the copy written by ResultData.Save is reloaded, so progress such as latestStage is not
		// advanced a second time.
		if (!questManager.isResultNetworkFinish)
		{
			_SetResultData();
		}
		else
		{
			m_ResultData.Load();
		}

		// Entering the first state through _ChangeState runs its init hook.
		_ChangeState(EResultState.eSTATE_FADE_IN_WAIT);
	}

	/// <summary>
	/// The state machine is held while pause flag 1022 is set, but the tutorial keeps updating even
	/// then.
	/// </summary>
	private void Update()
	{
		if (!PauseManager.IsPause(1022))
		{
			_UpdateState();
		}

		if (m_ResultTutorial != null)
		{
			m_ResultTutorial.Update();
		}
	}

	/// <summary>
	/// Undoes the Awake event subscriptions, hides any active native view and unloads the assets
	/// loaded through GameLoader.
	/// </summary>
	private void OnDestroy()
	{
		GoogleIABManager.billingSupportedEvent -= _ResultShop_CallBackBillingSupported;
		GoogleIABManager.billingNotSupportedEvent -= _ResultShop_CallBackBillingNotSupported;
		GoogleIABManager.purchaseSucceededEvent -= _ResultShop_CallBackPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= _ResultShop_CallBackPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent -= _ResultShop_CallBackConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent -= _ResultShop_CallBackConsumePurchaseFailed;
		AppNetworkManager.Instance().etcetera.HideActiveView();

		GameLoader.Instance().AssetUnload();
		// Boss and quest data survive only when leaving for "coinsaga"; any other destination,
		// including none, destroys them.
		if (m_NextScene != "coinsaga")
		{
			DataManager.Instance().bossDataManager.DestroyBossData();
			DataManager.Instance().DestroyQuestData();
		}
	}

	/// <summary>
	/// Writes the result data on quit; Start reloads it with ResultData.Load once
	/// isResultNetworkFinish is set.
	/// </summary>
	private void OnApplicationQuit()
	{
		m_ResultData.Save();
	}

	/// <summary>
	/// リザルトデータの設定
	/// </summary>
	private void _SetResultData()
	{
		// Progress moves on only when the cleared stage equals playerData.latestStage in a normal
		// area. Example: latestStage 10 is cleared and the area's table ends at stageId 10, so
		// latestArea goes up by one and latestStage becomes 11. _UnlockSlot then matches unlock
		// rows against 11. A replay with a tutorial running unlocks against the stage number as it
		// stands.
		QuestManager questManager = DataManager.Instance().questManager;
		PlayerData playerData = DataManager.Instance().playerData;

		if (DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_CLEAR)
		{
			// エリアID
			int areaId = questManager.questData.databaseStage.areaId;
			// 最新のステージをクリアしたら次ステージに進める
			if (QuestData.IsNormalQuestArea(areaId))
			{
				if (questManager.questData.databaseStage.stageId == playerData.latestStage)
				{
					// The area number is zero-padded to six digits, so area 12 loads
					// "database/stage/stage000012". The last entry is read as the area's final
					// stage, which assumes the table is non-empty and ordered.
					DatabaseStage[] stageArea =	DatabaseStage.Load("database/stage/stage" + playerData.latestArea.ToString("D6"));
					if (playerData.latestStage >= stageArea[stageArea.Length - 1].stageId)
					{
						playerData.latestArea++;
					}
					playerData.latestStage++;

					_UnlockSlot();
				}
				// リプレイ、または最新のステージをクリアしていなくてチュートリアルを行う場合
				else if (m_ResultTutorial != null)
				{
					// Here latestStage has not changed, so unlocks are matched against the current
					// stage.
					_UnlockSlot();
				}
			}
			// 結果処理
			questManager.DeletePrevQuestData();
		}

		// The green count sums the plain, star, coin and item green boxes.
		m_ResultData.greenTreasureNum = questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_GREEN] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_GREEN] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_GREEN] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_ITEM_GREEN];
		// Gold boxes are added into the red count, so gold never shows as a third total.
		m_ResultData.redTreasureNum = questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_RED] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_RED] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_RED] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_ITEM_RED] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_GOLD] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_GOLD] +
										questManager.getTreasureNum[(int)CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_GOLD];
	}

	/// <summary>
	/// Appends the hitId of every slot unlock row whose unlockStageId equals the current
	/// latestStage, so it must run after latestStage has been advanced. The list is never cleared
	/// here, so a second call would add the same ids again.
	/// </summary>
	private void _UnlockSlot()
	{
		DatabaseSlotUnlock[] databaseSlotUnlock = DatabaseSlotUnlock.Load( "database/slot_unlock" );
		for( int i = 0; i < databaseSlotUnlock.Length; ++i )
		{
			if( databaseSlotUnlock[i].unlockStageId == DataManager.Instance().playerData.latestStage )
			{
				// These four hit types are skipped and never put into m_SlotUnlockId.
				switch( (SlotManager.ESlotHitType)databaseSlotUnlock[i].hitId )
				{
				case SlotManager.ESlotHitType.eTYPE_ROULETTE_BALL_MOON:
				case SlotManager.ESlotHitType.eTYPE_ROULETTE_BALL_SUN:
				case SlotManager.ESlotHitType.eTYPE_APPLE:
				case SlotManager.ESlotHitType.eTYPE_PORTION_S:
					continue;
				default:
					m_SlotUnlockId.Add( databaseSlotUnlock[i].hitId );
					break;
				}
			}
		}
	}

	/// <summary>
	/// EXPスターバー表示処理
	/// </summary>
	private void _UpdateExpStar()
	{
		// Reads the player snapshot held in the result data rather than the live DataManager
		// player. The gauge therefore shows the values as of that snapshot while the screen
		// animates.
		PlayerData playerData = m_ResultData.playerDataClone;

		MenuUtility.SetText("exp_num1", "+" + m_ResultData.restExp.ToString(), m_ResultTop);
		// Below max level the label is exp/nextExp; at max level text 110046 is shown instead.
		if (playerData.level < playerData.levelMax)
		{
			string expString = playerData.exp.ToString() + "/" + playerData.nextExp.ToString();
			MenuUtility.SetText("exp_num2", expString, m_ResultTop);
		}
		else
		{
			MenuUtility.SetText("exp_num2", TextData.GetTextByID(110046), m_ResultTop);
		}

		Transform expGageBlue = m_ResultTop.transform.Find("exp_gage_blue");
		// Example: exp 50 and nextExp 200 give a rate of 0.25, so the bar width becomes 426 × 0.25
		// = 106.5. Mathf.Min caps the rate at 1 so overflow exp cannot widen the bar past 426, and
		// at max level the bar is always full.
		float expRate = ((float)playerData.exp) / ((float)playerData.nextExp);
		Vector3 scale = expGageBlue.localScale;
		if (playerData.level < playerData.levelMax)
		{
			scale.x = (426.0f * Mathf.Min(expRate, 1.0f));
		}
		else
		{
			scale.x = (426.0f);
		}
		expGageBlue.localScale = scale;

		//スター
		MenuUtility.SetText("starpoint_num1", "+" + m_ResultData.restStar.ToString(), m_ResultTop);
		MenuUtility.SetText("starpoint_num2", playerData.star.ToString(), m_ResultTop);
	}

	/// <summary>
	/// ヘッダのパラメータ更新(スタミナ、お金、レア石）
	/// </summary>
	private void _UpdateHeaderStatus()
	{
		// Reads live DataManager player values, unlike _UpdateExpStar, and scales the stamina
		// gauge to 260 units at full.
		PlayerData playerData = DataManager.Instance().playerData;

		// スタミナ
		int stamina = playerData.stamina;
		int staminaMax = playerData.staminaMax;
		// staminaBar is added to stamina measured in staminaBarWaitTime units before flooring.
		// Example: stamina 10, wait time 30 and staminaBar 15 give floor(315 / 30) = 10, so the
		// text reads "10/" followed by the maximum.
		string staminaString = (Mathf.FloorToInt(((stamina * m_ResultData.staminaBarWaitTime) + m_ResultData.staminaBar) / m_ResultData.staminaBarWaitTime)).ToString() + "/" + staminaMax.ToString();

		MenuUtility.SetText("current_stamina", staminaString, m_HeaderGaugeInner);
		
		Transform staminaGageBlue = m_HeaderGaugeInner.transform.Find("gage_blue");

		float staminaRate = 0.0f;
		// The same sum is divided by staminaMax × staminaBarWaitTime; the guard keeps the rate at
		// 0 when the maximum is 0 instead of dividing by zero.
		if (staminaMax > 0)
		{
			staminaRate = ((stamina * m_ResultData.staminaBarWaitTime) + m_ResultData.staminaBar) / (staminaMax * m_ResultData.staminaBarWaitTime);
		}

		Vector3 staminaScale = staminaGageBlue.localScale;
		staminaScale.x = 260.0f * staminaRate;
		staminaGageBlue.localScale = staminaScale;

		// コイン
		if (playerData.coin != m_HeaderGaugeInnerCoin)
		{
			// Coin and dia labels are only rewritten when the value differs from the cached one,
			// which avoids setting identical text every frame.
			MenuUtility.SetText("current_coin", playerData.coin.ToString(), m_HeaderGaugeInner);
			m_HeaderGaugeInnerCoin = playerData.coin;
		}

		// レア
		if (playerData.dia != m_HeaderGaugeInnerDia)
		{
			MenuUtility.SetText("current_dia", playerData.dia.ToString(), m_HeaderGaugeInner);
			m_HeaderGaugeInnerDia = playerData.dia;
		}
	}

	/// <summary>
	/// 戦績士官のパラメータ更新
	/// </summary>
	private void _UpdateTokkou()
	{
		// ランキング
		MenuUtility.SetText("daily_num_rank", m_ResultData.rankNumDaily.ToString(), m_FooterTokkou);
		// Rank numbers are written whole, while the point counters count up by one per call.
		MenuUtility.SetText("total_num_rank", m_ResultData.rankNumTotal.ToString(), m_FooterTokkou);

		// ポイント
		if (m_ResultData.rankPointDailyActive <= m_ResultData.rankPointDaily)
		{
			// Shows the active value and then raises it by one until it passes the target.
			// Example: active 5 and target 7 show 5, 6 and 7 over three calls and stop with active
			// at 8. The resultData property returns m_ResultData, so both names update the same
			// object.
			MenuUtility.SetText("daily_num_pt", m_ResultData.rankPointDailyActive.ToString(), m_FooterTokkou);
			resultData.rankPointDailyActive++;
		}

		if (m_ResultData.rankPointTotalActive <= m_ResultData.rankPointTotal)
		{
			MenuUtility.SetText("total_num_pt", m_ResultData.rankPointTotalActive.ToString(), m_FooterTokkou);
			resultData.rankPointTotalActive++;
		}
	}


	/// <summary>
	/// 指定したステートへ遷移
	/// </summary>
	/// <param name="state">State.</param>
	private void _ChangeState(EResultState state)
	{
		// Native views are hidden first. _ExitState runs while m_State still holds the old state
		// and _InitState after the new one is set, so each hook sees the state it belongs to.
		AppNetworkManager.Instance().etcetera.HideActiveView();
		_ExitState();
		m_State = state;
		_InitState();
	}
}
