/// <summary>
/// Sort key suffixes of the build-up lists (see MenuScene).
/// </summary>
public enum PAGE_TYPE
{
	CARDLIST_BUILDUP_SELECT		= 2,
	CARDLIST_BUILDUP_MATERIAL	= 3,
}
