using UnityEngine;

/// <summary>
/// The flower point event: the points gathered in the event its key names (the key kept in PlayerPrefs).
/// </summary>
public class FlowerPointEventController : Singleton<FlowerPointEventController>
{
	const string SAVE_KEY = "FlowerPointEventKey";

	public class SaveData
	{
		public string key;
		public int point;
	}

	public SaveData m_SaveData;

	protected override void Initialize()
	{
		m_SaveData = new SaveData { key = PlayerPrefs.GetString(SAVE_KEY, string.Empty) };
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
		PlayerPrefs.SetString(SAVE_KEY, key);
	}
}
