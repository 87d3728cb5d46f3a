public enum ShopType
{
	NONE,
	FISH,
	FLOWER,
	SEASON,
	NONSEASON
}
