public class DataBaseHandler
{
	/// <summary>
	/// Blocks of the user data reply: 0 status, 1 cards, 2 items, 3 decks.
	/// </summary>
	public enum EDataBaseType
	{
		eTYPE_DECK_DATA = 3,
	}

	/// <summary>
	/// Last member of a deck in the reply; a deck holds its ten cards.
	/// </summary>
	public enum EDeckDataType
	{
		eDECK_DATA_1_2 = (int)DeckData.EPositionType.eTYPE_NUM - 1,
	}
}
