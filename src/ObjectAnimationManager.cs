/*
 * Drives child objects from the clip that an exSpriteAnimation on the same object is playing.
 * Awake groups every ObjectAnimationClip of every ObjectAnimation below, including inactive ones,
 * by the name of the sprite clip it follows. Each Sync call looks up the playing clip by name and
 * applies the frame matching the sprite's current frame index to each listed object. When the
 * playing clip changes, it first hides and resets the objects of the previous clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectAnimationManager : MonoBehaviour {
    public class AnimeInfo {
        public GameObject target;
        public ObjectAnimation animation;
        public ObjectAnimationClip clip;
    }

    exSpriteAnimation    spriteAnimation;
    Dictionary<string, List<AnimeInfo>> table = new Dictionary<string, List<AnimeInfo>>();
    List<AnimeInfo> beforeAnimeInfoList;

    void Awake() {
        spriteAnimation = GetComponent<exSpriteAnimation>();
        // Without a sprite animation there is nothing to follow, so the component removes itself;
        // Sync also checks for null.
        if (spriteAnimation == null) {
            Destroy(this);
            return;
        }

        foreach (ObjectAnimation objectAnim in GetComponentsInChildren<ObjectAnimation>(true)) {
            foreach (ObjectAnimationClip clip in objectAnim.clips) {
                List<AnimeInfo> animeinfoList;
                // Clips are grouped by syncTarget.name, so clips following sprite clips with the
                // same name share one list; every clip needs a syncTarget set.
                if (table.TryGetValue(clip.syncTarget.name, out animeinfoList) == false) {
                    animeinfoList = new List<AnimeInfo>();
                    table.Add(clip.syncTarget.name, animeinfoList);
                }

                AnimeInfo info = new AnimeInfo();
                info.target    = objectAnim.gameObject;
                info.animation = objectAnim;
                info.clip      = clip;
                animeinfoList.Add(info);
            }
        }
    }

    void _Reset() {
        // Hides every object of the last synced list and clears its clip and value; the list is
        // then dropped, so a second call does nothing.
        if (beforeAnimeInfoList != null) {
            foreach (AnimeInfo animeinfo in beforeAnimeInfoList) {
                animeinfo.target.SetActive(false);
                animeinfo.animation.current = null;
                animeinfo.animation.value   = 0;
            }
            beforeAnimeInfoList = null;
        }
    }

    public void Sync() {
        if (spriteAnimation == null) {
            return;
        }

        exSpriteAnimState state = spriteAnimation.GetCurrentAnimation();
        // With no playing clip the objects keep their last state; only a clip missing from the
        // table resets them.
        if (state == null || state.clip == null) {
            return;
        }

        List<AnimeInfo> animeinfoList;
        if (table.TryGetValue(state.clip.name, out animeinfoList) == false) {
            _Reset();
            return;
        }
        // A switch to another synced clip first hides and resets the objects of the clip before.
        if (beforeAnimeInfoList != animeinfoList) {
            _Reset();
        }

        // An object whose clip has no frame for this index keeps its last state, which after a
        // reset means hidden.
        int frameIndex = spriteAnimation.GetCurFrameIndex();
        foreach (AnimeInfo animeinfo in animeinfoList) {
            var frame = animeinfo.clip.GetFrame(frameIndex);
            if (frame == null) {
                continue;
            }

            //アニメ情報反映
            var anime = animeinfo.animation;
            anime.current = animeinfo.clip;
            anime.value   = frame.value;

            var go = animeinfo.target;
            go.SetActive(true);

            //見た目に関する情報反映
            var t = go.transform;
            t.localPosition = frame.localPosition;
            t.localRotation = frame.localRotation;
            // Visibility is set on the renderer, while SetActive(true) above keeps the object
            // active for every frame found.
            if (t.renderer != null) {
                t.renderer.enabled = frame.visiable;
            }
        }
        // Stored for the reference comparison above; the same clip name always yields the same
        // list object.
        beforeAnimeInfoList = animeinfoList;
    }
}
