using UnityEngine;

/// <summary>
/// A store button: offers its product for sale.
/// </summary>
public class ShopButtons : MonoBehaviour
{
	public PluginsConfiguration.ShopItems product;

	public void PromtProduct()
	{
		SingletonBehaviour<ShopController>.instance.Purchase(product);
	}
}
