// Stand-in for the store's billing service: nothing is restored and every purchase is unpaid.
using UnityEngine;

public class ShopController : MonoBehaviour
{
    public void RestorePurchases() { Debug.Log("Store: nothing to restore"); }

    public void Purchase(PluginsConfiguration.ShopItems item) { Debug.Log("Store: " + item + " not paid"); }
}
