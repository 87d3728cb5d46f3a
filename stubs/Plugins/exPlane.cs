// Stands in for ex2D's plane: the base of its drawn objects (size, anchor, offset, camera); nothing is drawn.
using UnityEngine;

public class exPlane : MonoBehaviour {
	public ex2D.Anchor anchor = ex2D.Anchor.MidCenter;
	public Vector2 offset = Vector2.zero;
	public float width;
	public float height;
	public Camera renderCamera;
}
