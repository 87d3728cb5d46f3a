using UnityEngine;

/// <summary>
/// A fish under a FishAnimalController: it swims the path it is given and asks for a new one at
/// its end.
/// </summary>
public class FishAnimationManager : MonoBehaviour {
	[SerializeField]
	private float m_Speed = 1.0f;
	[SerializeField]
	private float m_MoveLength = 30.0f;

	private Vector3[] m_Path;
	private int m_Index;

	void Update() {
		if (this.m_Path == null || this.m_Index >= this.m_Path.Length) {
			this.m_Path = GetComponentInParent<FishAnimalController>().GetPath(this.m_MoveLength);
			this.m_Index = 0;
		}
		Vector3 point = this.m_Path[this.m_Index] + new Vector3(0, 0, FishAnimalController.anchorOffsetZ);
		this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, point, this.m_Speed * Time.deltaTime);
		if (this.transform.localPosition == point) {
			this.m_Index++;
		}
	}
}
