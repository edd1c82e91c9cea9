using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    public GameObject prefab;
    // Use this for initialization
    void Start()
    {
        // Spawns the prefab only if one is assigned, and locks the cursor either way.
        if (prefab)
        {
            Instantiate(prefab);
        }
        Screen.lockCursor = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Relocks the cursor on click after it is freed, for example by Escape.
        if (Input.GetMouseButtonDown(0))
        {
            Screen.lockCursor = true;
        }
    }
}
