// Stands in for FlurryAndroid, the analytics plugin: each call is recorded in the stand-in's log as "analytics: method(args)".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
	public static void enableAppCircle(string apiKey)
	{
		Record("enableAppCircle", apiKey);
	}

	public static void onStartSession(string apiKey)
	{
		Record("onStartSession", apiKey);
	}

	public static void onEndSession()
	{
		Record("onEndSession");
	}

	public static void logEvent(string eventName, bool isTimed = false)
	{
		Record("logEvent", eventName, isTimed);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed = false)
	{
		Record("logEvent", eventName, "{" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}", isTimed);
	}

	public static void endTimedEvent(string eventName)
	{
		Record("endTimedEvent", eventName);
	}

	static void Record(string method, params object[] args)
	{
		StandIn.Record("analytics: " + method + "(" + string.Join(", ", args) + ")");
	}
}
