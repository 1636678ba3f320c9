using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;

// Requests built by the client's own code reach the server stand-in and each kind of
// reply is read back by the client's own reader; then the XML-RPC builder and reader rules.
public class NetworkTests : GameTest
{
	static string DialogText() { return GameObject.Find( "connect_w_a/text_title" ).GetComponent<UILabel>().text; }

	[Fact]
	public void SuccessReplyIsReadIntoThePlayerData()
	{
		PlayerData player = LoginNewUser( "Alice" );
		GameServer.User user = m_Server.GetUser( player.userId );
		user.Name = "Bob";
		user.Coin = 4321;
		user.Dia = 12;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlUpdateData() ) );
		Assert.Equal( "Bob", player.userName );
		Assert.Equal( 4321, player.coin );
		Assert.Equal( 12, player.dia );
	}

	// Out of the menu (as at the title after a fresh start, no menu made yet) the my-page request is
	// answered with no gacha panel: the reply is read to its end, the rewards no longer needed cleared.
	[Fact]
	public void MyPageReplyOutOfTheMenuIsReadToItsEnd()
	{
		typeof( MenuManager ).GetField( "m_Instance", BindingFlags.NonPublic | BindingFlags.Static ).SetValue( null, null );	// none kept from an earlier menu
		LoginNewUser();
		McPrefs.SetInt( SaveDataList.PLAYER_REWARD_COUNT, 1 );
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlMyPage() ) );
		Assert.DoesNotContain( EngineHost.log, l => l.StartsWith( "Exception:" ) );
		Assert.False( McPrefs.HasKey( SaveDataList.PLAYER_REWARD_COUNT ) );
	}

	// An error with the to-title id (a wrong password, an unknown user) shows the reply's text id
	// and leads back to the title once the player closes the dialog.
	[Fact]
	public void WrongPasswordErrorIsReadAndLeadsBackToTheTitle()
	{
		PlayerData player = LoginNewUser();
		player.password = "wrong";
		AppNetworkManager network = AppNetworkManager.Instance();
		network.RequestXmlUpdateData();
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null ) );
		Assert.Equal( 119, network.errorNo );
		Assert.Equal( 421011, network.errorTextID );
		Assert.Equal( TextData.GetTextByID( 421011 ), DialogText() );
		Assert.True( TitleTests.RunTappingOk( () => Application.loadedLevelName == GameLoader.TITLE ) );
	}

	// Any other error id shows "ERROR:id" with the reply's message and fails the step.
	[Fact]
	public void OtherServerErrorIsReadAndFailsTheStep()
	{
		LoginNewUser();
		m_Server.ErrorId = 21003;
		AppNetworkManager network = AppNetworkManager.Instance();
		network.RequestXmlUpdateData();
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null ) );
		Assert.Equal( "ERROR:21003\nserver error", DialogText() );
		Assert.True( TitleTests.RunTappingOk( () => network.nextSequenceNG ) );
		Assert.False( network.nextSequenceOK );
	}

	// A data version older than the server's gets the bundle version-up reply: its text and a
	// return to the title.
	[Fact]
	public void BundleVersionUpReplyIsRead()
	{
		LoginNewUser();
		m_Server.RequiredBundleVersion = "99.0";
		AppNetworkManager network = AppNetworkManager.Instance();
		network.RequestXmlVersionInitGame();
		Assert.True( RunUntil( () => GameObject.Find( "connect_w_a/ok_btn" ) != null ) );
		Assert.Equal( TextData.GetTextByID( 440009 ), DialogText() );
		Assert.True( network.titleError );
	}

	// XmlRpcRequest: header, typed values (strings entity-encoded), arrays and the footer make one
	// well-formed methodCall; AddValueTable hands back a grown copy.
	[Fact]
	public void RequestBuildersMakeAMethodCall()
	{
		var scalars = new OrderedDictionary { { "id", 7 }, { "name", "a<b&c" }, { "rate", 1.5f } };
		OrderedDictionary[] rows = XmlRpcRequest.AddValueTable( new OrderedDictionary[0], new OrderedDictionary { { "k", "v" } } );
		Assert.Single( rows );
		string xml = XmlRpcRequest.CreateHeader( "Test.call" ) + XmlRpcRequest.CreateValue( scalars )
			+ "<param>" + XmlRpcRequest.CreateValueMixed( scalars, rows ) + "</param>"
			+ XmlRpcRequest.ConvertArray( new[] { "<value><int>9</int></value>" } ) + XmlRpcRequest.CreateFooter();
		var doc = new XmlDocument();
		doc.LoadXml( xml );
		Assert.Equal( "Test.call", doc.SelectSingleNode( "/methodCall/methodName" ).InnerText );
		XmlNodeList param = doc.SelectNodes( "/methodCall/params/param" );
		Assert.Equal( 5, param.Count );
		Assert.Equal( "7", param[0].SelectSingleNode( "value/int" ).InnerText );
		Assert.Equal( "a<b&c", param[1].SelectSingleNode( "value/string" ).InnerText );
		Assert.Equal( "1.5", param[2].SelectSingleNode( "value/float" ).InnerText );
		Assert.Equal( new[] { "7", "a<b&c", "1.5", "" }, param[3].SelectNodes( "value/array/data/value" ).Cast<XmlNode>().Select( v => v.FirstChild.Name == "array" ? "" : v.InnerText.Trim() ) );
		Assert.Equal( "v", param[3].SelectSingleNode( "value/array/data/value/array/data/value/array/data/value/string" ).InnerText );
		Assert.Equal( "9", param[4].SelectSingleNode( "value/array/data/value/int" ).InnerText );
	}

	// XmlRpcAnalyze: arrays are cut out by position counting nested ones, a nil stands for an empty
	// array; values come as int for <int> and as raw text otherwise.
	[Fact]
	public void ReaderFindsArraysAndValues()
	{
		const string row1 = "<value><array><data><value><int>1</int></value><value><string>a&amp;b</string></value></data></array></value>";
		const string row2 = "<value><array><data><value><int>2</int></value><value><string>c</string></value></data></array></value>";
		const string list = "<value><array><data>" + row1 + row2 + "</data></array></value>";
		string xml = "<?xml version=\"1.0\"?><methodResponse><params><param><value><array><data><value><int>5</int></value>"
			+ "<value><nil/></value>" + list + "</data></array></value></param></params></methodResponse>";
		string outer = XmlRpcAnalyze.GetArrayString( xml, 0 );
		Assert.StartsWith( "<value><array><data><value><int>5</int>", outer );
		Assert.True( XmlRpcAnalyze.IsNullArray( outer, 1 ) );
		Assert.Null( XmlRpcAnalyze.GetArrayString( outer, 0 ) );
		Assert.Equal( list, XmlRpcAnalyze.GetArrayString( outer, 1 ) );

		object[,] first = XmlRpcAnalyze.GetValueFromArrayString( list, 2 );
		Assert.Equal( new object[] { 1, "a&amp;b" }, new[] { first[0, 0], first[0, 1] } );
		object[,] all = XmlRpcAnalyze.GetValueArrayFromArrayString( list, 2 );
		Assert.Equal( 2, all.GetLength( 0 ) );
		Assert.Equal( new object[] { 2, "c" }, new[] { all[1, 0], all[1, 1] } );

		OrderedDictionary simple = XmlRpcAnalyze.AnalyzeSimpleValue( "<methodResponse><params><param><value><string>Nothing</string></value></param></params></methodResponse>" );
		Assert.Equal( new object[] { "Nothing" }, simple.Values.Cast<object>() );
	}
}
