// Test support: each test starts from an empty engine, a fresh save folder and the host's build
// settings, with the server stand-in answering on loopback; the client is pointed at it as the host does.
using System;
using System.IO;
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
		m_Server.Start();
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		m_Server.Dispose();
		try { Directory.Delete( m_DataPath, true ); } catch( IOException ) { }
	}

	// The resident layer (as every scene manager's Awake makes it), pointed at the server stand-in.
	protected void CreateResident()
	{
		ResidentObject.Create();
		Program.SetInspectorValues( m_Server.Url );
		EngineHost.Step();
	}

	protected static bool RunUntil( Func<bool> cond, int maxFrames = 600 )
	{
		return EngineHost.RunUntil( cond, maxFrames );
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
