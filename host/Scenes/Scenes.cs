using UnityEngine;

// The levels the code loads, built as their scenes would set them up, and the host's settings they read.
public static class Scenes
{
	public static string WeatherUrl = "http://127.0.0.1:5080/weather";
	public static string NewsUrl = "http://127.0.0.1:5080/news/GetNews";

	public static void RegisterAll()
	{
		StandIn.RegisterScene("Base", BaseScene.Build);
		StandIn.RegisterScene("KarateBaz", KarateBazScene.Build);
		StandIn.RegisterScene("Touch", TouchScene.Build);
	}
}
