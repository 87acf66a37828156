/*
 * Asks the iOS in-app purchase manager singleton to buy the unlock product when clicked.
 */
using SA.Common.Pattern;
using UnityEngine;

public class PurchaseClick : MonoBehaviour
{
	private void OnClick()
	{
		Debug.Log("PurchaseClick OnClick");
		Singleton<IOSInAppPurchaseManager>.Instance.BuyProduct("YOUR_UNLOCK_PRODUCT_ID");
	}
}
