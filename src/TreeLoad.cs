using UnityEngine;

/// <summary>
/// Places the next stretch of forest: when a TreeLoading trigger raises loadtree, a copy of the
/// layout for tier prefabno goes 80 units ahead of the player.
/// </summary>
public class TreeLoad : MonoBehaviour
{
	public static int prefabno = 1;
	public static bool loadtree;

	/// <summary>
	/// One layout per tier, 1 to 5.
	/// </summary>
	public GameObject[] layouts;
	public Transform player;

	void Start()
	{
		prefabno = 1;
		loadtree = false;
	}

	void Update()
	{
		if (loadtree)
		{
			loadtree = false;
			Instantiate(layouts[prefabno - 1], new Vector3(player.position.x, 0, player.position.z + 80f), Quaternion.identity);
		}
	}
}
