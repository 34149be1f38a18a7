/*
 * Displays the locked item that InAppPurchases was given, scaled to fit, and offers ways to unlock
 * it: a rewarded video, the store, or buying everything. Each choice, and cancel, pops this panel.
 */
using UnityEngine;

/*
 * Watch Video PopUp script click watch video , unlocking particulary item or click unlockEverything 
 */ 	
public class WatchVideoPopup : BasePanel {
	public UITexture itemToUnlockTexture;
	public UILabel itemToUnloclText;
	// Use this for initialization
	void Start () {
		itemToUnlockTexture.mainTexture = Singleton<InAppPurchases>.Instance.itemToUnlockTexture;
		itemToUnloclText.text = Singleton<InAppPurchases>.Instance.itemToUnlockText;
		// Sets native size first, then caps the longer side at 90 while keeping the aspect ratio.
		// For example, a 180×120 texture takes the width branch and becomes 90×60. A square
		// texture also takes the width branch.
		itemToUnlockTexture.MakePixelPerfect ();
		if(Singleton<InAppPurchases>.Instance.itemToUnlockTexture.height > Singleton<InAppPurchases>.Instance.itemToUnlockTexture.width){
			if(Singleton<InAppPurchases>.Instance.itemToUnlockTexture.height > 90){
				itemToUnlockTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				itemToUnlockTexture.height = 90;
			}
		}
		else{
		
			if(Singleton<InAppPurchases>.Instance.itemToUnlockTexture.width > 90){
				itemToUnlockTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				itemToUnlockTexture.width= 90;
			}
		}
	}

	/*
	 * Click on video button plays the rewarded video 
	 */ 
	public void OnWatchVideoButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		AdManager.Instance.ShowRewardedVedio ();
		GameNavigationController.Instance.PopMenu();
	}

	public void OnStoreButtonClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// The popup is popped before the store is pushed, so it does not stay underneath.
		GameNavigationController.Instance.PopMenu();
		GameNavigationController.Instance.PushPanel( GameNavigationController.GameState.Store );
	}
	public void OnUnlockEverythingClicked(){
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		GameNavigationController.Instance.PopMenu();
		Singleton<InAppPurchases>.Instance.purchaseEverything();
	}

	public void OnCancelButtonClicked(){
		// Clears the character-unlock flag so a cancelled request does not carry over.
		if(Singleton<GameManager>.Instance.onUnlockCharacterClicked){
			Singleton<GameManager>.Instance.onUnlockCharacterClicked = false;
		}
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// Broadcasts this message name to the scene's objects through NGUITools.
		NGUITools.Broadcast("ToggleSurprizeBoxClicked");
		GameNavigationController.Instance.PopMenu();
	}
}
