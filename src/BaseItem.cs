/*
 * Describes a purchasable item with a price in one currency and keeps its locked state in
 * PlayerPrefs under a key built from id and itemName, so the state lasts between sessions.
 */
using UnityEngine;

public class BaseItem  {

	public string id;
	public string itemName;
	public CurrencyType currencyType;
	public float price;
	/// <summary>
	/// Reads as locked when nothing is stored; assigning true writes only while still locked, so an
	/// unlocked item stays unlocked.
	/// </summary>
	public bool isLocked
		{
			get 
			{
				return (PlayerPrefs.GetString(id+"_"+itemName,"True").CompareTo("True")==0);
			}
			set 
			{
				bool previousValue=(PlayerPrefs.GetString(id+"_"+itemName,"True").CompareTo("True")==0);
				if(value && previousValue)
				{
					PlayerPrefs.SetString(id+"_"+itemName,"True");
				}
				else if (!value)
				{
					PlayerPrefs.SetString(id+"_"+itemName,"False");
				}  
			}
		}
	
	public enum CurrencyType 
	{
			Default = 0,
			XP = 1,
			Coins = 2,
			Gems = 3
	}

	public BaseItem()
	{}

	public BaseItem(string id, string itemName, CurrencyType currencyType, float price, bool isLocked)
	{
		this.id = id;
		this.itemName = itemName;
		this.currencyType = currencyType;
		this.price = price;
		// Goes through the property, so passing true here never relocks an item already stored as
		// unlocked.
		this.isLocked = isLocked;
	}
}
