public partial class CardData
{
	/// <summary>
	/// DECK, EVOLUTION_BASE and EVOLUTION_ELMT are sort key suffixes (see MenuScene).
	/// COMPANION is the helper role of a deck slot (DeckData.ECardType.eTYPE_COOP).
	/// </summary>
	public enum ECategory
	{
		DECK			= 1,
		EVOLUTION_BASE	= 4,
		EVOLUTION_ELMT	= 6,
		COMPANION		= (int)DeckData.ECardType.eTYPE_COOP,
	}
}
