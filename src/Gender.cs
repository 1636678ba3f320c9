/// <summary>
/// UNKNOW is declared first, so a default Gender value is UNKNOW.
/// </summary>
public enum Gender
{
	UNKNOW,
	MALE,
	FEMALE
}
