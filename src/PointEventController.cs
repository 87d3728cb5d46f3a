using UnityEngine;

/// <summary>
/// A point event: the points gathered in the event its key names (the key kept in PlayerPrefs under SaveKey).
/// </summary>
public abstract class PointEventController<T> : Singleton<T> where T : PointEventController<T>
{
	public class SaveData
	{
		public string key;
		public int point;
	}

	public SaveData m_SaveData;

	protected abstract string SaveKey { get; }

	protected override void Initialize()
	{
		m_SaveData = new SaveData { key = PlayerPrefs.GetString(SaveKey, string.Empty) };
	}

	public bool IsNewEvent(string key)
	{
		return m_SaveData.key != key;
	}

	/// <summary>
	/// Starts the event's save data: no points yet.
	/// </summary>
	public void Initialize(string key)
	{
		m_SaveData = new SaveData { key = key };
		PlayerPrefs.SetString(SaveKey, key);
	}
}
