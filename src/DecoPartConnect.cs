using UnityEngine;

/// <summary>
/// A deco part that joins the parts next to it under the same DecoPartConnectManager; its sprite
/// is chosen by the join mask (1 up, 2 right, 4 down, 8 left).
/// </summary>
public class DecoPartConnect : MonoBehaviour {
	public ObjectManager objManager;
	public int m_ConnectMask;

	[SerializeField] private exSprite m_Sprite;
	[SerializeField] private string[] m_SpriteNames = new string[16];

	/// <summary>
	/// A part being moved joins nothing and is left out of its neighbours' joins.
	/// </summary>
	public void CheckConnect(DecoPartConnect movingTarget) {
		int mask = 0;
		if (movingTarget != this) {
			int id = this.objManager.m_MapId;
			int width = MapController.m_Width;
			foreach (Transform child in this.transform.parent) {
				DecoPartConnect part = child.GetComponent<DecoPartConnect>();
				if (part == null || part == this || part == movingTarget) {
					continue;
				}
				int otherId = part.objManager.m_MapId;
				if (otherId == id + width) mask |= 1;
				if (otherId == id + 1 && otherId % width != 0) mask |= 2;
				if (otherId == id - width) mask |= 4;
				if (otherId == id - 1 && id % width != 0) mask |= 8;
			}
		}
		this.m_ConnectMask = mask;
		this.m_Sprite.SetSprite(this.m_Sprite.atlas, this.m_Sprite.atlas.GetIndexByName(this.m_SpriteNames[mask]), false);
	}
}
