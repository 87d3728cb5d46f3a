/// <summary>
/// The processing facilities by id; each name is also the facility's ItemList name.
/// </summary>
public enum FacilityList
{
	BAKERY,
	FISHBAITFACTORY
}
