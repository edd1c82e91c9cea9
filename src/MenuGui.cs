/*
 * Runs the main menu: GUITextures are sized to screen width, the two buttons fade in to half
 * alpha, and hovering swaps each button's unfocused texture for its focused one. Clicking the demo
 * button loads the Demo scene, and clicking the download button opens a store page.
 */
using UnityEngine;

public class MenuGui : MonoBehaviour {
	public GUITexture ProWeapons,demoUnfocus,demoFocus,downloadUnfocus,downloadFocus;
 	private bool fadeStarting = true;
    public float fadeSpeed = 1.5f;
    private Color initialColor;
    
    
    private float sWidth;
	// Use this for initialization
	void Start () {
        // Sizes scale against a 1280-pixel reference width: at 640 pixels sWidth is 0.5, so the
        // 166-pixel buttons become 83.
        sWidth = Screen.width / 1280.0f;
        ResizingTextures();
		demoFocus.enabled =false;
		downloadFocus.enabled = false;
        initialColor = demoUnfocus.color;
        initialColor.a = 0;
        demoUnfocus.color = initialColor;
        downloadUnfocus.color = initialColor;

	}
	
	// Update is called once per frame
	void Update () {
		DemoClick();
		DownloadClick();
        if (fadeStarting)
        {
            StartFade();
        }
	}

    void FadeIn()
    {
        // Lerp closes a fraction of the remaining gap each frame, so alpha approaches 0.5 without
        // reaching it; at fadeSpeed 1.5 and 60 fps that fraction is 0.025.
        initialColor.a = Mathf.Lerp(initialColor.a, 0.5f, fadeSpeed * Time.deltaTime);
        demoUnfocus.color = initialColor;
        downloadUnfocus.color = initialColor;
    }

    void StartFade()
    {
        FadeIn();
        // Snapping to 0.5 once alpha passes 0.49 ends the otherwise endless approach and stops the
        // fade.
        if (initialColor.a >= 0.49f)
        {
            initialColor.a = 0.5f;
            demoUnfocus.color = initialColor;
            downloadUnfocus.color = initialColor;
            fadeStarting = false;
        }
    }

    void ResizingTextures()
    {
        // The negative x and y are half the width and height, so each texture is centred on its
        // transform position.
        ProWeapons.pixelInset = new Rect(-sWidth * 262.5f, -sWidth * 43, sWidth * 525, sWidth * 86);
        demoUnfocus.pixelInset = new Rect(-sWidth * 83, -sWidth * 83, sWidth * 166, sWidth * 166);
        demoFocus.pixelInset = new Rect(-sWidth * 83, -sWidth * 83, sWidth * 166, sWidth * 166);
        downloadUnfocus.pixelInset = new Rect(-sWidth * 83, -sWidth * 83, sWidth * 166, sWidth * 166);
        downloadFocus.pixelInset = new Rect(-sWidth * 83, -sWidth * 83, sWidth * 166, sWidth * 166);
    }

    void DemoClick()
    {
        if (demoUnfocus.HitTest(Input.mousePosition))
        {
            demoFocus.enabled = true;
            demoUnfocus.enabled = false;
            if (Input.GetMouseButtonDown(0))
            {
                Application.LoadLevel("Demo");
            }
        }
        else
        {
            demoUnfocus.enabled = true;
            demoFocus.enabled = false;
        }
    }

    void DownloadClick()
    {
        if (downloadUnfocus.HitTest(Input.mousePosition))
        {
            downloadFocus.enabled = true;
            downloadUnfocus.enabled = false;
            if (Input.GetMouseButtonDown(0))
            {
                Application.OpenURL("https://publisher.example/store/weapons");
            }
        }
        else
        {
            downloadUnfocus.enabled = true;
            downloadFocus.enabled = false;
        }
    }

}
