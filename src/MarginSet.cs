using System;

/// <summary>
/// Margins as shares of the screen (0.1 of a 640 wide screen is 64).
/// </summary>
[Serializable]
public class MarginSet
{
	public float left;
	public float top;
	public float right;
	public float bottom;
}
