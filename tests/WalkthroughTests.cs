/*
 * Plays the tutorial scenes the way a player reaches them: the start screen first, then the
 * tutorial stepped for 152 frames, then its message screens paged through with Next. Walk returns
 * the tutorial's script so a test can read its screen counter or state. NextUntil uses that
 * counter to stop on a given screen. The tests check what each screen writes to PlayerPrefs, the
 * time scale and field of view set in the tutorial scene, and the scene each exit button requests.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class WalkthroughTests : Play
{
	static T Walk<T>(string scene) where T : Component
	{
		Open("ToppleTowersStartScreen");
		Open(scene, 152);
		return Find<T>();
	}

	static void Slide(int index, float fraction)
	{
		// Picks the slider by its drawing order and clicks at the given fraction of its width.
		var slider = Host.Drawn.Where(d => d.Kind == "Slider").ElementAt(index).Rect;
		Host.Click(slider.x + slider.width * fraction, slider.y + 5);
		Host.Step();
	}

	static void NextUntil(SensitivityControls s, int screen)
	{
		while (s.MessagePosition < screen) Click("Next");
		Host.Step();
	}

	[Theory]
	[InlineData("ToppleTowerTutorial2", "ToppleTowersStartScreen")]
	[InlineData("ToppleTowerTutorial1", "ToppleTowerTutorial2")]
	public void ScreensRunFromSensitivityToContinue(string scene, string next)
	{
		Open("ToppleTowersStartScreen");
		Open(scene, 152);
		Assert.Empty(Host.Errors);
		Assert.NotNull(Find<MouseLookiPhone>());
		// The tutorial runs the scene at a time scale of 0.004 behind its message screens.
		Assert.Equal(0.004f, Time.timeScale);
		Assert.True(Shows("Cannon Movement Sensitivity"));
		Slide(0, 0.5f);
		Assert.Equal(0.55f, PlayerPrefs.GetFloat("ControlSensitivity"), 3);
		// Twenty clicks on Next reach the last screen, whose Continue button requests the next
		// scene.
		for (int i = 1; i < 21; i++) Click("Next");
		Host.Step();
		Click("Continue");
		Assert.Equal(next, Asked);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EachScreenWritesItsPreference()
	{
		var s = Walk<SensitivityControls>("ToppleTowerTutorial2");
		Assert.NotNull(s.iphonelookscript);
		NextUntil(s, 3);
		// The invert toggle is not saved on click: InvertX reads 0 until leaving the screen writes
		// 1.
		Click("Invert X Axis [ ]");
		Assert.Equal(0, PlayerPrefs.GetInt("InvertX"));
		NextUntil(s, 4);
		Assert.Equal(1, PlayerPrefs.GetInt("InvertX"));
		NextUntil(s, 15);
		var grid = Host.Drawn.Single(d => d.Kind == "Grid").Rect;
		// The grid's bottom cell selects camera type 1, and half way along the slider gives a
		// field of view of 50.
		Host.Click(grid.x + 5, grid.y + grid.height - 5);
		Host.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("CameraType"));
		Slide(0, 0.5f);
		Assert.Equal(50f, PlayerPrefs.GetFloat("FieldOfView"), 3);
		NextUntil(s, 18);
		Click("Physics Based Smoke [x]");
		Assert.Equal(1, PlayerPrefs.GetInt("DynamicReflections"));
		NextUntil(s, 19);
		Assert.Equal(0, PlayerPrefs.GetInt("DynamicReflections"));
		PlayerPrefs.SetInt("SunRotation", 30);
		// Turning dynamic lighting off also resets the sun angle to 90, overwriting the 30 set
		// just before.
		Click("Dynamic Lighting [x]");
		Host.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("DynamicLighting"));
		Assert.Equal(90, PlayerPrefs.GetInt("SunRotation"));
		NextUntil(s, 20);
		Slide(0, 0.25f);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundEffectVolume"), 3);
	}

	[Fact]
	public void AutomaticCameraSetsTheFieldOfViewFromTheDistanceAhead()
	{
		Walk<SensitivityControls>("ToppleTowerTutorial2");
		GameObject.Find("GreenBrick1").transform.position = Vector3.zero;
		Host.Step();
		// With the green brick moved to the origin, the automatic camera gives a field of view of
		// 1/4.55. Camera type 1 replaces that with a fixed 45 on the next frame.
		Assert.Equal(1 / 4.55f, Camera.main.fieldOfView, 4);
		PlayerPrefs.SetInt("CameraType", 1);
		Host.Step();
		Assert.Equal(45f, Camera.main.fieldOfView);
	}

	[Fact]
	public void TutorialHandOfFateFrameIndexGrowsWithTime()
	{
		var t = Walk<TutorialSensitivityControls>("ToppleTowerTutorial1");
		// Moving the red brick to (2, -1, 0) turns the state to Success within ten frames. After
		// that the hand frame index keeps growing.
		GameObject.Find("RedBrick3").transform.position = new Vector3(2, -1, 0);
		Host.Step(10);
		Assert.Equal("Success", t.Gamestatus);
		float index = t.HandOfFateFrameIndex;
		Host.Step(10);
		Assert.True(t.HandOfFateFrameIndex > index && index > 0);
	}

	[Fact]
	public void PauseQuitClearsStartupAndLeaves()
	{
		Walk<SensitivityControls>("ToppleTowerTutorial2");
		Assert.Equal(1, PlayerPrefs.GetInt("Startup"));
		// Options pauses time by setting the scale to 0, and Quit clears Startup before requesting
		// the start screen.
		Click("Options");
		Host.Step();
		Assert.Equal(0f, Time.timeScale);
		Click("Quit");
		Assert.Equal(0, PlayerPrefs.GetInt("Startup"));
		Assert.Equal("ToppleTowersStartScreen", Asked);
	}
}
