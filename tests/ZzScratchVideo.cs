using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
[Collection("engine")]
public class ZzScratchVideo
{
	[Fact]
	public void Dump()
	{
		StandIn.Reset(); Scenes.RegisterAll(); HostData.Fresh();
		StandIn.LoadLevel("Base"); StandIn.Frames(2); StandIn.LoadLevel("Base"); StandIn.Frames(2);
		VideoPrefabs.AddVideoSwipe();
		StandIn.Log.Add("--- drag");
		StandIn.Drag("videoSwipe", 0, -300);
		StandIn.Wait(1.5f);
		StandIn.Log.Add("gancio " + StandIn.Find("Gancio").transform.position + " screen " + StandIn.ScreenPointOf(StandIn.Find("Gancio")));
		StandIn.Log.Add("telone " + StandIn.Find("Telone").transform.position + " code " + StandIn.ScreenPointOf(StandIn.Find("Code")));
		Transform a = StandIn.Find("allCd").transform; StandIn.Log.Add("allCd " + a.lossyScale + " " + a.position + " " + a.rotation.eulerAngles); foreach (Transform t in a) StandIn.Log.Add(t.name + " " + t.localPosition + " " + t.localScale + " " + t.position + " " + t.lossyScale+ " " + StandIn.ScreenPointOf(t.gameObject));
		StandIn.Log.Add("--- tap Code");
		StandIn.Tap("Code"); StandIn.Frames(2);
		foreach (Transform t in StandIn.Find("codex").transform) StandIn.Log.Add(t.name + " " + StandIn.ScreenPointOf(t.gameObject) + " " + ((TextMesh)t.GetComponent(typeof(TextMesh))).text);
		StandIn.Log.Add("chiudi " + StandIn.ScreenPointOf(StandIn.Find("ChiudiCode")));
		StandIn.Log.Add("--- tap Gancio");
		StandIn.Tap("ChiudiCode");
		StandIn.Tap("Gancio"); StandIn.Wait(1.5f);
		StandIn.Log.Add("telone " + (StandIn.Find("Telone") != null));
		File.WriteAllLines("/tmp/videolog.txt", StandIn.Log);
	}
}
