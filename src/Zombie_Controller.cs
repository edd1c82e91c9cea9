/*
 * Drives one enemy. On wake it picks a random texture, walk animation and death animation. While
 * the PlayerPrefs key startrunning is 1, it moves forward and casts three short rays to find the
 * player. A ray hitting the player switches it to attack mode. The attack plays a sound, sets
 * startrunning to 0, spawns blood and sets PlayerDeath.deadplayer. The enemy dies when its name
 * equals Weapon.objhittedname. waitforReload then renames it and moves it ahead of the player,
 * which reuses the same object.
 */
using UnityEngine;
using System.Collections;

public class Zombie_Controller : MonoBehaviour {
	public Texture2D color1;
	public Texture2D color2;
	public Texture2D color3;
	public Texture2D color4;
	public Texture2D color5;
	public GameObject zombie;
	int zombieno;


	public GameObject Player;
	public float runSpeed = 3f;
	float rotationSpeed = 3f;

	string dogname = string.Empty;
	int runstate;
	int deathanimno;
	bool startrun;

	bool deadanimation= true;
	bool bloodload= true;

	public GameObject blood;

	bool dead = false;

	bool soundmode= true;

	RaycastHit hit;

	public bool attackmode = false;
	
	public AudioClip dogsound;
	string walkanim;
	string deathanim;

	void Awake(){
		Player = GameObject.FindGameObjectWithTag ("Player");
		// An int range excludes its maximum, so this gives 1 to 5. Values 1 to 4 map to color4,
		// color2, color3 and color5. A 5, or a null texture, falls back to color1.
		zombieno = Random.Range(1,6);
		
		if(zombieno == 1 && color4 != null)
			zombie.renderer.material.SetTexture("_MainTex", color4);
		else if(zombieno == 2 && color2 != null)
			zombie.renderer.material.SetTexture("_MainTex", color2);
		else if(zombieno == 3 && color3 != null)
			zombie.renderer.material.SetTexture("_MainTex", color3);
		else if(zombieno == 4 && color5 != null)
			zombie.renderer.material.SetTexture("_MainTex", color5);
		else
			zombie.renderer.material.SetTexture("_MainTex", color1);

		bloodload = true;  
		
		// Both rolls give 1 or 2. A runstate of 1 uses "shamble", and a deathanimno of 1 uses
		// "fallBack".
		runstate = Random.Range (1,3);
		deathanimno = Random.Range (1,3);
		
		attackmode = false; 
		soundmode = true;
		dogname = gameObject.transform.name;
		startrun = false;
		dead = false;
		deadanimation = true;
		
		if(runstate == 1)
			walkanim = "shamble";
		else
			walkanim = "walk";
		
		if(deathanimno == 1)
			deathanim = "fallBack";
		else
			deathanim = "fallToFace";
		
		
	}
	
	// Use this for initialization
	void Start () 
	{
		bloodload = true;
		
		attackmode = false;
		dogname = gameObject.transform.name;
		startrun = false;
		dead = false;
		deadanimation = true;
	}
	
	// Update is called once per frame

	void Update () {	
		
		// The left and right ray directions are the forward direction turned 30 degrees each way
		// about the up axis.
		Vector3 leftDir = Quaternion.AngleAxis( 30, transform.up ) * transform.forward;
		Vector3 rightDir = Quaternion.AngleAxis( -30, transform.up ) * transform.forward;
		
		// The match sets dead, and dead stays set until waitforReload clears it.
		if(transform.name == Weapon.objhittedname)
		{
			dead = true;
		}
		//DEAD ANIMATION is played
		if(dead && deadanimation)
		{
			animation.Play(deathanim);
			GUIController.KilledAnimals++;
			collider.enabled = false;
			StartCoroutine(waitforReload());
			deadanimation = false;
		}
		
		//Attack the player when reaching the player
		
		if(!dead)
		{ 
			
			if(attackmode)
			{
				animation.Play("attack2");

					// soundmode is set back to true only in Awake. So the attack sound and
					// waitforend start at most once for each object.
					if(soundmode)
					{
						audio.PlayOneShot(dogsound);
						soundmode = false;
						StartCoroutine(waitforend());
					}
				}
			
			if(!attackmode)
			{
				// Values other than 0 or 1 leave startrun as it was.
				if(PlayerPrefs.GetInt("startrunning") == 1)
				{
					startrun = true;
				}
				else if(PlayerPrefs.GetInt("startrunning") == 0)
				{
					startrun = false;
				}
				
				if(startrun)
				{
					animation.Play(walkanim);

					transform.position += transform.forward * runSpeed * Time.deltaTime;
					
					// The ray origin is 1.8 units up and 2 units toward world -z from the pivot,
					// whatever way the enemy faces.
					Vector3 forward = new Vector3(transform.position.x,transform.position.y +1.8f,transform.position.z-2);
					
					// Each ray is 1 unit long, and the left and right rays are skipped once an
					// earlier ray has found the player. hit keeps the cast that found the player,
					// because no rays are cast while attackmode is true.
					if(GUIController.savePlayerDeath == false){
						//center
						if(Physics.Raycast(forward, transform.forward, out hit, 1f))
						{
							Debug.DrawRay(forward, transform.forward, Color.red);
							if(hit.transform.gameObject.tag == "Player")
							{	
								attackmode = true;
							}
						}
						
						//left
						if(!attackmode && Physics.Raycast(forward, leftDir, out hit, 1f))
						{
							Debug.DrawRay(forward, leftDir, Color.red);
							
							if(hit.transform.tag == "Player")
							{	
								attackmode = true;
							}
						}
						
						//right
						if(!attackmode && Physics.Raycast(forward, rightDir, out hit, 1f))
						{
							Debug.DrawRay(forward, rightDir, Color.red);
							
							if(hit.transform.tag == "Player")
							{				
								attackmode = true;
							}
						}
					}
				}
			}
		}
	} 
	
	IEnumerator waitforend()
	{
		// Setting startrunning to 0 stops every reader of that key from running, including the
		// camera bob.
		RemotePlayerPrefs.SetInt("startrunning", 0);
		if(bloodload){
			// The blood appears at the player hit point 0.3 seconds after the attack starts, and
			// only once, guarded by bloodload.
			yield return new WaitForSeconds(0.3f);
			Instantiate(blood,hit.point,transform.rotation);
			bloodload = false;
		}
		PlayerDeath.deadplayer = true;
		attackmode = false;
	}
	/// <summary>
	/// Hides the child objects named zombie, Point light and bipHandler for 3 seconds after a
	/// 1-second delay. It then renames the object, re-enables the collider, shows the children
	/// again and clears the death flags.
	/// </summary>
	IEnumerator waitforDestroy()
	{
		
		yield return new WaitForSeconds(1f);
		
		foreach(Transform child in gameObject.transform)
		{
			if(child.name == "zombie")
				child.renderer.enabled = false;
			if(child.name == "Point light")
				child.light.enabled = false;
			if(child.name == "bipHandler")
				child.gameObject.SetActive(false);
		}
		
		yield return new WaitForSeconds(3f);
		
		transform.name = Random.Range(10000,200000).ToString();
		collider.enabled = true;

		
		foreach(Transform child in gameObject.transform)
		{
			if(child.name == "zombie")
				child.renderer.enabled = true;
			if(child.name == "Point light")
				child.light.enabled = true;
			if(child.name == "bipHandler")
				child.gameObject.SetActive(true);
		}
		deadanimation = true;
		dead = false;
	}
	
	IEnumerator waitforReload()
	{	
		yield return new WaitForSeconds(2f);

		// The name is replaced with a random number from 10000 to 199999, so the old name that
		// matched Weapon.objhittedname is gone.
		transform.name = Random.Range(10000,200000).ToString();
		// Respawns the enemy ahead of the player in world z. For example, a player at x 10, z 100
		// gives x from -25 to 45 and z from 160 to 180, at height 0.
		transform.position = new Vector3(Player.transform.position.x+Random.Range(-35f,35f),0,Player.transform.position.z+Random.Range(60f,80f));
		
		collider.enabled = true;
		deadanimation = true;
		dead = false;
	}	
		
}
