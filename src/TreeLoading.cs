/*
 * Raises the shared TreeLoad.loadtree flag when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class TreeLoading : MonoBehaviour {

	private void OnTriggerEnter(Collider col){
		if(col.transform.tag == "Player"){
			TreeLoad.loadtree = true;
		}
	}


}
