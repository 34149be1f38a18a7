using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the locked item the player chose, and unlocks it on a watched video, or everything on a
/// purchase.
/// </summary>
public class InAppPurchases : Singleton<InAppPurchases>
{
	public BaseItem itemToUnlock;
	public string itemToUnlockText;
	public Texture itemToUnlockTexture;

	public void RewardUser()
	{
		itemToUnlock.isLocked = false;
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.CongratzPopup);
	}

	public void purchaseEverything()
	{
		Purchaser.Instance.BuyNonConsumable();
	}

	public void OnPurchaseComplete()
	{
		GameManager game = Singleton<GameManager>.Instance;
		Dictionary<string, BaseItem>[] all = { game.roundL1DoughDec, game.roundL1CreamDec, game.roundL1topingDec,
			game.flowerL1DoughDec, game.flowerL1CreamDec, game.flowerL1topingDec,
			game.heartL1DoughDec, game.heartL1CreamDec, game.heartL1topingDec };
		foreach (Dictionary<string, BaseItem> items in all)
		{
			foreach (BaseItem item in items.Values)
			{
				item.isLocked = false;
			}
		}
		// Interstitials stop once the player has paid.
		PlayerPrefs.SetInt("BannerAllowed", 1);
		Singleton<SoundManager>.Instance.PlayIAPSucessSound();
		NGUITools.Broadcast("UpdateUIChanges");
	}
}
