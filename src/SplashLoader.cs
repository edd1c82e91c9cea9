using UnityEngine;
using System.Collections;
using UnityEngine.UI;



/// <summary>
/// Waits for ServerData, chooses the day's levels, then loads scene index 1 in the background.
/// </summary>
public class SplashLoader : MonoBehaviour {

	public Image ProgressBar;
	public Text LoadingLabel;

	private AsyncOperation ao;

	bool isLoaded;

	void Start()
	{
		// Subscribes before Init so the callback is in place even if loading completes during the
		// Init call.
		ServerData.OnDataLoaded += StartLoading;
		ServerData.SharedInstance.Init ();
	}

	void StartLoading()
	{
		SetLevels();
		ServerData.OnDataLoaded -= StartLoading;
		StartCoroutine( "AsynchronousLoad" );
	}

	private void SetLevels()
	{
		// Levels are rerolled only when the stored date string differs from today's, which is then
		// stored, so they stay for the rest of the day.
		if (PlayerPrefs.GetString ("_Date", string.Empty).Equals (System.DateTime.Now.Date.ToString ())) {
		
		} else {
		
			for( int i = 0; i < 4 ; i ++ )
			{
				// Each slot i draws from its own band of six values, so i=2 yields 12 to 17.
				int rand = UnityEngine.Random.Range( i*6, (i+1)*6 );
				PlayerPrefs.SetInt( "Level" + i , rand);
			}
			PlayerPrefs.SetString ("_Date", System.DateTime.Now.Date.ToString ());
		}
		PlayerPrefs.Save ();
	}

	IEnumerator AsynchronousLoad()
	{

		yield return null;
		ao = Application.LoadLevelAsync( 1 );
		ao.allowSceneActivation = false;

		while( !ao.isDone )
		{
			// Async loading pauses at 0.9 while activation is held, so dividing by 0.9 makes the
			// bar reach full at that point.
			float progress = Mathf.Clamp01( ao.progress / 0.9f );
		
			if( ProgressBar != null )
			{
				ProgressBar.fillAmount = progress;
			}

			if( ao.progress >= 0.9f && ! isLoaded )
			{
				isLoaded = true;
				//Activate The Scene
				ao.allowSceneActivation = true;
			}

			yield return null;
		}
	}

	void OnApplicationPause( bool pauseStatus )
	{ 

	}
}
