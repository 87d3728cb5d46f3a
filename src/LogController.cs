using System.Collections.Generic;

/// <summary>
/// Builds the play log entries sent to the server.
/// </summary>
public static class LogController
{
	public static string GenerateLogDataJson(int key, int id, int value, string path, Dictionary<string, object> extra = null)
	{
		Dictionary<string, object> log = new Dictionary<string, object>
		{
			{ "key", key },
			{ "id", id },
			{ "value", value },
			{ "path", path },
			{ "time", GameController.GetNowTime() },
			{ "extra", extra }
		};
		return Nyanko.JSONSerializer.Serialize(log);
	}
}
