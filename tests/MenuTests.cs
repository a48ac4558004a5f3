using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartScreenWritesDefaultsAndStartOpensGameModes()
	{
		Open("ToppleTowersStartScreen");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundEffectVolume"));
		Assert.Equal(2, PlayerPrefs.GetInt("SmokeQuality"));
		Click("Start");
		Assert.Equal("ToppleTowersGameModeSelection", Asked);
		Assert.Empty(Host.Errors);
	}
}
