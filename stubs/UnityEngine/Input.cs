// Stand-in for UnityEngine.Input and Touch: no device; Input.Tap(target) makes the next frame a touch
// Began on the target and the frame after it Ended (mouse button down, then up).
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static GameObject s_Target;
		static int s_BeganFrame = int.MinValue;
		static Vector3 s_Position;

		public static bool multiTouchEnabled { get; set; }

		public static void Tap(GameObject target)
		{
			s_Target = target;
			s_BeganFrame = Time.frameCount + 1;
			Camera cam = Camera.main;
			s_Position = cam != null ? cam.WorldToScreenPoint(target.transform.position) : new Vector3(Screen.width / 2, Screen.height / 2, 0f);
			s_Position.z = 0f;
		}

		// 1 in the touch's Began frame, 2 in its Ended frame, 0 otherwise.
		static int Step { get { int d = Time.frameCount - s_BeganFrame; return d == 0 ? 1 : d == 1 ? 2 : 0; } }

		internal static GameObject tapTarget { get { return Step != 0 ? s_Target : null; } }

		public static Vector3 mousePosition { get { return s_Position; } }
		public static int touchCount { get { return Step != 0 ? 1 : 0; } }
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return new Touch { position = s_Position, tapCount = 1, deltaTime = Time.deltaTime, phase = Step == 1 ? TouchPhase.Began : TouchPhase.Ended };
		}

		public static bool GetMouseButton(int button) { return button == 0 && Step == 1; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Step == 1; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Step == 2; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
