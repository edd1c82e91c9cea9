/*
 * Shows one banner slot, with a placeholder sprite until the model's bannerImage downloads and
 * then the fetched texture as a sprite. A click opens the Android link, clears isShown and raises
 * RefreshCrossAd with the slot's adIndex.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CrossPromoBannerAdView : MonoBehaviour {

	public System.Action<int> RefreshCrossAd;

	[SerializeField]
	private int adIndex;

	Image image;
	CrossPromoAdModel adData;

	Sprite silhouette;

	void Awake()
	{
		// Expects the Image on the first child; because Awake runs before Start, it is set before
		// the silhouette is assigned.
		image = transform.GetChild (0).GetComponent<Image> ();
	}

	void Start()
	{
		silhouette = Resources.Load<Sprite> ("Ads/CrossPromo");
		image.sprite = silhouette;
	}

	public void SetAdData( CrossPromoAdModel model )
	{
		this.adData = model;
		StartCoroutine( downloadImage() );
	}

	public void OnClickAd()
	{
		if (adData == null) 
		{
			Debug.Log ("Ad Data Null in OnClickAd");
			return;
		}
		Application.OpenURL (adData.androidURL);
		adData.isShown = false;

		if (RefreshCrossAd != null)
		{
			RefreshCrossAd (adIndex);
		}
	}

	IEnumerator downloadImage() 
	{
		if (adData == null) 
		{
			Debug.Log ("Ad Data Null in downloadImage");
			yield break;
		}

		image.sprite = silhouette;

		WWW downloader = new WWW( adData.bannerImage );
		yield return downloader;
			
		// A failed download is logged and the silhouette stays.
		if (downloader.error != null)
		{
			Debug.Log("Error : " + downloader.error);
			yield break;
		}
		if (downloader.isDone)
		{
			Texture2D tex = downloader.texture;
			// The sprite covers the whole texture, with its pivot at the centre.
			image.sprite = Sprite.Create(tex, new Rect(0 , 0 , tex.width , tex.height) , Vector2.one*0.5f );
		}
	}


}
