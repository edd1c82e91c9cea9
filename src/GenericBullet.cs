/*
 * A short-lived bullet whose target must be set before Start runs. If the hit is on a Dog or
 * maleZombie, it places a decal and records the hit's name in Weapon.objhittedname, then dies
 * dieTime seconds after Awake.
 */
using UnityEngine;

public class GenericBullet : MonoBehaviour
{

    public RaycastHit target;
    public GameObject bulletHoleDecal;
    private float t;
    public float decalDistance = 0.1f;
    public int dieTime = 2;

    // Use this for initialization
    void Awake()
    {
        t = Time.time;
    }
    void Start()
    {
        if (target.transform)
        {
            if ((target.transform.tag == ("Dog")) || (target.transform.tag == ("maleZombie")))
            {
                // Offsetting along the normal by decalDistance keeps the decal just off the
                // surface.
                Instantiate(bulletHoleDecal, target.point + target.normal * decalDistance, Quaternion.LookRotation(target.normal));
                Weapon.objhittedname = target.transform.name;
            }
          
        }
    }
    void Update()
    {
        if (Time.time - t >= dieTime)
        {
            Destroy(gameObject);
        }
    }
}
