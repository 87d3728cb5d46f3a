/*
 * Pins this object to an edge, corner or the center of m_Camera's view, plus a world-space offset
 * taken from m_ScreenPosition. Reposition turns the two alignment enums into a viewport point and
 * converts it to a world point through the camera. It writes the result both to m_DefaultPosition
 * and to the transform. Awake runs it once. Update reruns it every frame in the editor outside
 * play mode, and during play only when updateAlways is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenPlacement : MonoBehaviour
{
	public enum HORIZONTAL_ALIGN
	{
		NONE,
		SCREEN_LEFT,
		SCREEN_RIGHT,
		SCREEN_CENTER
	}

	public enum VERTICAL_ALIGN
	{
		NONE,
		SCREEN_TOP,
		SCREEN_BOTTOM,
		SCREEN_CENTER
	}

	public Camera m_Camera;

	public ScreenPlacement.HORIZONTAL_ALIGN m_HorizontalState = ScreenPlacement.HORIZONTAL_ALIGN.NONE;

	public ScreenPlacement.VERTICAL_ALIGN m_VerticalState = ScreenPlacement.VERTICAL_ALIGN.NONE;

	public Vector3 m_ScreenPosition;

	public Vector3 m_DefaultPosition;

	private Vector2 m_ScreenSize;

	private Vector3 m_ViewportPosition;

	private Vector3 m_WorldPosition;

	[SerializeField]
	private bool updateAlways;

	[SerializeField]
	private bool enabledZ = true;

	protected void Awake()
	{
		this.Reposition();
	}

	public void Reposition()
	{
		float x = 0f;
		float y = 0f;
		// NONE matches no case and keeps 0, so it places the object exactly like SCREEN_LEFT here
		// and like SCREEN_BOTTOM below.
		switch (this.m_HorizontalState)
		{
		case ScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT:
			x = 1f;
			break;
		case ScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER:
			x = 0.5f;
			break;
		case ScreenPlacement.HORIZONTAL_ALIGN.SCREEN_LEFT:
			x = 0f;
			break;
		}
		switch (this.m_VerticalState)
		{
		case ScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP:
			y = 1f;
			break;
		case ScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER:
			y = 0.5f;
			break;
		case ScreenPlacement.VERTICAL_ALIGN.SCREEN_BOTTOM:
			y = 0f;
			break;
		}
		// With no camera nothing is written, so the transform and m_DefaultPosition keep their
		// previous values.
		if (this.m_Camera == null)
		{
			return;
		}
		this.m_ViewportPosition = new Vector3(x, y, 0f);
		this.m_WorldPosition = this.m_Camera.ViewportToWorldPoint(this.m_ViewportPosition);
		// Example: SCREEN_RIGHT with SCREEN_TOP gives viewport (1, 1). With enabledZ the z becomes
		// m_ScreenPosition.z - 500; otherwise the current z is kept and only x and y move.
		if (this.enabledZ)
		{
			this.m_DefaultPosition = new Vector3(this.m_WorldPosition.x + this.m_ScreenPosition.x, this.m_WorldPosition.y + this.m_ScreenPosition.y, this.m_ScreenPosition.z - 500f);
		}
		else
		{
			this.m_DefaultPosition = new Vector3(this.m_WorldPosition.x + this.m_ScreenPosition.x, this.m_WorldPosition.y + this.m_ScreenPosition.y, base.transform.position.z);
		}
		base.transform.position = this.m_DefaultPosition;
	}

	protected void Update()
	{
		if (!Application.isPlaying || this.updateAlways)
		{
			this.Reposition();
		}
	}
}
