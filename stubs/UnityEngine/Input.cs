// Stand-in for UnityEngine.Input and Touch: no device; Input.Tap(target) makes the next frame a touch
// Began on the target and the frame after it Ended (mouse button down, then up); Input.Drag(target, to) holds
// that touch still for 0.5 s, moves it to the screen point to over 1 s and ends it there.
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
		// Frames after Began: held still up to s_HoldFrames, Ended at s_EndFrame.
		static int s_HoldFrames, s_EndFrame = 1;
		static Vector3 s_From, s_To;

		public static bool multiTouchEnabled { get; set; }

		public static void Tap(GameObject target)
		{
			Drag(target, null);
		}

		public static void Drag(GameObject target, Vector3? to)
		{
			s_Target = target;
			s_BeganFrame = Time.frameCount + 1;
			Camera cam = Camera.main;
			s_From = cam != null ? cam.WorldToScreenPoint(target.transform.position) : new Vector3(Screen.width / 2, Screen.height / 2, 0f);
			s_From.z = 0f;
			s_To = to ?? s_From;
			s_HoldFrames = to == null ? 0 : 15;
			s_EndFrame = to == null ? 1 : 46;
		}

		// 1 in the touch's Began frame, 2 in its Ended frame, 3 while it is held, 0 otherwise.
		static int Step { get { int d = Time.frameCount - s_BeganFrame; return d == 0 ? 1 : d == s_EndFrame ? 2 : d > 0 && d < s_EndFrame ? 3 : 0; } }

		internal static GameObject tapTarget { get { return Step != 0 ? s_Target : null; } }

		public static Vector3 mousePosition { get { return Vector3.Lerp(s_From, s_To, (Time.frameCount - s_BeganFrame - s_HoldFrames) / (float)(s_EndFrame - s_HoldFrames)); } }
		public static int touchCount { get { return Step != 0 ? 1 : 0; } }
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			TouchPhase phase = Step == 1 ? TouchPhase.Began : Step == 2 ? TouchPhase.Ended : Time.frameCount - s_BeganFrame > s_HoldFrames ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = mousePosition, tapCount = 1, deltaTime = Time.deltaTime, phase = phase };
		}

		public static bool GetMouseButton(int button) { return button == 0 && (Step == 1 || Step == 3); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Step == 1; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Step == 2; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
