/*
 * Holds friend list entries on a scene object found by name and writes the count of entries with
 * friendState 1 into the player data. Callers get the component through Instance, start a request
 * and poll Finished, which is false while a coroutine waits on AppNetworkManager. The coroutines
 * yield one frame at a time until the manager reports OK or NG, then call ResetValue. GetFriendNum
 * only requests the list when none is held, then counts it through SetFriendNum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendList : MonoBehaviour {

	private const string OBJECT_NAME = "friendlist_obj";

	private List<InfoMenuPageFriendList> m_FriendInfo;
	private bool m_Finished;

	public List<InfoMenuPageFriendList> FriendInfo
	{
		get { return m_FriendInfo; }
	}

	public bool Finished
	{
		get { return m_Finished; }
	}

	public static FriendList Instance()
	{
		// Returns null when no active object with this name exists in the scene.
		GameObject obj = GameObject.Find( OBJECT_NAME );
		if( obj )
		{
			FriendList script = obj.GetComponent<FriendList>( );
			return script;
		}
		return null;
	}
	
	// Use this for initialization
	void Start () {

		m_FriendInfo = null;
		// Finished starts true, so a caller polling it before any request does not wait.
		m_Finished = true;
	}

	public void CreateInfoMenuPageFriendList( int friendNum )
	{
		ClearFriendList( );
		// Any previous list is discarded. The new list starts empty and grows through
		// SetInfoMenuPageFriendList in call order.
		m_FriendInfo = new List<InfoMenuPageFriendList>();
	}

	public void SetInfoMenuPageFriendList( int no, InfoMenuPageFriendList info )
	{
		// Requires CreateInfoMenuPageFriendList to have been called first, because the list is
		// null until then.
		m_FriendInfo.Add( info );
	}

	public void ClearFriendList()
	{
		if( null != m_FriendInfo )
		{
			m_FriendInfo.Clear ();
			m_FriendInfo = null;
		}
	}

	public void RequestFriendNum( )
	{
		StartCoroutine( GetFriendNumNetwork( ) );
	}

	public void SetFriendNum( )
	{
		// For example, entries with states {1, 0, 1} give 2. Without a list the count is 0. Player
		// data is only written when DataManager exists.
		int num = 0;
		if( null != m_FriendInfo )
		{
			foreach( InfoMenuPageFriendList f in m_FriendInfo )
			{
				if( f.friendState == 1 )
				{
					++num;
				}
			}
			if( DataManager.Instance( ) )
			{
				DataManager.Instance().playerData.friend = num;
			}
		}
		else
		{
			if( DataManager.Instance( ) )
			{
				DataManager.Instance().playerData.friend = 0;
			}		
		}
	}

	IEnumerator GetFriendNum( )
	{
		m_Finished = false;
		// When a list is already held, no request is made and the count comes from the existing
		// entries.
		if( null == m_FriendInfo)
		{
			CreateInfoMenuPageFriendList ( 0 );
			AppNetworkManager.Instance().RequestXmlFriendList( );
			// An immediate request error clears the list and ends without writing any friend
			// count.
			if( AppNetworkManager.Instance().requestXmlError )
			{
				Debug.LogError( "Friend List Request Failed." );
				ClearFriendList();
				m_Finished = true;
				yield break;
			}
			else
			{
				while ( !AppNetworkManager.Instance().nextSequenceOK && !AppNetworkManager.Instance().nextSequenceNG )
				{
					yield return null;
				}
				
				// On an NG reply the list is cleared, so the SetFriendNum call below writes 0.
				if ( AppNetworkManager.Instance().nextSequenceNG )
				{
					Debug.LogError( "Friend List Get Failed." );
					ClearFriendList();
				}
			}
			AppNetworkManager.Instance().ResetValue();
		}
		SetFriendNum();

		m_Finished = true;
		yield break;
	}

	IEnumerator GetFriendNumNetwork( )
	{
		m_Finished = false;
		// Only the status request is made; the list and the friend count are left unchanged.
		AppNetworkManager.Instance().RequestXmlFriendStatus( );
		while ( !AppNetworkManager.Instance().nextSequenceOK && !AppNetworkManager.Instance().nextSequenceNG )
		{
			yield return null;
		}
		AppNetworkManager.Instance().ResetValue();
		m_Finished = true;
		yield break;
	}
	
}
