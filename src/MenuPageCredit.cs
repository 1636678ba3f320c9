/*
 * Drives the credits page through a small state machine: Update calls the handler for the current
 * state, and _ChangeState runs the old state's exit step before the new state's init step.
 * Entering the in state builds the credit rows and dims the background, and the next Update moves
 * to the loop state. The loop state polls the back button and keeps the grid collider matched to
 * the scroll offset. PlayOut plays the out animation, and when it stops the page object is deleted
 * and the background restored.
 */
using UnityEngine;


public class MenuPageCredit : MenuPageBase 
{

	public enum ECreditPageState
	{
		eSTATE_NONE = -1,
		eSTATE_CREDIT_IN = 0,
		eSTATE_CREDIT_LOOP,
		eSTATE_CREDIT_OUT,

		eSTATE_NUM
	};
	

	private const string CREDIT_OBJECT_NAME = "credit/credit";
	private const string BG_NAME = "menu_bg";

	private const string IN_ANIM_NAME = "menu_in";
	private const string OUT_ANIM_NAME = "menu_out";

	private const int CREDIT_TITLE = 112033;		// タイトル
	private const int FOOTER_TEXT_CREDIT = 112031;	// フッター

	private ECreditPageState 				m_State;
	private float							m_Time;

	private DatabaseCredit[] m_DatabaseCredit;

	private Transform m_PanelTrans;
	private Transform m_GridTrans;
	private BoxCollider m_Collider;
	/// <summary>
	/// Both are captured once in _MakeCreditList, then used by the loop state and GoCreditTop.
	/// </summary>
	private Vector3 m_BasicPosition;
	private Vector4 m_BasicClipRange;

	//--------------------------------
	// コンストラクタ/デストラクタ
	//--------------------------------
	public MenuPageCredit()
	{
		m_State = ECreditPageState.eSTATE_NONE;
		m_Time = 0f;

	}

	~MenuPageCredit()
	{
	}




#region Base実装
	/*
	============================================================================
		初期化/破棄系
	============================================================================
	*/
	public	override	void	Update()
	{
		_UpdateState();
	}
		
	/// <summary>
	/// The index is cast straight to the enum, so 0 starts the in state.
	/// </summary>
	public	override	void	PlayIn( int pageStateIndex )
	{
		_ChangeState( (ECreditPageState)pageStateIndex );
	}
	public	override	void	PlayOut()
	{
		// Only the loop state reacts, so a call during in or out, or after finishing, does
		// nothing.
		switch( m_State )
		{
		case ECreditPageState.eSTATE_CREDIT_LOOP:
			_ChangeState( ECreditPageState.eSTATE_CREDIT_OUT );
			break;

		}
	}

	public	override	bool	IsObjectDestroy()
	{
		if( m_PageObject == null )
		{
			return true;
		}
		return false;
	}

	public	override	bool	IsPlayIn()
	{
		if( m_State == ECreditPageState.eSTATE_CREDIT_IN )
		{
			return true;
		}
		return false;
	}

	
	public	override	bool	IsPlayOut()
	{
		if( m_State == ECreditPageState.eSTATE_CREDIT_OUT )
		{
			return true;
		}

		return false;
	}
#endregion


	private	void	_ChangeState( ECreditPageState state )
	{
		// Exit must run while m_State still holds the old state, so that the matching exit handler
		// is chosen.
		_ExitState();

		m_State = state;

		_InitState();
	}

	private	void	_InitState()
	{
		m_Time = 0f;
		
		switch( m_State )
		{
		case ECreditPageState.eSTATE_CREDIT_IN:		_InitStateCreditIn();				break;
		case ECreditPageState.eSTATE_CREDIT_LOOP:	_InitStateCreditLoop();				break;
		case ECreditPageState.eSTATE_CREDIT_OUT:	_InitStateCreditOut();				break;

		}
	}
	private	void 	_ExitState()
	{
		switch( m_State )
		{
		case ECreditPageState.eSTATE_CREDIT_IN:		_ExitStateCreditIn();				break;
		case ECreditPageState.eSTATE_CREDIT_LOOP:	_ExitStateCreditLoop();				break;
		case ECreditPageState.eSTATE_CREDIT_OUT:	_ExitStateCreditOut();				break;

		}
	}

	private	void	_UpdateState()
	{
		
		switch( m_State )
		{
		case ECreditPageState.eSTATE_CREDIT_IN:			_UpdateStateCreditIn();			break;
		case ECreditPageState.eSTATE_CREDIT_LOOP:		_UpdateStateCreditLoop();		break;
		case ECreditPageState.eSTATE_CREDIT_OUT:		_UpdateStateCreditOut();		break;
		}

		// Because _InitState zeroes m_Time, it counts seconds since the last state change.
		m_Time += Time.deltaTime;
	}


	private void _InitStateCreditIn()
	{
		LoadPageObject( CREDIT_OBJECT_NAME );
		LoadBgObject( BG_NAME );

		m_DatabaseCredit = DatabaseCredit.Load("database/credit");

		m_PageObject.animation.Play( IN_ANIM_NAME );

		_MakeCreditList();

		//
		// 背景のグレー化
		//
		UITexture bgTexture = m_BgObject.GetComponent<UITexture>();
		bgTexture.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
		
		MenuUtility.SetText( "title/title_label", TextData.GetTextByID(CREDIT_TITLE), m_PageObject );
		MenuUtility.SetFooterText( FOOTER_TEXT_CREDIT );
	}
	private void _ExitStateCreditIn()
	{
	}

	private void _UpdateStateCreditIn()
	{
		// All setup happens in _InitStateCreditIn, so the in state lasts a single Update.
		_ChangeState( ECreditPageState.eSTATE_CREDIT_LOOP );
	}



	private void _InitStateCreditLoop()
	{

	}
	private void _ExitStateCreditLoop()
	{
	}

	private void _UpdateStateCreditLoop()
	{
		CommonButton backBtn = m_PageObject.transform.FindChild ("back_btn").GetComponent<CommonButton>();
		if( backBtn.isTap || Utility.PushBackButton() )
		{
			// Clearing the tap flag stops one tap from requesting the state change again on later
			// frames.
			backBtn.ResetTap();
			SoundCommon.PlaySound( "sound_sys_cancel", false );

			MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_MYPAGE, 0 );
		}

		// Division binds before subtraction: with basic y 0, panel y 100 and grid scale 2, the
		// center becomes 0 - 50 = -50, moving opposite to the panel offset in grid-local units.
		float y = m_BasicPosition.y - m_PanelTrans.localPosition.y / m_GridTrans.localScale.y;
		m_Collider.center = new Vector3( m_BasicPosition.x, y, m_BasicPosition.z);
	}

	private void _InitStateCreditOut()
	{
		m_PageObject.animation.Play(OUT_ANIM_NAME);
	}
	/// <summary>
	/// Deleting here keeps the object alive while the out animation plays.
	/// </summary>
	private void _ExitStateCreditOut()
	{
		DeletePageObject();

		//
		// 背景の明るさを戻す
		//
		UITexture bgTexture = m_BgObject.GetComponent<UITexture>();
		bgTexture.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}
	
	private void _UpdateStateCreditOut()
	{
		if( m_PageObject.animation.isPlaying == false )
		{
			// Leaving the out state triggers _ExitStateCreditOut.
			_ChangeState( ECreditPageState.eSTATE_NONE );
		}
	}

	private void _MakeCreditList()
	{
		m_PanelTrans = m_PageObject.transform.FindChild("scroll_panel");
		m_GridTrans = m_PanelTrans.transform.FindChild("scroll_grid");
		m_Collider = m_GridTrans.GetComponent<BoxCollider>();
		m_BasicPosition = m_Collider.center;

		UIPanel panel = m_PanelTrans.GetComponent<UIPanel>();
		m_BasicClipRange = panel.clipRange;

		GameObject[] gorgeList = new GameObject[m_DatabaseCredit.Length];

		// Row 0 is the template already in the page object; the other rows are clones named
		// credit_text_001, credit_text_002 and so on.
		gorgeList[0] = m_GridTrans.FindChild("credit_text_000").gameObject;
		for( int i = 1; i < m_DatabaseCredit.Length; i++ )
		{
			gorgeList[i] = GameObject.Instantiate( gorgeList[0] ) as GameObject;
			gorgeList[i].name = "credit_text_"+i.ToString("000");

			// Assigning transform.parent keeps the world transform, so the local values are saved
			// first and written back afterwards.
			Vector3 tempPos = gorgeList[i].transform.localPosition;
			Vector3 tempScale = gorgeList[i].transform.localScale;

			gorgeList[i].transform.parent = gorgeList[0].transform.parent;
			gorgeList[i].transform.localPosition = tempPos;
			gorgeList[i].transform.localScale = tempScale;
		}


		// Running top edge of the next row: each row is centered half its fontSize below this
		// edge, which then drops by the full fontSize.
		float posY = 260f;

		for( int i = 0; i < m_DatabaseCredit.Length; i++ )
		{
			UILabel label = gorgeList[i].transform.FindChild("Label").GetComponent<UILabel>();
			label.text = m_DatabaseCredit[i].name;

			// Entries from index 177 onward use a fixed scale of 13, but their spacing still uses
			// fontSize.
			if(i >= 177 )
			{
				label.transform.localScale = new Vector3(13f, 13f, 0f);
			}else{
				label.transform.localScale = new Vector3(m_DatabaseCredit[i].fontSize, m_DatabaseCredit[i].fontSize, 0f);
			}

			float posX = 0;

			switch(m_DatabaseCredit[i].align)
			{
			case DatabaseCredit.ECreditAlignType.eTYPE_LEFT:
				label.pivot = UIWidget.Pivot.Left;
				// Example: fontSize 20 and indent 2 give -280 + 20*2*0.5 = -260; the right-aligned
				// case mirrors this from 280.
				posX = -280f + m_DatabaseCredit[i].fontSize * m_DatabaseCredit[i].indent * 0.5f;
				break;
			case DatabaseCredit.ECreditAlignType.eTYPE_CENTER:
				label.pivot = UIWidget.Pivot.Center;
				break;
			case DatabaseCredit.ECreditAlignType.eTYPE_RIGHT:
				label.pivot = UIWidget.Pivot.Right;
				posX = 280f - m_DatabaseCredit[i].fontSize * m_DatabaseCredit[i].indent * 0.5f;
				break;
			}
			label.transform.localPosition = new Vector3(posX, 0f, -10f);

			// Example: starting at 260 with fontSize 20, the row sits at 250 and the next edge is
			// 240.
			float posY2 = posY - m_DatabaseCredit[i].fontSize / 2;

			gorgeList[i].transform.localPosition = new Vector3(0f, posY2, 0f);

			posY -= m_DatabaseCredit[i].fontSize;
		}
	}

	public void GoCreditTop()
	{
		// Only in the loop state, this scrolls back to the top by zeroing the panel position and
		// restoring the saved clip range.
		switch( m_State )
		{
		case ECreditPageState.eSTATE_CREDIT_LOOP:
			m_PanelTrans.localPosition = new Vector3(0f, 0f, 0f);
			UIPanel scrollPanel = m_PanelTrans.GetComponent<UIPanel>();
			scrollPanel.clipRange = m_BasicClipRange;
			break;
		}
	}
};
