/*
 * Same trigger as TreeLoading: a Player-tagged collider entering sets TreeLoad.loadtree.
 */
using UnityEngine;

public class TreeLoading2 : MonoBehaviour {

	private void OnTriggerEnter(Collider col){
		if(col.transform.tag == "Player"){
			TreeLoad.loadtree = true;
		}
	}

}
