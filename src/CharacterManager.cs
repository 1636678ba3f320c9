public class CharacterManager
{
	/// <summary>
	/// Number of character slots in a quest.
	/// </summary>
	public const int MAX_CHARACTER = PlayerData.QUEST_ACTIVE_NUM;
}
