/*
 * Runs the menu scenes: the caching boot chain, the splash, the start screen with its defaults,
 * quit prompt and resume offer, the game mode and area selections, and the level lists. Each test
 * opens a scene through Open, some with a second number, then clicks, touches or steps frames. It
 * checks the scene requested as Asked or Host.LevelsAsked, the time scale and PlayerPrefs.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void BootSlowsTimeLoadsTheCachingSceneThenTheStartScreen()
	{
		// Opening the boot scene sets time scale 0.4, Startup to 1 and landscape; within 60 frames
		// it asks for the second caching scene and then the start screen, and Distinct drops any
		// repeated requests so only that order is compared.
		Open("ToppleTowersLevelCacheing");
		Assert.Equal(0.4f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Startup"));
		Assert.False(iPhoneSettings.verticalOrientation);
		Host.Step(60);
		Assert.Equal(new[] { "ToppleTowersLevelCacheing2", "ToppleTowersStartScreen" }, Host.LevelsAsked.Distinct());
		Assert.Equal("ToppleTowersStartScreen", Host.LoadedScene);
	}

	[Fact]
	public void SplashDrawsItsSixFramesInTurnAndFollowsLandscape()
	{
		// Host.Orientation is shared state, so it is set before the splash opens and put back to
		// Unknown at the end, so later tests do not inherit landscape.
		Host.Orientation = DeviceOrientation.LandscapeRight;
		Open("CloseLevelAfterCacheing");
		// Each of the 60 frames must draw exactly one item, and after Distinct removes repeats the
		// six splash frames must appear in order 1 to 6.
		var shown = Enumerable.Range(0, 60).Select(_ => { Host.Step(); return Host.Drawn.Single().Text; }).Distinct();
		Assert.Equal(Enumerable.Range(1, 6).Select(i => "ToppleTowersSplashScreen/WelvalioSplashScreen_00000" + i), shown);
		Assert.Equal(iPhoneScreenOrientation.LandscapeRight, iPhoneSettings.screenOrientation);
		Host.Orientation = DeviceOrientation.Unknown;
	}

	[Fact]
	public void CachingSceneSleepsOnlyNearStillBodies()
	{
		// The scene leaves its body asleep, but a second CloseLevelAfterCacheing2 added later must
		// not put to sleep a body moving at 4 units per second.
		Open("CloseLevelAfterCacheing2", 0);
		Assert.True(Find<Rigidbody>().IsSleeping());
		var fast = new GameObject("fast").AddComponent<Rigidbody>();
		fast.velocity = new Vector3(4, 0, 0);
		new GameObject("again").AddComponent<CloseLevelAfterCacheing2>();
		Assert.False(fast.IsSleeping());
	}

	[Fact]
	public void CachingLevelDataLoadsItsLevelThenTheStartScreen()
	{
		// Exactly these two scenes are asked for, in this order.
		Open("CacheingLevelData", 3);
		Assert.Equal(new[] { "Main_DoubleDecker", "ToppleTowersStartScreen" }, Host.LevelsAsked);
		Assert.Equal("ToppleTowersStartScreen", Host.LoadedScene);
	}

	[Fact]
	public void StartScreenWritesDefaultsAndItsButtonsLoadTheirScenes()
	{
		Open("ToppleTowersStartScreen");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundEffectVolume"));
		Assert.Equal(2, PlayerPrefs.GetInt("GameSpeedQuality"));
		Click("Preferences");
		Assert.Equal("Preferences", Asked);
		// The start screen is reopened so Start is clicked on a fresh screen rather than after the
		// Preferences request.
		Open("ToppleTowersStartScreen");
		Click("Start");
		Assert.Equal("ToppleTowersGameModeSelection", Asked);
	}

	[Fact]
	public void QuitAsksFirstAndNoReturnsToTheMenu()
	{
		Open("ToppleTowersStartScreen");
		Click("Quit");
		Host.Step();
		// Quit replaces the menu with a confirmation that hides Start; No brings Start back and
		// Yes requests the quit.
		Assert.True(Shows("Are you sure you want to quit ?"));
		Assert.Null(Control("Start"));
		Click("No");
		Host.Step();
		Assert.NotNull(Control("Start"));
		Click("Quit");
		Host.Step();
		Click("Yes");
		Assert.True(Host.QuitAsked);
	}

	[Theory]
	[InlineData(6, false)]
	[InlineData(7, true)]
	public void ResumeIsOfferedOnlyPastLevelSix(int level, bool offered)
	{
		PlayerPrefs.SetFloat("SoundEffectVolume", 0.5f);
		PlayerPrefs.SetInt("CurrentLevel", level);
		PlayerPrefs.SetInt("Startup", 1);
		Open("ToppleTowersStartScreen", 2);
		// The resume question appears for CurrentLevel 7 but not 6; Yes asks for level 7 and
		// clears Startup to 0.
		Assert.Equal(offered, Shows("Would you like to continue from where you left off ? "));
		if (!offered) return;
		Click("Yes");
		Assert.Equal("ToppleTowersLevel7", Asked);
		Assert.Equal(0, PlayerPrefs.GetInt("Startup"));
	}

	[Theory]
	[InlineData("Back", "ToppleTowersStartScreen")]
	[InlineData("Tutorial", "ToppleTowersLevelSet1")]
	[InlineData("Main Game", "ToppleTowersLevelSelect")]
	public void GameModeButtonsLoadTheirScenes(string button, string scene)
	{
		Open("ToppleTowersGameModeSelection");
		Click(button);
		Assert.Equal(scene, Asked);
		// Each of the three mode buttons leaves the time scale at 0.004.
		Assert.Equal(0.004f, Time.timeScale);
	}

	[Theory]
	[InlineData("ToppleTowersLevelSelect", "ToppleTowersLevelSet2", "ToppleTowersLevelSet3")]
	[InlineData("ToppleTowersExtraLevelSelect", "ToppleTowersLevelSet11", "ToppleTowersLevelSet12")]
	public void AreaIconsLoadTheirSetsAndADragMovesTheView(string area, string first, string second)
	{
		Open(area);
		Click("LevelIcon1");
		Assert.Equal(first, Asked);
		Open(area);
		Click("LevelIcon2");
		Assert.Equal(second, Asked);
		Open(area);
		Click("Back");
		Assert.Equal("ToppleTowersGameModeSelection", Asked);
		Open(area);
		Touch(100, 100, 2, 1, TouchPhase.Moved);
		var view = GameObject.Find(area == "ToppleTowersLevelSelect" ? "LevelSelectControls" : "ExtraLevelSelectControls");
		// A drag of (2, 1) moves the view to (-200, -100, 0), which is -100 times the drag on each
		// axis, and InputVector.x is -200; the positions are compared as text, so only three
		// decimals count.
		Assert.Equal(new Vector3(-200, -100, 0).ToString(), view.transform.position.ToString());
		Assert.Equal(-200f, area == "ToppleTowersLevelSelect" ? Find<LevelSelectControls>().InputVector.x : Find<ExtraLevelSelectControls>().InputVector.x);
	}

	[Fact]
	public void LevelListTicksWonLevelsAndLoadsTheChosenOne()
	{
		PlayerPrefs.SetInt("Level12", 1);
		Open("ToppleTowersLevelSet2");
		// With only Level12 won, exactly one tick is drawn, level with the Level 12 control.
		var ticks = Host.Drawn.Where(d => d.Text == "TickTexture").ToList();
		Assert.Single(ticks);
		Assert.Equal(Control("Level 12").Rect.y, ticks[0].Rect.y);
		Click("Level 12");
		Assert.Equal("ToppleTowersLevel12", Asked);
	}

	[Theory]
	[InlineData("ToppleTowersLevelSet10", "ToppleTowersLevelSelect")]
	[InlineData("ToppleTowersLevelSet11", "ToppleTowersExtraLevelSelect")]
	public void LevelListBackGoesToTheAreaOfItsIndex(string set, string area)
	{
		// LevelSet10 leads back to the main level select and LevelSet11 to the extra one.
		Open(set);
		Click("Back");
		Assert.Equal(area, Asked);
	}
}
