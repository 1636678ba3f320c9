/*
 * Runs the my page menu screen as a state machine driven once per frame by Update, which first
 * calls the handler for m_State and then polls the buttons. PlayIn always starts in NETWORK_WAIT,
 * which sends the my page XML request and, on success, moves to POPUP_IN when popup info exists or
 * to IN otherwise. IN loads the page prefab, fills it from the banner, info, panel and deck data,
 * and moves to LOOP once the animation ends; LOOP rotates the large card and accepts taps. The
 * three OUT states delete m_PageObject when they exit and then move to m_NextState, which taps set
 * beforehand and PlayOut clears to NONE. Callers must set topBannerData and gachaPanelButtonData,
 * and call InitPanelButtonData before AddPanelButtonData, before the IN state runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マイページページ
/// </summary>
public class MenuPageMypage : MenuPageBase
{
	/// <summary>
	/// Each value except NONE and NUM has matching _Init, _Exit and _Update methods that the three
	/// switch statements dispatch to; in NONE no handler runs, so the page stays idle until PlayIn.
	/// </summary>
	public enum EMyPageState {
		eSTATE_NONE = -1,
		eSTATE_IN = 0,
		eSTATE_LOOP,
		eSTATE_OUT,
		eSTATE_DETAIL_IN,
		eSTATE_DETAIL_LOOP,
		eSTATE_DETAIL_OUT,
		eSTATE_POPUP_IN,
		eSTATE_POPUP_LOOP,
		eSTATE_POPUP_OUT,
		eSTATE_NETWORK_WAIT,
		eSTATE_NETWORK_ERROR,
		eSTATE_CONFIRM_TITLE,
		eSTATE_FADE_OUT_TITLE,
		eSTATE_NUM,
	};

	/// <summary>
	/// Prefab path given to LoadPageObject for the main page; the child paths below are resolved
	/// under the transform of the object it loads.
	/// </summary>
	private const string OBJECT_NAME 		= "mypage/21_mypage";			// オブジェクト名.
	private const string BG_NAME			= "menu_bg";					// 背景オブジェクト名.
	private const string DETAIL_OBJECT      = "common/card_detail";         // カードの詳細オブジェクト名.

	private const int TITLE_TEXT_MYPAGE		= 110000;						// マイページ：タイトル文言
    private const int TITLE_TEXT_DETAIL     = 130003;                       // カード詳細：タイトル文言
	private const int FOOTER_TEXT_MYPAGE	= 112000;						// マイページ：フッター文言
	private const int FOOTER_TEXT_DETAIL	= 112038;						// ユニットクエスト詳細：フッター文言

	/// <summary>
	/// These child paths are looked up under m_PageObject every frame in _UpdateButtonState, so
	/// they must match the hierarchy of the OBJECT_NAME prefab.
	/// </summary>
	private const string MAIL_BUTTON		= "scroll_panel/mail_btn";		// メールボタンオブジェクト名.
    private const string ITEM_BUTTON        = "scroll_panel/item_btn";      // アイテムボタンオブジェクト名.
	private const string GACHA_PANEL		= "scroll_panel/gacha_panel_table/legend_btn";	// ガチャ告知パネル.
    private const string VIP_BUTTON         = "title/vip_btn";              // パトロン契約ボタンオブジェクト名

	/// <summary>
	/// Found with GameObject.Find when the title confirmation dialog opens, so an active scene
	/// object must carry exactly this name.
	/// </summary>
	private const string POPUP_PANEL_NAME	= "Panel(POPUP)";

	private const string IN_ANIM_NAME		= "menu_in";					// インアニメーション名.
	private const string OUT_ANIM_NAME		= "menu_out";					// アウトアニメーション名.

	/// <summary>
	/// m_State picks the handler that runs each frame; m_NextState is where OUT, DETAIL_OUT and
	/// POPUP_OUT go once their animation or color effect ends.
	/// </summary>
	private EMyPageState 	m_State;
	private EMyPageState 	m_NextState;
	
	/// <summary>
	/// Seconds spent in the current state: _InitState sets it to zero and _UpdateState adds
	/// Time.deltaTime after every state update.
	/// </summary>
	private float			m_Time;

	private PlayerData		m_PlayerData;					// プレイヤーデータ.
	
	private CardData		m_SelectedCardData;				// 詳細表示されるカードのデータ.
	private int				m_SelectedCardIndex;			// 選択されているカードのインデックス.
	/// <summary>
	/// Grows by deltaTime in LOOP; once it passes 10 seconds the large card moves to the next deck
	/// slot, and a manual card tap resets it.
	/// </summary>
	private float			m_ChangeCardTime;				// 自動でカードをスクロールする時間.

	private BannerData		m_TopBannerData;				// トップバナーの表示情報.
	/// <summary>
	/// Read by index 0 to 4 when the sub banner in that slot is tapped, so it needs an entry for
	/// each slot that can be tapped.
	/// </summary>
	private List<BannerData> m_BannerData;					// 一覧バナーの表示情報.
	/// <summary>
	/// Read by index 0 to 4 when a NEW information row is tapped.
	/// </summary>
	private NewInfoData[]	m_NewInfoData;					// NEWインフォメーションの表示情報.
	private InfoDataManager m_InfoDataManager;            	// お知らせデータ管理

	private BannerData		m_LargeBannerData;				// ポップアップに表示する大きなバナーの表示情報.
	private BannerData		m_SmallBannerData;				// 小さなバナーの表示情報.

	/// <summary>
	/// Created or cleared by InitPanelButtonData and filled by AddPanelButtonData; the two legend
	/// buttons open entries 0 and 1.
	/// </summary>
	private List<PanelButtonData> m_PanelButtonData;		// ボタン情報

	/// <summary>
	/// _InitStateIn and _UpdateButtonState both check this for null before touching the gacha
	/// panel.
	/// </summary>
	private PanelButtonData	m_GachaPanelButtonData;			// ガチャ告知のパネルボタン情報(nullの場合は表示しない)

	/// <summary>
	/// Makes sure RequestXmlMyPage is sent only once each time NETWORK_WAIT is entered, even though
	/// its update runs every frame.
	/// </summary>
	private bool			m_NetworkConnect;				// ネットワーク通信.

	/// <summary>
	/// Created in CONFIRM_TITLE init, updated each frame while that state lasts, and destroyed and
	/// nulled when the state exits.
	/// </summary>
	private Dialog			m_ConfirmTitleDialog;			// タイトル戻り確認ダイアログ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MenuPageMypage()
	{
		m_State						= EMyPageState.eSTATE_NONE;
		m_NextState					= EMyPageState.eSTATE_NONE;
		m_Time						= 0.0f;
		// Cached once here; PlayIn reads the active deck through m_PlayerData, and the popup and
		// banner logic reads through m_InfoDataManager.
		m_PlayerData				= DataManager.Instance().playerData;
        m_InfoDataManager			= DataManager.Instance().infoDataManager;
		m_NetworkConnect			= false;
		m_ConfirmTitleDialog		= null;
		m_GachaPanelButtonData		= null;
	}
	
	/// <summary>
	/// Set from outside; IN passes it to InitMypage and UpdateMypage, LOOP passes it to
	/// SetBannerImage, and a tap on the top banner calls GoLinkPage on it.
	/// </summary>
	public BannerData topBannerData {
		set { m_TopBannerData = value; }
		get { return m_TopBannerData; }
	}

	/// <summary>
	/// When null, no gacha panel is set up in IN and no gacha tap is checked in LOOP.
	/// </summary>
	public PanelButtonData gachaPanelButtonData {
		set { m_GachaPanelButtonData = value; }
		get { return m_GachaPanelButtonData; }
	}


	/// <summary>
	/// 更新
	/// </summary>
	public override void Update()
	{
		// 状態を更新
		_UpdateState();
		
		// ボタンの状態を更新
		_UpdateButtonState();
	}

	/// <summary>
	/// インを実行
	/// </summary>
    /// <param name="pageStateIndex">遷移先ステート</param>
	public override void PlayIn(int pageStateIndex)
    {
		// デッキを空の状態でマイページに来た場合デフォルトのものを入れる
		if (m_PlayerData.cardDataActive[0].uniqueId == -1) {
			// The first active card's uniqueId of -1 marks an empty deck, so a default deck is put
			// in place before the page shows cards from it.
			m_PlayerData.InitDeck();
		}

		// Forcing NONE first turns the _ExitState inside _ChangeState into a no-op, so whatever
		// state the page was in has its exit handler skipped.
		m_State		= EMyPageState.eSTATE_NONE;		
		// The cast takes the caller's index as an EMyPageState value; NETWORK_WAIT does not read
		// m_NextState and picks IN or POPUP_IN by itself.
		m_NextState	= (EMyPageState)pageStateIndex;	// エラーページに移る場合があるためリクエスト情報を設定する
		_ChangeState(EMyPageState.eSTATE_NETWORK_WAIT);
	}

	/// <summary>
	/// アウトを実行
	/// </summary>
	public override void PlayOut()
	{
        // With NONE here, the OUT state that follows ends in NONE once its animation finishes,
        // leaving the page idle with its object deleted.
        m_NextState = EMyPageState.eSTATE_NONE;

        // Stops the small banner texture load before the page leaves.
        m_SmallBannerData.StopLoadTexture();

        // Only the three loop states start an exit; during an in animation, network wait, dialog
        // or fade, PlayOut changes no state.
        switch( m_State )
        {
        case EMyPageState.eSTATE_LOOP:
            _ChangeState(EMyPageState.eSTATE_OUT);
            break;
        case EMyPageState.eSTATE_DETAIL_LOOP:
            _ChangeState(EMyPageState.eSTATE_DETAIL_OUT);
            break;
        case EMyPageState.eSTATE_POPUP_LOOP:
            // The popup may show a web view, which is removed before the fade out starts.
            MenuManager.Instance().infoPage.DestroyWebView();
            _ChangeState(EMyPageState.eSTATE_POPUP_OUT);
            break;
        }
	}
	
	/// <summary>
	/// オブジェクトの状態
	/// </summary>
	public override bool IsObjectDestroy()
	{
		// m_PageObject is set by LoadPageObject in IN and DETAIL_IN and by _LoadPopupPage in
		// POPUP_IN.
		return (m_PageObject == null);
	}
	
	/// <summary>
	/// インの判別
	/// </summary>
	public override bool IsPlayIn()
	{
		// True only for the main IN state; DETAIL_IN and POPUP_IN do not count.
		return (m_State == EMyPageState.eSTATE_IN);
	}
	
	/// <summary>
	/// アウトの判別
	/// </summary>
	public override bool IsPlayOut()
	{
        // Any of the three exit states counts, so callers see the page as leaving whichever view
        // it was showing.
        if (m_State == EMyPageState.eSTATE_OUT || m_State == EMyPageState.eSTATE_DETAIL_OUT || m_State == EMyPageState.eSTATE_POPUP_OUT) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// 状態を変更
	/// </summary>
	private void _ChangeState(EMyPageState state)
	{
		// The order is exit old, assign, then init new, so each init handler sees the new m_State.
		// When an update handler calls this, _UpdateState still adds deltaTime to the m_Time just
		// set to zero, so the new state starts one frame in.
		_ExitState();
		
		m_State = state;
		
		_InitState();
	}
	
	/// <summary>
	/// 状態を初期化
	/// </summary>
	private void _InitState()
	{
		// Every state starts with its timer at zero, before its own init runs.
		m_Time = 0.0f;
		switch(m_State) {
		case EMyPageState.eSTATE_IN:				_InitStateIn();				break;
		case EMyPageState.eSTATE_LOOP:				_InitStateLoop();			break;
		case EMyPageState.eSTATE_OUT:				_InitStateOut();			break;
		case EMyPageState.eSTATE_DETAIL_IN:			_InitStateDetailIn();		break;
		case EMyPageState.eSTATE_DETAIL_LOOP:		_InitStateDetailLoop();		break;
		case EMyPageState.eSTATE_DETAIL_OUT:		_InitStateDetailOut();		break;
        case EMyPageState.eSTATE_POPUP_IN:			_InitStatePopupIn();		break;
        case EMyPageState.eSTATE_POPUP_LOOP:		_InitStatePopupLoop();		break;
        case EMyPageState.eSTATE_POPUP_OUT:			_InitStatePopupOut();		break;
		case EMyPageState.eSTATE_NETWORK_WAIT:		_InitStateNetworkWait();	break;
		case EMyPageState.eSTATE_NETWORK_ERROR:		_InitStateNetworkError();	break;
		case EMyPageState.eSTATE_CONFIRM_TITLE:		_InitStateConfirmTitle();	break;
		case EMyPageState.eSTATE_FADE_OUT_TITLE:	_InitStateFadeOutTitle();	break;
		}
	}
	
	/// <summary>
	/// 状態を終了
	/// </summary>
	private void _ExitState()
	{
		switch(m_State) {
		case EMyPageState.eSTATE_IN:				_ExitStateIn();				break;
		case EMyPageState.eSTATE_LOOP:				_ExitStateLoop();			break;
		case EMyPageState.eSTATE_OUT:				_ExitStateOut();			break;
        case EMyPageState.eSTATE_DETAIL_IN:			_ExitStateDetailIn();		break;
        case EMyPageState.eSTATE_DETAIL_LOOP:		_ExitStateDetailLoop();		break;
        case EMyPageState.eSTATE_DETAIL_OUT:		_ExitStateDetailOut();		break;
        case EMyPageState.eSTATE_POPUP_IN:			_ExitStatePopupIn();		break;
        case EMyPageState.eSTATE_POPUP_LOOP:		_ExitStatePopupLoop();		break;
        case EMyPageState.eSTATE_POPUP_OUT:			_ExitStatePopupOut();		break;
		case EMyPageState.eSTATE_NETWORK_WAIT:		_ExitStateNetworkWait();	break;
		case EMyPageState.eSTATE_NETWORK_ERROR:		_ExitStateNetworkError();	break;
		case EMyPageState.eSTATE_CONFIRM_TITLE:		_ExitStateConfirmTitle();	break;
		case EMyPageState.eSTATE_FADE_OUT_TITLE:	_ExitStateFadeOutTitle();	break;
		}
	}
	
	/// <summary>
	/// 状態を更新
	/// </summary>
	private void _UpdateState()
	{
		switch(m_State) {
		case EMyPageState.eSTATE_IN:				_UpdateStateIn();			break;
		case EMyPageState.eSTATE_LOOP:				_UpdateStateLoop();			break;
		case EMyPageState.eSTATE_OUT:				_UpdateStateOut();			break;
        case EMyPageState.eSTATE_DETAIL_IN:			_UpdateStateDetailIn();		break;
        case EMyPageState.eSTATE_DETAIL_LOOP:		_UpdateStateDetailLoop();	break;
        case EMyPageState.eSTATE_DETAIL_OUT:		_UpdateStateDetailOut();	break;
        case EMyPageState.eSTATE_POPUP_IN:			_UpdateStatePopupIn();		break;
        case EMyPageState.eSTATE_POPUP_LOOP:		_UpdateStatePopupLoop();	break;
        case EMyPageState.eSTATE_POPUP_OUT:			_UpdateStatePopupOut();		break;
		case EMyPageState.eSTATE_NETWORK_WAIT:		_UpdateStateNetworkWait();	break;
		case EMyPageState.eSTATE_NETWORK_ERROR:		_UpdateStateNetworkError();	break;
		case EMyPageState.eSTATE_CONFIRM_TITLE:		_UpdateStateConfirmTitle();	break;
		case EMyPageState.eSTATE_FADE_OUT_TITLE:	_UpdateStateFadeOutTitle();	break;
		}
		
		// Added after dispatch, so a state change made during this frame's update already counts
		// one frame of time.
		m_Time += Time.deltaTime;
	}
	
	/// <summary>
	/// インドを初期化
	/// </summary>
	private void _InitStateIn()
	{
		// オブジェクトをロード
		LoadPageObject(OBJECT_NAME);
		LoadBgObject(BG_NAME);				// 背景用オブジェクトのロード

		// ガチャ告知パネルを設定
		if (m_GachaPanelButtonData != null) {

			// The GachaPanelLink component sits on gacha_panel_table, the parent of the legend_btn
			// path in GACHA_PANEL.
			GachaPanelLink legendBtn = m_PageObject.transform.FindChild("scroll_panel/gacha_panel_table").GetComponent<GachaPanelLink>();
			// System.DateTime.Parse throws FormatException if period is not a date string it can
			// read.
			System.DateTime limit = System.DateTime.Parse(m_GachaPanelButtonData.period);

			legendBtn.Init();
			legendBtn.Load(m_GachaPanelButtonData.pictURL);

			// Three displays: a completed panel shows only the limit; otherwise a leftPoint of 0
			// shows the count only, and any other value shows the points as well.
			if (m_GachaPanelButtonData.clearType == PanelButtonData.EClearType.eTYPE_COMPLETE) {
				legendBtn.SetDataComplete(limit);
			} else {
				if (m_GachaPanelButtonData.leftPoint == 0) {
					legendBtn.SetDataCountOnly(m_GachaPanelButtonData.panelNo, limit, m_GachaPanelButtonData.clearType);
				} else {
					legendBtn.SetData(m_GachaPanelButtonData.leftPoint, m_GachaPanelButtonData.panelNo, limit, m_GachaPanelButtonData.clearType);
				}
			}
		}

		// 表示情報
		m_BannerData		=	m_InfoDataManager.GetBannerData();		// 一覧バナーの表示情報
		m_NewInfoData		=	m_InfoDataManager.GetNewInfoData();		// お知らせの表示情報
		// This is the same object InfoDataManager holds; its state is reset to NONE here and its
		// texture is loaded once LOOP begins.
		m_SmallBannerData	=	DataManager.Instance().infoDataManager.smallBannerData;	// 小さなバナーの表示情報
		m_SmallBannerData.state = BannerData.EBannerState.eSTATE_NONE;

		//表示情報の更新
		MypageView.InitMypage( m_PageObject, m_TopBannerData );	//表示情報を一旦初期化
		MypageView.UpdateMypage( m_PageObject, m_SmallBannerData, m_TopBannerData, m_BannerData, m_PanelButtonData, m_GachaPanelButtonData );

		// 初期化
		m_ChangeCardTime = 0.0f;	// 自動でカードをスクロールする時間のリセット
			
		// テキストの設定
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(TITLE_TEXT_MYPAGE), m_PageObject );
		MenuUtility.SetFooterText(FOOTER_TEXT_MYPAGE);

		// アセットバンドルcheck
		if (LoadAssetBundle.hasChanged) {
			AppNetworkManager.Instance().RequestCheckDownloadReward();
		}
		
		// インアニメを再生
		PlayAnimation(IN_ANIM_NAME, 0.01f);
		
		// VIPパスデータをXMLで取得
		AppNetworkManager.Instance().RequestXmlVIPData(false);

		// ボタンの見た目をVIPパスの状態に応じて表示する
		Transform VIPButton = m_PageObject.transform.Find(VIP_BUTTON);
		CommonButton button;
		Transform label;
		UILabel uiLabel;

		// This chain has no null checks, so the prefab must contain title/vip_btn with a
		// CommonButton and a Label child that holds a UILabel; _UpdateButtonState refreshes the
		// same label every frame.
		button = VIPButton.GetComponent<CommonButton>();
		label = button.transform.FindChild("Label");
		uiLabel = label.GetComponent<UILabel>();

		// ラベルの設定
		VIPManager.Instance().SetVIPButtonLabelText(uiLabel);

	}
	
	/// <summary>
	/// インドを終了
	/// </summary>
	private void _ExitStateIn()
	{
	}
	
	/// <summary>
	/// インドを更新
	/// </summary>
	private void _UpdateStateIn()
	{
		// IN lasts exactly as long as the page's in animation plays.
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState(EMyPageState.eSTATE_LOOP);
		}
	}
	
	/// <summary>
	/// ループを初期化
	/// </summary>
	private void _InitStateLoop()
	{
		// The small banner texture starts loading only after the in animation, and again on every
		// later entry into LOOP.
		m_SmallBannerData.LoadTexture();

		// Every entry into LOOP restarts the card rotation at slot 0, including a return from
		// CONFIRM_TITLE after the player answers No.
		m_SelectedCardIndex = 0;	// 初期化
	}
	
	/// <summary>
	/// ループを終了
	/// </summary>
	private void _ExitStateLoop()
	{
	}
	
	/// <summary>
	/// ループを更新
	/// </summary>
	private void _UpdateStateLoop()
	{
		// どの情報が表示可能になっているかをチェック
		MypageView.SetBannerImage(m_PageObject, m_SmallBannerData, m_TopBannerData, m_BannerData);

		// 自動でカードをスクロールする
		if( m_ChangeCardTime > 10.0f ) {
			// インデックスを増やす
			m_SelectedCardIndex++;
			// The deck has nine slots, 0 to 8, so after slot 8 the index wraps to 0.
			if( m_SelectedCardIndex >= 9 ) {
				m_SelectedCardIndex = 0;		// 0に戻す
			}
			// 表示の変更
			DeckData 	deckData	= DataManager.Instance().deckDataManager.GetSelectedDeckData();
			CardData 	cardData	= deckData.GetCardByIndex(m_SelectedCardIndex);
			// For example, with cards in slots 0 to 4 the index goes 4, then 5, which is empty,
			// and falls back to 0, so the rotation loops over the filled slots at the front.
			if( cardData.IsEmpty() ) {			// 空の場合は0に戻してもう一回実行する
				m_SelectedCardIndex 	= 0;
				cardData				= deckData.GetCardByIndex(m_SelectedCardIndex);
			}
			MypageView.SetLargeCard(m_PageObject, cardData, m_SelectedCardIndex);
			// タイマーはリセット
			m_ChangeCardTime = 0.0f;
		}
		// The timer is advanced after the check, so the card changes on the first frame after more
		// than 10 seconds have built up.
		m_ChangeCardTime += Time.deltaTime;
	}
	
	/// <summary>
	/// アウトを初期化
	/// </summary>
	private void _InitStateOut()
	{
		// Uses the same out animation as DETAIL_OUT; _UpdateStateOut waits for it to finish.
		PlayAnimation(OUT_ANIM_NAME, 0.01f);
	}
	
	/// <summary>
	/// アウトを終了
	/// </summary>
	private void _ExitStateOut()
	{
		// The main page object is deleted on exit, so the next state, for example DETAIL_IN, can
		// load its own prefab into m_PageObject.
		DeletePageObject();
	}
	
	/// <summary>
	/// アウトを更新
	/// </summary>
	private void _UpdateStateOut()
	{
		if( !m_PageObject.animation.isPlaying ) {
			// After a card detail tap, m_NextState is DETAIL_IN; after PlayOut it is NONE.
			_ChangeState(m_NextState);
		}
	}
	
	/// <summary>
	/// 詳細インを初期化
	/// </summary>
	private void _InitStateDetailIn()
	{
		// オブジェクトをロード
		LoadPageObject(DETAIL_OBJECT);
        // The detail view is a separate prefab loaded into the same m_PageObject slot, with the
        // menu background loaded again.
        LoadBgObject(BG_NAME);                              // 背景用オブジェクトのロード

		// m_SelectedCardData is set by the large card tap or a card long press just before OUT;
		// all three button slots are set to NONE.
		MenuCardDetail.ShowCardDetail( m_SelectedCardData, MenuCardDetail.EButtonType.eTYPE_NONE, 
															MenuCardDetail.EButtonType.eTYPE_NONE, 
															MenuCardDetail.EButtonType.eTYPE_NONE,  
															m_PageObject );
		
		// テキストの設定
		MenuUtility.SetText("title/title_label",	TextData.GetTextByID(TITLE_TEXT_DETAIL), m_PageObject );
		MenuUtility.SetFooterText(FOOTER_TEXT_DETAIL);
		
		// インアニメを再生
		PlayAnimation(IN_ANIM_NAME, 0.01f);
	}
	
	/// <summary>
	/// 詳細インを終了
	/// </summary>
	private void _ExitStateDetailIn()
	{
	}
	
	/// <summary>
	/// 詳細インを更新
	/// </summary>
	private void _UpdateStateDetailIn()
	{
		// Like IN, detail input waits for the in animation to finish before buttons are handled in
		// DETAIL_LOOP.
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState(EMyPageState.eSTATE_DETAIL_LOOP);
		}
	}
	
	/// <summary>
	/// 詳細ループを初期化
	/// </summary>
	private void _InitStateDetailLoop()
	{
	}
	
	/// <summary>
	/// 詳細ループを終了
	/// </summary>
	private void _ExitStateDetailLoop()
	{
	}
	
	/// <summary>
	/// 詳細ループを更新
	/// </summary>
	private void _UpdateStateDetailLoop()
	{
	}
	
	/// <summary>
	/// 詳細アウトを初期化
	/// </summary>
	private void _InitStateDetailOut()
	{
		// Plays the same out animation as the main page.
		PlayAnimation(OUT_ANIM_NAME, 0.01f);
	}
	
	/// <summary>
	/// 詳細アウトを終了
	/// </summary>
	private void _ExitStateDetailOut()
	{
		// Deletes the detail prefab before m_NextState, normally IN, loads the main page again.
		DeletePageObject();
	}
	
	/// <summary>
	/// 詳細アウトを更新
	/// </summary>
	private void _UpdateStateDetailOut()
	{
		// The back buttons and the footer set m_NextState to IN, and PlayOut sets it to NONE.
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState(m_NextState);
		}
	}
	
	/// <summary>
	/// ポップインを初期化
	/// </summary>
    private void _InitStatePopupIn()
	{
		// 画像がなかった時用なので、ダイアログ外では色付きの画像を利用している
		m_LargeBannerData 	= DataManager.Instance().infoDataManager.largeBannerData;
		// Both banner objects are taken from InfoDataManager and reset to NONE; their textures
		// begin loading in POPUP_LOOP.
		m_SmallBannerData	= DataManager.Instance().infoDataManager.smallBannerData;
		m_LargeBannerData.state = BannerData.EBannerState.eSTATE_NONE;
		m_SmallBannerData.state = BannerData.EBannerState.eSTATE_NONE;

        //オブジェクトをロード
        _LoadPopupPage();

		// モザイクのプレイ
		MenuUtility.PlayColorObneren(m_PageObject, true);
	}
	
	/// <summary>
	/// ポップインを終了
	/// </summary>
	private void _ExitStatePopupIn()
	{
	}
	
	/// <summary>
	/// ポップインを更新
	/// </summary>
    private void _UpdateStatePopupIn()
	{
		// POPUP_IN ends when the color effect that PlayColorObneren started with true has
		// finished.
		if( !MenuUtility.IsPlayColorObneren(m_PageObject, true) ) {
            _ChangeState(EMyPageState.eSTATE_POPUP_LOOP);
		}
	}

    /// <summary>
    /// Set by _LoadPopupPage: the scroll panel, its grid's collider, and the collider center and
    /// clip range as first loaded, which POPUP_LOOP uses as its baseline.
    /// </summary>
    protected Transform   m_PanelTrans;
    protected Transform   m_ColliderTrans;
    protected BoxCollider m_Collider;
    protected Vector3     m_BasicPosition;
    protected Vector4     m_BasicClipRange;

	/// <summary>
	/// ポップループを初期化
	/// </summary>
    private void _InitStatePopupLoop()
	{
		// Both popup banner textures start loading only after the popup has faded in.
		m_LargeBannerData.LoadTexture();
		m_SmallBannerData.LoadTexture();
	}
	
	/// <summary>
	/// ポップループを終了
	/// </summary>
	private void _ExitStatePopupLoop()
	{
	}
	
	/// <summary>
	/// ポップループを更新
	/// </summary>
    private void _UpdateStatePopupLoop()
	{
        // Division comes before subtraction here: the result is basicY - (panelY / scaleY). For
        // example, with basicY 0, panel y 100 and scale y 2, the result is -50.
        float y_diff = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_ColliderTrans.localScale.y;
        // The collider center and the panel clip center share the same y, so the tap area and the
        // visible clip move together as the panel scrolls.
        m_Collider.center = new Vector3(m_BasicPosition.x, y_diff, m_BasicPosition.z );

        UIPanel panel = m_PanelTrans.GetComponent<UIPanel>() ;
        panel.clipRange = new Vector4(m_BasicClipRange.x, y_diff, m_BasicClipRange.z, m_BasicClipRange.w );
	}
	
	/// <summary>
	/// ポップアウトを初期化
	/// </summary>
    private void _InitStatePopupOut()
	{
		// モザイクのプレイ
		MenuUtility.PlayColorObneren(m_PageObject, false);
	}
	
	/// <summary>
	/// ポップアウトを終了
	/// </summary>
    private void _ExitStatePopupOut()
	{
        //オブジェクトをアンロード
		DeletePageObject();
	}
	
	/// <summary>
	/// ポップアウトを更新
	/// </summary>
    private void _UpdateStatePopupOut()
	{
		// Waits for the reverse color effect, then moves to m_NextState, which is IN after the
		// close button and NONE after PlayOut.
		if( !MenuUtility.IsPlayColorObneren(m_PageObject, false) ) {
			_ChangeState( m_NextState );
		}
	}
	
	//
	// 通信待機.
	//
	private void _InitStateNetworkWait()
	{
		// Only the background is loaded here; no page object exists until IN or POPUP_IN loads
		// one.
		LoadBgObject(BG_NAME);				// 背景用オブジェクトのロード

		// Cleared on every entry, so a return from NETWORK_ERROR sends the request again.
		m_NetworkConnect = false;
	}
	
	private void _ExitStateNetworkWait()
	{
	}
	
	private void _UpdateStateNetworkWait()
	{
		// ネットワーク通信まだしてない & フェード中じゃない.
        if (!m_NetworkConnect && !Fade.IsFade()) {
			// The request is held back while a screen fade is running and is sent on the first
			// frame without one.
			m_NetworkConnect = true;
			
			// ネットワーク通信開始
			AppNetworkManager.Instance().RequestXmlMyPage();
		}
		
		// ネットワーク通信待ち
		if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_MYPAGE) ) {
			// 正常
			if( AppNetworkManager.Instance().nextSequenceOK ) {
				// The result flags are cleared before acting on them, so a later wait does not see
				// this result again.
				AppNetworkManager.Instance().ResetValue();
				
				// お知らせ数をフィードから取得
				InfoData[] newInfoData = DataManager.Instance().infoDataManager.newInfoData;
				// The unread count from the feed goes onto the my page balloon, and the friend
				// request count onto the friend balloon.
				int	infoNum = DataManager.Instance().infoDataManager.GetInfoNum(newInfoData);

				// インフォメーションボタン
				MenuManager.Instance().header.SetBallonNum(infoNum, MenuHeader.EFooterButtonType.eTYPE_MYPAGE);
                
                // フレンドバルーン数もここで表示させておく
                MenuManager.Instance().header.SetBallonNum(m_PlayerData.friendApplyNum, MenuHeader.EFooterButtonType.eTYPE_FRIEND);

				// ポップアップ 情報あるなら、ポップアップ
				if (m_InfoDataManager.GetPopupInfo() != null) {
					// A popup is shown only when GetPopupInfo returns non-null, which POPUP_LOOP
					// and _LoadPopupPage depend on.
					_ChangeState(EMyPageState.eSTATE_POPUP_IN);
				} else {
					_ChangeState(EMyPageState.eSTATE_IN);
				}
			// エラー
			} else if( AppNetworkManager.Instance().nextSequenceNG ) {
				AppNetworkManager.Instance().ResetValue();
				// On failure the page goes through NETWORK_ERROR, which leads straight back to
				// NETWORK_WAIT.
				_ChangeState(EMyPageState.eSTATE_NETWORK_ERROR);
			}
		}
	}

	//
	// 通信エラー
	//
	private void _InitStateNetworkError()
	{
	}
	
	private void _ExitStateNetworkError()
	{
	}
	
	private void _UpdateStateNetworkError()
	{
		// On its first update this returns to NETWORK_WAIT, whose init clears m_NetworkConnect, so
		// the request is sent again on the next frame with no fade, and this repeats until it
		// succeeds.
		_ChangeState(EMyPageState.eSTATE_NETWORK_WAIT);
	}

	//
	// タイトル戻り確認
	//
	private void _InitStateConfirmTitle()
	{
		// The dialog is placed under the POPUP_PANEL_NAME object, with its text looked up by ID.
		m_ConfirmTitleDialog = new Dialog();
		m_ConfirmTitleDialog.Play(GameObject.Find(POPUP_PANEL_NAME), "_PERMANENT/UI/prefab/restart_confirm_a", TextData.GetTextByID(455005));
	}
	
	private void _ExitStateConfirmTitle()
	{
        // The null check lets exit run safely even if the dialog was never created or was already
        // destroyed.
        if (m_ConfirmTitleDialog != null) {
			m_ConfirmTitleDialog.Destroy();
			m_ConfirmTitleDialog = null;
		}
	}
	
	private void _UpdateStateConfirmTitle()
	{
		// The dialog gets no update of its own, so this state must drive it every frame until
		// IsPlaying turns false.
		m_ConfirmTitleDialog.Update();

		if (!m_ConfirmTitleDialog.IsPlaying()) {
			// Any result other than Yes or No leaves the page in this state, still updating the
			// dialog.
			switch( m_ConfirmTitleDialog.GetResult() ) {
			case Dialog.EResult.eRESULT_YES:
				_ChangeState(EMyPageState.eSTATE_FADE_OUT_TITLE);
				break;
			case Dialog.EResult.eRESULT_NO:
				// No returns to LOOP, whose init starts the small banner load again and resets the
				// card rotation to slot 0.
				_ChangeState(EMyPageState.eSTATE_LOOP);
				break;
			}
		}
	}

	//
	// タイトル戻りのフェードアウト.
	//
    private void _InitStateFadeOutTitle()
	{
		// The screen fade and the BGM fade both last 0.5 seconds, the BGM going from its current
		// AudioSource volume down to 0.
		Fade.FadeOut(0.5f);

		// BGMフェードアウト
		GameObject bgmObject = GameObject.Find("sound_bgm_menu");
		// The BGM object is looked up by name; the fade settings must be in place before
		// FadeOutStart is called.
		SoundBase sb = bgmObject.GetComponent<SoundBase>();
		sb.fadeOutStartVolume = sb.audio.volume;
		sb.fadeOutEndVolume   = 0f;
		sb.fadeOutTime        = 0.5f;
		sb.FadeOutStart(false);
	}

    private void _ExitStateFadeOutTitle()
    {
    }

    private void _UpdateStateFadeOutTitle()
    {
        // Nothing happens until the screen fade-out has finished; then the BGM object is destroyed
        // and the title scene starts loading.
        if (Fade.IsFadeOutFinish())
        {
			// BGMオブジェクト削除
			GameObject bgmObject = GameObject.Find("sound_bgm_menu");
			if (bgmObject != null) {
				Object.Destroy(bgmObject);
			}
			GameLoader.LoadAsync("title");
			
			// プレイヤーが戦闘終了→タイトル戻りした後にHOMEへ戻ることのないように強制的に消す
			// PlayerQuestQuitには何らかの理由で戦闘を終了したのかが入っている
			McPrefs.SetInt ("PlayerQuestQuit", 0);
			DataManager.Instance().isQuestQuit = false;			
			
			// Moving to NONE stops all further state handling while the title scene loads.
			_ChangeState(EMyPageState.eSTATE_NONE);
		}
	}
	
	/// <summary>
	/// ボタンの状態を更新.
	/// </summary>
	private void _UpdateButtonState()
	{
		// Unity objects test false when missing or destroyed, so the VIP label is refreshed every
		// frame in any state that has a page object.
		if(m_PageObject) {
			Transform VIPButton = m_PageObject.transform.Find(VIP_BUTTON);
			if(VIPButton) {
				CommonButton button = VIPButton.GetComponent<CommonButton>();
				Transform label = VIPButton.transform.FindChild("Label");
				UILabel uiLabel = label.GetComponent<UILabel>();

				// ラベルの設定
				VIPManager.Instance().SetVIPButtonLabelText(uiLabel);
			}
		}
		
		// Taps are handled only in LOOP, DETAIL_LOOP and POPUP_LOOP; each handler returns after
		// acting, so at most one tap is handled per frame, in the order written below.
		if( m_State == EMyPageState.eSTATE_LOOP ) {

			// レジェンドパネル用の戻るボタン対応
			if (!LegendPanelManager.Instance().IsOpenPanel()) {		// Panel を開いていたら戻るボタンは考慮しない

				// The device back button opens the title confirmation only when no legend panel is
				// open and no dialog is shown.
				if(Utility.PushBackButton()
				   && dialogObject == null) {
					_ChangeState(EMyPageState.eSTATE_CONFIRM_TITLE);
					return;
				}
			}

			// ガチャ告知パネル
			if (m_GachaPanelButtonData != null) {

				// The gacha tap opens the legend panel as the gacha type; the panel's status icon
				// is hidden first.
				CommonButton button = m_PageObject.transform.FindChild("scroll_panel/gacha_panel_table").GetComponent<GachaPanelLink>().GetButton();

				if(button.isTap) {
					button.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);

					// ステータスアイコンを非表示に
					MenuUtility.SetActive("status_icon", false, button.gameObject);

					// パネルを開く
					LegendPanelManager.Instance().OpenPanel(m_GachaPanelButtonData, LegendPanelManager.EPanelType.eTYPE_GACHA, true);

					return;
				}
			}

            // VIPパスボタン
            CommonButton vipButton = null;
            // This lookup is null-checked, unlike the mail, item and card lookups below.
            if(m_PageObject) {
                Transform transVIP = m_PageObject.transform.Find(VIP_BUTTON);
                if(transVIP) {
                    vipButton = transVIP.GetComponent<CommonButton>();
                }
            }
            if(vipButton && vipButton.isTap){
                vipButton.ResetTap();
                SoundCommon.PlaySound("sound_sys_decide", false);

				// VIPページを開く
				AppNetworkManager.Instance().RequestXmlVIPData(true);

                return;
            }
            

            // メールの表示
			CommonButton mailButton = m_PageObject.transform.Find(MAIL_BUTTON).GetComponent<CommonButton>();
			if( mailButton.isTap ) {
				mailButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				// The mail button leads to the item menu state with 29 as its argument, while the
				// item button below uses 0.
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_ITEM, 29);
				return;
			}
			
            // The rewards button leads to the reward menu state.
            CommonButton propButton = m_PageObject.transform.Find("scroll_panel/rewards_btn").GetComponent<CommonButton>();
            if( propButton.isTap )
            {
                propButton.ResetTap();
                SoundCommon.PlaySound("sound_sys_decide", false);
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_REWARD, 3);
                return;
            }
           
			// アイテムの表示
			CommonButton itemButton = m_PageObject.transform.Find(ITEM_BUTTON).GetComponent<CommonButton>();
			if( itemButton.isTap ) {
				itemButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_ITEM, 0);
				return;
			}

			// カードの詳細
            CommonButton detailButton = m_PageObject.transform.Find("scroll_panel/card_table/large_card").GetComponent<CommonButton>();
			if( detailButton.isTap ) {
				detailButton.ResetTap();
				
				SoundCommon.PlaySound("sound_sys_decide", false);
				
				// The large card opens the detail of the card at m_SelectedCardIndex, going
				// through OUT and then DETAIL_IN.
				DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
				m_SelectedCardData = deckData.GetCardByIndex( m_SelectedCardIndex );
								
				m_NextState = EMyPageState.eSTATE_DETAIL_IN;
				
				_ChangeState(EMyPageState.eSTATE_OUT);
				return;
			}
            
            // 選択の変更
			CommonButton cardButton = null;
			// Checks the nine slot buttons card_00 to card_08; "D2" pads the index, so 3 becomes
			// "03".
			for( int i = 0; i < 9; ++i ) {
                cardButton = m_PageObject.transform.FindChild("scroll_panel/card_table/card_" + i.ToString("D2")).GetComponent<CommonButton>();
				// A tap on an empty slot plays the error sound and keeps the selection, but still
				// ends this frame's handling.
				if( cardButton.isTap ) {
					DeckData 	deckData	= DataManager.Instance().deckDataManager.GetSelectedDeckData();
					CardData 	cardData	= deckData.GetCardByIndex(i);
					cardButton.ResetTap();
					if( !cardData.IsEmpty() ) {
						SoundCommon.PlaySound("sound_sys_decide", false);
						m_SelectedCardIndex = i;
						MypageView.SetLargeCard(m_PageObject, cardData, m_SelectedCardIndex);
						// 自動でやる用に
						m_ChangeCardTime = 0.0f;
					} else {
						SoundCommon.PlaySound("sound_sys_error", false);
					}
					return;
				} else if( cardButton.pressedTime > 1.0f ) {		// 長押し
					DeckData 	deckData	= DataManager.Instance().deckDataManager.GetSelectedDeckData();
					CardData 	cardData	= deckData.GetCardByIndex(i);
					if( !cardData.IsEmpty() ) {
						SoundCommon.PlaySound("sound_sys_decide", false);
						
						m_SelectedCardData = cardData;
						
						m_NextState = EMyPageState.eSTATE_DETAIL_IN;
						
						_ChangeState(EMyPageState.eSTATE_OUT);
					}
					return;
				}
			}

			// バナーの遷移
			CommonButton bannerButton = m_PageObject.transform.FindChild("scroll_panel/banner_table/banner_image").GetComponent<CommonButton>();
			if( bannerButton.isTap ) {
				bannerButton.ResetTap();			
				// The decide sound plays only when the banner can change page, but GoLinkPage is
				// called either way.
				if( m_TopBannerData.IsAbleChangePage() ) {
					SoundCommon.PlaySound("sound_sys_decide", false);
				}
				m_TopBannerData.GoLinkPage();
				return;
			}

			// バナーの遷移
			CommonButton subBannerButton = null;
			// Sub banners banner_00 to banner_04 map to m_BannerData entries 0 to 4.
			for( int i = 0; i < 5; ++i ) {
				subBannerButton = m_PageObject.transform.FindChild("scroll_panel/banner_grid/banner_" + i.ToString("D2") + "/banner_image").GetComponent<CommonButton>();
				if( subBannerButton.isTap ) {
					subBannerButton.ResetTap();
					if( m_BannerData[i].IsAbleChangePage() ) {
						SoundCommon.PlaySound("sound_sys_decide", false);
					}
					m_BannerData[i].GoLinkPage();
					return;
				}
			}
			
			// レジェンドボタン.
			CommonButton legend = null;
			// The two legend panels map to m_PanelButtonData entries 0 and 1 and open as the quest
			// type.
			for (int i = 0; i < 2; ++i) {
                legend = m_PageObject.transform.FindChild("scroll_panel/legend_grid/panel_" + i.ToString("D2")).GetComponent<CommonButton>();
				if (legend.isTap) {
					legend.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);

					// ステータスアイコンを非表示に
					MenuUtility.SetActive("status_icon", false, legend.gameObject);

					// パネルを開く
					LegendPanelManager.Instance().OpenPanel(m_PanelButtonData[i], LegendPanelManager.EPanelType.eTYPE_QUEST, true);

					return;
				}
			}
			
			// NEWインフォメーションの遷移
			CommonButton newInfoButton = null;
			// Rows info_00 to info_04 map to m_NewInfoData entries 0 to 4.
			for( int i = 0; i < 5; ++i ) {
				newInfoButton = m_PageObject.transform.FindChild("scroll_panel/new_info_table/table_grid/info_" + i.ToString("D2") + "/table_image").GetComponent<CommonButton>();
				if( newInfoButton.isTap ) {
					newInfoButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					m_NewInfoData[i].GoLinkPage();
					return;
				}
			}
			
			// 運営からのお知らせの遷移
			CommonButton manageInfoButton = null;
			for( int i = 0; i < 5; ++i ) {
				manageInfoButton = m_PageObject.transform.FindChild("scroll_panel/manage_info_table/table_grid/info_" + i.ToString("D2") + "/table_image").GetComponent<CommonButton>();
				if( manageInfoButton.isTap ) {
					manageInfoButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					// The row index is stored on the info page before the state request, so that
					// page can open the row that was tapped.
					MenuManager.Instance().infoPage.infoIndex = i;
					MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_INFO, 16);
					return;
				}
			}
			
			// フレンドからのお知らせの遷移
			CommonButton friendInfoButton = null;
			for( int i = 0; i < 5; ++i ) {
				friendInfoButton = m_PageObject.transform.FindChild("scroll_panel/friend_info_table/table_grid/info_" + i.ToString("D2") + "/table_image").GetComponent<CommonButton>();
				if( friendInfoButton.isTap ) {
					friendInfoButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					// A new GameObject with MenuPageFriendMono is created, and Unity's SendMessage
					// calls its GetFriendList method.
					MenuPageFriendMono _friend = (new GameObject()).AddComponent<MenuPageFriendMono>();
					_friend.SendMessage("GetFriendList");
					return;
				}
			}

			// NEWインフォメーションの遷移
			CommonButton newInfoListButton = m_PageObject.transform.FindChild("scroll_panel/new_info_table/table_grid/table_footer/list_btn").GetComponent<CommonButton>();
			// The three list buttons open the info state with the arguments 0, 3 and 9.
			if( newInfoListButton.isTap ) {
				newInfoListButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_INFO, 0);
				return;
			}
			
			// 運営からのお知らせの遷移
			CommonButton manageInfoListButton = m_PageObject.transform.FindChild("scroll_panel/manage_info_table/table_grid/table_footer/list_btn").GetComponent<CommonButton>();
			if( manageInfoListButton.isTap ) {
				manageInfoListButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_INFO, 3);
				return;
			}
			
			// フレンドからのお知らせの遷移
			CommonButton friendInfoListButton = m_PageObject.transform.FindChild("scroll_panel/friend_info_table/table_grid/table_footer/list_btn").GetComponent<CommonButton>();
			if( friendInfoListButton.isTap ) {
				friendInfoListButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_INFO, 9);
				return;
			}
			
		// 詳細ページ
		} else if( m_State == EMyPageState.eSTATE_DETAIL_LOOP ) {
			// The detail view closes on a back_btn tap or on the device back button when no dialog
			// is shown; ResetTap runs in both cases.
			CommonButton rightButton = m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
			if(rightButton.isTap
            	|| (Utility.PushBackButton()
				   && dialogObject == null
               		)) {
				rightButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_cancel", false);
				m_NextState = EMyPageState.eSTATE_IN;
				_ChangeState( EMyPageState.eSTATE_DETAIL_OUT );
				return;
			}
			CommonButton leftButton = m_PageObject.transform.Find("scroll_panel/left_btn").GetComponent<CommonButton>();
			if(leftButton.isTap){
				leftButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_cancel", false);
				m_NextState = EMyPageState.eSTATE_IN;
				_ChangeState( EMyPageState.eSTATE_DETAIL_OUT );
				return;
			}
			// The right button leaves my page for the deck edit state.
			CommonButton rightButton2 = m_PageObject.transform.Find("scroll_panel/right_btn").GetComponent<CommonButton>();
			if( rightButton2.isTap ) {
				rightButton2.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				// デッキ編成ページへ
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_EDIT, 6);
				return;
			}
			
		// ポップアップ情報
        } else if ( m_State == EMyPageState.eSTATE_POPUP_LOOP ) {
			// The popup info is fetched again every frame; POPUP_IN is entered only when it is
			// non-null.
			ManageInfoData popupData = m_InfoDataManager.GetPopupInfo();
			// 閉じる
			CommonButton close = m_PageObject.transform.FindChild("close_btn").GetComponent<CommonButton>();
            if (close.isTap) {
				close.ResetTap();
				SoundCommon.PlaySound("sound_sys_cancel", false);

				// For web popups the web view is removed before the fade out.
				if (popupData.dataType == ManageInfoData.EInfoDataType.eTYPE_WEB) {
					MenuManager.Instance().infoPage.DestroyWebView();
				}

				m_NextState = EMyPageState.eSTATE_IN;
				_ChangeState(EMyPageState.eSTATE_POPUP_OUT);
				return;
			}

			// 詳細
			if( popupData.dataType != ManageInfoData.EInfoDataType.eTYPE_TEXT
				&& popupData.dataType != ManageInfoData.EInfoDataType.eTYPE_WEB ) {
				CommonButton linkButton = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/sub_table/link_btn").GetComponent<CommonButton>();
				if( linkButton.isTap ) {
					Debug.Log(popupData.linkType);		// 何故か遷移先がエラーになるのでてきとうにログをはく
					linkButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					popupData.GoLinkPage();
					return;
				}
			}
			// Banner popups also open the link from their banner image.
			if(popupData.dataType == ManageInfoData.EInfoDataType.eTYPE_BANNER) {
				CommonButton bannerButton = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/banner_table/banner_image").GetComponent<CommonButton>();
				if( bannerButton.isTap ) {
					Debug.Log(popupData.linkType);		// 何故か遷移先がエラーになるのでてきとうにログをはく
					bannerButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					popupData.GoLinkPage();
					return;
				}
			}
			// ポップアップ情報にイラスト用を追加
			if(popupData.dataType == ManageInfoData.EInfoDataType.eTYPE_ILLUST) {
				CommonButton illustButton = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/illust_table").GetComponent<CommonButton>();
				if( illustButton.isTap ) {
					illustButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					// イラストはボタン1個にして確実に押せるようにします
					popupData.GoLinkPage();
					return;
				}

				// イラストポップアップ用バナーも遷移するように
				CommonButton linkButton = m_PageObject.transform.FindChild("scroll_panel/scroll_grid/banner_table").GetComponent<CommonButton>();
				if( linkButton.isTap ) {
					linkButton.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					popupData.GoLinkPage();
					return;
				}
			}
        }
	}
	
	//
	// ポップアップに表示する情報を準備
	//
    private void _LoadPopupPage()
	{
		// The popup type picks the dialog prefab and the MenuPageInfo table setup; a type outside
		// these five leaves m_PageObject unchanged.
		ManageInfoData popupData = m_InfoDataManager.GetPopupInfo();
		switch(popupData.dataType){
		case ManageInfoData.EInfoDataType.eTYPE_TEXT: 	// 開発のお知らせみないな人用
			m_PageObject = MenuUtility.OpenDialog("announcement/announcement_text", popupData.title, null, string.Empty);
			MenuPageInfo.SetTextTable(popupData);
			break;
		case ManageInfoData.EInfoDataType.eTYPE_CARD:	// 人を紹介するページ用
			m_PageObject = MenuUtility.OpenDialog("announcement/announcement_card", popupData.title, null, string.Empty);
			MenuPageInfo.SetCardTable(popupData);
			break;
		case ManageInfoData.EInfoDataType.eTYPE_BANNER:	// とりあえずバナー的なの
			m_PageObject = MenuUtility.OpenDialog("announcement/announcement_banner", popupData.title, null, string.Empty);
			MenuPageInfo.SetBannerTable(popupData);
			break;
		case ManageInfoData.EInfoDataType.eTYPE_ILLUST:	// イラスト用
			m_PageObject = MenuUtility.OpenDialog("announcement/announcement_illust", popupData.title, null, string.Empty);
			MenuPageInfo.SetIllustTable(popupData);
			break;
		case ManageInfoData.EInfoDataType.eTYPE_WEB:	// WEBページ用
			m_PageObject = MenuUtility.OpenDialog("announcement/announcement_web", popupData.title, null, string.Empty);
			MenuPageInfo.SetWebTable(popupData);
			break;
		}

		// Non-illustration popups hide back_btn and next_btn; illustration popups hide tri_btn
		// instead.
		if (popupData.dataType != ManageInfoData.EInfoDataType.eTYPE_ILLUST) {
			// 中身だけアレ
			m_PageObject.transform.FindChild("back_btn").gameObject.SetActive(false);
			m_PageObject.transform.FindChild("next_btn").gameObject.SetActive(false);
		} else {
			// イラストのみタップで見れなくなるので
			m_PageObject.transform.FindChild("scroll_panel/scroll_grid/tri_btn").gameObject.SetActive(false);		// とりあえず
		}

		// These references and the first collider center and clip range are captured once here;
		// _UpdateStatePopupLoop computes its offsets from them every frame.
		m_PanelTrans	= m_PageObject.transform.FindChild("scroll_panel");
		m_ColliderTrans = m_PanelTrans.transform.FindChild("scroll_grid");
		m_Collider		= m_ColliderTrans.GetComponent<BoxCollider>();
		
		m_BasicPosition	= m_Collider.center;
		m_BasicClipRange = m_PanelTrans.GetComponent<UIPanel>().clipRange;

	}

	/// <summary>
	/// ボタンデータの初期化.
	/// </summary>
	public void InitPanelButtonData()
	{
		// The list is reused after the first call; AddPanelButtonData needs this called first,
		// since the field starts as null.
		if (m_PanelButtonData == null) {
			m_PanelButtonData = new List<PanelButtonData>();
		} else {
			m_PanelButtonData.Clear();
		}
	}

	/// <summary>
	/// ボタンデータの設定.
	/// </summary>
	public void AddPanelButtonData(PanelButtonData panelButtonData)
	{
		m_PanelButtonData.Add(panelButtonData);
	}
	
	/// <summary>
	/// フッターの戻るボタンが実行された.
	/// </summary>
	public void TapFooterButton()
	{
		// The footer back acts only in DETAIL_LOOP, closing the detail view back to IN like
		// back_btn does, but with the decide sound.
		if(m_State == EMyPageState.eSTATE_DETAIL_LOOP) {
			SoundCommon.PlaySound("sound_sys_decide", false);
			m_NextState = EMyPageState.eSTATE_IN;
			_ChangeState( EMyPageState.eSTATE_DETAIL_OUT );
		}
	}
}
