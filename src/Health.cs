using UnityEngine;

/// <summary>
/// Hit points of a zombie or dog. At 0 it is marked hit, so it dies through its own death path.
/// </summary>
public class Health : MonoBehaviour
{
	public int health = 100;

	public void ReduceHealth(int damage)
	{
		health -= damage;
		if (health <= 0)
		{
			Weapon.objhittedname = name;
		}
	}
}
