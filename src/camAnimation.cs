/*
 * Bobs the camera while the player runs. It alternates the "walkLeft" and "walkRight" clips,
 * starting a new one only when none is playing, and only while the controller is grounded. The
 * startrunning key turns movement and the running sound on and off. Setting the static
 * collisionanimation flag plays "collisionAnim" until waitforAnimation clears the flag.
 */
using UnityEngine;
using System.Collections;

public class camAnimation : MonoBehaviour {
	
	public CharacterController playerController;
	public Animation anim;
	
	private bool isMoving = false;
	
	private bool left;
	private bool right;
	public static bool collisionanimation= false;
	public GameObject runningSound;
	
void CameraAnimations(){
		if(playerController.isGrounded){
			if(isMoving){
				// left and right swap after each clip starts, which makes the bob alternate sides.
				if(left){
					if(!anim.isPlaying){
						anim.Play("walkLeft");
						left = false;
						right = true;
					}
				}
				if(right){
					if(!anim.isPlaying){
						anim.Play("walkRight");
						right = false;
						left = true;
					}
				}
			}
		}
	}
	// Use this for initialization
	void Start () {
			
			left = true;
			right = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("startrunning") == 0) {
						isMoving = false;
				}
		if(PlayerPrefs.GetInt("startrunning") == 1)
		{
			isMoving = true;
		}



		//sound effect

		if (isMoving) {
			// The sound is turned on only while GUIController.resume is true, but it is turned off
			// whenever movement stops.
			if(GUIController.resume){
				runningSound.SetActive(true);
			}
		} else {
			runningSound.SetActive(false);
		}

		if (collisionanimation) {
			// While the flag is set, the clip is replayed and a new waitforAnimation is started
			// every frame. The first one to finish clears the flag after 0.3 seconds.
			anim.Play("collisionAnim");
			StartCoroutine(waitforAnimation());
				}
		
		CameraAnimations();
	}
	 IEnumerator waitforAnimation()
{
		
		yield return new WaitForSeconds(.3f);
				
				collisionanimation = false;
				
		}
}
