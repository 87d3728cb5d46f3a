/*
 * Loads sound-effect clips from a Resources subfolder that subclasses can change by overriding
 * RESOURCE_BASE_PATH, and ROOT_PATH follows that override. GetClip returns null with a log message
 * when the path is empty or the clip is missing.
 */
using UnityEngine;

public class SEParameter : ScriptableObject {

    #region Data 

    /// <summary>
    /// ファイルアセットパス
    /// </summary>
    public virtual string ROOT_PATH { get { return "Assets/Brarovik/Resources/" + RESOURCE_BASE_PATH; } }

    /// <summary>
    /// Resource以下のフォルダパス
    /// </summary>
    public virtual string RESOURCE_BASE_PATH { get { return "SE"; } }


    /// <summary>
    /// Unlike GetClip, uses the path as given without the base folder and stores the clip in
    /// SoundManager.ClipDict under that path.
    /// </summary>
    protected void _Cache(string path)
    {
        var temp_clip = (AudioClip)Resources.Load(path);
        SoundManager.ClipDict.Add(path, temp_clip);
    }

    public virtual AudioClip GetClip(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogWarning("AudioClip path is null");
            return null;
        }


        var new_path = AssetPathUtils.CombinePaths(
                RESOURCE_BASE_PATH,
                path
        );

        AudioClip clip = Resources.Load(new_path) as AudioClip;
        
        if (clip == null)
        {
            Debug.LogError("Audioclip is not found. path : " + new_path);
            return null;
        }
        return clip;
    }
    #endregion
}
