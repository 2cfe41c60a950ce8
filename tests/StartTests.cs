using UnityEngine;
using Xunit;

[Collection("engine")]
public class StartTests
{
	[Fact]
	public void KarateStartsOnTheInstructionsAndTheirButtonStartsRoundOne()
	{
		StandIn.Reset();
		Scenes.RegisterAll();
		HostData.Fresh();
		StandIn.LoadLevel("KarateBaz");
		StandIn.Frames(2);
		Assert.NotNull(StandIn.Find("instructions(Clone)"));
		Assert.Equal(KarateBazState.InInstructionsScreen, KarateBaz.state);

		StandIn.Tap("btn_play");
		StandIn.Wait(3);
		Assert.Equal(KarateBazState.InRound, KarateBaz.state);
		Assert.Equal("1", ((TextMesh)StandIn.Find("levelText(Clone)").GetComponent(typeof(TextMesh))).text);
	}
}
