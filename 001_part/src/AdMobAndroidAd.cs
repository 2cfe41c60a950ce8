/// <summary>
/// Banner sizes an AdMob Android ad can take; the explicit values are the integers stored or passed
/// on.
/// </summary>
public enum AdMobAndroidAd
{
	phone320x50 = 0,	//320x50  Standard Android Banner
	tablet300x250 = 1,
	tablet468x60 = 2,
	tablet728x90 = 3,
	smartBanner = 4
}

	//defines all the possible sizes of an AdMob Android ad
