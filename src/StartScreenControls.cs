/*
 * Draws the title screen on every GUI pass while nearly freezing game time, and seeds default
 * preferences on first run. The stored "Startup" value chooses what is shown: 2 shows a quit
 * confirmation, 1 with a saved level shows a resume prompt, and any other value shows the Start,
 * Preferences and Quit buttons. Quit stores 2 and No stores 0, so the screen changes on the next
 * GUI pass.
 */
using System;
using UnityEngine;
[Serializable]
public class StartScreenControls : MonoBehaviour
{
    public Texture2D BackgroundTexture;
    public GUISkin ToppleTowersGUIStyle;
    public GUISkin ToppleTowersGUIStyleHighRes;
    public virtual void OnGUI()
    {
        // Slows time to 0.4% of normal rather than stopping it, and sets this again on every GUI
        // call.
        Time.timeScale = 0.004f;
        // At exactly 500 pixels wide both tests pass, so the high-resolution skin, which is set
        // second, wins.
        if (Screen.width <= 500)
            GUI.skin = this.ToppleTowersGUIStyle;
        if (Screen.width >= 500)
            GUI.skin = this.ToppleTowersGUIStyleHighRes;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.BackgroundTexture);
        // Defaults are written only when the sound volume key is missing, which is taken as a
        // first run; Startup begins at 0 so the main buttons show.
        if (!PlayerPrefs.HasKey("SoundEffectVolume"))
        {
            PlayerPrefs.SetFloat("SoundEffectVolume", 0.5f);
            PlayerPrefs.SetInt("GraphicsQuality", 1);
            PlayerPrefs.SetInt("InvertX", 0);
            PlayerPrefs.SetInt("InvertY", 0);
            PlayerPrefs.SetInt("DynamicLighting", 1);
            PlayerPrefs.SetInt("DynamicReflections", 1);
            PlayerPrefs.SetInt("SunRotation", 90);
            PlayerPrefs.SetInt("CameraType", 0);
            PlayerPrefs.SetFloat("FieldOfView", 45);
            PlayerPrefs.SetFloat("ControlSensitivity", 0.2f);
            PlayerPrefs.SetInt("ShaderQuality", 1);
            PlayerPrefs.SetInt("GameSpeedQuality", 2);
            PlayerPrefs.SetInt("FrameSkip", 2);
            PlayerPrefs.SetInt("PhysicsQuality", 1);
            PlayerPrefs.SetInt("ShaderQuality", 1);
            PlayerPrefs.SetInt("GraphicsQuality", 1);
            PlayerPrefs.SetInt("SmokeQuality", 2);
            PlayerPrefs.SetInt("Startup", 0);
        }
        if (PlayerPrefs.GetInt("Startup") == 2)
        {
            GUI.Label(new Rect(Screen.width / 12, Screen.height / 5, Screen.width / 2, Screen.height / 2), "Are you sure you want to quit ?");
            // Button rectangles scale with the screen: on a 480x320 screen, Yes sits at x 40 and y
            // about 145 and is 120x64.
            if (GUI.Button(new Rect(Screen.width / 12, Screen.height / 2.2f, Screen.width / 4, Screen.height / 5), "Yes"))
                Application.Quit();
            if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.2f, Screen.width / 4, Screen.height / 5), "No"))
                PlayerPrefs.SetInt("Startup", 0);
        }
        if (PlayerPrefs.GetInt("CurrentLevel") >= 1 && PlayerPrefs.GetInt("Startup") == 1)
        {
            GUI.Label(new Rect(Screen.width / 12, Screen.height / 5, Screen.width / 2, Screen.height / 2), "Would you like to continue from where you left off ? ");
            if (GUI.Button(new Rect(Screen.width / 12, Screen.height / 2.2f, Screen.width / 4, Screen.height / 5), "Yes"))
            {
                PlayerPrefs.SetInt("Startup", 0);
                // Loads the scene whose build index is saved in CurrentLevel.
                Application.LoadLevel(PlayerPrefs.GetInt("CurrentLevel"));
            }
            if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.2f, Screen.width / 4, Screen.height / 5), "No"))
                PlayerPrefs.SetInt("Startup", 0);
        }
        // Any saved level of 6 or below clears the resume flag here, after the prompt has drawn, so
        // the resume prompt only persists beyond level 6; the quit prompt stays.
        if (PlayerPrefs.GetInt("CurrentLevel") <= 6 && PlayerPrefs.GetInt("Startup") == 1)
            PlayerPrefs.SetInt("Startup", 0);
        // The main menu shows whenever no prompt is pending, including Startup values other than 1
        // and 2.
        if (PlayerPrefs.GetInt("Startup") != 1 && PlayerPrefs.GetInt("Startup") != 2)
        {
            // Start sits two thirds of the way down the screen, and Preferences sits one third
            // down, because height minus height/1.5 is one third of the height.
            if (GUI.Button(new Rect(Screen.width / 5, Screen.height - Screen.height / 3, Screen.width / 4, Screen.height / 5), "Start"))
                Application.LoadLevel("ToppleTowersGameModeSelection");
            if (GUI.Button(new Rect(Screen.width / 5, Screen.height - Screen.height / 1.5f, Screen.width / 4, Screen.height / 5), "Preferences"))
                Application.LoadLevel("Preferences");
            if (GUI.Button(new Rect(0f, 10, Screen.width / 6, Screen.height / 7), "Quit"))
                PlayerPrefs.SetInt("Startup", 2);
        }
    }
    public virtual void Main()
    {
    }
}
