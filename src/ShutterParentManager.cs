using UnityEngine;

/// <summary>
/// The sliding shutter over the shop's stock boxes. A dialog closes it for its time (AutoClose) and lets it
/// slide back as it was when it closes (SetSlideParam).
/// </summary>
public class ShutterParentManager : MonoBehaviour
{
	public bool m_IsOpen = true;

	bool m_AutoClosed;

	public void AutoClose(bool autoClose)
	{
		m_AutoClosed = autoClose && m_IsOpen;
		m_IsOpen = false;
	}

	public void SetSlideParam(bool slide)
	{
		if (slide && m_AutoClosed)
			m_IsOpen = true;
		m_AutoClosed = false;
	}
}
