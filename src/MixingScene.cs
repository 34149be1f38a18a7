/*
 * Runs the fruit-mixing step: Start shows the selected fruit in both bowls and resets the shared
 * OnMixingItemNumber counter, then each ActiveNextITem call reveals one on-screen item at a time
 * until the pouring button appears.
 */
using UnityEngine;

public class MixingScene : BasePanel 
{
	public UITexture fruitInmainBowl,fruitInSmallBowl;
	public Texture[] mainFruits;
	public Texture[] smallFruits;
	public GameObject[] onScreenItems;
	public GameObject PuringButton;

	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("BannerAllowed")==0)
		{
			AdManager.Instance.ShowInterstitiol();
		}
		// The counter lives on GameManager, so it is reset here on every panel start.
		Singleton<GameManager>.Instance.OnMixingItemNumber=0;
		// selectedFruitNo indexes both texture arrays, so each needs an entry for every fruit
		// number.
		fruitInmainBowl.mainTexture=mainFruits[Singleton<GameManager>.Instance.selectedFruitNo];
		fruitInmainBowl.MakePixelPerfect();
		fruitInSmallBowl.mainTexture=smallFruits[Singleton<GameManager>.Instance.selectedFruitNo];
		fruitInSmallBowl.MakePixelPerfect();


		// Start schedules only the first step; later steps need ActiveNextITem to be called again.
		Invoke("ActiveNextITem",1.5f);
	}

	public void ActiveNextITem()
	{
		EnableNextOnScreenITem();
		// Shows the item for the current number before incrementing, so the first call shows item
		// 0.
		Singleton<GameManager>.Instance.OnMixingItemNumber=Singleton<GameManager>.Instance.OnMixingItemNumber+1;

	}
	void EnableNextOnScreenITem()
	{

		for(int i=0;i<onScreenItems.Length;i++)
		{

			onScreenItems[i].gameObject.SetActive(false);
		}
		// Numbers 0 to 8 show onScreenItems[0..8], so nine items are needed; the tenth call, with
		// 9, shows the pouring button instead.
		if(Singleton<GameManager>.Instance.OnMixingItemNumber>8)
		{
			PuringButton.SetActive(true);
		}
		else
		{
			onScreenItems[Singleton<GameManager>.Instance.OnMixingItemNumber].gameObject.SetActive(true);
		}
		
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	public void OnBookButtonClick()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.SelectionScene);
	}
	public void OnMainMenuButtonClick()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
	}
	public void OnPouringButtonClick()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.PouringScreen);
	}

}
