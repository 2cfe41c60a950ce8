/*
 * Wraps FlurryAndroid. Awake stores the component in the static instance, keeps its object across
 * loads and initializes its FlurryInitializer. Every method then forwards a name, with at most one
 * key/value pair, to logEvent or endTimedEvent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The analytics object of the Base scene, kept across levels; every part logs through instance.
/// </summary>
public class FlurryController : MonoBehaviour {

	public static FlurryController instance;

	void Awake () {
		// A later Awake on another copy overwrites instance; nothing here destroys the older
		// object.
		instance = this;
		DontDestroyOnLoad(gameObject);
		((FlurryInitializer)GetComponent(typeof(FlurryInitializer))).Initialize();
	}

	public void LogSingleEvent (string eventName) {
		FlurryAndroid.logEvent(eventName);
	}

	public void StartLogTimedEvent (string eventName) {
		FlurryAndroid.logEvent(eventName, true);
	}

	public void StartLogTimedEventWithParams (string eventName, string key, string value) {
		FlurryAndroid.logEvent(eventName, Params(key, value), true);
	}

	public void EndLogTimedEvent (string eventName) {
		FlurryAndroid.endTimedEvent(eventName);
	}

	public void LogLivelloKarate (int level) {
		// The level goes as a string: level 3 sends {livello: "3"}.
		FlurryAndroid.logEvent("Livello Karate", Params("livello", level.ToString()));
	}

	public void LogSveglia (string sound) {
		FlurryAndroid.logEvent("Sveglia Impostata", Params("suoneria", sound));
	}

	private static Dictionary<string, string> Params (string key, string value) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(key, value);
		return parameters;
	}
}
