/*
 * Turns the wheel view each frame at m_RotateSpeed degrees per second, wrapping the angle, so 358
 * plus 3 becomes 1.
 */
using UnityEngine;

public class Ferris : DecopartsManager {
	[SerializeField]
	private float m_RotateSpeed = 6.0f;

	private FerrisView m_View;
	private float m_Angle;

	protected override void Awake() {
		base.Awake();
		this.m_View = GetComponent<FerrisView>();
	}

	protected override void Update() {
		base.Update();
		this.m_Angle = Mathf.Repeat(this.m_Angle + this.m_RotateSpeed * Time.deltaTime, 360.0f);
		this.m_View.SetRotate(this.m_Angle);
	}
}
