/*
 * Timed revive prompt that slides in from EndPos while its background fades in, then drains a
 * progress bar over ProgressBarDuration. An empty bar or the close button sets PressedClose, and
 * the end of the close animation then reports game over; a finished reward video closes without
 * that flag, so the game continues. Open and Close replace the base animations rather than calling
 * them.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor;
using Sirenix.Utilities;
using Sirenix.OdinInspector;

public class Screen_Continue3 : MenuScreenBase
{
	[NotNull]
	public Button AdsVideoButton;
	public float ProgressBarDuration = 5f;
	[NotNull]
	public Image ProgressBar;
	private bool PressedClose;
	public float EndPos;
	public Image Background;
	private Color m_BackgroundOriginalColor;
	private Vector3 m_OriginalPos;

	protected override void SetRefs()
	{
		base.SetRefs();
		AdsVideoButton = transform.FindDeepChild("Ads Video Button").GetComponent<Button>();
		ProgressBar = transform.FindDeepChild("Progress Bar").GetComponent<Image>();
	}

	protected override void Init()
	{
		base.Init();
		// Saved once so each Open can put the panel back before sliding it in.
		m_OriginalPos = transform.position;
		m_BackgroundOriginalColor = Background.color;
	}

	public override void Open()
	{
		PressedClose = false;
		ProgressBar.fillAmount = 1f;
		OnScreenOpenStart();
		gameObject.SetActive(true);

		// Every channel is zero, so the background starts fully transparent and tweens back to its
		// saved color.
		Background.color = Color.black * 0;
		Background.DOColor(m_BackgroundOriginalColor, ScreenAnimationInDuration);

		CanvasGroup.alpha = 1f;
		Screen.localScale = Vector3.one;
		Screen.position = m_OriginalPos;
		// From() tweens from EndPos to the restored position; the countdown starts only when this
		// slide finishes.
		Screen.DOMoveY(EndPos, ScreenAnimationInDuration).From().SetEase(ScreenEaseIn).OnComplete(OnScreenOpenEnd);
	}

	public override void Close()
	{
		OnScreenCloseStart();
		CanvasGroup.interactable = false;
		Screen.DOMoveY(EndPos, ScreenAnimationOutDuration).SetEase(ScreenEaseOut).OnComplete(OnScreenCloseEnd);
		Background.DOFade(0f, ScreenAnimationOutDuration);
	}

	protected override void GamePlayReset()
	{
		base.GamePlayReset();
		AdsVideoButton.onClick.RemoveAllListeners();
		AdsVideoButton.onClick.AddListener(ContinueWithVideo);
		// Earlier listeners are removed first, so each reset does not add another handler.
		// Stopping the bar here stops the countdown's OnComplete from firing a second Close.
		CloseButton.onClick.RemoveAllListeners();
		CloseButton.onClick.AddListener(Close);
		CloseButton.onClick.AddListener(() =>
		{
			PauseProgressBar();
			PressedClose = true;
		});
	}

	protected override void OnScreenOpenEnd()
	{
		base.OnScreenOpenEnd();
		// SetUpdate(true) runs the drain on unscaled time, so a zero time scale does not stop it.
		ProgressBar.DOFillAmount(0, ProgressBarDuration).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
		{
			PressedClose = true;
			Close();
		});
	}

	protected override void OnScreenCloseEnd()
	{
		base.OnScreenCloseEnd();
		if (!PressedClose)
		{
			GameManager.OnGame_Continue();
		}
		else
		{
			// The current continue count is set to the maximum before game over is reported.
			GameManager.CurrContinuesAmount = GameManager.MaxContinuesAmount;
			GameManager.OnGame_OnGameOver();
		}
		PressedClose = false;
	}

	public void ContinueWithVideo()
	{
		PauseProgressBar();
		Managers.Instance.Global.Ads.ShowRewardVideo((i_Network) =>
		{
			Close();
		}, "Revive");
	}

	private void PauseProgressBar()
	{
		ProgressBar.DOKill();
	}

}
