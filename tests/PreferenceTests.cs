/*
 * Drives the four preference screens through their drawn controls and checks PlayerPrefs after
 * each click. Sliders are expected to save at once, while toggles and grids save only when Back is
 * clicked. Reset asks for confirmation before it writes defaults. Each test seeds PlayerPrefs
 * before Open, because the screens read saved values as they start, and checks through Asked which
 * scene Back requests.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class PreferenceTests : Play
{
	[Fact]
	public void AudioSliderSavesVolumeAndBackWritesQualityBack()
	{
		PlayerPrefs.SetInt("ShaderQuality", 1);
		PlayerPrefs.SetInt("GraphicsQuality", 2);
		Open("AudioPreferencecontrols");
		// The audio screen draws exactly one slider, and a click three quarters along its width is
		// expected to store 0.75.
		var slider = Host.Drawn.Single(d => d.Kind == "Slider").Rect;
		Host.Click(slider.x + slider.width * 0.75f, slider.y + 5);
		Host.Step();
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("SoundEffectVolume"), 3);
		// Wiping PlayerPrefs here shows that Back writes back the shader and graphics quality the
		// screen read at start, rather than leaving whatever is on disk.
		PlayerPrefs.DeleteAll();
		Click("Back");
		Assert.Equal("Preferences", Asked);
		Assert.Equal(1, PlayerPrefs.GetInt("ShaderQuality"));
		Assert.Equal(2, PlayerPrefs.GetInt("GraphicsQuality"));
	}

	[Fact]
	public void ControlSliderSavesSensitivityAndTogglesAreSavedOnBack()
	{
		PlayerPrefs.SetInt("InvertX", 1);
		Open("ControlPreferencecontrols");
		// InvertX seeded as 1 shows as a ticked toggle, and opening alone stores the starting
		// sensitivity of 0.1.
		Assert.NotNull(Control("Invert X Axis [x]"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("ControlSensitivity"));
		var slider = Host.Drawn.Single(d => d.Kind == "Slider").Rect;
		// A click half way along the slider is expected to give 0.55.
		Host.Click(slider.x + slider.width / 2, slider.y + 5);
		Host.Step();
		Assert.Equal(0.55f, PlayerPrefs.GetFloat("ControlSensitivity"), 3);
		// The toggle is not saved on click: InvertY stays 0 until Back writes it as 1.
		Click("Invert Y Axis [ ]");
		Assert.Equal(0, PlayerPrefs.GetInt("InvertY"));
		Click("Back");
		Assert.Equal(1, PlayerPrefs.GetInt("InvertY"));
		Assert.Equal(1, PlayerPrefs.GetInt("InvertX"));
		Assert.Equal("Preferences", Asked);
	}

	[Fact]
	public void GraphicsGridsStartFromSavedValuesAndAreSavedOnBack()
	{
		PlayerPrefs.SetInt("ShaderQuality", 1);
		PlayerPrefs.SetInt("SmokeQuality", 3);
		Open("GraphicsPreferencecontrols");
		// A leading asterisk marks the selected cell in a grid's drawn text, so the saved 1 and 3
		// preselect High Quality and Physics Based.
		Assert.True(Shows("Low Quality|*High Quality"));
		Assert.True(Shows("Off|Low|High|*Physics Based"));
		var grid = Host.Drawn.First(d => d.Kind == "Grid").Rect;
		// The top-left cell of the first grid picks Low Quality, but ShaderQuality on disk keeps
		// its old 1 until Back saves 0.
		Host.Click(grid.x + 5, grid.y + 5);
		Host.Step();
		var definition = Host.Drawn.Where(d => d.Kind == "Grid").ElementAt(1).Rect;
		// A click at seven eighths of the second grid's width lands near its right end, which Back
		// saves as GraphicsQuality 3.
		Host.Click(definition.x + definition.width * 7 / 8, definition.y + 5);
		Host.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("ShaderQuality"));
		Click("Back");
		Assert.Equal(0, PlayerPrefs.GetInt("ShaderQuality"));
		Assert.Equal(3, PlayerPrefs.GetInt("GraphicsQuality"));
		Assert.Equal(3, PlayerPrefs.GetInt("SmokeQuality"));
	}

	[Theory]
	[InlineData("AudioPreferencecontrols")]
	[InlineData("ControlPreferencecontrols")]
	[InlineData("GraphicsPreferencecontrols")]
	public void ResetButtonAsksAndYesWritesTheDefaults(string screen)
	{
		PlayerPrefs.SetInt("InvertX", 1);
		PlayerPrefs.SetInt("InvertY", 1);
		PlayerPrefs.SetFloat("ControlSensitivity", 0.9f);
		Open(screen);
		Click("Reset to defaults");
		// The extra Step lets the confirmation dialog draw before its text is checked.
		Host.Step();
		Assert.True(Shows("Are you sure you would like to reset to defaults ? "));
		Click("No");
		Host.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("InvertX"));
		Click("Reset to defaults");
		Host.Step();
		Click("Yes");
		Host.Step();
		Assert.True(Shows("Defaults have been reset"));
		// Yes writes defaults beyond the open screen, so the inverts, sensitivity and sun angle
		// change whichever of the three screens is tested.
		Assert.Equal(0, PlayerPrefs.GetInt("InvertX"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("ControlSensitivity"));
		Assert.Equal(90, PlayerPrefs.GetInt("SunRotation"));
		Click("Back");
		Assert.Equal(0, PlayerPrefs.GetInt("InvertX"));
		Assert.Equal(0, PlayerPrefs.GetInt("InvertY"));
	}

	[Fact]
	public void HelpTextScrollsWithAVerticalDragButNeverBelowZero()
	{
		Open("HelpPreferencecontrols");
		Assert.Contains(Host.Drawn, d => d.Text.StartsWith("This help page is here to describe"));
		// A vertical drag of 20 moves the text to 60, and the horizontal part of the drag is
		// ignored. The next drag of -30 would take it below zero, and it is held at 0.
		Touch(200, 100, 5, 20, TouchPhase.Moved);
		Assert.Equal(new Vector2(0, 60).ToString(), Find<HelpPreferencecontrols>().InputVector.ToString());
		Touch(200, 100, 0, -30, TouchPhase.Moved);
		Assert.Equal(0f, Find<HelpPreferencecontrols>().InputVector.y);
		Click("Back");
		Assert.Equal("Preferences", Asked);
	}
}
