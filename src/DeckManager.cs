public class DeckManager
{
	/// <summary>
	/// Sizes of the deck upload: decks, cards per deck, and the active cards that form group 1.
	/// </summary>
	public enum EDeckParamType
	{
		eDECK_PARAM_TYPE_DECK_NUM	= DeckDataManager.DECK_NUM,
		eDECK_PARAM_TYPE_CARD		= (int)DeckData.EPositionType.eTYPE_NUM,
		eDECK_PARAM_TYPE_BASIC_CARD	= (int)DeckData.EPositionType.eTYPE_ACTIVE_NUM,
	}
}
