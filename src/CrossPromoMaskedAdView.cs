using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Promo slot with a name label and image, refreshed through RefreshCrossAd after a click.
/// </summary>
public class CrossPromoMaskedAdView : MonoBehaviour {

	public System.Action<int> RefreshCrossAd;

	[SerializeField]
	private int adIndex;

	[SerializeField]
	private Text name; 

	[SerializeField]
	private Image image;

	CrossPromoAdModel adData;

	Sprite silhouette;

	void Start()
	{
		silhouette = Resources.Load<Sprite> ("Masked/silhouette");
		image.sprite = silhouette;
	}

	/// <summary>
	/// The download starts before the label is set. With no ad the label is left as it was,
	/// as the coroutine leaves the image.
	/// </summary>
	public void SetAdData( CrossPromoAdModel model )
	{
		this.adData = model;
		StartCoroutine( DownloadImage() );
		if (adData != null) name.text = adData.name;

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

	/// <summary>
	/// Shows the silhouette while maskedImage loads; on error it logs and keeps the silhouette.
	/// </summary>
	IEnumerator DownloadImage() 
	{
		if (adData == null) 
		{
			Debug.Log ("Ad Data Null in downloadImage");
			yield break;
		}

		image.sprite = silhouette;

		WWW downloader = new WWW( adData.maskedImage  );
		yield return downloader;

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
	}
}
