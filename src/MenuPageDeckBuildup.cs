/*
 * Runs the card build-up menu page as a state machine driven once per frame. Update sends each
 * frame to the current state's update handler. Every transition goes through _ChangeState, which
 * runs the old state's exit handler, stores the new state and runs the new state's init handler.
 * Most screens use an IN, LOOP, OUT triple: IN loads a page object and plays its in animation,
 * LOOP polls buttons, and OUT plays the out animation and then enters m_NextState; the OUT exit
 * deletes the page object before the next init loads its own. The flow fetches build-up parameters
 * from the server, lets the player pick a base card and up to eight materials, sends the build-up
 * request, plays the composition and result effects, and shows the resulting card. This page holds
 * the committed base and material choice, the two card list objects hold the working choice, and
 * copies pass between them whenever the screen changes.
 */
using UnityEngine;

/// <summary>
/// デッキ強化ページ
/// </summary>
public class MenuPageDeckBuildup : MenuPageBase {

	// enum ----------------------------

	public enum EDeckBuildupPageState{
		/// <summary>
		/// The idle value. No init, update or exit handler has a case for it, so the page does
		/// nothing until PlayIn starts it, or after PlayOut's OUT state has handed over to it.
		/// </summary>
		eSTATE_NONE				= -1,

		/// <summary>
		/// The values count up from zero in declaration order, and they matter because PlayIn casts
		/// a plain int into this enum. For example, 0 opens at SELECT_BASE_IN and 6 at CONFIRM_IN
		/// once the parameter request has succeeded.
		/// </summary>
		eSTATE_SELECT_BASE_IN = 0,
		eSTATE_SELECT_BASE_LOOP,
		eSTATE_SELECT_BASE_OUT,

		eSTATE_SELECT_MATERIAL_IN,
		eSTATE_SELECT_MATERIAL_LOOP,
		eSTATE_SELECT_MATERIAL_OUT,

		eSTATE_CONFIRM_IN,
		eSTATE_CONFIRM_LOOP,
		eSTATE_CONFIRM_OUT,

		eSTATE_DETAIL_BASE_IN,
		eSTATE_DETAIL_BASE_LOOP,
		eSTATE_DETAIL_BASE_OUT,

		eSTATE_DETAIL_MATERIAL_IN,
		eSTATE_DETAIL_MATERIAL_LOOP,
		eSTATE_DETAIL_MATERIAL_OUT,

		eSTATE_DETAIL_CONFIRM_IN,
		eSTATE_DETAIL_CONFIRM_LOOP,
		eSTATE_DETAIL_CONFIRM_OUT,

		eSTATE_CARD_COMPOSITION_IN,
		eSTATE_CARD_COMPOSITION_LOOP,
		eSTATE_CARD_COMPOSITION_OUT,

		eSTATE_RESULT_IN,
		eSTATE_RESULT_LOOP,
		eSTATE_RESULT_OUT,

		eSTATE_RESULT_DETAIL_IN,
		eSTATE_RESULT_DETAIL_LOOP,
		eSTATE_RESULT_DETAIL_OUT,

		/// <summary>
		/// The network states load no page object of their own. The parameter pair runs before any
		/// screen is loaded, and the build-up pair runs while the confirm page stays on screen.
		/// </summary>
		eSTATE_NETWORK_WAIT_PARAM,
		eSTATE_NETWORK_ERROR_PARAM,

		eSTATE_NETWORK_WAIT_BUILD_UP,
		eSTATE_NETWORK_ERROR_BUILD_UP,

		/// <summary>
		/// Only counts the states above; no handler is attached to it.
		/// </summary>
		eSTATE_NUM
	}


	// constant ---------------------------

	const int MATERIAL_CARD_NUM				= 8;

	/// <summary>
	/// Resource paths for LoadPageObject. Each IN state loads one of these, and the matching OUT
	/// state's exit deletes it before the next IN state loads another.
	/// </summary>
	const string SELECT_BASE_OBJECT_NAME	= "deck/buildup_select_base";
	const string SELECT_MATERIAL_OBJECT_NAME= "deck/buildup_select_material";
	const string CONFIRM_OBJECT_NAME		= "deck/buildup_confirm";
	const string DETAIL_OBJECT_NAME			= "common/card_detail";
	const string BG_NAME					= "menu_bg";
	/// <summary>
	/// Used both as the dialog resource opened by the reset button and as the name compared with
	/// m_DialogObject.name, so the confirm loop knows the open dialog is the reset confirmation.
	/// </summary>
	public  const string RESET_OBJECT_NAME	= "common/common_confirm";
	/// <summary>
	/// Only compared against the open dialog's name in the material selection loop, where that
	/// dialog's ok_btn closes it.
	/// </summary>
	const string ERROR_OBJECT_NAME			= "common/common_result";

	const string POPUP_PANEL_NAME			= "Panel(POPUP)";

	/// <summary>
	/// Clip names played on the loaded page object. The IN and OUT update handlers poll
	/// animation.isPlaying to learn when these have finished.
	/// </summary>
	const string IN_ANIM_NAME				= "menu_in";
	const string OUT_ANIM_NAME				= "menu_out";

	/// <summary>
	/// Text IDs looked up through TextData.GetTextByID for the title_label of each screen.
	/// </summary>
	const int SELECT_BASE_TITLE				= 130004;
	const int SELECT_MATERIAL_TITLE			= 130005;
	const int BUILDUP_CONFIRM				= 130010;
	const int ALERT_MESSAGE					= 130128;
	const int BUILDUP_RESULT				= 130132;
	const int BUILDUP_DETAIL				= 130003;

	const int FOOTER_TEXT_DETAIL			= 112038;

	/// <summary>
	/// Public text IDs for the title and body of the reset confirmation dialog opened from the
	/// confirm screen.
	/// </summary>
	public const int CONFIRM_RESET_TITLE	= 130020;
	public const int CONFIRM_RESET_TEXT		= 130096;

	const int DIALOG_STAR_TITLE				= 130115;
	const int DIALOG_STAR_TEXT				= 130115;
	const int DIALOG_CONTINUE_TITLE			= 130136;
	const int DIALOG_CONTINUE_TEXT			= 130131;

	/// <summary>
	/// Footer text IDs passed to MenuUtility.SetFooterText as each screen is entered.
	/// </summary>
	const int FOOTER_TEXT_SELECT_BASE		= 112008;
	const int FOOTER_TEXT_SELECT_MATERIAL	= 112010;
	const int FOOTER_TEXT_CONFIRM			= 112009;
	const int FOOTER_TEXT_RESULT			= 112043;


	// private -------------------------

	EDeckBuildupPageState		m_State;
	/// <summary>
	/// The state an OUT state enters once its out animation has finished. Each LOOP handler sets it
	/// just before switching to its OUT state, and PlayOut sets it to eSTATE_NONE so the page ends
	/// up idle.
	/// </summary>
	EDeckBuildupPageState		m_NextState;

	/// <summary>
	/// Set from PlayIn's argument and entered only after the build-up parameter request succeeds.
	/// </summary>
	EDeckBuildupPageState		m_PageStateIndex;			// ページ遷移先ステート

	/// <summary>
	/// Seconds spent in the current state. _InitState resets it to zero, and _UpdateState adds
	/// Time.deltaTime after each handler runs.
	/// </summary>
	float						m_Time;
	PlayerData					m_PlayerData;				// プレイヤーデータ

	/// <summary>
	/// A copy of the base card, taken when the confirm screen opens. It keeps the values from
	/// before the build-up, and _GetGrowExpPercent compares those against the result.
	/// </summary>
	CardData					m_BaseCardData;				// ベースカードデータ
	/// <summary>
	/// The committed material choice. After _ResetMaterialCardData it holds MATERIAL_CARD_NUM
	/// entries, with empty CardData in unused slots. The material list keeps its own working array,
	/// which is written back here only when the player confirms.
	/// </summary>
	CardData[]					m_MaterialCardData;			// 素材に使用するカード
	/// <summary>
	/// Copied from the base list's selected card after the gained experience has been added, so it
	/// holds the values after the build-up.
	/// </summary>
	CardData					m_ResultCardData;			// 結果カードデータ
	/// <summary>
	/// The card shown by the DETAIL_CONFIRM screen. It is set from the base or from a material slot
	/// when that card's button is long-pressed on the confirm screen.
	/// </summary>
	CardData					m_DetailCardData;

	/// <summary>
	/// Added to the selected base card once the build-up request succeeds. Apart from the
	/// constructor's zero, the value changes only through the addExpByBuildup setter.
	/// </summary>
	int							m_AddExpByBuildup;			// 合成で増える経験値
	/// <summary>
	/// Cast to BuildupEffect.ESuccessType when the result effect is created. Apart from the
	/// constructor, it is written only through successType.
	/// </summary>
	int							m_BuildSuccessType;			// 成功タイプ
	/// <summary>
	/// Exists only during the composition states. It is created on entering CARD_COMPOSITION_IN and
	/// deleted on leaving the LOOP or on entering the OUT.
	/// </summary>
	CardCompositionEffect		m_CompositionEffect;		// 合成カード演出
	/// <summary>
	/// Created in RESULT_IN and deleted on leaving RESULT_LOOP or on entering RESULT_OUT.
	/// </summary>
	BuildupEffect				m_ResultEffect;

	/// <summary>
	/// Created anew on each PlayIn. They hold the player's working choice, which this page reads
	/// through selectedCardData and materialCardData.
	/// </summary>
	CardListBuildupSelectBase	m_CardListBase;
	CardListBuildupSelectMaterial	m_CardListMaterial;


	/// <summary>
	/// デフォルトコンストラクタ
	/// </summary>
	public MenuPageDeckBuildup() {
		// Because of this start value, the first _ChangeState runs no exit handler, since
		// _ExitState has no case for eSTATE_NONE.
		m_State			= EDeckBuildupPageState.eSTATE_NONE;
		m_NextState		= EDeckBuildupPageState.eSTATE_NONE;
		m_PageStateIndex = EDeckBuildupPageState.eSTATE_NONE;

		m_Time			= 0;
		// Fetched once and used for two things: the new-card badge count on every transition and
		// deleting consumed materials after a build-up.
		m_PlayerData = DataManager.Instance().playerData;
		m_AddExpByBuildup = 0;
		m_BuildSuccessType = 0;

		// Fills the base, result and material slots with empty cards. The card lists do not exist
		// yet, so _ResetMaterialCardData skips resetting the material list.
		_Reset();
	}


	// accessor ----------------------

	public CardListBuildupSelectMaterial cardListMaterial {
		// Gives outside code access to the working material list that this page creates in PlayIn.
		get{ return m_CardListMaterial; }
	}
	
	/// <summary>
	/// Read in _UpdateStateNetworkWaitBuildUp when the server reports success, to add experience to
	/// the selected base card.
	/// </summary>
	public int addExpByBuildup {
		get{ return m_AddExpByBuildup; }
		set{ m_AddExpByBuildup = value; }
	}

	/// <summary>
	/// Read only when RESULT_IN builds the result effect.
	/// </summary>
	public int successType {
		get{ return m_BuildSuccessType;}
		set{ m_BuildSuccessType = value;}
	}


	// public ---------------------------

	/// <summary>
	/// デストラクタ
	/// </summary>
	~MenuPageDeckBuildup() {
	}


	/// <summary>
	/// 更新
	/// </summary>
	public override void Update() {
		// All per-frame work goes through the state dispatcher.
		_UpdateState();	
	}


	/// <summary>
	/// ページイン開始
	/// </summary>
	public override void PlayIn( int pageStateIndex ) {
		// Both lists are rebuilt on every page-in with this page as owner, so list objects from an
		// earlier visit are replaced.
		m_CardListBase = new CardListBuildupSelectBase(this,50);
		m_CardListMaterial = new CardListBuildupSelectMaterial(this,50);
		// The requested screen is stored, not entered, because the build-up parameters must be
		// fetched first. _UpdateStateNetworkWaitParam enters it on success.
		m_PageStateIndex = (EDeckBuildupPageState)pageStateIndex;
		_ChangeState( EDeckBuildupPageState.eSTATE_NETWORK_WAIT_PARAM );
	}


	/// <summary>
	/// ページアウト開始
	/// </summary>
	public override void PlayOut() {
		// With m_NextState cleared, the OUT state started below hands over to eSTATE_NONE. The OUT
		// exit handler then deletes the page object, and the page is left idle.
		m_NextState = EDeckBuildupPageState.eSTATE_NONE;
		// Discards the base, result and material choices, so a later PlayIn starts with empty
		// slots.
		_Reset();

		// Only LOOP states are mapped to their OUT counterpart. If the page is idle or in an IN,
		// OUT or network state, the state is left as it is.
		switch(m_State){
		case EDeckBuildupPageState.eSTATE_SELECT_BASE_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_BASE_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_CONFIRM_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_BASE_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_OUT );
			break;
		// The composition and result OUT states delete their effect and the page object straight
		// away and switch to m_NextState on their next update, without playing an out animation.
		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_LOOP:
			_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT );
			break;
		}
	}


	/// <summary>
	/// ページが持つオブジェクトが破棄されているか
	/// ロード中ならば、まだ破棄されていないので、falseを返す
	/// </summary>
	/// <returns><c>true</c> if this instance is object destroy; otherwise, <c>false</c>.</returns>
	public override bool IsObjectDestroy() {
		// True once the page object is gone, for example after an OUT state's exit handler has
		// deleted it.
		return m_PageObject == null;
	}


	/// <summary>
	/// ページインが終了したか
	/// </summary>
	/// <returns><c>true</c> if this instance is play in; otherwise, <c>false</c>.</returns>
	public override bool IsPlayIn() {
		// True only when idle or in SELECT_BASE_IN. It is false while the parameter request is
		// still waiting and on every other screen.
		if( m_State == EDeckBuildupPageState.eSTATE_NONE || m_State == EDeckBuildupPageState.eSTATE_SELECT_BASE_IN ) {
			return true;
		}
		
		return false;		
	}


	/// <summary>
	/// ページアウトが終了したか
	/// </summary>
	/// <returns><c>true</c> if this instance is play out; otherwise, <c>false</c>.</returns>
	public override bool IsPlayOut() {
		// True in any of the nine OUT states, that is, while an out transition is running. Once
		// the OUT state hands over to eSTATE_NONE, this returns false again.
		if( m_State == EDeckBuildupPageState.eSTATE_SELECT_BASE_OUT ||	m_State == EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT || 
		    m_State == EDeckBuildupPageState.eSTATE_CONFIRM_OUT ||	m_State == EDeckBuildupPageState.eSTATE_DETAIL_BASE_OUT || 
		    m_State == EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_OUT ||	m_State == EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_OUT || 
		    m_State == EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_OUT ||	m_State == EDeckBuildupPageState.eSTATE_RESULT_OUT || 
		    m_State == EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT ) {
			return true;
		}
		
		return false;		
	}
	

	// private ---------------------

	/// <summary>
	/// ステート切り替え
	/// </summary>
	/// <param name="state">State.</param>
	private void _ChangeState( EDeckBuildupPageState state ){

		// The header's deck button badge is refreshed with the player's new-card count on every
		// transition, before the old state exits. This way it reflects materials deleted after a
		// build-up.
		MenuManager.Instance().header.SetBallonNum( m_PlayerData.GetNewCardNum(), MenuHeader.EFooterButtonType.eTYPE_DECK );
		// Exit must run before m_State changes so that the handler of the state being left is
		// picked. An OUT exit deletes the page object here, before the next init loads its own.
		_ExitState();

		m_State = state;		
		_InitState();
	}


	/// <summary>
	/// 初期化
	/// </summary>
	private void _InitState(){

		// Every state starts with the timer at zero, whatever path led to it.
		m_Time = 0;
		
		// States without a case here, such as eSTATE_NONE, have no init work.
		switch(m_State){

		case EDeckBuildupPageState.eSTATE_SELECT_BASE_IN:
			_InitStateSelectBaseIn();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_BASE_LOOP:
			_InitStateSelectBaseLoop();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_BASE_OUT:
			_InitStateSelectBaseOut();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_IN:
			_InitStateSelectMaterialIn();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_LOOP:
			_InitStateSelectMaterialLoop();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT:
			_InitStateSelectMaterialOut();
			break;

		case EDeckBuildupPageState.eSTATE_CONFIRM_IN:
			_InitStateConfirmIn();
			break;
		case EDeckBuildupPageState.eSTATE_CONFIRM_LOOP:
			_InitStateConfirmLoop();
			break;
		case EDeckBuildupPageState.eSTATE_CONFIRM_OUT:
			_InitStateConfirmOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_IN:
			_InitStateDetailBaseIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_LOOP:
			_InitStateDetailBaseLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_OUT:
			_InitStateDetailBaseOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_IN:
			_InitStateDetailMaterialIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_LOOP:
			_InitStateDetailMaterialLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_OUT:
			_InitStateDetailMaterialOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_IN:
			_InitStateDetailConfirmIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_LOOP:
			_InitStateDetailConfirmLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_OUT:
			_InitStateConfirmOut();
			break;

		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_IN:
			_InitStateCardCompositionIn();
			break;
		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_LOOP:
			_InitStateCardCompositionLoop();
			break;
		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_OUT:
			_InitStateCardCompositionOut();
			break;

		case EDeckBuildupPageState.eSTATE_RESULT_IN:
			_InitStateResultIn();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_LOOP:
			_InitStateResultLoop();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_OUT:
			_InitStateResultOut();
			break;

		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_IN:
			_InitStateResultDetailIn();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_LOOP:
			_InitStateResultDetailLoop();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT:
			_InitStateResultDetailOut();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_WAIT_PARAM:
			_InitStateNetworkWaitParam();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_ERROR_PARAM:
			_InitStateNetworkErrorParam();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_WAIT_BUILD_UP:
			_InitStateNetworkWaitBuildUp();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_ERROR_BUILD_UP:
			_InitStateNetworkErrorBuildUp();
			break;
		}
	}


	/// <summary>
	/// 終了処理
	/// </summary>
	private void _ExitState(){

		// Picks the exit handler of the state being left, because m_State still holds it at this
		// point.
		switch(m_State){

		case EDeckBuildupPageState.eSTATE_SELECT_BASE_IN:
			_ExitStateSelectBaseIn();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_BASE_LOOP:
			_ExitStateSelectBaseLoop();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_BASE_OUT:
			_ExitStateSelectBaseOut();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_IN:
			_ExitStateSelectMaterialIn();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_LOOP:
			_ExitStateSelectMaterialLoop();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT:
			_ExitStateSelectMaterialOut();
			break;

		case EDeckBuildupPageState.eSTATE_CONFIRM_IN:
			_ExitStateConfirmIn();
			break;
		case EDeckBuildupPageState.eSTATE_CONFIRM_LOOP:
			_ExitStateConfirmLoop();
			break;
		case EDeckBuildupPageState.eSTATE_CONFIRM_OUT:
			_ExitStateConfirmOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_IN:
			_ExitStateDetailBaseIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_LOOP:
			_ExitStateDetailBaseLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_OUT:
			_ExitStateDetailBaseOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_IN:
			_ExitStateDetailMaterialIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_LOOP:
			_ExitStateDetailMaterialLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_OUT:
			_ExitStateDetailMaterialOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_IN:
			_ExitStateDetailConfirmIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_LOOP:
			_ExitStateDetailConfirmLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_OUT:
			_ExitStateDetailConfirmOut();
			break;

		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_IN:
			_ExitStateCardCompositionIn();
			break;
		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_LOOP:
			_ExitStateCardCompositionLoop();
			break;
		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_OUT:
			_ExitStateCardCompositionOut();
			break;

		case EDeckBuildupPageState.eSTATE_RESULT_IN:
			_ExitStateResultIn();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_LOOP:
			_ExitStateResultLoop();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_OUT:
			_ExitStateResultOut();
			break;

		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_IN:
			_ExitStateResultDetailIn();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_LOOP:
			_ExitStateResultDetailLoop();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT:
			_ExitStateResultDetailOut();
			break;

		case EDeckBuildupPageState.eSTATE_NETWORK_WAIT_PARAM:
			_ExitStateNetworkWaitParam();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_ERROR_PARAM:
			_ExitStateNetworkErrorParam();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_WAIT_BUILD_UP:
			_ExitStateNetworkWaitBuildUp();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_ERROR_BUILD_UP:
			_ExitStateNetworkErrorBuildUp();
			break;
		}
	}


	/// <summary>
	/// 更新処理
	/// </summary>
	private void _UpdateState(){

		// A handler may call _ChangeState itself. The new state's update then first runs on the
		// next frame, so no state runs two updates in one frame.
		switch(m_State){

		case EDeckBuildupPageState.eSTATE_SELECT_BASE_IN:
			_UpdateStateSelectBaseIn();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_BASE_LOOP:
			_UpdateStateSelectBaseLoop();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_BASE_OUT:
			_UpdateStateSelectBaseOut();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_IN:
			_UpdateStateSelectMaterialIn();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_LOOP:
			_UpdateStateSelectMaterialLoop();
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT:
			_UpdateStateSelectMaterialOut();
			break;

		case EDeckBuildupPageState.eSTATE_CONFIRM_IN:
			_UpdateStateConfirmIn();
			break;
		case EDeckBuildupPageState.eSTATE_CONFIRM_LOOP:
			_UpdateStateConfirmLoop();
			break;
		case EDeckBuildupPageState.eSTATE_CONFIRM_OUT:
			_UpdateStateConfirmOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_IN:
			_UpdateStateDetailBaseIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_LOOP:
			_UpdateStateDetailBaseLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_BASE_OUT:
			_UpdateStateDetailBaseOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_IN:
			_UpdateStateDetailMaterialIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_LOOP:
			_UpdateStateDetailMaterialLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_OUT:
			_UpdateStateDetailMaterialOut();
			break;

		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_IN:
			_UpdateStateDetailConfirmIn();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_LOOP:
			_UpdateStateDetailConfirmLoop();
			break;
		case EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_OUT:
			_UpdateStateDetailConfirmOut();
			break;

		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_IN:
			_UpdateStateCardCompositionIn();
			break;
		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_LOOP:
			_UpdateStateCardCompositionLoop();
			break;
		case EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_OUT:
			_UpdateStateCardCompositionOut();
			break;

		case EDeckBuildupPageState.eSTATE_RESULT_IN:
			_UpdateStateResultIn();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_LOOP:
			_UpdateStateResultLoop();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_OUT:
			_UpdateStateResultOut();
			break;

		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_IN:
			_UpdateStateResultDetailIn();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_LOOP:
			_UpdateStateResultDetailLoop();
			break;
		case EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT:
			_UpdateStateResultDetailOut();
			break;

		case EDeckBuildupPageState.eSTATE_NETWORK_WAIT_PARAM:
			_UpdateStateNetworkWaitParam();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_ERROR_PARAM:
			_UpdateStateNetworkErrorParam();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_WAIT_BUILD_UP:
			_UpdateStateNetworkWaitBuildUp();
			break;
		case EDeckBuildupPageState.eSTATE_NETWORK_ERROR_BUILD_UP:
			_UpdateStateNetworkErrorBuildUp();
			break;
		}	

		// Added after the handler runs, so after a transition this frame the count starts at the
		// new state's first frame delta.
		m_Time += Time.deltaTime;
	}


	/// <summary>
	/// 素材を選択する画面初期化
	/// </summary>
	private void _InitStateSelectBaseIn(){
		// The base selection page becomes m_PageObject. The OUT exit handler that ran just before
		// has already deleted the previous page.
		LoadPageObject( SELECT_BASE_OBJECT_NAME );
		LoadBgObject ( BG_NAME );
		// Rebuilds the base list's entries each time this screen is entered.
		m_CardListBase.InitCardList();
		// Clearing the committed base makes the next CONFIRM_IN treat the base as changed.
		// CONFIRM_IN then copies the newly selected card and empties all material slots.
		_Reset();

		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( SELECT_BASE_TITLE ), m_PageObject );	

		MenuUtility.SetFooterText( FOOTER_TEXT_SELECT_BASE );

		// _UpdateStateSelectBaseIn waits until this clip stops playing.
		PlayAnimation( IN_ANIM_NAME );
	}


	/// <summary>
	/// 素材を選択する画面初期化
	/// </summary>
	private void _ExitStateSelectBaseIn(){
	}


	/// <summary>
	/// 素材を選択する画面更新
	/// </summary>
	private void _UpdateStateSelectBaseIn(){

		// アニメーションが終わったら、ループ状態へ
		if( !m_PageObject.animation.isPlaying ) {
			// The LOOP state's init is empty, so from now on only its update polls buttons.
			_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_BASE_LOOP );
		}
	}


	/// <summary>
	/// 素材を選択する画面ループ初期化
	/// </summary>
	private void _InitStateSelectBaseLoop(){
	}


	/// <summary>
	/// 素材を選択する画面ループ終了
	/// </summary>
	private void _ExitStateSelectBaseLoop(){
	}


	/// <summary>
	/// 素材を選択する画面ループ
	/// </summary>
	private void _UpdateStateSelectBaseLoop(){

		// The base list handles its own input each frame before this page checks its buttons.
		m_CardListBase.UpdateState();

		// 戻るボタン検査
		CommonButton backButton = m_PageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
		// Back, from either the on-screen button or the device back key, clears the selection and
		// asks the menu manager for the deck top screen. No page state change happens here.
		if( backButton.isTap || Utility.PushBackButton() ){
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			_Reset();
			MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_DECK_TOP, 0 );
			return;
		}

		// OKボタン検査
		CommonButton okButton = m_PageObject.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
		// Each button's tap flag is reset as soon as it is read, so one tap triggers one action.
		if( okButton.isTap ){
			okButton.ResetTap();
			// マックスじゃなければ合成へ行く
			if( !m_CardListBase.selectedCardData.IsLevelMax() ){
				// Only a base card below max level can move on to the confirm screen. A max-level
				// card gets the error sound and the screen stays as it is.
				SoundCommon.PlaySound( "sound_sys_decide", false );
				m_NextState = EDeckBuildupPageState.eSTATE_CONFIRM_IN;
				_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_BASE_OUT );
			}
			else{
				SoundCommon.PlaySound( "sound_sys_error", false );
			}
			return;
		}

		// 詳細ボタン検査
		CommonButton detailButton = m_PageObject.transform.FindChild( "detail_btn" ).GetComponent<CommonButton>();
		// Goes to the base card's detail through the OUT state, which then loads the detail page.
		if( detailButton.isTap ){
			detailButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			m_NextState = EDeckBuildupPageState.eSTATE_DETAIL_BASE_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_BASE_OUT );
			return;
		}
	}


	/// <summary>
	/// 素材を選択する画面アウト初期化
	/// </summary>
	private void _InitStateSelectBaseOut(){
		// The out clip plays on the page that is still loaded. Its deletion waits for this state's
		// exit.
		PlayAnimation( OUT_ANIM_NAME );
		// Any open dialog is closed as this screen leaves.
		MenuUtility.CloseDialog( m_DialogObject );
	}


	/// <summary>
	/// 素材を選択する画面アウト終了
	/// </summary>
	private void _ExitStateSelectBaseOut(){
		// Deleting in exit, and not in update, means the page is gone before the next state's init
		// loads a new one.
		DeletePageObject();
	}


	/// <summary>
	/// 素材を選択する画面アウト
	/// </summary>
	private void _UpdateStateSelectBaseOut(){

		// Hands over to whichever state the LOOP chose when it started this transition.
		if( !m_PageObject.animation.isPlaying ){
			_ChangeState( m_NextState );
		}
	}


	/// <summary>
	/// 素材を選択する画面初期化
	/// </summary>
	private void _InitStateSelectMaterialIn(){
		// The material selection page replaces the deleted previous page.
		LoadPageObject( SELECT_MATERIAL_OBJECT_NAME );
		LoadBgObject ( BG_NAME );
		// The material list receives the committed base card before it builds its entries.
		m_CardListMaterial.baseCardData = m_BaseCardData;
		m_CardListMaterial.InitCardList();		

		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( SELECT_MATERIAL_TITLE ), m_PageObject );	

		MenuUtility.SetFooterText( FOOTER_TEXT_SELECT_MATERIAL );
		
		PlayAnimation( IN_ANIM_NAME );
	}


	/// <summary>
	/// 素材を選択する画面初期化
	/// </summary>
	private void _ExitStateSelectMaterialIn(){
	}


	/// <summary>
	/// 素材を選択する画面更新
	/// </summary>
	private void _UpdateStateSelectMaterialIn(){

		// アニメーションが終わったら、ループ状態へ
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_LOOP );
		}
	}


	/// <summary>
	/// 素材を選択する画面ループ初期化
	/// </summary>
	private void _InitStateSelectMaterialLoop(){
	}


	/// <summary>
	/// 素材を選択する画面ループ終了
	/// </summary>
	private void _ExitStateSelectMaterialLoop(){
	}


	/// <summary>
	/// 素材を選択する画面ループ
	/// </summary>
	private void _UpdateStateSelectMaterialLoop(){

		// The material list handles its own input each frame before this page checks its buttons.
		m_CardListMaterial.UpdateState();

		// 戻るボタン検査
		CommonButton backButton = m_PageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
		if( backButton.isTap || Utility.PushBackButton() ){
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			// Back throws away changes made in the list. It overwrites each of the eight list
			// slots with a copy of the committed material, then returns to the confirm screen.
			for( int i=0; i<MATERIAL_CARD_NUM; i++ ){
				m_CardListMaterial.materialCardData[i] = m_MaterialCardData[i].CopyCardData();
			}
			m_NextState = EDeckBuildupPageState.eSTATE_CONFIRM_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT );
			return;
		}

		// OKボタン検査
		CommonButton okButton = m_PageObject.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
		// OK commits the list's choice through _CheckStarPoint, which also starts the transition
		// to the confirm screen.
		if( okButton.isTap ){
			okButton.ResetTap();
			_CheckStarPoint();
			return;
		}

		// Goes to the detail screen of the material list's selected card.
		CommonButton detailButton = m_PageObject.transform.FindChild( "detail_btn" ).GetComponent<CommonButton>();
		if( detailButton.isTap ){
			detailButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			m_NextState = EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT );
			return;
		}

		// ダイアログの検査
		if( m_DialogObject != null && m_DialogObject.name == ERROR_OBJECT_NAME ){
			CommonButton yesButton = m_DialogObject.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
			if( yesButton.isTap ){
				yesButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide", false );
				MenuUtility.CloseDialog( m_DialogObject );
				return;
			}
		}
	}


	/// <summary>
	/// 素材を選択する画面アウト初期化
	/// </summary>
	private void _InitStateSelectMaterialOut(){
		PlayAnimation( OUT_ANIM_NAME );
		MenuUtility.CloseDialog( m_DialogObject );
	}


	/// <summary>
	/// 素材を選択する画面アウト終了
	/// </summary>
	private void _ExitStateSelectMaterialOut(){
		DeletePageObject();
	}


	/// <summary>
	/// 素材を選択する画面アウト
	/// </summary>
	private void _UpdateStateSelectMaterialOut(){
		
		if( !m_PageObject.animation.isPlaying ){
			_ChangeState( m_NextState );
		}
	}


	/// <summary>
	/// 強化画面初期化
	/// </summary>
	private void _InitStateConfirmIn(){
		// Each visit to the confirm screen loads a new page object, so its content is rebuilt from
		// the committed data below.
		LoadPageObject( CONFIRM_OBJECT_NAME );
		LoadBgObject ( BG_NAME );

		// ベースカードの更新有無
		if( m_BaseCardData.IsEmpty() || m_BaseCardData.uniqueId != m_CardListBase.selectedCardData.uniqueId ){
			m_BaseCardData = m_CardListBase.selectedCardData.CopyCardData();
			// 素材リストも作り直す
			_ResetMaterialCardData();
		}
	
		// The cost comes from the committed base and materials. It is computed the same way again
		// when the request is sent and after a reset.
		int buildupCost = m_CardListMaterial.CalcBuildupCost(m_BaseCardData, m_MaterialCardData);
		// InitConfirmPage runs once per load, before UpdateConfirmPage fills in the cards and the
		// cost. _ExecReset calls only the update part.
		DeckBuildupConfirm.InitConfirmPage( m_PageObject );
		DeckBuildupConfirm.UpdateConfirmPage( m_PageObject, m_BaseCardData, m_MaterialCardData, buildupCost );

		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( BUILDUP_CONFIRM ), m_PageObject );

		MenuUtility.SetFooterText( FOOTER_TEXT_CONFIRM );
		
		PlayAnimation( IN_ANIM_NAME );
	}


	/// <summary>
	/// 強化画面終了処理
	/// </summary>
	private void _ExitStateConfirmIn(){
	}


	/// <summary>
	/// 強化画面初期化
	/// </summary>
	private void _UpdateStateConfirmIn(){

		// アニメーションが終わったら、ループ状態へ
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_LOOP );
		}
	}


	/// <summary>
	/// 素材を選択する画面ループ初期化
	/// </summary>
	private void _InitStateConfirmLoop(){
	}


	/// <summary>
	/// 素材を選択する画面ループ終了
	/// </summary>
	private void _ExitStateConfirmLoop(){
	}


	/// <summary>
	/// 素材を選択する画面ループ
	/// </summary>
	private void _UpdateStateConfirmLoop(){

		// 戻るボタン検査
		CommonButton backButton = m_PageObject.transform.FindChild( "back_btn" ).GetComponent<CommonButton>();
		// Back clears the committed base and materials, so the base selection screen starts over
		// and the next confirm screen re-copies the base.
		if( backButton.isTap || Utility.PushBackButton() ){
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			_Reset();
			m_NextState = EDeckBuildupPageState.eSTATE_SELECT_BASE_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_OUT );
			return;
		}

		// OKボタン検査
		CommonButton okButton = m_PageObject.transform.FindChild( "scroll_panel/ok_btn" ).GetComponent<CommonButton>();
		// OK goes straight to the network state without an out animation. The confirm page stays
		// loaded and is animated out only after the server replies.
		if( okButton.isTap ){
			okButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			_ChangeState( EDeckBuildupPageState.eSTATE_NETWORK_WAIT_BUILD_UP );
			return;
		}

		// リセットボタン検査
		CommonButton resetButton = m_PageObject.transform.FindChild( "scroll_panel/reset_btn" ).GetComponent<CommonButton>();
		// Reset opens a confirmation dialog, and the materials are cleared only when its yes_btn
		// is tapped.
		if( resetButton.isTap ){
			resetButton.ResetTap();
			// 素材カードに何か入ってたらリセットできる
			if( _IsAbleReset() ){
				SoundCommon.PlaySound( "sound_sys_decide", false );
				// m_DialogObject keeps the dialog, so the dialog check at the end of this handler
				// finds it on later frames.
				m_DialogObject = MenuUtility.OpenDialog( RESET_OBJECT_NAME, TextData.GetTextByID( CONFIRM_RESET_TITLE ), TextData.GetTextByID( CONFIRM_RESET_TEXT ) );
			}
			else{
				SoundCommon.PlaySound( "sound_sys_error", false );
			}
			return;
		}

		// カードテーブルの検査
		CommonButton cardButton = m_PageObject.transform.FindChild( "scroll_panel/base_card_table/card_data" ).GetComponent<CommonButton>();
		// ベースカードタップ
		if( cardButton.isTap ){
			// Tapping the base card returns to base selection.
			cardButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// 選択リストの更新があるかもしれないので、一度リセット
			m_CardListMaterial.Reset();
			m_NextState = EDeckBuildupPageState.eSTATE_SELECT_BASE_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_OUT );
			return;
		}

		// 長押し
		if( cardButton.pressedTime > 1.0f && !m_BaseCardData.IsEmpty() ){
			// 詳細画面へ
			SoundCommon.PlaySound( "sound_sys_decide", false );
			// A press held longer than 1.0 counts as a long press. An empty base shows no detail,
			// so in that case the check falls through to the material slots.
			m_DetailCardData = m_BaseCardData;
			m_NextState = EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_OUT );
			return;
		}

		// 素材カードタップ検査
		CommonButton materialButton;
		// The slot buttons are named card_000 to card_007. "D3" pads the index to three digits, so
		// slot 5 becomes card_005.
		for( int i=0; i<MATERIAL_CARD_NUM; i++ ){
			materialButton = m_PageObject.transform.FindChild( "scroll_panel/material_card_table/card_grid/card_" + i.ToString("D3") ).GetComponent<CommonButton>();
			// タップ
			if( materialButton.isTap ){
				materialButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide", false );
				// 取ってきた素材をリストにいれる
				for( int j=0; j<MATERIAL_CARD_NUM; j++ ){
					// Before material selection opens, the list gets fresh copies of all committed
					// materials. AddMaterialCardData then receives the card in the tapped slot.
					m_CardListMaterial.materialCardData[j] = m_MaterialCardData[j].CopyCardData();
				}
				m_CardListMaterial.AddMaterialCardData( m_MaterialCardData[i] );
				m_NextState = EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_IN;
				_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT );
				return;
			}
			// 長押し
			if( materialButton.pressedTime > 1.0f && !m_MaterialCardData[i].IsEmpty() ) {
				// 詳細画面へ
				SoundCommon.PlaySound( "sound_sys_decide", false );
				// The long-pressed material is shown on the DETAIL_CONFIRM screen. An empty slot
				// skips this.
				m_DetailCardData = m_MaterialCardData[i];
				// ステートを変更して素材カードの詳細画面を表示
				m_NextState = EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_IN;
				_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_OUT );
				return;
			}
		}

		// ダイアログの検査
		if( m_DialogObject != null && m_DialogObject.name == RESET_OBJECT_NAME ){
			// Only reached when no button above acted this frame and the open dialog is the reset
			// confirmation.
			CommonButton yesButton = m_DialogObject.transform.FindChild( "yes_btn" ).GetComponent<CommonButton>();
			if( yesButton.isTap ){
				yesButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide", false );
				// Yes empties the materials, refreshes the confirm page and closes the dialog.
				_ExecReset();
				return;
			}
			CommonButton noButton = m_DialogObject.transform.FindChild( "no_btn" ).GetComponent<CommonButton>();
			if( noButton.isTap ){
				noButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_cancel", false );
				MenuUtility.CloseDialog( m_DialogObject );
				return;
			}
		}
	}


	/// <summary>
	/// 強化画面アウト初期化
	/// </summary>
	private void _InitStateConfirmOut(){
		// The title is set again before the out clip plays.
		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( BUILDUP_CONFIRM ), m_PageObject );

		PlayAnimation( OUT_ANIM_NAME );
		MenuUtility.CloseDialog( m_DialogObject );
	}


	/// <summary>
	/// 強化画面アウト終了
	/// </summary>
	private void _ExitStateConfirmOut(){
		// Runs when the out animation ends, and also when OUT is left in any other way, so the
		// confirm page never outlives this state.
		DeletePageObject();
	}


	/// <summary>
	/// 強化画面更新
	/// </summary>
	private void _UpdateStateConfirmOut(){

		// Leads to m_NextState, which can be base selection, material selection, a detail screen
		// or the composition effect.
		if( !m_PageObject.animation.isPlaying ){
			_ChangeState( m_NextState );
		}
	}

	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _InitStateDetailBaseIn(){
		// The shared card detail page is used for the base card here.
		LoadPageObject( DETAIL_OBJECT_NAME );
		LoadBgObject ( BG_NAME );
		// レベルMAXじゃなければ、OKボタンはアクティブ
		if( !m_CardListBase.selectedCardData.IsLevelMax() ){
			// The OK button is active only while the base can still gain levels. The right button
			// handler below repeats the same check.
			MenuCardDetail.ShowCardDetail( m_CardListBase.selectedCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK );
		}
		else{
			MenuCardDetail.ShowCardDetail( m_CardListBase.selectedCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK_DEACTIVE);
		}

		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( BUILDUP_DETAIL ), m_PageObject );

		MenuUtility.SetFooterText( FOOTER_TEXT_DETAIL );

		// In animation for the detail page; the IN update waits for it.
		PlayAnimation( IN_ANIM_NAME );
	}


	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _ExitStateDetailBaseIn(){
	}


	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _UpdateStateDetailBaseIn(){

		// アニメーションが終わったら、ループ状態へ
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_BASE_LOOP );
		}
	}


	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _InitStateDetailBaseLoop(){
	}


	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _ExitStateDetailBaseLoop(){
	}


	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _UpdateStateDetailBaseLoop(){

		// 各ボタンの検査
		CommonButton backButton = m_PageObject.transform.Find( "back_btn" ).GetComponent<CommonButton>();
		// Back, from the on-screen button or the device key, returns to base selection.
		if( backButton.isTap || Utility.PushBackButton() ){
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			m_NextState = EDeckBuildupPageState.eSTATE_SELECT_BASE_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_BASE_OUT );
			return;
		}

		// The left button does the same as back, without checking the device key.
		CommonButton leftButton = m_PageObject.transform.Find( "scroll_panel/left_btn" ).GetComponent<CommonButton>();
		if( leftButton.isTap ){
			leftButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			m_NextState = EDeckBuildupPageState.eSTATE_SELECT_BASE_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_BASE_OUT );
			return;
		}

		CommonButton rightButton = m_PageObject.transform.Find( "scroll_panel/right_btn" ).GetComponent<CommonButton>();
		if( rightButton.isTap ){
			rightButton.ResetTap();
			// The same max-level rule as the base selection OK: only a card below max can go on to
			// the confirm screen.
			if( !m_CardListBase.selectedCardData.IsLevelMax() ){
				SoundCommon.PlaySound( "sound_sys_decide", false );
				m_NextState = EDeckBuildupPageState.eSTATE_CONFIRM_IN;
				_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_BASE_OUT );
			}
			else{
				SoundCommon.PlaySound( "sound_sys_error", false );
			}
			return;
		}
	}


	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _InitStateDetailBaseOut(){
		// Out clip plays on the detail page before it is deleted.
		PlayAnimation( OUT_ANIM_NAME );
		MenuUtility.CloseDialog( m_DialogObject );
	}


	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _ExitStateDetailBaseOut(){
		DeletePageObject();
	}


	/// <summary>
	/// ベースカードのカード詳細へ移動
	/// </summary>
	private void _UpdateStateDetailBaseOut(){
		
		if( !m_PageObject.animation.isPlaying ){
			_ChangeState( m_NextState );
		}
	}

	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _InitStateDetailMaterialIn(){
		LoadPageObject( DETAIL_OBJECT_NAME );
		LoadBgObject ( BG_NAME );
		// Shows the material list's selected card with an active OK button; no max-level check is
		// made for materials.
		MenuCardDetail.ShowCardDetail( m_CardListMaterial.selectedCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK );

		PlayAnimation( IN_ANIM_NAME );

		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( BUILDUP_DETAIL ), m_PageObject );

		MenuUtility.SetFooterText( FOOTER_TEXT_DETAIL );
	}


	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _ExitStateDetailMaterialIn(){
	}


	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _UpdateStateDetailMaterialIn(){

		// アニメーションが終わったら、ループ状態へ
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_LOOP );
		}
	}


	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _InitStateDetailMaterialLoop(){
	}


	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _ExitStateDetailMaterialLoop(){
	}


	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _UpdateStateDetailMaterialLoop(){

		// 各ボタンの検査
		CommonButton backButton = m_PageObject.transform.Find( "back_btn" ).GetComponent<CommonButton>();
		if( backButton.isTap || Utility.PushBackButton() ){
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			// Back and left both return to material selection, where the list still holds its
			// working choice.
			m_NextState = EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_OUT );
			return;
		}

		CommonButton leftButton = m_PageObject.transform.Find( "scroll_panel/left_btn" ).GetComponent<CommonButton>();
		if( leftButton.isTap ){
			leftButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			m_NextState = EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_OUT );
			return;
		}

		CommonButton rightButton = m_PageObject.transform.Find( "scroll_panel/right_btn" ).GetComponent<CommonButton>();
		if( rightButton.isTap ){
			rightButton.ResetTap();
			// Right commits the list's material choice. It leaves through the material selection
			// OUT state, which plays its out clip on this detail page and then leads to
			// CONFIRM_IN.
			_CheckStarPoint();
			return;
		}

		// ダイアログの検査
		if( m_DialogObject != null ){
			CommonButton yesButton = m_DialogObject.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
			if( yesButton.isTap ){
				yesButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide", false );
				MenuUtility.CloseDialog( m_DialogObject );
				return;
			}
		}
	}


	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _InitStateDetailMaterialOut(){
		// Out clip plays on the material detail page.
		PlayAnimation( OUT_ANIM_NAME );
		MenuUtility.CloseDialog( m_DialogObject );
	}


	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _ExitStateDetailMaterialOut(){
		// Deletes the material detail page before material selection or the confirm screen loads
		// again.
		DeletePageObject();
	}


	/// <summary>
	/// 素材カードのカード詳細へ移動
	/// </summary>
	private void _UpdateStateDetailMaterialOut(){
		
		if( !m_PageObject.animation.isPlaying ){
			_ChangeState( m_NextState );
		}
	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _InitStateDetailConfirmIn(){
		LoadPageObject( DETAIL_OBJECT_NAME );
		LoadBgObject ( BG_NAME );
		// Shows m_DetailCardData with no buttons; this call also passes the page object.
		MenuCardDetail.ShowCardDetail( m_DetailCardData, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_NONE, m_PageObject );

		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( BUILDUP_DETAIL ), m_PageObject );

		MenuUtility.SetFooterText( FOOTER_TEXT_DETAIL );

		// The in clip is played on the page object's animation component, and the IN update polls
		// that same component.
		m_PageObject.animation.Play( IN_ANIM_NAME );
	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _ExitStateDetailConfirmIn(){
	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _UpdateStateDetailConfirmIn(){

		// アニメーションが終わったら、ループ状態へ
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_LOOP );
		}
	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _InitStateDetailConfirmLoop(){

	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _ExitStateDetailConfirmLoop(){
	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _UpdateStateDetailConfirmLoop(){

		// 各ボタンの検査
		CommonButton backButton = m_PageObject.transform.Find( "back_btn" ).GetComponent<CommonButton>();
		if( backButton.isTap || Utility.PushBackButton() ){
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			// Back returns to the confirm screen. The base there still has the same uniqueId, so
			// the committed materials are kept.
			m_NextState = EDeckBuildupPageState.eSTATE_CONFIRM_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_OUT );
		}
	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _InitStateDetailConfirmOut(){	
		PlayAnimation( OUT_ANIM_NAME );
	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _ExitStateDetailConfirmOut(){
		// Deletes the detail page before the confirm screen loads again.
		DeletePageObject();
	}


	/// <summary>
	/// 強化前、強化後の詳細へ
	/// </summary>
	private void _UpdateStateDetailConfirmOut(){
		
		
		// Leads back to CONFIRM_IN, which m_NextState was set to in the LOOP.
		if( !m_PageObject.animation.isPlaying ){			
			_ChangeState( m_NextState );
		}				
	}


	/// <summary>
	/// 合成演出初期化
	/// </summary>
	private void _InitStateCardCompositionIn(){		
		// The effect receives the committed base and materials. No page object is loaded in this
		// state, because the confirm page was deleted by CONFIRM_OUT's exit.
		m_CompositionEffect = new CardCompositionEffect( m_BaseCardData, m_MaterialCardData );
	}


	/// <summary>
	/// 合成演出終了処理
	/// </summary>
	private void _ExitStateCardCompositionIn(){
	}


	/// <summary>
	/// 合成演出更新
	/// </summary>
	private void _UpdateStateCardCompositionIn(){

		// IN lasts exactly one frame before the effect is driven from the LOOP.
		_ChangeState( EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_LOOP );
	}


	/// <summary>
	/// 合成演出初期化
	/// </summary>
	private void _InitStateCardCompositionLoop(){		
	}


	/// <summary>
	/// 合成演出終了処理
	/// </summary>
	private void _ExitStateCardCompositionLoop(){

		// The effect is deleted on any exit from the LOOP, whether by skip, by tap or by
		// finishing.
		if( m_CompositionEffect != null ){
			m_CompositionEffect.Delete();
			m_CompositionEffect = null;
		}
	}


	/// <summary>
	/// 合成演出更新
	/// </summary>
	private void _UpdateStateCardCompositionLoop(){

		// Guards against a missing effect.
		if( m_CompositionEffect == null ){
			return;
		}

		if( m_CompositionEffect.IsPlaying() ){
			// The page advances the effect itself while it reports that it is playing.
			m_CompositionEffect.Update();

			// スキップボタン処理
			Transform effectCloseUp = m_CompositionEffect.effectObject.transform.FindChild( "skip_Button" );
			// The skip button is looked up on the effect's object and is used only if that child
			// exists.
			if( effectCloseUp != null ){
				CommonButton skipButton = effectCloseUp.GetComponent<CommonButton>();
				if( skipButton.isTap ){
					skipButton.ResetTap();
					SoundCommon.PlaySound( "sound_sys_decide", false );
					// Skipping jumps straight to the result detail screen and never creates the
					// result effect. The LOOP's exit still deletes the composition effect.
					_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_IN );
					return;
				}
			}

			if( Input.GetButtonDown("Fire1") ){
				
				// In the effect's COMPOSITION_LOOP state a tap moves on to the result effect; in
				// any other state a tap advances the composition effect by one step.
				switch( m_CompositionEffect.state ){
				case CardCompositionEffect.EEffectState.eSTATE_COMPOSITION_LOOP:
					_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_IN );
					break;
				default:
					m_CompositionEffect.GoNextState();
					break;
				}
			}
		}
		else{
			// When the effect stops playing on its own, the result effect follows.
			_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_IN );
			return;
		}
	}


	/// <summary>
	/// 強化演出アウト初期化
	/// </summary>
	private void _InitStateCardCompositionOut(){
		// Deletes the effect and the page object straight away, without an out animation.
		if( m_CompositionEffect != null ){
			m_CompositionEffect.Delete();
			m_CompositionEffect = null;
		}

		DeletePageObject();
	}
	
	
	/// <summary>
	/// 合成演出終了処理
	/// </summary>
	private void _ExitStateCardCompositionOut(){
	}
	
	
	/// <summary>
	/// 合成演出更新
	/// </summary>
	private void _UpdateStateCardCompositionOut(){
		
		// Hands over on the next update.
		_ChangeState( m_NextState );
	}

	/// <summary>
	/// 結果表示初期化
	/// </summary>
	private void _InitStateResultIn(){
		// The result effect receives the card after the build-up, the base card from before it,
		// the growth percent from _GetGrowExpPercent, and the stored success type.
		m_ResultEffect = new BuildupEffect( m_ResultCardData, m_BaseCardData, _GetGrowExpPercent(), (BuildupEffect.ESuccessType)m_BuildSuccessType  );
		// Starts with Play(0f).
		m_ResultEffect.Play(0f);
	}
	

	/// <summary>
	/// 結果表示終了処理
	/// </summary>
	private void _ExitStateResultIn(){
	}


	/// <summary>
	/// 結果表示更新
	/// </summary>
	private void _UpdateStateResultIn(){

		// IN lasts one frame; the effect is then driven from the LOOP.
		_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_LOOP );
	}


	/// <summary>
	/// 結果表示初期化
	/// </summary>
	private void _InitStateResultLoop(){

	}

	
	/// <summary>
	/// 結果表示終了処理
	/// </summary>
	private void _ExitStateResultLoop(){
		// The effect and the page object are deleted on any exit from the LOOP.
		if( m_ResultEffect != null  ){
			m_ResultEffect.Delete();
			m_ResultEffect = null;
		}
		DeletePageObject();
	}


	/// <summary>
	/// 結果表示更新
	/// </summary>
	private void _UpdateStateResultLoop(){

		// Guards against a missing effect.
		if( m_ResultEffect != null  ){
			// 演出更新
			m_ResultEffect.Update();
			// Skip and tap-to-advance are read only after the effect reports that it has stopped
			// playing.
			if( !m_ResultEffect.IsPlaying() ){

				// スキップボタン処理
				Transform skipButtonTrans = m_ResultEffect.effectObject.transform.FindChild( "e_cat_window_a/skip_Button" );
				if( skipButtonTrans != null ){
					CommonButton skipButton = skipButtonTrans.GetComponent<CommonButton>();
					if( skipButton.isTap ) {
						skipButton.ResetTap();
						SoundCommon.PlaySound( "sound_sys_decide", false );
						_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_IN );
						return;
					}
				}

				if( Input.GetButtonDown("Fire1") ){

					SoundCommon.PlaySound( "sound_sys_decide", false );
					// In the MESSAGE state a tap opens the result detail screen; in any other
					// state it moves the effect on with GoNextState(eSTATE_NONE).
					switch( m_ResultEffect.state ){
					case BuildupEffect.EEffectState.eSTATE_MESSAGE:
						_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_IN );
						break;
					default:
						m_ResultEffect.GoNextState(BuildupEffect.EEffectState.eSTATE_NONE);
						break;
					}
				}
			}
			else if( Input.GetButtonDown("Fire1") ){
				// A tap while the effect is still playing calls Play again with 1000f instead of
				// the starting 0f.
				m_ResultEffect.Play(1000f);
			}
		}
	}


	/// <summary>
	/// 結果表示初期化
	/// </summary>
	private void _InitStateResultOut(){

		// Deletes the effect and the page object straight away, without an out animation.
		if( m_ResultEffect != null  ){
			m_ResultEffect.Delete();
			m_ResultEffect = null;
		}
		DeletePageObject();
	}


	/// <summary>
	/// 結果表示終了処理
	/// </summary>
	private void _ExitStateResultOut(){
	}


	/// <summary>
	/// 結果表示更新
	/// </summary>
	private void _UpdateStateResultOut(){
		
		// Hands over on the next update.
		_ChangeState( m_NextState );
	}


	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _InitStateResultDetailIn(){
		// The detail page shows the card after the build-up.
		LoadPageObject( DETAIL_OBJECT_NAME );
		LoadBgObject ( BG_NAME );

		// レベルMAXじゃなければ、強化ボタンはアクティブ
		if( !m_ResultCardData.IsLevelMax() ){
			// The build-up button stays active only while the result card is below max level.
			MenuCardDetail.ShowCardDetail( m_ResultCardData, MenuCardDetail.EButtonType.eTYPE_BUILDUP, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK  );
		}
		else{
			MenuCardDetail.ShowCardDetail( m_ResultCardData, MenuCardDetail.EButtonType.eTYPE_BUILDUP_DEACTIVE, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK  );
		}

		MenuUtility.SetText( "title/title_label", TextData.GetTextByID( BUILDUP_RESULT ), m_PageObject );

		MenuUtility.SetFooterText( FOOTER_TEXT_RESULT );

		PlayAnimation( IN_ANIM_NAME );
	}
	

	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _ExitStateResultDetailIn(){
	}


	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _UpdateStateResultDetailIn(){

		// アニメーションが終わったら、ループ状態へ
		if( !m_PageObject.animation.isPlaying ) {
			_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_LOOP );
		}
	}


	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _InitStateResultDetailLoop(){

		// Turns all camera masks back on. This pairs with the CameraMaskOff for the 2D layer made
		// when the build-up succeeded.
		CameraMask.Instance().CameraMaskAllOn();
	}


	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _ExitStateResultDetailLoop(){
	}


	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _UpdateStateResultDetailLoop(){
	
		// 各ボタンの検査
		CommonButton backButton = m_PageObject.transform.Find( "back_btn" ).GetComponent<CommonButton>();
		if( backButton.isTap || Utility.PushBackButton() ){
			backButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			// Back clears the committed data and returns to base selection.
			_Reset();
			m_NextState = EDeckBuildupPageState.eSTATE_SELECT_BASE_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT );
			return;
		}

		CommonButton leftButton = m_PageObject.transform.Find( "scroll_panel/left_btn" ).GetComponent<CommonButton>();
		if( leftButton.isTap ){
			leftButton.ResetTap();
			// A max-level result cannot be built up again, so it only gets the error sound.
			if( m_ResultCardData.IsLevelMax() ){
				SoundCommon.PlaySound( "sound_sys_error", false );
			}
			else{
				SoundCommon.PlaySound( "sound_sys_decide", false );
				// _Reset empties the committed base, so CONFIRM_IN copies the base list's selected
				// card, which already has the gained experience added. The next round then starts
				// with empty material slots.
				_Reset();
				m_NextState = EDeckBuildupPageState.eSTATE_CONFIRM_IN;
				_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT );
			}
			return;
		}

		CommonButton rightButton = m_PageObject.transform.Find( "scroll_panel/right_btn" ).GetComponent<CommonButton>();
		// Right clears the committed data and returns to base selection, the same as back.
		if( rightButton.isTap ){
			rightButton.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			_Reset();
			m_NextState = EDeckBuildupPageState.eSTATE_SELECT_BASE_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT );
			return;
		}

		// ダイアログの検査
		if( m_DialogObject != null ){
			CommonButton yesButton = m_DialogObject.transform.FindChild( "ok_btn" ).GetComponent<CommonButton>();
			if( yesButton.isTap ){
				yesButton.ResetTap();
				SoundCommon.PlaySound( "sound_sys_decide", false );
				MenuUtility.CloseDialog( m_DialogObject );
				_Reset();
				m_NextState = EDeckBuildupPageState.eSTATE_SELECT_BASE_IN;
				_ChangeState( EDeckBuildupPageState.eSTATE_RESULT_DETAIL_OUT );
				return;
			}
		}
	}


	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _InitStateResultDetailOut(){
		// Out clip plays on the result detail page.
		PlayAnimation( OUT_ANIM_NAME );
		MenuUtility.CloseDialog( m_DialogObject );
	}


	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _ExitStateResultDetailOut(){
		// Deletes the result detail page before base selection or the confirm screen loads.
		DeletePageObject();
	}


	/// <summary>
	/// 強化後の詳細表示
	/// </summary>
	private void _UpdateStateResultDetailOut(){
		
		if( !m_PageObject.animation.isPlaying ){
			_ChangeState( m_NextState );
		}
	}


	/// <summary>
	/// 強化カード計算パラメタ取得初期化
	/// </summary>
	private void _InitStateNetworkWaitParam(){
		// Asks for the build-up ratio data; the update below polls for the reply.
		AppNetworkManager.Instance().RequestXmlBuildUpCardRatio();
	}
	
	
	/// <summary>
	/// 強化カード計算パラメタ取得終了
	/// </summary>
	private void _ExitStateNetworkWaitParam(){
	}
	
	
	/// <summary>
	/// 強化カード計算パラメタ取得更新
	/// </summary>
	private void _UpdateStateNetworkWaitParam(){
		
		// Reacts only when the reply belongs to the ratio request; otherwise it keeps waiting
		// frame by frame.
		if( AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_BUILD_UP_CARD_RATIO) ) {
			if( AppNetworkManager.Instance().nextSequenceOK ) {
				
				// Resets the network flags before changing state, so the next request starts from
				// cleared values.
				AppNetworkManager.Instance().ResetValue();
				
				// Enters the screen that PlayIn asked for.
				_ChangeState( m_PageStateIndex );
			}
			else if( AppNetworkManager.Instance().nextSequenceNG ) {
				AppNetworkManager.Instance().ResetValue();
				// On failure, the error state sends the player back to the deck top.
				_ChangeState( EDeckBuildupPageState.eSTATE_NETWORK_ERROR_PARAM );
			}
		} 
	}


	/// <summary>
	/// 強化カード計算パラメタ取得エラー初期化
	/// </summary>
	private void _InitStateNetworkErrorParam(){
	}
	
	
	/// <summary>
	/// 強化カード計算パラメタ取得エラー終了
	/// </summary>
	private void _ExitStateNetworkErrorParam(){
	}
	
	
	/// <summary>
	/// 強化カード計算パラメタ取得エラー更新
	/// </summary>
	private void _UpdateStateNetworkErrorParam(){

		// Runs every frame while in this state; no page state change is made here.
		MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_DECK_TOP, 0 );
	}


	/// <summary>
	/// 強化カード通信初期化
	/// </summary>
	private void _InitStateNetworkWaitBuildUp(){

		// The same cost computation as on the confirm screen, sent with the committed base and
		// materials.
		int buildupCost = m_CardListMaterial.CalcBuildupCost(m_BaseCardData, m_MaterialCardData);
		AppNetworkManager.Instance().RequestXmlBuildUpCard( m_BaseCardData, m_MaterialCardData, buildupCost );
	}
	
	
	/// <summary>
	/// 強化カード通信終了
	/// </summary>
	private void _ExitStateNetworkWaitBuildUp(){
	}
	
	
	/// <summary>
	/// 強化カード通信更新
	/// </summary>
	private void _UpdateStateNetworkWaitBuildUp(){
		
		// Reacts only when the reply belongs to the build-up request.
		if( AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_BUILD_UP_CARD) ) {
			if( AppNetworkManager.Instance().nextSequenceOK ) {
				
				AppNetworkManager.Instance().ResetValue();
				// Turns off the 2D camera layer before the effects play. The result detail LOOP
				// turns all masks back on.
				CameraMask.Instance().CameraMaskOff( CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D );

				// 経験値上乗せは結果の合成後じゃないと、表示系がおかしくなるし、セーブデータは通信で上がるので、
				// ここでポンと上げる
				m_CardListBase.selectedCardData.AddExp( m_AddExpByBuildup );
				// Taken after AddExp, so the result holds the values after the build-up while
				// m_BaseCardData keeps the old ones.
				m_ResultCardData = m_CardListBase.selectedCardData.CopyCardData();

				// All eight slots are passed to DeleteCard by uniqueId, including empty ones.
				for( int i=0; i<MATERIAL_CARD_NUM; i++ ){
					// 素材カードをクライアント側から消す
					m_PlayerData.DeleteCard( m_MaterialCardData[i].uniqueId );
				}
				// The confirm page is animated out through CONFIRM_OUT. Its exit deletes the page
				// before the composition effect starts.
				m_NextState = EDeckBuildupPageState.eSTATE_CARD_COMPOSITION_IN;
				_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_OUT );
			}
			else if( AppNetworkManager.Instance().nextSequenceNG ) {
				AppNetworkManager.Instance().ResetValue();
				// On failure the confirm page is kept, and the error state returns to its LOOP.
				_ChangeState( EDeckBuildupPageState.eSTATE_NETWORK_ERROR_BUILD_UP );
			}
		} 
	}



	/// <summary>
	/// 強化画面のステート切り替え
	/// </summary>
	private void _InitStateNetworkErrorBuildUp(){
	}
	
	
	/// <summary>
	/// 強化画面のステート切り替え
	/// </summary>
	private void _ExitStateNetworkErrorBuildUp(){
	}
	
	
	/// <summary>
	/// 強化画面のステート切り替え
	/// </summary>
	private void _UpdateStateNetworkErrorBuildUp(){

		// Goes back to the confirm LOOP without reloading, because the confirm page object was
		// never deleted during the request.
		_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_LOOP );
	}


	/// <summary>
	/// 素材を確定して強化画面へ
	/// </summary>
	private void _CheckStarPoint(){

		// The cost is computed from the committed data before the new choice is copied in.
		int buildupCost = m_CardListMaterial.CalcBuildupCost(m_BaseCardData, m_MaterialCardData);
		SoundCommon.PlaySound( "sound_sys_decide", false );
		// Commits the working choice by copying each of the eight list slots into the committed
		// array.
		for( int i=0; i<MATERIAL_CARD_NUM; i++ ){
			m_MaterialCardData[i] = m_CardListMaterial.materialCardData[i].CopyCardData();
		}
		// Both callers are material screens. The material selection OUT state plays its out clip
		// on whatever page is loaded and then leads to CONFIRM_IN.
		m_NextState = EDeckBuildupPageState.eSTATE_CONFIRM_IN;
		_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT );
	}


	/// <summary>
	/// リセット
	/// </summary>
	private void _Reset(){
		// Fresh empty cards for base and result. An empty base makes the next CONFIRM_IN re-copy
		// the selected card.
		m_BaseCardData = new CardData();
		m_ResultCardData = new CardData();
		_ResetMaterialCardData();
	}


	/// <summary>
	/// 素材カードのリセット
	/// </summary>
	private void _ResetMaterialCardData(){
		// A new array is allocated each time, so every reset gives eight separate empty cards.
		m_MaterialCardData = new CardData[MATERIAL_CARD_NUM];
		for( int i=0; i<MATERIAL_CARD_NUM; i++ ){
			m_MaterialCardData[i] = new CardData();
		}
		// The list is null while the constructor runs, because lists are created only in PlayIn.
		if( m_CardListMaterial != null ){
			m_CardListMaterial.Reset();
		}
	}


	/// <summary>
	/// リセット実行
	/// </summary>
	private void _ExecReset(){
		// Empties the committed materials and resets the list's working choice.
		_ResetMaterialCardData();
		int buildupCost = m_CardListMaterial.CalcBuildupCost(m_BaseCardData, m_MaterialCardData);
		// Refreshes the already loaded confirm page with the empty materials and the recomputed
		// cost.
		DeckBuildupConfirm.UpdateConfirmPage( m_PageObject, m_BaseCardData, m_MaterialCardData, buildupCost );
		// Closes the reset dialog that triggered this call.
		MenuUtility.CloseDialog( m_DialogObject );
	}


	/// <summary>
	/// リセットボタンが押せるかどうか
	/// </summary>
	private bool _IsAbleReset(){

		// Reset is allowed if any of the eight slots holds a card. With all eight empty it returns
		// false and the reset button plays the error sound.
		for( int i=0; i<MATERIAL_CARD_NUM; i++ ){
			if( !m_MaterialCardData[i].IsEmpty() ){
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// 経験値の変化をパーセンテージで表してます
	/// </summary>
	/// <returns>The grow exp percent.</returns>
	private int _GetGrowExpPercent(){
		
		int growExp = 0;
		// レベルが上がってる
		if( m_ResultCardData.level > m_BaseCardData.level ){
			// レベルアップ後の経験値
			int resultExpPercent = m_ResultCardData.GetExpPercent();
			// レベルアップをするために必要だった残りの経験値
			int needBaseExp = 100 - m_BaseCardData.GetExpPercent();
			// レベルアップで上がったレベル
			int levelUpExp = ( m_ResultCardData.level - m_BaseCardData.level - 1 ) * 100;
			// Example: a base at level 3 with 40% and a result at level 5 with 25% give 25 + (100
			// - 40) + (5 - 3 - 1) * 100 = 185. If the result is at max level, 100 is taken off
			// that total. With no level gained, a base at 20% and a result at 70% give 50.
			growExp = resultExpPercent + needBaseExp + levelUpExp;
			// 結果のカードがMAXレベルだったら
			if( m_ResultCardData.IsLevelMax() ){
				// 結果のカードの経験値は無いから、最後のレベルが経験取ったと認識される分を修正してます
				growExp -= 100;
			}
		}
		else{
			// レベルが上がってない場合は、リザルトの経験値からベースカードの経験値を引く
			growExp = m_ResultCardData.GetExpPercent() - m_BaseCardData.GetExpPercent();
		}
		// The value can exceed 100 when levels are gained; it is passed to BuildupEffect as it is.
		return growExp;
	}


	/// <summary>
	/// カード詳細へ移動
	/// </summary>
	public void GoDetailPage(){

		// Opens the detail screen that matches the current selection or confirm LOOP. In any other
		// state this call does nothing.
		switch(m_State){

		case EDeckBuildupPageState.eSTATE_SELECT_BASE_LOOP:
		// Same transition as the base selection detail button.
		m_NextState = EDeckBuildupPageState.eSTATE_DETAIL_BASE_IN;
		_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_BASE_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_LOOP:
			// Same transition as the material selection detail button.
			m_NextState = EDeckBuildupPageState.eSTATE_DETAIL_MATERIAL_IN;
			_ChangeState( EDeckBuildupPageState.eSTATE_SELECT_MATERIAL_OUT );
			break;
		case EDeckBuildupPageState.eSTATE_CONFIRM_LOOP:
		// Shows m_DetailCardData, so whatever card it last held is displayed.
		m_NextState = EDeckBuildupPageState.eSTATE_DETAIL_CONFIRM_IN;
		_ChangeState( EDeckBuildupPageState.eSTATE_CONFIRM_OUT );
			break;
		}
	}

	/// <summary>
	/// 閉じるアニメーションを再生
	/// </summary>
	public void CloseBuildupPage(){
		// Plays the out clip on the current page object without changing state or deleting
		// anything.
		PlayAnimation( OUT_ANIM_NAME );
	}
}
