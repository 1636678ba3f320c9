/// <summary>
/// Five mission categories; NONE is declared last, so its value is four.
/// </summary>
public enum ETDMission
{
	ASSETBUNDLE,
	TUTORIAL,
	STAGE,
	EVENT,
	NONE
}
