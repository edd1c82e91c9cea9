/*
 * A blast that damages Health components and pushes rigidbodies within blastRadius, spawns an
 * effect, then destroys itself. It detonates after lifeTime in any mode, or earlier on any
 * collision in CollisionBased mode.
 */
using UnityEngine;
public class Explosive : MonoBehaviour {
	
	public Detonation detonation;
	public enum Detonation{TimeBased,CollisionBased,DetonatorBased};
	
	public GameObject Effect;
	[HideInInspector]
	public int force,damage;
	public float blastRadius;
	public float lifeTime = 3f;
	bool detonated;

	void Start () {
		Invoke("Detonate",lifeTime);
	}
	
	void Update () {
		
	}
	
	void OnCollisionEnter (Collision col) {
		if(detonation==Detonation.CollisionBased){
		 Detonate();
		}
	}
	
	public void Detonate(){
		// Destroy waits for the frame's end, so a second collision before then must not blast again.
		if(detonated) return;
		detonated = true;
		Collider[] colliders = Physics.OverlapSphere(transform.position,blastRadius);
		foreach(Collider col in colliders){
			if(col.GetComponent<Health>())
			{
				col.GetComponent<Health>().ReduceHealth(damage);
			}
			if(col.rigidbody){
				// The upward modifier of 1 adds lift as objects are pushed away from the centre.
				col.rigidbody.AddExplosionForce(force,transform.position,blastRadius,1f,ForceMode.Impulse);
			}
		}
		if(Effect){
			Instantiate(Effect,transform.position,Quaternion.identity);
		}
		Destroy(gameObject);
	}
}
