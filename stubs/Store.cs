// Stand-in for the phone's app store (in-app billing). It knows the products and key it was started
// with and answers unpaid: nothing is owned and every purchase is refused, unless a test's own call
// marks a product owned or paid. No purchase can be made from the game or the host.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Billing
{
	public static class Store
	{
		static readonly List<string> products = new List<string>();
		static readonly HashSet<string> owned = new HashSet<string>(), paid = new HashSet<string>();
		static string key;

		public static void Start(IEnumerable<string> productIDs, string publicKey)
		{
			products.Clear();
			products.AddRange(productIDs);
			key = publicKey;
			Engine.Print("Store: started with " + string.Join(", ", products));
		}

		/// <summary>The started products that the player owns.</summary>
		public static List<string> Restore()
		{
			List<string> found = products.Where(owned.Contains).ToList();
			Engine.Print("Store: restore found " + (found.Count == 0 ? "nothing" : string.Join(", ", found)));
			return found;
		}

		public static bool Purchase(string productID)
		{
			bool confirmed = key != null && products.Contains(productID) && paid.Remove(productID);
			Engine.Print("Store: purchase of " + productID + (confirmed ? " confirmed" : " refused"));
			return confirmed;
		}

		/// <summary>For tests only: the player owns this product.</summary>
		public static void MarkOwned(string productID) { owned.Add(productID); }

		/// <summary>For tests only: the player pays for the next purchase of this product.</summary>
		public static void MarkPaid(string productID) { paid.Add(productID); }

		internal static void Reset() { products.Clear(); owned.Clear(); paid.Clear(); key = null; }
	}
}

namespace UnityEngine
{
	/// <summary>Clears the plugin stand-ins' state for a fresh start.</summary>
	static class Plugins
	{
		internal static void Reset()
		{
			Billing.Store.Reset();
			Advertisements.Advertisement.initialized = false;
			Prime31.Chartboost.initialized = false;
			Prime31.Chartboost.cached.Clear();
			TheNextFlow.UnityPlugins.MobileNativePopups.Reset();
		}
	}
}
