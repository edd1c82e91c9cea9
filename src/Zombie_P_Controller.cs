/*
 * Each frame plays the shamble clip, eases its heading toward the player and advances 1.5 units
 * per second.
 */
using UnityEngine;
[RequireComponent(typeof(Animation))]

public class Zombie_P_Controller : MonoBehaviour {
	
	
	public Transform player;
	
	Transform myTransform;
	
	void Start (){
		myTransform = transform;
	}
	
	void Update (){
		
		animation.Play("shamble");
		Vector3 desiredPosition = player.position - myTransform.position;
		// Zeroing height keeps the turn level rather than tilting toward the player.
		desiredPosition.y = 0;
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(desiredPosition), 3 * Time.deltaTime);
		
		myTransform.position += myTransform.forward * 1.5f * Time.deltaTime;
		
	}
	
}
