/*
 * Starts a Flurry session on Android, enables AppCircle and logs an opening event the first time
 * Initialize is called. The session ends when the component is destroyed or the application quits.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryInitializer : MonoBehaviour {

	public FlurryInitializer() {
		
	}

	/// <summary>
	/// The field is static, so the once-only guard is shared by every instance.
	/// </summary>
	private static bool initialized = false;
	
	/** Simple method to initialize data just once */
	public void Initialize()
	{
		if (!initialized) {
			
			FlurryAndroid.enableAppCircle("YOUR_FLURRY_APPCIRCLE_ID");
			
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
			Dictionary<string,string> paramsEvent = new Dictionary<string, string>();
			paramsEvent.Add("maglietta","Baz_Normale_1");
			FlurryAndroid.logEvent("Maglietta Impostata", paramsEvent, true);
			
			initialized = true;
		}
	}
	
	void OnDestroy()
	{
		FlurryAndroid.onEndSession();
	}
	
	void OnApplicationQuit()
	{
		FlurryAndroid.onEndSession();
	}
	
}
