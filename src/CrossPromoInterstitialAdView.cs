using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Full-screen interstitial created by the controller; it reports when its image is ready and when
/// it is displayed.
/// </summary>
public class CrossPromoInterstitialAdView : MonoBehaviour {

	public System.Action OnInterstitialImageDownloaded;
	public System.Action OnInterstitialDisplayed;

	Image image;
	CrossPromoAdModel adData;

	Sprite silhouette;

	void Awake()
	{
		// Expects the Image on the second child.
		image = transform.GetChild (1).GetComponent<Image> ();
	}

	void Start()
	{
		if( Screen.orientation == ScreenOrientation.Landscape)
		{
			silhouette = Resources.Load<Sprite> ("Interstitial/silhouette-landscape");
		}
		else
		{
			silhouette = Resources.Load<Sprite> ("Interstitial/silhouette-landscape");
		}
		image.sprite = silhouette;
	}

	public void SetAdData( CrossPromoAdModel model )
	{
		this.adData = model;
		StartCoroutine( DownloadImage() );
	}

	/// <summary>
	/// Activates every direct child and raises OnInterstitialDisplayed, which makes the controller
	/// drop its cached reference.
	/// </summary>
	public void DisplayAd()
	{
		foreach (Transform t in transform) 
		{
			t.gameObject.SetActive(true);
		}

		if ( OnInterstitialDisplayed != null )
		{
			OnInterstitialDisplayed();
		}
	}

	public void OnClickAd()
	{
		if (adData == null) 
		{
			Debug.Log ("Ad Data Null in OnClickAd");
			return;
		}


		// Re-enables every child of the NGUI root before leaving for the store link, then destroys
		// this view.
		foreach (Transform t in FindObjectOfType<UIRoot>().transform) 
		{
			NGUITools.SetActive(t.gameObject , true);
		}

		Application.OpenURL (adData.androidURL);
		adData.isShown = false;
		DestroyImmediate (this.gameObject);
	}

	/// <summary>
	/// Close button: releases the ad, if any, and restores the NGUI root children, but opens no
	/// link.
	/// </summary>
	public void OnCrossClicked()
	{
		if (adData != null) adData.isShown = false;
		foreach (Transform t in FindObjectOfType<UIRoot>().transform) 
		{
			NGUITools.SetActive(t.gameObject , true);
		}
		DestroyImmediate (this.gameObject);
	}

	IEnumerator DownloadImage() 
	{
		if (adData == null) 
		{
			Debug.Log ("Ad Data Null in downloadImage");
			yield break;
		}

		image.sprite = silhouette;

		WWW downloader;

		if( Screen.orientation == ScreenOrientation.Landscape)
		{
			downloader = new WWW (adData.interstitialImage);
		}
		else
		{
			downloader = new WWW (adData.interstitialImage);
		}
		
		yield return downloader;

		// As in the banner view, a failed download is logged and the view is not reported ready.
		if (downloader.error != null)
		{
			Debug.Log("Error : " + downloader.error);
			yield break;
		}
		if (downloader.isDone)
		{
			Texture2D tex = downloader.texture;
			image.sprite = Sprite.Create(tex, new Rect(0 , 0 , tex.width , tex.height) , Vector2.one * 0.5f );
		}  

		// Raised only after a successful download, so only then is the interstitial cached.
		if ( OnInterstitialImageDownloaded != null )
		{
			OnInterstitialImageDownloaded();
		}
	}


}
