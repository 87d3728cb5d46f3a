public enum ShopType
{
	NONE,
	FISH,
	FLOWER
}
