/// <summary>
/// What the merchant panel offers: an item to buy, or a lost present to take back.
/// </summary>
public enum AkindoShopType
{
	FIRST,
	LOST_PRESENT
}
