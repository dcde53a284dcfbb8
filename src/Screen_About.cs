/*
 * Fills the about screen from the global game settings. SetRefs finds the website child and three
 * store children by name, taking an Image and a Button from each, and Init then sets their sprites
 * and click handlers. The store buttons show three consecutive entries of the settings list,
 * starting at a random index and wrapping past the end.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor;
using Sirenix.Utilities;
using Sirenix.OdinInspector;

public class Screen_About : MenuScreenBase
{
	public Image WebsiteImage;
	public Button WebsiteButton;
	public Image StoreImage;
	public Button StoreButton;
	public Image StoreImage2;
	public Button StoreButton2;
	public Image StoreImage3;
	public Button StoreButton3;

	protected override void SetRefs()
	{
		base.SetRefs();
		WebsiteImage = transform.FindDeepChild("Website").GetComponent<Image>();
		WebsiteButton = transform.FindDeepChild("Website").GetComponent<Button>();
		StoreImage = transform.FindDeepChild("Store").GetComponent<Image>();
		StoreButton = transform.FindDeepChild("Store").GetComponent<Button>();
		StoreImage2 = transform.FindDeepChild("Store 2").GetComponent<Image>();
		StoreButton2 = transform.FindDeepChild("Store 2").GetComponent<Button>();
		StoreImage3 = transform.FindDeepChild("Store 3").GetComponent<Image>();
		StoreButton3 = transform.FindDeepChild("Store 3").GetComponent<Button>();
	}

	protected override void Init()
	{
		base.Init();
		SetWebsiteButton();
		SetStoreButtons();
	}

	private void SetWebsiteButton()
	{
		WebsiteImage.sprite = GlobalConfig<GameSettings>.Instance.About.WebsiteSprite;
		// Clearing first keeps a repeated Init from stacking extra open-URL handlers on the same
		// click.
		WebsiteButton.onClick.RemoveAllListeners();
		WebsiteButton.onClick.AddListener(() =>
		{
			Application.OpenURL(GlobalConfig<GameSettings>.Instance.About.WebsiteLink);
		});
	}

	private void SetStoreButtons()
	{
		if (GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count > 0)
		{
			// The int overload of Random.Range excludes its upper bound, so the start is 0 to
			// Count-1; with Count 5 and a start of 4 the buttons get entries 4, 0 and 1, and with
			// one or two entries some buttons repeat an entry.
			int idButton1 = Random.Range(0, GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
			SetStoreButton(StoreImage, StoreButton, idButton1);
			SetStoreButton(StoreImage2, StoreButton2, (idButton1 + 1) % GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
			SetStoreButton(StoreImage3, StoreButton3, (idButton1 + 2) % GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count);
		}
	}

	private void SetStoreButton(Image i_StoreImage, Button i_StoreButton, int i_ID)
	{
		if (i_ID < GlobalConfig<GameSettings>.Instance.About.PelteNixList.Count)
		{
			i_StoreImage.sprite = GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].Sprite;
			i_StoreButton.onClick.RemoveAllListeners();
			i_StoreButton.onClick.AddListener(() =>
			{
				Utils.OpenUrlStore(GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].AndroidStoreId, GlobalConfig<GameSettings>.Instance.About.PelteNixList[i_ID].iOSStoreId);
			});
		}
	}
}
