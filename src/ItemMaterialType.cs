/// <summary>
/// The material an item sprite is drawn with: its atlas's own, or the atlas's "_SimpleColor" one.
/// </summary>
public enum ItemMaterialType
{
	Default,
	SimpleColor
}
