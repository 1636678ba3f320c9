/*
 * Shows a win-coin popup with the awarded amount as digit sprites and wraps its animation. The
 * constructor reuses an existing "win_coin_get" object or loads the prefab under popup_Panel, then
 * writes the digits. Play starts the animation with stop type eTYPE_DESTROY, and callers poll
 * effectObject for null, which Unity's equality also reports once the object is destroyed. Delete
 * destroys the object and clears the reference.
 */
using UnityEngine;

public class GetCoinEffect {
	private const string GET_COIN_EFFECT_NAME = "win_coin_get";
	private const string POPUP_PANEL_NAME	= "popup_Panel";
	private GameObject m_EffectObject = null;

	public GetCoinEffect(int coinNum) {
		if( m_EffectObject == null ) {
			m_EffectObject = GameObject.Find( GET_COIN_EFFECT_NAME );
			GameObject popupPanel = GameObject.Find(POPUP_PANEL_NAME);
			if( m_EffectObject == null ) {
				m_EffectObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/win_coin_get", popupPanel.transform, GET_COIN_EFFECT_NAME );
			}
		}

		_SetGetCoinNum( coinNum );
	}

	public GameObject effectObject {
		get { return m_EffectObject; }
	}

	~GetCoinEffect() {}

	private void _SetGetCoinNum(int coinNum) {
		// All three digit groups are looked up before any of them is deactivated, because
		// GameObject.Find does not return inactive objects.
		GameObject numObj10		= GameObject.Find("num_10");
		GameObject numObj100	= GameObject.Find("num_100");
		GameObject numObj1000	= GameObject.Find("num_1000");

		// The count picks one group and hides the other two; for example 50 fails both tests, so
		// num_10 stays and its sprites f_coin01 and f_coin02 get digit indexes 0 and 1.
		if( coinNum >= 1000 ) {
			numObj10.SetActive( false );
			numObj100.SetActive( false );
			for( int i = 0; i < 4; ++i ) {
				UISprite num = numObj1000.transform.Find( "f_coin" + ( i + 1 ).ToString( "00" ) ).GetComponent<UISprite>();
				num.spriteName = "num" + Utility.GetDigitValue( coinNum, i ).ToString( "D" );
			}
		}
		else if( coinNum >= 100 ) {
			numObj10.SetActive( false );
			numObj1000.SetActive( false );
			for( int i = 0; i < 3; ++i ) {
				UISprite num = numObj100.transform.Find( "f_coin" + ( i + 1 ).ToString( "00" ) ).GetComponent<UISprite>();
				num.spriteName = "num" + Utility.GetDigitValue( coinNum, i ).ToString( "D" );
			}
		}
		else {
			numObj100.SetActive( false );
			numObj1000.SetActive( false );
			for( int i = 0; i < 2; ++i ) {
				UISprite num = numObj10.transform.Find( "f_coin" + ( i + 1 ).ToString( "00" ) ).GetComponent<UISprite>();
				num.spriteName = "num" + Utility.GetDigitValue( coinNum, i ).ToString( "D" );
			}
		}
	}

	public bool IsPlaying() {
		return !m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn( true, true );
	}

	public void Play() {
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn( true, 0.0f );

		ObnerenAnimation anim = m_EffectObject.GetComponent<ObnerenAnimation>();
		anim.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
		anim.pauseType	= 0;
	}

	public void Stop() {
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn( true );
	}

	public void Delete() {
		GameObject.Destroy( m_EffectObject );
		m_EffectObject = null;
	}
}
