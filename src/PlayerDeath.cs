/*
 * When something outside this class sets the static deadplayer flag, this starts the scene
 * fade-out, hides the player, plays the death sound, stops the running sound and spawns a dead
 * body.
 */
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{
	public static bool loadBody = true;
	public static bool deadplayer;
	public GameObject deadBodyPrefab;
	public GameObject deathSound;
	public GameObject runningSound;

	void Start ()
	{
		loadBody = true;
		deadplayer = false;
	}
	void Update ()
	{
		if(deadplayer)
		{
			SceneFadeInOut.endStarting = true;
			// Hiding this object stops its Update, so the dead body is spawned once.
			this.gameObject.SetActive(false);
			deathSound.SetActive(true);
			Instantiate(deadBodyPrefab,transform.position,transform.rotation);
	
		}
		if(deadplayer)
		{
			runningSound.SetActive(false);
		}
	}
}
