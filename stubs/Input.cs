// Stand-in for the engine's touch-screen input (UnityEngine.Input and the older iPhone API): both
// read the touches that the host queued for this frame.
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum iPhoneScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public struct iPhoneTouch
	{
		public int fingerId;
		public Vector2 position, positionDelta;
		public iPhoneTouchPhase phase;
		public Vector2 deltaPosition => positionDelta;
	}

	public static class Input
	{
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch(int index) => Host.touches[index];
		public static DeviceOrientation deviceOrientation => Host.Orientation;
	}

	public static class iPhoneInput
	{
		public static int touchCount => Host.touches.Count;
		public static Vector3 acceleration => Host.Acceleration;
		public static iPhoneTouch GetTouch(int index)
		{
			var t = Host.touches[index];
			return new iPhoneTouch { fingerId = t.fingerId, position = t.position, positionDelta = t.deltaPosition, phase = (iPhoneTouchPhase)t.phase };
		}
	}

	public static class iPhoneSettings
	{
		public static bool verticalOrientation = true;
		public static iPhoneScreenOrientation screenOrientation;
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	}
}
