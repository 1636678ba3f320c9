/// <summary>
/// Push notification registration. No push service is linked in this build, so Register gets
/// no token and DeviceToken stays empty; the token is sent with login and register requests.
/// </summary>
public class Notification
{
	/// <summary>
	/// The token as the debug menu shows it.
	/// </summary>
	public static string m_DeviceTokenDebug = string.Empty;

	public static string DeviceToken { get { return m_DeviceTokenDebug; } }

	public static void Register()
	{
	}
}
