/// <summary>
/// The flower point event: the points gathered in the event its key names.
/// </summary>
public class FlowerPointEventController : PointEventController<FlowerPointEventController>
{
	protected override string SaveKey { get { return "FlowerPointEventKey"; } }
}
