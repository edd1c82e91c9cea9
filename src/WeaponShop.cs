/*
 * Runs the weapon shop screen. It pages through four weapons with the index no and shows each
 * weapon's model with a Buy, Equip or Equipped button. Cash is loaded from PlayerPrefs on enable
 * and kept in the cash field. A purchase writes the new cash and an ownership flag through
 * RemotePlayerPrefs, and equipping writes the weapon number 1 to 4. Every handler ends in
 * UpdatePurchasableItem, which redraws the screen from no and the stored flags. A purchase without
 * enough cash opens the in-app menu instead and hides the current model until CloseInAppScreen.
 */
using UnityEngine;
using System.Collections;
public class WeaponShop : MonoBehaviour {

	[SerializeField]
	private UILabel m_cashText;

	[SerializeField]
	private GameObject m_PreviousBtn;
	
	[SerializeField]
	private GameObject m_NextBtn;
	
	[SerializeField]
	private GameObject m_buy2000Btn;
	
	[SerializeField]
	private GameObject m_buy4000Btn;

	[SerializeField]
	private GameObject m_buy7500Btn;
	
	[SerializeField]
	private GameObject m_buy10000Btn;
	
	[SerializeField]
	private GameObject m_equip2000Btn;
	
	[SerializeField]
	private GameObject m_equip4000Btn;
	
	[SerializeField]
	private GameObject m_equip7500Btn;
	
	[SerializeField]
	private GameObject m_equip10000Btn;

	
	[SerializeField]
	private GameObject m_equipped2000Btn;
	
	[SerializeField]
	private GameObject m_equipped4000Btn;
	
	[SerializeField]
	private GameObject m_equipped7500Btn;
	
	[SerializeField]
	private GameObject m_equipped10000Btn;

	[SerializeField]
	private GameObject m_inAppMenu;

	public GameObject singlepistol;
	public GameObject doublepistol;
	public GameObject rifle;
	public GameObject minigun;

	/// <summary>
	/// Weapon on show, from 1 to 4: 1 single pistol, 2 double pistol, 3 rifle, 4 minigun. The same
	/// number is what the equip handlers store under "weapon".
	/// </summary>
	private int no = 1;
	
	/// <summary>
	/// The model that ShowInAppScreen hides, remembered so that CloseInAppScreen can show it again.
	/// </summary>
	private GameObject m_currentSelectedAccessory;
	
	private int cash;
	private int coin;
	private string dummytext;

	public AudioClip buttonSound;
	public AudioClip weaponEquipSound;

	void Awake () {
        // This is set only in Awake and not in OnEnable, so reopening the shop keeps the weapon
        // last viewed.
        no = 1;
	}

	void OnEnable ()
	{
		// Cash is re-read on every enable. A missing key reads as 0.
		cash = PlayerPrefs.GetInt("cash");
		m_cashText.text = cash.ToString();

		// The Previous button is hidden only when the first weapon is on show.
		NGUITools.SetActive(m_PreviousBtn, no > 1);

		UpdatePurchasableItem();

		
		#region IN-APP-PURCHASE
		// The subscription is paired with the removal in OnDisable, so the handler is attached
		// only while the shop is enabled.
		InAppUIController.OnCashPurchasedSuccess += UpdateCashOnProductPurchased;
		#endregion
	}

	void OnDisable ()
	{
		#region IN-APP-PURCHASE
		InAppUIController.OnCashPurchasedSuccess -= UpdateCashOnProductPurchased;
		#endregion
	}

	void UpdateCashOnProductPurchased (int pCash)
	{
		// The amount passed in replaces the cash total rather than being added to it.
		cash = pCash;
		m_cashText.text = cash.ToString();
		UpdatePurchasableItem();
	}

	public void OnBackPressed ()
	{
		// Goes through a coroutine so that the click sound starts before the scene changes.
		StartCoroutine(waitforMenu());
	}

	public void OnPreviousItemPressed ()
	{
		// No bound is checked here. Hiding the Previous button at 1 is what keeps no from going
		// below 1.
		no--;
		NGUITools.SetActive(m_NextBtn, true);
		// Hides Previous on reaching the first weapon. Next is shown again because a later weapon
		// now exists.
		if (no <= 1)
		{
			NGUITools.SetActive(m_PreviousBtn, false);
		}
		UpdatePurchasableItem();
	}
	
	public void OnNextItemPressed ()
	{
		// Mirrors OnPreviousItemPressed: hiding Next at 4 keeps no from going past 4.
		no++;
		NGUITools.SetActive(m_PreviousBtn, true);
		if (no >= 4)
		{
			NGUITools.SetActive(m_NextBtn, false);
		}

		UpdatePurchasableItem();
	}
	
	public void OnBuySinglePistolPressed ()
	{
		// For example, cash of 2500 becomes 500 and the pistol flag is set to 1. With less than
		// 2000, nothing is charged and the in-app menu opens.
		if (cash >= 2000)
		{
			cash-= 2000;
			RemotePlayerPrefs.SetInt("cash", cash);
			RemotePlayerPrefs.SetInt("pistol", 1);
			UpdatePurchasableItem();
		}
		else
		{
			ShowInAppScreen();
		}
	}
	
	public void OnEquipSinglePistolPressed ()
	{
		// Relies on UpdatePurchasableItem showing the Equip button only for an owned weapon.
		RemotePlayerPrefs.SetInt("weapon", 1);
		audio.PlayOneShot(weaponEquipSound);
		UpdatePurchasableItem();
	}
	
	public void OnBuyDoublePistolPressed ()
	{
		// Same pattern as the single pistol, at a price of 4000 with the doublepistol flag.
		if (cash >= 4000)
		{
			cash-= 4000;
			RemotePlayerPrefs.SetInt("cash", cash);
			RemotePlayerPrefs.SetInt("doublepistol", 1);
			UpdatePurchasableItem();
		}
		else
		{
			ShowInAppScreen();
		}
	}
	
	public void OnEquipDoublePistolPressed ()
	{
		// Weapon number 2 marks the double pistol as equipped.
		RemotePlayerPrefs.SetInt("weapon", 2);
		audio.PlayOneShot(weaponEquipSound);
		UpdatePurchasableItem();
	}
	
	public void OnBuyRiflePressed ()
	{
		// Price 7500 with the rifle flag; a shortfall opens the in-app menu.
		if (cash >= 7500)
		{
			cash -= 7500;

			RemotePlayerPrefs.SetInt("cash", cash);
			RemotePlayerPrefs.SetInt("rifle", 1);
			UpdatePurchasableItem();
		}
		else
		{
			ShowInAppScreen();
		}
	}
	
	public void OnEquipRiflePressed ()
	{
		// Weapon number 3 marks the rifle as equipped.
		RemotePlayerPrefs.SetInt("weapon", 3);
		audio.PlayOneShot(weaponEquipSound);
		UpdatePurchasableItem();
	}

	public void OnBuyMiniGunPressed ()
	{
		// Price 10000 with the minigun flag; a shortfall opens the in-app menu.
		if (cash >= 10000)
		{
			cash-= 10000;
			RemotePlayerPrefs.SetInt("cash", cash);
			RemotePlayerPrefs.SetInt("minigun", 1);
			UpdatePurchasableItem();
		}
		else
		{
			ShowInAppScreen();
		}
	}
	
	public void OnEquipMiniGunPressed ()
	{
		// Weapon number 4 marks the minigun as equipped.
		RemotePlayerPrefs.SetInt("weapon", 4);
		audio.PlayOneShot(weaponEquipSound);
		UpdatePurchasableItem();
	}
	

	#region HELPERS
	/// <summary>
	/// Redraws the screen for the current no. It shows that weapon's model only, then one button:
	/// Buy if the ownership flag is not 1, Equip if the weapon is owned but "weapon" holds another
	/// number, and Equipped otherwise. For example, no 3 with rifle 1 and weapon 2 shows the 7500
	/// Equip button.
	/// </summary>
	private void UpdatePurchasableItem()
	{
		// Clears all twelve buttons first, so that buttons from the weapon shown before do not
		// stay visible.
		HideAllBuyButtons();

		// The label is refreshed here because the buy handlers change cash without touching the
		// label themselves.
		m_cashText.text = cash.ToString();

		if (no == 1)
		{
			singlepistol.SetActive(true);
			doublepistol.SetActive(false);
			rifle.SetActive(false);
			minigun.SetActive(false);


			if (PlayerPrefs.GetInt("pistol") == 1) {
				if (PlayerPrefs.GetInt("weapon") != 1) {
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

		if (no == 2)
		{
			singlepistol.SetActive(false);
			doublepistol.SetActive(true);
			rifle.SetActive(false);
			minigun.SetActive(false);

			if (PlayerPrefs.GetInt("doublepistol") == 1) {
				if (PlayerPrefs.GetInt("weapon") != 2) {
					NGUITools.SetActive (m_buy4000Btn, false);
					NGUITools.SetActive (m_equip4000Btn, true);
						NGUITools.SetActive (m_equipped4000Btn, false);
					} else {
					NGUITools.SetActive (m_buy4000Btn, false);
						NGUITools.SetActive (m_equip4000Btn, false);
					NGUITools.SetActive (m_equipped4000Btn, true);
				}
			} else {
				NGUITools.SetActive (m_buy4000Btn, true);
				NGUITools.SetActive (m_equip4000Btn, false);
				NGUITools.SetActive (m_equipped4000Btn, false);
			}
		}

		if (no == 3)
		{
			singlepistol.SetActive(false);
			doublepistol.SetActive(false);
			rifle.SetActive(true);
			minigun.SetActive(false);

			if (PlayerPrefs.GetInt("rifle") == 1) {
				if (PlayerPrefs.GetInt("weapon") != 3) {
					NGUITools.SetActive (m_buy7500Btn, false);
					NGUITools.SetActive (m_equip7500Btn, true);
						NGUITools.SetActive (m_equipped7500Btn, false);
				}
				else {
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
		
		if (no == 4)
		{
			singlepistol.SetActive(false);
			doublepistol.SetActive(false);
			rifle.SetActive(false);
			minigun.SetActive(true);		

			if (PlayerPrefs.GetInt("minigun") == 1) {
					if (PlayerPrefs.GetInt("weapon") != 4) {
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
	/// Hides the Buy, Equip and Equipped buttons for all four prices.
	/// </summary>
	private void HideAllBuyButtons ()
	{
		NGUITools.SetActive(m_buy2000Btn, false);
		NGUITools.SetActive(m_equip2000Btn, false);
		NGUITools.SetActive(m_equipped2000Btn, false);

		NGUITools.SetActive(m_buy4000Btn, false);
		NGUITools.SetActive(m_equip4000Btn, false);
		NGUITools.SetActive(m_equipped4000Btn, false);

		NGUITools.SetActive(m_buy7500Btn, false);
		NGUITools.SetActive(m_equip7500Btn, false);
		NGUITools.SetActive(m_equipped7500Btn, false);

		NGUITools.SetActive(m_buy10000Btn, false);
		NGUITools.SetActive(m_equip10000Btn, false);
		NGUITools.SetActive(m_equipped10000Btn, false);
	}
	
	/// <summary>
	/// Must follow ShowInAppScreen, which sets the model reference that this method shows again and
	/// then clears.
	/// </summary>
	public void CloseInAppScreen ()
	{
		m_currentSelectedAccessory.SetActive(true);
		m_currentSelectedAccessory = null;

		NGUITools.SetActive(m_inAppMenu, false);
	}
	
	/// <summary>
	/// Records whichever model is active and hides it while the in-app menu is open.
	/// </summary>
	private void ShowInAppScreen ()
	{
		SetCurrentSelectedAccessory();
		m_currentSelectedAccessory.SetActive(false);
		
		NGUITools.SetActive(m_inAppMenu, true);
	}
	
	private IEnumerator waitforMenu(){

		//loading screen call shop
		audio.PlayOneShot(buttonSound);

		// The 0.4-second wait lets the button sound play before the activity indicator starts and
		// the Shop scene loads.
		yield return new WaitForSeconds(.4f);
		
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		Application.LoadLevel("Shop");
	}

	/// <summary>
	/// Checks the models in a fixed order and takes the first active one. If none is active, the
	/// field keeps its previous value.
	/// </summary>
	private void SetCurrentSelectedAccessory ()
	{
		if (singlepistol.activeSelf)
		{
			m_currentSelectedAccessory = singlepistol;
		}
		else if (doublepistol.activeSelf)
		{
			m_currentSelectedAccessory = doublepistol;
		}
		else if (rifle.activeSelf)
		{
			m_currentSelectedAccessory = rifle;
		}
		else if (minigun.activeSelf)
		{
			m_currentSelectedAccessory = minigun;
		}
	}
	#endregion

	/// <summary>
	/// Adds 400 to the stored cash and writes the result back. For example, a stored 1000 becomes
	/// 1400.
	/// </summary>
	void purchaseSucceededEvent ()
	{
		coin = PlayerPrefs.GetInt("cash") + 400;

		RemotePlayerPrefs.SetInt("cash", coin);
	}
}
