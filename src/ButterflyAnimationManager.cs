using UnityEngine;

/// <summary>
/// A butterfly over the flower bed in the cell m_MapId: it flits from point to point and, once it
/// has moved at least m_MinMoveCount times, flies off.
/// </summary>
public class ButterflyAnimationManager : MonoBehaviour {
	public int m_MapId;

	[SerializeField]
	private int m_MinMoveCount = 5;
	[SerializeField]
	private float m_MoveInterval = 2.0f;
	[SerializeField]
	private float m_MoveRange = 1.5f;

	private int m_MoveCount;
	private Vector3 m_Center;

	public void SetMinMoveCount(int count) {
		this.m_MinMoveCount = count;
	}

	void Start() {
		this.m_Center = this.transform.position;
		// The time to the next butterfly and the day's count run from its coming.
		if (!FriendIslandController.In()) {
			AnimalController.sInstance.m_ButterFlyLastSpawnTime = Time.time;
			FlowerBedSettingsUtil.I.AddButterflyDayCount();
		}
		InvokeRepeating("Move", this.m_MoveInterval, this.m_MoveInterval);
	}

	void Move() {
		if (this.m_MoveCount >= this.m_MinMoveCount) {
			Destroy(this.gameObject);
			return;
		}
		this.m_MoveCount++;
		this.transform.position = this.m_Center + new Vector3(Random.Range(-this.m_MoveRange, this.m_MoveRange), Random.Range(-this.m_MoveRange, this.m_MoveRange), 0);
	}
}
