/*
 * Shows and hides a menu screen with scale tweens, driven by the core and game loop events.
 * OnCoreLoop_Awake fills the references that Open and Close use, so it must run first; each of
 * them calls a start hook, tweens the Screen child's scale and calls an end hook when the tween
 * completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor
{
    /// <summary>
    /// A menu screen: hidden at the core loop's awake, it stays active so that it keeps its
    /// events. Open scales its Screen up from zero, Close scales it back down.
    /// </summary>
    public abstract class MenuScreenBase : LifeCycleAttacher, ICoreLoopEvents, IGameLoopEvents
    {
        #region Members
        public float ScreenAnimationInDuration = 0.3f;
        public float ScreenAnimationOutDuration = 0.3f;
        public Ease ScreenEaseIn = Ease.OutBack;
        public Ease ScreenEaseOut = Ease.InBack;
        public CanvasGroup CanvasGroup;
        public Transform Screen;
        public Button CloseButton;
        #endregion

        #region Screen
        /// <summary>
        /// Looks the parts up by child name below this object and overwrites any values set in the
        /// inspector, so renamed children need an override.
        /// </summary>
        protected virtual void SetRefs()
        {
            CanvasGroup = GetComponent<CanvasGroup>();
            Screen = transform.FindDeepChild("Screen");
            CloseButton = transform.FindDeepChild<Button>("Close Button");
        }

        protected virtual void Init()
        {
            // Clearing first keeps a repeated Init from adding Close twice, which would run it
            // twice per click.
            CloseButton.onClick.RemoveAllListeners();
            CloseButton.onClick.AddListener(Close);
        }

        public virtual void Open()
        {
            OnScreenOpenStart();
            gameObject.SetActive(true);
            CanvasGroup.alpha = 1f;
            // Starting at zero makes the screen always grow from nothing; with the default OutBack
            // it overshoots to about 1.1 near 58% of the duration before settling at one.
            Screen.localScale = Vector3.zero;
            Screen.DOScale(Vector3.one, ScreenAnimationInDuration).SetEase(ScreenEaseIn).OnComplete(OnScreenOpenEnd);
        }

        public virtual void Close()
        {
            OnScreenCloseStart();
            // Input stays off through the shrink and comes back only in OnScreenOpenEnd.
            CanvasGroup.interactable = false;
            Screen.DOScale(Vector3.zero, ScreenAnimationOutDuration).SetEase(ScreenEaseOut).OnComplete(OnScreenCloseEnd);
        }

        protected virtual void OnScreenOpenStart()
        {
        }

        /// <summary>
        /// Overrides must call this base, or the screen never becomes interactive.
        /// </summary>
        protected virtual void OnScreenOpenEnd()
        {
            CanvasGroup.interactable = true;
        }

        protected virtual void OnScreenCloseStart()
        {
        }

        protected virtual void OnScreenCloseEnd()
        {
            CanvasGroup.alpha = 0f;
        }

        /// <summary>
        /// Runs on every OnGame_Reset.
        /// </summary>
        protected virtual void GamePlayReset()
        {
        }
        #endregion

        #region CoreLoop
        public virtual void OnCoreLoop_Awake()
        {
            SetRefs();
            Init();
            CanvasGroup.alpha = 0f;
            CanvasGroup.interactable = false;
        }

        public virtual void OnCoreLoop_Start() { }
        public virtual void OnCoreLoop_End() { }
        public virtual void OnCoreLoop_Reset() { }
        #endregion

        #region GameLoop
        public virtual void OnGame_Reset()
        {
            GamePlayReset();
        }

        public virtual void OnGame_ModeSelection(eGameMode i_GameMode) { }
        public virtual void OnGame_Start() { }
        public virtual void OnGame_Pause() { }
        public virtual void OnGame_UnPause() { }
        public virtual void OnGame_Continue() { }
        public virtual void OnGame_OnGamePreOver() { }
        public virtual void OnGame_OnGameOver() { }
        #endregion
    }
}
