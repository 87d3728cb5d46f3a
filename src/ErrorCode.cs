/// <summary>
/// Error states; NON_ERROR is value 0, so a default ErrorCode means no error.
/// </summary>
public enum ErrorCode
{
	NON_ERROR,
	ERROR_FATAL,
	ERROR_UNKNOWN,
}
