/*
 * Friend states numbered zero to four, starting at eFRIEND_STATE_NONE.
 */
using UnityEngine;

public  enum FriendState{
	eFRIEND_STATE_NONE = 0,
	eFRIEND_STATE_FRIEND,
	eFRIEND_STATE_APPLY,
	eFRIEND_STATE_PADDING,
	eFRIEND_STATE_APPROVAL
}
