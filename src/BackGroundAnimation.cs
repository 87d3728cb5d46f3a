using UnityEngine;

/// <summary>
/// The dark background behind the open dialogs.
/// </summary>
public class BackGroundAnimation : MonoBehaviour
{
	public static BackGroundAnimation sInstance;
	public GameObject m_Bg;

	private void Awake()
	{
		sInstance = this;
	}

	public void SetBg(bool visible)
	{
		m_Bg.SetActive(visible);
	}
}
