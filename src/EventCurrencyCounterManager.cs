using UnityEngine;

/// <summary>
/// The event currency counter of the UI.
/// </summary>
public class EventCurrencyCounterManager : MonoBehaviour
{
	public static EventCurrencyCounterManager sInstance;

	public TextMeshHelper m_Text;

	void Awake()
	{
		sInstance = this;
	}

	public void SetEventCurrencyText(string text)
	{
		m_Text.SetText(text);
	}
}
