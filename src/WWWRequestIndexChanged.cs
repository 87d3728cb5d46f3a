/// <summary>
/// Callback type that receives an int index and returns nothing.
/// </summary>
public delegate void WWWRequestIndexChanged(int index);
