/// <summary>
/// Keys of the play log entries sent to the server.
/// </summary>
public static class GameLogDefine
{
	public static class LOG_KEY_PLAYIN_AFF_ID
	{
		public const int PASSWORD = 8;
	}
}
