/*
 * Calls GameController.SaveAll once the accumulated frame time reaches interval seconds, but not
 * while a drag is active; SaveWhenNextFrame fills the timer so the next unblocked Update saves.
 */
using UnityEngine;

public class AutoSave : MonoBehaviour
{

    private float time;

    [SerializeField]
    private float interval = 3.0f;

    private static AutoSave sInstance = null;

    private void Awake()
    {
        sInstance = this;
    }

    private void Update()
    {
        time += Time.deltaTime;

        // ドラッグ中は自動セーブしないことにする
        if (time < interval || TouchController.GetMovingModeFlag())
            return;
        else
            time = 0;

        GameController.SaveAll();
    }

    public static void SaveWhenNextFrame()
    {
        if (sInstance != null)
            sInstance.time = sInstance.interval;
    }
}
