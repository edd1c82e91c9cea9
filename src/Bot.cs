using UnityEngine;

/// <summary>
/// Hovering physics body: thrusters push up near the ground, and drag stays off until the body
/// falls below parachuteHeight.
/// </summary>
public class Bot : MonoBehaviour
{
    public float thrusterStrength, thrusterDistance, additionalMass;
    public Transform[] thrusters;
    private float tempDrag;
    public float parachuteHeight = 50f;
    void Start()
    {
        // Remembers the authored drag so it can be restored later.
        tempDrag = rigidbody.drag;
        rigidbody.drag = 0;
    }
	// Update is called once per frame
	void FixedUpdate ()
    {
        RaycastHit hit;
        //Creating upward force for thrusters
        foreach(Transform t in thrusters)
        {
            //If distance to the ground is smaller then thrusterdistance, apply thrust
            if (Physics.Raycast(t.position, t.up * -1, out hit, thrusterDistance))
            {
                //The closer to the ground the stronger the thrust
                float forceScale = 1f - (hit.distance / thrusterDistance);
                // Example: hit.distance 2 with thrusterDistance 4 gives forceScale 0.5, so half
                // the thrust at that thruster.
                Vector3 vel = t.up * thrusterStrength * forceScale;
                // The force scales with total mass, adding additionalMass to the rigidbody's mass.
                vel = vel * Time.deltaTime * (rigidbody.mass + additionalMass);
                rigidbody.AddForceAtPosition(vel, t.position);
            }
        }
        if(transform.position.y < parachuteHeight)
        {
            rigidbody.drag = tempDrag;
        }
	}
}
