using UnityEngine;

/// <summary>
/// The player's guns, in the weapon shop's order. Only the equipped one ("weapon" 1 to 4) is
/// active; none equipped gives the first.
/// </summary>
public class WeaponController : MonoBehaviour
{
	public Weapon[] weapons;
	int index;

	void Start()
	{
		index = Mathf.Max(PlayerPrefs.GetInt("weapon"), 1) - 1;
		for (int i = 0; i < weapons.Length; i++)
		{
			weapons[i].gameObject.SetActive(i == index);
		}
	}

	public int GetIndex()
	{
		return index;
	}
}
