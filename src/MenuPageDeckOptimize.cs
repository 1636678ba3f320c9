/*
 * Each frame, shows or hides a card's level, rarity and image children based on the card's
 * vertical position, but only when menuTutorial is null.
 */
using UnityEngine;

public class MenuPageDeckOptimize : MonoBehaviour {

	private GameObject m_LevelObj;
	private GameObject m_RareObj;
	private GameObject	m_CardObj;
	private bool		m_IsTutorial;
	private Transform	m_UIRoot;

	// Use this for initialization
	void Start ()
	{
		m_LevelObj			= this.transform.FindChild( "card_level" ).gameObject;
		m_RareObj			= this.transform.FindChild( "card_rare" ).gameObject;
		m_CardObj			= this.transform.FindChild( "card_image" ).gameObject;
		// True when the menu has no tutorial object; Update does nothing when it is false.
		m_IsTutorial		= MenuManager.Instance().menuTutorial == null;
		m_UIRoot			= GameObject.Find( "menu_UI Root (2D)" ).transform;

	}
	
	void Update ()
	{

		if( m_IsTutorial )
		{
			// Dividing by the UI root scale turns world position into UI units; a y of 1.6 at
			// scale 0.005 gives 320, which hides the parts.
			float posY = this.transform.position.y / m_UIRoot.localScale.y;

			if( posY >= 320 || posY <= -220 )
			{
				m_LevelObj.SetActive( false );
				m_RareObj.SetActive( false );
				m_CardObj.SetActive( false );
			}else{
				m_LevelObj.SetActive( true );
				m_RareObj.SetActive( true );
				m_CardObj.SetActive( true );
				// Both animation times are set to Time.time so the pingpong scaling stays on
				// global time while shown.
				m_LevelObj.animation["pingpong_scale1"].time	= Time.time;
				m_RareObj.animation["pingpong_scale2"].time		= Time.time;
			}
		}
	}
}
