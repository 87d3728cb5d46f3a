public enum ErrorCode
{
	NON_ERROR,
}
