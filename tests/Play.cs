// Shared steps for the tests: each runs the scripts from the example's scene table on the
// engine stand-in, as the example joins them, with clicks and touches as a player gives them.
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play()
	{
		Scenes.Install();
		PlayerPrefs.DeleteAll();
		Time.time = 0;
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		Time.maximumDeltaTime = 1 / 3f;
	}

	protected static void Open(string scene, int frames = 1)
	{
		Host.Start(scene);
		Host.Step(frames);
	}

	protected static Drawn Control(string text) => Host.Drawn.FirstOrDefault(d => d.Text == text && d.Kind != "Label" && d.Kind != "Texture");

	protected static bool Shows(string text) => Host.Drawn.Any(d => d.Text == text);

	protected static void Click(string text)
	{
		var c = Control(text);
		Assert.True(c != null, $"no control '{text}' among: {string.Join(", ", Host.Drawn)}");
		Host.Click(c.Rect.x + c.Rect.width / 2, c.Rect.y + c.Rect.height / 2);
		Host.Step();
	}

	protected static void Touch(float x, float y, float dx, float dy, TouchPhase phase, int finger = 0)
	{
		Host.Touch(finger, new Vector2(x, y), new Vector2(dx, dy), phase);
		Host.Step();
	}

	protected static T Find<T>() where T : Component => (T)Object.FindObjectsOfType(typeof(T)).FirstOrDefault();

	protected static string Asked => Host.LevelsAsked.LastOrDefault();
}
