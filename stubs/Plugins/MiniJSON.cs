// Stand-in for the MiniJSON encoder bundled with the Prime31 plug-ins: jsonEncode writes JSON through
// Newtonsoft.Json.
public static class MiniJSON
{
	public static string jsonEncode(object json)
	{
		return Newtonsoft.Json.JsonConvert.SerializeObject(json);
	}
}
