using UnityEngine;

/// <summary>
/// Hands the touches on: while the boot runs to BootController.CheckTouch; after it, when m_TouchableFlag
/// is on, a tap on a button's collider (seen from m_Camera) to that ButtonManager, unless a dialog holds
/// the touch and the button is not in it.
/// </summary>
public class TouchController : MonoBehaviour
{
	public static TouchController sInstance;

	public static bool m_TouchableFlag = true;

	public Camera m_Camera;

	void Awake()
	{
		sInstance = this;
	}

	void Update()
	{
		if (!BootController.QuitBootScene)
		{
			if (BootController.sInstance != null)
				BootController.sInstance.CheckTouch();
			return;
		}
		if (!m_TouchableFlag)
			return;
		RaycastHit hit;
		if (!Physics.Raycast(m_Camera.ScreenPointToRay(Input.mousePosition), out hit))
			return;
		ButtonManager button = hit.transform.GetComponent<ButtonManager>();
		if (button == null || !DialogBase.IsTouchable(button.transform))
			return;
		if (Input.GetMouseButtonDown(0))
		{
			button.OnTouchBeganCallBack();
			button.StartAnimation("Press");
		}
		else if (Input.GetMouseButtonUp(0))
		{
			button.OnTouchEndCallBack();
			button.StartAnimation("Release");
		}
	}
}
