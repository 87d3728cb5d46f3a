// Stands in for ex2D's sprite animation clip: timed frames of atlas elements, frame events and what its end does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class exSpriteAnimClip : ScriptableObject {
	[Serializable]
	public class FrameInfo {
		public exAtlas atlas;
		public int index;
		public float length;
	}

	// Sent by SendMessage to the animated object when the frame is reached.
	[Serializable]
	public class EventInfo {
		public int frame;
		public string methodName;
	}

	// What the animated object does when a clip that does not loop ends.
	public enum StopAction { DoNothing, Destroy }

	public WrapMode wrapMode = WrapMode.Once;
	public StopAction stopAction = StopAction.DoNothing;
	public List<FrameInfo> frameInfos = new List<FrameInfo>();
	public List<EventInfo> eventInfos = new List<EventInfo>();

	public float length {
		get {
			float sum = 0f;
			foreach (var frame in frameInfos) sum += frame.length;
			return sum;
		}
	}
}
