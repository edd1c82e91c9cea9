/*
 * On creation, pushes the rigidbody with forceAdd plus a random offset from -50 to 50 on each
 * local axis.
 */
using UnityEngine;

public class DeadBodyScript : MonoBehaviour {
	Vector3 forceAdd;
	float forceRandomness = 50.0f;
	
	
	// Use this for initialization
	void Awake () {
		rigidbody.AddRelativeForce(forceAdd+new Vector3((Random.value*2.0f-1.0f)*forceRandomness,(Random.value*2.0f-1.0f)*forceRandomness,(Random.value*2.0f-1.0f)*forceRandomness));
	}
}
