/// <summary>
/// Store wrapper held by AppNetworkManager (storekit). It forwards to Google Play billing
/// (GoogleIAB); the results come back through the GoogleIABManager events, to which the shop
/// pages and the payment classes listen themselves.
/// </summary>
public class AppNetworkStoreKit {
	/// <summary>
	/// Licence key of the store listing. It is not part of this source.
	/// </summary>
	private	const	string			PUBLIC_KEY				=	"";
	
	#region[ ■ Work Params About AppNetworkStoreKit ■ ]
	/// <summary>
	/// Set by the billing service once it is bound: true when the device can pay.
	/// </summary>
	private	bool	m_IsBillingSupported;
	#endregion
	
	public AppNetworkStoreKit()
	{
		this.m_IsBillingSupported = false;
		GoogleIABManager.billingSupportedEvent += this._CallBackBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += this._CallBackBillingNotSupported;
	}
	
	#region[ - Method - ]
	
	public bool CanMakePayments()
	{
		return this.m_IsBillingSupported;
	}
	
	// service
	public void BindService()
	{
		GoogleIAB.init( PUBLIC_KEY );
	}
	
	public void UnbindService()
	{
		GoogleIAB.unbindService();
	}
	
	// product
	public void RequestProductData(string[] productIdentifiers)
	{
		GoogleIAB.queryInventory( productIdentifiers );
	}
	
	/// <summary>
	/// Google Play sells one item a purchase, so quantity is not passed on.
	/// </summary>
	public void PurchaseProduct(string productIdentifier, int quantity)
	{
		GoogleIAB.purchaseProduct( productIdentifier );
	}
	
	public void ConsumeProduct(string productIdentifier)
	{
		GoogleIAB.consumeProduct( productIdentifier );
	}
	
	/// <summary>
	/// Asks for the purchases the store still holds for the product, e.g. one bought but not yet
	/// consumed when the app was closed.
	/// </summary>
	public void RestoreCompletedTransaction(string productIdentifier)
	{
		GoogleIAB.queryInventory( new string[] { productIdentifier } );
	}
	#endregion
	
	#region[ - Method CallBack - ]
	private void _CallBackBillingSupported()
	{
		this.m_IsBillingSupported = true;
	}
	
	private void _CallBackBillingNotSupported(string error)
	{
		this.m_IsBillingSupported = false;
	}
	#endregion
}
