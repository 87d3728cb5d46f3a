/// <summary>
/// Callback type that receives a float progress value and returns nothing.
/// </summary>
public delegate void WWWProgressChanged(float progress);
