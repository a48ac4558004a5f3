/*
 * Opens scenery scripts in scenes of their own, steps frames, and compares transforms, materials,
 * bodies and time settings with values derived from elapsed time or from settings put in before a
 * step. Several tests open scenes one after another. Find returns the first matching component, so
 * each assertion belongs to the Open just before it. Vectors are compared as strings, and floats
 * to a few decimal places, because the expected figures come from float arithmetic.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class SceneryTests : Play
{
	[Fact]
	public void SunTakesItsAngleAndStopsItsMotorWithoutDynamicLighting()
	{
		PlayerPrefs.SetInt("SunRotation", 45);
		PlayerPrefs.SetInt("DynamicLighting", 1);
		Open("SunLightAnimation");
		Assert.Equal(45f, Find<SunLightAnimation>().transform.localEulerAngles.x, 3);
		// With dynamic lighting on, the hinge motor keeps a force of 10, while the saved angle of
		// 45 is applied as local pitch.
		Assert.Equal(10f, Find<HingeJoint>().motor.force);
		PlayerPrefs.SetInt("DynamicLighting", 0);
		Open("SunLightAnimation");
		// Reopening after turning dynamic lighting off zeroes both the motor's target velocity and
		// its force.
		Assert.Equal(0f, Find<HingeJoint>().motor.targetVelocity);
		Assert.Equal(0f, Find<HingeJoint>().motor.force);
	}

	[Fact]
	public void SeaFrameChangesOnTheFrameItsIndexChanges()
	{
		// Opening with zero frames lets the loop predict every frame, including the first.
		Open("MaterialTextureAnimator", 0);
		var sea = Find<MaterialTextureAnimator>();
		var material = sea.GetComponent<Renderer>().material;
		for (int i = 0; i < 60; i++)
		{
			// The index is computed from the time one frame ahead, so it matches the texture set
			// during the coming step, and the modulo cycles through the four water frames.
			int index = (int)((Time.time + 1 / 60f) / sea.changeInterval + 400) % 4;
			Host.Step();
			Assert.Equal("ToppleTowerSunsetSea/ToppleTowersSunsetWater_00000" + index, material.mainTexture.name);
		}
		Assert.Equal(4, sea.updatedframe);
	}

	[Fact]
	public void SkyDomeStepsItsTilesThenHandsOver()
	{
		Open("SkyScroller");
		var sky = Find<SkyScroller>();
		Assert.False(sky.PreviousSkyDome.active);
		// The tile offset starts at y 1 and is expected to drop by a quarter within three frames.
		Assert.Equal(new Vector2(0, 1).ToString(), sky.renderer.material.mainTextureOffset.ToString());
		Host.Step(3);
		Assert.Equal(new Vector2(0, 0.75f).ToString(), sky.renderer.material.mainTextureOffset.ToString());
		// After 40 more frames the dome hands over by activating the next dome and deactivating
		// its own object.
		Host.Step(40);
		Assert.True(sky.NextSkyDome.active);
		Assert.False(sky.gameObject.active);
	}

	[Fact]
	public void TexturesScrollAndTile()
	{
		// After 90 frames the offset's x equals the elapsed time, so it scrolls one unit per
		// second.
		Open("AnimateTileOffset", 90);
		Assert.Equal(9, Find<AnimateTileOffset>().gameObject.layer);
		Assert.Equal(Time.time, Find<Renderer>().material.mainTextureOffset.x, 4);
		Assert.False(iPhoneKeyboard.autorotateToLandscapeLeft);
		Open("conveyorBelt", 60);
		// The conveyor scrolls its child's texture along y at a tenth of a unit per second.
		Assert.Equal(Time.time * 0.1f, Find<conveyorBelt>().ak.renderer.material.mainTextureOffset.y, 4);
		Open("SetMaterialScale", 0);
		// The material's tile scale copies the object's x and y scale on the next frame.
		Find<SetMaterialScale>().transform.localScale = new Vector3(4, 2, 1);
		Host.Step();
		Assert.Equal(new Vector2(4, 2).ToString(), Find<Renderer>().material.mainTextureScale.ToString());
	}

	[Fact]
	public void RotationsFollowTimeTargetsAndTilt()
	{
		Open("SimpleRotate", 60);
		// Each axis turns at a fixed rate of 20, 15 and 5 degrees per second, multiplied by the
		// elapsed time.
		Assert.Equal(Vector3.Scale(new Vector3(20, 15, 5), Vector3.one * Time.time).ToString(), Find<SimpleRotate>().transform.localEulerAngles.ToString());
		Open("Rotate", 0);
		Host.Step(2);
		// Two steps are expected to compose two equal per-frame rotations of (10, 20, 30) divided
		// by 60.
		var spun = Quaternion.Euler(new Vector3(10, 20, 30) / 60);
		Assert.Equal((spun * spun).eulerAngles.ToString(), Find<Rotate>().transform.eulerAngles.ToString());
		Open("SimpleCameraRotate", 3);
		// After three frames the camera's yaw is expected to be -20 degrees.
		Assert.Equal(-20f, Mathf.DeltaAngle(0, Find<SimpleCameraRotate>().thiscamera.transform.eulerAngles.y), 3);
		Open("lookAt", 0);
		var look = Find<lookAt>();
		look.transform.position = new Vector3(0, 5, -5);
		look.target.position = new Vector3(0, 5, 0);
		Host.Step();
		// With the target level with the object the pitch stays 0, and moving the target down to y
		// -3 pitches it to 38.66 degrees in one step.
		Assert.Equal(0f, Mathf.DeltaAngle(0, look.transform.eulerAngles.x), 3);
		look.target.position = new Vector3(0, -3, 0);
		Host.Step();
		Assert.Equal(38.66f, look.transform.eulerAngles.x, 2);
		Host.Acceleration = new Vector3(0, 0, 1);
		Open("iphoneaccelerationrotation");
		// Acceleration along z gives a yaw of 0, and along y gives 90. The reading is zeroed
		// afterwards so later tests start level.
		Assert.Equal(0f, Find<iphoneaccelerationrotation>().transform.eulerAngles.y, 3);
		Host.Acceleration = new Vector3(0, 1, 0);
		Host.Step();
		Assert.Equal(90f, Find<iphoneaccelerationrotation>().transform.eulerAngles.y, 3);
		Host.Acceleration = Vector3.zero;
	}

	[Fact]
	public void BoxesRideSpawnedPathsAndAreRemovedAfterTheirTime()
	{
		// After 15 seconds of frames a spawned path clone exists, plays "Take 001" at speed 0.01
		// and carries one child whose name starts with "box".
		Open("animateBoxes", 60 * 15);
		var path = GameObject.Find("animationPath(Clone)");
		Assert.Equal(0.01f, path.animation["Take 001"].speed);
		var box = path.transform.Cast<Transform>().Single();
		Assert.StartsWith("box", box.name);
		Open("killBoxes");
		// A time scale of 100 speeds up the script's lifetime, and the two step counts pin its
		// removal to between frame 301 and frame 304.
		Time.timeScale = 100;
		Host.Step(301);
		Assert.NotNull(Find<killBoxes>());
		Host.Step(3);
		Assert.Null(Find<killBoxes>());
	}

	[Fact]
	public void RenderTextureIsReleasedAndTheDebugRayDrawn()
	{
		Open("g", 2);
		// Two frames after opening, the camera's render texture is expected to be released.
		Assert.False(Find<g>().CameraTexture.IsCreated());
		Open("ShadowRayTrace", 0);
		Find<ShadowRayTrace>().transform.position = new Vector3(1, 2, 3);
		Host.Step();
		// One step draws one debug ray from the object's position along world forward.
		Assert.Equal(new Vector3(1, 2, 3).ToString(), Host.Rays.Single().origin.ToString());
		Assert.Equal(Vector3.forward.ToString(), Host.Rays.Single().direction.ToString());
	}

	[Fact]
	public void TextureViewScrollsWithADragAndCoastsAfter()
	{
		Open("TestControls");
		Touch(200, 100, 0, 10, TouchPhase.Moved);
		Host.Step();
		// A drag of 10 leaves the scroll position at 19 one frame later, and with no further touch
		// it keeps growing to 55 within 20 frames.
		Assert.Equal("ScrollView \"(0, 19)\" (25, 20, 440, 262)", Host.Drawn[0].ToString());
		Host.Step(20);
		Assert.Equal("ScrollView \"(0, 55)\" (25, 20, 440, 262)", Host.Drawn[0].ToString());
	}

	[Fact]
	public void BodiesAndParticlesChangeAsTheirCommentsSay()
	{
		Open("Breakoff");
		Assert.True(Find<MeshCollider>().convex);
		var body = Find<Rigidbody>();
		body.velocity = new Vector3(1, 0, 0);
		new GameObject("wall").AddComponent<Collider>();
		// Hitting the wall drops the body's mass to 0.01 and switches on interpolation.
		Host.Step(2);
		Assert.Equal(0.01f, body.mass, 4);
		Assert.Equal(RigidbodyInterpolation.Interpolate, body.interpolation);
		Open("ManualTensorSet", 0);
		Find<ManualTensorSet>().tensorvector = new Vector3(1, 2, 3);
		Host.Step();
		// The inertia tensor is copied from the public vector each frame.
		Assert.Equal(new Vector3(1, 2, 3).ToString(), Find<Rigidbody>().inertiaTensor.ToString());
		Open("HelicopterForce", 0);
		// A very large spin about x is expected to end, after two steps, in an upward velocity of
		// 0.02.
		Find<Rigidbody>().angularVelocity = new Vector3(4e7f, 0, 0);
		Host.Step(2);
		Assert.Equal(0.02f, Find<Rigidbody>().velocity.y, 4);
		Open("SmokeCannonParticleAnimator", 0);
		Host.Step(2);
		Assert.All(Find<ParticleEmitter>().particles, p => Assert.Equal(0.6f, p.size, 4));
	}

	[Fact]
	public void CannonBallSlowsTimeNearAHitAndRestoresIt()
	{
		Open("CannonBallColision");
		var ball = Find<Rigidbody>();
		// A moving ball slows time to 0.005.
		ball.velocity = new Vector3(3, 0, 0);
		Host.Step();
		Assert.Equal(0.005f, Time.timeScale);
		ball.velocity = Vector3.zero;
		// Once the ball stops, with a wall collider present, the time scale is restored to 0.015
		// within eight frames.
		new GameObject("wall").AddComponent<Collider>();
		Host.Step(8);
		Assert.Equal(0.015f, Time.timeScale);
		ball.velocity = new Vector3(3, 0, 0);
		Host.Step();
		ball.velocity = Vector3.zero;
		// After another push the slow time lasts through 99 still frames and is restored on the
		// next one. The fixed step ends at a tenth of the restored scale.
		Host.Step(99);
		Assert.Equal(0.005f, Time.timeScale);
		Host.Step();
		Assert.Equal(0.015f, Time.timeScale);
		Assert.Equal(0.0015f, Time.fixedDeltaTime);
	}
}
