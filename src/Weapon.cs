using UnityEngine;

/// <summary>
/// A gun. While it is active a tap fires it along the main camera's view; on a hit a bullet is
/// placed there with that hit as its target.
/// </summary>
public class Weapon : MonoBehaviour
{
	/// <summary>
	/// Name of the last zombie or dog hit; the one with that name dies.
	/// </summary>
	public static string objhittedname;

	public GameObject bullet;
	public float range = 200f;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Fire();
		}
	}

	void Fire()
	{
		Transform view = Camera.main.transform;
		RaycastHit hit;
		if (Physics.Raycast(view.position, view.forward, out hit, range))
		{
			GameObject shot = (GameObject)Instantiate(bullet, hit.point, Quaternion.identity);
			shot.GetComponent<GenericBullet>().target = hit;
		}
	}
}
