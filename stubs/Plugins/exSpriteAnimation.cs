// Stands in for ex2D's sprite animation: plays clips over game time on the object's exSprite.
using System.Collections.Generic;
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour {
	public exSpriteAnimClip defaultAnimation;
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	public bool playAutomatically;

	private exSpriteAnimState state;

	private void Awake() {
		if (playAutomatically && defaultAnimation != null) Play(defaultAnimation.name);
	}

	private void Update() {
		if (state == null) return;
		state.time += Time.deltaTime;
		Sample();
	}

	public void Play(string name) {
		var clip = animations.Find(c => c != null && c.name == name);
		if (clip == null && defaultAnimation != null && defaultAnimation.name == name) clip = defaultAnimation;
		if (clip == null || clip.frameInfos.Count == 0) return;
		state = new exSpriteAnimState(clip);
		Sample();
	}

	public void Stop() {
		state = null;
	}

	// An empty name asks whether any clip is playing.
	public bool IsPlaying(string name = null) {
		return state != null && (string.IsNullOrEmpty(name) || state.name == name);
	}

	public exSpriteAnimState GetCurrentAnimation() {
		return state;
	}

	public int GetCurFrameIndex() {
		return state != null ? state.frame : -1;
	}

	private void Sample() {
		var s = state;
		var clip = s.clip;
		float length = clip.length, t = s.time;
		bool end = false;
		if (clip.wrapMode == WrapMode.Loop) t = length > 0f ? t % length : 0f;
		else if (clip.wrapMode == WrapMode.PingPong) t = Mathf.PingPong(t, length);
		else if (t >= length) {
			t = length;
			end = clip.wrapMode != WrapMode.ClampForever;
		}
		int i = 0;
		float sum = 0f;
		while (i < clip.frameInfos.Count - 1 && t >= (sum += clip.frameInfos[i].length)) i++;
		if (i != s.frame) {
			s.frame = i;
			var frame = clip.frameInfos[i];
			var sprite = GetComponent<exSprite>();
			if (sprite != null) sprite.SetSprite(frame.atlas, frame.index, false);
			foreach (var e in clip.eventInfos) {
				if (e.frame == i) SendMessage(e.methodName, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (end && state == s) {
			state = null;
			if (clip.stopAction == exSpriteAnimClip.StopAction.Destroy) Destroy(gameObject);
		}
	}
}
