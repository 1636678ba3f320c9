/*
 * Shows a popup effect object. The constructor reuses a scene object named OBJECT_NAME, or loads
 * its prefab under the popup panel, and then SetPlayMode fills in its sprites and card image.
 * Play, Stop and IsPlaying all go through the ObnerenAnimation component on that object. Delete
 * destroys the object and clears the reference.
 */
using UnityEngine;

public class CatEffect
{
	public enum EPlayMode
	{
		ePLAY_MODE_NONE = - 1,
		ePLAY_MODE_GET_CARD,
		ePLAY_MODE_GET_ITEM,
		ePLAY_MODE_SUCCESS,

		ePLAY_MODE_NUM,
	}

	//=========================================================================
	// 定数定義
	//=========================================================================
	private const string FILE_PATH = "event/";
	
	// ゲームオブジェクト
	private const string OBJECT_NAME = "e_cat";
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";

	//=========================================================================
	// メンバ変数定義
	//=========================================================================
	private EPlayMode m_PlayMode;
	/// <summary>
	/// Found by name in the scene, so if an object with this name already exists it is reused
	/// rather than loaded again, and two instances may drive the same object.
	/// </summary>
	private GameObject m_EffectObject;

	//=========================================================================
	// プロパティ
	//=========================================================================
	public GameObject effectObject {
		get	{ return m_EffectObject; }
	}

	//=========================================================================
	// メンバ関数
	//=========================================================================
	// コンストラクタ
	public CatEffect( EPlayMode playMode, int cardIndex )
	{
		m_PlayMode = playMode;
		if( m_EffectObject == null )
		{
			m_EffectObject = GameObject.Find( OBJECT_NAME );
			if( m_EffectObject == null )
			{
				// The popup panel must exist in the scene, because its transform becomes the
				// parent of the loaded prefab.
				GameObject effectPanel = GameObject.Find( POPUP_PANEL_NAME );
				m_EffectObject = GameLoader.Instance().AssetLoadObject( FILE_PATH + "prefab/" + OBJECT_NAME, effectPanel.transform, OBJECT_NAME );
			}
		}
		// Must run after the object is found or loaded, since SetPlayMode reads child transforms
		// of m_EffectObject.
		SetPlayMode( playMode, cardIndex );
	}

	~CatEffect()
	{
	}

	// プレイターンの切り替え
	public void SetPlayMode( EPlayMode playMode, int cardIndex )
	{
		m_PlayMode = playMode;
		switch( m_PlayMode )
		{
		// cardIndex is read only in this mode and must be a valid index into the player's card
		// list.
		case EPlayMode.ePLAY_MODE_GET_CARD:
		{
			// カードを取得
			UISprite leftFlash			= m_EffectObject.transform.Find( "e_cat_f_a/e_cat_f_c" ).GetComponent< UISprite >();
			UISprite leftMessageTexture	= m_EffectObject.transform.Find( "e_cat_f_a/e_cat_f_l" ).GetComponent< UISprite >();
			UISprite rightMessageTexture= m_EffectObject.transform.Find( "e_cat_f_a/e_cat_f_r" ).GetComponent< UISprite >();
			leftFlash.gameObject.SetActive( false );
			leftMessageTexture.spriteName = "f_l_card";
			rightMessageTexture.spriteName = "f_r_get";
			GameObject cardImageObject = m_EffectObject.transform.Find( "e_cat_card_a" ).gameObject;
			DataManager.Instance().playerData.cardData[ cardIndex ].SetLargeCardImage( cardImageObject );
			break;
		}
		case EPlayMode.ePLAY_MODE_GET_ITEM:
			break;
		case EPlayMode.ePLAY_MODE_SUCCESS:
			break;
		}

	}

	// 再生中かを取得
	public bool IsPlaying()
	{
		// Negates IsStopOwn, so this is true until the animation on the effect object reports that
		// it has stopped.
		return ( !m_EffectObject.GetComponent< ObnerenAnimation >().IsStopOwn( true, true ) );
	}

	// 再生する
	public void Play()
	{
		m_EffectObject.GetComponent< ObnerenAnimation >().PlayOwn( true, 0.0f );
		ObnerenAnimation animation = m_EffectObject.GetComponent< ObnerenAnimation >();
		// The stop type is set after PlayOwn. It is eTYPE_NONE here, while GachaGetEffect.Play
		// sets eTYPE_DESTROY.
		animation.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
	}

	// 再生を止める
	public void Stop()
	{
		m_EffectObject.GetComponent< ObnerenAnimation >().StopOwn( true );
	}

	// ゲームオブジェクトを削除
	public void Delete()
	{
		MonoBehaviour.Destroy( m_EffectObject );
		// Cleared so the destroyed object is not used again; the other methods need a new instance
		// after this.
		m_EffectObject = null;
	}
}
