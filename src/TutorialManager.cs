/*
 * Keeps the player's tutorial progress and a roulette flag in memory and persists them under
 * McPrefs integer keys. Load and Save must be called explicitly, because the setters and Reset
 * change only the in-memory values. Save also records the quest and menu tutorial states when
 * their owners exist.
 */
using UnityEngine;

public class TutorialManager{
	/// <summary>
	/// These values are saved as integers, so reordering or inserting members changes the meaning
	/// of progress that has already been saved.
	/// </summary>
	public enum ETutorialState{
		eSTATE_NONE = -1,
		eSTATE_BATTLE,
		eSTATE_OPENING,
		eSTATE_ACCOUNT,
		eSTATE_INVITE,
		eSTATE_PARTNER,

		eSTATE_MENU_QUEST,
		eSTATE_QUEST,
		eSTATE_RESULT,
		eSTATE_MENU,

		eSTATE_FINISH,

		eSTATE_NUM,
	}

	private ETutorialState m_State;
	private bool m_IsGoRoulette;

	//==============================================================================
	~TutorialManager(){
	}

	//==============================================================================
	public TutorialManager(){
		m_State				= ETutorialState.eSTATE_NONE;
		m_IsGoRoulette		= false;
	}

	//==============================================================================
	public	ETutorialState	state{
		get{ return m_State; }
		set{ m_State = value;}
	}

	//==============================================================================
	public	bool	isGoRoulette{
		get{ return m_IsGoRoulette; }
		set{ m_IsGoRoulette = value;}
	}
	
	//==============================================================================
	public void Load(){
		// When no key has been saved, progress starts at eSTATE_BATTLE, whereas the constructor
		// and Reset both use eSTATE_NONE.
		m_State = ( ETutorialState )McPrefs.GetInt( "TutorialState", ( int )ETutorialState.eSTATE_BATTLE );
		
		int isGoRoulette = McPrefs.GetInt( "TutorialIsGoRoulette", 0 );
		// Any nonzero stored value is read as true.
		m_IsGoRoulette = ( isGoRoulette == 0 )? false : true;
	}		
	
	//==============================================================================
	public void Save(){
		McPrefs.SetInt( "TutorialState", ( int )m_State );
		
		int isGoRoulette = ( m_IsGoRoulette )? 1 : 0;
		McPrefs.SetInt( "TutorialIsGoRoulette", isGoRoulette );
		
		// Each snapshot is written only when both its singleton and its tutorial object are
		// non-null; otherwise the previously saved key keeps its old value.
		if( PusherManager.Instance() != null &&
			PusherManager.Instance().questTutorial != null ){
			McPrefs.SetInt( "TutorialQuestState", ( int )PusherManager.Instance().questTutorial.state );
		}
		
		if( MenuManager.Instance() != null &&
			MenuManager.Instance().menuTutorial != null ){
			McPrefs.SetInt( "TutorialMenuState", ( int )MenuManager.Instance().menuTutorial.state );
		}
	}
	
	//==============================================================================
	public void Reset(){
		m_State = ETutorialState.eSTATE_NONE;
		m_IsGoRoulette = false;
	}
}
