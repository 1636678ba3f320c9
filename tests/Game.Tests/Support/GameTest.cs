// Test support: each test starts from an empty engine, a fresh save folder and the host's build
// settings, with the server stand-in answering on loopback; the client is pointed at it as the host does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

public abstract class GameTest : IDisposable
{
	protected readonly string m_DataPath;
	protected readonly GameServer m_Server;

	protected GameTest()
	{
		m_DataPath = Path.Combine( Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString( "N" ) );
		Environment.SetEnvironmentVariable( "GAME_PERSISTENT_DATA_PATH", m_DataPath );
		EngineHost.Reset();
		Program.RegisterBuildSettings();
		m_Server = new GameServer();
		// The quest replies carry coins in the client's own Crypt form.
		m_Server.EncodeCoin = coin => { Crypt c = new Crypt(); byte[] iv = c.GetNewIV(); return new[] { c.EncodeForNetwork( coin, iv ), Crypt.ToHexString( iv ) }; };
		m_Server.DecodeCoin = ( coin, iv ) => new Crypt().DecodeToIntForNetwork( coin, iv );
		m_Server.Start();
	}

	public virtual void Dispose()
	{
		// The pause bits are static: the ones a quest left set are cleared as the next quest
		// scene's Awake would.
		PauseManager.SetPause( false, 1022 );
		// The friend tutorial's done flag is kept in a static, read once from the save data: cleared
		// with the save data.
		typeof( FriendTutorial ).GetField( "m_IsFinish", BindingFlags.NonPublic | BindingFlags.Static ).SetValue( null, false );
		EngineHost.Reset();
		m_Server.Dispose();
		try { Directory.Delete( m_DataPath, true ); } catch( IOException ) { }
	}

	// What the startup scene leaves (the asset loader with the permanent assets, the resident
	// layer), pointed at the server stand-in as the host does.
	protected void CreateResident()
	{
		UnityEngine.Object.Instantiate( Resources.Load( "AssetBundleLoader" ) ).name = "AssetBundleLoader";
		LoadAssetBundle.Instance.StartCoroutine( LoadAssetBundle.Instance.LoadParmanentAssetAndroid() );
		EngineHost.Step();
		ResidentObject.Create();
		Program.SetInspectorValues( m_Server.Url );
		EngineHost.Step();
	}

	// Behind the title: the master data read (as the title's asset step does), a new user registered
	// and logged in through the client's own requests, the player data read from the replies.
	protected PlayerData LoginNewUser( string name = "Alice" )
	{
		CreateResident();
		DataManager.Instance().ReloadDatabase();
		PlatformsUnity.Instance.userName = "user-" + name;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlRegisterPlatforms( name ) ) );
		PlayerData player = DataManager.Instance().playerData;
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		return player;
	}

	// Behind the title with a deck of the given cards (the first leads; by default the partner
	// card alone), a quest on stage 1 started as the quest page does: its deck and quest data, the
	// start request. user changes the server's account before the login that reads it.
	protected PlayerData StartStageOneQuest( Action<GameServer.User> user = null, params int[] deck )
	{
		if( deck.Length == 0 ) deck = new[] { 100101 };
		PlayerData player = LoginNewUser();
		if( user != null ) user( m_Server.GetUser( player.userId ) );
		for( int i = 0; i < deck.Length; i++ )
		{
			int card = deck[i], leader = i == 0 ? 1 : 0;
			Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlAddCard( card, leader ) ) );
		}
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlLogin( player.userId, player.password ) ) );
		// The other cards go into the next slots of deck 1, which is saved as the deck page saves it.
		for( int i = 1; i < deck.Length; i++ )
			DataManager.Instance().deckDataManager.SetDeckData( 1, player.cardData.First( c => c.uniqueId > 0 && c.databaseCard.cardId == deck[i] ).uniqueId, i + 1, 2, 1 );
		if( deck.Length > 1 ) Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlDeckSet() ) );
		DataManager.Instance().deckDataManager.SetSelectedDeck();
		QuestData data = new QuestData();
		data.databaseArea = DatabaseArea.Load( "database/area" )[0];
		data.databaseStage = DatabaseStage.Load( "database/stage/stage000001" )[0];
		DataManager.Instance().CreateQuestData( data );
		DataManager.Instance().CreateBossDataManager();
		DataManager.Instance().questManager.questData.SetQuestDrop();
		Assert.True( Send( () => AppNetworkManager.Instance().RequestXmlQuestStart( 1, 0 ) ) );
		return player;
	}

	// The child of the object found by parent's path that has the given name (a dialog or page that
	// is named after its prefab path, which Find would read as a path).
	protected static GameObject Child( string parent, string name )
	{
		Transform p = GameObject.Find( parent ).transform;
		for( int i = 0; i < p.childCount; i++ )
			if( p.GetChild( i ).name == name ) return p.GetChild( i ).gameObject;
		return null;
	}

	// Runs frames until cond holds; each frame also lets a little real time pass, for the
	// replies that come over loopback meanwhile.
	protected static bool RunUntil( Func<bool> cond, int maxFrames = 600 )
	{
		return EngineHost.RunUntil( () => { Thread.Sleep( 1 ); return cond(); }, maxFrames );
	}

	// Taps the middle of the screen, again each time the last tap is over, until cond holds: a player
	// tapping on through the steps that wait for a tap anywhere.
	protected static bool TapUntil( Func<bool> cond, int maxFrames = 600 )
	{
		return RunUntil( () => {
			if( cond() ) return true;
			if( Input.touchCount == 0 ) EngineHost.Tap( new Vector2( Screen.width / 2, Screen.height / 2 ) );
			return false; }, maxFrames );
	}

	// Sends one request through the client and runs frames until its reply is read;
	// true when the client took it as a success.
	protected static bool Send( Action request )
	{
		AppNetworkManager network = AppNetworkManager.Instance();
		network.ResetValue();
		request();
		Assert.True( RunUntil( () => network.nextSequenceOK || network.nextSequenceNG, 3000 ), "no reply read" );
		bool ok = network.nextSequenceOK;
		network.ResetValue();
		return ok;
	}
}
