/*
 * Runs the card evolution flow in the deck menu: the player picks a base card, optionally picks
 * material and element cards from lists, reviews everything on a confirm screen, sends the
 * evolution request, watches composition and result effects, and ends on a detail view of the new
 * card. A single state machine drives it. Update calls the handler for the current state each
 * frame, and _ChangeState runs the old state's exit handler before the new state's init handler.
 * Most screens use an IN/LOOP/OUT triple. Callers set m_NextState before switching to an OUT
 * state, and the OUT state jumps there once its animation ends and deletes the page object on
 * exit. Detail screens use m_ReturnState to know where to come back to. The chosen cards are kept
 * as copies in m_BaseCardData, m_MaterialCardData and m_ElementCardData, which all screens read.
 * The public CreateEvolutionCard applies a finished evolution to the player's cards and decks.
 */
using System;
using UnityEngine;

public class MenuPageDeckEvolution : MenuPageBase
{
	/// <summary>
	/// Page states, mostly in IN/LOOP/OUT triples per screen, plus four network states. PlayIn
	/// casts an int straight to this enum, so the numeric order matters: 0 is
	/// eSTATE_SELECT_BASE_IN, and eSTATE_NONE is -1.
	/// </summary>
	public enum EDeckEvolutionPageState
	{
		eSTATE_NONE = -1,
		eSTATE_SELECT_BASE_IN,
		eSTATE_SELECT_BASE_LOOP,
		eSTATE_SELECT_BASE_OUT,
		eSTATE_SELECT_MATERIAL_IN,
		eSTATE_SELECT_MATERIAL_LOOP,
		eSTATE_SELECT_MATERIAL_OUT,
		eSTATE_SELECT_ELEMENT_IN,
		eSTATE_SELECT_ELEMENT_LOOP,
		eSTATE_SELECT_ELEMENT_OUT,
		eSTATE_CONFIRM_IN,
		eSTATE_CONFIRM_LOOP,
		eSTATE_CONFIRM_OUT,
		eSTATE_DETAIL_IN,
		eSTATE_DETAIL_LOOP,
		eSTATE_DETAIL_OUT,
		eSTATE_CARD_COMPOSITION_IN,
		eSTATE_CARD_COMPOSITION_LOOP,
		eSTATE_CARD_COMPOSITION_OUT,
		eSTATE_RESULT_IN,
		eSTATE_RESULT_LOOP,
		eSTATE_RESULT_OUT,
		eSTATE_RESULT_DETAIL_IN,
		eSTATE_RESULT_DETAIL_LOOP,
		eSTATE_RESULT_DETAIL_OUT,
		eSTATE_NETWORK_WAIT_PARAM,
		eSTATE_NETWORK_ERROR_PARAM,
		eSTATE_NETWORK_WAIT_EVOLUTION,
		eSTATE_NETWORK_ERROR_EVOLUTION,
		eSTATE_NUM
	}

	/// <summary>
	/// Resource paths for the screens. The init methods below pass the same paths as string
	/// literals.
	/// </summary>
	private const string SELECT_BASE_OBJECT_NAME = "deck/evolution_select_base";

	private const string SELECT_MATERIAL_OBJECT_NAME = "deck/evolution_select_material";

	private const string CONFIRM_OBJECT_NAME = "deck/evolution_confirm";

	private const string DETAIL_OBJECT_NAME = "common/card_detail";

	private const string RESULT_OBJECT_NAME = "deck/evolution_result";

	private const string BG_NAME = "menu_bg";

	/// <summary>
	/// Dialog prefabs. The loop states compare m_DialogObject.name against these same paths to
	/// decide which dialog buttons to poll.
	/// </summary>
	private const string CONFIRM_RESET_OBJECT_NAME = "common/common_confirm";

	private const string DIALOG_OBJECT_NAME = "common/common_dialog_left";

	private const string ERROR_OBJECT_NAME = "common/common_result";

	private const string CONFIRM_DIALOG_NAME = "common/common_select";

	private const string POPUP_PANEL_NAME = "Panel(POPUP)";

	private const string IN_ANIM_NAME = "menu_in";

	private const string OUT_ANIM_NAME = "menu_out";

	/// <summary>
	/// Number of text_alert_N labels on the confirm page. _UpdateAlertMessage fills labels from
	/// index 0 and hides every index from the used count up to this limit.
	/// </summary>
	private const int ALERT_MESSAGE_NUM = 4;

	/// <summary>
	/// Text table IDs resolved through TextData.GetTextByID for titles, alert lines and dialog
	/// bodies.
	/// </summary>
	private const int SELECT_BASE_TITLE = 130138;

	private const int SELECT_MATERIAL_TITLE = 130005;

	private const int SELECT_ELEMENT_TITLE = 130142;

	private const int EVOLUTION_CONFIRM = 130011;

	private const int ALERT_INCLUDED_RARE = 130128;

	private const int ALERT_LEVEL_RESET = 130108;

	private const int ALERT_COST_UP = 130110;

	private const int ALERT_COST_OVER = 130145;

	private const int ALERT_LEVEL_SHORTAGE = 130146;

	private const int ALERT_MATERIAL_SHORTAGE = 130147;

	private const int ALERT_ELEMENT_SHORTAGE = 130148;

	private const int ALERT_MATERIAL_IN_DECK = 130149;

	private const int ALERT_ELEMENT_IN_DECK = 130150;

	private const int ALERT_NO_BASE = 130153;

	private const int CONFIRM_MESSAGE = 130144;

	private const int EVOLUTION_RESULT = 130132;

	private const int EVOLUTION_DETAIL = 130003;

	private const int FOOTER_TEXT_DETAIL = 112038;

	private const int DISABLE_EVOLVE_TEXT = 130151;

	public const int CONFIRM_RESET_TITLE = 130020;

	public const int CONFIRM_RESET_TEXT = 130106;

	private const int DIALOG_STAR_TITLE = 130115;

	private const int DIALOG_STAR_TEXT = 130115;

	private const int DIALOG_CONTINUE_TITLE = 130136;

	private const int DIALOG_CONTINUE_TEXT = 130130;

	private const int DIALOG_ERROR_TITLE = 130133;

	private const int DIALOG_SHORTAGE_LEVEL = 130112;

	private const int DIALOG_NONE_MATERIAL = 130113;

	private const int DIALOG_NONE_ELEMENT = 130123;

	private const int DIALOG_COST_OVER = 130114;

	private const int DIALOG_SHORTAGE_STAR = 130115;

	/// <summary>
	/// Footer text IDs handed to MenuUtility.SetFooterText when each screen enters.
	/// </summary>
	private const int FOOTER_TEXT_SELECT_BASE = 112012;

	private const int FOOTER_TEXT_SELECT_MATERIAL = 112011;

	private const int FOOTER_TEXT_SELECT_ELEMENT = 112056;

	private const int FOOTER_TEXT_CONFIRM = 112013;

	private const int FOOTER_TEXT_RESULT = 112043;

	/// <summary>
	/// Current state. It changes only through _ChangeState, so the exit and init handlers always
	/// run as a pair.
	/// </summary>
	private MenuPageDeckEvolution.EDeckEvolutionPageState m_State;

	/// <summary>
	/// Destination taken when an OUT state's animation finishes, or when the parameter request in
	/// eSTATE_NETWORK_WAIT_PARAM succeeds. Set it before switching to the OUT state.
	/// </summary>
	private MenuPageDeckEvolution.EDeckEvolutionPageState m_NextState;

	/// <summary>
	/// The IN state the detail screen returns to. _InitStateDetailIn and _UpdateStateDetailLoop
	/// also branch on it to choose which buttons to show and what the right button does.
	/// </summary>
	private MenuPageDeckEvolution.EDeckEvolutionPageState m_ReturnState;

	/// <summary>
	/// Seconds spent in the current state. _InitState resets it to 0 and _UpdateState adds
	/// deltaTime after each per-state update.
	/// </summary>
	private float m_Time;

	private PlayerData m_PlayerData;

	/// <summary>
	/// Copy of the chosen base card. An empty CardData, rather than null, means nothing is chosen.
	/// </summary>
	private CardData m_BaseCardData;

	/// <summary>
	/// Copy of the chosen material card. _CheckStarPoint and the evolution request compute the star
	/// cost from it.
	/// </summary>
	private CardData m_MaterialCardData;

	private CardData m_ElementCardData;

	/// <summary>
	/// Card shown on the detail screen. It is assigned by reference, not copied.
	/// </summary>
	private CardData m_DetailCardData;

	/// <summary>
	/// Effect objects for the composition and result animations. Each is created in its IN state
	/// and deleted and nulled when its LOOP or OUT state ends.
	/// </summary>
	private CardCompositionEffect m_CompositionEffect;

	private EvolutionEffect m_ResultEffect;

	/// <summary>
	/// The card produced by CreateEvolutionCard, fetched from player data. The result effect and
	/// the result detail screen display it.
	/// </summary>
	private CardData m_ResultCardData;

	/// <summary>
	/// Scrollable selection lists. PlayIn creates them, so they are null between construction and
	/// PlayIn.
	/// </summary>
	private CardListEvolutionSelectBase m_CardListBase;

	private CardListEvolutionSelectMaterial m_CardListMaterial;

	private CardListEvolutionSelectElement m_CardListElement;

	/// <summary>
	/// Gives outside code access to the material list.
	/// </summary>
	public CardListEvolutionSelectMaterial cardListMaterial
	{
		get
		{
			return this.m_CardListMaterial;
		}
	}

	/// <summary>
	/// Starts with no state, then builds empty selections. _Reset runs before the lists exist, so
	/// _ResetMaterialCardData skips the list resets through its null checks.
	/// </summary>
	public MenuPageDeckEvolution()
	{
		this.m_State = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NONE;
		this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NONE;
		this.m_ReturnState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NONE;
		this.m_Time = 0f;
		this.m_PlayerData = DataManager.Instance().playerData;
		this._Reset();
		this.m_ElementCardData = new CardData();
	}

	~MenuPageDeckEvolution()
	{
	}

	/// <summary>
	/// Advances the state machine by one frame.
	/// </summary>
	public override void Update()
	{
		this._UpdateState();
	}

	/// <summary>
	/// Builds fresh card lists each time the page opens and routes a long tap on any list to the
	/// matching detail handler. The requested state is stored as m_NextState rather than entered
	/// directly: the page first fetches evolution parameters, and only a successful fetch moves on
	/// to it. For example, pageStateIndex 0 leads to eSTATE_SELECT_BASE_IN after the fetch.
	/// </summary>
	public override void PlayIn(int pageStateIndex)
	{
		this.m_CardListBase = new CardListEvolutionSelectBase(this, 50);
		this.m_CardListBase.longTapCallback = new Action<CardData>(this._TapDetailButtonOnBase);
		this.m_CardListMaterial = new CardListEvolutionSelectMaterial(this, 50);
		this.m_CardListMaterial.longTapCallback = new Action<CardData>(this._TapDetailButtonOnMaterial);
		this.m_CardListElement = new CardListEvolutionSelectElement(this, 50);
		this.m_CardListElement.longTapCallback = new Action<CardData>(this._TapDetailButtonOnElement);
		this.m_NextState = (MenuPageDeckEvolution.EDeckEvolutionPageState)pageStateIndex;
		this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_PARAM);
	}

	/// <summary>
	/// Clears all selections and both pending targets. When the OUT animation ends, the page
	/// therefore changes to eSTATE_NONE, which has no handlers, and the OUT exit deletes the page
	/// object. Only the eight LOOP states lead to an OUT state. In any other state, such as an IN
	/// animation or a network wait, no transition is started here.
	/// </summary>
	public override void PlayOut()
	{
		this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NONE;
		this.m_ReturnState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NONE;
		this._Reset();
		this.m_ElementCardData = new CardData();
		switch (this.m_State)
		{
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_LOOP:
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_OUT);
			break;
		default:
			switch (this.m_State)
			{
			case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_LOOP:
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_OUT);
				break;
			default:
				switch (this.m_State)
				{
				case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_LOOP:
					this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_OUT);
					break;
				default:
					switch (this.m_State)
					{
					case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_LOOP:
						this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
						break;
					default:
						switch (this.m_State)
						{
						case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_LOOP:
							this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT);
							break;
						default:
							switch (this.m_State)
							{
							case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_LOOP:
								this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_OUT);
								break;
							default:
								switch (this.m_State)
								{
								case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_LOOP:
									this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_OUT);
									break;
								default:
									if (this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_LOOP)
									{
										this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_OUT);
									}
									break;
								}
								break;
							}
							break;
						}
						break;
					}
					break;
				}
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Becomes true once an OUT state's exit has deleted the page object. It is also true during
	/// the effect states, which run without a page object.
	/// </summary>
	public override bool IsObjectDestroy()
	{
		return this.m_PageObject == null;
	}

	/// <summary>
	/// eSTATE_NONE also counts as playing in. PlayIn moves straight to eSTATE_NETWORK_WAIT_PARAM,
	/// so this returns false while the parameter request is pending.
	/// </summary>
	public override bool IsPlayIn()
	{
		return this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NONE || this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN;
	}

	/// <summary>
	/// True in any of the eight *_OUT states, that is, while an out animation plays or the page is
	/// being torn down.
	/// </summary>
	public override bool IsPlayOut()
	{
		return this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_OUT || this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_OUT || this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_OUT || this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT || this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT || this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_OUT || this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_OUT || this.m_State == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_OUT;
	}

	/// <summary>
	/// Refreshes the header badge that counts new cards on every transition. The exit must run
	/// before m_State changes, because _ExitState dispatches on the old state. Page-loading init
	/// handlers therefore run after the previous OUT exit has deleted its page object.
	/// </summary>
	private void _ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState state)
	{
		MenuManager.Instance().header.SetBallonNum(this.m_PlayerData.GetNewCardNum(), MenuHeader.EFooterButtonType.eTYPE_DECK);
		this._ExitState();
		this.m_State = state;
		this._InitState();
	}

	/// <summary>
	/// Clears the state timer, then runs the init handler for the new state. eSTATE_NONE and
	/// eSTATE_NUM have no case and do nothing.
	/// </summary>
	private void _InitState()
	{
		this.m_Time = 0f;
		switch (this.m_State)
		{
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN:
			this._InitStateSelectBaseIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_LOOP:
			this._InitStateSelectBaseLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_OUT:
			this._InitStateSelectBaseOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_IN:
			this._InitStateSelectMaterialIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_LOOP:
			this._InitStateSelectMaterialLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_OUT:
			this._InitStateSelectMaterialOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_IN:
			this._InitStateSelectElementIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_LOOP:
			this._InitStateSelectElementLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_OUT:
			this._InitStateSelectElementOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN:
			this._InitStateConfirmIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_LOOP:
			this._InitStateConfirmLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT:
			this._InitStateConfirmOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN:
			this._InitStateDetailIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_LOOP:
			this._InitStateDetailLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT:
			this._InitStateDetailOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_IN:
			this._InitStateCardCompositionIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_LOOP:
			this._InitStateCardCompositionLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_OUT:
			this._InitStateCardCompositionOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_IN:
			this._InitStateResultIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_LOOP:
			this._InitStateResultLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_OUT:
			this._InitStateResultOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_IN:
			this._InitStateResultDetailIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_LOOP:
			this._InitStateResultDetailLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_OUT:
			this._InitStateResultDetailOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_PARAM:
			this._InitStateNetworkWaitParam();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_ERROR_PARAM:
			this._InitStateNetworkErrorParam();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_EVOLUTION:
			this._InitStateNetworkWaitEvolution();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_ERROR_EVOLUTION:
			this._InitStateNetworkErrorEvolution();
			break;
		}
	}

	/// <summary>
	/// Runs the exit handler for the state being left. OUT states use it to delete the page object,
	/// and the effect LOOP states use it to delete their effects.
	/// </summary>
	private void _ExitState()
	{
		switch (this.m_State)
		{
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN:
			this._ExitStateSelectBaseIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_LOOP:
			this._ExitStateSelectBaseLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_OUT:
			this._ExitStateSelectBaseOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_IN:
			this._ExitStateSelectMaterialIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_LOOP:
			this._ExitStateSelectMaterialLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_OUT:
			this._ExitStateSelectMaterialOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_IN:
			this._ExitStateSelectElementIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_LOOP:
			this._ExitStateSelectElementLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_OUT:
			this._ExitStateSelectElementOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN:
			this._ExitStateConfirmIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_LOOP:
			this._ExitStateConfirmLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT:
			this._ExitStateConfirmOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN:
			this._ExitStateDetailIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_LOOP:
			this._ExitStateDetailLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT:
			this._ExitStateDetailOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_IN:
			this._ExitStateCardCompositionIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_LOOP:
			this._ExitStateCardCompositionLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_OUT:
			this._ExitStateCardCompositionOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_IN:
			this._ExitStateResultIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_LOOP:
			this._ExitStateResultLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_OUT:
			this._ExitStateResultOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_IN:
			this._ExitStateResultDetailIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_LOOP:
			this._ExitStateResultDetailLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_OUT:
			this._ExitStateResultDetailOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_PARAM:
			this._ExitStateNetworkWaitParam();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_ERROR_PARAM:
			this._ExitStateNetworkErrorParam();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_EVOLUTION:
			this._ExitStateNetworkWaitEvolution();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_ERROR_EVOLUTION:
			this._ExitStateNetworkErrorEvolution();
			break;
		}
	}

	/// <summary>
	/// Calls the current state's update, then adds the frame time. If that update changed state,
	/// the new state's timer was reset to 0 in _InitState and then grows by one frame's deltaTime
	/// here.
	/// </summary>
	private void _UpdateState()
	{
		switch (this.m_State)
		{
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN:
			this._UpdateStateSelectBaseIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_LOOP:
			this._UpdateStateSelectBaseLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_OUT:
			this._UpdateStateSelectBaseOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_IN:
			this._UpdateStateSelectMaterialIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_LOOP:
			this._UpdateStateSelectMaterialLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_OUT:
			this._UpdateStateSelectMaterialOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_IN:
			this._UpdateStateSelectElementIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_LOOP:
			this._UpdateStateSelectElementLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_OUT:
			this._UpdateStateSelectElementOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN:
			this._UpdateStateConfirmIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_LOOP:
			this._UpdateStateConfirmLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT:
			this._UpdateStateConfirmOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN:
			this._UpdateStateDetailIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_LOOP:
			this._UpdateStateDetailLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT:
			this._UpdateStateDetailOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_IN:
			this._UpdateStateCardCompositionIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_LOOP:
			this._UpdateStateCardCompositionLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_OUT:
			this._UpdateStateCardCompositionOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_IN:
			this._UpdateStateResultIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_LOOP:
			this._UpdateStateResultLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_OUT:
			this._UpdateStateResultOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_IN:
			this._UpdateStateResultDetailIn();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_LOOP:
			this._UpdateStateResultDetailLoop();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_OUT:
			this._UpdateStateResultDetailOut();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_PARAM:
			this._UpdateStateNetworkWaitParam();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_ERROR_PARAM:
			this._UpdateStateNetworkErrorParam();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_EVOLUTION:
			this._UpdateStateNetworkWaitEvolution();
			break;
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_ERROR_EVOLUTION:
			this._UpdateStateNetworkErrorEvolution();
			break;
		}
		this.m_Time += Time.deltaTime;
	}

	/// <summary>
	/// Loads the base selection page and background, fills the base list, sets the title and
	/// footer, and starts the in animation.
	/// </summary>
	private void _InitStateSelectBaseIn()
	{
		base.LoadPageObject("deck/evolution_select_base");
		base.LoadBgObject("menu_bg");
		this.m_CardListBase.InitCardList();
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(SELECT_BASE_TITLE), this.m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_SELECT_BASE);
		base.PlayAnimation("menu_in", 0.01f);
	}

	private void _ExitStateSelectBaseIn()
	{
	}

	/// <summary>
	/// Waits for the in animation to finish before accepting input in the loop state.
	/// </summary>
	private void _UpdateStateSelectBaseIn()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_LOOP);
		}
	}

	private void _InitStateSelectBaseLoop()
	{
	}

	private void _ExitStateSelectBaseLoop()
	{
	}

	/// <summary>
	/// The list updates first, then buttons are checked in a fixed priority: back, OK, detail, then
	/// the open dialog. Each handled tap returns, so at most one action runs per frame. Back leaves
	/// the whole page for the deck top screen without an OUT animation.
	/// </summary>
	private void _UpdateStateSelectBaseLoop()
	{
		this.m_CardListBase.UpdateState();
		CommonButton backButton = this.m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if (backButton.isTap || Utility.PushBackButton())
		{
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_TOP, 0);
			return;
		}
		CommonButton okButton = this.m_PageObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if (okButton.isTap)
		{
			okButton.ResetTap();
			// Only a card whose database entry has a nextCardId above 0 may go on. Otherwise an
			// error sound plays and a left-aligned dialog opens, which the block at the bottom
			// closes. The base copy itself is taken later by _InitStateConfirmIn, which compares
			// uniqueIds.
			if (this.m_CardListBase.selectedCardData.databaseCard.nextCardId > 0)
			{
				SoundCommon.PlaySound("sound_sys_decide", false);
				this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_OUT);
			}
			else
			{
				SoundCommon.PlaySound("sound_sys_error", false);
				this.m_DialogObject = MenuUtility.OpenDialog("common/common_dialog_left", string.Empty, TextData.GetTextByID(DISABLE_EVOLVE_TEXT), string.Empty);
			}
			return;
		}
		CommonButton detailButton = this.m_PageObject.transform.FindChild("detail_btn").GetComponent<CommonButton>();
		if (detailButton.isTap)
		{
			detailButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			this._TapDetailButtonOnBase(this.m_CardListBase.selectedCardData);
			return;
		}
		// Only the dialog opened above by name is handled here. Its OK button just closes it.
		if (this.m_DialogObject != null && this.m_DialogObject.name == "common/common_dialog_left")
		{
			CommonButton dialogOkButton = this.m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			if (dialogOkButton.isTap)
			{
				dialogOkButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
			}
		}
	}

	/// <summary>
	/// Syncs the base selection before opening the detail screen. If no base is stored, or the list
	/// selection has a different uniqueId, the handler copies the new base, clears material and
	/// element, points the element list at the new base and takes the element list's current
	/// selection as the element. The card shown is the one passed in, and the detail screen returns
	/// to base selection.
	/// </summary>
	private void _TapDetailButtonOnBase(CardData card)
	{
		if (this.m_BaseCardData.IsEmpty() || this.m_BaseCardData.uniqueId != this.m_CardListBase.selectedCardData.uniqueId)
		{
			this.m_BaseCardData = this.m_CardListBase.selectedCardData.CopyCardData();
			this._ResetMaterialCardData();
			this.m_CardListElement.SetBaseCard(this.m_BaseCardData);
			this.m_ElementCardData = this.m_CardListElement.selectedCardData.CopyCardData();
		}
		this.m_DetailCardData = card;
		this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN;
		this.m_ReturnState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN;
		this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_OUT);
	}

	/// <summary>
	/// Plays the out animation and closes any dialog still open, so no dialog outlives the page
	/// object that _ExitStateSelectBaseOut deletes.
	/// </summary>
	private void _InitStateSelectBaseOut()
	{
		this.m_PageObject.animation.Play("menu_out");
		MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
	}

	private void _ExitStateSelectBaseOut()
	{
		this.DeletePageObject();
	}

	/// <summary>
	/// Every OUT state ends this way. It waits for the animation, then enters m_NextState.
	/// </summary>
	private void _UpdateStateSelectBaseOut()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(this.m_NextState);
		}
	}

	/// <summary>
	/// The list needs the base card before InitCardList, so the material candidates are built for
	/// the current base.
	/// </summary>
	private void _InitStateSelectMaterialIn()
	{
		base.LoadPageObject("deck/evolution_select_material");
		base.LoadBgObject("menu_bg");
		this.m_CardListMaterial.baseCardData = this.m_BaseCardData;
		this.m_CardListMaterial.InitCardList();
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(SELECT_MATERIAL_TITLE), this.m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_SELECT_MATERIAL);
		base.PlayAnimation("menu_in", 0.01f);
	}

	private void _ExitStateSelectMaterialIn()
	{
	}

	private void _UpdateStateSelectMaterialIn()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_LOOP);
		}
	}

	private void _InitStateSelectMaterialLoop()
	{
	}

	private void _ExitStateSelectMaterialLoop()
	{
	}

	/// <summary>
	/// Back returns to the confirm screen and keeps the current material. OK runs the star cost
	/// check on the list's current selection. If the cost exceeds the player's stars,
	/// _CheckStarPoint has already opened the result dialog, which the last block closes. Otherwise
	/// the selection is copied into m_MaterialCardData.
	/// </summary>
	private void _UpdateStateSelectMaterialLoop()
	{
		this.m_CardListMaterial.UpdateState();
		CommonButton backButton = this.m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if (backButton.isTap || Utility.PushBackButton())
		{
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_OUT);
			return;
		}
		CommonButton okButton = this.m_PageObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if (okButton.isTap)
		{
			okButton.ResetTap();
			if (this._CheckStarPoint(this.m_CardListMaterial.selectedCardData))
			{
				SoundCommon.PlaySound("sound_sys_decide", false);
				this.m_MaterialCardData = this.m_CardListMaterial.selectedCardData.CopyCardData();
				this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_OUT);
			}
			return;
		}
		CommonButton detailButton = this.m_PageObject.transform.FindChild("detail_btn").GetComponent<CommonButton>();
		if (detailButton.isTap)
		{
			detailButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			this._TapDetailButtonOnMaterial(this.m_CardListMaterial.selectedCardData);
			return;
		}
		if (this.m_DialogObject != null && this.m_DialogObject.name == "common/common_result")
		{
			CommonButton dialogOkButton = this.m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			if (dialogOkButton.isTap)
			{
				dialogOkButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
			}
		}
	}

	/// <summary>
	/// Opens the detail screen for a material card. On return it rebuilds the material selection
	/// screen from eSTATE_SELECT_MATERIAL_IN.
	/// </summary>
	private void _TapDetailButtonOnMaterial(CardData card)
	{
		this.m_DetailCardData = card;
		this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN;
		this.m_ReturnState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_IN;
		this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_OUT);
	}

	/// <summary>
	/// Plays the out animation and closes any open dialog before _ExitStateSelectMaterialOut
	/// deletes the page.
	/// </summary>
	private void _InitStateSelectMaterialOut()
	{
		base.PlayAnimation("menu_out", 0.01f);
		MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
	}

	private void _ExitStateSelectMaterialOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateSelectMaterialOut()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(this.m_NextState);
		}
	}

	/// <summary>
	/// Reuses the material selection prefab, filled from the element list and given the element
	/// title and footer.
	/// </summary>
	private void _InitStateSelectElementIn()
	{
		base.LoadPageObject("deck/evolution_select_material");
		base.LoadBgObject("menu_bg");
		this.m_CardListElement.InitCardList();
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(SELECT_ELEMENT_TITLE), this.m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_SELECT_ELEMENT);
		base.PlayAnimation("menu_in", 0.01f);
	}

	private void _ExitStateSelectElementIn()
	{
	}

	private void _UpdateStateSelectElementIn()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_LOOP);
		}
	}

	private void _InitStateSelectElementLoop()
	{
	}

	private void _ExitStateSelectElementLoop()
	{
	}

	/// <summary>
	/// Works like the material loop. The star check passes m_MaterialCardData, the material already
	/// chosen, because the cost is computed from the material rather than from the element
	/// selection.
	/// </summary>
	private void _UpdateStateSelectElementLoop()
	{
		this.m_CardListElement.UpdateState();
		CommonButton backButton = this.m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if (backButton.isTap || Utility.PushBackButton())
		{
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_OUT);
			return;
		}
		CommonButton okButton = this.m_PageObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if (okButton.isTap)
		{
			okButton.ResetTap();
			if (this._CheckStarPoint(this.m_MaterialCardData))
			{
				SoundCommon.PlaySound("sound_sys_decide", false);
				this.m_ElementCardData = this.m_CardListElement.selectedCardData.CopyCardData();
				this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_OUT);
			}
			return;
		}
		CommonButton detailButton = this.m_PageObject.transform.FindChild("detail_btn").GetComponent<CommonButton>();
		if (detailButton.isTap)
		{
			detailButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			this._TapDetailButtonOnElement(this.m_CardListElement.selectedCardData);
			return;
		}
		if (this.m_DialogObject != null && this.m_DialogObject.name == "common/common_result")
		{
			CommonButton dialogOkButton = this.m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			if (dialogOkButton.isTap)
			{
				dialogOkButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
			}
		}
	}

	/// <summary>
	/// Opens the detail screen for an element card. On return it rebuilds the element selection
	/// screen from eSTATE_SELECT_ELEMENT_IN.
	/// </summary>
	private void _TapDetailButtonOnElement(CardData card)
	{
		this.m_DetailCardData = card;
		this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN;
		this.m_ReturnState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_IN;
		this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_OUT);
	}

	private void _InitStateSelectElementOut()
	{
		base.PlayAnimation("menu_out", 0.01f);
		MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
	}

	private void _ExitStateSelectElementOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateSelectElementOut()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(this.m_NextState);
		}
	}

	/// <summary>
	/// Every route into the confirm screen passes here. If the base list selection changed,
	/// material and element are cleared, and the element is filled from the element list's
	/// selection for the new base. The cost for the current material is then computed so the page
	/// and the alert lines show the current combination.
	/// </summary>
	private void _InitStateConfirmIn()
	{
		base.LoadPageObject("deck/evolution_confirm");
		base.LoadBgObject("menu_bg");
		if (this.m_BaseCardData.IsEmpty() || this.m_BaseCardData.uniqueId != this.m_CardListBase.selectedCardData.uniqueId)
		{
			this.m_BaseCardData = this.m_CardListBase.selectedCardData.CopyCardData();
			this._ResetMaterialCardData();
			this.m_CardListElement.SetBaseCard(this.m_BaseCardData);
			this.m_ElementCardData = this.m_CardListElement.selectedCardData.CopyCardData();
		}
		int evolutionCost = this.m_CardListMaterial.CalcEvolutionCost(this.m_MaterialCardData);
		DeckEvolutionConfirm.InitConfirmPage(this.m_PageObject);
		DeckEvolutionConfirm.UpdateConfirmPage(this.m_PageObject, this.m_BaseCardData, this.m_MaterialCardData, this.m_ElementCardData, evolutionCost);
		this._UpdateAlertMessage();
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(EVOLUTION_CONFIRM), this.m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_CONFIRM);
		base.PlayAnimation("menu_in", 0.01f);
	}

	private void _ExitStateConfirmIn()
	{
	}

	private void _UpdateStateConfirmIn()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_LOOP);
		}
	}

	private void _InitStateConfirmLoop()
	{
	}

	private void _ExitStateConfirmLoop()
	{
	}

	/// <summary>
	/// Input priority runs: back, OK, reset, material and element select buttons, then the three
	/// card tiles, then whichever dialog is open. Every handled action returns, so one tap produces
	/// one action.
	/// </summary>
	private void _UpdateStateConfirmLoop()
	{
		CommonButton backButton = this.m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if (backButton.isTap || Utility.PushBackButton())
		{
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN;
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
			return;
		}
		CommonButton okButton = this.m_PageObject.transform.FindChild("scroll_panel/ok_btn").GetComponent<CommonButton>();
		if (okButton.isTap)
		{
			okButton.ResetTap();
			// Evolution needs EvolveCardChecker.IsAbleEvolution on the base plus both a material
			// and an element. Otherwise only an error sound plays. If the material is itself
			// evolved, _IsMaterialEvolved opens a yes/no dialog and returns true, so the request
			// waits for the yes button below.
			if (EvolveCardChecker.IsAbleEvolution(this.m_BaseCardData) && !this.m_MaterialCardData.IsEmpty() && !this.m_ElementCardData.IsEmpty())
			{
				if (this._CheckStarPoint(this.m_MaterialCardData) && !this._IsMaterialEvolved())
				{
					SoundCommon.PlaySound("sound_sys_decide", false);
					this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_EVOLUTION);
				}
				return;
			}
			SoundCommon.PlaySound("sound_sys_error", false);
			return;
		}
		else
		{
			// Reset is offered only when a material or element is chosen. It opens a confirm
			// dialog, and the yes button below runs _ExecReset.
			CommonButton resetButton = this.m_PageObject.transform.FindChild("scroll_panel/reset_btn").GetComponent<CommonButton>();
			if (resetButton.isTap)
			{
				resetButton.ResetTap();
				if (this._IsAbleReset())
				{
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_DialogObject = MenuUtility.OpenDialog("common/common_confirm", TextData.GetTextByID(CONFIRM_RESET_TITLE), TextData.GetTextByID(CONFIRM_RESET_TEXT), string.Empty);
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error", false);
				}
				return;
			}
			// Material and element selection open only when EvolveCardChecker reports that the
			// player holds a suitable card for this base. Otherwise an error sound plays.
			CommonButton selectMaterialButton = this.m_PageObject.transform.FindChild("scroll_panel/material_card_table/select_material_btn").GetComponent<CommonButton>();
			if (selectMaterialButton.isTap)
			{
				selectMaterialButton.ResetTap();
				if (EvolveCardChecker.IsHoldMaterialCard(this.m_BaseCardData))
				{
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_IN;
					this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error", false);
				}
				return;
			}
			CommonButton selectElementButton = this.m_PageObject.transform.FindChild("scroll_panel/element_card_table/select_element_btn").GetComponent<CommonButton>();
			if (selectElementButton.isTap)
			{
				selectElementButton.ResetTap();
				if (EvolveCardChecker.IsHoldElementCard(this.m_BaseCardData))
				{
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_IN;
					this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error", false);
				}
				return;
			}
			// A tap on the base tile goes back to base selection. Taps are checked before long
			// presses, so a press counts as a long press only once pressedTime exceeds 1 without a
			// tap being registered.
			CommonButton baseCardButton = this.m_PageObject.transform.FindChild("scroll_panel/base_card_table/card_data").GetComponent<CommonButton>();
			if (baseCardButton.isTap)
			{
				baseCardButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN;
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
				return;
			}
			// A long press opens the detail screen for the stored base, with no buttons, since
			// m_ReturnState is the confirm screen. Empty slots are skipped.
			if (baseCardButton.pressedTime > 1f && !this.m_BaseCardData.IsEmpty())
			{
				SoundCommon.PlaySound("sound_sys_decide", false);
				this.m_DetailCardData = this.m_BaseCardData;
				this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN;
				this.m_ReturnState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
				return;
			}
			CommonButton materialCardButton = this.m_PageObject.transform.FindChild("scroll_panel/material_card_table/card_data").GetComponent<CommonButton>();
			if (materialCardButton.isTap)
			{
				materialCardButton.ResetTap();
				if (EvolveCardChecker.IsHoldMaterialCard(this.m_BaseCardData))
				{
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_IN;
					this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error", false);
				}
				return;
			}
			if (materialCardButton.pressedTime > 1f && !this.m_MaterialCardData.IsEmpty())
			{
				SoundCommon.PlaySound("sound_sys_decide", false);
				this.m_DetailCardData = this.m_MaterialCardData;
				this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN;
				this.m_ReturnState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
				return;
			}
			CommonButton elementCardButton = this.m_PageObject.transform.FindChild("scroll_panel/element_card_table/card_data").GetComponent<CommonButton>();
			if (elementCardButton.isTap)
			{
				elementCardButton.ResetTap();
				if (EvolveCardChecker.IsHoldElementCard(this.m_BaseCardData))
				{
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_IN;
					this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error", false);
				}
				return;
			}
			if (elementCardButton.pressedTime > 1f && !this.m_ElementCardData.IsEmpty())
			{
				SoundCommon.PlaySound("sound_sys_decide", false);
				this.m_DetailCardData = this.m_ElementCardData;
				this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_IN;
				this.m_ReturnState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
				return;
			}
			// The select dialog asks for confirmation when the material is evolved, and yes sends
			// the request. The confirm dialog is for reset, and yes runs _ExecReset, which also
			// closes it. The result dialog is the star shortage notice.
			if (this.m_DialogObject != null)
			{
				if (this.m_DialogObject.name == "common/common_select")
				{
					CommonButton yesButton = this.m_DialogObject.transform.FindChild("yes_btn").GetComponent<CommonButton>();
					if (yesButton.isTap)
					{
						yesButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
						this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_WAIT_EVOLUTION);
						return;
					}
					CommonButton noButton = this.m_DialogObject.transform.FindChild("no_btn").GetComponent<CommonButton>();
					if (noButton.isTap)
					{
						noButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_cancel", false);
						MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
						return;
					}
				}
				if (this.m_DialogObject.name == "common/common_confirm")
				{
					CommonButton yesButton = this.m_DialogObject.transform.FindChild("yes_btn").GetComponent<CommonButton>();
					if (yesButton.isTap)
					{
						yesButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						this._ExecReset();
						return;
					}
					CommonButton noButton = this.m_DialogObject.transform.FindChild("no_btn").GetComponent<CommonButton>();
					if (noButton.isTap)
					{
						noButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_cancel", false);
						MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
						return;
					}
				}
				if (this.m_DialogObject.name == "common/common_result")
				{
					CommonButton dialogOkButton = this.m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
					if (dialogOkButton.isTap)
					{
						dialogOkButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
					}
				}
			}
			return;
		}
	}

	/// <summary>
	/// Plays the out animation and closes any open dialog before _ExitStateConfirmOut deletes the
	/// confirm page.
	/// </summary>
	private void _InitStateConfirmOut()
	{
		base.PlayAnimation("menu_out", 0.01f);
		MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
	}

	private void _ExitStateConfirmOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateConfirmOut()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(this.m_NextState);
		}
	}

	/// <summary>
	/// The button set depends on the caller. From base selection, the third button is deactivated
	/// for element cards and cards with nextCardId 0. From material or element selection, it is
	/// active only when the card is in no deck. From the confirm screen, no buttons are shown.
	/// </summary>
	private void _InitStateDetailIn()
	{
		base.LoadPageObject("common/card_detail");
		base.LoadBgObject("menu_bg");
		switch (this.m_ReturnState)
		{
		case MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN:
			if (this.m_DetailCardData.IsElementCard() || this.m_DetailCardData.databaseCard.nextCardId == 0)
			{
				MenuCardDetail.ShowCardDetail(this.m_DetailCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK_DEACTIVE, null);
			}
			else
			{
				MenuCardDetail.ShowCardDetail(this.m_DetailCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, null);
			}
			break;
		default:
			if (this.m_ReturnState == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_IN)
			{
				if (DataManager.Instance().deckDataManager.IsNotIncludeAllDeck(this.m_DetailCardData))
				{
					MenuCardDetail.ShowCardDetail(this.m_DetailCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, null);
				}
				else
				{
					MenuCardDetail.ShowCardDetail(this.m_DetailCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK_DEACTIVE, null);
				}
			}
			else if (this.m_ReturnState == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_IN)
			{
				if (DataManager.Instance().deckDataManager.IsNotIncludeAllDeck(this.m_DetailCardData))
				{
					MenuCardDetail.ShowCardDetail(this.m_DetailCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, null);
				}
				else
				{
					MenuCardDetail.ShowCardDetail(this.m_DetailCardData, MenuCardDetail.EButtonType.eTYPE_BACK, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK_DEACTIVE, null);
				}
			}
			else if (this.m_ReturnState == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN)
			{
				MenuCardDetail.ShowCardDetail(this.m_DetailCardData, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_NONE, null);
			}
			break;
		}
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(EVOLUTION_DETAIL), this.m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_DETAIL);
		base.PlayAnimation("menu_in", 0.01f);
	}

	private void _ExitStateDetailIn()
	{
	}

	private void _UpdateStateDetailIn()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_LOOP);
		}
	}

	private void _InitStateDetailLoop()
	{
	}

	private void _ExitStateDetailLoop()
	{
	}

	/// <summary>
	/// Back and left both return to m_ReturnState. The right button confirms the selection for the
	/// screen it came from. It acts on that list's current selection, not on m_DetailCardData, and
	/// goes straight to the confirm screen.
	/// </summary>
	private void _UpdateStateDetailLoop()
	{
		CommonButton backButton = this.m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
		if (backButton.isTap || Utility.PushBackButton())
		{
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			this.m_NextState = this.m_ReturnState;
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT);
			return;
		}
		CommonButton leftButton = this.m_PageObject.transform.Find("scroll_panel/left_btn").GetComponent<CommonButton>();
		if (leftButton.isTap)
		{
			leftButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			this.m_NextState = this.m_ReturnState;
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT);
			return;
		}
		CommonButton rightButton = this.m_PageObject.transform.Find("scroll_panel/right_btn").GetComponent<CommonButton>();
		if (rightButton.isTap)
		{
			rightButton.ResetTap();
			if (this.m_ReturnState == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN)
			{
				// Here the base is copied directly. _TapDetailButtonOnBase has already synced and
				// cleared the material and element before opening the detail screen, so the
				// uniqueId check in _InitStateConfirmIn then finds a match.
				if (this.m_CardListBase.selectedCardData.databaseCard.nextCardId > 0)
				{
					SoundCommon.PlaySound("sound_sys_decide", false);
					this.m_BaseCardData = this.m_CardListBase.selectedCardData.CopyCardData();
					this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
					this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT);
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error", false);
					this.m_DialogObject = MenuUtility.OpenDialog("common/common_dialog_left", string.Empty, TextData.GetTextByID(DISABLE_EVOLVE_TEXT), string.Empty);
				}
				return;
			}
			// Material and element cards must be in no deck. The element branch, like the element
			// list, runs the star check against the chosen material.
			if (this.m_ReturnState == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_MATERIAL_IN)
			{
				DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
				if (deckDataManager.IsNotIncludeAllDeck(this.m_CardListMaterial.selectedCardData))
				{
					if (this._CheckStarPoint(this.m_CardListMaterial.selectedCardData))
					{
						SoundCommon.PlaySound("sound_sys_decide", false);
						this.m_MaterialCardData = this.m_CardListMaterial.selectedCardData.CopyCardData();
						this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
						this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT);
					}
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error", false);
				}
				return;
			}
			if (this.m_ReturnState == MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_ELEMENT_IN)
			{
				DeckDataManager deckDataManager = DataManager.Instance().deckDataManager;
				if (deckDataManager.IsNotIncludeAllDeck(this.m_CardListElement.selectedCardData))
				{
					if (this._CheckStarPoint(this.m_MaterialCardData))
					{
						SoundCommon.PlaySound("sound_sys_decide", false);
						this.m_ElementCardData = this.m_CardListElement.selectedCardData.CopyCardData();
						this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_IN;
						this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_DETAIL_OUT);
					}
				}
				else
				{
					SoundCommon.PlaySound("sound_sys_error", false);
				}
				return;
			}
		}
		// Closes whichever dialog is open through its OK button, such as the star shortage or the
		// no-evolve notice opened above.
		if (this.m_DialogObject != null)
		{
			CommonButton dialogOkButton = this.m_DialogObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			if (dialogOkButton.isTap)
			{
				dialogOkButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
			}
		}
	}

	/// <summary>
	/// Plays the out animation and closes any open dialog before _ExitStateDetailOut deletes the
	/// page.
	/// </summary>
	private void _InitStateDetailOut()
	{
		base.PlayAnimation("menu_out", 0.01f);
		MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
	}

	private void _ExitStateDetailOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateDetailOut()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(this.m_NextState);
		}
	}

	/// <summary>
	/// Reached through eSTATE_CONFIRM_OUT after the server accepted the evolution. That OUT's exit
	/// deleted the page object, so the effect runs with no page loaded.
	/// </summary>
	private void _InitStateCardCompositionIn()
	{
		this.m_CompositionEffect = new CardCompositionEffect(this.m_BaseCardData, this.m_MaterialCardData);
	}

	private void _ExitStateCardCompositionIn()
	{
	}

	/// <summary>
	/// Composition IN only creates the effect and moves on in the next frame.
	/// </summary>
	private void _UpdateStateCardCompositionIn()
	{
		this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_LOOP);
	}

	private void _InitStateCardCompositionLoop()
	{
	}

	/// <summary>
	/// Deletes the composition effect on every exit, including a skip to the result detail, and
	/// nulls the field so later checks see it gone.
	/// </summary>
	private void _ExitStateCardCompositionLoop()
	{
		if (this.m_CompositionEffect != null)
		{
			this.m_CompositionEffect.Delete();
			this.m_CompositionEffect = null;
		}
	}

	/// <summary>
	/// While the effect plays, it is updated each frame. The skip button jumps straight to the
	/// result detail and bypasses the result effect. A Fire1 press in the effect's composition-loop
	/// state moves to the result effect, and in any other state it advances the effect. Once the
	/// effect stops, the result effect starts.
	/// </summary>
	private void _UpdateStateCardCompositionLoop()
	{
		if (this.m_CompositionEffect != null)
		{
			if (this.m_CompositionEffect.IsPlaying())
			{
				this.m_CompositionEffect.Update();
				Transform skipTransform = this.m_CompositionEffect.effectObject.transform.FindChild("skip_Button");
				if (skipTransform != null)
				{
					CommonButton skipButton = skipTransform.GetComponent<CommonButton>();
					if (skipButton.isTap)
					{
						skipButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_IN);
						return;
					}
				}
				if (Input.GetButtonDown("Fire1"))
				{
					CardCompositionEffect.EEffectState state = this.m_CompositionEffect.state;
					if (state == CardCompositionEffect.EEffectState.eSTATE_COMPOSITION_LOOP)
					{
						this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_IN);
					}
					else
					{
						this.m_CompositionEffect.GoNextState();
					}
				}
			}
			else
			{
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_IN);
			}
		}
	}

	/// <summary>
	/// Deletes the composition effect, if any, and the page object, then the next update goes
	/// straight to m_NextState with no animation.
	/// </summary>
	private void _InitStateCardCompositionOut()
	{
		if (this.m_CompositionEffect != null)
		{
			this.m_CompositionEffect.Delete();
			this.m_CompositionEffect = null;
		}
		this.DeletePageObject();
	}

	private void _ExitStateCardCompositionOut()
	{
	}

	private void _UpdateStateCardCompositionOut()
	{
		this._ChangeState(this.m_NextState);
	}

	/// <summary>
	/// Builds the result effect for the new card, using the growth percent from _GetGrowExpPercent.
	/// </summary>
	private void _InitStateResultIn()
	{
		this.m_ResultEffect = new EvolutionEffect(this.m_ResultCardData, this._GetGrowExpPercent());
		this.m_ResultEffect.Play(0f);
	}

	private void _ExitStateResultIn()
	{
	}

	private void _UpdateStateResultIn()
	{
		this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_LOOP);
	}

	private void _InitStateResultLoop()
	{
	}

	/// <summary>
	/// Deletes the result effect and the page object, so the result detail loads a fresh
	/// card_detail page.
	/// </summary>
	private void _ExitStateResultLoop()
	{
		if (this.m_ResultEffect != null)
		{
			this.m_ResultEffect.Delete();
			this.m_ResultEffect = null;
		}
		this.DeletePageObject();
	}

	/// <summary>
	/// While the effect plays, a Fire1 press calls Play with 1000f. Once it stops, the skip button
	/// or a Fire1 press in the message state opens the result detail, and a Fire1 press in any
	/// other state asks the effect for its next state.
	/// </summary>
	private void _UpdateStateResultLoop()
	{
		if (this.m_ResultEffect != null)
		{
			this.m_ResultEffect.Update();
			if (!this.m_ResultEffect.IsPlaying())
			{
				Transform skipTransform = this.m_ResultEffect.effectObject.transform.FindChild("e_cat_window_a/skip_Button");
				if (skipTransform != null)
				{
					CommonButton skipButton = skipTransform.GetComponent<CommonButton>();
					if (skipButton.isTap)
					{
						skipButton.ResetTap();
						SoundCommon.PlaySound("sound_sys_decide", false);
						this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_IN);
						return;
					}
				}
				if (Input.GetButtonDown("Fire1"))
				{
					SoundCommon.PlaySound("sound_sys_decide", false);
					EvolutionEffect.EEffectState state = this.m_ResultEffect.state;
					if (state == EvolutionEffect.EEffectState.eSTATE_MESSAGE)
					{
						this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_IN);
					}
					else
					{
						this.m_ResultEffect.GoNextState(EvolutionEffect.EEffectState.eSTATE_NONE);
					}
				}
			}
			else if (Input.GetButtonDown("Fire1"))
			{
				this.m_ResultEffect.Play(1000f);
			}
		}
	}

	/// <summary>
	/// Deletes the result effect, if any, and the page object, then the next update goes straight
	/// to m_NextState with no animation.
	/// </summary>
	private void _InitStateResultOut()
	{
		if (this.m_ResultEffect != null)
		{
			this.m_ResultEffect.Delete();
			this.m_ResultEffect = null;
		}
		this.DeletePageObject();
	}

	private void _ExitStateResultOut()
	{
	}

	private void _UpdateStateResultOut()
	{
		this._ChangeState(this.m_NextState);
	}

	/// <summary>
	/// Shows the evolved card with the evolution-style header button and an OK button, plus the
	/// result title and footer.
	/// </summary>
	private void _InitStateResultDetailIn()
	{
		base.LoadPageObject("common/card_detail");
		base.LoadBgObject("menu_bg");
		MenuCardDetail.ShowCardDetail(this.m_ResultCardData, MenuCardDetail.EButtonType.eTYPE_EVOL, MenuCardDetail.EButtonType.eTYPE_NONE, MenuCardDetail.EButtonType.eTYPE_OK, null);
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(EVOLUTION_RESULT), this.m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_RESULT);
		base.PlayAnimation("menu_in", 0.01f);
	}

	private void _ExitStateResultDetailIn()
	{
	}

	private void _UpdateStateResultDetailIn()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_LOOP);
		}
	}

	/// <summary>
	/// Turns the camera mask fully on again. This pairs with the CameraMaskOff on the 2D layer
	/// issued when the evolution request succeeded.
	/// </summary>
	private void _InitStateResultDetailLoop()
	{
		CameraMask.Instance().CameraMaskAllOn();
	}

	private void _ExitStateResultDetailLoop()
	{
	}

	/// <summary>
	/// Back and left clear the material and element and start a new evolution from base selection.
	/// The right button leaves the page for the deck top screen.
	/// </summary>
	private void _UpdateStateResultDetailLoop()
	{
		CommonButton backButton = this.m_PageObject.transform.Find("back_btn").GetComponent<CommonButton>();
		if (backButton.isTap || Utility.PushBackButton())
		{
			backButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_cancel", false);
			this._ResetMaterialCardData();
			this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN;
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_OUT);
			return;
		}
		CommonButton leftButton = this.m_PageObject.transform.Find("scroll_panel/left_btn").GetComponent<CommonButton>();
		if (leftButton.isTap)
		{
			leftButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			this._ResetMaterialCardData();
			this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN;
			this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_OUT);
			return;
		}
		CommonButton rightButton = this.m_PageObject.transform.Find("scroll_panel/right_btn").GetComponent<CommonButton>();
		if (rightButton.isTap)
		{
			rightButton.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_TOP, 0);
		}
	}

	/// <summary>
	/// Plays the out animation and closes any open dialog before _ExitStateResultDetailOut deletes
	/// the page.
	/// </summary>
	private void _InitStateResultDetailOut()
	{
		base.PlayAnimation("menu_out", 0.01f);
		MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
	}

	private void _ExitStateResultDetailOut()
	{
		this.DeletePageObject();
	}

	private void _UpdateStateResultDetailOut()
	{
		if (!this.m_PageObject.animation.isPlaying)
		{
			this._ChangeState(this.m_NextState);
		}
	}

	/// <summary>
	/// Requests the evolution ratio data. The page stays in this state until the network manager
	/// reports a result for that call type.
	/// </summary>
	private void _InitStateNetworkWaitParam()
	{
		AppNetworkManager.Instance().RequestXmlEvolveCardRatio();
	}

	private void _ExitStateNetworkWaitParam()
	{
	}

	/// <summary>
	/// Reacts only when the finished call is the ratio request. ResetValue runs before the state
	/// change, so the same OK or NG flag is not read again next frame. On success, the state
	/// requested in PlayIn is entered.
	/// </summary>
	private void _UpdateStateNetworkWaitParam()
	{
		if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVOLVE_CARD_RATIO))
		{
			if (AppNetworkManager.Instance().nextSequenceOK)
			{
				AppNetworkManager.Instance().ResetValue();
				this._ChangeState(this.m_NextState);
			}
			else if (AppNetworkManager.Instance().nextSequenceNG)
			{
				AppNetworkManager.Instance().ResetValue();
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_ERROR_PARAM);
			}
		}
	}

	private void _InitStateNetworkErrorParam()
	{
	}

	private void _ExitStateNetworkErrorParam()
	{
	}

	/// <summary>
	/// A failed parameter fetch sends the menu to the deck top screen. The request repeats every
	/// frame while this state lasts.
	/// </summary>
	private void _UpdateStateNetworkErrorParam()
	{
		MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_DECK_TOP, 0);
	}

	/// <summary>
	/// Recomputes the star cost from the current material and sends it with the three chosen cards.
	/// This state is entered from the confirm loop without an OUT, so the confirm page stays loaded
	/// while waiting.
	/// </summary>
	private void _InitStateNetworkWaitEvolution()
	{
		int evolutionCost = this.m_CardListMaterial.CalcEvolutionCost(this.m_MaterialCardData);
		AppNetworkManager.Instance().RequestXmlEvolveCard(this.m_BaseCardData, this.m_MaterialCardData, this.m_ElementCardData, evolutionCost);
	}

	private void _ExitStateNetworkWaitEvolution()
	{
	}

	/// <summary>
	/// On success, the 2D camera layer is masked off, and the confirm page plays out before the
	/// composition effect. On failure, ResetValue clears the flags before the error state runs.
	/// </summary>
	private void _UpdateStateNetworkWaitEvolution()
	{
		if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVOLVE_CARD))
		{
			if (AppNetworkManager.Instance().nextSequenceOK)
			{
				AppNetworkManager.Instance().ResetValue();
				CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);
				this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CARD_COMPOSITION_IN;
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_OUT);
			}
			else if (AppNetworkManager.Instance().nextSequenceNG)
			{
				AppNetworkManager.Instance().ResetValue();
				this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_NETWORK_ERROR_EVOLUTION);
			}
		}
	}

	private void _InitStateNetworkErrorEvolution()
	{
	}

	private void _ExitStateNetworkErrorEvolution()
	{
	}

	/// <summary>
	/// Goes straight back to the confirm loop. The confirm page was never unloaded, so no IN
	/// animation is needed.
	/// </summary>
	private void _UpdateStateNetworkErrorEvolution()
	{
		this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_CONFIRM_LOOP);
	}

	/// <summary>
	/// Fills the alert labels in order from text_alert_0. Blocking alerts come first: the level is
	/// not max; the material is not held, held only in decks, or not chosen; the element is not
	/// held or held only in decks; the cost is over after evolving. The material and element checks
	/// each show only their first matching line. For example, a base below max level whose element
	/// is held only in decks fills slots 0 and 1 and hides slots 2 and 3.
	/// </summary>
	private void _UpdateAlertMessage()
	{
		Transform transform = this.m_PageObject.transform.FindChild("scroll_panel/alert_table/alert_grid");
		int num = 0;
		if (!this.m_BaseCardData.IsLevelMax())
		{
			MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_LEVEL_SHORTAGE), transform.gameObject);
			MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
			num++;
		}
		if (!EvolveCardChecker.IsHoldMaterialCard(this.m_BaseCardData))
		{
			MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_MATERIAL_SHORTAGE), transform.gameObject);
			MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
			num++;
		}
		else if (!EvolveCardChecker.IsHoldMaterialCardNotDeck(this.m_BaseCardData))
		{
			MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_MATERIAL_IN_DECK), transform.gameObject);
			MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
			num++;
		}
		else if (this.m_MaterialCardData != null && this.m_MaterialCardData.IsEmpty())
		{
			MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_NO_BASE), transform.gameObject);
			MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
			num++;
		}
		if (!EvolveCardChecker.IsHoldElementCard(this.m_BaseCardData))
		{
			MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_ELEMENT_SHORTAGE), transform.gameObject);
			MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
			num++;
		}
		else if (!EvolveCardChecker.IsHoldElementCardNotDeck(this.m_BaseCardData))
		{
			MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_ELEMENT_IN_DECK), transform.gameObject);
			MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
			num++;
		}
		if (EvolveCardChecker.IsCostOverAfterEvolve(this.m_BaseCardData))
		{
			MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_COST_OVER), transform.gameObject);
			MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
			num++;
		}
		// Reaching this branch means the material-empty alert did not fire. Notes are added: a
		// rare line if the material or element is rare plus or higher, then the level reset line
		// (130108, the same value as ALERT_LEVEL_RESET) every time, then a cost-up line if the
		// next card's database cost is higher than the base's.
		if (num == 0)
		{
			if (this.m_MaterialCardData.databaseCard.rarity >= CommonDefine.ECardRarity.eRARITY_RARE_PLUS || this.m_ElementCardData.databaseCard.rarity >= CommonDefine.ECardRarity.eRARITY_RARE_PLUS)
			{
				MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_INCLUDED_RARE), transform.gameObject);
				MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
				num++;
			}
			MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(130108), transform.gameObject);
			MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
			num++;
			DatabaseCard databaseCardStatic = CardData.GetDatabaseCardStatic(this.m_BaseCardData.databaseCard.nextCardId);
			if (this.m_BaseCardData.databaseCard.cost < databaseCardStatic.cost)
			{
				MenuUtility.SetText("text_alert_" + num, TextData.GetTextByID(ALERT_COST_UP), transform.gameObject);
				MenuUtility.SetActive("text_alert_" + num, true, transform.gameObject);
				num++;
			}
		}
		// Hides every label the checks above did not use, so lines from an earlier call do not
		// remain visible.
		for (int i = num; i < ALERT_MESSAGE_NUM; i++)
		{
			MenuUtility.SetActive("text_alert_" + i, false, transform.gameObject);
		}
	}

	/// <summary>
	/// Compares the material's evolution cost from the material list with the player's stars. A
	/// cost equal to the stars passes, so a cost of 500 with 500 stars returns true. On failure,
	/// this method plays the error sound and opens the star shortage dialog itself, and callers
	/// only act on the result.
	/// </summary>
	private bool _CheckStarPoint(CardData materialCardData)
	{
		int cost = this.m_CardListMaterial.CalcEvolutionCost(materialCardData);
		if (cost > this.m_PlayerData.star)
		{
			SoundCommon.PlaySound("sound_sys_error", false);
			this.m_DialogObject = MenuUtility.OpenDialog("common/common_result", TextData.GetTextByID(DIALOG_STAR_TITLE), TextData.GetTextByID(DIALOG_STAR_TEXT), string.Empty);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns true when the material's evolutionRank is anything but 1, after opening the yes/no
	/// dialog. The confirm loop then waits for that dialog instead of sending the request.
	/// </summary>
	private bool _IsMaterialEvolved()
	{
		if (this.m_MaterialCardData.databaseCard.evolutionRank != 1)
		{
			SoundCommon.PlaySound("sound_sys_decide", false);
			this.m_DialogObject = MenuUtility.OpenDialog("common/common_select", string.Empty, TextData.GetTextByID(CONFIRM_MESSAGE), string.Empty);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears all selections, including the base, and returns to base selection through the result
	/// detail out animation.
	/// </summary>
	private void _Continue()
	{
		this._Reset();
		this.m_NextState = MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_SELECT_BASE_IN;
		this._ChangeState(MenuPageDeckEvolution.EDeckEvolutionPageState.eSTATE_RESULT_DETAIL_OUT);
	}

	/// <summary>
	/// Empties the base, result, material and element selections.
	/// </summary>
	private void _Reset()
	{
		this.m_BaseCardData = new CardData();
		this.m_ResultCardData = new CardData();
		this._ResetMaterialCardData();
	}

	/// <summary>
	/// Replaces both selections with empty cards and resets the two lists when they exist. The null
	/// checks cover the call from the constructor, which runs before PlayIn creates the lists.
	/// </summary>
	private void _ResetMaterialCardData()
	{
		this.m_MaterialCardData = new CardData();
		this.m_ElementCardData = new CardData();
		if (this.m_CardListMaterial != null)
		{
			this.m_CardListMaterial.Reset();
		}
		if (this.m_CardListElement != null)
		{
			this.m_CardListElement.Reset();
		}
	}

	/// <summary>
	/// Clears the material and element while the confirm page stays open. It recomputes the cost
	/// for the now empty material, redraws the page and the alert lines, then closes the reset
	/// dialog.
	/// </summary>
	private void _ExecReset()
	{
		this._ResetMaterialCardData();
		int evolutionCost = this.m_CardListMaterial.CalcEvolutionCost(this.m_MaterialCardData);
		DeckEvolutionConfirm.UpdateConfirmPage(this.m_PageObject, this.m_BaseCardData, this.m_MaterialCardData, this.m_ElementCardData, evolutionCost);
		this._UpdateAlertMessage();
		MenuUtility.CloseDialog(this.m_DialogObject, string.Empty);
	}

	/// <summary>
	/// Reset is allowed when at least one of material or element is chosen.
	/// </summary>
	private bool _IsAbleReset()
	{
		return !this.m_MaterialCardData.IsEmpty() || !this.m_ElementCardData.IsEmpty();
	}

	/// <summary>
	/// Turns the new card's level and exp into one growth percent for the result effect. Each level
	/// past 1 adds 100 to the exp percent, so level 3 at 40 percent gives (3 - 1) * 100 + 40 = 240.
	/// Level 1 or below uses the exp percent alone.
	/// </summary>
	private int _GetGrowExpPercent()
	{
		int growPercent = 0;
		int firstLevel = 1;
		if (this.m_ResultCardData.level > 1)
		{
			int expPercent = this.m_ResultCardData.GetExpPercent();
			int levelPercent = (this.m_ResultCardData.level - firstLevel) * 100;
			growPercent = expPercent + levelPercent;
		}
		else
		{
			growPercent = this.m_ResultCardData.GetExpPercent();
		}
		return growPercent;
	}

	/// <summary>
	/// Applies a finished evolution to local data. The material and element are removed first. The
	/// base is copied before its own deletion, because its uniqueId is needed below to find its
	/// deck slots. The new card is added with the given ids and levels, then its exp is set and
	/// CalcLevel is run.
	/// </summary>
	public void CreateEvolutionCard(int uniqueID, int cardID, int cardLevel, int exp, int skillLevel, int skillExp)
	{
		this.m_PlayerData.DeleteCard(this.m_MaterialCardData.uniqueId);
		this.m_PlayerData.DeleteCard(this.m_ElementCardData.uniqueId);
		this.m_BaseCardData = this.m_CardListBase.selectedCardData.CopyCardData();
		this.m_PlayerData.DeleteCard(this.m_CardListBase.selectedCardData.uniqueId);
		this.m_PlayerData.AddCard(cardID, uniqueID, cardLevel, skillLevel, skillExp);
		this.m_ResultCardData = this.m_PlayerData.GetCardDataById(uniqueID);
		this.m_ResultCardData.exp = exp;
		this.m_ResultCardData.CalcLevel();
		// Replaces the old base in each of the 5 decks with the new card. Only the first matching
		// slot of the 10 in each deck is replaced, because of the break.
		for (int i = 0; i < 5; i++)
		{
			DeckData deckData = DataManager.Instance().deckDataManager.deckData[i];
			for (int j = 0; j < 10; j++)
			{
				if (deckData.deckCardData[j].uniqueId == this.m_BaseCardData.uniqueId)
				{
					deckData.deckCardData[j] = this.m_ResultCardData;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Plays the out animation on the page object directly, without changing state.
	/// </summary>
	public void CloseEvolutionPage()
	{
		this.m_PageObject.animation.Play("menu_out");
	}
}
