// Stands in for ex2D's sprite animation clip: timed frames of atlas elements and frame events.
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

	public WrapMode wrapMode = WrapMode.Once;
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
