/*
 * Shows short particle effects where the screen is touched, keeping up to eight at once in fixed
 * slots. A new touch starts a large burst, and a moving finger starts a small effect that follows
 * it and stops emitting when the finger stops moving. GameLoader's scene-load events drive a small
 * state machine. Effects run only in the active state and are all destroyed when that state is
 * left. During an asynchronous load the component waits until the operation is done before
 * becoming active again.
 */
using UnityEngine;

/*!
	@brief	タッチ演出演出担当クラス
*/
public class TouchEffect : MonoBehaviour
{
	/// <summary>
	/// Starts as none, where Update does nothing; only the scene-load handlers change it, through
	/// _ChangeState.
	/// </summary>
	private EState			m_State;

	private enum EType
	{
		eTYPE_NONE,				// 無し
		eTYPE_LARGE,			// 大
		eTYPE_SMALL,			// 小
	}

	// ============================================================================
	// public关数
	// ============================================================================

	/*!
		@brief	シングルトン取得
		@param	none
		@retval TouchEffectクラス(シングルトン)
	*/
	private static TouchEffect m_Instance = null;
	/// <summary>
	/// Looks up the object named OBJECT_NAME on the first call and caches its component. If no such
	/// object exists, null is returned and the lookup is retried on the next call.
	/// </summary>
	public static TouchEffect Instance()
	{
		if( m_Instance == null )
		{
			GameObject manager = GameObject.Find( OBJECT_NAME );
			if( manager != null )
			{
				m_Instance = manager.GetComponent<TouchEffect>();
			}
		}
		return m_Instance;
	}



	// ============================================================================
	// 私的变量
	// ============================================================================

	private const string	OBJECT_NAME				= "touch_effect";		//!< オブジェクト名

	private const string	UI_RESOURCE_NAME_LARGE	= "fx_touch_large";		//!< UIリソース名(大)
	private const string	UI_RESOURCE_NAME_SMALL	= "fx_touch_small";		//!< UIリソース名(小)

	private const string	ATTACH_CAMERA_NAME		= "fade_camera";		//!< アタッチCamera名
	private const string	ATTACH_PANEL_NAME		= "fadePanel";			//!< アタッチPanel名

	/// <summary>
	/// Number of slots; when every slot is busy, a new effect replaces the one that has run
	/// longest.
	/// </summary>
	private const int TOUCH_EFFECT_COUNT = 8;	//!< 表示タッチ演出数

	private AsyncOperation	m_AsyncOpe;			//!< 非同期ロード用
	/// <summary>
	/// Awake sets this to true, so Update reads Input touches. When it is false, the Fire1 button
	/// and the mouse position act as a single touch with id 0.
	/// </summary>
	private bool			m_MobileFlag;		//!< モバイルプラットフォーム?

	Camera					m_AttachCamera;		//!< アタッチCamera
	Transform				m_AttachPanel;		//!< アタッチPanel

	private GameObject		m_EffectLarge;		//!< 演出オブジェクト(大)
	private GameObject		m_EffectSmall;		//!< 演出オブジェクト(小)

	// タッチ演出状態
	private EType[]			m_TE_Type;
	/// <summary>
	/// Parallel per-slot arrays share one index. A slot whose type is none is free, with a null
	/// effect, id -1 and time 0.
	/// </summary>
	private GameObject[]	m_TE_Effect;
	private int[]			m_TE_ID;
	/// <summary>
	/// Seconds since the slot started, summed in Update and compared to find the oldest slot.
	/// </summary>
	private float[]			m_TE_Time;



	// ============================================================================
	// public关数
	// ============================================================================

	/*!
		@brief	初期化
		@param	none
		@retval none
	*/
	void Awake()
	{
		m_State			= EState.eSTATE_NONE;
		m_AsyncOpe		= null;
		m_MobileFlag	= true;

		// アタッチ情報
		m_AttachCamera	= GameObject.Find( ATTACH_CAMERA_NAME ).GetComponent<Camera>();
		m_AttachPanel	= GameObject.Find( ATTACH_PANEL_NAME ).transform;

		m_EffectLarge	= null;
		m_EffectSmall	= null;

		// タッチ演出状態
		m_TE_Type		= new EType[TOUCH_EFFECT_COUNT];
		m_TE_Effect		= new GameObject[TOUCH_EFFECT_COUNT];
		m_TE_ID			= new int[TOUCH_EFFECT_COUNT];
		m_TE_Time		= new float[TOUCH_EFFECT_COUNT];

		for( int i=0; i<TOUCH_EFFECT_COUNT; i++ )
		{
			m_TE_Type[i]	= EType.eTYPE_NONE;
			m_TE_Effect[i]	= null;
			m_TE_ID[i]		= -1;
			m_TE_Time[i]	= 0f;
		}

		// イベント登録
		GameLoader.m_OnLoadSceneBefore			+= OnLoadSceneBefore;		// シーンロード開始 シーン破棄後
		// GameLoader's events are reached through the class itself, so OnDestroy removes the same
		// four handlers to stop them calling into a destroyed component.
		GameLoader.m_OnLoadSceneAfter			+= OnLoadSceneAfter;		// シーンロード開始 シーン生成後
		GameLoader.m_OnLoadAsyncSceneStartBefore	+= OnLoadAsyncSceneStartBefore;	// 非同期シーンロード開始 シーン破棄後
		GameLoader.m_OnLoadAsyncSceneStartAfter	+= OnLoadAsyncSceneStartAfter;	// 非同期シーンロード開始 シーン生成後
	}

	/*!
		@brief	終了
		@param	none
		@retval none
	*/
	void OnDestroy()
	{
		// イベント解除
		GameLoader.m_OnLoadSceneBefore			-= OnLoadSceneBefore;		// シーンロード開始 シーン破棄後
		GameLoader.m_OnLoadSceneAfter			-= OnLoadSceneAfter;		// シーンロード開始 シーン生成後
		GameLoader.m_OnLoadAsyncSceneStartBefore	-= OnLoadAsyncSceneStartBefore;	// 非同期シーンロード開始 シーン破棄後
		GameLoader.m_OnLoadAsyncSceneStartAfter	-= OnLoadAsyncSceneStartAfter;	// 非同期シーンロード開始 シーン生成後
	}

	/*!
		@brief	フレーム更新
		@param	none
		@retval none
	*/
	void Update()
	{
		switch( m_State )
		{
		case EState.eSTATE_ACTIVE:	// 有効状態

			// タッチ演出の更新
			for( int i=0; i<TOUCH_EFFECT_COUNT; i++ )
			{
				switch( m_TE_Type[i] )
				{
				// A large burst frees its slot once its particle system stops playing.
				case EType.eTYPE_LARGE:		// 大
					{
						// 時間加算
						m_TE_Time[i] += Time.deltaTime;

						// エフェクト終了判定
						if( m_TE_Effect[i].particleSystem.isPlaying == false )
						{
							StopTouchEffect( i );
						}
					}
					break;
				// A small effect has two phases. While emission is on, it follows its finger; once
				// emission is off, it stays until its last particle is gone and then frees the
				// slot.
				case EType.eTYPE_SMALL:		// 小
					{
						// 時間加算
						m_TE_Time[i] += Time.deltaTime;

						// エフェクト終了判定
						if( m_TE_Effect[i].particleSystem.enableEmission )
						{
							// 追従中
							// 位置更新
							bool		is_s = false;
							Vector3		v = Vector3.zero;

							if( m_MobileFlag ){
								int n;
								if( ( n = GetTouchIndex( m_TE_ID[i] )) >= 0 ){
									Touch	t = Input.GetTouch( n );
									// Only the Moved phase keeps the effect following. A finger
									// that is stationary, lifted or no longer listed turns
									// emission off.
									if( t.phase == TouchPhase.Moved ){
										is_s = true;
										v	= t.position;
									}
								}
							}
							else
							{
								if( Input.GetButton( "Fire1" )){
									is_s = true;
									v	= Input.mousePosition;
								}
							}

							if( is_s )
							{
								v				= m_AttachCamera.ScreenToWorldPoint( v );
								v.z				= m_TE_Effect[i].transform.position.z;
								m_TE_Effect[i].transform.position = v;
							}
							else
							{
								// 生成が続いていたらフラグOFF(死なないように表示だけOFF)
								m_TE_Effect[i].particleSystem.enableEmission = false;
							}
						}
						else
						{
							// 生成終了後の消滅判定
							if( m_TE_Effect[i].particleSystem.particleCount <= 0 )
							{
								StopTouchEffect( i );
							}
						}
					}
					break;
				}
			}

			// タッチ情報取得
			if( m_MobileFlag ){
				// モバイル系
				for( int i=0; i<Input.touchCount; i++ )
				{
					Touch	t = Input.GetTouch( i );
					bool	is_s, is_e;

					// Began requests a large burst and Moved a small trailing effect; other phases
					// are ignored here.
					if( t.phase == TouchPhase.Began ){
						is_s = true;
						is_e = false;
					}
					else if( t.phase == TouchPhase.Moved ){
						is_s = false;
						is_e = true;
					}
					else{
						is_s = false;
						is_e = false;
					}

					if( is_s || is_e ){
						UpdateTouchEffectFromID( t.fingerId, is_s, is_e, t.position );
					}
				}
			}
			else
			{
				// Editor
				bool	is_s, is_e;

				// GetButtonDown is true only on the press frame, so a click counts as a tap on
				// that frame and as a continuing touch on later frames while the button is held.
				if( Input.GetButtonDown( "Fire1" )){
					is_s = true;
					is_e = false;
				}
				else if( Input.GetButton( "Fire1" )){
					is_s = false;
					is_e = true;
				}
				else{
					is_s = false;
					is_e = false;
				}

				if( is_s || is_e ){
					UpdateTouchEffectFromID( 0, is_s, is_e, Input.mousePosition );
				}
			}
			break;
		case EState.eSTATE_WAIT_LOAD_SCENE:	// シーンロード待ち
			{
				bool to_active = false;

				if( m_AsyncOpe != null ){
					// 非同期ロードの場合
					if( m_AsyncOpe.isDone ){
						to_active = true;
					}
				}else{
					// 同期ロードの場合
					to_active = true;
				}

				if( to_active ){
					_ChangeState( EState.eSTATE_ACTIVE );
				}
			}
			break;
		}
	}



	// ============================================================================
	// private关数
	// ============================================================================

	/*!
		@brief	タッチ情報による更新
		@param	id			識別ID
		@param	tapFlag		タップフラグ
		@param	continueFlag	継続フラグ
		@param	pos			位置
		@retval none
	*/
	private void UpdateTouchEffectFromID( int id, bool tapFlag, bool continueFlag, Vector3 pos )
	{
		// A tap plays a large burst in a free slot if there is one; otherwise it stops the oldest
		// slot and reuses it.
		if( tapFlag ){
			// 開始
			int	n;
			if( ( n = GetNoneTouchEffectIndex()) >= 0 ){
				PlayTouchEffect( n, EType.eTYPE_LARGE, id, pos );
			}
			else if( ( n = GetOldTouchEffectIndex()) >= 0 )
			{
				StopTouchEffect( n );
				PlayTouchEffect( n, EType.eTYPE_LARGE, id, pos );
			}
		}
		else if( continueFlag ){
			// 継続
			int	n;
			// A finger whose small effect is still emitting needs nothing here, because Update
			// moves it. After emission has stopped, a further move starts a fresh small effect in
			// another slot.
			if( ( n = GetSmallValidTouchEffectIndexFromID( id )) >= 0 ){
				// 移動済み
			}
			else if( ( n = GetNoneTouchEffectIndex()) >= 0 )
			{
				PlayTouchEffect( n, EType.eTYPE_SMALL, id, pos );
			}
			else if( ( n = GetOldTouchEffectIndex()) >= 0 )
			{
				StopTouchEffect( n );
				PlayTouchEffect( n, EType.eTYPE_SMALL, id, pos );
			}
		}
	}

	/*!
		@brief	状態変更
		@param	state	次の状態
		@retval none
	*/
	private void _ChangeState( EState state ){
		// Changing to the current state does nothing. Leaving active destroys every effect, and
		// leaving the wait state drops the stored operation, both before the new state is set.
		if( m_State != state ){
			// 解放処理
			switch( m_State )
			{
			case EState.eSTATE_ACTIVE:
				StopTouchEffectAll ();
				break;
			case EState.eSTATE_WAIT_LOAD_SCENE:
				m_AsyncOpe	= null;
				break;
			}

			m_State = state;

			// 初期化処理
			switch( m_State )
			{
			case EState.eSTATE_ACTIVE:
				// 特に処理は無し
				break;
			case EState.eSTATE_WAIT_LOAD_SCENE:
				// 特に処理は無し
				break;
			}
		}
	}

	/*!
		@brief	タッチIDから配列番号を取得
		@param	id	タッチID
		@retval 配列番号
	*/
	private static int GetTouchIndex( int id )
	{
		// Maps a finger id to its index in this frame's touch list, or returns -1 once that finger
		// is gone.
		for( int i=0; i<Input.touchCount; i++ )
		{
			Touch	t = Input.GetTouch( i );
			if( t.fingerId == id ){
				return i;
			}
		}
		return -1;
	}

	/*!
		@brief	タッチ演出再生
		@param	i			配列番号
		@param	type		演出種別
		@param	id			識別ID
		@param	pos			位置
		@retval なし
	*/
	private void PlayTouchEffect( int i, EType type, int id, Vector3 pos )
	{
		// 種別によってプレハブ取得
		GameObject		effect = null;

		switch( type )
		{
		case EType.eTYPE_LARGE:
			// プレハブロード
			if( m_EffectLarge == null )
			{
				// Loaded from the asset bundle only once; the cached prefab is instantiated under
				// the attach panel for each effect.
				m_EffectLarge = LoadAssetBundle.Load( "_PERMANENT/UI/prefab/" + UI_RESOURCE_NAME_LARGE ) as GameObject;
			}
			// オブジェクト生成
			effect = GameLoader.Instance().LoadObject( m_EffectLarge, m_AttachPanel, UI_RESOURCE_NAME_LARGE );
			break;
		case EType.eTYPE_SMALL:
			// プレハブロード
			if( m_EffectSmall == null )
			{
				m_EffectSmall = LoadAssetBundle.Load( "_PERMANENT/UI/prefab/" + UI_RESOURCE_NAME_SMALL ) as GameObject;
			}
			// オブジェクト生成
			effect = GameLoader.Instance().LoadObject( m_EffectSmall, m_AttachPanel, UI_RESOURCE_NAME_SMALL );
			break;
		}

		// If creation fails, the slot is left as it was. On the replacement path it was already
		// stopped, so it stays free.
		if( effect == null )
		{
			return;
		}

		// 位置設定
		pos			= m_AttachCamera.ScreenToWorldPoint( pos );
		pos.z		= effect.transform.position.z;
		effect.transform.position	= pos;

		// 再生
		effect.SetActive( true );
		effect.particleSystem.Play();

		// 状態記録
		m_TE_Type[i]	= type;
		m_TE_Effect[i]	= effect;
		m_TE_ID[i]		= id;
		m_TE_Time[i]	= 0f;
	}

	/*!
		@brief	タッチ演出終了
		@param	i			配列番号
		@retval なし
	*/
	private void StopTouchEffect( int i )
	{
		// 演出オブジェクト破棄
		if( m_TE_Effect[i] != null )
		{
			Destroy( m_TE_Effect[i] );
		}

		// 状態を戻しておく
		m_TE_Type[i]	= EType.eTYPE_NONE;
		m_TE_Effect[i]	= null;
		m_TE_ID[i]		= -1;
		m_TE_Time[i]	= 0f;
	}

	/*!
		@brief	タッチ演出全て終了
		@param	none
		@retval なし
	*/
	private void StopTouchEffectAll()
	{
		for( int i=0; i<TOUCH_EFFECT_COUNT; i++ )
		{
			StopTouchEffect( i );
		}
	}

	/*!
		@brief	未起動のタッチ演出配列番号を取得
		@param	none
		@retval	配列番号	未起動なし
	*/
	private int GetNoneTouchEffectIndex()
	{
		for( int i=0; i<TOUCH_EFFECT_COUNT; i++ )
		{
			if( m_TE_Type[i] == EType.eTYPE_NONE ){
				return i;
			}
		}
		return -1;
	}

	/*!
		@brief	起動から一番長いタッチ演出配列番号を取得
		@param	none
		@retval	配列番号	未起動なし
	*/
	private int GetOldTouchEffectIndex()
	{
		// Returns the busy slot with the largest elapsed time, or -1 when all are free. The strict
		// comparison keeps the lower index on ties, so times 0.5, 1.2, 1.2 give slot 1.
		int		index	= -1;
		float	time	= 0f;

		for( int i=0; i<TOUCH_EFFECT_COUNT; i++ )
		{
			if( m_TE_Type[i] != EType.eTYPE_NONE ){
				if( index < 0 || time < m_TE_Time[i] ){
					index = i;
					time  = m_TE_Time[i];
				}
			}
		}
		return index;
	}

	/*!
		@brief	IDの小タッチ演出配列番号を取得
		@param	id	タッチID
		@retval	配列番号	該当なし
	*/
	private int GetSmallValidTouchEffectIndexFromID( int id )
	{
		for( int i=0; i<TOUCH_EFFECT_COUNT; i++ )
		{
			// Requires emission to be on, so a small effect that is only fading out is not
			// matched.
			if( m_TE_Type[i] == EType.eTYPE_SMALL &&
				m_TE_ID[i] == id &&
				m_TE_Effect[i].particleSystem.enableEmission ){
				return i;
			}
		}
		return -1;
	}


	/*!
		@brief		[イベント開始]シーンロード開始 シーン破棄後
		@param		なし
		@retval		なし
	*/
	void OnLoadSceneBefore()
	{
		_ChangeState( EState.eSTATE_NONE );
	}

	/*!
		@brief		[イベント開始]シーンロード開始 シーン生成後
		@param		なし
		@retval		なし
	*/
	void OnLoadSceneAfter()
	{
		_ChangeState( EState.eSTATE_ACTIVE );
	}

	/*!
		@brief		[イベント開始]非同期シーンロード開始 シーン破棄後
		@param		なし
		@retval		なし
	*/
	void OnLoadAsyncSceneStartBefore()
	{
		_ChangeState( EState.eSTATE_NONE );
	}

	/*!
		@brief		[イベント開始]非同期シーンロード開始 シーン生成後
		@param		非同期処理オブジェクト
		@retval		なし
	*/
	void OnLoadAsyncSceneStartAfter( AsyncOperation asyncOpe )
	{
		// The operation is stored before the state change. If the component is already waiting,
		// the change does nothing and the new operation replaces the old one.
		m_AsyncOpe = asyncOpe;
		_ChangeState( EState.eSTATE_WAIT_LOAD_SCENE );
	}

	private enum EState
	{
		eSTATE_NONE,
		eSTATE_ACTIVE,
		eSTATE_WAIT_LOAD_SCENE,
	}
}
