/// <summary>
/// Callback type that receives a float progress value and returns nothing.
/// </summary>
public delegate void WWWMultiRequestProgress(float progress);
