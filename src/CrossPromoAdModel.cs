/*
 * Serializable data for one cross promo ad: a display name, store links per platform, image
 * addresses per ad format, and an isShown flag that the views clear on click or close.
 */
using UnityEngine;
using System;
[Serializable]
public class CrossPromoAdModel  
{
	public string name;
	public string iosURL;
	public string androidURL;
	public string bannerImage;
	public string interstitialImage;



	public string maskedImage;
	public string interstitialImagePortrait;//UNUSED

	public bool isShown;

	public override string ToString ()
	{
		return string.Format ("[CrossPromoAdModel] name = {0}, bannerImage = {1},insterstitialImage = {2},maskedImage = {3}, androidURL = {4}, iosURL = {5}", name , bannerImage , interstitialImage , maskedImage, androidURL , iosURL);
	}
}
