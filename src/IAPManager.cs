using UnityEngine;
using System.Collections.Generic;
using Billing;

/// <summary>
/// Single persistent bridge to the phone's store: starts it with this platform's product IDs,
/// restores owned products through OnProductRestored and buys single products.
/// </summary>
public class IAPManager : MonoBehaviour
{
	public delegate void ProductRestored(string productID);
	public static event ProductRestored OnProductRestored;

	public static IAPManager SharedInstance;

	void Awake()
	{
		if (SharedInstance == null)
		{
			SharedInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public void InitIAP(List<string> androidProductIDs, List<string> iosProductIDs, string androidPublicKey)
	{
#if UNITY_ANDROID
		Store.Start(androidProductIDs, androidPublicKey);
#else
		Store.Start(iosProductIDs, string.Empty);
#endif
	}

	public void RestoreNonConsumableItem()
	{
		foreach (string productID in Store.Restore())
		{
			if (OnProductRestored != null)
			{
				OnProductRestored(productID);
			}
		}
	}

	/// <summary>
	/// Returns whether the store confirmed the purchase.
	/// </summary>
	public bool PurchaseProduct(string productID)
	{
		return Store.Purchase(productID);
	}
}
