/*
 * Shows one item's stock on a shutter box. Between zero and nine copies of the item sprite stand
 * for the count, the count text is black or red, and a sold-out marker appears at zero or below.
 * The two-argument overload also sets the item and all sprites; the one-argument overload updates
 * only the count and plays the counter animation.
 */
using UnityEngine;

public class ShutterBoxManager : MonoBehaviour {
    public ItemList m_ItemName;
    public exSprite[] m_ItemSpriteList;
    public TextMeshHelper m_ItemCountText;
    public int m_Count;

    public exSprite m_MoveItemSprite;
    public TextMeshHelper m_MoveItemCount;
    public GameObject m_SoldOutObj;
    public exSprite m_SoldOutSprite;

    public Animation m_CounterBaseAnimation;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Sets every list sprite, the moving sprite and the sold-out sprite to the item, and names the
    /// moving sprite's object after it.
    /// </summary>
    public void SetShutterBoxParam(ItemList item, int count)
    {
        m_Count = count;

        m_ItemName = item;

		exAtlas atlas = m_ItemSpriteList[0].atlas;

        // 在庫19以下で1になるように調整
        int displayCount = m_Count / 10;
        // Example: a count of 5 gives 0 tens and is raised to 1, 25 shows 2 sprites and 150 is
        // capped at 9. A count of 0 or less shows none, because integer division of a negative
        // count truncates to 0.
        if (displayCount <= 0) {
            displayCount = m_Count <= 0 ? 0 : 1;
        }
        else if (displayCount >= 9) {
            displayCount = 9;
        }

        for (int i = 0; i < m_ItemSpriteList.Length; i++)
        {
            SpriteUtility.SetItemSprite(m_ItemSpriteList[i], item, ItemMaterialType.Default);
            m_ItemSpriteList[i].gameObject.SetActive((i < displayCount));
        }
		SpriteUtility.SetItemSprite(m_MoveItemSprite, item, ItemMaterialType.Default);
		SpriteUtility.SetItemSprite(m_SoldOutSprite, item, ItemMaterialType.Default);

        // Black text and a hidden sold-out marker mean stock is left; at zero or below the text
        // turns red and the moving sprite is hidden.
        if (m_Count > 0)
        {
            m_MoveItemCount.Color = Color.black;
            m_ItemCountText.Color = Color.black;
            m_SoldOutObj.SetActive(false);
            m_MoveItemSprite.gameObject.SetActive(true);
        }
        else
        {
            m_MoveItemCount.Color = Color.red;
            m_ItemCountText.Color = Color.red;
            m_SoldOutObj.SetActive(true);
            m_MoveItemSprite.gameObject.SetActive(false);
        }
        m_MoveItemCount.SetText(m_Count.ToString());
        m_ItemCountText.SetText(m_Count.ToString());

        m_MoveItemSprite.transform.name = m_ItemName.ToString();
    }

    // 個数のみ更新してアニメーションを再生させる
    public void SetShutterBoxParam(int count)
    {
        // Keeps the item and the sprites set by the two-argument overload, so that overload must
        // run first.
        m_Count = count;

        // 在庫19以下で1になるように調整
        int displayCount = m_Count / 10;
        if (displayCount <= 0) {
            displayCount = m_Count <= 0 ? 0 : 1;
        }
        else if (displayCount >= 9) {
            displayCount = 9;
        }

        for (int i = 0; i < m_ItemSpriteList.Length; i++)
        {
            m_ItemSpriteList[i].gameObject.SetActive((i < displayCount));
        }

        if (m_Count > 0)
        {
            m_MoveItemCount.Color = Color.black;
            m_ItemCountText.Color = Color.black;
            m_SoldOutObj.SetActive(false);
            m_MoveItemSprite.gameObject.SetActive(true);
        }
        else
        {
            m_MoveItemCount.Color = Color.red;
            m_ItemCountText.Color = Color.red;
            m_SoldOutObj.SetActive(true);
            m_MoveItemSprite.gameObject.SetActive(false);
        }
        m_MoveItemCount.SetText(m_Count.ToString());
        m_ItemCountText.SetText(m_Count.ToString());

		// Plays only here, so a count change is animated while a full setup is not.
		m_CounterBaseAnimation.Play("ItemCounter");
    }
}
