/*
 * Drives the heart-cake decorating panel: three stacked cake layers are dressed one at a time with
 * dough, cream and topping textures loaded from "cake 2" resources. Start hides overlays for
 * unlocked items and starts at layer 1. Each item click looks up its BaseItem in the GameManager
 * heart dictionaries by button name, and either applies the texture to the current layer or fills
 * the InAppPurchases fields and opens the watch-video popup. Next advances layerNo, sliding
 * finished layers out, and after layer 3 it shows FinalScreen.
 */
using UnityEngine;

public class HeartCakeDEco : BasePanel 
{
	/// <summary>
	/// Last clicked item, read only when that item is locked.
	/// </summary>
	BaseItem itemsToUnlock;
	/// <summary>
	/// Layer being decorated: 1 after Start, raised by Next, 4 once all layers are done.
	/// </summary>
	int layerNo;
	public GameObject FinalScreen;
	public GameObject[] tyres;
	public GameObject[] machines;
	public GameObject[] scrollViews;
	public GameObject goingPlacement,centerPlacement;
	public GameObject cakeLayer1, cakeLayer2, cakeLayer3;
	public GameObject  NextButton;
	public GameObject doughLayer1,creamLayer1,decoLayer1 ;
	public GameObject doughLayer2,creamLayer2,decoLayer2;
	public GameObject doughLayer3,creamLayer3,decoLayer3;
	public GameObject[] ItemsIntopingGrid;
	public GameObject[] ItemsInCreamGrid;
	public GameObject[] ItemsInDoughGrid;


	// Use this for initialization
	void Start () 
	{
		// A missing BannerAllowed key reads as 0, so the interstitial shows by default.
		if(PlayerPrefs.GetInt("BannerAllowed")==0)
		{
			AdManager.Instance.ShowInterstitiol();
		}
		initializationheartCreamDec();
		initializationheartDoughDec();
		initializationheartTopingDec();
		layerNo =1;
		// Delayed by 0.3 s through Invoke, which finds the method by its name string.
		Invoke("tyresFunctionality",0.3f);//CAll tyres

	}

	public void DoughButtonClicked(GameObject obj)
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// Button names must parse as integers and also be keys of heartL1DoughDec, or this throws.
		int itemNumber=int.Parse(obj.name);

		itemsToUnlock=Singleton<GameManager>.Instance.heartL1DoughDec[obj.name];
		if(Singleton<GameManager>.Instance.heartL1DoughDec[obj.name].isLocked==false)
		{
			// With layerNo above 3 no branch matches and nothing is drawn.
			if(layerNo==1)
			{
				// Dough art sits in folder "3"; button "2" on layer 1 loads "cake 2/layer 1/3/2".
				// Dough and topping textures here keep the widget's current size, while cream
				// calls MakePixelPerfect.
				doughLayer1.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 1/3/"+itemNumber);
			}
			else if(layerNo==2)
			{
				doughLayer2.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 2/3/"+itemNumber);

			}
			else if(layerNo==3)
			{
				doughLayer3.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 3/3/"+itemNumber);
			}

			// Particles fire only when an unlocked dough is applied.
			EmitShineParticles.Instance.EmitTheParticles();
		}
		else
		{	Debug.Log("heartDough");
			Debug.Log(itemsToUnlock.itemName);
			Singleton<InAppPurchases>.Instance.itemToUnlock=itemsToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText=itemsToUnlock.itemName;
			// Popup data is set before the push, so the popup is pushed with this item already
			// stored.
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=obj.gameObject.GetComponent<UITexture>().mainTexture;
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
		}
	}
	public void CreamButtonClicked(GameObject obj)
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		int itemNumber=int.Parse(obj.name);
		itemsToUnlock=Singleton<GameManager>.Instance.heartL1CreamDec[obj.name];
		if(Singleton<GameManager>.Instance.heartL1CreamDec[obj.name].isLocked==false)
		{
			if(layerNo==1)
			{
				// Cream uses folder "2"; MakePixelPerfect then fits the widget to the texture's
				// size.
				creamLayer1.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 1/2/"+itemNumber);
				creamLayer1.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else if(layerNo==2)
			{
				creamLayer2.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 2/2/"+itemNumber);
				creamLayer2.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else if(layerNo==3)
			{
				creamLayer3.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 3/2/"+itemNumber);
				creamLayer3.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}

			EmitShineParticles.Instance.EmitTheParticles();
		}
		else
		{	Debug.Log("heartcream");
			Debug.Log(itemsToUnlock.itemName);
			Singleton<InAppPurchases>.Instance.itemToUnlock=itemsToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText=itemsToUnlock.itemName;
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=obj.gameObject.GetComponent<UITexture>().mainTexture;
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
		}



	}
	public void DecoButtonClicked(GameObject obj)
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		int itemNumber=int.Parse(obj.name);

		itemsToUnlock=Singleton<GameManager>.Instance.heartL1topingDec[obj.name];
		if(Singleton<GameManager>.Instance.heartL1topingDec[obj.name].isLocked==false)
		{
			if(layerNo==1)
			{
				// Toppings come from folder "1" of the current layer.
				decoLayer1.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 1/1/"+itemNumber);
			}
			else if(layerNo==2)
			{
				decoLayer2.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 2/1/"+itemNumber);
			}
			else if(layerNo==3)
			{
				decoLayer3.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 2/layer 3/1/"+itemNumber);
			}
			// Showing Next only after a topping means each layer needs one before moving on.
			NextButton.SetActive(true);
			EmitShineParticles.Instance.EmitTheParticles();
		}
		else
		{
			Debug.Log("hearttopping");
			Debug.Log(itemsToUnlock.itemName);
			Singleton<InAppPurchases>.Instance.itemToUnlock=itemsToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText=itemsToUnlock.itemName;
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=obj.gameObject.GetComponent<UITexture>().mainTexture;
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
		}

	}
	public void OnClickDounghScrollButton()
	{
		// Hides and rewinds all three grids first, so switching always leaves one grid visible and
		// replays its slide-in; the array needs three entries.
		for(int i =0;i<3;i++)
		{
			scrollViews[i].transform.parent.gameObject.SetActive(false);
			scrollViews[i].gameObject.GetComponent<TweenPosition>().ResetToBeginning();

		}
		machines[1].gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		machines[1].SetActive(false);
		// The dough grid pairs with machines[0]; cream and topping both use machines[1].
		machines[0].SetActive(true);
		machines[0].gameObject.GetComponent<TweenPosition>().PlayForward();
		tyresFunctionality();
		scrollViews[0].transform.parent.gameObject.SetActive(true);
		scrollViews[0].gameObject.GetComponent<TweenPosition>().PlayForward();
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

	}
	public void OnClickCreamScrollButton()
	{
		for(int i =0;i<3;i++)
		{
			scrollViews[i].transform.parent.gameObject.SetActive(false);
			scrollViews[i].gameObject.GetComponent<TweenPosition>().ResetToBeginning();

		}
		machines[0].gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		machines[0].SetActive(false);
		machines[1].SetActive(true);
		machines[1].gameObject.GetComponent<TweenPosition>().PlayForward();
		tyresFunctionality();
		scrollViews[1].transform.parent.gameObject.SetActive(true);
		scrollViews[1].gameObject.GetComponent<TweenPosition>().PlayForward();
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

	}
	public void OnClickDecoScrollButton()
	{
		for(int i =0;i<3;i++)
		{
			scrollViews[i].transform.parent.gameObject.SetActive(false);
			scrollViews[i].gameObject.GetComponent<TweenPosition>().ResetToBeginning();

		}
		machines[0].gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		machines[0].SetActive(false);
		machines[1].SetActive(true);
		machines[1].gameObject.GetComponent<TweenPosition>().PlayForward();
		tyresFunctionality();
		scrollViews[2].transform.parent.gameObject.SetActive(true);
		scrollViews[2].gameObject.GetComponent<TweenPosition>().PlayForward();
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

	}
	public void OnClickHomeButton()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// Pops back to MainMenu rather than pushing it.
		GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
	}


	/// <summary>
	/// Reached only through the delayed Invoke in OnCLickNextButton.
	/// </summary>
	void PushThePanel()//Panel Push
	{
		FinalScreen.SetActive(true);
	}

	void tyresFunctionality()
	{
		for(int i =0;i<tyres.Length;i++)
		{
			tyres[i].gameObject.GetComponent<TweenRotation>().PlayForward();
		}
		// Restarting the pending stop keeps the tyres turning a full 1.5 s after the latest call.
		CancelInvoke("stopTyres");
		Invoke("stopTyres",1.5f);
	}
	void stopTyres()
	{
		for(int i =0;i<tyres.Length;i++)
		{
			// Freezes rotation by disabling the tween; PlayForward re-enables it.
			tyres[i].gameObject.GetComponent<TweenRotation>().enabled=false;
		}
	}
	public void  OnCLickNextButton()
	{
		// Worked steps: 2 moves layer 1 out and layer 2 to center, 3 does the same for layers 2
		// and 3, 4 sends layer 3 out and queues FinalScreen.
		layerNo=layerNo+1;
		NextButton.SetActive(false);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		if(layerNo>3)
		{
			TweenPosition.Begin(cakeLayer3.gameObject, 0.3f, goingPlacement.transform.position,true);
			// Waits 0.5 s so the 0.3 s exit tween completes first.
			Invoke("PushThePanel",0.5f);
		}
		else if(layerNo==2)
		{
			TweenPosition.Begin(cakeLayer1.gameObject, 0.5f, goingPlacement.transform.position,true);
			TweenPosition.Begin(cakeLayer2.gameObject, 0.4f, centerPlacement.transform.position,true);
		}
		else if(layerNo==3)
		{
			TweenPosition.Begin(cakeLayer2.gameObject, 0.5f, goingPlacement.transform.position,true);
			TweenPosition.Begin(cakeLayer3.gameObject, 0.4f, centerPlacement.transform.position,true);
		}


		EmitShineParticles.Instance.EmitTheParticles();

	}


	/// <summary>
	/// Slot index i follows the dictionary's key enumeration order, so the grid array must list
	/// items in that order and have at least as many entries as keys.
	/// </summary>
	public void initializationheartCreamDec()
	{
		int i=0;
		foreach(string name in Singleton<GameManager>.Instance.heartL1CreamDec.Keys)
		{
			if(Singleton<GameManager>.Instance.heartL1CreamDec[name].isLocked==false)
			{
				// Only hides the overlay child; unlocked slots never get it back here.
				ItemsInCreamGrid[i].transform.GetChild(1).gameObject.SetActive(false);
			}
			i++;
		}
	}
	public void initializationheartDoughDec()
	{
		int i=0;
		foreach(string name in Singleton<GameManager>.Instance.heartL1DoughDec.Keys)
		{
			if(Singleton<GameManager>.Instance.heartL1DoughDec[name].isLocked==false)
			{
				ItemsInDoughGrid[i].transform.GetChild(1).gameObject.SetActive(false);
			}
			i++;
		}
	}
	public void initializationheartTopingDec()
	{
		int i=0;
		foreach(string name in Singleton<GameManager>.Instance.heartL1topingDec.Keys)
		{
			if(Singleton<GameManager>.Instance.heartL1topingDec[name].isLocked==false)
			{
				ItemsIntopingGrid[i].transform.GetChild(1).gameObject.SetActive(false);
			}
			i++;
		}
	}
	/// <summary>
	/// Public refresh of all three grids' overlays after lock states change.
	/// </summary>
	public void UpdateUIChanges()
	{
		initializationheartCreamDec();
		initializationheartDoughDec();
		initializationheartTopingDec();
	}

	// Update is called once per frame
	void Update () 
	{

	
	}
}
