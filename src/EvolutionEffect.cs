/*
 * Plays the card-evolution result popup as a small state machine. The constructor finds or loads
 * the effect object, and _Init draws the result card, resets the experience gauge to level 1 at
 * 0%, plays the jingle and enters eSTATE_PLAY_EFFECT. The caller's per-frame Update waits for the
 * animation to stop, then grows the gauge one percent per call until it reaches the card's level
 * and percent, and then enters eSTATE_SUCCESS. From there each GoNextState call advances one text
 * page, from the new card through experience and status to a closing message, and _SetText writes
 * each page into the window label.
 */
using UnityEngine;

public class EvolutionEffect
{
	public enum EEffectState
	{
		eSTATE_NONE = - 1,
		eSTATE_PLAY_EFFECT,				// エフェクト再生中
		eSTATE_GROW_EXP_GAGE,			// 経験値ゲージ増加
		eSTATE_SUCCESS,					// 進化成功
		eSTATE_GET_NEW_CARD,			// 新カード取得
		eSTATE_GET_EXP,					// EXP 獲得
		eSTATE_STATUS,					// ステータス
		eSTATE_MESSAGE,					// 強くなったカード

		eSTATE_NUM,
	}

	//=========================================================================
	// 定数定義
	//=========================================================================
	private const string FILE_PATH = "event/";
	
	// ゲームオブジェクト
	private const string OBJECT_NAME = "e_cat_evolution";
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";

	// テキスト
	private const int SUCCESS_TEXT		= 130300;		// メッセージ:進化成功！
	private const int RESULT_TEXT		= 130301;		// メッセージ:…生まれた！
	private const int GET_EXP_TEXT_00	= 130302;		// メッセージ:＊＊＊＊EXPゲット！
	private const int GET_EXP_TEXT_01	= 130303;		// メッセージ:＊＊＊＊EXPゲット！
	private const int STATUS_ATK_TEXT	= 130304;		// メッセージ:こうげき＊＊＊
	private const int STATUS_HP_TEXT	= 130306;		// メッセージ:たいりょく＊＊＊
	private const int MESSAGE_NORMAL	= 130307;		// メッセージ:これからもがんばってね
	private const int MESSAGE_LEVEL_UP	= 130308;		// メッセージ:前よりつよくなったよ！

	// SE
	private const string SE_LEVELUP		= "sound_se_cardlevelup";
	private const string SE_EVOLUTION	= "sound_jingle_evolution01";

	//=========================================================================
	// メンバ変数定義
	//=========================================================================
	private EEffectState m_State;
	private GameObject m_EffectObject;
	private CardData m_ResultCardData;
	/// <summary>
	/// Shown only as text on the EXP page; the gauge is animated from level and percent, not from
	/// this value.
	/// </summary>
	private int m_GetExp;							// ゲットしたExp
	/// <summary>
	/// The start fields hold the gauge's current animated position and step toward the end fields
	/// taken from the result card.
	/// </summary>
	private int m_StartExpPercent;					// 経験値百分率(タイマースタート時)
	private int m_StartLevel;						// レベル(タイマースタート時)
	private int m_EndExpPercent;					// 経験値百分率(タイマーエンド時)
	private int m_EndLevel;							// レベル(タイマーエンド時)
	private GameObject m_LevelUpEffect;				// レベルアップのエフェクト
	private GameObject m_MaxText;					// MAXの文字
	private GameObject m_ExpGauge;					// 経験値ゲージ
	private UILabel m_ExpLebel;
	/// <summary>
	/// Full-width x scale of the gauge bar, captured in _Init before the first redraw overwrites
	/// localScale.x; 100% maps back to this value.
	/// </summary>
	private float m_ExpGaugeSize;

	//=========================================================================
	// プロパティ
	//=========================================================================
	public GameObject effectObject {
		get	{ return m_EffectObject; }
	}
	public EEffectState state {
		get { return m_State; }
	}

	//=========================================================================
	// メンバ関数
	//=========================================================================
	// コンストラクタ
	public EvolutionEffect( CardData resultCardData, int getExp )
	{
		if( m_EffectObject == null )
		{
			m_EffectObject = GameObject.Find( OBJECT_NAME );
			if( m_EffectObject == null )
			{
				GameObject effectPanel = GameObject.Find( POPUP_PANEL_NAME );
				m_EffectObject = GameLoader.Instance().AssetLoadObject( FILE_PATH + "prefab/" + OBJECT_NAME, effectPanel.transform, OBJECT_NAME );
			}
		}
		m_ResultCardData = resultCardData;
		m_GetExp = getExp;
		_Init();
	}

	~EvolutionEffect()
	{
	}

	// 初期化
	private void _Init()
	{
		// リザルト下部のカードの描画
		GameObject rightMessageTexture	= m_EffectObject.transform.Find( "e_cat_f_a/e_cat_f_l" ).gameObject;
		rightMessageTexture.SetActive( true );
		GameObject cardImageObject		= m_EffectObject.transform.Find( "e_cat_card_a" ).gameObject;
		m_ResultCardData.SetLargeCardImage( cardImageObject );

		// タイマー設定
		m_StartExpPercent	= 0;
		m_StartLevel		= 1;
		// Treated as a 0 to 100 percentage, because the counter climbs to it on the final level.
		m_EndExpPercent		= m_ResultCardData.GetExpPercent();
		m_EndLevel			= m_ResultCardData.level;

		// レベルアップ関係の初期化
		m_LevelUpEffect		= m_EffectObject.transform.Find( "Level_UP_a" ).gameObject;
		m_LevelUpEffect.SetActive( false );

		// MAX関係の初期化
		m_MaxText			= m_EffectObject.transform.Find( "e_cat_card_a/exp_gauge/gauge_max" ).gameObject;
		m_MaxText.SetActive( false );

		// EXPバー関係の初期化
		m_ExpGauge			= m_EffectObject.transform.Find( "e_cat_card_a/exp_gauge/gauge_inner" ).gameObject;
		m_ExpLebel			= m_EffectObject.transform.Find( "e_cat_card_a/exp_gauge/gauge_text_count" ).GetComponent< UILabel >();
		m_ExpGaugeSize		= m_ExpGauge.transform.localScale.x;
		_UpdateExpGauge();

		// サウンド
		SoundCommon.PlaySoundAsyncOnce( SE_EVOLUTION, false );

		// 状態遷移
		m_State = EEffectState.eSTATE_PLAY_EFFECT;
		// Sets the success text shown during the opening animation. eSTATE_SUCCESS has no text
		// case, so this text stays until GoNextState moves to the next page.
		_SetText();
	}

	// フレーム毎の処理
	public void Update()
	{
		// 送りボタンを押せるまでの待ち時間
		switch( m_State )
		{
		case EEffectState.eSTATE_PLAY_EFFECT:
			// The opening phase ends only once the animation stops. The no-argument GoNextState
			// does nothing in this state, so only an explicit state argument skips it.
			if( IsPlaying() == false ) {
				m_State = EEffectState.eSTATE_GROW_EXP_GAGE;
			}
			break;
		case EEffectState.eSTATE_GROW_EXP_GAGE:
			// Checked before the gauge is redrawn, so the frame that switches to eSTATE_SUCCESS
			// still draws the final values, including the MAX label.
			if( m_StartLevel >= m_EndLevel && m_StartExpPercent >= m_EndExpPercent ) {
				m_State = EEffectState.eSTATE_SUCCESS;
			}
			_UpdateExpGauge();
			break;
		}
	}

	// 経験値ゲージ更新
	private void _UpdateExpGauge()
	{
		// バー
		float percnet = (float)m_StartExpPercent / 100;
		Vector3 size = m_ExpGauge.transform.localScale;
		size.x = m_ExpGaugeSize * percnet;
		m_ExpGauge.transform.localScale = size;

		// テキスト
		m_ExpLebel.text = m_StartExpPercent.ToString( "D" );

		// レベルアップ
		if( m_StartLevel >= m_EndLevel )
		{
			if( m_StartExpPercent < m_EndExpPercent ) {
				m_StartExpPercent ++;
			}
			else
			{
				if( m_ResultCardData.exp >= m_ResultCardData.GetTotalExpMaxLevel() ) {
					m_MaxText.SetActive( true );
				}
			}
		}
		else
		{
			// Below the last level the counter runs to 100, then wraps to 0 with the next level
			// and plays the level-up animation and sound. Example: ending at level 3 with 40%
			// takes 101 calls for each of levels 1 and 2, then 41 more on level 3.
			if( m_StartExpPercent >= 100 )
			{
				m_StartExpPercent = 0;
				m_StartLevel ++;
				// エフェクト
				m_LevelUpEffect.SetActive( true );
				m_LevelUpEffect.animation.Play();
				SoundCommon.PlaySound( SE_LEVELUP, false );
			}
			else {
				m_StartExpPercent ++;
			}
		}
	}

	// 次のシーンへ
	public void GoNextState( EEffectState state = EEffectState.eSTATE_NONE )
	{
		// ステートを指定した場合はそこまで移動
		if( state != EEffectState.eSTATE_NONE )
		{
			// EXPゲージとレベル表示も100％まで移動
			m_StartExpPercent	= m_EndExpPercent;
			m_StartLevel		= m_EndLevel;
			_UpdateExpGauge();
			m_State				= state;
			_SetText();
		}
		// 順番に遷移
		else
		{
			switch( m_State )
			{
			case EEffectState.eSTATE_PLAY_EFFECT:
				break;
				
			case EEffectState.eSTATE_GROW_EXP_GAGE:
				// EXPゲージとレベル表示も100％まで移動
				m_StartExpPercent	= m_EndExpPercent;
				m_StartLevel		= m_EndLevel;
				break;
				
			// Each later call moves one page forward and rewrites the text. eSTATE_MESSAGE is the
			// last page, and further calls leave it in place.
			case EEffectState.eSTATE_SUCCESS:
				m_State = EEffectState.eSTATE_GET_NEW_CARD;
				_SetText();
				break;
				
			case EEffectState.eSTATE_GET_NEW_CARD:
				m_State = EEffectState.eSTATE_GET_EXP;
				_SetText();
				break;
				
			case EEffectState.eSTATE_GET_EXP:
				m_State = EEffectState.eSTATE_STATUS;
				_SetText();
				break;
				
			case EEffectState.eSTATE_STATUS:
				m_State = EEffectState.eSTATE_MESSAGE;
				_SetText();
				break;
				
			case EEffectState.eSTATE_MESSAGE:
				break;
			}
		}
	}

	// テキストに文字をセット
	private void _SetText()
	{
		string text = null;
		switch( m_State )
		{
		case EEffectState.eSTATE_PLAY_EFFECT:
			text = TextData.GetTextByID( SUCCESS_TEXT );
			break;
		case EEffectState.eSTATE_GET_NEW_CARD:
			text = m_ResultCardData.databaseCard.cardName + "\n" + TextData.GetTextByID( RESULT_TEXT );
			break;
		case EEffectState.eSTATE_GET_EXP:
			// Three lines: the card name, the fixed message, and then the gained EXP number
			// followed by the second message text.
			text = 	m_ResultCardData.databaseCard.cardName
			+ 		"\n" + TextData.GetTextByID( GET_EXP_TEXT_00 )
			+ 		"\n" + m_GetExp.ToString( "D" ) + TextData.GetTextByID( GET_EXP_TEXT_01 );
			break;
		case EEffectState.eSTATE_STATUS:
			{
				string hp = TextData.GetTextByID( STATUS_HP_TEXT ) + m_ResultCardData.hp.ToString( "D" );
				string attack = TextData.GetTextByID( STATUS_ATK_TEXT ) + m_ResultCardData.attack.ToString( "D" );
				text = hp + "\n" + attack;
			}
			break;
		case EEffectState.eSTATE_MESSAGE:
			// Level 1 means the gauge never crossed a level, so the plain message is shown; any
			// higher level selects the level-up message.
			if( m_ResultCardData.level != 1 ) {
				text = TextData.GetTextByID( MESSAGE_LEVEL_UP );
			}
			else {
				text = TextData.GetTextByID( MESSAGE_NORMAL );
			}
			break;
		}
		MenuUtility.SetText( "e_cat_window_a/e_cat_text", text, null );
	}

	// 再生中かを取得
	public bool IsPlaying()
	{
		return ( !m_EffectObject.GetComponent< ObnerenAnimation >().IsStopOwn( true, true ) );
	}

	// 再生する
	public void Play( float time = 0.0f )
	{
		m_EffectObject.GetComponent< ObnerenAnimation >().PlayOwn( true, time );
		ObnerenAnimation animation = m_EffectObject.GetComponent< ObnerenAnimation >();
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
		m_EffectObject = null;
	}
}
