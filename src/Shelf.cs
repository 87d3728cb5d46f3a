/*
 * Hides or shows every child of this object, depending on whether it lies within the UI camera's
 * orthographic half-height plus a margin. The check runs each LateUpdate, and children are changed
 * only when visibility or the child count has changed.
 */
using UnityEngine;

public class Shelf : MonoBehaviour 
{
	[SerializeField] float mergin = 400.0f;
	float cameraPositionY;
	float inCameraSize;

	bool beforeActive;
	int beforeChildCount = -1;

	void Awake()
	{
		Camera camera = UICamera.Get();
		inCameraSize = camera.orthographicSize + mergin;
	}

	void LateUpdate()
	{
		bool active = this._IsVisiable();
		this._SetChildActive(active);
	}
	bool _IsVisiable()
	{
		float parentY = this.transform.parent.localPosition.y;
		float childY = this.transform.localPosition.y;
		float y = parentY + childY;
		// Example: orthographicSize 640 plus mergin 400 gives 1040, so a summed y of -1100 counts
		// as hidden.
		return Mathf.Abs(y) < this.inCameraSize;
	}

	void _SetChildActive(bool active)
	{
		if (active == this.beforeActive && this.transform.childCount == this.beforeChildCount)
		{
			return;
		}
		this.beforeActive = active;
		this.beforeChildCount = this.transform.childCount;
		foreach (Transform child in this.transform)
		{
			GameObject instance = child.gameObject;
			if ((instance.activeSelf ^ active))
			{
				instance.SetActive(active);
			}
		}
	}

	/// <summary>
	/// Makes the next LateUpdate reapply the state, unless the shelf is hidden and has no children.
	/// </summary>
	public void ForceSetChildActive()
	{
		this.beforeActive = false;
		this.beforeChildCount = 0;
	}
}
