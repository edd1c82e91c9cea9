/*
 * Spawns amount randomly scaled copies of BlastPiece around the object, pushes those with
 * rigidbodies outward, and removes itself after lifetime seconds.
 */
using UnityEngine;
using System.Collections.Generic;
public class Explode : MonoBehaviour {
	public GameObject BlastPiece;
	public int amount;
	public float scale;
	public float force;
	public float lifetime = 3f;
	
	List<GameObject> pieces = new List<GameObject>();
	
	void Start()
	{
		if(BlastPiece)
		{
		for(int i =0 ; i < amount ; i++){						
			float s = Random.Range(scale/3,scale);
			// The integer Random.Range(-2,2) excludes its maximum, so each axis offset is -2 to 1.
			GameObject o = (GameObject)Instantiate(BlastPiece,transform.position+new Vector3(Random.Range(-2,2),Random.Range(-2,2),Random.Range(-2,2)),Quaternion.identity);
			o.transform.localScale = new Vector3(s,s,s);
			pieces.Add(o);
			Destroy(o,5f);
		}
		}
		foreach(GameObject go in pieces)
		{
			if(go.rigidbody)
			{
				go.rigidbody.AddExplosionForce(force,transform.position,10f,0,ForceMode.Impulse);
			}
		}
		Destroy(gameObject,lifetime);
	}
}
