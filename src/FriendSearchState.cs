/*
 * Search states numbered from zero, with NOTFRIEND last at four.
 */
using UnityEngine;

public enum FriendSearchState{
	eFRIEND_SEARCHSTATE_NONE = 0,
	eFRIEND_SEARCHSTATE_PADDING,
	eFRIEND_SEARCHSTATE_APPLY,
	eFRIEND_SEARCHSTATE_PADDING2,
	eFRIEND_SEARCHSTATE_NOTFRIEND
}
