using UnityEngine;

/// <summary>
/// A crab walking along the beach; at the end of its walk it goes and gives back one of the crab
/// allowance.
/// </summary>
public class CrabAnimationManager : MonoBehaviour {
	[SerializeField]
	private float m_Speed = 4.0f;
	[SerializeField]
	private float m_WalkTime = 15.0f;

	void Start() {
		Invoke("Leave", this.m_WalkTime);
	}

	void Update() {
		this.transform.position += Vector3.right * this.m_Speed * Time.deltaTime;
	}

	void Leave() {
		AnimalController.sInstance.DecrementCrabCount();
		Destroy(this.gameObject);
	}
}
