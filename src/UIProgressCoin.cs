/*
 * Mirrors the ProgressCoin count in five coin sprites, enabling the first N and disabling the rest
 * each frame. Sprites are looked up in Start by the names pusher_coin1 to pusher_coin5.
 */
using UnityEngine;

public class UIProgressCoin : MonoBehaviour
{

	private const int COIN_MAX = 5;

	private ProgressCoin m_ProgressCoin;

	private UISprite[] m_UISprite;



	// Use this for initialization
	void Start()
	{
		m_ProgressCoin = GameObject.Find( "progress_coin" ).GetComponent<ProgressCoin>();

		m_UISprite = new UISprite[COIN_MAX];
		for( int i = 0; i < COIN_MAX; i++ )
		{
			string l_Name = "pusher_coin" + ( i + 1 );
			m_UISprite[i] = GameObject.Find( l_Name ).GetComponent<UISprite>();
		}
	
	} // void Start()

	// Update is called once per frame
	void Update()
	{
		int l_Coin = m_ProgressCoin.GetCoin();

		for( int i = 0; i < COIN_MAX; i++ )
		{
			// With 3 coins, sprites 0–2 are shown; counts above five show all, and zero or less
			// shows none.
			if( l_Coin > i )
			{
				m_UISprite[i].enabled = true;
			}
			else
			{
				m_UISprite[i].enabled = false;
			}
		}

	} // void Update()

}
