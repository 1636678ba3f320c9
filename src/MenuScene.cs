/// <summary>
/// MenuScene.EState, PAGE_TYPE and CardData.ECategory give the suffix of each card list's sort
/// keys ("CardListSortAttribute" + n, "CardListSortOption" + n). They follow the card list
/// numbering of CardListBase.ECardListType, so each list keeps its own setting.
/// </summary>
public class MenuScene
{
	public enum EState
	{
		EVOLUTION_SELECT_MATERIAL_PAGE	= 5,
		DECK_SELL_PAGE					= 7,
		DECK_HAVING_PAGE				= 8,
	}
}
