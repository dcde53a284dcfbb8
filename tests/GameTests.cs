/*
 * Drives game states by clicking the scene's event buttons and checks the resulting state, high
 * score and time scale. Listener objects added at run time record the events they receive. Their
 * shared lists show both which events were delivered and in what order.
 */
using System.Reflection;
using LorvaTor;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	[Fact]
	public void EventButtonsDeliverTheirEvents()
	{
		Run("wait 0.1");
		// This listener is added after the first wait, so it misses the core-loop Awake and Start
		// events. It also ignores OnGame_Start, since it implements only ad and core-loop events.
		Listener listener = new GameObject("Listener").AddComponent<Listener>();
		Run("click OnGame_Start", "click OnAds_RewardVideoShown", "click OnCoreLoop_End");
		Assert.Equal(eGameState.Playing, Game.GameState);
		Assert.Equal(new[] { "Listener OnAds_RewardVideoShown", "Listener OnCoreLoop_End" }, listener.Events);
	}

	[Fact]
	public void AnUnknownFunctionNameLogsAndKeepsThePreviousListener()
	{
		Run("wait 0.1");
		GameLoopEventsBehaviour button = Get<GameLoopEventsBehaviour>("OnGame_Pause");
		button.FunctionName = "Unknown";
		// The handler is private on ButtonBehaviour, so reflection calls it to re-bind the button
		// after its function name changed.
		typeof(ButtonBehaviour).GetMethod("onButtonActionChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, null);
		Assert.Contains("ButtonBehaviour not set on GameObject: OnGame_Pause", Log);
		Run("click OnGame_Pause");
		// The button still pauses, which shows that it kept its earlier handler.
		Assert.Equal(eGameState.Paused, Game.GameState);
	}

	static Listener addListener(string i_Name, int i_Order)
	{
		// The holder is made inactive before the component is added and reactivated once Order is
		// set. The stub's AddComponent therefore sends Awake and OnEnable only after Order has its
		// value.
		GameObject holder = new GameObject(i_Name);
		holder.SetActive(false);
		Listener listener = holder.AddComponent<Listener>();
		listener.Order = i_Order;
		holder.SetActive(true);
		return listener;
	}

	[Fact]
	public void EventsReachTheLowestExecutionOrderFirstAndOnlyWhileEnabled()
	{
		Listener late = addListener("Late", 0), early = addListener("Early", -1), disabled = addListener("Disabled", -2);
		// All three share one list, so the assert sees the combined delivery order.
		early.Events = disabled.Events = late.Events;
		disabled.enabled = false;
		Run("wait 0.1");
		// Early (-1) comes before Late (0) for Awake and again for Start. Disabled (-2), though
		// lowest, records nothing.
		Assert.Equal(new[] { "Early OnCoreLoop_Awake", "Late OnCoreLoop_Awake", "Early OnCoreLoop_Start", "Late OnCoreLoop_Start" }, late.Events);
	}

	[Fact]
	public void PauseStopsTimeAndUnpauseRestartsIt()
	{
		Run("wait 0.1", "click OnGame_Start", "click OnGame_Pause");
		Assert.Equal((eGameState.Paused, 0f), (Game.GameState, Time.timeScale));
		Run("click OnGame_UnPause");
		Assert.Equal((eGameState.Playing, 1f), (Game.GameState, Time.timeScale));
	}

	[Fact]
	public void PreOverOffersAContinueWhileOneIsLeftAndElseEndsTheGame()
	{
		Run("wait 0.1", "click OnGame_Start", "click OnGame_OnGamePreOver", "wait 0.5");
		Assert.Equal(eGameState.PreOver, Game.GameState);
		Assert.Equal((1f, true), (Get<CanvasGroup>("Screen_Continue3").alpha, Get<CanvasGroup>("Screen_Continue3").interactable));
		// With the used continues raised to the maximum, none is left, so the next pre-over ends
		// the game.
		Game.CurrContinuesAmount = Game.MaxContinuesAmount;
		Run("click OnGame_OnGamePreOver");
		Assert.Equal(eGameState.GameOver, Game.GameState);
	}

	[Theory]
	[InlineData(5, 5)]
	[InlineData(2, 3)]
	public void GameOverKeepsTheHigherScore(int i_Score, int i_HighScore)
	{
		Run("wait 0.1", "click OnGame_Start");
		Level.Score = i_Score;
		Level.HighScore = 3;
		// The high score starts at 3: a score of 5 replaces it, a score of 2 leaves 3.
		Run("click OnGame_OnGameOver");
		Assert.Equal(i_HighScore, Level.HighScore);
	}
}
