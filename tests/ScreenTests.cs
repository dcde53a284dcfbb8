/*
 * Exercises the continue, about and gift screens through host commands. Screens are opened by
 * "Open" clicks, their buttons are clicked, and the tests check texts, fill amounts, game state
 * and the captured OpenURL log lines. Remote settings and stored diamonds are set before the first
 * wait, so they are in place when frames start to run.
 */
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using FirebaseServer = Firebase.RemoteConfig.FirebaseRemoteConfig;

public class ScreenTests : SceneTest
{
	const string k_FromHighest = "Screen_ContinueFromHighestLevel/";

	[Fact]
	public void Continue2BarRunsOutInFiveSecondsIntoGameOver()
	{
		Run("wait 0.1", "click OnGame_Start", "click Open Screen_Continue2", "wait 5.2");
		// After 5.2 s the bar is nearly but not fully empty and the game still plays. The game
		// ends only within the next 0.5 s.
		Assert.InRange(Get<Image>("Screen_Continue2/Progress Bar").fillAmount, 0.001f, 0.05f);
		Assert.Equal(eGameState.Playing, Game.GameState);
		Run("wait 0.5");
		Assert.Equal(eGameState.GameOver, Game.GameState);
	}

	[Fact]
	public void Continue2VideoContinuesAndCloseEndsTheGame()
	{
		Run("wait 0.1", "click OnGame_Start", "click Open Screen_Continue2", "wait 0.4", "click Screen_Continue2/Ads Video Button", "wait 0.4");
		// Watching the video uses one continue and keeps the game running.
		Assert.Equal((1, eGameState.Playing), (Game.CurrContinuesAmount, Game.GameState));
		Run("click Open Screen_Continue2", "wait 0.4", "click Screen_Continue2/Close Button", "wait 0.4");
		Assert.Equal(eGameState.GameOver, Game.GameState);
		// The bar of the closed screen does not run out into the next game.
		Run("click OnGame_Start", "wait 5");
		Assert.Equal(eGameState.Playing, Game.GameState);
	}

	[Fact]
	public void Continue3CloseUsesEveryContinue()
	{
		// The value is given as the string "3", and closing Continue3 is expected to use all three
		// continues.
		FirebaseServer.Server = new Dictionary<string, object> { { "MaxContinueAmount", "3" } };
		Run("wait 0.1", "click OnGame_Start", "click OnGame_OnGamePreOver", "wait 0.4", "click Screen_Continue3/Close Button", "wait 0.4");
		Assert.Equal((3, eGameState.GameOver), (Game.CurrContinuesAmount, Game.GameState));
	}

	[Fact]
	public void ContinueFromHighestLevelCostsAShareOfTheDiamondsAndStartsAtTheHighScore()
	{
		Level.HighScore = 7;
		Run("wait 0.1", "click Open Screen_ContinueFromHighestLevel");
		// The shown price is 26 and the balance after paying is 77, so the stored diamonds were
		// 103 before.
		Assert.Equal("x26", Get<Text>(k_FromHighest + "Diamonds Amount").text);
		Assert.Equal("Level 7", Get<Text>(k_FromHighest + "Level Text").text);
		Run("wait 0.4", "click " + k_FromHighest + "Continue With Diamonds");
		Assert.Equal((77, 7, eGameState.Playing), (Managers.Instance.Global.Storage.StorageData.Diamonds, Level.Score, Game.GameState));
	}

	[Fact]
	public void ContinueFromHighestLevelNeedsDiamondsAndHidesTheVideoWhenVideosAreOff()
	{
		FirebaseServer.Server = new Dictionary<string, object> { { "IsRewardVideosActive", "false" } };
		Managers.Instance.Global.Storage.StorageData.Diamonds = 0;
		Run("wait 0.1", "click Open Screen_ContinueFromHighestLevel", "wait 0.4", "click " + k_FromHighest + "Continue With Diamonds");
		// With no diamonds the click changes nothing, so the game stays Idle. With reward videos
		// off, the video button's object is inactive.
		Assert.Equal(eGameState.Idle, Game.GameState);
		Assert.False(Host.Find(k_FromHighest + "Continue With Video").activeSelf);
	}

	[Fact]
	public void Continue1ShowsScoreAndHighScore()
	{
		Run("wait 0.1");
		Level.Score = 4;
		Level.HighScore = 9;
		Run("click Open Screen_Continue1");
		// Both texts show the plain numbers.
		Assert.Equal(("4", "9"), (Get<Text>("Screen_Continue1/Score Text").text, Get<Text>("Screen_Continue1/HighScore Text").text));
	}

	[Fact]
	public void AboutOpensTheWebsiteAndThreeConsecutiveStoreEntries()
	{
		Run("wait 0.1", "click Screen_About/Website", "click Screen_About/Store", "click Screen_About/Store 2", "click Screen_About/Store 3");
		List<string> stores = GlobalConfig<GameSettings>.Instance.About.PelteNixList.Select(entry => "OpenURL: market://details?id=" + entry.AndroidStoreId).ToList();
		// The OpenURL lines are picked out of the captured console in the order they were logged.
		string[] opened = Log.Split('\n').Where(line => line.StartsWith("OpenURL")).Select(line => line.Trim()).ToArray();
		Assert.Equal("OpenURL: http://www.studio.example/", opened[0]);
		int first = stores.IndexOf(opened[1]);
		// The three store buttons open three consecutive entries, starting wherever the first one
		// landed and wrapping past the end through i % Count.
		Assert.Equal(Enumerable.Range(first, 3).Select(i => stores[i % stores.Count]), opened.Skip(1));
	}

	[Fact]
	public void GiftCountsDownLightsWhenReadyAndResets()
	{
		Gift gift = Get<Gift>("Gift");
		Run("wait 10.1");
		Assert.Equal("00:00:20", gift.Text.text);
		// With 20 s left after 10.1 s the cycle is 30 s, so the fill is about 10 / 30 = 0.333.
		Assert.InRange(gift.Progress.fillAmount, 0.33f, 0.34f);
		Assert.False(gift.Glow.enabled);
		Run("wait 20");
		// At about 30 s the timer reads zero, the bar is full and the glow is on.
		Assert.Equal(("00:00:00", 1f, true), (gift.Text.text, gift.Progress.fillAmount, gift.Glow.enabled));
		// The invoke command calls ResetGiftTime on the Gift object, which turns the glow off
		// again.
		Run("invoke Gift ResetGiftTime");
		Assert.False(gift.Glow.enabled);
	}
}
