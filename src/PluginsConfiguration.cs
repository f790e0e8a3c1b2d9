/*
 * Maps each ShopItems product to the title and description shown when it is offered. Both tables
 * have an entry for every product, so a new ShopItems value needs one in each.
 */
using System.Collections.Generic;

/// <summary>
/// The store's products with the texts shown when one is offered.
/// </summary>
public static class PluginsConfiguration
{
	public enum ShopItems
	{
		protection,
		unlockLevel,
		unlockAllLevels
	}

	/// <summary>
	/// Looking up a product that has no entry here throws KeyNotFoundException.
	/// </summary>
	public static readonly Dictionary<ShopItems, string> shopProductsTitle = new Dictionary<ShopItems, string>
	{
		{ ShopItems.protection, "Crash protection" },
		{ ShopItems.unlockLevel, "Unlock level" },
		{ ShopItems.unlockAllLevels, "Unlock all levels" }
	};

	public static readonly Dictionary<ShopItems, string> shopProductsDescription = new Dictionary<ShopItems, string>
	{
		{ ShopItems.protection, "Crash into anything and keep driving." },
		{ ShopItems.unlockLevel, "Play this level now." },
		{ ShopItems.unlockAllLevels, "Play every level now." }
	};
}
