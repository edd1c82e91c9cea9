/*
 * Removes its own GameObject four seconds after Start, using a coroutine that waits and then
 * destroys it.
 */
using UnityEngine;
using System.Collections;

public class Destroy : MonoBehaviour {
	GameObject player;
	
	// Use this for initialization
	void Awake () {
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	void Start () {
			StartCoroutine(waitforDestroy());
	}
	
       
    IEnumerator waitforDestroy()
    {
		  yield return new WaitForSeconds(4.0f);
		  Destroy(gameObject);
    }
	
	void Update () {
	}
}
