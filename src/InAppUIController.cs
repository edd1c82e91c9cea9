using UnityEngine;

/// <summary>
/// A shop's in-app menu. A confirmed cash pack runs the shop's purchaseSucceededEvent, which adds
/// its cash, and OnCashPurchasedSuccess hands the new total to the open shop.
/// </summary>
public class InAppUIController : MonoBehaviour
{
	public static System.Action<int> OnCashPurchasedSuccess;

	public void OnBuyCashPressed()
	{
		Configurations config = FindObjectOfType<Configurations>();

		if (IAPManager.SharedInstance.PurchaseProduct(config.InAppIDs[2]))
		{
			SendMessageUpwards("purchaseSucceededEvent");

			if (OnCashPurchasedSuccess != null)
			{
				OnCashPurchasedSuccess(PlayerPrefs.GetInt("cash"));
			}
		}
	}
}
