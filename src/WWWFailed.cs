/// <summary>
/// Callback type that receives one error string and returns nothing.
/// </summary>
public delegate void WWWFailed(string error);
