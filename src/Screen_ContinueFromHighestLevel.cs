/*
 * Offers to resume from the highest reached level, paid either with a share of the diamond balance
 * or with a reward video, both ending in GameManager.ContinueFromHighScore. Open slides the panel
 * in from EndPos over a fading-in background and writes the cost and level into the labels; Close
 * slides it back out. The button handlers are bound once in Init.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor;
using Sirenix.Utilities;
using Sirenix.OdinInspector;

public class Screen_ContinueFromHighestLevel : MenuScreenBase
{
	#region in inspector
	[Range(0, 100)]
	public float DiamondsPercentageCost = 25;
	[ReadOnly]
	[NotNull]
	public Button ContinueWithDiamondsButton;
	[ReadOnly]
	[NotNull]
	public Button ContinueWithVideoButton;
	[ReadOnly]
	[NotNull]
	public Text DiamondsAmountText;
	[ReadOnly]
	[NotNull]
	public Text LevelText;
	[ShowInInspector]
	[ReadOnly]
	private int DiamondsNeeded 
	{ 
		get 
		{
			// The cost is the part of the balance above floor(balance × (100 −
			// DiamondsPercentageCost × CostMultiplier) / 100); with 200 diamonds, 25 and a
			// multiplier of 1 that is 200 − 150 = 50. Flooring rounds the kept part down, so 3
			// diamonds at 25 cost 3 − 2 = 1.
			return StorageManager.StorageData.Diamonds - Mathf.FloorToInt(StorageManager.StorageData.Diamonds * ((100f - (DiamondsPercentageCost * RemoteSettingsManager.FirebaseRemoteConfig.CostMultiplier)) * 0.01f)); 
		}
	}
	public float EndPos;
	private Vector3 m_OriginalPos;
	public Image Background;
	private Color m_BackgroundOriginalColor;
	private string DiamondsAmountTextFormat = "x{0}";
	#endregion in inspector

	protected override void SetRefs()
	{
		base.SetRefs();
		ContinueWithDiamondsButton = transform.FindDeepChild<Button>("Continue With Diamonds");
		ContinueWithVideoButton = transform.FindDeepChild<Button>("Continue With Video");
		DiamondsAmountText = transform.FindDeepChild<Text>("Diamonds Amount");
		LevelText = transform.FindDeepChild<Text>("Level Text");
	}

	protected override void Init()
	{
		base.Init();
		m_OriginalPos = transform.position;
		m_BackgroundOriginalColor = Background.color;
		// The label's scene text replaces the default format, so it must hold {0} for the amount
		// to appear.
		DiamondsAmountTextFormat = DiamondsAmountText.text;
		ContinueWithDiamondsButton.onClick.RemoveAllListeners();
		ContinueWithDiamondsButton.onClick.AddListener(ContinueWithDiamonds);
		ContinueWithVideoButton.onClick.RemoveAllListeners();
		ContinueWithVideoButton.onClick.AddListener(ContinueWithVideo);
	}

	public override void Open()
	{
		OnScreenOpenStart();
		gameObject.SetActive(true);
		

		Background.color = Color.black * 0;
		Background.DOColor(m_BackgroundOriginalColor, ScreenAnimationInDuration);

		CanvasGroup.alpha = 1f;
		Screen.localScale = Vector3.one;
		DiamondsAmountText.text = string.Format(DiamondsAmountTextFormat, DiamondsNeeded);
		LevelText.text = "Level " + LevelManager.HighScore;
		Screen.position = m_OriginalPos;
		Screen.DOMoveY(EndPos, ScreenAnimationInDuration).From().SetEase(ScreenEaseIn).OnComplete(OnScreenOpenEnd);
		if (!RemoteSettingsManager.FirebaseRemoteConfig.IsRewardVideosActive)
		{
			// Nothing in this class turns the button back on.
			ContinueWithVideoButton.gameObject.SetActive(false);
		}
	}

	public override void Close()
	{
		OnScreenCloseStart();
		CanvasGroup.interactable = false;
		Screen.DOMoveY(EndPos, ScreenAnimationOutDuration).SetEase(ScreenEaseOut).OnComplete(OnScreenCloseEnd);
		Background.DOFade(0f, ScreenAnimationOutDuration);
	}

	private void ContinueWithDiamonds()
	{
		// Only a positive balance is checked; the amount taken is recomputed from the current
		// balance by DiamondsNeeded.
		if (StorageManager.StorageData.Diamonds > 0)
		{
			StorageManager.StorageData.Diamonds -= DiamondsNeeded;
			Continue();
		}
	}

	private void ContinueWithVideo()
	{
		Managers.Instance.Global.Ads.ShowRewardVideo((i_Network) =>
		{
			Continue();
		}, "Start_from_highscore");
	}

	private void Continue()
	{
		GameManager.ContinueFromHighScore();
	}
}
