/*
 * Runs the main menu. On enable it shows the saved cash, high score and total kills from
 * PlayerPrefs, and on start it sets up in-app purchases from the scene's Configurations object.
 * Its buttons either load another scene after a short delay or hand off to ads and a store page.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour
{
	[SerializeField]
	private UILabel m_cashText;
	
	[SerializeField]
	private UILabel m_highestScoreText;
	
	[SerializeField]
	private UILabel m_totalKillsText;
	
	private bool exitdialogue;

	private void Awake()
	{
		// Puts the time scale back to 1 in case it was changed before this scene loaded.
		Time.timeScale = 1f;
		exitdialogue = false;
		// A value of -1 is SleepTimeout.NeverSleep, so the screen stays on while the menu is open.
		Screen.sleepTimeout = -1;
	}
	
	private void OnEnable()
	{
		// Keys that are not in PlayerPrefs read as 0.
		m_cashText.text = PlayerPrefs.GetInt( "cash", 0 ).ToString();
		m_highestScoreText.text = "HIGH SCORE: " + PlayerPrefs.GetInt( "HighScore", 0 ).ToString();
		m_totalKillsText.text =  PlayerPrefs.GetInt( "TotalKills", 0 ).ToString();
	}
	
	// Use this for initialization
	private void Start ()
	{
		// A Configurations object must exist in the scene, because its fields are read on the next
		// line. The same InAppIDs value is passed for both product-ID arguments.
		Configurations config = FindObjectOfType<Configurations>();
		IAPManager.SharedInstance.InitIAP( config.InAppIDs, config.InAppIDs, config.AndroidAppSecret );
	}
	
	// Update is called once per frame
	private void Update ()
	{
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			this.exitdialogue = true;
		}
	}
	
	public void OnPlayButtonPressed()
	{
		StartCoroutine(waitforlevelsound());
	}
	public void OnSettingsButtonPressed()
	{
		StartCoroutine(waitforControlsound());
	}
	public void OnMoreGamesButtonPressed()
	{
		AdsManager.Instance.ShowMoreGames();
	}


	//----INtegrated User review into the gme

	public void OnRateButtonPressed()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.alratix.canyouescape");
	}
	
	private void ShowExitMessage()
	{
		Debug.Log("Confirm Exit");
	}
	
	private IEnumerator waitforlevelsound(){
		// Waits 0.4 seconds, then shows a large activity spinner while the Shop scene loads, so
		// the play button leads to Shop and not straight into play.
		yield return new WaitForSeconds(0.4f);
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				Application.LoadLevel("Shop");
	}
	private IEnumerator waitforControlsound(){
		yield return new WaitForSeconds(0.4f);
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				Application.LoadLevel("Settings");
	}
}
