/*
 * Gives every test a fresh scene and a readable log, plus short helpers for running host commands
 * and finding components by path. Engine and console state are global, so the assembly attribute
 * runs tests one at a time and construction and Dispose both reset the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using LorvaTor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on the example's scene, built as the program builds it, with the console
/// captured.
/// </summary>
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// The real console is kept so Dispose can put it back.
	/// </summary>
	readonly TextWriter m_Console = Console.Out;
	readonly StringWriter m_Output = new StringWriter();

	protected SceneTest()
	{
		// The console is redirected before the scene is built, so anything logged during the build
		// lands in Log.
		Console.SetOut(m_Output);
		Engine.Reset();
		Host.BuildScene();
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		// Resetting again leaves no objects or events of this test for the next one.
		Engine.Reset();
	}

	protected string Log { get { return m_Output.ToString(); } }
	/// <summary>
	/// These are read through the singleton on each use, so they follow the scene built for the
	/// current test.
	/// </summary>
	protected static GameManager Game { get { return Managers.Instance.Global.Game; } }
	protected static LevelManager Level { get { return Managers.Instance.Global.Level; } }

	protected static void Run(params string[] i_Commands)
	{
		foreach (string command in i_Commands)
			Host.Execute(command);
	}

	protected static T Get<T>(string i_Path) { return Host.Find(i_Path).GetComponent<T>(); }
}

/// <summary>
/// Records, as "name event", the events it is delivered.
/// </summary>
public class Listener : LifeCycleAttacher, IAdsEvents, ICoreLoopEvents
{
	public List<string> Events = new List<string>();
	public int Order;

	/// <summary>
	/// GameTests expects a lower Order to be delivered first.
	/// </summary>
	protected override int GetExecutionOrder() { return Order; }
	/// <summary>
	/// CallerMemberName supplies the calling handler's name, giving entries such as "Early
	/// OnCoreLoop_Awake".
	/// </summary>
	void record([CallerMemberName] string i_Event = null) { Events.Add(name + " " + i_Event); }

	public void OnAds_BannerShown(string i_AdNetwork, bool i_Success) { record(); }
	public void OnAds_InterstitialShown(string i_AdNetwork, bool i_Success) { record(); }
	public void OnAds_RewardVideoShown(string i_AdNetwork, bool i_Success) { record(); }
	public void OnCoreLoop_Awake() { record(); }
	public void OnCoreLoop_Start() { record(); }
	public void OnCoreLoop_End() { record(); }
	public void OnCoreLoop_Reset() { record(); }
}
