public class LegendPanelConfig
{
	/// <summary>
	/// Index into LegendPanelData.gachaPoint.
	/// </summary>
	public enum GachaType
	{
		ENUM_ONE,
		ENUM_TEN,
		ENUM_MAIL,
	}
}
