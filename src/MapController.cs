using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The field's grid: cell id = y * width + x; m_MapGrid holds the objects placed on it.
/// </summary>
public class MapController : MonoBehaviour {
	public static List<ObjectManager> m_MapGrid = new List<ObjectManager>();
	public static int m_Width;
	public static int m_Height;
	static float sCellSize;

	[SerializeField] int m_GridWidth = 10;
	[SerializeField] int m_GridHeight = 10;
	[SerializeField] float m_CellSize = 2.0f;

	void Awake() {
		m_Width = this.m_GridWidth;
		m_Height = this.m_GridHeight;
		sCellSize = this.m_CellSize;
	}

	public static List<int> GetEmptyMapId() {
		List<int> ids = new List<int>();
		for (int i = 0; i < m_Width * m_Height; i++) {
			ids.Add(i);
		}
		foreach (ObjectManager placed in m_MapGrid) {
			ids.Remove(placed.m_MapId);
		}
		return ids;
	}

	public static Vector3 GetPositionByMapID(int mapId) {
		return new Vector3(mapId % m_Width * sCellSize, mapId / m_Width * sCellSize, 0);
	}

	/// <summary>The cell of the grid nearest to a field position.</summary>
	public static int GetMapIdByPosition(Vector3 position) {
		int x = Mathf.Clamp(Mathf.RoundToInt(position.x / sCellSize), 0, m_Width - 1);
		int y = Mathf.Clamp(Mathf.RoundToInt(position.y / sCellSize), 0, m_Height - 1);
		return y * m_Width + x;
	}
}
