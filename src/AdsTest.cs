/*
 * Draws three debug buttons that drive the ad controller singleton: cache an interstitial, show
 * it, and fill the masked slots.
 */
using UnityEngine;

public class AdsTest : MonoBehaviour {

	void OnGUI()
	{
		if (GUI.Button (new Rect (0, 0, 100, 100), "Cache Interstital")) 
		{
			CrossPromoAdController.Instance.CacheInterstitial ();
		}

		// The label is rebuilt on every OnGUI pass, so it tracks the cached flag live.
		if (GUI.Button (new Rect (0, 100, 100, 100), "Has Interstital : "+CrossPromoAdController.Instance.HasCachedInterstitial())) 
		{
			CrossPromoAdController.Instance.ShowInterstitial ();
		}

		if (GUI.Button (new Rect (0, 200, 100, 100), "Masked")) 
		{
			CrossPromoAdController.Instance.FetchCrossPromos ();
		}
	}

}
