/*
 * Shows the service terms screen and sends the player on according to their choice, using a
 * three-state machine driven by Unity's Start and Update. Awake loads the terms prefab and caches
 * the scroll panel, the label's box collider and their starting values. The fade-in state sets the
 * terms text. The select state polls the agree and disagree buttons every frame and moves the
 * label's collider to follow the scroll. The fade-out state loads the next scene once the fade has
 * finished, and the only value it carries from select is m_IsAgree.
 */
using UnityEngine;

public class ServiceTermsManager : MonoBehaviour {
	private enum EServiceState{
		eSTATE_NONE	= -1,
		
		eSTATE_FADE_IN	= 0,
		eSTATE_SELECT,
		eSTATE_FADE_OUT,
		
		eSTATE_NUM
	}
	/// <summary>
	/// The TextData ID of the terms text, which is placed in the scroll label.
	/// </summary>
	private const int SERVICE_TEXT_ID = 32115811;

	private EServiceState			m_State;
	private float					m_Time;
	private bool					m_IsAgree;
	private BoxCollider				m_ScrollCollider;
	/// <summary>
	/// The collider center's y value at Awake, used as the baseline for the scroll adjustment.
	/// </summary>
	private float					m_ScrollColliderInitY;
	private Transform				m_ScrollPanel;
	private float					m_ScrollInitY;
	/// <summary>
	/// The label's y scale at Awake, used to convert panel offsets into the label's local units.
	/// </summary>
	private float					m_FontSize;

	//===========================================================================
	public ServiceTermsManager(){
	}

	//===========================================================================
	private void Awake(){
		ResidentObject.Create();

		m_State				= EServiceState.eSTATE_NONE;
		m_Time				= 0.0f;
		m_IsAgree			= false;

		//prefab取得もしくは生成（子要素を持つprefab）
		GameObject pt_Parent = GameObject.Find("normal_panel");
		// The lookups below find objects by name, so this prefab must be instantiated first, and
		// they expect it to supply scroll_panel/title_label with a BoxCollider.
		GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/tutorial/tutorial_service_terms", pt_Parent.transform );

		m_ScrollCollider		= GameObject.Find( "scroll_panel/title_label" ).GetComponent<BoxCollider>();
		m_ScrollColliderInitY	= m_ScrollCollider.center.y;
		m_ScrollPanel			= GameObject.Find( "scroll_panel" ).transform;
		m_ScrollInitY			= m_ScrollPanel.localPosition.y;
		m_FontSize				= GameObject.Find( "scroll_panel/title_label" ).transform.localScale.y;
	}
	
	//===========================================================================
	private void Start(){
		_ChangeState( EServiceState.eSTATE_FADE_IN );
	}

	//===========================================================================
	private void Update(){
		_UpdateState();
	}

	//===========================================================================
	private void _ChangeState( EServiceState state ){
		_ExitState();
		m_State	= state;
		_InitState();
	}

	//===========================================================================
	private void _InitState(){
		m_Time	= 0.0f;
		
		switch( m_State ){
			case EServiceState.eSTATE_FADE_IN:		_InitStateFadeIn();			break;
			case EServiceState.eSTATE_SELECT:		_InitStateSelect();			break;
			case EServiceState.eSTATE_FADE_OUT:		_InitStateFadeOut();		break;
		}
	}

	//===========================================================================
	private void _ExitState(){
		switch( m_State ){
			case EServiceState.eSTATE_FADE_IN:		_ExitStateFadeIn();			break;
			case EServiceState.eSTATE_SELECT:		_ExitStateSelect();			break;
			case EServiceState.eSTATE_FADE_OUT:		_ExitStateFadeOut();		break;
		}

		// After this NONE value, nothing is dispatched until the next _ChangeState, and
		// _UpdateStateFadeOut depends on that to stop once the fade-out is done.
		m_State	= EServiceState.eSTATE_NONE;
	}

	//===========================================================================
	private void _UpdateState(){
		switch( m_State ){
			case EServiceState.eSTATE_FADE_IN:		_UpdateStateFadeIn();		break;
			case EServiceState.eSTATE_SELECT:		_UpdateStateSelect();		break;
			case EServiceState.eSTATE_FADE_OUT:		_UpdateStateFadeOut();		break;
		}

		m_Time += Time.deltaTime;
	}

	//==========================================================================
	// EServiceState::eSTATE_FADE_IN
	//==========================================================================
	private void _InitStateFadeIn(){
		// This starts a 0.5 s fade, and the text is set in the same frame so it is already in
		// place during the fade.
		Fade.FadeIn( 0.5f );

		//textの設定
		UILabel title_lb = GameObject.Find( "scroll_panel/title_label" ).GetComponent<UILabel>();

		title_lb.text = TextData.GetTextByID( SERVICE_TEXT_ID );
	}

	//==========================================================================
	private void _ExitStateFadeIn(){
	}
	
	//==========================================================================
	private void _UpdateStateFadeIn(){
		if( Fade.IsFadeInFinish() ){
			_ChangeState( EServiceState.eSTATE_SELECT );
		}
	}
	
	//==========================================================================
	// EServiceState::eSTATE_SELECT
	//==========================================================================
	private void _InitStateSelect(){
	}
	
	//==========================================================================
	private void _ExitStateSelect(){
	}
	
	//==========================================================================
	private void _UpdateStateSelect(){
		//同意ボタンが押されたら
		CommonButton agree = GameObject.Find( "agree_btn" ).GetComponent<CommonButton>();

		// Agree is checked first, so if both buttons report a tap in the same frame, agree wins
		// and the disagree tap is left set.
		if( agree.isTap ){
			agree.ResetTap();
			
			//決定音
			SoundCommon.PlaySound( "sound_sys_decide", false );
			
			m_IsAgree	= true;

			_ChangeState( EServiceState.eSTATE_FADE_OUT );
			// The return skips the collider update below, because the state has already moved to
			// fade-out.
			return;
		}else{
			//同意しないボタンが押されたら
			CommonButton disagree = GameObject.Find( "disagree_btn" ).GetComponent<CommonButton>();

			if( disagree.isTap ){
				disagree.ResetTap();

				//決定音
				SoundCommon.PlaySound( "sound_sys_cancel", false );
				
				m_IsAgree	= false;

				_ChangeState( EServiceState.eSTATE_FADE_OUT );
				return;
			}
		}

		//当たり判定サイズ
		float delta = m_ScrollPanel.localPosition.y - m_ScrollInitY;
		Vector3 center = m_ScrollCollider.center;

		// Example: if the panel has scrolled 120 units above its start and the label's y scale is
		// 24, center.y becomes the starting value minus 5. This shifts the box against the scroll,
		// measured in the label's own units.
		center.y = m_ScrollColliderInitY - delta / m_FontSize;

		m_ScrollCollider.center = center;

	}
	
	//==========================================================================
	private void _InitStateFadeOut(){
		// m_IsAgree is settled before this fade starts, and the buttons are no longer polled.
		Fade.FadeOut( 0.5f );
	}
	
	//==========================================================================
	private void _ExitStateFadeOut(){
		// This is reached through the direct _ExitState call in _UpdateStateFadeOut after the
		// fade-out finishes. Agree loads the quest scene through DataManager, and disagree loads
		// the title scene asynchronously.
		if( m_IsAgree ){
			//同意されたら質問フェーズに
			DataManager.Instance().questManager.LoadQuestScene();
		}else{
			GameLoader.LoadAsync( "title" );
		}
	}
	
	//==========================================================================
	private void _UpdateStateFadeOut(){
		if( Fade.IsFadeOutFinish() ){
			// _ExitState is called here instead of _ChangeState, so the scene load fires once and
			// the state stays NONE, which means this update does not run again.
			_ExitState();
		}
	}
}
