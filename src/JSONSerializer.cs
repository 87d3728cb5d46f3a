/*
 * Turns objects into JSON text and back through Newtonsoft Json.NET's JsonConvert.
 */
using Newtonsoft.Json;

namespace Nyanko
{
	public static class JSONSerializer
	{
		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		public static T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
