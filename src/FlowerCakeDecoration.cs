/*
 * Drives the flower-cake decorating panel, where the player dresses three stacked cake layers one
 * at a time with dough, cream and topping textures. Start sets up lock overlays and begins at
 * layer 1, and the three scroll buttons swap which item grid and machine slide in. Each item click
 * looks up its BaseItem in the GameManager dictionaries by button name: unlocked items load a
 * texture onto the current layer, and locked ones go to the watch-video popup. The Next button
 * moves to the next layer, and after the third it shows FinalScreen.
 */
using UnityEngine;

public class FlowerCakeDecoration : BasePanel 
{
	/// <summary>
	/// Holds the item from the most recent item click; only the locked branches read it, to fill
	/// the popup fields.
	/// </summary>
	BaseItem itemsToUnlock;
	/// <summary>
	/// Current layer being decorated, 1 to 3; Start sets it to 1 and OnCLickNextButton raises it,
	/// reaching 4 after the last layer.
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
		// PlayerPrefs.GetInt returns 0 for a missing key, so the interstitial also shows when
		// BannerAllowed was never saved.
		if(PlayerPrefs.GetInt("BannerAllowed")==0)
		{
			AdManager.Instance.ShowInterstitiol();
		}
		initializationflowerCreamDec();
		initializationflowerDoughDec();
		initializationflowerTopingDec();
		layerNo =1;
		// Invoked by method name after 0.3 s, so renaming tyresFunctionality silently stops this
		// call.
		Invoke("tyresFunctionality",0.3f);//CAll tyres

	}

	public void DoughButtonClicked(GameObject obj)
	{
		// These particles fire on every dough click, before the lock check, so a locked item also
		// triggers them.
		EmitShineParticles.Instance.EmitTheParticles();
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// The button's name must be a plain integer, or int.Parse throws; the same name is also
		// the dictionary key below, so it must exist there too.
		int itemNumber=int.Parse(obj.name);

		// The lookup uses the raw name string while the texture path uses the parsed number, so a
		// button named "04" would look up key "04" but load ".../4".
		itemsToUnlock=Singleton<GameManager>.Instance.flowerL1DoughDec[obj.name];
		if(Singleton<GameManager>.Instance.flowerL1DoughDec[obj.name].isLocked==false)
		{

			// Once layerNo passes 3 no branch matches, so later clicks change no texture.
			if(layerNo==1)
			{
				// Folder "3" under each layer holds dough art; for example button "5" on layer 2
				// loads "cake 3/layer 2/3/5".
				doughLayer1.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 1/3/"+itemNumber);
				// Resizes the widget to the newly loaded texture's own size, since item textures
				// can differ in dimensions.
				doughLayer1.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else if(layerNo==2)
			{
				doughLayer2.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 2/3/"+itemNumber);

				doughLayer2.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else if(layerNo==3)
			{
				doughLayer3.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 3/3/"+itemNumber);
				doughLayer3.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}

		}
		else
		{
			Debug.Log("flowerDough");
			Debug.Log(itemsToUnlock.itemName);
			// The three popup fields are filled before PushPanel, so they already hold this item
			// when the popup panel is pushed.
			Singleton<InAppPurchases>.Instance.itemToUnlock=itemsToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText=itemsToUnlock.itemName;
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=obj.gameObject.GetComponent<UITexture>().mainTexture;
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
		}
	}
	public void CreamButtonClicked(GameObject obj)
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		int itemNumber=int.Parse(obj.name);
		itemsToUnlock=Singleton<GameManager>.Instance.flowerL1CreamDec[obj.name];
		if(Singleton<GameManager>.Instance.flowerL1CreamDec[obj.name].isLocked==false)
		{
			if(layerNo==1)
			{
				// Cream art sits in folder "2" of each layer, alongside dough in "3" and toppings
				// in "1".
				creamLayer1.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 1/2/"+itemNumber);
				creamLayer1.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else if(layerNo==2)
			{
				creamLayer2.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 2/2/"+itemNumber);
				creamLayer2.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else if(layerNo==3)
			{
				creamLayer3.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 3/2/"+itemNumber);
				creamLayer3.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}

			// Unlike the dough handler, particles here fire only after an unlocked cream is
			// applied.
			EmitShineParticles.Instance.EmitTheParticles();
		}
		else
		{
			Debug.Log("flowerL1Cream");
			Debug.Log(itemsToUnlock.itemName);
			Debug.Log("locked");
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

		itemsToUnlock=Singleton<GameManager>.Instance.flowerL1topingDec[obj.name];
		if(Singleton<GameManager>.Instance.flowerL1topingDec[obj.name].isLocked==false)
		{
			if(layerNo==1)
			{
				decoLayer1.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 1/1/"+itemNumber);
				decoLayer1.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else if(layerNo==2)
			{
				decoLayer2.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 2/1/"+itemNumber);
				decoLayer2.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else if(layerNo==3)
			{
				decoLayer3.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("cake 3/layer 3/1/"+itemNumber);
				decoLayer3.gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			// Next appears only after a topping is applied, so each layer must get a topping
			// before it can advance; dough and cream stay optional.
			NextButton.SetActive(true);
			EmitShineParticles.Instance.EmitTheParticles();
		}
		else
		{
			Debug.Log("flowertopping");
			Debug.Log(itemsToUnlock.itemName);
			Singleton<InAppPurchases>.Instance.itemToUnlock=itemsToUnlock;
			Singleton<InAppPurchases>.Instance.itemToUnlockText=itemsToUnlock.itemName;
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=obj.gameObject.GetComponent<UITexture>().mainTexture;
			GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
		}

	}
	public void OnClickDounghScrollButton()
	{
		// Hides all three grid parents and rewinds their slide tweens, so only the chosen grid is
		// shown and it slides in from its start point; scrollViews needs at least three entries.
		for(int i =0;i<3;i++)
		{
			scrollViews[i].transform.parent.gameObject.SetActive(false);
			scrollViews[i].gameObject.GetComponent<TweenPosition>().ResetToBeginning();

		}
		// machines[0] belongs to the dough grid; the other one is rewound and hidden so only one
		// machine is visible.
		machines[1].gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		machines[1].SetActive(false);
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
		// The topping grid reuses machines[1], the same machine as the cream grid.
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
		// Home pushes MainMenu as a new panel, where other menus in this game pop back to it.
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.MainMenu);
	}
	void PushThePanel()//Panel Push
	{
		// Called only through Invoke by name from OnCLickNextButton.
		FinalScreen.SetActive(true);
	}

	void tyresFunctionality()
	{
		for(int i =0;i<tyres.Length;i++)
		{
			tyres[i].gameObject.GetComponent<TweenRotation>().PlayForward();
		}
		// Cancelling first means repeated calls restart the 1.5 s window instead of letting an
		// earlier call stop the tyres early.
		CancelInvoke("stopTyres");
		Invoke("stopTyres",1.5f);
	}
	void stopTyres()
	{
		for(int i =0;i<tyres.Length;i++)
		{
			// Disabling the tween freezes the tyres; the next PlayForward enables it again.
			tyres[i].gameObject.GetComponent<TweenRotation>().enabled=false;
		}
	}
	public void  OnCLickNextButton()
	{
		// Trace: from 1 to 2, layer 1 leaves and layer 2 moves to the center; from 2 to 3 the same
		// for layers 2 and 3; from 3 to 4 layer 3 leaves and the final screen follows.
		layerNo=layerNo+1;
		NextButton.SetActive(false);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		if(layerNo>3)
		{
			// The last argument makes the tween use world space, matching the placement objects'
			// world positions.
			TweenPosition.Begin(cakeLayer3.gameObject, 0.3f, goingPlacement.transform.position,true);
			// The 0.5 s delay lets the 0.3 s exit tween finish before FinalScreen appears.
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
	/// Grid slots are matched to dictionary keys by enumeration position, so ItemsInCreamGrid must
	/// list items in the dictionary's key order and be at least as long as the key count.
	/// </summary>
	public void initializationflowerCreamDec()
	{
		int i=0;
		foreach(string name in Singleton<GameManager>.Instance.flowerL1CreamDec.Keys)
		{
			if(Singleton<GameManager>.Instance.flowerL1CreamDec[name].isLocked==false)
			{
				// Hides the second child of each unlocked slot; nothing here shows it again, so a
				// re-locked item keeps its overlay hidden.
				ItemsInCreamGrid[i].transform.GetChild(1).gameObject.SetActive(false);
			}
			i++;
		}
	}
	public void initializationflowerDoughDec()
	{
		int i=0;
		foreach(string name in Singleton<GameManager>.Instance.flowerL1DoughDec.Keys)
		{
			if(Singleton<GameManager>.Instance.flowerL1DoughDec[name].isLocked==false)
			{
				ItemsInDoughGrid[i].transform.GetChild(1).gameObject.SetActive(false);
			}
			i++;
		}
	}
	public void initializationflowerTopingDec()
	{
		int i=0;
		foreach(string name in Singleton<GameManager>.Instance.flowerL1topingDec.Keys)
		{
			if(Singleton<GameManager>.Instance.flowerL1topingDec[name].isLocked==false)
			{
				ItemsIntopingGrid[i].transform.GetChild(1).gameObject.SetActive(false);
			}
			i++;
		}
	}
	/// <summary>
	/// Re-runs all three overlay passes so the grids reflect changed isLocked values without
	/// reopening the panel.
	/// </summary>
	public void UpdateUIChanges()
	{
		initializationflowerCreamDec();
		initializationflowerDoughDec();
		initializationflowerTopingDec();
	}


	
	// Update is called once per frame
	void Update () 
	{

	
	}
}
