using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	static T sInstance;

	public static T I
	{
		get { return GetInstance(); }
	}

	// Before any scene object holds the class, the first access creates one that lives across scenes.
	public static T GetInstance()
	{
		if (sInstance == null)
		{
			sInstance = (T)FindObjectOfType(typeof(T));
			if (sInstance == null)
			{
				GameObject owner = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(owner);
				sInstance = owner.AddComponent<T>();
			}
		}
		return sInstance;
	}

	protected virtual void Initialize()
	{
	}

	protected virtual void Awake()
	{
		sInstance = (T)this;
		Initialize();
	}
}
