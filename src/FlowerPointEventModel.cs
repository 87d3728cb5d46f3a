using System;

/// <summary>
/// The flower point event: key names the event; e_remaining (the event) and b_remaining (its board) are seconds left.
/// </summary>
[Serializable]
public class FlowerPointEventModel
{
	public string key;
	public float e_remaining;
	public float b_remaining;
}
