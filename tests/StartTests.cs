/*
 * Startup tests that advance scene time with Run("wait ...") and call scene objects with "invoke",
 * then check the log and the game state. Remote settings reach listeners at the timeout, between
 * 9.9 and 10.1 seconds, with the local default of 6. When a server is set, they arrive instead
 * between 2 and 2.1 seconds, and the timeout never fires. Firebase values arrive between 0.9 and
 * 1.1 seconds whether or not its server is up. The scene tests cover unload, reload, simulated
 * loading and a missing main scene.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using LorvaTor;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using FirebaseServer = Firebase.RemoteConfig.FirebaseRemoteConfig;

public class StartTests : SceneTest
{
	static RemoteSettingsManager Remote { get { return Managers.Instance.Global.RemoteSettings; } }

	[Fact]
	public void StartLoadsTheMainSceneAndRunsTheCoreLoop()
	{
		Run("wait 0.1");
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
		Assert.Contains("OnCoreLoop_Start", Log);
		// After startup the Screen_Continue3 group is hidden (alpha 0) and the game is Idle.
		Assert.Equal(0, Get<CanvasGroup>("Screen_Continue3").alpha);
		Assert.Equal(eGameState.Idle, Game.GameState);
	}

	[Fact]
	public void WithoutAServerListenersGetTheLocalDefaultsAtTheTimeout()
	{
		// This stops just short of the timeout, to show nothing has reached the listeners yet.
		Run("wait 9.9");
		Assert.DoesNotContain("OnRemote_SettingsUpdate", Log);
		Run("wait 0.2");
		Assert.Contains("OnRemote_SettingsUpdate Timeout", Log);
		Assert.Equal(6, Remote.GameRemoteSettings.InterstitialGameOverCounter);
	}

	[Fact]
	public void AServerUpdateReachesListenersTwoSecondsLaterInsteadOfTheTimeout()
	{
		// The server values are set before any time passes, so the first fetch sees them.
		RemoteSettings.Server = new Dictionary<string, object> { { "InterstitialGameOverCounter", 3 } };
		Run("wait 2");
		Assert.DoesNotContain("ServerUpdate", Log);
		Run("wait 0.1");
		Assert.Contains("OnRemote_SettingsUpdate ServerUpdate", Log);
		Assert.Equal(3, Remote.GameRemoteSettings.InterstitialGameOverCounter);
		// This runs well past the timeout to show the server update cancelled it.
		Run("wait 10");
		Assert.DoesNotContain("Timeout", Log);
	}

	[Fact]
	public void IsAmazingEnabledOnTheServerQuitsTheApp()
	{
		// Three seconds is enough to pass the two-second server delay.
		RemoteSettings.Server = new Dictionary<string, object> { { "IsAmazingEnabled", true } };
		Run("wait 3");
		Assert.True(Engine.HasQuit);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FirebaseValuesReachTheConfigAndListenersASecondAfterTheFetch(bool i_IsServerUp)
	{
		if (i_IsServerUp)
			FirebaseServer.Server = new Dictionary<string, object> { { "MaxContinueAmount", "3" } };
		Run("wait 0.9");
		// The trailing space matches the event whatever bool follows it; the bool is then written
		// as "True" or "False".
		Assert.DoesNotContain("OnRemote_FirebaseUpdate ", Log);
		Run("wait 0.2");
		Assert.Contains("OnRemote_FirebaseUpdate " + i_IsServerUp, Log);
		// With no server the local default of 1 stays in place.
		Assert.Equal(i_IsServerUp ? 3 : 1, Game.MaxContinuesAmount);
	}

	[Fact]
	public void UnloadEndsTheCoreLoopAndReloadLoadsTheMainSceneAgain()
	{
		Run("wait 0.1", "invoke GameSceneManager UnLoadMainScene", "wait 0.1");
		Assert.False(SceneManager.GetSceneByName("Main").IsValid());
		Assert.Contains("OnCoreLoop_End", Log);
		Run("invoke GameSceneManager ReloadMainScene", "wait 0.1");
		Assert.True(SceneManager.GetSceneByName("Main").IsValid());
		// The core loop starts once on the first load and once more on the reload.
		Assert.Equal(2, Regex.Matches(Log, "OnCoreLoop_Start").Count);
		SceneManager.LoadScene("Level", LoadSceneMode.Additive);
		// UnLoadScene is a non-public method on the base class, called here with "Level", false
		// and null; it removes only Level and leaves Main loaded.
		MethodInfo unLoadScene = typeof(GameSceneManagerBase).GetMethod("UnLoadScene", BindingFlags.NonPublic | BindingFlags.Instance);
		unLoadScene.Invoke(Get<GameSceneManager>("GameSceneManager"), new object[] { "Level", false, null });
		Assert.Equal((true, false), (SceneManager.GetSceneByName("Main").IsValid(), SceneManager.GetSceneByName("Level").IsValid()));
	}

	[Fact]
	public void ASimulatedLoadSkipsTheSceneButStillStartsTheCoreLoop()
	{
		// This is set before any time passes, so startup takes the simulated path.
		Get<GameSceneManager>("GameSceneManager").IsOnlySimulateLoad = true;
		Run("wait 0.1");
		Assert.False(SceneManager.GetSceneByName("Main").IsValid());
		Assert.Contains("OnCoreLoop_Start", Log);
	}

	[Fact]
	public void AMissingMainSceneSendsACriticalEventAndNeverStarts()
	{
		// With no additive scene name the main scene is null, so a Critical analytics event is
		// sent and the core loop never starts.
		GlobalConfig<GameSettings>.Instance.SceneSelection.AdditiveScene = "";
		Run("wait 0.1");
		Assert.Contains("GoogleAnalyticsV4 event: Critical / MainScene is Null", Log);
		Assert.DoesNotContain("OnCoreLoop_Start", Log);
	}
}
