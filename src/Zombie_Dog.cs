/*
 * Drives one dog enemy with the same cycle as Zombie_Controller. It runs while startrunning is 1
 * and probes for the player with three 1-unit rays. On reaching the player it attacks once,
 * stopping the run and flagging the player dead. It dies when its name matches
 * Weapon.objhittedname, and after 2 seconds it respawns ahead of the player. It differs in its
 * texture array, five death animations, two running speeds and a shorter delay before the blood
 * appears.
 */
using UnityEngine;
using System.Collections;

public class Zombie_Dog : MonoBehaviour {
	public GameObject dog;
	public Texture2D[] textures;


	public GameObject Player;
	public float runSpeed = 3f;
	
	float rotationSpeed = 3f;

	string dogname = string.Empty;
	int runstate;
	int deathanimno;
	bool startrun;

	bool deadanimation= true;
	bool bloodload= true;

	public AudioClip dogsound;

	bool soundmode= true;  
	public GameObject blood;

	bool dead = false;

	RaycastHit hit;
	public bool attackmode = false;


	
	void Awake(){
		Player = GameObject.FindGameObjectWithTag ("Player");
		// The index runs from 0 to Length - 1, so the textures array needs at least one entry for
		// this lookup. A null entry leaves the material's texture unchanged.
		int textureno = Random.Range(0,textures.Length);
		if(textures[textureno] != null)
			dog.renderer.material.SetTexture("_MainTex", textures[textureno]);

		bloodload = true;  
		
		runstate = Random.Range (1,3);
		// deathanimno is 1 to 5, which selects one of the animations "death_01" to "death_05".
		deathanimno = Random.Range (1,6);
		
		attackmode = false; 
		soundmode = true;
		dogname = gameObject.transform.name;
		startrun = false;
		dead = false;
		deadanimation = true;
	}
	
	// Use this for initialization
	void Start () 
	{
		bloodload = true;  
		
		// Start rolls runstate and deathanimno again, so the values from Awake are replaced before
		// the first Update.
		runstate = Random.Range (1,3);
		deathanimno = Random.Range (1,6);

		attackmode = false; 
		dogname = gameObject.transform.name;
		startrun = false;
		dead = false;
		deadanimation = true;
	}
	
	// Update is called once per frame

	void Update () 
	{				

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
			animation.Play("death_0"+deathanimno);
			GUIController.KilledAnimals++;
			collider.enabled = false;
			StartCoroutine(waitforReload());
			deadanimation = false;
		}


		//Dog Attack to player when he reaches to player
				
		if(!dead)
 		{ 
			
			if(attackmode)
			{
				animation.Play("attack_04");

				// soundmode is never set back to true after Awake, so the sound and waitforend
				// start at most once for each dog.
				if(soundmode)
				{
					audio.PlayOneShot(dogsound);
					soundmode = false;
					StartCoroutine(waitforend());
				}
			}
			
			if(!attackmode)
			{
				// Values other than 0 or 1 leave startrun unchanged.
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
					// A runstate of 1 runs with "run_fast" at runSpeed, which defaults to 3. A
					// runstate of 2 runs with "run" at a fixed 4 units per second. Both paths cast
					// the same rays.
					if(runstate == 1)
					{
						animation.Play("run_fast");
						
						transform.position += transform.forward * runSpeed * Time.deltaTime;
						
						
						// The ray origin is 1.8 units up and 2 units toward world -z. The rays are
						// 1 unit long, and the side rays are skipped once the player is found.
						Vector3 forward = new Vector3(transform.position.x,transform.position.y +1.8f,transform.position.z-2);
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
					else
					{
						animation.Play("run");
						// This speed is fixed at 4 and ignores runSpeed.
						transform.position += transform.forward * 4 * Time.deltaTime;
						
						
						Vector3 forward = new Vector3(transform.position.x,transform.position.y +1.8f,transform.position.z-2);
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
	} 

	IEnumerator waitforend()
	{
		// Setting startrunning to 0 stops every reader of the key. hit still holds the ray that
		// found the player, since no rays are cast during an attack.
		RemotePlayerPrefs.SetInt("startrunning", 0);
		if(bloodload){
			// The blood is spawned once, 0.1 seconds in, and then PlayerDeath.deadplayer is set.
			yield return new WaitForSeconds(0.1f);
			Instantiate(blood,hit.point,transform.rotation);
			bloodload = false;
		}
		PlayerDeath.deadplayer = true;
		attackmode = false;
	}
	/// <summary>
	/// Hides the children named zombie_dog_low and Bip01 for 3 seconds after a 1-second delay. It
	/// then renames the dog, restores the collider and children, and clears the death flags.
	/// </summary>
	IEnumerator waitforDestroy()
	{

		yield return new WaitForSeconds(1f);

		foreach(Transform child in gameObject.transform)
		{
			if(child.name == "zombie_dog_low")
				child.renderer.enabled = false;
			if(child.name == "Bip01")
				child.gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(3f);

		transform.name = Random.Range(10000,200000).ToString();
		collider.enabled = true;
		
		foreach(Transform child in gameObject.transform)
		{
			if(child.name == "zombie_dog_low")
				child.renderer.enabled = true;
			if(child.name == "Bip01")
				child.gameObject.SetActive(true);
		}
		deadanimation = true;
		dead = false;
	}

	IEnumerator waitforReload()
	{	
		yield return new WaitForSeconds(2f);
		transform.name = Random.Range(10000,200000).ToString();
		// Respawns the dog 60 to 80 units ahead of the player in world z and within 30 units in x,
		// at height 0.
		transform.position = new Vector3(Player.transform.position.x+Random.Range(-30f,30f),0,Player.transform.position.z+Random.Range(60f,80f));
		
		collider.enabled = true;
		deadanimation = true;
		dead = false;
	}		
	 
}
