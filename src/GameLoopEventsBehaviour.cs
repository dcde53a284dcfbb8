/*
 * Turns the IGameLoopEvents callbacks into button actions that can be picked in the inspector.
 * Each handler forwards to the Game object reached through the Global member of the Managers
 * singleton.
 */
using LorvaTor;
using UnityEngine;

public class GameLoopEventsBehaviour : ButtonBehaviour, IGameLoopEvents
{
    protected override System.Reflection.MethodInfo[] EventMethods
    {
        get
        {
            // Only the interface's own methods are listed, which limits the choices to these
            // game-loop handlers.
            return typeof(IGameLoopEvents).GetMethods();
        }
    }

    public void OnGame_Continue()
    {
        Singleton<Managers>.Instance.Global.Game.OnGame_Continue();
    }

    /// <summary>
    /// When this runs from a button click, i_GameMode is the enum's default value, because the base
    /// class passes null for every argument.
    /// </summary>
    public void OnGame_ModeSelection(eGameMode i_GameMode)
    {
        Singleton<Managers>.Instance.Global.Game.OnGame_ModeSelection(i_GameMode);
    }

    /// <summary>
    /// This is the only virtual handler here, so subclasses can override pre-game-over handling.
    /// </summary>
    public virtual void OnGame_OnGamePreOver()
    {
        Singleton<Managers>.Instance.Global.Game.OnGame_OnGamePreOver();
    }

    public void OnGame_OnGameOver()
    {
        Singleton<Managers>.Instance.Global.Game.OnGame_OnGameOver();
    }

    public void OnGame_Pause()
    {
        Singleton<Managers>.Instance.Global.Game.OnGame_Pause();
    }

    public void OnGame_UnPause()
    {
        Singleton<Managers>.Instance.Global.Game.OnGame_UnPause();
    }

    public void OnGame_Reset()
    {
        Singleton<Managers>.Instance.Global.Game.OnGame_Reset();
    }

    public void OnGame_Start()
    {
        Singleton<Managers>.Instance.Global.Game.OnGame_Start();
    }
}
