/// <summary>
/// Social network wrapper held by AppNetworkManager; nothing of it is called.
/// </summary>
public class AppNetworkSocialNetworking
{
}
