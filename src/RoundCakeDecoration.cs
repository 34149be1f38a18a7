/*
 * Runs a three-layer round cake decorating screen in which layerNo (starting at 1) decides which
 * layer the dough, cream and topping buttons paint. A button's GameObject name is both its key in
 * the matching GameManager dictionary and the item number in a Resources path. Unlocked items load
 * a texture onto that layer's UITexture, and locked ones hand the item to InAppPurchases and push
 * the watch-video popup. Choosing a topping shows NextButton, and each Next press moves the
 * finished layer off to goingPlacement and the next one to centerPlacement. After the third layer,
 * FinalScreen is shown.
 */
using UnityEngine;

/*
 * Round cake decoration screen: choose dough, cream and topping for each of the three cake layers
 */
public class RoundCakeDecoration : BasePanel {
	private BaseItem itemsToUnlock;
	private int layerNo;
	public GameObject FinalScreen;
	public GameObject[] tyres;
	public GameObject[] machines;
	public GameObject[] scrollViews;
	public GameObject goingPlacement;
	public GameObject centerPlacement;
	public GameObject cakeLayer1;
	public GameObject cakeLayer2;
	public GameObject cakeLayer3;
	public GameObject NextButton;
	public GameObject doughLayer1;
	public GameObject creamLayer1;
	public GameObject decoLayer1;
	public GameObject doughLayer2;
	public GameObject creamLayer2;
	public GameObject decoLayer2;
	public GameObject doughLayer3;
	public GameObject creamLayer3;
	public GameObject decoLayer3;
	public GameObject[] ItemsIntopingGrid;
	public GameObject[] ItemsInCreamGrid;
	public GameObject[] ItemsInDoughGrid;

	// Use this for initialization
	void Start () {
		//Banner Start ********
		if(PlayerPrefs.GetInt ("BannerAllowed")==0){
			// PlayerPrefs.GetInt returns 0 when the key has never been set, so the interstitial is
			// also shown in that case.
			AdManager.Instance.ShowInterstitiol();
		}
		//Banner end *********
		initializationCreamDec();
		initializationDoughDec();
		initializationTopingDec();
		layerNo = 1;
		// Waits 0.3 seconds before starting the tyre spin.
		Invoke("tyresFunctionality",0.3f);
	}

	public void DoughButtonClicked(GameObject obj){
		Invoke("SetFalseParticle",1f);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// Button names must be numeric strings, or int.Parse throws before anything else happens.
		int itemNumber = int.Parse(obj.name);
		itemsToUnlock = Singleton<GameManager>.Instance.roundL1DoughDec[obj.name];
		if(!itemsToUnlock.isLocked){
			if(layerNo == 1){
				// Path segment 3 holds dough, 2 holds cream and 1 holds topping. For example,
				// dough button "4" on layer 1 loads "cake 1/layer 1/3/4".
				SetLayerTexture(doughLayer1, "cake 1/layer 1/3/" + itemNumber);
			}
			else if(layerNo == 2){
				SetLayerTexture(doughLayer2, "cake 1/layer 2/3/" + itemNumber);
			}
			else if(layerNo == 3){
				SetLayerTexture(doughLayer3, "cake 1/layer 3/3/" + itemNumber);
			}
			// When layerNo is above 3, none of the branches match, so no texture changes but the
			// particles still play.
			EmitShineParticles.Instance.EmitTheParticles();
		}
		else{
			ShowUnlockPopup(obj, "rounddough");
		}
	}

	public void CreamButtonClicked(GameObject obj){
		Invoke("SetFalseParticle",1f);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		int itemNumber = int.Parse(obj.name);
		itemsToUnlock = Singleton<GameManager>.Instance.roundL1CreamDec[obj.name];
		if(!itemsToUnlock.isLocked){
			if(layerNo == 1){
				// For example, cream button "2" on layer 3 loads "cake 1/layer 3/2/2".
				SetLayerTexture(creamLayer1, "cake 1/layer 1/2/" + itemNumber);
			}
			else if(layerNo == 2){
				SetLayerTexture(creamLayer2, "cake 1/layer 2/2/" + itemNumber);
			}
			else if(layerNo == 3){
				SetLayerTexture(creamLayer3, "cake 1/layer 3/2/" + itemNumber);
			}
			EmitShineParticles.Instance.EmitTheParticles();
		}
		else{
			ShowUnlockPopup(obj, "roundcream");
		}
	}

	public void DecoButtonClicked(GameObject obj){
		Invoke("SetFalseParticle",1f);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		int itemNumber = int.Parse(obj.name);
		itemsToUnlock = Singleton<GameManager>.Instance.roundL1topingDec[obj.name];
		if(!itemsToUnlock.isLocked){
			if(layerNo == 1){
				SetLayerTexture(decoLayer1, "cake 1/layer 1/1/" + itemNumber);
			}
			else if(layerNo == 2){
				SetLayerTexture(decoLayer2, "cake 1/layer 2/1/" + itemNumber);
			}
			else if(layerNo == 3){
				SetLayerTexture(decoLayer3, "cake 1/layer 3/1/" + itemNumber);
			}
			// Only a topping choice enables Next, so a layer can be advanced without dough or
			// cream but not without a topping.
			NextButton.SetActive(true);
			EmitShineParticles.Instance.EmitTheParticles();
		}
		else{
			ShowUnlockPopup(obj, "roundtopping");
		}
	}

	/// <summary>
	/// Loads the chosen texture onto a cake layer
	/// </summary>
	void SetLayerTexture(GameObject layer, string texturePath){
		UITexture layerTexture = layer.GetComponent<UITexture>();
		layerTexture.mainTexture = Resources.Load<Texture>(texturePath);
		// Resizes the widget to the loaded texture's native size.
		layerTexture.MakePixelPerfect();
	}

	/// <summary>
	/// Hands the locked item over to the watch video popup
	/// </summary>
	void ShowUnlockPopup(GameObject obj, string logTag){
		Debug.Log(logTag);
		Debug.Log(itemsToUnlock.itemName);
		// The popup's Start reads these three values, so they must be set before the push.
		Singleton<InAppPurchases>.Instance.itemToUnlock = itemsToUnlock;
		Singleton<InAppPurchases>.Instance.itemToUnlockText = itemsToUnlock.itemName;
		Singleton<InAppPurchases>.Instance.itemToUnlockTexture = obj.GetComponent<UITexture>().mainTexture;
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
	}

	public void OnClickDounghScrollButton(){
		ShowScrollView(0, 0, 1);
	}

	public void OnClickCreamScrollButton(){
		ShowScrollView(1, 1, 0);
	}

	public void OnClickDecoScrollButton(){
		ShowScrollView(2, 1, 0);
	}

	/// <summary>
	/// Hides all scroll views, swaps the machines and slides in the chosen scroll view
	/// </summary>
	void ShowScrollView(int scrollIndex, int shownMachine, int hiddenMachine){
		for(int i = 0; i < 3; i++){
			// All three views are deactivated and rewound first, so that only the chosen one
			// slides in and its tween replays from the start.
			scrollViews[i].transform.parent.gameObject.SetActive(false);
			scrollViews[i].GetComponent<TweenPosition>().ResetToBeginning();
		}
		// The dough view uses machine 0, and the cream and topping views use machine 1.
		machines[hiddenMachine].GetComponent<TweenPosition>().ResetToBeginning();
		machines[hiddenMachine].SetActive(false);
		machines[shownMachine].SetActive(true);
		machines[shownMachine].GetComponent<TweenPosition>().PlayForward();
		tyresFunctionality();
		scrollViews[scrollIndex].transform.parent.gameObject.SetActive(true);
		scrollViews[scrollIndex].GetComponent<TweenPosition>().PlayForward();
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
	}

	public void OnClickHomeButton(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
	}

	void PushThePanel(){
		FinalScreen.SetActive(true);
	}

	void tyresFunctionality(){
		for(int i = 0; i < tyres.Length; i++){
			tyres[i].GetComponent<TweenRotation>().PlayForward();
		}
		// Cancelling the pending stop means repeated clicks keep the tyres turning until 1.5
		// seconds after the latest call.
		CancelInvoke("stopTyres");
		Invoke("stopTyres",1.5f);
	}

	void stopTyres(){
		for(int i = 0; i < tyres.Length; i++){
			// Disabling the rotation tweens stops the tyres where they are.
			tyres[i].GetComponent<TweenRotation>().enabled = false;
		}
	}

	void SetFalseParticle(){
	}

	public void OnCLickNextButton(){
		layerNo++;
		NextButton.SetActive(false);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		if(layerNo > 3){
			// After the third layer, layerNo is 4: layer 3 slides out and the final screen appears
			// 0.5 seconds later.
			TweenPosition.Begin(cakeLayer3, 0.3f, goingPlacement.transform.position, true);
			Invoke("PushThePanel",0.5f);
		}
		else if(layerNo == 2){
			// Going to layer 2, layer 1 leaves over 0.5 seconds, and layer 2 is centred by
			// TweenNextElement 2 seconds later. The final argument makes the target a world-space
			// position.
			TweenPosition.Begin(cakeLayer1, 0.5f, goingPlacement.transform.position, true);
			Invoke("TweenNextElement",2f);
		}
		else if(layerNo == 3){
			// Going to layer 3, layer 2 leaves and layer 3 moves to the centre at the same time.
			TweenPosition.Begin(cakeLayer2, 0.5f, goingPlacement.transform.position, true);
			TweenPosition.Begin(cakeLayer3, 0.4f, centerPlacement.transform.position, true);
		}
		EmitShineParticles.Instance.EmitTheParticles();
	}

	void TweenNextElement(){
		TweenPosition.Begin(cakeLayer2, 0.4f, centerPlacement.transform.position, true);
	}

	public void initializationCreamDec(){
		int index = 0;
		// Pairs the dictionary's enumeration order with the array order, so ItemsInCreamGrid must
		// list its cells in key order and have at least as many entries as there are keys.
		foreach(string key in Singleton<GameManager>.Instance.roundL1CreamDec.Keys){
			if(!Singleton<GameManager>.Instance.roundL1CreamDec[key].isLocked){
				// Child 1 of the cell is hidden only for unlocked items. Locked cells are left as
				// they are, so this never shows the child again.
				ItemsInCreamGrid[index].transform.GetChild(1).gameObject.SetActive(false);
			}
			index++;
		}
	}

	public void initializationDoughDec(){
		int index = 0;
		foreach(string key in Singleton<GameManager>.Instance.roundL1DoughDec.Keys){
			if(!Singleton<GameManager>.Instance.roundL1DoughDec[key].isLocked){
				ItemsInDoughGrid[index].transform.GetChild(1).gameObject.SetActive(false);
			}
			index++;
		}
	}

	public void initializationTopingDec(){
		int index = 0;
		foreach(string key in Singleton<GameManager>.Instance.roundL1topingDec.Keys){
			if(!Singleton<GameManager>.Instance.roundL1topingDec[key].isLocked){
				ItemsIntopingGrid[index].transform.GetChild(1).gameObject.SetActive(false);
			}
			index++;
		}
	}

	/// <summary>
	/// Reruns the three passes so cells unlocked while the screen is open get refreshed.
	/// </summary>
	public void UpdateUIChanges(){
		initializationCreamDec();
		initializationDoughDec();
		initializationTopingDec();
	}

	void Update () {
	
	}
}
