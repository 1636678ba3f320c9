using UnityEngine;

/// <summary>
/// Step by step purchase of a stone product through the store wrapper (storekit); the twin of
/// AndroidPayment, driven by its owner calling Update every frame. Play starts it, IsPlaying turns
/// false at the end, and GetResult then tells whether the stones were bought. On success the
/// store's signature and purchase data are left in AppNetworkManager for the server's receipt
/// check.
/// </summary>
public class IOSPayment
{
	#region[ ■ Constant Params About IOSPayment ■ ]
	public enum EPaymentState{
		eSTATE_NONE =-1,
		eSTATE_MODE_CHECK,
		eSTATE_BUY_PRODUCT,
		eSTATE_CONSUME_PRODUCT,
		eSTATE_ERROR,
		eSTATE_NUM,
	};
	public enum EResult
	{
		eRESULT_NONE =0,
		eRESULT_SUCCESS,
		eRESULT_FAILURE,
	};
	
	private const int		ITEM_ERROR_TITLE			=	454002;
	private const int		INIT_ERROR_TEXT				=	456001;
	private const int		BUY_ERROR_TEXT				=	456002;
	private const int		CONSUME_ERROR_TEXT			=	456003;
	private const int		BUY_TIMEOUT_TEXT			=	456004;
	private const int		CONSUME_TIMEOUT_TEXT		=	456005;
	private const float		TIME_OUT					=	15.0f;
	#endregion
	
	#region[ ■ Work Params About IOSPayment ■ ]
	private EPaymentState	m_State			=	EPaymentState.eSTATE_NONE;
	private float			m_Time			=	0.0f;
	private EResult			m_Result		=	EResult.eRESULT_NONE;
	private string			m_ProductID		=	null;
	#endregion
	
	#region[ - Method Public - ]
	/// <summary>
	/// Starts the purchase of the stone product at productIndex in CommonDefine.PRODUCT_ID_STONES.
	/// </summary>
	public void Play(int productIndex){
		this.m_ProductID	=	CommonDefine.PRODUCT_ID_STONES[productIndex];
		this.m_Result		=	EResult.eRESULT_NONE;
		GoogleIABManager.purchaseSucceededEvent += this._CallBackPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += this._CallBackPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += this._CallBackConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += this._CallBackConsumePurchaseFailed;
		AppNetworkManager.Instance().storekit.BindService();
		this._ChangeState(EPaymentState.eSTATE_MODE_CHECK);
	}
	
	/// <summary>
	/// A step that gets no answer within 15 seconds ends in an error alert.
	/// </summary>
	public void Update(){
		switch(this.m_State){
			case EPaymentState.eSTATE_MODE_CHECK:
				// The bound store reports whether the device can pay.
				if(AppNetworkManager.Instance().storekit.CanMakePayments()){
					this._ChangeState(EPaymentState.eSTATE_BUY_PRODUCT);
					return;
				}
				if(this.m_Time > TIME_OUT) this._OpenErrorDialog(TextData.GetTextByID(INIT_ERROR_TEXT));
			break;
			case EPaymentState.eSTATE_BUY_PRODUCT:
				if(this.m_Time > TIME_OUT) this._OpenErrorDialog(TextData.GetTextByID(BUY_TIMEOUT_TEXT));
			break;
			case EPaymentState.eSTATE_CONSUME_PRODUCT:
				if(this.m_Time > TIME_OUT) this._OpenErrorDialog(TextData.GetTextByID(CONSUME_TIMEOUT_TEXT));
			break;
		}
		this.m_Time	+=	Time.deltaTime;
	}
	
	public bool IsPlaying(){
		return this.m_State != EPaymentState.eSTATE_NONE;
	}
	
	public EResult GetResult(){
		return this.m_Result;
	}
	#endregion
	
	#region[ - Method Private - ]
	/// <summary>
	/// Every state change restarts the timeout. The busy indicator is up while the store works
	/// on a purchase or consume; the end releases the events and the store.
	/// </summary>
	private void _ChangeState(EPaymentState state){
		if(this.m_State == EPaymentState.eSTATE_BUY_PRODUCT || this.m_State == EPaymentState.eSTATE_CONSUME_PRODUCT){
			AppNetworkManager.Instance().etcetera.HideActiveView();
		}
		this.m_State	=	state;
		this.m_Time		=	0.0f;
		switch(state){
			case EPaymentState.eSTATE_BUY_PRODUCT:
				AppNetworkManager.Instance().storekit.PurchaseProduct(this.m_ProductID, 1);
				AppNetworkManager.Instance().etcetera.ShowActive();
			break;
			case EPaymentState.eSTATE_CONSUME_PRODUCT:
				AppNetworkManager.Instance().storekit.ConsumeProduct(this.m_ProductID);
				AppNetworkManager.Instance().etcetera.ShowActive();
			break;
			case EPaymentState.eSTATE_NONE:
				GoogleIABManager.purchaseSucceededEvent -= this._CallBackPurchaseSucceeded;
				GoogleIABManager.purchaseFailedEvent -= this._CallBackPurchaseFailed;
				GoogleIABManager.consumePurchaseSucceededEvent -= this._CallBackConsumePurchaseSucceeded;
				GoogleIABManager.consumePurchaseFailedEvent -= this._CallBackConsumePurchaseFailed;
				AppNetworkManager.Instance().storekit.UnbindService();
			break;
		}
	}
	
	/// <summary>
	/// The result is set only when the user dismisses the alert.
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
	#endregion
	
	#region[ - Method CallBack - ]
	// Answers outside the matching step are ignored, so a late callback changes nothing.
	private void _CallBackPurchaseSucceeded(GooglePurchase purchase){
		if(this.m_State != EPaymentState.eSTATE_BUY_PRODUCT) return;
		this._ChangeState(EPaymentState.eSTATE_CONSUME_PRODUCT);
	}
	private void _CallBackPurchaseFailed(string error){
		if(this.m_State != EPaymentState.eSTATE_BUY_PRODUCT) return;
		this._OpenErrorDialog(TextData.GetTextByID(BUY_ERROR_TEXT));
	}
	private void _CallBackConsumePurchaseSucceeded(GooglePurchase purchase){
		if(this.m_State != EPaymentState.eSTATE_CONSUME_PRODUCT) return;
		AppNetworkManager.Instance().appleProductReceipt = purchase.signature;
		AppNetworkManager.Instance().appleProductJson = purchase.originalJson;
		this.m_Result = EResult.eRESULT_SUCCESS;
		this._ChangeState(EPaymentState.eSTATE_NONE);
	}
	private void _CallBackConsumePurchaseFailed(string error){
		if(this.m_State != EPaymentState.eSTATE_CONSUME_PRODUCT) return;
		this._OpenErrorDialog(TextData.GetTextByID(CONSUME_ERROR_TEXT));
	}
	/// <summary>
	/// Any button ends the purchase as a failure.
	/// </summary>
	private void _CallBackClickedEvent(string clickText){
		EtceteraAndroidManager.alertButtonClickedEvent -= this._CallBackClickedEvent;
		this.m_Result = EResult.eRESULT_FAILURE;
		this._ChangeState(EPaymentState.eSTATE_NONE);
	}
	#endregion
}
