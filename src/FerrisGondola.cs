using UnityEngine;

public class FerrisGondola : MonoBehaviour {
	[SerializeField]
	private exSprite m_Sprite;

	/// <summary>
	/// Angle of the gondola on the wheel, in degrees.
	/// </summary>
	public float Angle { get; set; }

	public void SetSpriteScale(Vector2 scale) {
		this.m_Sprite.scale = scale;
	}
}
