using UnityEngine;

/// <summary>
/// A mole out of its hole in the cell m_MapId; after its stay it goes and gives back the cell and
/// one of the mole allowance.
/// </summary>
public class MoleAnimationManager : MonoBehaviour {
	public int m_MapId;

	[SerializeField]
	private float m_StayTime = 10.0f;

	void Start() {
		Invoke("Leave", this.m_StayTime);
	}

	void Leave() {
		AnimalController.sInstance.DeleteMoleMapId(this.m_MapId);
		AnimalController.sInstance.DecrementMoleCount();
		Destroy(this.gameObject);
	}
}
