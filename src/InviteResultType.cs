/// <summary>
/// Invite outcomes from zero; eTYPE_NUM is five, the count before it.
/// </summary>
public enum InviteResultType
{
    eTYPE_NONE = 0,
    eTYPE_SUCCESS,
    eTYPE_INVALID_ID,
    eTYPE_OWN_ID,
    eTYPE_NOT_AVAILABLE,
    eTYPE_NUM,
}
