/*
 * Holds the game state, mode and continue count, and turns each game-loop call into a state change
 * followed by the matching LifeCycleManager event, so listeners see the new state. It reaches
 * LevelManager and the remote settings through the manager properties it inherits. It implements
 * only the core-loop interface, so its own game-loop events never come back to it. The core loop's
 * Start resets the game to Idle. The number of continues allowed per game comes from the remote
 * value MaxContinueAmount.
 */
using System;
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Keeps the game's state. Each OnGame_ method sets its state and then raises its event
    /// through LifeCycleManager.
    /// </summary>
    public class GameManager : LifeCycleAttacher, ICoreLoopEvents
    {
        [Serializable]
        public class GameRefs
        {
            public Ball Ball;
            public MenuScreenBase ContinueScreen;
        }

        #region Members
        public GameRefs Refs;
        public eGameState GameState;
        public eGameMode GameMode;
        public int CurrContinuesAmount;

        /// <summary>
        /// Read on every access, so a newly fetched remote value applies at the next pre-over.
        /// </summary>
        public int MaxContinuesAmount { get { return RemoteSettingsManager.FirebaseRemoteConfig.MaxContinueAmount; } }
        #endregion

        #region CoreLoop
        public void OnCoreLoop_Awake()
        {
        }

        public void OnCoreLoop_Start()
        {
            OnGame_Reset();
        }

        public void OnCoreLoop_End()
        {
        }

        public void OnCoreLoop_Reset()
        {
        }
        #endregion

        #region GameLoop
        public void OnGame_Reset()
        {
            GameState = eGameState.Idle;
            CurrContinuesAmount = 0;
            // Score lives on LevelManager, reached through the inherited property; clearing it
            // here starts the next game from zero.
            LevelManager.Score = 0;
            Singleton<LifeCycleManager>.Instance.OnGame_Reset();
        }

        public void OnGame_ModeSelection(eGameMode i_GameMode)
        {
            GameMode = i_GameMode;
            Singleton<LifeCycleManager>.Instance.OnGame_ModeSelection(i_GameMode);
        }

        public void OnGame_Start()
        {
            GameState = eGameState.Playing;
            Singleton<LifeCycleManager>.Instance.OnGame_Start();
        }

        public void OnGame_Pause()
        {
            GameState = eGameState.Paused;
            // A time scale of 0 stops scaled time, while unscaled timers such as the gift
            // countdown keep running; OnGame_UnPause restores 1.
            Time.timeScale = 0;
            Singleton<LifeCycleManager>.Instance.OnGame_Pause();
        }

        public void OnGame_UnPause()
        {
            GameState = eGameState.Playing;
            Time.timeScale = 1;
            Singleton<LifeCycleManager>.Instance.OnGame_UnPause();
        }

        /// <summary>
        /// Offers the continue screen while a continue is left, else ends the game.
        /// </summary>
        public void OnGame_OnGamePreOver()
        {
            GameState = eGameState.PreOver;
            Singleton<LifeCycleManager>.Instance.OnGame_OnGamePreOver();
            // With the default MaxContinueAmount of 1, the first pre-over has 0 < 1 and opens the
            // continue screen; after OnGame_Continue raises the count to 1, the next pre-over ends
            // the game.
            if (CurrContinuesAmount < MaxContinuesAmount)
                Refs.ContinueScreen.Open();
            else
                OnGame_OnGameOver();
        }

        public void OnGame_Continue()
        {
            // Counts the continues used in this game; only OnGame_Reset sets it back to 0.
            CurrContinuesAmount++;
            GameState = eGameState.Playing;
            Singleton<LifeCycleManager>.Instance.OnGame_Continue();
        }

        public void OnGame_OnGameOver()
        {
            GameState = eGameState.GameOver;
            // The high score is settled before the event, so game-over listeners read the new
            // value: a score of 12 over a high score of 9 makes it 12, and a tie leaves it
            // unchanged.
            if (LevelManager.Score > LevelManager.HighScore)
                LevelManager.HighScore = LevelManager.Score;
            Singleton<LifeCycleManager>.Instance.OnGame_OnGameOver();
        }

        public void ContinueFromHighScore()
        {
            // Replaces the score with the high score and resumes play; the continue count and the
            // mode stay as they are.
            LevelManager.Score = LevelManager.HighScore;
            OnGame_Start();
        }
        #endregion
    }
}
