/// <summary>
/// Item names; the value is the item's row in the item table.
/// </summary>
public enum ItemList
{
	NONE = -1,
	APPLE = 1,
	BANANA = 2,
	EGG = 3,
	MILK = 4,
	HONEY = 5,
	PORK = 6,
	AX = 36,
	PICKAX = 37,
	PLATINUMLUCKYCATAXE = 1001,
	PLATINUMLUCKYCATPAIL = 1002,
	FISHFISHGOLD1 = 1003,
	FISHFISHGOLD2 = 1004,
	EXPLORERSCOOP = 1100,
	SNOOPYCOIN = 1134
}
