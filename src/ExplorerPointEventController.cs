/// <summary>
/// The explorer point event: the points gathered in the event its key names.
/// </summary>
public class ExplorerPointEventController : PointEventController<ExplorerPointEventController>
{
	protected override string SaveKey { get { return "ExplorerPointEventKey"; } }
}
