/// <summary>
/// Three tag kinds, then eTYPE_NUM, whose value three equals their count.
/// </summary>
public enum ETagType
{
	eTAG_STRING,
	eTAG_USERNAME,
	eTAG_INSERT_TEXT,
	eTYPE_NUM
}
