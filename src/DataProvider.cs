/*
 * Builds the decoration catalogue: nine getters, one per cake shape and layer (cream, dough,
 * topping), each passing its id prefix and four display names to one helper. Every call builds a
 * new dictionary of new items, so unlocking an item in one result does not change the items
 * returned by a later call.
 */
using System.Collections.Generic;

/// <summary>
/// The decoration items of each cake shape, keyed by the name of their grid button. Items "1" and
/// "2" are free, "3" and "4" locked; every id is unique, as each lock is saved under its id.
/// </summary>
public static class DataProvider
{
	static Dictionary<string, BaseItem> Items(string idPrefix, params string[] names)
	{
		Dictionary<string, BaseItem> items = new Dictionary<string, BaseItem>();
		for (int i = 0; i < names.Length; i++)
		{
			string key = (i + 1).ToString();
			// Keys are 1-based positions as text. For prefix "heartCream" the third name,
			// Raspberry Cream, gets key "3" and id "heartCream3", with 100 and true where the
			// first two names get 0 and false.
			items.Add(key, new BaseItem(idPrefix + key, names[i], BaseItem.CurrencyType.Coins, i < 2 ? 0 : 100, i >= 2));
		}
		return items;
	}

	public static Dictionary<string, BaseItem> getRoundL1CreamDictionary()
	{
		return Items("roundCream", "Vanilla Cream", "Chocolate Cream", "Strawberry Cream", "Mint Cream");
	}

	public static Dictionary<string, BaseItem> getRoundL1DoughDictionary()
	{
		return Items("roundDough", "Plain Sponge", "Cocoa Sponge", "Red Velvet", "Lemon Sponge");
	}

	public static Dictionary<string, BaseItem> getRoundL1ToppingDictionary()
	{
		return Items("roundTopping", "Cherries", "Sprinkles", "Candles", "Gold Stars");
	}

	public static Dictionary<string, BaseItem> getflowerL1CreamDictionary()
	{
		return Items("flowerCream", "Rose Cream", "Butter Cream", "Lavender Cream", "Caramel Cream");
	}

	public static Dictionary<string, BaseItem> getflowerL1DoughDictionary()
	{
		return Items("flowerDough", "Honey Sponge", "Almond Sponge", "Orange Sponge", "Pistachio Sponge");
	}

	public static Dictionary<string, BaseItem> getflowerL1ToppingDictionary()
	{
		return Items("flowerTopping", "Daisies", "Petals", "Butterflies", "Tulips");
	}

	public static Dictionary<string, BaseItem> getheartL1CreamDictionary()
	{
		return Items("heartCream", "Cherry Cream", "Cream Cheese", "Raspberry Cream", "Blueberry Cream");
	}

	public static Dictionary<string, BaseItem> getheartL1DoughDictionary()
	{
		return Items("heartDough", "Sweet Sponge", "Marble Sponge", "Coconut Sponge", "Coffee Sponge");
	}

	public static Dictionary<string, BaseItem> getheartL1ToppingDictionary()
	{
		return Items("heartTopping", "Hearts", "Strawberries", "Macarons", "Pearls");
	}
}
