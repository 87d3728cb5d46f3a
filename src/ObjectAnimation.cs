/*
 * ObjectAnimation holds the clip and value currently applied to its object, plus the clips it can
 * play. Each ObjectAnimationClip names the sprite clip it follows in syncTarget and keeps
 * per-frame keys. GetFrame searches frames by Frame.index through ArrayBoundUtility.LowerBound and
 * returns null when the resulting index falls outside the array.
 */
using UnityEngine;
using System;

public class ObjectAnimation : MonoBehaviour {
    public ObjectAnimationClip current;
    public float value;
    public ObjectAnimationClip[] clips;
}

public class ObjectAnimationClip : ScriptableObject {
    [Serializable]
    public class Frame {
        /** フレーム番号 */
        public int index = 0;
        /** 値 */
        public float value = 0;
        /** 表示するか */
        public bool visiable = true;
        /** ローカルポジション */
        public Vector3 localPosition = Vector3.zero;
        /** ローカルオイラー角 */
        public Quaternion localRotation = Quaternion.identity;
    }

    public exSpriteAnimClip syncTarget;
    public Frame[] frames = new Frame[1];

    static int _FrameToIndex(Frame frame) {
        return frame.index;
    }

    public Frame GetFrame(int frameIndex) {
        int i = ArrayBoundUtility.LowerBound(frames, frameIndex, _FrameToIndex);
        if (0 <= i && i < frames.Length) {
            return frames[i];
        }

        return null;
    }
}
