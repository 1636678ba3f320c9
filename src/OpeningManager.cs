/*
 * Plays the opening story as a state machine driven from Update. It runs a fade-in, then a page
 * state that shows one of four background pages at a time and types out that page's lines, then a
 * fade-out that starts loading the "createID" scene. Awake loads the opening prefab and the text
 * of every line. Start finds the pages, clears quest and boss data and begins the fade-in. Each
 * state change goes through _ChangeState, which runs the old state's exit step and then the new
 * state's init step; the page state re-enters itself once for each page.
 */
using UnityEngine;


// =================================================
// オープニング管理クラス
// =================================================
public class OpeningManager : MonoBehaviour
{
	// ===========================
	// Private定数
	// ===========================
	private enum EOpeningState
	{
		eSTATE_NONE = -1,
		
		eSTATE_FADE_IN = 0,  // フェードイン
		eSTATE_PAGE,         // ページ捲り
		eSTATE_FADE_OUT,     // フェードアウト
		
		eSTATE_NUM
	}
	
	/// <summary>
	/// PAGE_NUM must match the length of PAGE_SERIF_NUM and the number of pageNN children under
	/// back_image, since all three are indexed with the same page index.
	/// </summary>
	private const int    PAGE_NUM              = 4;
	/// <summary>
	/// Seconds of accumulated frame time that must pass before _UpdateText reveals the next
	/// character.
	/// </summary>
	private const float  SERIF_INTERVAL        = 0.05f;
	private const int    PAGE1_SERIF1_TEXT_ID  = 210001;
	private const string MENU_BGM_NAME         = "sound_bgm_menu";
	
	// ===========================
	// Private変数
	// ===========================
	private EOpeningState  m_State;
	private float          m_Time;
	private GameObject[]   m_Pages;
	private CommonButton   m_NextBtn;
	private CommonButton   m_SkipBtn;
	private UILabel        m_SerifLabel;
	private int            m_PageIndex;
	private int            m_SerifIndex;
	/// <summary>
	/// Holds every line of every page in one flat array, in page order; _GetSerifText maps a page
	/// and a line number to a slot in it.
	/// </summary>
	private string[]       m_Serisf;
	/// <summary>
	/// Number of characters of the current line shown in m_SerifLabel; the line is fully shown once
	/// this reaches the line's length.
	/// </summary>
	private int            m_CurrentTextIndex;
	private float          m_TextInterval;
	/// <summary>
	/// Lines per page. With 2 + 2 + 3 + 3, the flat line array holds 10 lines.
	/// </summary>
	private static readonly int[] PAGE_SERIF_NUM = { 2, 2, 3, 3 };
	
	
	// ===========================
	// MonoBehaviourメソッド
	// ===========================
	void Awake()
	{
		ResidentObject.Create();

		m_State = EOpeningState.eSTATE_NONE;
		m_Time  = 0.0f;

		GameObject normalPanel = GameObject.Find( "normal_panel" );
		GameLoader.Instance().AssetLoadObject( "event/prefab/e_opening", normalPanel.transform );

		m_Pages = new GameObject[PAGE_NUM];
		m_NextBtn = GameObject.Find( "next_btn" ).GetComponent<CommonButton>();
		m_SkipBtn = GameObject.Find( "skip_btn" ).GetComponent<CommonButton>();
		
		m_SerifLabel        = GameObject.Find("text_story").GetComponent<UILabel>();
		m_SerifLabel.text   = string.Empty;

		m_PageIndex         = 0;
		m_SerifIndex        = 0;
		
		int serifNum = 0;
		for( int i = 0; i < PAGE_NUM; ++i )
		{
			serifNum += PAGE_SERIF_NUM[i];
		}
		m_Serisf            = new string[serifNum];
		for( int i = 0; i < serifNum; ++i )
		{
			// Lines are read from consecutive text IDs, so slot i holds ID PAGE1_SERIF1_TEXT_ID +
			// i, and the last of the 10 slots uses PAGE1_SERIF1_TEXT_ID + 9.
			m_Serisf[i]     = TextData.GetTextByID( PAGE1_SERIF1_TEXT_ID + i );
		}
		m_CurrentTextIndex  = 0;
		m_TextInterval      = 0.0f;
	}
	
	void Start()
	{
		GameObject backImage = GameObject.Find( "back_image" );
		for( int i = 0; i < PAGE_NUM; ++i )
		{
			// Children are named with a two-digit number, so index 0 finds "page01" and index 3
			// finds "page04". All pages start hidden, and _InitStatePage shows them one at a time.
			m_Pages[i]             = backImage.transform.Find("page" + (i + 1).ToString("D2")).gameObject;
			m_Pages[i].SetActive( false );
		}

		DataManager.Instance().DestroyQuestData();
		DataManager.Instance().bossDataManager.DestroyBossData();
		
		if( DataManager.Instance().tutorialManager != null )
		{
			// チュートリアル状態をオープニングに変更する
			DataManager.Instance().tutorialManager.state = TutorialManager.ETutorialState.eSTATE_OPENING;
		}

		// BGM読み込み
		SoundBase sound = GameLoader.Instance().AssetLoadObject( "sound/prefab/" + MENU_BGM_NAME ).GetComponent<SoundBase>();
		sound.isSceneChangeDestroy = false;
		
		_ChangeState( EOpeningState.eSTATE_FADE_IN );
	}
	
	void Update()
	{
		_UpdateState();
	}
	
	
	// ===========================
	// privateメソッド
	// ===========================
	private string _GetSerifText( int page, int serif )
	{
		int serifNum = 0;
		for( int i = 0; i < PAGE_NUM; ++i )
		{
			if( page == i )
			{
				serifNum += serif;
				break;
			}
			serifNum += PAGE_SERIF_NUM[i];
		}
		
		return m_Serisf[serifNum];
	}
	
	private void _UpdateText()
	{
		string text = _GetSerifText( m_PageIndex, m_SerifIndex );
		
		// The frame that reaches SERIF_INTERVAL reveals one more character and restarts the timer
		// without adding its own deltaTime. After the last character, the timer stays past the
		// interval and nothing changes until the line moves on.
		if( m_TextInterval >= SERIF_INTERVAL )
		{
			if( m_CurrentTextIndex <= (text.Length - 1) )
			{
				m_CurrentTextIndex++;
				m_TextInterval = 0.0f;
				m_SerifLabel.text = text.Substring( 0, m_CurrentTextIndex );
			}
		}
		else
		{
			m_TextInterval += Time.deltaTime;
		}
	}
	
	// ---------------------------
	// ステート
	// ---------------------------
	private void _ChangeState( EOpeningState state )
	{
		// _ExitState leaves m_State at eSTATE_NONE, and _InitState then dispatches on the newly
		// set state.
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
		case EOpeningState.eSTATE_FADE_IN:  _InitStateFadeIn();  break;
		case EOpeningState.eSTATE_PAGE:     _InitStatePage();     break;
		case EOpeningState.eSTATE_FADE_OUT: _InitStateFadeOut(); break;
		}
	}
	
	// ---------------------------
	private void _ExitState()
	{
		switch( m_State )
		{
		case EOpeningState.eSTATE_FADE_IN:  _ExitStateFadeIn();  break;
		case EOpeningState.eSTATE_PAGE:     _ExitStatePage();     break;
		case EOpeningState.eSTATE_FADE_OUT: _ExitStateFadeOut(); break;
		}
		
		m_State = EOpeningState.eSTATE_NONE;
	}
	
	// ---------------------------
	private void _UpdateState()
	{
		switch( m_State )
		{
		case EOpeningState.eSTATE_FADE_IN:  _UpdateStateFadeIn();  break;
		case EOpeningState.eSTATE_PAGE:     _UpdateStatePage();     break;
		case EOpeningState.eSTATE_FADE_OUT: _UpdateStateFadeOut(); break;
		}
		
		// Added after the state's update, so a state entered during this frame starts with this
		// frame's deltaTime already in m_Time.
		m_Time += Time.deltaTime;
	}
	
	// ---------------------------
	// フェードイン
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
			_ChangeState( EOpeningState.eSTATE_PAGE );
		}
	}
	
	// ---------------------------
	// ページ捲り
	// ---------------------------
	private void _InitStatePage()
	{
		// Runs once per page, because each page change re-enters this state; it restarts the line
		// and character counters and clears the label.
		m_SerifIndex        = 0;
		m_CurrentTextIndex  = 0;
		m_SerifLabel.text   = string.Empty;
		
		m_Pages[m_PageIndex].SetActive( true );
		if( m_PageIndex > 0 )
		{
			// Index [1] on the previous page and [0] on the new page are taken as the outgoing and
			// incoming tweens, so each page needs at least two TweenColorObneren components in
			// that order.
			m_Pages[m_PageIndex-1].GetComponents<TweenColorObneren>()[1].SetTime(0.0f);
			m_Pages[m_PageIndex-1].GetComponents<TweenColorObneren>()[1].Play(true);
			m_Pages[m_PageIndex].GetComponents<TweenColorObneren>()[0].SetTime(0.0f);
			m_Pages[m_PageIndex].GetComponents<TweenColorObneren>()[0].Play(true);
		}
		
		// Index 3 is the last page, so the skip button is hidden from there on.
		if( m_PageIndex >= 3 )
		{
			m_SkipBtn.gameObject.SetActive( false );
		}
	}
	
	// ---------------------------
	private void _ExitStatePage()
	{
		
	}
	
	// ---------------------------
	private void _UpdateStatePage()
	{
		// A tap does one of three things, in this order: finish the current line at once, move to
		// the page's next line, or after the last line move to the next page or to the fade-out.
		if( m_NextBtn.isTap )
		{
        	m_NextBtn.ResetTap();
        	
			SoundCommon.PlaySound( "sound_sys_decide", false );
			
			string text = _GetSerifText( m_PageIndex, m_SerifIndex );
			if( m_CurrentTextIndex < (text.Length - 1) )
			{
				// A value of length - 1 already fails the check above, so the next tap moves on
				// even if _UpdateText has not yet counted up to the full length.
				m_CurrentTextIndex = text.Length - 1;
				m_SerifLabel.text  = text;
			}
			else if( m_SerifIndex < (PAGE_SERIF_NUM[m_PageIndex] - 1) )
			{
				m_SerifIndex++;
				m_CurrentTextIndex = 0;
				m_SerifLabel.text  = string.Empty;
			}
			else
			{
				if( m_PageIndex < PAGE_NUM - 1 )
				{
					m_PageIndex++;
					_ChangeState( EOpeningState.eSTATE_PAGE );
				}
				else
				{
					_ChangeState( EOpeningState.eSTATE_FADE_OUT );
				}
				// Returning here skips the skip-button check and _UpdateText for this frame; the
				// other two branches fall through to both.
				return;
			}
		}
		
		if( m_SkipBtn.isTap )
		{
        	m_SkipBtn.ResetTap();
			
			SoundCommon.PlaySound( "sound_sys_decide", false );
			
			// Starts the current page's outgoing tween. After the jump, _InitStatePage also plays
			// the outgoing tween of the page before the last and the incoming tween of the last
			// page.
			m_Pages[m_PageIndex].GetComponents<TweenColorObneren>()[1].SetTime(0.0f);
			m_Pages[m_PageIndex].GetComponents<TweenColorObneren>()[1].Play(true);
			// Jumps straight to the last page, whose lines are then read one by one as usual.
			m_PageIndex = PAGE_NUM - 1;
			_ChangeState( EOpeningState.eSTATE_PAGE );
			return;
		}
		
		_UpdateText();
	}
	
	// ---------------------------
	// フェードアウト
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
			GameLoader.LoadAsync("createID");

			// 次のシーンに遷移したら、desctroyするようにする
			_ExitState();
		}
	}
}
