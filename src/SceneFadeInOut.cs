/*
 * Runs a full-screen GUITexture fade. When a scene starts, it fades the texture to clear, faster
 * if savemeCalled is set, and then disables it. When endStarting is set, it fades toward black,
 * turns on the dog-eating audio at alpha 0.2 and sets GUIController.missionfailed at alpha 0.4. If
 * GUIController.saveMeReloaded is set, it goes back to the start fade.
 */
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour {

	public static bool sceneStarting = true; 
	public static bool endStarting;
	public AudioClip dogsound;
	public GameObject dogEatingAudio;
	public static bool savemeCalled;
	float fadeSpeed = 2.5f;
	bool soundmode = true;

	void Awake ()
	{
		savemeCalled = false;
		dogEatingAudio.SetActive(false);
		sceneStarting = true;
		endStarting = false;
		guiTexture.pixelInset = new Rect(0.0f,0.0f,Screen.width,Screen.height);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(sceneStarting)
		{
			if(savemeCalled)
			{
				SaveMeStartScene();
			}
			else
			{
				StartScene();
			}
		}

		if(endStarting)
		{
			if(!GUIController.saveMeReloaded)
			{
				sceneStarting = false;
				EndScene();
				
			}
			else
			{
				sceneStarting = true;
				endStarting = false;
			}
		}
	}

	void SaveMeFadeToClear ()
	{
		// A Lerp factor of 5*deltaTime closes about 8% of the gap each frame at 60 fps, compared
		// with about 4% for the normal fadeSpeed of 2.5.
		guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, 5*Time.deltaTime);
	}

	void FadeToClear ()
	{
		guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
	}
	
	void FadeToBlack ()
	{
		// A factor of 0.2*deltaTime makes this fade slow. Starting from clear, alpha reaches 0.2
		// after about 1.1 seconds and 0.4 after about 2.6 seconds.
		guiTexture.color = Color.Lerp(guiTexture.color, Color.black,0.2f * Time.deltaTime);
	}

	void SaveMeStartScene()
	{
		GUIController.saveMeReloaded = false;
		SaveMeFadeToClear();
		
		// Lerp never reaches zero exactly, so the fade is stopped once alpha falls to 0.05.
		if(guiTexture.color.a <= 0.05f)
		{
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
			sceneStarting = false;
			savemeCalled = false;
			GUIController.saveMeReloaded = false;
		}
	}

	void StartScene ()
	{
		GUIController.saveMeReloaded = false;
		FadeToClear();

		if(guiTexture.color.a <= 0.05f)
		{
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
			sceneStarting = false;
			GUIController.saveMeReloaded = false;
		}
	}
	
	public void EndScene ()
	{
		guiTexture.enabled = true;
		FadeToBlack();
		if(guiTexture.color.a >= 0.4f)
		{
			GUIController.missionfailed = true;
		}
		
		if(guiTexture.color.a >= 0.2f)
		{
			dogEatingAudio.SetActive(true);
		}
	}
}
