/*
 * Mirrors the base gift timer into the UI, copying its progress fraction and remaining-time text
 * on each waiting and ready step; the glow is lit at the ready step and turned off on awake and on
 * time reset.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor;

public class Gift : GiftBase
{
	public override void OnCoreLoop_Awake()
	{
		base.OnCoreLoop_Awake();
		Glow.enabled = false;
	}

	protected override void WaitingForGift()
	{
		base.WaitingForGift();
		UpdateReferences();
	}

	protected override void GiftReady()
	{
		base.GiftReady();
		UpdateReferences();
		Glow.enabled = true;
	}

	private void UpdateReferences()
	{
		Progress.fillAmount = m_ProgressPercentage;
		Text.text = m_TimeRemainingText;
	}

	public override void ResetGiftTime()
	{
		base.ResetGiftTime();
		Glow.enabled = false;
	}

	[NotNull]
	public Text Text;
	[NotNull]
	public Image Progress;
	[NotNull]
	public Image Glow;
}
