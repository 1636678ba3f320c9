/*
 * Shows the options page, where background music and sound effects are switched on or off, as a
 * three-state machine (IN, LOOP, OUT) stepped by Update and by the PlayIn and PlayOut overrides.
 * PlayIn enters the state given by its integer, which the menu page passes as eSTATE_OPTION_IN. IN
 * loads the page and background, plays the in animation and paints the toggles, then moves to LOOP
 * on the next update. In LOOP the toggles write isBgmOn or isSeOn on the player data and repaint
 * their pair, while back and OK ask MenuManager for the my-page. PlayOut starts the out animation,
 * after which the page object is deleted.
 */
using UnityEngine;

public class MenuPageOption : MenuPageBase
{
	/*========================================================================*/
	public enum EOptionPageState
	{
		eSTATE_NONE			= -1,
		
		eSTATE_OPTION_IN	= 0,
		eSTATE_OPTION_LOOP,
		eSTATE_OPTION_OUT,

		eSTATE_NUM
	};
	
	/*========================================================================*/
	private	const string OPTION_OBJECT_NAME					= "option/option";
	private	const string BG_NAME 							= "menu_bg";
	private	const string IN_ANIM_NAME						= "menu_in";
	private	const string OUT_ANIM_NAME						= "menu_out";
	
	/// <summary>
	/// Text IDs for the title label and the footer, resolved through TextData and
	/// MenuUtility.SetFooterText.
	/// </summary>
	private const int OPTION_TITLE							= 155006;
	
	private const int FOOTER_TEXT_OPTION					= 112032;

	/*========================================================================*/
	private EOptionPageState m_State;
	private	float	m_Time;
	
	/// <summary>
	/// Player data taken from DataManager when the page is constructed; the toggles read and write
	/// its isBgmOn and isSeOn fields.
	/// </summary>
	private PlayerData m_PlayerData;
	
	/*========================================================================*/
	public MenuPageOption()
	{
		m_State = EOptionPageState.eSTATE_NONE;
		m_Time = 0.0f;
		
		m_PlayerData = DataManager.Instance().playerData;
	}
	
	~MenuPageOption()
	{
	}
		
	public override void Update()
	{
		_UpdateState();
	}
	
	/*************************************************************************/
	public override void PlayIn(int pageStateIndex)
	{
		// The int is cast straight to EOptionPageState, so callers must pass one of its values,
		// such as (int)eSTATE_OPTION_IN; passing -1 (NONE) leaves the page idle.
		this._ChangeState((EOptionPageState)pageStateIndex);
	}

	/*************************************************************************/
	public override void PlayOut()
	{
		// Only acts from LOOP; called during IN, during OUT or while idle it does nothing, so the
		// out animation is never restarted.
		switch (m_State)
		{
			case EOptionPageState.eSTATE_OPTION_LOOP:
				this._ChangeState(EOptionPageState.eSTATE_OPTION_OUT);
				break;
		}
	}
	
	/*************************************************************************/
	public override bool IsObjectDestroy()
	{
		// Reports whether the page object is gone; leaving OUT calls DeletePageObject.
		return (m_PageObject == null);
	}
	
	/*************************************************************************/
	public override bool IsPlayIn()
	{
		// True only during IN, which lasts until the first Update after PlayIn, because
		// _UpdateStateOptionIn switches to LOOP unconditionally.
		switch (m_State)
		{
			case EOptionPageState.eSTATE_OPTION_IN:
				return true;
		}
		
		return false;
	}
	
	/*************************************************************************/
	public override bool IsPlayOut()
	{
		// True from PlayOut until the out animation stops; the exit hook that deletes the page
		// object runs while m_State is still OUT.
		switch (m_State)
		{
			case EOptionPageState.eSTATE_OPTION_OUT:
				return true;
		}
		
		return false;
	}
	
	/*************************************************************************/
	private void _ChangeState(EOptionPageState state)
	{
		// Exit hook of the old state, then the switch, then init hook of the new one, the same
		// order as the menu page uses.
		_ExitState();
		
		m_State = state;
		
		_InitState();
	}
	
	/*************************************************************************/
	private void _InitState()
	{
		m_Time = 0.0f;
	
		switch (m_State)
		{
			case EOptionPageState.eSTATE_OPTION_IN:		_InitStateOptionIn();		break;
			case EOptionPageState.eSTATE_OPTION_LOOP:	_InitStateOptionLoop();		break;
			case EOptionPageState.eSTATE_OPTION_OUT:	_InitStateOptionOut();		break;
		}
	}
	
	/*************************************************************************/
	private void _ExitState()
	{
		switch (m_State)
		{
			case EOptionPageState.eSTATE_OPTION_IN:		_ExitStateOptionIn();		break;
			case EOptionPageState.eSTATE_OPTION_LOOP:	_ExitStateOptionLoop();		break;
			case EOptionPageState.eSTATE_OPTION_OUT:	_ExitStateOptionOut();		break;
		}
	}
	
	/*************************************************************************/
	private void _UpdateState()
	{
		switch (m_State)
		{
			case EOptionPageState.eSTATE_OPTION_IN:		_UpdateStateOptionIn();		break;
			case EOptionPageState.eSTATE_OPTION_LOOP:	_UpdateStateOptionLoop();	break;
			case EOptionPageState.eSTATE_OPTION_OUT:	_UpdateStateOptionOut();	break;
		}
		
		m_Time += Time.deltaTime;
	}

	/*************************************************************************/
	private void _InitStateOptionIn()
	{
		// The page object must be loaded first, since the animation, toggle and title calls below
		// all look up children of m_PageObject.
		LoadPageObject(OPTION_OBJECT_NAME);
		
		LoadBgObject(BG_NAME);
		
		m_PageObject.animation.Play(IN_ANIM_NAME);
		
		// Paints both toggle pairs from the player flags so the page opens showing the current
		// settings.
		_SetBgmButton();
		_SetSeButton();
		
		// The title label is looked up under the page object.
		MenuUtility.SetText("title/title_label", TextData.GetTextByID(OPTION_TITLE), m_PageObject);
		MenuUtility.SetFooterText(FOOTER_TEXT_OPTION);
	}
	
	/*************************************************************************/
	private void _ExitStateOptionIn()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateOptionIn()
	{
		this._ChangeState(EOptionPageState.eSTATE_OPTION_LOOP);
	}
	
	/*************************************************************************/
	private void _InitStateOptionLoop()
	{
	}
	
	/*************************************************************************/
	private void _ExitStateOptionLoop()
	{
	}
	
	/*************************************************************************/
	private void _UpdateStateOptionLoop()
	{
		_UpdateButtonState();
	}
	
	/*************************************************************************/
	private void _InitStateOptionOut()
	{
		m_PageObject.animation.Play(OUT_ANIM_NAME);
	}
	
	/*************************************************************************/
	private void _ExitStateOptionOut()
	{
		// Leaving OUT, which here only happens on the switch to NONE, deletes the page object.
		DeletePageObject();
	}
	
	/*************************************************************************/
	private void _UpdateStateOptionOut()
	{
		// Waits for the out animation before returning to NONE.
		if (m_PageObject.animation.isPlaying == false)
		{
			this._ChangeState(EOptionPageState.eSTATE_NONE);
		}
	}
	
	/*************************************************************************/
	private void _UpdateButtonState()
	{
		// Each button is found by child name every frame in LOOP.
		CommonButton backButton = m_PageObject.transform.FindChild("back_btn").GetComponent<CommonButton>();
		if (backButton.isTap == true || Utility.PushBackButton() == true)
		{
			backButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_cancel", false);
		
			// Back (on-screen or device key) and OK both request the my-page; neither calls
			// PlayOut here.
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, (int)MenuPageMypage.EMyPageState.eSTATE_IN);
		}
		
		CommonButton okButton = m_PageObject.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if (okButton.isTap == true)
		{
			okButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_decide", false);
		
			MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_MYPAGE, (int)MenuPageMypage.EMyPageState.eSTATE_IN);
		}
		
		CommonButton bgmOnButton = m_PageObject.transform.FindChild("bgm_on_btn").GetComponent<CommonButton>();
		if (bgmOnButton.isTap == true)
		{
			bgmOnButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_decide", false);
		
			// Tapping the side that is already selected just reapplies the same value and paint.
			m_PlayerData.isBgmOn = true;
			
			this._SetBgmButton();
		}
		
		CommonButton bgmOffButton = m_PageObject.transform.FindChild("bgm_off_btn").GetComponent<CommonButton>();
		if (bgmOffButton.isTap == true)
		{
			bgmOffButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			m_PlayerData.isBgmOn = false;
			
			this._SetBgmButton();
		}
		
		CommonButton seOnButton = m_PageObject.transform.FindChild("se_on_btn").GetComponent<CommonButton>();
		if (seOnButton.isTap == true)
		{
			seOnButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			m_PlayerData.isSeOn = true;
			
			this._SetSeButton();
		}
		
		CommonButton seOffButton = m_PageObject.transform.FindChild("se_off_btn").GetComponent<CommonButton>();
		if (seOffButton.isTap == true)
		{
			seOffButton.ResetTap();
			
			SoundCommon.PlaySound("sound_sys_decide", false);
			
			m_PlayerData.isSeOn = false;
			
			this._SetSeButton();
		}
	}
	
	/*************************************************************************/
	private void _SetBgmButton()
	{
		// Exactly one of the pair is painted blue: with isBgmOn true, bgm_on_btn is blue and
		// bgm_off_btn gray, and the reverse when false. Both buttons stay tappable either way.
		if (m_PlayerData.isBgmOn == true)
		{
			this._ActivateOnButton("bgm_on_btn", true);
			this._ActivateOffButton("bgm_off_btn", false);
		}
		else
		{
			this._ActivateOnButton("bgm_on_btn", false);
			this._ActivateOffButton("bgm_off_btn", true);
		}
	}
	
	/*************************************************************************/
	private void _SetSeButton()
	{
		if (m_PlayerData.isSeOn == true)
		{
			this._ActivateOnButton("se_on_btn", true);
			this._ActivateOffButton("se_off_btn", false);
		}
		else
		{
			this._ActivateOnButton("se_on_btn", false);
			this._ActivateOffButton("se_off_btn", true);
		}
	}
	
	/*************************************************************************/
	private void _ActivateOnButton(string buttonName, bool isActivate = true)
	{
		// Chooses the blue or gray "on" sprite set, with hover and pressed sharing one sprite; the
		// GameObject is then switched off and on, running its disable and enable handling with the
		// new sprite names already set.
		UIImageButton button = m_PageObject.transform.FindChild(buttonName).GetComponent<UIImageButton>();
		
		if (isActivate == true)
		{
			button.normalSprite = "btn_blue_on1";
			button.hoverSprite = "btn_blue_on2";
			button.pressedSprite = "btn_blue_on2";
			
			button.gameObject.SetActive(false);
			button.gameObject.SetActive(true);
		}
		else
		{
			button.normalSprite = "btn_gray_on1";
			button.hoverSprite = "btn_gray_on2";
			button.pressedSprite = "btn_gray_on2";
			
			button.gameObject.SetActive(false);
			button.gameObject.SetActive(true);
		}
	}
	
	/*************************************************************************/
	private void _ActivateOffButton(string buttonName, bool isActivate = true)
	{
		// Same as _ActivateOnButton but with the "off" sprite set.
		UIImageButton button = m_PageObject.transform.FindChild(buttonName).GetComponent<UIImageButton>();
		
		if (isActivate == true)
		{
			button.normalSprite = "btn_blue_off1";
			button.hoverSprite = "btn_blue_off2";
			button.pressedSprite = "btn_blue_off2";
			
			button.gameObject.SetActive(false);
			button.gameObject.SetActive(true);
		}
		else
		{
			button.normalSprite = "btn_gray_off1";
			button.hoverSprite = "btn_gray_off2";
			button.pressedSprite = "btn_gray_off2";
			
			button.gameObject.SetActive(false);
			button.gameObject.SetActive(true);
		}
	}
	
	/*************************************************************************/
	public void GoOptionTop()
	{
		// Called by the menu page when the option page is already current; the body does nothing
		// in any state, so the page stays as it is.
		if (m_State == EOptionPageState.eSTATE_OPTION_LOOP)
		{
		}
	}
}
