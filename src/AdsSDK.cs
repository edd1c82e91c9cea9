/// <summary>
/// The ad networks that the server's preference lists name, in AdsManager's switch order.
/// </summary>
public enum AdsSDK
{
	ADMOB,
	REVMOB,
	CHARTBOOST,
	UNITY_ADS,
}
