// Stand-in for the engine: keyboard and mouse state, fed by the Player each frame.
// The Player calls press/release/pressMouse/releaseMouse/setMouseGuiPosition between frames (scroll turns the mouse
// wheel) and endFrame() after each frame. A key pressed before a frame is down (GetKeyDown) and held (GetKey)
// in it; release it after.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static HashSet<KeyCode> mHeld = new HashSet<KeyCode>();
		private static HashSet<KeyCode> mDown = new HashSet<KeyCode>();
		private static Vector3 mMousePosition;
		private static Vector3 mLastMousePosition;
		private static float mScrollWheel;

		// Mouse position in screen coordinates (pixels, y up).
		public static Vector3 mousePosition
		{
			get { return mMousePosition; }
		}

		public static bool GetKey(KeyCode key)
		{
			return mHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return mDown.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		// "Mouse X" and "Mouse Y": the mouse movement of this frame, a tenth of its pixels (the engine's default sensitivity);
		// "Mouse ScrollWheel": the wheel turn of this frame (0.1 a notch, positive away from the user).
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse ScrollWheel")
				return mScrollWheel;
			if (axisName == "Mouse X")
				return (mMousePosition.x - mLastMousePosition.x) * 0.1f;
			if (axisName == "Mouse Y")
				return (mMousePosition.y - mLastMousePosition.y) * 0.1f;
			throw new System.ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		public static void endFrame()
		{
			mDown.Clear();
			mLastMousePosition = mMousePosition;
			mScrollWheel = 0.0f;
		}

		public static void scroll(float wheel)
		{
			mScrollWheel += wheel;
		}

		public static void press(KeyCode key)
		{
			if (mHeld.Add(key))
				mDown.Add(key);
		}

		public static void release(KeyCode key)
		{
			mHeld.Remove(key);
		}

		public static void pressMouse(int button)
		{
			press(KeyCode.Mouse0 + button);
		}

		public static void releaseMouse(int button)
		{
			release(KeyCode.Mouse0 + button);
		}

		// The Player's points are GUI coordinates (y down).
		public static void setMouseGuiPosition(float x, float y)
		{
			mMousePosition = new Vector3(x, Screen.height - y, 0.0f);
		}
	}
}
