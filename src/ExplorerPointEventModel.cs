using System;

/// <summary>
/// The explorer point event: key names the event; e_remaining (the event) and b_remaining (its board) are seconds left.
/// </summary>
[Serializable]
public class ExplorerPointEventModel
{
	public string key;
	public float e_remaining;
	public float b_remaining;
}
