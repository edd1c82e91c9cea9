/*
 * Keeps in-app product IDs and an app secret alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class Configurations : MonoBehaviour
{
    public List<string> InAppIDs;
    public string AndroidAppSecret;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
