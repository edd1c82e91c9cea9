/*
 * Lets the player pick a movement mode, tilt (1) or touch (2), stored under the "Movement" key,
 * and shows the choice by toggling pairs of select and selected objects. UpdateSelectedJoystick
 * runs on enable and after each button press so the display follows the PlayerPrefs value. The
 * back button sets the static settingLevel flag and loads the Menu scene after one second.
 */
using UnityEngine;
using System.Collections;

public class SettingsController : MonoBehaviour 
{
	/// <summary>
	/// Cleared in Start and set to true only when leaving through the back button.
	/// </summary>
	public static bool settingLevel = false;
	
	[SerializeField] private GameObject m_selectTilt = null;
	[SerializeField] private GameObject m_tiltSelected = null;
	[SerializeField] private GameObject m_selectTouch = null;
	[SerializeField] private GameObject m_touchSelected = null;
	
	// Use this for initialization
	void Start () {
		settingLevel = false;
	}
	
	void OnEnable () {
		UpdateSelectedJoystick();
	}
	
	public void OnTiltButtonPressed() {
		RemotePlayerPrefs.SetInt("Movement", 1);
		PlayerPrefs.Save();
		UpdateSelectedJoystick();
	}
	
	public void OnTouchButtonPressed() {
		RemotePlayerPrefs.SetInt("Movement", 2);
		PlayerPrefs.Save();
		UpdateSelectedJoystick();
	}

	public void OnBackButtonPressed() {
		settingLevel = true;
		StartCoroutine(waitforMenu());
	}
	
	/// <summary>
	/// A stored value other than 0, 1 or 2 matches no branch and leaves every object as it was.
	/// </summary>
	void UpdateSelectedJoystick()
	{
		// 0, also the default when the key is missing, means nothing is chosen yet, so both select
		// objects show and neither selected marker does.
		if(PlayerPrefs.GetInt("Movement", 0) == 0)
		{
			NGUITools.SetActive(m_selectTilt, true);
			NGUITools.SetActive(m_selectTouch, true);
			NGUITools.SetActive(m_tiltSelected, false);
			NGUITools.SetActive(m_touchSelected, false);
		
		}
		
		if(PlayerPrefs.GetInt("Movement", 0) == 1)
		{
			NGUITools.SetActive(m_selectTilt, false);
			NGUITools.SetActive(m_tiltSelected, true);
			NGUITools.SetActive(m_selectTouch, true);
			NGUITools.SetActive(m_touchSelected, false);
		}
		
		if(PlayerPrefs.GetInt("Movement", 0) == 2)
		{
			NGUITools.SetActive(m_selectTilt, true);
			NGUITools.SetActive(m_selectTouch, false);
			NGUITools.SetActive(m_touchSelected, true);
			NGUITools.SetActive(m_tiltSelected, false);
		}
	}
	
	IEnumerator waitforMenu() {
		yield return new WaitForSeconds(1);
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		Application.LoadLevel("Menu");
	}
}
