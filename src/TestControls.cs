/*
 * Scrolls a texture inside a fixed GUI scroll view. While a finger drags, the vertical offset
 * follows the drag. Once no touch remains, the last drag delta keeps moving the view and shrinks
 * by 10% each frame, which gives a momentum glide.
 */
using System;
using UnityEngine;
[Serializable]
public class TestControls : MonoBehaviour
{
    public Texture2D textureToScroll;
    private Vector2 scrollPositionText;
    private bool scrolling;
    private int scrollPositionTextDelta;
    public GUISkin scrollGuiSkin;
    public TestControls()
    {
        this.scrollPositionText = Vector2.zero;
    }
    public void Start()
    {
    }
    public void Update()
    {
        if (iPhoneInput.touchCount == 0)
        {
            if (Mathf.Round(this.scrollPositionTextDelta) != 0)
            {
                // Truncating to int ends the glide: a delta of 9 becomes 8, 7, 6, 5, 4, 3, 2, 1,
                // then 0.
                this.scrollPositionTextDelta = ((int) (this.scrollPositionTextDelta * 0.9f));
                this.scrollPositionText.y = this.scrollPositionText.y + this.scrollPositionTextDelta;
            }
            return;
        }
        if (iPhoneInput.touchCount <= 0)
            return;
        var touch = iPhoneInput.GetTouch(0);
        if (touch.phase == iPhoneTouchPhase.Moved)
        {
            this.scrolling = true;
            this.scrollPositionTextDelta = ((int) touch.deltaPosition.y);
            this.scrollPositionText.y = this.scrollPositionText.y + this.scrollPositionTextDelta;
        }
        if (touch.phase == iPhoneTouchPhase.Ended)
            this.scrolling = false;
    }
    public virtual void OnGUI()
    {
        GUI.skin = this.scrollGuiSkin;
        // The content is 460 pixels tall in a 262-pixel view, so it is 198 pixels taller than the
        // view.
        this.scrollPositionText = GUI.BeginScrollView(new Rect(25f, 20f, 440f, 262f), this.scrollPositionText, new Rect(0f, 0f, 420f, 460f));
        GUI.Label(new Rect(0f, 0f, 420f, 460f), this.textureToScroll);
        GUI.EndScrollView();
    }
    public virtual void Main()
    {
    }
}
