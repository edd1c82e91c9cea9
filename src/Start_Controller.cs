using UnityEngine;

public class Start_Controller : MonoBehaviour
{
    public Animation anim;

    // Use this for initialization
    void Start()
    {
        // Start and Update both ask for this clip by name, so anim must hold a clip with exactly
        // this name.
        anim.Play("New Animation");
    }

    // Update is called once per frame
    void Update()
    {
        anim.Play("New Animation");
    }
}
