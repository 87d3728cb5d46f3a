using UnityEngine;

/// <summary>
/// An object placed on the map, in the cell m_MapId.
/// </summary>
public class ObjectManager : MonoBehaviour {
	public int m_MapId;
	public int m_ObjectType = (int)ItemList.NONE;

	void Awake() {
		MapController.m_MapGrid.Add(this);
	}

	void OnDestroy() {
		MapController.m_MapGrid.Remove(this);
	}

	public void SetMapId(int mapId) {
		this.m_MapId = mapId;
		this.transform.localPosition = MapController.GetPositionByMapID(mapId);
	}
}
