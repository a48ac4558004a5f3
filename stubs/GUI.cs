// Stand-in for the engine's immediate-mode GUI (UnityEngine.GUI, GUILayout, skins): nothing is
// drawn; each control is recorded for the host, and a queued click makes the control under it react.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class GUIStyle { public string name; }
	public class GUILayoutOption { }

	public class GUIContent
	{
		public Texture image;
		public GUIContent(Texture image) { this.image = image; }
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle GetStyle(string styleName) => customStyles.FirstOrDefault(s => s.name == styleName);
	}

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		static GUISkin current;
		internal static Vector2? click;
		public static Color color = Color.white;
		public static GUISkin skin { get => current ?? defaultSkin; set => current = value; }

		internal static void Reset() { current = null; color = Color.white; }

		static void Record(string kind, Rect r, string text) =>
			Host.Drawn.Add(new Drawn { Kind = kind, Rect = r, Text = text ?? "", Alpha = color.a });

		// The first control drawn under the click takes it.
		static bool Hit(Rect r)
		{
			if (click is Vector2 p && r.Contains(p)) { click = null; return true; }
			return false;
		}

		public static bool Button(Rect r, string text) { Record("Button", r, text); return Hit(r); }
		public static bool Button(Rect r, Texture image) { Record("Button", r, image?.name); return Hit(r); }
		public static bool Button(Rect r, GUIContent content) => Button(r, content.image);
		public static void Label(Rect r, string text) => Record("Label", r, text);
		/// <summary>
		/// The style is ignored here, while Unity draws the label with it.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) => Record("Label", r, text);
		public static void Label(Rect r, Texture image) => Record("Label", r, image?.name);
		public static void Label(Rect r, Texture image, GUIStyle style) => Record("Label", r, image?.name);
		public static void Box(Rect r, string text) => Record("Box", r, text);
		public static void DrawTexture(Rect r, Texture image) => Record("Texture", r, image?.name);

		public static bool Toggle(Rect r, bool value, string text)
		{
			Record("Toggle", r, text + (value ? " [x]" : " [ ]"));
			return Hit(r) ? !value : value;
		}

		public static float HorizontalSlider(Rect r, float value, float min, float max)
		{
			var p = click;
			Record("Slider", r, value.ToString("0.###"));
			if (Hit(r)) value = min + (max - min) * (p.Value.x - r.x) / r.width;
			return Mathf.Clamp(value, min, max);
		}

		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount)
		{
			var p = click;
			Record("Grid", r, string.Join("|", texts.Select((t, i) => i == selected ? "*" + t : t)));
			if (!Hit(r)) return selected;
			int rows = (texts.Length + xCount - 1) / xCount;
			int cell = (int)((p.Value.y - r.y) / (r.height / rows)) * xCount + (int)((p.Value.x - r.x) / (r.width / xCount));
			return cell < texts.Length ? cell : selected;
		}

		public static Vector2 BeginScrollView(Rect r, Vector2 position, Rect view)
		{
			Record("ScrollView", r, position.ToString());
			// The position comes back unchanged, so nothing here ever scrolls, unlike Unity, which
			// returns the position the user scrolled to.
			return position;
		}
		public static void EndScrollView() { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static Vector2 BeginScrollView(Vector2 position, params GUILayoutOption[] options) => GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), position, default);
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		/// <summary>
		/// Style and options are ignored, and every label is recorded at the top of the screen with
		/// no height, while Unity stacks layout controls one under another.
		/// </summary>
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Label(new Rect(0, 0, Screen.width, 0), text);
	}
}
