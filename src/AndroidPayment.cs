/*
 * Drives one in-app purchase on Android as a small state machine that the rest of the game polls
 * through result. StartPaymentProcessing records the product, clears the result, enters the init
 * state and binds the store service. The billing callbacks then move the state forward, and the
 * failure callbacks open an OK alert. Update counts the seconds spent in the current state and,
 * after 15, turns a stalled init, restore, buy or consume step into the same kind of alert.
 * Clicking that alert sets result to failure and returns to idle, while EndPaymetnProcessing
 * unbinds the service but keeps result readable.
 */
using UnityEngine;

public class AndroidPayment : MonoBehaviour
{
	#region[ ■ Constant Params About AndroidPayment ■ ]
	/// <summary>
	/// States of the purchase flow; NONE is -1, so INIT is 0 and NUM equals 6, the number of states
	/// from INIT to ERROR.
	/// </summary>
	public enum EPaymentState{
		eSTATE_NONE =-1,
		eSTATE_INIT,
		eSTATE_RESTORE,
		eSTATE_BUY_PRODUCT,
		eSTATE_CONSUME_PRODUCT,
		eSTATE_RECEIPT_CONFIRM,
		eSTATE_ERROR,
		eSTATE_NUM,
	};
	/// <summary>
	/// Outcome read through result; NONE means no outcome yet and is set again at each start.
	/// </summary>
	public enum EResult
	{
		eRESULT_NONE =0,
		eRESULT_SUCCESS,
		eRESULT_FAILURE,
	};
	
	private const string	OBJECT_NAME					=	"AndroidPayment";
	/// <summary>
	/// Text IDs passed to TextData.GetTextByID for the alert title and the message bodies.
	/// </summary>
	private const int		ITEM_ERROR_TITLE			=	454002;
	private const int		INIT_ERROR_TEXT				=	456001;
	private const int		BUY_ERROR_TEXT				=	456002;
	private const int		CONSUME_ERROR_TEXT			=	456003;
	private const int		BUY_TIMEOUT_TEXT			=	456004;
	private const int		CONSUME_TIMEOUT_TEXT		=	456005;
	#endregion
	
	#region[ ■ Work Params About AndroidPayment ■ ]
	/// <summary>
	/// Cached component, filled lazily by Instance().
	/// </summary>
	private static	AndroidPayment m_Instance = null;
	private EPaymentState	m_State			=	EPaymentState.eSTATE_NONE;
	/// <summary>
	/// Seconds spent in the current state; Update adds to it each frame and _ChangeState sets it
	/// back to zero.
	/// </summary>
	private float			m_Time			=	0.0f;
	private EResult			m_Result		=	EResult.eRESULT_NONE;
	/// <summary>
	/// Product ID set at start, passed to the restore request and cleared at the end.
	/// </summary>
	private string			m_ProductID		=	null;
	#endregion
	
	public EResult result{
		get{return this.m_Result;}
	}
	
	#region[ ■ Common Method About AndroidPayment ■ ]
	/// <summary>
	/// Finds the scene object named OBJECT_NAME on first use and caches its component; if no such
	/// object exists it returns null and searches again on the next call.
	/// </summary>
	public static AndroidPayment Instance(){
		if(m_Instance == null){
			GameObject obj = GameObject.Find(OBJECT_NAME);
			if(obj != null){
				m_Instance = obj.GetComponent<AndroidPayment>();
			}
		}
		return m_Instance;
	}
	#endregion
		
	#region[ - Method Unity - ]
	// Use this for initialization
	void Awake () {
		//	Init
		this.m_State	=	EPaymentState.eSTATE_NONE;
	}
	
	// Destroy Using Instance
	void OnDestroy () {
		// Releases one count of the progress indicator that _CallBackBillingSupported raises with
		// ShowActive.
		AppNetworkManager.Instance().etcetera.HideActiveView();
	}
	
	// Update is called once per frame
	void Update () {
		// After more than 15 seconds in a waiting state, _OpenErrorDialog switches to ERROR, which
		// zeroes m_Time, so each stall raises one alert; ERROR and NONE fall to default and only
		// keep counting. Example: a buy step stuck for 15.02 s opens the alert and the timer
		// restarts near 0.
		if(this.m_Time > 15.0f){
			switch(this.m_State){
				case EPaymentState.eSTATE_INIT:
					this._OpenErrorDialog(TextData.GetTextByID(INIT_ERROR_TEXT));
				break;
				case EPaymentState.eSTATE_RESTORE:
				case EPaymentState.eSTATE_BUY_PRODUCT:
					this._OpenErrorDialog(TextData.GetTextByID(INIT_ERROR_TEXT));
				break;
				case EPaymentState.eSTATE_CONSUME_PRODUCT:
					this._OpenErrorDialog(TextData.GetTextByID(CONSUME_TIMEOUT_TEXT));
				break;
				default:
					this.m_Time	+=	Time.deltaTime;
				return;
			}
		}
		this.m_Time	+=	Time.deltaTime;
	}
	#endregion
	
	#region[ - Method Private - ]
	/// <summary>
	/// Resetting m_Time together with the state makes the 15-second timeout in Update count from
	/// this change.
	/// </summary>
	private void _ChangeState(EPaymentState state){
		this.m_State	=	state;
		this.m_Time		=	0.0f;
	}
	#endregion
	
	#region[ - Method Public - ]
	public void StartPaymentProcessing(string productID){
		this.m_ProductID	=	productID;
		// Clearing the result first lets a caller tell this attempt's outcome apart from the
		// previous one.
		this.m_Result		=	EResult.eRESULT_NONE;
		this._ChangeState(EPaymentState.eSTATE_INIT);
		// INIT is set before binding, so the timeout also covers the wait after this call.
		AppNetworkManager.Instance().storekit.BindService();
		// Resets network debug labels 6 to 17 for this purchase; this is skipped when no debug
		// menu exists.
		if(DebugMenu.Instance() != null){
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,6,"default");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,7,"default");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,8,"default");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,9,"default");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,10,"default");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,11,"default");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,12,"");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,13,"ReceiptNum : "+StoneReceiptManager.Instance().GetReceiptCount());
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,14,"");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,15,"");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,16,"");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,17,"");
		}
	}
	public void EndPaymetnProcessing(){
		// m_Result is left unchanged so the outcome can still be read after the flow ends.
		this.m_ProductID = null;
		this.m_State = EPaymentState.eSTATE_NONE;
		this.m_Time = 0.0f;
		AppNetworkManager.Instance().storekit.UnbindService();
	}
	#endregion
	#region[ - Method CallBack - ]
	/// <summary>
	/// Moves to RESTORE, asks the store to restore completed transactions for the recorded product
	/// and raises the progress indicator count by one.
	/// </summary>
	private void _CallBackBillingSupported(){
		this._ChangeState(EPaymentState.eSTATE_RESTORE);
		AppNetworkManager.Instance().storekit.RestoreCompletedTransaction(m_ProductID);
		AppNetworkManager.Instance().etcetera.ShowActive();
		if(DebugMenu.Instance() != null){
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,6,"Restore Request");
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,14,m_ProductID);
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,17,"Enable");
		}
	}
	/// <summary>
	/// Shows the init error alert directly and subscribes _CallBackClickedEvent, so the OK click
	/// records a failure.
	/// </summary>
	private void _CallBackBillingNotSupported(string error){
		this._ChangeState(EPaymentState.eSTATE_ERROR);
		string[] buttons = new string[1]{"OK"};
		AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(
			TextData.GetTextByID(ITEM_ERROR_TITLE),
			TextData.GetTextByID(INIT_ERROR_TEXT),
			buttons
			);
		EtceteraAndroidManager.alertButtonClickedEvent += this._CallBackClickedEvent;
		if(DebugMenu.Instance() != null){
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,17,"Disable");
		}
	}
	private void _CallBackQueryInventoryFailed(string error){
		// Each failure callback acts only in its own state, so a failure reported after the flow
		// has moved on, timed out or ended is ignored.
		if(m_State != EPaymentState.eSTATE_RESTORE) return;
		if(DebugMenu.Instance() != null){
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,6,"Restore Error");
		}
		this._OpenErrorDialog(TextData.GetTextByID(BUY_ERROR_TEXT));
	}
	private void _CallBackPurchaseFailed(string error){
		if(m_State != EPaymentState.eSTATE_BUY_PRODUCT) return;
		if(DebugMenu.Instance() != null){
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,8,"Buy Error");
		}
		this._OpenErrorDialog(TextData.GetTextByID(BUY_ERROR_TEXT));
	}
	private void _CallBackConsumePurchaseFailed(string error){
		if(m_State != EPaymentState.eSTATE_CONSUME_PRODUCT) return;
		if(DebugMenu.Instance() != null){
			DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,10,"Consume Error");
		}
		this._OpenErrorDialog(TextData.GetTextByID(CONSUME_ERROR_TEXT));
	}
	private void _CallBackClickedEvent(string clickText)
	{
		// Unsubscribing first makes the handler run once per subscription, so it does not react to
		// later, unrelated alerts.
		EtceteraAndroidManager.alertButtonClickedEvent -= this._CallBackClickedEvent;
		this.m_Result = EResult.eRESULT_FAILURE;
		this._ChangeState(EPaymentState.eSTATE_NONE);
	}
	#endregion
	
	/// <summary>
	/// Entering ERROR before the alert appears keeps Update's timeout and the state-gated failure
	/// callbacks from opening a second alert.
	/// </summary>
	private void _OpenErrorDialog(string errorMessage){
		this._ChangeState(EPaymentState.eSTATE_ERROR);
		string[] buttons = new string[1]{"OK"};
		AppNetworkManager.Instance().etcetera.ShowAlertWithTitleMessageAndButtons(
			TextData.GetTextByID(ITEM_ERROR_TITLE),
			errorMessage,
			buttons
			);
		EtceteraAndroidManager.alertButtonClickedEvent += this._CallBackClickedEvent;
	}
}
