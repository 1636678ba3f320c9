using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	// The logo (build index 0) loads build index 1 after its waits; startup loads the
	// AssetBundleLoader prefab and the permanent assets, makes the resident objects and loads the title.
	[Fact]
	public void LogoThenStartupReachTheTitle()
	{
		EngineHost.LoadScene( 0 );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.START_UP, 400 ) );
		Assert.True( Time.time >= 4.5f );
		Assert.True( RunUntil( () => Application.loadedLevelName == GameLoader.TITLE, 300 ) );
		Assert.NotNull( GameObject.Find( "AssetBundleLoader" ).GetComponent<LoadAssetBundle>() );
		foreach( string name in new[] { "data_manager", "network_manager", "game_loader", "touch_effect", "resident_object" } )
			Assert.NotNull( GameObject.Find( name ) );
	}
}
