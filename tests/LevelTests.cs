/*
 * Runs the level scenes frame by frame through Host and checks what the player meets: the setup
 * that preferences drive, firing and reloading, the intro spin, the fail, out-of-balls and success
 * outcomes, the pause menu, tutorial paging, steering by touch and the cannon's effects. Level is
 * the shared entry point: it opens the start screen, optionally overrides one preference, opens
 * the numbered level, optionally touches to skip the intro and steps once before returning the
 * GameControls. Win moves RedBrick3 down and waits for the Continue control, and the tests that
 * need a won level use it. Results are read from Time.timeScale, PlayerPrefs, drawn items and the
 * scene recorded as Asked.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	// The start screen writes the default preferences the level reads; a touch skips the intro.
	static GameControls Level(int index, bool skip = true, string key = null, int value = 0)
	{
		Open("ToppleTowersStartScreen");
		// The override is written after the start screen has written its defaults, so they cannot
		// replace it, and before the level opens, so the level reads the overridden value.
		if (key != null) PlayerPrefs.SetInt(key, value);
		Open("ToppleTowersLevel" + index);
		if (skip) Touch(240, 300, 0, 0, TouchPhase.Stationary);
		// One frame runs before GameControls is looked up, so the level's scripts have already
		// seen the skip touch when the test gets the object.
		Host.Step();
		return Find<GameControls>();
	}

	static void Win()
	{
		// Dropping RedBrick3 to y = -1 is the change these tests use to bring about a win; the
		// loop gives up after 2000 frames, so a win that never comes fails a later assertion
		// instead of hanging the run.
		GameObject.Find("RedBrick3").transform.position = new Vector3(2, -1, 0);
		for (int i = 0; i < 2000 && Control("Continue") == null; i++) Host.Step();
		Host.Step();
	}

	[Fact]
	public void LevelSetsUpFromPreferencesAndFiresWhileBallsAreLeft()
	{
		// skip is false so the intro plays; GraphicsQuality 2 is the setting that the following
		// asserts tie to a 1024-wide camera texture and forward rendering.
		var game = Level(11, false, "GraphicsQuality", 2);
		Assert.Equal(0.004f, Time.timeScale);
		Assert.Equal(0.1f, Time.maximumDeltaTime);
		Assert.Equal(1024, game.CameraTexture.width);
		Assert.Equal(RenderingPath.Forward, game.camera.renderingPath);
		Assert.True(Shows("Level 11"));
		Assert.Equal(11, PlayerPrefs.GetInt("CurrentLevel"));
		Host.Step(150);
		// After 150 frames the green bar is 30 high and the red bar 60, compared to three decimal
		// places.
		Assert.Equal(30f, Host.Drawn.Single(d => d.Text == "GreenBarTexture").Rect.height, 3);
		Assert.Equal(60f, Host.Drawn.Single(d => d.Text == "RedBarTexture").Rect.height, 3);
		Click("Fire");
		Host.Step();
		Assert.NotNull(GameObject.Find("CannonBall(Clone)"));
		// One shot leaves 2 balls shown and swaps Fire for Reload; Fire is offered again 40 frames
		// later.
		Assert.True(Shows("2"));
		Assert.NotNull(Control("Reload"));
		Host.Step(40);
		Assert.NotNull(Control("Fire"));
	}

	[Fact]
	public void IntroSpinsForItsWindowUnlessATouchSkipsIt()
	{
		var game = Level(12, false);
		Host.Step(60);
		// With no skip touch the intro is still running at frame 60: looking around is off,
		// Options is not offered and the capsule has turned; 100 frames later all three have
		// changed.
		Assert.False(game.iphonelookscript.enabled);
		Assert.Null(Control("Options"));
		Assert.NotEqual(0f, game.CameraCapsule.eulerAngles.y);
		Host.Step(100);
		Assert.True(game.iphonelookscript.enabled);
		Assert.NotNull(Control("Options"));
		// With the default skip touch, SkipCameraSpin is 1 and Options is offered as soon as the
		// level is returned.
		game = Level(12);
		Assert.Equal(1, game.SkipCameraSpin);
		Assert.NotNull(Control("Options"));
	}

	[Fact]
	public void GreenTowerTooLowFailsFreezesAndReloads()
	{
		Level(13);
		// Moving GreenBrick2 down to y = -1 fails the level within one frame; the bricks are then
		// kinematic, the too-low icon shows and 40 frames later the same level is asked for again.
		GameObject.Find("GreenBrick2").transform.position = new Vector3(-2, -1, 0);
		Host.Step();
		Assert.Equal("Fail", Find<GameControls>().Gamestatus);
		Assert.True(GameObject.Find("RedBrick1").GetComponent<Rigidbody>().isKinematic);
		Assert.True(Shows("GreenBlockTooLowIcon"));
		Host.Step(40);
		Assert.Equal("ToppleTowersLevel13", Asked);
	}

	[Fact]
	public void OutOfBallsTheHourglassRunsThenTheLevelReloads()
	{
		var game = Level(14);
		// Zero balls starts the hourglass drawing; the loop allows 600 frames for the status to
		// change, by which time the frame index, rounded up, is past 485, and 60 more frames
		// reload the level.
		game.CannonBalls = 0;
		Host.Step();
		Assert.Contains(Host.Drawn, d => d.Text.StartsWith("HourGlass/HourGlass"));
		for (int i = 0; i < 600 && game.Gamestatus != "No Cannon Balls"; i++) Host.Step();
		Assert.Equal("No Cannon Balls", game.Gamestatus);
		Assert.True(Mathf.CeilToInt(game.HourGlassFrameIndex) > 485);
		Host.Step(60);
		Assert.Equal("ToppleTowersLevel14", Asked);
	}

	[Fact]
	public void HandOfFateJudgesSuccessMarksTheLevelAndContinues()
	{
		Level(15);
		Win();
		Assert.Equal(1, PlayerPrefs.GetInt("Level15"));
		Host.Step(100);
		// 100 frames after the win, time is stopped behind the message; Continue asks for level 16
		// and puts the time scale back to 0.004.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shows("Well done,  press the Continue button to proceed to the next puzzle."));
		Click("Continue");
		Assert.Equal("ToppleTowersLevel16", Asked);
		Assert.Equal(0.004f, Time.timeScale);
	}

	[Fact]
	public void HandOfFateFailsWhenTheTargetsAreLostWhileItSwings()
	{
		var game = Level(16);
		// The first move gives Success; raising RedBrick3 back to y = 3 afterwards turns the
		// judged status to Fail, the same level is asked for again and Level16 stays 0.
		GameObject.Find("RedBrick3").transform.position = new Vector3(2, -1, 0);
		Host.Step(100);
		Assert.Equal("Success", game.Gamestatus);
		GameObject.Find("RedBrick3").transform.position = new Vector3(2, 3, 0);
		for (int i = 0; i < 2000 && Host.LevelsAsked.Count == 0; i++) Host.Step();
		Assert.Equal("Fail", game.DeterminedStatus);
		Assert.Equal("ToppleTowersLevel16", Asked);
		Assert.Equal(0, PlayerPrefs.GetInt("Level16"));
	}

	[Theory]
	[InlineData(55, "Continue", "ToppleTowersExtraLevelSelect")]
	[InlineData(97, "Continue", "ToppleTowersExtraLevelSelect")]
	[InlineData(10, "Level Select", "ToppleTowersLevelSet1")]
	[InlineData(55, "Level Select", "ToppleTowersLevelSet10")]
	[InlineData(76, "Level Select", "ToppleTowersLevelSet11")]
	[InlineData(92, "Level Select", "ToppleTowersLevelSet13")]
	public void AfterAWinTheButtonsLeadToTheRightScene(int index, string button, string scene)
	{
		// Continue after a win leads to the extra level select for levels 55 and 97, and Level
		// Select picks the set by level: 10 gives LevelSet1, 55 gives LevelSet10, 76 gives
		// LevelSet11 and 92 gives LevelSet13.
		Level(index);
		Win();
		Click(button);
		Assert.Equal(scene, Asked);
	}

	[Theory]
	[InlineData("Quit", "ToppleTowersStartScreen")]
	[InlineData("Skip Level", "ToppleTowersLevel18")]
	[InlineData("Restart Level", "ToppleTowersLevel17")]
	[InlineData("Resume Game", null)]
	public void PauseStopsTimeAndEachExitLeadsOn(string button, string scene)
	{
		// Options stops time and hides Fire; each exit except Quit restores the 0.004 scale, and
		// Resume Game asks for no scene and leaves Gamestatus as an empty string.
		var game = Level(17);
		Click("Options");
		Host.Step();
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Control("Fire"));
		Click(button);
		Assert.Equal(scene, Asked);
		if (scene == null) Assert.Equal("", game.Gamestatus);
		if (button != "Quit") Assert.Equal(0.004f, Time.timeScale);
	}

	[Theory]
	[InlineData(7, "Welcome to Topple Towers.", "The goal in Topple Towers is to knock down red blocks below a certain level.")]
	[InlineData(8, "You might be wondering what the gold metal hand that appeared before the success sign was.", "It's an instrument designed  to disallow  toppling towers.")]
	[InlineData(9, "Some puzzles also contain blocks that aren't red or green.", "It doesn't matter what happens to the height of these but usually you need to use them in order to solve the puzzle.")]
	[InlineData(10, "Some puzzles involve moving machinery.", "The engines in them make them very heavy.")]
	public void TutorialsPageTheirMessagesAndMoveOnByThemselves(int index, string first, string second)
	{
		// The extra frame after opening lets the first message show; Next and Previous page
		// between the two, and 460 idle frames later the tutorial has moved on to the second
		// message by itself.
		Level(index);
		Host.Step();
		Assert.True(Shows(first));
		Click("Next");
		Host.Step();
		Assert.True(Shows(second));
		Click("Previous");
		Host.Step();
		Assert.True(Shows(first));
		Host.Step(460);
		Assert.True(Shows(second));
	}

	[Theory]
	[InlineData(0.2f, 0, 2f, -1f)]
	[InlineData(0.4f, 1, -4f, 2f)]
	public void ATouchOutsideTheZoneTurnsTheCannonBySensitivityAndInversion(float sensitivity, int invert, float turn, float tilt)
	{
		// The preferences are written after the level has opened, so the assertions only hold if
		// the control script reads them when the touch is handled.
		var game = Level(20);
		PlayerPrefs.SetFloat("ControlSensitivity", sensitivity);
		PlayerPrefs.SetInt("InvertX", invert);
		PlayerPrefs.SetInt("InvertY", invert);
		float y0 = game.CameraCapsule.eulerAngles.y;
		Touch(300, 200, 0, 0, TouchPhase.Began, 1);
		Touch(310, 205, 10, 5, TouchPhase.Moved, 1);
		Touch(310, 205, 0, 0, TouchPhase.Ended, 1);
		Host.Step(5);
		// With sensitivity 0.2, the 10 by 5 drag turns by 10 × 0.2 = 2 degrees and tilts by -(5 ×
		// 0.2) = -1; at 0.4 with both axes inverted the signs flip, giving -4 and 2.
		Assert.Equal(turn, Mathf.DeltaAngle(y0, game.CameraCapsule.eulerAngles.y), 3);
		Assert.Equal(tilt, Mathf.DeltaAngle(0, game.transform.localEulerAngles.x), 3);
	}

	[Fact]
	public void AHitWhileTurningHoldsTheTurningBack()
	{
		var game = Level(21);
		// A tiny fixed step and GreenBrick1 placed on the cannon produce a hit; with it, the same
		// kind of 10-pixel drag turns only 0.2 degrees, read with no further step.
		Time.fixedDeltaTime = 0.0001f;
		GameObject.Find("GreenBrick1").transform.position = game.transform.position;
		Host.Step(2);
		float y0 = game.CameraCapsule.eulerAngles.y;
		Touch(300, 200, 0, 0, TouchPhase.Began, 1);
		Touch(310, 200, 10, 0, TouchPhase.Moved, 1);
		Touch(310, 200, 0, 0, TouchPhase.Ended, 1);
		Assert.Equal(0.2f, Mathf.DeltaAngle(y0, game.CameraCapsule.eulerAngles.y), 3);
	}

	[Fact]
	public void ATouchHeldInTheZoneWalks()
	{
		Level(22);
		var walker = GameObject.Find("Walker").transform;
		// A touch at (30, 30) is in the walk zone; dragged 20 to the right it moves Walker along
		// +x only, and once the touch ends Walker stays where it is for 10 frames.
		Touch(30, 30, 0, 0, TouchPhase.Began, 2);
		Touch(50, 30, 20, 0, TouchPhase.Moved, 2);
		Host.Step(30);
		Assert.True(walker.position.x > 0.001f);
		Assert.Equal(0f, walker.position.z);
		Touch(50, 30, 0, 0, TouchPhase.Ended, 2);
		float x = walker.position.x;
		Host.Step(10);
		Assert.Equal(x, walker.position.x);
	}

	[Fact]
	public void TheBallFliesAlongTheViewWithAFlashAndSmoke()
	{
		Level(23);
		Click("Fire");
		Host.Step();
		// The flash is the main camera's light: on right after the shot, off 13 frames later and
		// left at intensity 0.4.
		var flash = Camera.main.light;
		Assert.True(flash.enabled);
		Host.Step(3);
		var ball = GameObject.Find("CannonBall(Clone)").GetComponent<Rigidbody>();
		// The smoke clone's state machine receives exactly one ProduceSmoke event, and the ball's
		// velocity points along the camera's forward axis to three decimal places.
		Assert.Equal(new[] { "ProduceSmoke" }, GameObject.Find("SmokeCannon(Clone)").GetComponent<PlayMakerFSM>().Fsm.Events);
		var forward = Camera.main.transform.rotation * Vector3.forward;
		Assert.Equal(1f, Vector3.Dot(ball.velocity / ball.velocity.magnitude, forward), 3);
		Host.Step(10);
		Assert.False(flash.enabled);
		Assert.Equal(0.4f, flash.intensity);
		// Placing the ball on the DestroyZone removes it within 20 frames.
		ball.transform.position = GameObject.Find("DestroyZone").transform.position;
		Host.Step(20);
		Assert.Null(GameObject.Find("CannonBall(Clone)"));
	}

	[Fact]
	public void NoSmokeWhenSmokeIsOff()
	{
		// With SmokeQuality 0 the smoke clone still exists, but its state machine receives no
		// events after a shot.
		Level(24, true, "SmokeQuality", 0);
		Click("Fire");
		Host.Step(5);
		Assert.Empty(GameObject.Find("SmokeCannon(Clone)").GetComponent<PlayMakerFSM>().Fsm.Events);
	}
}
