/*
 * Runs the shop hub: it shows the cash balance, grants 1000 once when stored cash reads 0, and
 * sends buttons to other scenes. Each navigation button plays a click, waits 0.4 seconds in a
 * coroutine, starts the large activity indicator and loads a scene. Start shows an interstitial ad
 * and subscribes a handler that unlocks weapon or accessory keys when a restored product ID
 * matches the first or second configured in-app ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopController : MonoBehaviour {

	public static bool shopLevel = false;
	[SerializeField] private UILabel m_cashText = null;
	[SerializeField] private UILabel m_giftText = null;
	[SerializeField] private GameObject m_restoreBtn = null;
	public AudioClip buttonSound, giftSound;
	private static IAPManager.ProductRestored ir;
	
	void Awake () {
		shopLevel = false;
		audio.Play();
	}
	
	void OnEnable () {
		// GetInt returns 0 for a missing key too, so a fresh install also gets the reward; the
		// label then shows the value read back from PlayerPrefs.
		if(PlayerPrefs.GetInt("cash") == 0)
		{
			audio.PlayOneShot(giftSound);
			m_giftText.text = "You got 1000$ as reward";
			RemotePlayerPrefs.SetInt("cash", 1000);
			PlayerPrefs.Save();
		}
		int receivedCash = PlayerPrefs.GetInt("cash");
		m_cashText.text = receivedCash.ToString();
		// The restore button is hidden on every enable.
		NGUITools.SetActive(m_restoreBtn,false);
	}
	
	void Start()
	{
		AdsManager.Instance.ShowInterstitialAds();
		
		// Configurations is looked up at restore time; InAppIDs[0] unlocks four weapons,
		// InAppIDs[1] three accessories, and any other ID only triggers the save.
		IAPManager.OnProductRestored += delegate(string productID){
			
			Configurations inAppList = FindObjectOfType<Configurations>();
			
			if(productID.Equals(inAppList.InAppIDs[0]))
			{
				RemotePlayerPrefs.SetInt("pistol", 1);
            	RemotePlayerPrefs.SetInt("doublepistol", 1);
            	RemotePlayerPrefs.SetInt("rifle", 1);
            	RemotePlayerPrefs.SetInt("minigun", 1);
			}
			else if(productID.Equals(inAppList.InAppIDs[1]))
			{
				RemotePlayerPrefs.SetInt("helmat", 1);
				RemotePlayerPrefs.SetInt("jacket", 1);
            	RemotePlayerPrefs.SetInt("shoes", 1);
			}
			
			PlayerPrefs.Save();
		};
		
		}
		
	public void OnAccessoriesPressed() {
		StartCoroutine(waitforAccess());
		
	}
	public void OnWeaponsPressed() {
		StartCoroutine(waitforWeapon());
	}
	
	public void OnStartPressed() {
		
		StartCoroutine(waitforStart());
		// Counted at the press, before the delayed scene load finishes.
		RateUs.Instance.gameplayNumber++;
		Analytics.SharedInstance.OwnCustomEvent("RateUs", "IsRated", true);
		
	}
		
	public void OnBackPressed() {
		shopLevel = true;
		StartCoroutine(waitforMenu());
	}
	public void OnRestorePressed() {
		
		// restore could interrupt perfect flow of the game, so use it with caution
		Debug.Log("restore");
			IAPManager.SharedInstance.RestoreNonConsumableItem();
		
	}
	
	IEnumerator waitforMenu() {
		
		audio.PlayOneShot(buttonSound);
		yield return new WaitForSeconds(0.4f);
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		Application.LoadLevel("Menu");
	}
	
	IEnumerator waitforStart() {
		
		audio.PlayOneShot(buttonSound);
		yield return new WaitForSeconds(0.4f);
		// 0 means no control mode was chosen, so the player goes to Settings instead of GamePlay.
		if(PlayerPrefs.GetInt("Movement") != 0)
		{
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			Application.LoadLevel("GamePlay");
		}
		else
		{
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			Application.LoadLevel("Settings");
		}
	}
	
	IEnumerator waitforAccess() {
		
		audio.PlayOneShot(buttonSound);
		yield return new WaitForSeconds(0.4f);
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		Application.LoadLevel("AccessShop");
	}
	IEnumerator waitforWeapon() {
		
		audio.PlayOneShot(buttonSound);
		yield return new WaitForSeconds(0.4f);
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		Application.LoadLevel("WeaponShop");
	}
}
