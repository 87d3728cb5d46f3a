/// <summary>
/// A shared instance whose LotOrderScoop always yields one EXPLORERSCOOP, with no draw.
/// </summary>
public class ExplorerParameterSettingsUtil
{
	public static readonly ExplorerParameterSettingsUtil I = new ExplorerParameterSettingsUtil();

	public Pair<ItemList, int> LotOrderScoop()
	{
		return new Pair<ItemList, int>(ItemList.EXPLORERSCOOP, 1);
	}
}
