/// <summary>
/// Shop mode sent as questType with a shop purchase: callers pass 0 from the menu and result
/// shops, 1 from a normal quest and 2 from other quests.
/// </summary>
public enum EPusherClearType
{
	eSHOP_NORMAL = 0,
}
