/*
 * Attached as a component, but Start and Update are empty.
 */
using UnityEngine;

public class TerrainLoader : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
