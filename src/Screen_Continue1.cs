/*
 * Continue screen that, on each Open, writes LevelManager's current score and high score into two
 * text children found by name; its two continue methods only log an error message and change no
 * game state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor;
using Sirenix.Utilities;
using Sirenix.OdinInspector;

public class Screen_Continue1 : MenuScreenBase
{
	public Text ScoreText;
	public Text HighScoreText;

	protected override void SetRefs()
	{
		base.SetRefs();
		ScoreText = transform.FindDeepChild("Score Text").GetComponent<Text>();
		HighScoreText = transform.FindDeepChild("HighScore Text").GetComponent<Text>();
	}
	
	public override void Open()
	{
		base.Open();
		ScoreText.text = LevelManager.Score.ToString();
		HighScoreText.text = LevelManager.HighScore.ToString();
	}

	public void ContinueWithVideo()
	{
		Debug.LogError("ContinueWithVideo");
	}

	public void ContinueWithDiamonds()
	{
		Debug.LogError("ContinueWithDiamonds");
	}
}
