/*
 * Bridges Unity to a Java alarm plugin on Android. Each static call gets the current Unity
 * activity from UnityPlayer and passes it to a static plugin method. That method either sets an
 * alarm from an hour, minutes and a sound name, or clears it.
 */
using UnityEngine;

public class BazSveglia_android : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	public static void AndroidPluginSetAlarm(string hour, string minutes, string alarmSoundName)
	{  
		Debug.Log ("ALARM!!!!!!!!!!!!!!!!!");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		Debug.Log (unityPlayer);
		// The running activity is the first argument of both plugin calls.
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		Debug.Log (activity);
		AndroidJavaClass AlarmPlugin = new AndroidJavaClass("com.welvotia.minibaz.AndroidAlarmPlugin");
		Debug.Log (AlarmPlugin);
		// Hour and minutes cross the bridge as strings, and this side does no parsing or range
		// check on them.
		AlarmPlugin.CallStatic("setAlarm", activity, hour, minutes, alarmSoundName);
		
		Debug.Log("FINISH");
		
	}
	public static void AndroidPluginUnSetAlarm()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass AlarmPlugin = new AndroidJavaClass("com.welvotia.minibaz.AndroidAlarmPlugin");
		AlarmPlugin.CallStatic("unSetAlarm", activity);
		
	}
	
}
