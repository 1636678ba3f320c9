/// <summary>
/// Four failure reasons, numbered zero to three in declaration order.
/// </summary>
public enum ETDMissionFailReason
{
	Failed,
	Quit,
	NetworkError,
	OtherUnknown
}
