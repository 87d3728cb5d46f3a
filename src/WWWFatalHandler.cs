/// <summary>
/// Callback type with the same shape as WWWFailed: one error string.
/// </summary>
public delegate void WWWFatalHandler(string error);
