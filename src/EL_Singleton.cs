/*
 * Keeps the first instance of each derived type: later copies destroy their GameObject in Awake.
 * The first runs Initialize, survives scene loads and is then returned by GetInstance.
 */
using UnityEngine;

public abstract class EL_Singleton<T> : MonoBehaviour where T : EL_Singleton<T> {
    private static T sInstance;

    public static T GetInstance() {
        return sInstance;
    }

    protected abstract void Initialize();

    private void Awake() {
        if ( sInstance != null && sInstance != this ) {
            Destroy(gameObject);
        }else {
            Initialize();
            DontDestroyOnLoad(gameObject);
            sInstance = (T)this;
        }
    }
}
