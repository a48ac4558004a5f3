// The host's scene table: the engine's scene files are not here, so each scene is built in code
// from this repository's scripts, with blank placeholder art and skins holding the styles asked for.
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

/// <summary>
/// Scene table for the host. Install hands Host the build order and Build, and Host calls Build
/// with the scene's name on each level load. It does so while building is on, so Awake waits until
/// the whole scene is made.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Built once, when the class is first used. A scene's position here is the level index that
	/// Application.loadedLevel reports and that LoadLevel(int) looks up.
	/// </summary>
	public static readonly string[] BuildOrder = MakeBuildOrder();

	// First level index of level sets 1 to 14, as GameControls maps each level back to its set.
	static readonly int[] SetStart = { 0, 7, 11, 16, 21, 26, 31, 36, 41, 46, 51, 76, 81, 88, 93 };

	static string[] MakeBuildOrder()
	{
		// Every slot starts as a numbered level, and the copies below overwrite some of them: 0 to
		// 6 become the menus and set 1, 56 to 64 become sets 2 to 10 (set 4 lands at 54 + 4 = 58),
		// and 65 to 67 and 70 to 74 take the rest. Slots 7 to 55, 68, 69 and 75 to 99 stay levels.
		var order = Enumerable.Range(0, 100).Select(i => "ToppleTowersLevel" + i).ToArray();
		new[] { "ToppleTowersLevelCacheing", "ToppleTowersLevelCacheing2", "ToppleTowersStartScreen", "ToppleTowersGameModeSelection",
			"ToppleTowersLevelSelect", "Preferences", "ToppleTowersLevelSet1" }.CopyTo(order, 0);
		for (int set = 2; set <= 10; set++) order[54 + set] = "ToppleTowersLevelSet" + set;
		new[] { "Main_DoubleDecker", "ToppleTowerTutorial1", "ToppleTowerTutorial2" }.CopyTo(order, 65);
		new[] { "ToppleTowersLevelSet11", "ToppleTowersLevelSet12", "ToppleTowersExtraLevelSelect", "ToppleTowersLevelSet13", "ToppleTowersLevelSet14" }.CopyTo(order, 70);
		return order;
	}

	/// <summary>
	/// Must run before Host.Start, because Host's default table knows no scene. It also fixes the
	/// 480 by 320 screen size that the scripts and the GUI layout read.
	/// </summary>
	public static void Install()
	{
		Host.BuildOrder = BuildOrder;
		Host.Scenes = Build;
		Screen.width = 480;
		Screen.height = 320;
	}

	/// <summary>
	/// Returns whether it built anything. Exact names are tried first, then level sets, then
	/// numbered levels, and last any MonoBehaviour type of the game's assembly named like the
	/// scene, which is built whole. A name matching none of these prints a note and builds nothing.
	/// </summary>
	public static bool Build(string name)
	{
		switch (name)
		{
			case "ToppleTowersLevelCacheing": Script(typeof(LevelLoader), false); Script(typeof(CloseLevelAfterCacheing), false); return true;
			case "ToppleTowersLevelCacheing2": Script(typeof(CloseLevelAfterCacheing2), false); return true;
			case "ToppleTowersStartScreen": Script(typeof(StartScreenControls), false); return true;
			case "ToppleTowersGameModeSelection": Script(typeof(GameModeControls), false); return true;
			case "ToppleTowersLevelSelect": Script(typeof(LevelSelectControls), false); return true;
			case "ToppleTowersExtraLevelSelect": Script(typeof(ExtraLevelSelectControls), false); return true;
			case "ToppleTowerTutorial1": Level(typeof(TutorialSensitivityControls), 0); return true;
			case "ToppleTowerTutorial2": Level(typeof(SensitivityControls), 0); return true;
		}
		// Twenty characters is the length of ToppleTowersLevelSet. The range check keeps set
		// inside SetStart, so ToppleTowersLevelSet15 falls through to the later tests.
		if (name.StartsWith("ToppleTowersLevelSet") && int.TryParse(name.Substring(20), out int set) && set >= 1 && set <= 14)
		{
			var select = (LevelSetSelect)Script(typeof(LevelSetSelect), false);
			select.LevelStart = SetStart[set];
			select.MainTitle = "Level Set " + set;
			// Set 1 lists four levels and the others five: set 3 starts at 11 and gets Level 11 to
			// Level 15.
			select.LevelTitles = Enumerable.Range(SetStart[set], set == 1 ? 4 : 5).Select(i => "Level " + i).ToArray();
			return true;
		}
		// Seventeen characters is the length of ToppleTowersLevel, so any number after it builds a
		// level, whether or not that number is in the build order.
		if (name.StartsWith("ToppleTowersLevel") && int.TryParse(name.Substring(17), out int level))
		{
			Level(typeof(GameControls), level);
			return true;
		}
		// Looked up as a plain type name with no namespace, in the assembly that holds
		// GameControls.
		var type = typeof(GameControls).Assembly.GetType(name);
		if (type != null && typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			Script(type, true);
			return true;
		}
		Console.WriteLine($"scene {name} is empty: no script here fills it");
		return false;
	}

	// One object holding the script; a scene for a single script also gets the plain components
	// and the objects its fields reach for.
	static Component Script(Type type, bool whole)
	{
		var go = new GameObject(type.Name);
		if (whole)
		{
			go.AddComponent<Renderer>();
			go.AddComponent<Rigidbody>();
			go.AddComponent<MeshCollider>();
			go.AddComponent<Animation>();
			go.AddComponent<HingeJoint>();
			go.AddComponent<AudioSource>();
			go.AddComponent<ParticleEmitter>().particles = new Particle[3];
		}
		// Fill runs before Awake, which Host holds back until the scene is built. The script's
		// first code therefore already sees the filled fields.
		var script = go.AddComponent(type);
		Fill(script, whole);
		return script;
	}

	/// <summary>
	/// Fills each public instance field that is still null; references already set and every
	/// value-type field are kept as they are. Strings get empty text, and each skin carries styles
	/// named Title, Text and Standard, so GetStyle finds those names. GameObject and Transform
	/// fields get a helper object only when objects is true; other types stay null.
	/// </summary>
	static void Fill(Component script, bool objects)
	{
		foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(script) != null) continue;
			var t = f.FieldType;
			object value = t == typeof(string) ? ""
				: t == typeof(GUISkin) ? new GUISkin { name = f.Name, customStyles = new[] { "Title", "Text", "Standard" }.Select(s => new GUIStyle { name = s }).ToArray() }
				: t == typeof(RenderTexture) ? new RenderTexture { name = f.Name }
				: typeof(Texture).IsAssignableFrom(t) ? new Texture2D { name = f.Name }
				: t == typeof(AudioClip) ? new AudioClip { name = f.Name }
				: objects && t == typeof(GameObject) ? Helper(f.Name)
				: objects && t == typeof(Transform) ? Helper(f.Name).transform
				: null;
			if (value != null) f.SetValue(script, value);
		}
	}

	static GameObject Helper(string name)
	{
		// Every helper is active except one named NextSkyDome, which starts inactive.
		var go = new GameObject(name) { active = name != "NextSkyDome" };
		go.AddComponent<Renderer>();
		go.AddComponent<Animation>();
		return go;
	}

	/// <summary>
	/// A field the script lacks is skipped, so the same settings serve every controls type that
	/// Level is given.
	/// </summary>
	static void Set(object script, string field, object value) => script.GetType().GetField(field)?.SetValue(script, value);

	static GameObject Thing(string name, Vector3 position, float scale, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		go.transform.localScale = Vector3.one * scale;
		foreach (var c in components) go.AddComponent(c);
		return go;
	}

	// A level: the cannon (capsule, tilt object and main camera), the sticks, the hand of fate,
	// the smoke and ball prefabs, the scenery objects found by name, and a green and a red tower
	// whose heights neither win nor lose at the start.
	static void Level(Type controls, int index)
	{
		// The capsule turns about Y, with its axis left at 0. It carries the camera 5 units behind
		// it, and the camera's own look uses axis 1 for tilt; the sticks below are handed both
		// looks.
		var capsule = Thing("Capsule", Vector3.zero, 1, typeof(MouseLookiPhone));
		var cam = Thing("Main Camera", new Vector3(0, 0, -5), 1, typeof(Camera), typeof(Light), typeof(AudioSource), typeof(Collider), typeof(Rigidbody));
		cam.tag = "MainCamera";
		cam.transform.parent = capsule.transform;
		cam.GetComponent<Rigidbody>().isKinematic = true;
		var tilt = cam.AddComponent<MouseLookiPhone>();
		tilt.axis = 1;
		Thing("CannonColiderBotton", cam.transform.position, 1, typeof(Collider)).transform.parent = cam.transform;

		var walker = Thing("Walker", Vector3.zero, 1, typeof(FPSWalkeriPhone), typeof(iPhoneAnalogSticks));
		var sticks = walker.GetComponent<iPhoneAnalogSticks>();
		sticks.fpsWalkeriPhone = walker.GetComponent<FPSWalkeriPhone>();
		sticks.look1 = capsule.GetComponent<MouseLookiPhone>();
		sticks.look2 = tilt;

		// Prefab takes smoke and ball out of the live objects. They get no Update or physics and
		// serve only as templates to copy.
		var smoke = Host.Prefab(Thing("SmokeCannon", Vector3.zero, 1, typeof(PlayMakerFSM), typeof(ParticleEmitter), typeof(SmokeCannonParticleAnimator)));
		smoke.GetComponent<ParticleEmitter>().particles = new Particle[3];
		var ball = Host.Prefab(Thing("CannonBall", Vector3.zero, 0.01f, typeof(Rigidbody), typeof(Collider), typeof(CannonFire), typeof(CannonBallColision)));
		var hand = Thing("HandOfFateSprite", Vector3.zero, 1, typeof(TextureSwapAnimator)).GetComponent<TextureSwapAnimator>();
		Fill(hand, false);
		hand.HandOfFateFrames = Enumerable.Range(0, 242).Select(i => (Texture)new Texture2D { name = "HandOfFate" + i }).ToArray();
		hand.CannonSmoke = smoke;
		foreach (var name in new[] { "SkyPlane", "CameraToRender", "Toppleto" }) Thing(name, Vector3.zero, 1);
		Thing("Sun", Vector3.zero, 1, typeof(HingeJoint), typeof(SunLightAnimation));
		Thing("BrickCounter", Vector3.zero, 1, typeof(GreenBrickHeightCount));
		for (int i = 1; i <= 2; i++) Thing("GreenBrick" + i, new Vector3(-2, i, 0), 0.9f, typeof(Collider), typeof(Rigidbody)).tag = "GreenBrickStandard";
		for (int i = 1; i <= 3; i++) Thing("RedBrick" + i, new Vector3(2, i, 0), 0.9f, typeof(Collider), typeof(Rigidbody)).tag = "RedBrickStandard";
		// As a trigger, overlaps with this box send OnTriggerEnter instead of OnCollisionEnter.
		var zone = Thing("DestroyZone", new Vector3(0, 30, 40), 50, typeof(Collider), typeof(DestroyCannonBall));
		zone.GetComponent<Collider>().isTrigger = true;

		// The controls go on the camera last, after every object they name exists. Fill is told
		// not to make helper objects, because the Set calls below supply the real ones.
		var script = cam.AddComponent(controls);
		Fill(script, false);
		Set(script, "LevelTitle", "Level " + index);
		Set(script, "SleepPhysicsStart", 1);
		Set(script, "CannonBall", ball.transform);
		Set(script, "CannonBalls", 3);
		Set(script, "FailTarget", 2f);
		Set(script, "SuccessTarget", 3f);
		Set(script, "GreenStatusBarIncrementor", 0.1f);
		Set(script, "RedStatusBarIncrementor", 0.1f);
		Set(script, "HandOfFateUpperLimit", 120f);
		Set(script, "CameraCapsule", capsule.transform);
		Set(script, "CameraCapsuleObject", capsule);
		Set(script, "CameraYaxisObject", cam);
		// Levels 7 to 10 carry tutorial numbers 1 to 4: level 9, for example, gets TutorialNumber
		// 3 and MaxMessagePosition 8.
		if (index >= 7 && index <= 10)
		{
			Set(script, "TutorialNumber", index - 6);
			Set(script, "MaxMessagePosition", new[] { 13, 9, 8, 7 }[index - 7]);
		}
	}
}
