// The host's part of the engine: starts at the boot scene and plays the scenes from commands typed
// one a line, printing after each what the last GUI pass drew and the loaded level.
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;

public static class Program
{
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static void Main()
	{
		Scenes.Install();
		Host.Start(Scenes.BuildOrder[0]);
		Step(1);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			Console.WriteLine("> " + line);
			try
			{
				if (!Run(w, line)) continue;
			}
			catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
			{
				Console.WriteLine($"cannot read '{line}': {ex.Message}");
				continue;
			}
			Print();
			if (Host.QuitAsked) { Console.WriteLine("the game asked to quit"); return; }
		}
	}

	static bool Run(string[] w, string line)
	{
		switch (w[0])
		{
			case "click":
				if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
					Host.Click(x, F(w[2]));
				else
				{
					var label = line.Substring(line.IndexOf("click") + 5).Trim();
					var control = Host.Drawn.FirstOrDefault(d => d.Kind != "Label" && d.Kind != "Texture" && (d.Text == label || d.Text.StartsWith(label + " [")));
					if (control == null) { Console.WriteLine($"no control '{label}' was drawn"); return false; }
					Host.Click(control.Rect.x + control.Rect.width / 2, control.Rect.y + control.Rect.height / 2);
				}
				// The clicked pass drew the controls as they were; the next one shows the result.
				Step(2);
				return true;
			case "touch":
				Host.Touch(w.Length > 6 ? int.Parse(w[6]) : 0, new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), Enum.Parse<TouchPhase>(w[5], true));
				Step(1);
				return true;
			case "tilt":
				Host.Acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3]));
				Step(1);
				return true;
			case "frames":
				Step(Math.Max(1, int.Parse(w[1])));
				return true;
			case "load":
				var name = string.Join(" ", w.Skip(1));
				Host.Start(int.TryParse(name, out int index) ? Scenes.BuildOrder[index] : name);
				Step(1);
				return true;
			case "move":
				var go = GameObject.Find(string.Join(" ", w.Skip(1).Take(w.Length - 4)));
				if (go == null) { Console.WriteLine("no such object"); return false; }
				go.transform.position = new Vector3(F(w[^3]), F(w[^2]), F(w[^1]));
				Step(1);
				return true;
			case "show":
				var shown = GameObject.Find(string.Join(" ", w.Skip(1)));
				if (shown == null) { Console.WriteLine("no such object"); return false; }
				Console.WriteLine($"  position {shown.transform.position} rotation {shown.transform.eulerAngles}");
				return false;
			case "prefs":
				foreach (var p in Host.Prefs) Console.WriteLine($"  {p.Key} = {p.Value}");
				return false;
			default:
				Console.WriteLine($"unknown command '{w[0]}'");
				return false;
		}
	}

	// A level loaded at the end of the last frame has drawn nothing yet: one more frame shows it.
	static void Step(int frames)
	{
		Host.Step(frames);
		for (int i = 0; i < 3 && Time.timeSinceLevelLoad == 0; i++) Host.Step();
	}

	static void Print()
	{
		foreach (var d in Host.Drawn) Console.WriteLine("  " + d);
		foreach (var e in Host.Errors) Console.WriteLine("  error: " + e);
		Host.Errors.Clear();
		Console.WriteLine($"level: {Host.LoadedScene} ({Application.loadedLevel})");
	}
}
