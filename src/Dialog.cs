/*
 * Drives a yes/no popup through a per-frame state machine. Play clears any previous popup and
 * starts an asynchronous asset load, and the caller must then call Update every frame. Update
 * moves LOAD to IN once the load is done, IN to LOOP when scale_in ends, LOOP to OUT after a
 * button tap records the result, and OUT to NONE after scale_out ends, when the created object is
 * destroyed. _ChangeState runs each state's entry work once per transition. IsPlaying stays true
 * until the sequence completes, and GetResult keeps the last choice until the next Play.
 */
using UnityEngine;

//==============================================================
/** @brief	ダイアログ */
//==============================================================
public class Dialog
{
	public enum EResult
	{
		/// <summary>
		/// NONE means no button has been tapped yet; Play resets the result to it.
		/// </summary>
		eRESULT_NONE = 0,
		eRESULT_YES,
		eRESULT_NO,
	};

	//=============================================
	// Constructor/Distructor
	//=============================================
	public Dialog( )
	{
		m_ParentObj = null;
		m_Filename = null;
		m_Text = null;

		m_LoadReq = null;
		m_RootObj = null;
		m_ButtonYes = null;
		m_ButtonNo = null;

		m_State = EState.eSTATE_NONE;
		m_Result = EResult.eRESULT_NONE;
	}
	
	//=============================================
	// Method
	//=============================================
	public void Destroy( )
	{
		// Switching to NONE makes IsPlaying false and leaves Update with no case to run. NONE has
		// no entry work, so nothing is loaded or animated.
		_ChangeState( EState.eSTATE_NONE );

		if( m_RootObj != null )
		{
			Object.Destroy( m_RootObj );
			m_RootObj = null;
		}
	}
	public void Play( GameObject parentObj, string filename, string text )
	{
		// Resetting to NONE first matters because _ChangeState ignores a switch to the current
		// state. Without it, calling Play while a previous popup is still in LOAD would skip the
		// new load entirely.
		Destroy( );

		m_ParentObj = parentObj;
		m_Filename = filename;
		m_Text = text;
		
		m_Result = EResult.eRESULT_NONE;

		_ChangeState( EState.eSTATE_LOAD );
	}
	public bool IsPlaying( ) { return (m_State != EState.eSTATE_NONE); }
	public EResult GetResult( ) { return m_Result; }
	
	public void Update( )
	{
		switch( m_State )
		{
		case EState.eSTATE_LOAD:
			{
				// m_LoadReq was set by the LOAD entry in _ChangeState. The popup object is only
				// created in the IN entry, once the bundle is ready.
				if( m_LoadReq.isDone )
				{
					_ChangeState( EState.eSTATE_IN );
				}
			}
			break;
		case EState.eSTATE_IN:
			{
				if( m_RootObj.animation.isPlaying == false )
				{
					_ChangeState( EState.eSTATE_LOOP );
				}
			} break;
		case EState.eSTATE_LOOP:
			{
				bool bOut = false;
				// Yes is checked first, so if both buttons report a tap in the same frame, the
				// result is YES. ResetTap clears the flag so the same tap is not seen again.
				if( m_ButtonYes != null && m_ButtonYes.isTap )
				{
					m_ButtonYes.ResetTap( );
					m_Result = EResult.eRESULT_YES;
					SoundCommon.PlaySound( "sound_sys_decide", false );
					bOut = true;
				}
				else if( m_ButtonNo != null && m_ButtonNo.isTap )
				{
					m_ButtonNo.ResetTap( );
					m_Result = EResult.eRESULT_NO;
					SoundCommon.PlaySound( "sound_sys_decide", false );
					bOut = true;
				}
				
				if( bOut )
				{
					_ChangeState( EState.eSTATE_OUT );
				}
			} break;
		case EState.eSTATE_OUT:
			{
				// OUT waits for the scale_out animation started by its entry to finish, then
				// destroys the object and returns to NONE, which ends IsPlaying.
				if( m_RootObj.animation.isPlaying == false )
				{
					if( m_RootObj != null )
					{
						Object.Destroy( m_RootObj );
						m_RootObj = null;
					}

					_ChangeState( EState.eSTATE_NONE );
				}
			} break;
		}
	}

	//=============================================
	// Local Method
	//=============================================
	protected void _ChangeState( EState state )
	{
		// This guard turns a request for the current state into a no-op, so loading, instantiating
		// and animation starts never run twice in a row.
		if( m_State != state )
		{
			m_State = state;

			switch( m_State )
			{
			case EState.eSTATE_LOAD:
				{
					m_LoadReq = LoadAssetBundle.LoadAsync( m_Filename );
				} break;
			case EState.eSTATE_IN:
				{
					// Instantiates the loaded prefab under the parent's transform. The request is
					// dropped afterwards because only the created object is used from here on.
					m_RootObj = GameLoader.Instance( ).LoadObject( m_LoadReq.gameObject, m_ParentObj.transform );
					m_LoadReq = null;

					//	タイトル取得
					GameObject obj = Utility.FindChild( m_RootObj, "text" );
					// The label is replaced only when a "text" child with a UILabel exists and a
					// text was passed. A null text keeps the prefab's own label.
					if( obj != null )
					{
						UILabel label = obj.GetComponent< UILabel >( );
						if( label != null && m_Text != null )
						{
							label.text = m_Text;
						}
					}

					//　Auto出力できない箇所を解除
					ObnerenAnimation component;
					// ObnerenAnimation defaults to disabling its object once every animation has
					// ended, which would hide the popup as soon as scale_in finishes.
					component = m_RootObj.GetComponent< ObnerenAnimation >( );
					if( component != null )
					{
						component.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
					}

					m_RootObj.animation.Play( "scale_in" );
				} break;
			case EState.eSTATE_LOOP:
				{
					//	YESボタン
					GameObject yesBtn = Utility.FindChild( m_RootObj, "yes_btn" );
					if( yesBtn != null ) { m_ButtonYes = yesBtn.GetComponent< CommonButton >( ); }
					else { m_ButtonYes = null; }
					
					//	Noボタン
					GameObject noBtn = Utility.FindChild( m_RootObj, "no_btn" );
					if( noBtn != null ) { m_ButtonNo = noBtn.GetComponent< CommonButton >( ); }
					else { m_ButtonNo = null; }
						
				} break;
			case EState.eSTATE_OUT:
				{
					m_RootObj.animation.Play( "scale_out" );
				} break;
			}
		}
	}

	protected enum EState
	{
		eSTATE_NONE = 0,
		eSTATE_LOAD,
		eSTATE_IN,
		eSTATE_LOOP,
		eSTATE_OUT,
	};

	//=============================================
	// Member Variable
	//=============================================
	protected GameObject m_ParentObj;
	protected string m_Filename;
	protected string m_Text;

	protected LoadRequest m_LoadReq;
	/// <summary>
	/// Owned by this dialog; it is destroyed either by Destroy or at the end of OUT.
	/// </summary>
	protected GameObject m_RootObj;
	protected CommonButton m_ButtonYes;
	protected CommonButton m_ButtonNo;

	protected EState m_State;
	protected EResult m_Result;
}
