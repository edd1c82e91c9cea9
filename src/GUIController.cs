using UnityEngine;

/// <summary>
/// Runs a gameplay run: Start clears the last run and sets the player running; once the mission
/// fails the run stops and the high score and kills are saved.
/// </summary>
public class GUIController : MonoBehaviour
{
	public static bool gameplayLevel, saveMeReloaded, missionfailed, savePlayerDeath, treeCollision, resume;
	public static int KilledAnimals, safeCollision;

	bool runSaved;

	void Start()
	{
		gameplayLevel = false;
		saveMeReloaded = false;
		missionfailed = false;
		savePlayerDeath = false;
		treeCollision = false;
		resume = true;
		KilledAnimals = 0;
		// The last run's hit name would kill the creature of that name in this run.
		Weapon.objhittedname = null;

		// Each equipped accessory absorbs one tree crash; TreeCollider spends the copy in "access_".
		string accessories = PlayerPrefs.GetString("access");
		RemotePlayerPrefs.SetString("access_", accessories);
		safeCollision = accessories.Length;

		RemotePlayerPrefs.SetInt("startrunning", 1);
	}

	void Update()
	{
		if (missionfailed && !runSaved)
		{
			runSaved = true;
			RemotePlayerPrefs.SetInt("startrunning", 0);
			RemotePlayerPrefs.SetInt("HighScore", Mathf.Max(PlayerPrefs.GetInt("HighScore"), Controller.travelleddistance));
			RemotePlayerPrefs.SetInt("TotalKills", PlayerPrefs.GetInt("TotalKills") + KilledAnimals);
		}
	}

	public void OnBackPressed()
	{
		gameplayLevel = true;
		Application.LoadLevel("Menu");
	}
}
