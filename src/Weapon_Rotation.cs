using UnityEngine;

public class Weapon_Rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// 100 degrees per second about the vertical axis, scaled by frame time so speed doesn't
		// depend on frame rate.
		transform.Rotate(Vector3.up * 100 *Time.deltaTime);
	}
}
