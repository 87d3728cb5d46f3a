using UnityEngine;

/// <summary>
/// An item's icon on the exSprite of its object: the item's sprite, or a sprite by name, from the item atlases.
/// </summary>
public class ItemIconSprite : MonoBehaviour
{
	exSprite Sprite
	{
		get { return GetComponent<exSprite>(); }
	}

	public void SetSprite(ItemList item, Vector2? size = null)
	{
		SpriteUtility.SetItemSprite(Sprite, item, ItemMaterialType.Default);
		if (size != null)
		{
			SetScale(size.Value);
		}
	}

	public void SetImage(string name, Vector2? size = null)
	{
		SpriteUtility.SetSpriteFromName(Sprite, name, ItemMaterialType.Default);
		if (size != null)
		{
			SetScale(size.Value);
		}
	}

	/// <summary>Draws the sprite size.x wide and size.y high.</summary>
	public void SetScale(Vector2 size)
	{
		Sprite.width = size.x;
		Sprite.height = size.y;
	}

	public void SetColor(Color color)
	{
		Sprite.color = color;
	}

	public void SetEnabled(bool enabled)
	{
		Sprite.enabled = enabled;
	}
}
