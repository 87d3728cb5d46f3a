using UnityEngine;

/// <summary>
/// Hands the touches on: while the boot runs to BootController.CheckTouch; after it, when m_TouchableFlag
/// is on, a tap on a button's collider (seen from m_Camera) to that ButtonManager, unless a dialog holds
/// the touch and the button is not in it. A press on a placed object starts move mode with it.
/// </summary>
public class TouchController : MonoBehaviour
{
	public static TouchController sInstance;

	public static bool m_TouchableFlag = true;

	public Camera m_Camera;

	// Whether an object of the field is being moved.
	public static bool m_MovingModeFlag;

	GameObject m_MovingObject;

	void Awake()
	{
		sInstance = this;
	}

	public GameObject GetMovingObject()
	{
		return m_MovingObject;
	}

	/// <summary>Move mode holds movingObject while it is moved on the map; null ends it.</summary>
	public void SetMovingObject(GameObject movingObject)
	{
		m_MovingObject = movingObject;
		m_MovingModeFlag = movingObject != null;
	}

	/// <summary>Lets taps through again after a dialog took them.</summary>
	public void ResetUITouchFlags()
	{
		m_TouchableFlag = true;
	}

	void Update()
	{
		if (!BootController.QuitBootScene)
		{
			if (BootController.sInstance != null)
				BootController.sInstance.CheckTouch();
			return;
		}
		if (m_MovingObject != null)
		{
			MoveObject();
			return;
		}
		if (!m_TouchableFlag)
			return;
		RaycastHit hit;
		if (!Physics.Raycast(m_Camera.ScreenPointToRay(Input.mousePosition), out hit))
			return;
		ObjectManager placed = hit.transform.GetComponent<ObjectManager>();
		if (placed != null && Input.GetMouseButtonDown(0) && DialogBase.IsTouchable(placed.transform))
		{
			SetMovingObject(placed.gameObject);
			return;
		}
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

	// While the touch is held the moved object takes the cell under it on the field's map; the release leaves
	// it there and ends move mode.
	void MoveObject()
	{
		if (!Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
			return;
		Transform moved = m_MovingObject.transform;
		int mapId = MapController.GetMapIdByPosition(moved.parent.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)));
		ObjectManager placed = m_MovingObject.GetComponent<ObjectManager>();
		if (placed.m_MapId != mapId)
			placed.SetMapId(mapId);
		if (Input.GetMouseButtonUp(0))
			SetMovingObject(null);
	}

	public static bool GetMovingModeFlag()
	{
		return m_MovingModeFlag;
	}

	/// <summary>Shows text at position over target for 2 s ("Prefabs/FieldCaution").</summary>
	public void CreateFieldCaution(Transform target, string text, Color color, int fontSize, Vector3 position)
	{
		GameObject caution = (GameObject)Instantiate(Resources.Load("Prefabs/FieldCaution"));
		caution.transform.parent = target;
		caution.transform.position = position;
		TextMeshHelper helper = caution.GetComponent<TextMeshHelper>();
		helper.SetText(text);
		helper.SetColor(color);
		if (fontSize > 0)
			caution.GetComponent<TextMesh>().fontSize = fontSize;
		Destroy(caution, 2f);
	}
}
