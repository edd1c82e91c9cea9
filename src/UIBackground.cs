/*
 * Gives this object's UI2DSprite its background sprite when the object wakes.
 */
using UnityEngine;

public class UIBackground : MonoBehaviour {

    [SerializeField]
    private Sprite iPhone_4;

    [SerializeField]
    private Sprite iPhone_5;

    [SerializeField]
    private Sprite iPhone_6;

    [SerializeField]
    private Sprite iPad;

	// Use this for initialization
	void Awake () {

        // The iPhone_4 sprite is set in Awake, so it is in place before any Start runs.
        gameObject.GetComponent<UI2DSprite>().sprite2D = iPhone_4;
	}
}
