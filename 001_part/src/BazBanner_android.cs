/*
 * Creates an AdMob smart banner at top center on Android when the component starts, and offers a
 * static call that destroys it.
 */
using UnityEngine;

public class BazBanner_android : MonoBehaviour {


	private bool initialized;

	void Start() {
		Debug.Log ("init");
		addBanner();
	}
	
	public static void addBanner() {
		
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		// Passing false makes the newly created banner visible.
		AdMobAndroid.hideBanner(false);
		
	}
	
	public static void removeBanner() {

		Debug.Log ("remove");
		AdMobAndroid.destroyBanner();
	}
	
	public static void PlayVideo(string indexVideo) {
		
	}	
}
