/*
 * Runs the tutorial step where the player picks one of three partner cards, as a state machine
 * updated every frame. After a fade-in, the selection panel "s19" slides in showing each partner's
 * name and description. Tapping a card stores its index and moves, through the panel's
 * out-animation, to the confirmation panel "s20", which shows that card's large image and name. OK
 * either builds the default deck at once, when the player already owns one of the three cards, or
 * first asks the server to add the chosen card and waits for the reply. Back returns to the
 * selection panel, and the final fade-out loads the invite or menu scene.
 */
using UnityEngine;


// =================================================
// 相棒獲得管理クラス
// =================================================
public class PartnerManager : MonoBehaviour
{
	// ===========================
	// Private定数
	// ===========================
	private enum EPartnerState
	{
		eSTATE_NONE = -1,
		
		eSTATE_FADE_IN_WAIT = 0,         // 0  .フェードイン待機
		eSTATE_PARTNER_SELECT_IN,        // 1. 相棒選択フレームイン
		eSTATE_PARTNER_SELECT,           // 2. 相棒選択フレーム
		eSTATE_PARTNER_SELECT_OUT,       // 3. 相棒選択フレームアウト
		eSTATE_PARTNER_CONFIRM_IN,       // 4. 相棒確認フレームイン
		eSTATE_PARTNER_CONFIRM,          // 5. 相棒確認フレーム
		eSTATE_PARTNER_CONFIRM_OUT,      // 6. 相棒確認フレームアウト
		eSTATE_NETWORK_WAIT,             // 7. ネットワーク待機
		eSTATE_NETWORK_ERROR,            // 8. ネットワークエラー
		eSTATE_FADE_OUT_WAIT,            // 9. フェードアウト待機
		
		eSTATE_NUM                       // 10. 総数取得用
	}
	
	/// <summary>
	/// Clip names played on both panels to slide them in and out; each in or out state waits until
	/// the panel's animation stops playing before moving on.
	/// </summary>
	private const string MENU_ANIM_IN  = "menu_in";
	private const string MENU_ANIM_OUT = "menu_out";
	
	// ===========================
	// Private変数
	// ===========================
	private EPartnerState  m_State;
	private float          m_Time;
	/// <summary>
	/// Index of the chosen partner into the three arrays below, or -1 until a card is tapped. The
	/// confirm-in and network-wait states index those arrays with it, so they are reached only
	/// after a selection.
	/// </summary>
	private int            m_PartnerIndex;
	
	private GameObject          m_PartnerSelectTop;
	private GameObject          m_PartnerConfirmTop;
	
	/// <summary>
	/// Parallel arrays: entry i of each belongs to the partner shown under child "char" + (i + 1),
	/// so all three must keep the same length and order.
	/// </summary>
	private static readonly int[] PARTNER_CARD_ID     = { 100101, 100201, 100301 };
	private static readonly int[] PARTNER_NAME_TEXT_ID = { 211201, 211202, 211203 };
	private static readonly int[] PARTNER_INFO_TEXT_ID = { 211204, 211205, 211206 };
	
	
	// ===========================
	// MonoBehaviourメソッド
	// ===========================
	void Awake()
	{
		ResidentObject.Create();
		
		m_State = EPartnerState.eSTATE_NONE;
		m_Time  = 0.0f;

		m_PartnerIndex = -1;

		GameObject normalPanel = GameObject.Find( "Camera2D/Anchor/normal_panel" );
		GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/menu/menu_bg", normalPanel.transform );
		GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/tutorial/tutorial_headerfooter", normalPanel.transform );
		GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/tutorial/tutorial_s19_s20", normalPanel.transform );

		// Both panels are looked up by name after their prefab is loaded, and stay hidden until
		// their in-states activate them.
		m_PartnerSelectTop = GameObject.Find( "s19" );
		m_PartnerConfirmTop = GameObject.Find( "s20" );
		
		m_PartnerSelectTop.SetActive( false );
		m_PartnerConfirmTop.SetActive( false );
	}
	
	void Start()
	{
		PlayerData playerData = DataManager.Instance().playerData;
		// Replaces the player's first six active and four passive card slots with new CardData
		// objects before a partner is chosen.
		for( int i = 0; i < 6; ++i )
		{
			playerData.cardDataActive[i] = new CardData();
		}
		for( int i = 0; i < 4; ++i )
		{
			playerData.cardDataPassive[i] = new CardData();
		}

		if( DataManager.Instance().tutorialManager != null )
		{
			// チュートリアル状態を相棒獲得に変更する
			DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_PARTNER;
		}

		_ChangeState( EPartnerState.eSTATE_FADE_IN_WAIT );
	}
	
	void Update()
	{
		_UpdateState();
	}
	
	
	// ===========================
	// privateメソッド
	// ===========================
	
	// ---------------------------
	// ステート
	// ---------------------------
	private void _ChangeState( EPartnerState state )
	{
		// The old state's exit step runs first and leaves m_State at eSTATE_NONE; the new state's
		// init step then dispatches on the newly set state.
		_ExitState();
		m_State = state;
		_InitState();
	}
	
	// ---------------------------
	private void _InitState()
	{
		m_Time = 0.0f;
		
		switch( m_State )
		{
		case EPartnerState.eSTATE_FADE_IN_WAIT:                   _InitStateFadeIn();               break;
		case EPartnerState.eSTATE_PARTNER_SELECT_IN:              _InitStatePartnerSelectIn();         break;
		case EPartnerState.eSTATE_PARTNER_SELECT:                 _InitStatePartnerSelect();           break;
		case EPartnerState.eSTATE_PARTNER_SELECT_OUT:             _InitStatePartnerSelectOut();        break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM_IN:             _InitStatePartnerConfirmIn();        break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM:                _InitStatePartnerConfirm();          break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM_OUT:            _InitStatePartnerConfirmOut();       break;
		case EPartnerState.eSTATE_NETWORK_WAIT:                   _InitStateNetworkWait();          break;
		case EPartnerState.eSTATE_NETWORK_ERROR:                  _InitStateNetworkError();         break;
		case EPartnerState.eSTATE_FADE_OUT_WAIT:                  _InitStateFadeOut();              break;
		}
	}
	
	// ---------------------------
	private void _ExitState()
	{
		switch( m_State )
		{
		case EPartnerState.eSTATE_FADE_IN_WAIT:                   _ExitStateFadeOut();              break;
		case EPartnerState.eSTATE_PARTNER_SELECT_IN:              _ExitStatePartnerSelectIn();         break;
		case EPartnerState.eSTATE_PARTNER_SELECT:                 _ExitStatePartnerSelect();           break;
		case EPartnerState.eSTATE_PARTNER_SELECT_OUT:             _ExitStatePartnerSelectOut();        break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM_IN:             _ExitStatePartnerConfirmIn();        break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM:                _ExitStatePartnerConfirm();          break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM_OUT:            _ExitStatePartnerConfirmOut();       break;
		case EPartnerState.eSTATE_NETWORK_WAIT:                   _ExitStateNetworkWait();          break;
		case EPartnerState.eSTATE_NETWORK_ERROR:                  _ExitStateNetworkError();         break;
		case EPartnerState.eSTATE_FADE_OUT_WAIT:                  _ExitStateFadeOut();              break;
		}
		
		m_State = EPartnerState.eSTATE_NONE;
	}
	
	// ---------------------------
	private void _UpdateState()
	{
		switch( m_State )
		{
		case EPartnerState.eSTATE_FADE_IN_WAIT:                   _UpdateStateFadeIn();             break;
		case EPartnerState.eSTATE_PARTNER_SELECT_IN:              _UpdateStatePartnerSelectIn();       break;
		case EPartnerState.eSTATE_PARTNER_SELECT:                 _UpdateStatePartnerSelect();         break;
		case EPartnerState.eSTATE_PARTNER_SELECT_OUT:             _UpdateStatePartnerSelectOut();      break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM_IN:             _UpdateStatePartnerConfirmIn();      break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM:                _UpdateStatePartnerConfirm();        break;
		case EPartnerState.eSTATE_PARTNER_CONFIRM_OUT:            _UpdateStatePartnerConfirmOut();     break;
		case EPartnerState.eSTATE_NETWORK_WAIT:                   _UpdateStateNetworkWait();        break;
		case EPartnerState.eSTATE_NETWORK_ERROR:                  _UpdateStateNetworkError();       break;
		case EPartnerState.eSTATE_FADE_OUT_WAIT:                  _UpdateStateFadeOut();            break;
		}
		
		m_Time += Time.deltaTime;
	}
	
	// ---------------------------
	// フェードイン待機
	// ---------------------------
	private void _InitStateFadeIn()
	{
		Fade.FadeIn( 0.5f );
	}
	
	// ---------------------------
	private void _ExitStateFadeIn()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStateFadeIn()
	{
		if( Fade.IsFadeInFinish() )
		{
			// 画面遷移開始
			_ChangeState( EPartnerState.eSTATE_PARTNER_SELECT_IN );
		}
	}
	
	// ---------------------------
	// 相棒選択フレームイン
	// ---------------------------
	private void _InitStatePartnerSelectIn()
	{
		m_PartnerSelectTop.SetActive( true );
		
		// Fills the name and description labels of "char1" to "char3" from the text table each
		// time the panel slides in, including after a return from the confirmation panel.
		for( int i = 0; i < PARTNER_CARD_ID.Length; ++i )
		{
			Transform charTrans  = m_PartnerSelectTop.transform.Find( "char" + (i + 1).ToString() );
			
			UILabel nameLabel    = charTrans.Find( "name_text" ).GetComponent<UILabel>();
			nameLabel.text       = TextData.GetTextByID( PARTNER_NAME_TEXT_ID[i] );
			
			UILabel infoLabel    = charTrans.Find( "table_text" ).GetComponent<UILabel>();
			infoLabel.text       = TextData.GetTextByID( PARTNER_INFO_TEXT_ID[i] );
		}
		
		m_PartnerSelectTop.animation.Play( MENU_ANIM_IN );
	}
	
	// ---------------------------
	private void _ExitStatePartnerSelectIn()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStatePartnerSelectIn()
	{
		if( !m_PartnerSelectTop.animation.isPlaying )
		{
			_ChangeState( EPartnerState.eSTATE_PARTNER_SELECT );
		}
	}
	
	// ---------------------------
	// 相棒選択フレーム
	// ---------------------------
	private void _InitStatePartnerSelect()
	{
		// Clears any tap already recorded on the cards, so a tap made during the slide-in or
		// before it does not choose a partner as soon as selection starts.
		for( int i = 0; i < PARTNER_CARD_ID.Length; ++i )
		{
			Transform charTrans    = m_PartnerSelectTop.transform.Find( "char" + (i + 1).ToString() );
			CommonButton cardBtn   = charTrans.Find( "card_leader" ).GetComponent<CommonButton>();
			cardBtn.ResetTap();
		}
	}
	
	// ---------------------------
	private void _ExitStatePartnerSelect()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStatePartnerSelect()
	{
		// The card buttons are looked up by path every frame. The loop does not stop at a tap, so
		// if several cards report a tap in the same frame, the last one sets m_PartnerIndex.
		for( int i = 0; i < PARTNER_CARD_ID.Length; ++i )
		{
			Transform charTrans    = m_PartnerSelectTop.transform.Find( "char" + (i + 1).ToString() );
			CommonButton cardBtn   = charTrans.Find( "card_leader" ).GetComponent<CommonButton>();
			
			if( cardBtn.isTap )
			{
				SoundCommon.PlaySound( "sound_sys_decide", false );
				cardBtn.ResetTap();
				m_PartnerIndex = i;
				_ChangeState( EPartnerState.eSTATE_PARTNER_SELECT_OUT );
			}
		}
	}
	
	// ---------------------------
	// 相棒選択フレームアウト
	// ---------------------------
	private void _InitStatePartnerSelectOut()
	{
		m_PartnerSelectTop.animation.Play( MENU_ANIM_OUT );
	}
	
	// ---------------------------
	private void _ExitStatePartnerSelectOut()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStatePartnerSelectOut()
	{
		if( !m_PartnerSelectTop.animation.isPlaying )
		{
			_ChangeState( EPartnerState.eSTATE_PARTNER_CONFIRM_IN );
		}
	}
	
	// ---------------------------
	// 相棒確認フレームイン
	// ---------------------------
	private void _InitStatePartnerConfirmIn()
	{
		m_PartnerConfirmTop.SetActive( true );
		m_PartnerConfirmTop.animation.Play( MENU_ANIM_IN );
		
		GameObject card = m_PartnerConfirmTop.transform.Find( "char1/card_leader" ).gameObject;
		DatabaseCard[] databaseCards = DataManager.Instance().playerData.databaseCardAll;
		
		DatabaseCard chooseCard = null;
		// Searches the player's card database for the first entry whose cardId matches the chosen
		// partner's card ID; that entry supplies the large image and the name shown on the
		// confirmation panel.
		for( int i = 0; i < databaseCards.Length; ++i )
		{
			if( PARTNER_CARD_ID[m_PartnerIndex] == databaseCards[i].cardId )
			{
				chooseCard = databaseCards[i];
				break;
			}
		}
		
		CardData.SetLargeCardImageStatic( card, chooseCard );
		UILabel cardNameText  = m_PartnerConfirmTop.transform.Find( "char1/top_text" ).GetComponent<UILabel>();
		cardNameText.text     = chooseCard.cardName;
	}
	
	// ---------------------------
	private void _ExitStatePartnerConfirmIn()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStatePartnerConfirmIn()
	{
		if( !m_PartnerConfirmTop.animation.isPlaying )
		{
			_ChangeState( EPartnerState.eSTATE_PARTNER_CONFIRM );
		}
	}
	
	// ---------------------------
	// 相棒確認フレーム
	// ---------------------------
	private void _InitStatePartnerConfirm()
	{
		
	}
	
	// ---------------------------
	private void _ExitStatePartnerConfirm()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStatePartnerConfirm()
	{
		// OK is checked before back and each branch returns, so at most one of the two acts per
		// frame.
		CommonButton okBtn   = m_PartnerConfirmTop.transform.Find( "char1/ok_btn" ).GetComponent<CommonButton>();
		if( okBtn.isTap )
		{
			okBtn.ResetTap();
			SoundCommon.PlaySound( "sound_sys_decide", false );
			
			// If the player already owns any of the three partner cards, no server request is made
			// and the default deck is built at once. Otherwise the chosen card is first added
			// through the network-wait state, which builds the same default deck on success.
			if( _IsExistMainThreeCards() )
			{
				DataManager.Instance().deckDataManager.CreateDefaultDeckData( true );
				_ChangeState( EPartnerState.eSTATE_FADE_OUT_WAIT );
			}
			else
			{
				_ChangeState( EPartnerState.eSTATE_NETWORK_WAIT );
			}
			return;
		}
		
		CommonButton backBtn = m_PartnerConfirmTop.transform.Find( "char1/back_btn" ).GetComponent<CommonButton>();
		// The back action also fires on Utility.PushBackButton, and backBtn's tap is reset in
		// either case.
		if( backBtn.isTap || Utility.PushBackButton() )
		{
			backBtn.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );
			
			_ChangeState( EPartnerState.eSTATE_PARTNER_CONFIRM_OUT );
			return;
		}
	}
	
	// ---------------------------
	// 相棒確認フレームアウト
	// ---------------------------
	private void _InitStatePartnerConfirmOut()
	{
		m_PartnerConfirmTop.animation.Play( MENU_ANIM_OUT );
	}
	
	// ---------------------------
	private void _ExitStatePartnerConfirmOut()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStatePartnerConfirmOut()
	{
		if( !m_PartnerConfirmTop.animation.isPlaying )
		{
			// Goes back through the selection panel's in-state, which reactivates the panel,
			// refills its labels and replays its in-animation.
			_ChangeState( EPartnerState.eSTATE_PARTNER_SELECT_IN );
		}
	}
	
	// ---------------------------
	// ネットワーク待機
	// ---------------------------
	private void _InitStateNetworkWait()
	{
		// Sends the add-card request for the chosen partner with a count of 1, once, on entering
		// this state; _UpdateStateNetworkWait then polls for the result.
		AppNetworkManager.Instance().RequestXmlAddCard( PARTNER_CARD_ID[m_PartnerIndex], 1 );
	}

	// ---------------------------
	private void _ExitStateNetworkWait()
	{
	}

	// ---------------------------
	private void _UpdateStateNetworkWait()
	{
		// Polls the network manager's OK and NG flags each frame and calls ResetValue before
		// either transition. On OK, the default deck is built as in the owned-card path of
		// _UpdateStatePartnerConfirm.
		if( AppNetworkManager.Instance().nextSequenceOK )
		{
			AppNetworkManager.Instance().ResetValue();
			DataManager.Instance().deckDataManager.CreateDefaultDeckData( true );
			_ChangeState( EPartnerState.eSTATE_FADE_OUT_WAIT );
		}
		else if( AppNetworkManager.Instance().nextSequenceNG )
		{
			AppNetworkManager.Instance().ResetValue();
			_ChangeState( EPartnerState.eSTATE_NETWORK_ERROR );
		}
	}

	// ---------------------------
	// ネットワークエラー
	// ---------------------------
	private void _InitStateNetworkError()
	{
		
	}
	
	// ---------------------------
	private void _ExitStateNetworkError()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStateNetworkError()
	{
		// Goes directly to the confirmation state rather than its in-state, one frame after the
		// error. The panel stays as shown without replaying its animation, and tapping OK again
		// sends a new request.
		_ChangeState( EPartnerState.eSTATE_PARTNER_CONFIRM );
	}
	
	// ---------------------------
	// フェードアウト待機
	// ---------------------------
	private void _InitStateFadeOut()
	{
		Fade.FadeOut( 0.5f );
	}
	
	// ---------------------------
	private void _ExitStateFadeOut()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStateFadeOut()
	{
		// Once the fade-out completes, the scene load is requested and _ExitState leaves the state
		// at eSTATE_NONE. Since _UpdateState then dispatches nothing, the load is requested only
		// once.
		if( Fade.IsFadeOutFinish() )
		{
			// 画面遷移開始
			if( DataManager.Instance().playerData.isInviteOpen )
			{
				// The invite scene is loaded when the player's isInviteOpen flag is set; otherwise
				// the menu scene is loaded.
				GameLoader.LoadAsync( "invite" );
			}
			else
			{
				GameLoader.LoadAsync( "menu" );				
			}

			// 次のシーンに遷移したら、desctroyするようにする
			_ExitState();
		}
	}

	// ---------------------------
	private bool _IsExistMainThreeCards()
	{
		// Returns true as soon as any one of the three partner card IDs is found in the player's
		// data, and false only when none is. This decides whether the server request is skipped.
		bool ret = false;
		
		for( int i = 0; i < PARTNER_CARD_ID.Length; ++i )
		{
			if( DataManager.Instance().playerData.IsCardIDExist( PARTNER_CARD_ID[i] ) )
			{
				ret = true;
				break;
			}
		}
		
		return ret;
	}
}
