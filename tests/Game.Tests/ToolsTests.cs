using System.Reflection;
using UnityEngine;
using Xunit;

public class ToolsTests : GameTest
{
	static void AssertNoException()
	{
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) );
	}

	static void Click( string path )
	{
		GameObject.Find( path ).SendMessage( "OnClick" );
		EngineHost.Step();
	}

	static void Type( string path, string text )
	{
		GameObject.Find( path ).GetComponent<UILabel>().text = text;
	}

	// A request the server refuses: its error dialog is closed and the client gives up on it.
	static void Refused( System.Action request )
	{
		AppNetworkManager network = AppNetworkManager.Instance();
		network.ResetValue();
		request();
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null, 3000 ) );
		GameObject.Find( "connect_w_a/ok_btn" ).SendMessage( "OnClick" );
		Assert.True( RunUntil( () => network.nextSequenceNG, 300 ) );
		network.ResetValue();
	}

	// The debug scene, loaded by name as the game does, after its version request is answered.
	void OpenDebugScene()
	{
		LoginNewUser();
		m_Server.Texts = "{31100101}Bob";
		GameLoader.LoadAsync( GameLoader.DEBUG_MENU );
		Assert.True( RunUntil( () => GameObject.Find( "event_play" ) != null && TextData.GetTextByID( 31100101 ) == "Bob", 300 ) );
	}

	// The debug scene's event button plays the event typed in its labels in "quest_event" and
	// comes back; an id that is no number is read as 0, whose event has no FSM and is skipped.
	[Fact]
	public void DebugSceneEventButtonPlaysTheTypedEventAndComesBack()
	{
		OpenDebugScene();
		Type( "event_id/Label", "x1" );
		Type( "scene_id/Label", "1" );
		Click( "event_play" );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.QUEST_EVENT, 120 ) );
		Assert.Equal( 0, DataManager.Instance().eventData.GetEventParam( EventData.EPlayType.eTYPE_QUEST_START )[0].eventID );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.DEBUG_MENU, 120 ) );

		Assert.True( RunUntil( () => GameObject.Find( "event_play" ) != null, 300 ) );
		Type( "event_id/Label", "1" );
		Type( "scene_id/Label", "1" );
		Type( "stage_num/Label", "2" );
		Click( "event_play" );
		Assert.True( RunUntil( () => GameObject.Find( "event_001_001" ) != null, 300 ) );
		UILabel name = GameObject.Find( "serif_name_text" ).GetComponent<UILabel>();
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.DEBUG_MENU, 120 ) );
		Assert.Equal( "Bob", name.text );
		Assert.Equal( 2, DataManager.Instance().questManager.questData.databaseStage.stageId );
		AssertNoException();
	}

	// The debug menu opens, its item category sets coins and stones on the server from the
	// typed values; an item number past the last one is pulled back to 24 and shown so.
	[Fact]
	public void DebugMenuSetsCoinsAndStonesAndClampsTheItemNumber()
	{
		OpenDebugScene();
		PlayerData player = DataManager.Instance().playerData;
		Click( "debugmenu_open" );
		Assert.True( GameObject.Find( "ParentDebugMenu6" ) != null );
		Click( "ParentDebugMenu6" );
		Type( "ChildDebugMenu_6_1/Label", "5000" );
		Assert.True( Send( () => GameObject.Find( "ChildDebugMenu_6_2" ).SendMessage( "OnClick" ) ) );
		Type( "ChildDebugMenu_6_4/Label", "30" );
		Assert.True( Send( () => GameObject.Find( "ChildDebugMenu_6_5" ).SendMessage( "OnClick" ) ) );
		Assert.Equal( 5000, m_Server.GetUser( player.userId ).Coin );
		Assert.Equal( 30, m_Server.GetUser( player.userId ).Dia );
		Assert.Equal( 5000, player.coin );

		Type( "ChildDebugMenu_6_7/Label", "40" );
		Type( "ChildDebugMenu_6_9/Label", "3" );
		Assert.True( Send( () => GameObject.Find( "ChildDebugMenu_6_10" ).SendMessage( "OnClick" ) ) );
		Assert.Equal( "24", GameObject.Find( "ChildDebugMenu_6_7/Label" ).GetComponent<UILabel>().text );
		Click( "debugmenu_open" );
		Assert.Null( GameObject.Find( "ParentDebugMenu6" ) );
		AssertNoException();
	}

	// Billing answers unpaid: a payment that the store never answers ends, after 15 s, in an
	// error alert and then in failure; only the test's own store calls (billing bound, bought,
	// consumed) make a purchase (a purchase reported before the store is bound is ignored), and the
	// server refuses its receipt, so no stones are added.
	[Fact]
	public void PaymentsStayUnpaidUntilTheStoreAnswersAndTheReceiptIsRefused()
	{
		PlayerData player = LoginNewUser();
		AndroidPayment android = AndroidPayment.Instance();
		android.StartPaymentProcessing( CommonDefine.PRODUCT_ID_STONES[3] );
		Assert.True( RunUntil( () => Time.time > 16f, 1200 ) );
		Assert.Equal( AndroidPayment.EResult.eRESULT_NONE, android.result );
		EtceteraAndroidManager.alertButtonClicked( "OK" );
		Assert.Equal( AndroidPayment.EResult.eRESULT_FAILURE, android.result );
		android.EndPaymetnProcessing();

		IOSPayment payment = new IOSPayment();
		payment.Play( 3 );
		GooglePurchase purchase = new GooglePurchase { originalJson = "{}", signature = "signature-1" };
		GoogleIABManager.purchaseSucceeded( purchase );
		GoogleIABManager.billingSupported();
		payment.Update();
		GoogleIABManager.consumePurchaseSucceeded( purchase );
		Assert.True( payment.IsPlaying() );
		GoogleIABManager.purchaseSucceeded( purchase );
		GoogleIABManager.consumePurchaseSucceeded( purchase );
		Assert.False( payment.IsPlaying() );
		Assert.Equal( IOSPayment.EResult.eRESULT_SUCCESS, payment.GetResult() );
		Assert.Equal( "signature-1", AppNetworkManager.Instance().appleProductReceipt );
		Refused( () => AppNetworkManager.Instance().RequestXmlShopBuyMStone( CommonDefine.PRODUCT_STONE_ID_NO[3], purchase.signature ) );
		Assert.Equal( 0, player.dia );
		Assert.Equal( 0, m_Server.GetUser( player.userId ).Dia );
	}

	// Receipts are kept until the server confirms them: saved on pause and read back after a
	// restart with their stone type, kept when the server refuses them, removed once a reply is
	// applied to the stones.
	[Fact]
	public void StoneReceiptsAreKeptUntilConfirmed()
	{
		LoginNewUser();
		StoneReceiptManager.Instance().AddStoneReceipt( CommonDefine.PRODUCT_ID_STONES[1], "receipt-a" );
		StoneReceiptManager.Instance().AddStoneReceipt( CommonDefine.PRODUCT_ID_STONES[3], "receipt-b", "{}" );
		EngineHost.Pause( true );
		EngineHost.Run( 30 );
		EngineHost.Reset();
		LoginNewUser( "Bob" );
		StoneReceiptManager receipts = StoneReceiptManager.Instance();
		Assert.Equal( 2, receipts.GetReceiptCount() );
		StoneReceipt b = receipts.GetStockStoneReceipt( CommonDefine.PRODUCT_ID_STONES[3] );
		Assert.Equal( CommonDefine.EProductStoneType.ePRODUCT_STONE030, b.stoneType );
		Assert.Equal( "receipt-b", b.base64Receipt );
		Assert.Equal( "receipt-a", receipts.GetStockStoneReceipt().base64Receipt );

		AppNetworkManager network = AppNetworkManager.Instance();
		network.appleProductReceipt = b.base64Receipt;
		network.appleProductJson = b.purchaseJson;
		Refused( () => network.RequestXmlShopBuyMStone( CommonDefine.PRODUCT_STONE_ID_NO[3], b.base64Receipt ) );
		Assert.Equal( 2, receipts.GetReceiptCount() );
		typeof( AppNetworkManager ).GetMethod( "_XmlAnalyzeShopBuyMStone", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( network,
			new object[] { "<?xml version=\"1.0\" encoding=\"UTF-8\"?><methodResponse><params><param><value><array><data><value><int>30</int></value></data></array></value></param></params></methodResponse>" } );
		Assert.Equal( 30, DataManager.Instance().playerData.dia );
		Assert.Equal( 1, receipts.GetReceiptCount() );
		Assert.Null( receipts.GetStockStoneReceipt( CommonDefine.PRODUCT_ID_STONES[3] ) );
	}

	// Analytics, ads and push are plain stand-ins: the game's calls run through and nothing
	// is reported back (no banner, no offer wall, no device token); a level-up reported before
	// the analytics account exists is ignored.
	[Fact]
	public void AnalyticsAdsAndPushRunThroughWithoutSuccess()
	{
		CreateResident();
		TalkingDataManager.Get.OnLevelUp( 2 );
		LoginNewUser();
		Assert.Same( TalkingDataManager.Get, GameObject.Find( "resident_object/TalkingDataManager" ).GetComponent<TalkingDataManager>() );
		TalkingDataManager.Get.OnLevelUp( 2 );
		TalkingDataManager.Get.OnBuyMstone( "order-1", "60", 6, 60 );
		TalkingDataManager.Get.OnBuySuccessMstone( "order-1" );
		Notification.Register();
		Advertise.PlayBanner();
		Advertise.PlayOfferWall( "100001" );
		Assert.Equal( "", Notification.DeviceToken );
		Assert.False( Advertise.IsPlayingBanner() );
		Assert.False( Advertise.CanPlayOfferWall() );
		Assert.False( Advertise.IsPlayingOfferWall() );
		Assert.Equal( Advertise.EBannerResult.eBANNER_RESULT_NONE, Advertise.GetBannerResult() );
		AssertNoException();
	}
}
