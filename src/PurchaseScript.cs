/*
 * Asks IAPManager's shared instance to buy the product named in productId.
 */
using UnityEngine;

public class PurchaseScript : MonoBehaviour {

    public string productId;

    public void BuyProduct()
    {
        IAPManager.Instance.BuyProductID(productId);
    }
}
