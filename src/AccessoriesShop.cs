/*
 * Runs an accessory shop screen with three items, shown one at a time by the index in no and
 * priced 2000, 7500 and 10000 cash. Each visit reloads cash from PlayerPrefs. Every buy, equip,
 * page change or in-app cash callback ends in UpdatePurchasableItem, which hides all nine tier
 * buttons and then shows the single button that matches the shown item's stored state. Buying
 * deducts cash and sets an ownership flag, and equipping appends a letter to the "access" string.
 * When cash is short, the in-app menu opens and the shown model stays hidden until
 * CloseInAppScreen restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccessoriesShop : MonoBehaviour 
{				
				[SerializeField]
				private UILabel m_cashText;
				[SerializeField]
				private GameObject m_PreviousBtn;
				[SerializeField]
				private GameObject m_NextBtn;
				
				/// <summary>
				/// Each price tier has a buy, an equip and an equipped button, and after a refresh
				/// only one button of the shown item's tier is visible.
				/// </summary>
				[SerializeField]
				private GameObject m_buy2000Btn;
				[SerializeField]
				private GameObject m_buy7500Btn;
				[SerializeField]
				private GameObject m_buy10000Btn;
				
				[SerializeField]
				private GameObject m_equip2000Btn;
				[SerializeField]
				private GameObject m_equip7500Btn;
				[SerializeField]
				private GameObject m_equip10000Btn;
				
				[SerializeField]
				private GameObject m_equipped2000Btn;
				[SerializeField]
				private GameObject m_equipped7500Btn;
				[SerializeField]
				private GameObject m_equipped10000Btn;
				
				[SerializeField]
				private GameObject m_inAppMenu;
				
				/// <summary>
				/// These are the display models for items 1, 2 and 3, and UpdatePurchasableItem
				/// activates only the one matching no.
				/// </summary>
				public GameObject helmet;
				public GameObject vest;
				public GameObject shoes;
				/// <summary>
				/// ShowInAppScreen sets this to the model it hides, and CloseInAppScreen clears it
				/// after showing that model again.
				/// </summary>
				private GameObject m_currentSelectedAccessory;
				
	   			/// <summary>
	   			/// This is a working copy of the stored cash; buys reduce it and write it back, and
	   			/// OnEnable reloads it on every visit.
	   			/// </summary>
	   			private int cash;
       			private int coin;
				
				private string dummytext;
                
				public AudioClip shoesbuySound, buttonSound;
				/// <summary>
				/// This holds the shown item, from 1 to 3; Previous and Next change it and hide
				/// their own button at each end.
				/// </summary>
				int no = 1;
			void Awake ()
				{
								// It is reset only in Awake, so the index survives disable and
								// enable, and OnEnable shows Previous only when it is above 1.
								no = 1;
				}
				
				
				void OnEnable ()
				{
								cash = PlayerPrefs.GetInt ("cash");
								m_cashText.text = cash.ToString ();
								NGUITools.SetActive (m_PreviousBtn, no > 1);
								UpdatePurchasableItem ();
				
								// The handler is added here and removed in OnDisable, so purchase
								// callbacks reach the shop only while it is enabled and it is not
								// registered twice across repeated enables.
								InAppUIController.OnCashPurchasedSuccess += UpdateCashOnProductPurchased;
				}
				
				void OnDisable ()
				{
								InAppUIController.OnCashPurchasedSuccess -= UpdateCashOnProductPurchased;
				}
				
				
				/// <summary>
				/// pCash replaces the balance instead of being added to it, so the event must carry
				/// the new total.
				/// </summary>
				void UpdateCashOnProductPurchased (int pCash)
				{
								cash = pCash;
								m_cashText.text = cash.ToString ();
	
								UpdatePurchasableItem ();
				}
				
				
				public void OnBackPressed ()
				{
					// The scene change runs in a coroutine so the click sound can play during the
					// 0.4 second wait.
					StartCoroutine(waitforMenu());
				}
				
				public void OnPreviousItemPressed ()
				{
								// Example: from 2, no becomes 1, Next is shown, and Previous is
								// hidden because no is at most 1.
								no--;
								NGUITools.SetActive (m_NextBtn, true);
								if (no <= 1) {
												NGUITools.SetActive (m_PreviousBtn, false);
								}
								
								
								UpdatePurchasableItem ();
				}
				
				public void OnNextItemPressed ()
				{
								// Example: from 2, no becomes 3, which is the last item, so Next
								// is hidden.
								no++;
								NGUITools.SetActive (m_PreviousBtn, true);
								if (no >= 3) {
												NGUITools.SetActive (m_NextBtn, false);
								}
					
					
					
								UpdatePurchasableItem ();
				}
				
	public void OnBuyHelmetPressed ()
				{
								// Example: with 2500 cash the helmet leaves 500 and "helmat" is
								// set to 1; below 2000 nothing is charged and the in-app menu
								// opens instead.
								if (cash >= 2000) {
												
												cash -= 2000;
												RemotePlayerPrefs.SetInt ("cash", cash);
												RemotePlayerPrefs.SetInt ("helmat", 1);
								
												UpdatePurchasableItem ();
								} else {
												ShowInAppScreen ();
								}
				}
				public void OnEquipHelmetPressed ()
				{
					// Equipping appends h, j or s to "access" and keeps earlier letters, so
					// several items can be equipped together; for example "" becomes "h", then
					// "hj" after the vest.
					string currentAccessories = PlayerPrefs.GetString ("access");
					currentAccessories = currentAccessories + "h";
					RemotePlayerPrefs.SetString ("access", currentAccessories);
					audio.PlayOneShot (shoesbuySound);
					UpdatePurchasableItem ();
				}
				
				
				public void OnBuyVestPressed ()
				{
								// Example: with 8000 cash the vest leaves 500 and "jacket" becomes
								// 1, which the refresh reads for item 2.
								if (cash >= 7500) {
												
												cash -= 7500;
												
												RemotePlayerPrefs.SetInt ("cash", cash);
												RemotePlayerPrefs.SetInt ("jacket", 1);
												
								
												UpdatePurchasableItem ();
								} else {
												ShowInAppScreen ();
								}
				}
				public void OnEquipVestPressed ()
				{
					string currentAccessories = PlayerPrefs.GetString ("access");
					currentAccessories = currentAccessories + "j";
					RemotePlayerPrefs.SetString ("access", currentAccessories);
					audio.PlayOneShot (shoesbuySound);
					UpdatePurchasableItem ();
				}
				
				
				
				public void OnBuyShoesPressed ()
				{
								if (cash >= 10000) {
												
												cash -= 10000;
												RemotePlayerPrefs.SetInt ("cash", cash);
												RemotePlayerPrefs.SetInt ("shoes", 1);
												
								
												UpdatePurchasableItem ();
								} else {
												ShowInAppScreen ();
								}
				}
				public void OnEquipShoesPressed ()
				{
					string currentAccessories = PlayerPrefs.GetString ("access");
					currentAccessories = currentAccessories + "s";
					RemotePlayerPrefs.SetString ("access", currentAccessories);
					audio.PlayOneShot (shoesbuySound);
					UpdatePurchasableItem ();
				}
				
				
				/// <summary>
				/// Per item, the buy button shows when its flag is not 1, the equip button when it
				/// is owned but its letter is missing from "access", and the equipped button
				/// otherwise; for example, no 2 with "jacket" 1 and "access" "h" shows equip7500.
				/// </summary>
				void UpdatePurchasableItem ()
				{
								//check which accessory is purchased and which buy button to show 
								
								
								HideAllBuyButtons ();
								// The label is rewritten on every refresh, so a purchase shows the
								// reduced cash at once.
								m_cashText.text = cash.ToString ();
				
				
								if (no == 1) {
												helmet.SetActive (true);
												vest.SetActive (false);
												shoes.SetActive (false);
												
												if (PlayerPrefs.GetInt ("helmat") == 1) {
																if (!PlayerPrefs.GetString ("access").Contains ("h")) {
																				NGUITools.SetActive (m_buy2000Btn, false);
																				NGUITools.SetActive (m_equip2000Btn, true);
																				NGUITools.SetActive (m_equipped2000Btn, false);
																} else {
																				NGUITools.SetActive (m_buy2000Btn, false);
																				NGUITools.SetActive (m_equip2000Btn, false);
																				NGUITools.SetActive (m_equipped2000Btn, true);
																}
														
												} else {
																NGUITools.SetActive (m_buy2000Btn, true);
																NGUITools.SetActive (m_equip2000Btn, false);
																NGUITools.SetActive (m_equipped2000Btn, false);
												}
								}
				
				
								if (no == 2) {
												helmet.SetActive (false);
												vest.SetActive (true);
												shoes.SetActive (false);
												
												if (PlayerPrefs.GetInt ("jacket") == 1) {
																if (!PlayerPrefs.GetString ("access").Contains ("j")) {
																				NGUITools.SetActive (m_buy7500Btn, false);
																				NGUITools.SetActive (m_equip7500Btn, true);
																				NGUITools.SetActive (m_equipped7500Btn, false);
																} else {
																				NGUITools.SetActive (m_buy7500Btn, false);
																				NGUITools.SetActive (m_equip7500Btn, false);
																				NGUITools.SetActive (m_equipped7500Btn, true);
																}
												} else {
																NGUITools.SetActive (m_buy7500Btn, true);
																NGUITools.SetActive (m_equip7500Btn, false);
																NGUITools.SetActive (m_equipped7500Btn, false);
												}
								}
				
				
								if (no == 3) {
												helmet.SetActive (false);
												vest.SetActive (false);
												shoes.SetActive (true);
												
												if (PlayerPrefs.GetInt ("shoes") == 1) {
																if (!PlayerPrefs.GetString ("access").Contains ("s")) {
																				NGUITools.SetActive (m_buy10000Btn, false);
																				NGUITools.SetActive (m_equip10000Btn, true);
																				NGUITools.SetActive (m_equipped10000Btn, false);
																} else {
																				NGUITools.SetActive (m_buy10000Btn, false);
																				NGUITools.SetActive (m_equip10000Btn, false);
																				NGUITools.SetActive (m_equipped10000Btn, true);
																}
												} else {
																NGUITools.SetActive (m_buy10000Btn, true);
																NGUITools.SetActive (m_equip10000Btn, false);
																NGUITools.SetActive (m_equipped10000Btn, false);
												}
								}
								
				}
				
				
				/// <summary>
				/// This runs first on every refresh so the previous tier's buttons do not stay
				/// visible after paging.
				/// </summary>
				void HideAllBuyButtons ()
				{
								NGUITools.SetActive (m_buy2000Btn, false);
								NGUITools.SetActive (m_equip2000Btn, false);
								NGUITools.SetActive (m_equipped2000Btn, false);
								
								NGUITools.SetActive (m_buy7500Btn, false);
								NGUITools.SetActive (m_equip7500Btn, false);
								NGUITools.SetActive (m_equipped7500Btn, false);
								
								NGUITools.SetActive (m_buy10000Btn, false);
								NGUITools.SetActive (m_equip10000Btn, false);
								NGUITools.SetActive (m_equipped10000Btn, false);
				}
				
				
				//in app purchase methods
				public void CloseInAppScreen ()
				{
								// This needs ShowInAppScreen to have set the reference first; it
								// shows that model again and then drops the reference.
								m_currentSelectedAccessory.SetActive (true);
								m_currentSelectedAccessory = null;
				
								NGUITools.SetActive (m_inAppMenu, false);
				}
				
				void ShowInAppScreen ()
				{
								// The active model is recorded before it is hidden, so closing the
								// menu restores the same one.
								SetCurrentSelectedAccessory ();
				
								m_currentSelectedAccessory.SetActive (false);
				
								NGUITools.SetActive (m_inAppMenu, true);
				}
				
				IEnumerator waitforMenu()
				{
					audio.PlayOneShot (buttonSound);
					yield return new WaitForSeconds(0.4f);
					// A large spinner starts so it shows while the Shop scene loads.
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator();
					Application.LoadLevel ("Shop");
				}
                
				/// <summary>
				/// Checks the helmet, vest and shoes in that order; if none is active, the field
				/// keeps its earlier value.
				/// </summary>
				void SetCurrentSelectedAccessory ()
				{
								if (helmet.activeSelf) {
												m_currentSelectedAccessory = helmet;
								} else if (vest.activeSelf) {
												m_currentSelectedAccessory = vest;
								} else if (shoes.activeSelf) {
												m_currentSelectedAccessory = shoes;
								}
				}



	/// <summary>
	/// Adds 400 to the stored cash and writes it back; the cash field and label are left as they
	/// were until the next OnEnable reloads them.
	/// </summary>
	void purchaseSucceededEvent() {
				 coin = PlayerPrefs.GetInt ("cash") + 400;
			     RemotePlayerPrefs.SetInt ("cash", coin);
		}

}
