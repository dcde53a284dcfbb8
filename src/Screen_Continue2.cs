using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor;
using Sirenix.Utilities;
using Sirenix.OdinInspector;

/// <summary>
/// Countdown continue screen: if the bar empties or close is pressed the game ends, otherwise
/// closing after a reward video continues.
/// </summary>
public class Screen_Continue2 : MenuScreenBase
{
	[NotNull]
	public Button AdsVideoButton;
	public float ProgressBarDuration = 5f;
	[NotNull]
	public Image ProgressBar;
	private bool PressedClose;

	protected override void SetRefs()
	{
		base.SetRefs();
		AdsVideoButton = transform.FindDeepChild("Ads Video Button").GetComponent<Button>();
		ProgressBar = transform.FindDeepChild("Progress Bar").GetComponent<Image>();
	}

	protected override void Init()
	{
		base.Init();
	}

	public override void Open()
	{
		base.Open();
		PressedClose = false;
		ProgressBar.fillAmount = 1f;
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
		// SetUpdate(true) runs the countdown on unscaled time so it still drains while the game is
		// paused.
		ProgressBar.DOFillAmount(0, ProgressBarDuration).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
		{
			PressedClose = true;
			Close();
		});
	}

	protected override void OnScreenCloseEnd()
	{
		base.OnScreenCloseEnd();
		// Only a close not caused by the close button or the timer counts as a continue.
		if (!PressedClose)
		{
			GameManager.OnGame_Continue();
		}
		else
		{
			GameManager.OnGame_OnGameOver();
		}
		PressedClose = false;
	}

	public void NoContinue()
	{
		GameManager.OnGame_OnGameOver();
	}

	/// <summary>
	/// The bar is stopped before the ad so it cannot expire and end the game during the video.
	/// </summary>
	public void ContinueWithVideo()
	{
		PauseProgressBar();
		Managers.Instance.Global.Ads.ShowRewardVideo((i_Network) => {
				Close();
		});
	}

	private void PauseProgressBar()
	{
		ProgressBar.DOKill();
	}
	
}
