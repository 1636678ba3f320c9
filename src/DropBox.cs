/*
 * Spawns coins into the field each frame unless paused. A new touch launches a coin when both the
 * player's coin total and the progress counter are positive, and a held finger keeps launching one
 * every 0.3 seconds. Pending bonus and skill coin counts in the player data are dropped from above
 * at 0.05-second steps. Update runs the input pass before the keep-touch pass, so a finger
 * registered by AddKeepTouch on a successful tap is already tracked when held-finger timing
 * starts. Three parallel lists hold each held finger's id, active flag and timer, and every add or
 * removal changes all three together so their indices stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;



/// <summary>
/// ドロップ管理
/// </summary>
public class DropBox : MonoBehaviour {
	// オブジェクト名
	const	string				OBJECT_NAME		= "drop_box";
	// モデルパス
	const	string				OBJ_PREFAB_PATH	= "model/prefab/drop_obj/";
	const	string				DROP_SE_PATH	= "sound/prefab/sound_coin_drop_start";
	/// <summary>
	/// Size of the drop sound pool; _PlayDropSe uses the entries in turn, so two consecutive drops
	/// use different sound objects.
	/// </summary>
	const	int					DROP_SE_NAX		= 2;
	// 床の横幅
	const	float				FLOOR_WIDTH_MIN		= 3.4f;
	/// <summary>
	/// Half-widths of the accepted floor band at depth rate 0 and rate 1; the x limit for a touch
	/// is interpolated between them.
	/// </summary>
	const	float				FLOOR_WIDTH_MAX		= 5.1f;
	// マウスのZ座標からドロップ出現位置を求めるためのZ座標
	const	float				FLOOR_MOUSE_Z		= 18.5f;
	// 同時押し可能数
	const int					TOUCH_COUNT_MAX		= 4;
	// 単体アクセス (Singleton)
	private	static DropBox		m_Instance = null;



	/* field */
	// ドロップオブジェクト
	private	GameObject			m_Coin;
	/// <summary>
	/// Five color coin prefabs; _UpdateDropBonusCoin uses slots 0 to 4 for the fire, water, tree,
	/// star and dark counts in that order.
	/// </summary>
	private	GameObject[]		m_ColorCoin;
	// ドロップSE
	private	SoundBase[]			m_DropSe;
	/// <summary>
	/// Pool slot for the next drop sound; wraps back to 0 when it reaches DROP_SE_NAX.
	/// </summary>
	private	int					m_DropSeIndex;
	// ドロップカウント
	private	float				m_DropCount;
	/// <summary>
	/// Per-type spawn timers; each advances by frame time only while its pending count is positive
	/// and resets to 0 after a spawn.
	/// </summary>
	private float				m_FireDropCount;
	private float				m_WaterDropCount;
	private float				m_TreeDropCount;
	private float				m_StarDropCount;
	private float				m_DarkDropCount;
	// プログレスコイン
	private	ProgressCoin		m_ProgressCoin;
	/// <summary>
	/// Parent for every spawned coin; assigned in Start, so it is not available during Awake.
	/// </summary>
	private	Transform			m_CoinsTrans;
	// その他
	private	bool				m_Pause;				//<! 中断中
	private bool				m_KeepTouch;			//<! タッチしっぱなしを開始しているかどうか
	private float				m_KeepTouchTime;		//<! タッチしっぱなしの経過時間
	/// <summary>
	/// These three lists are parallel: entry i in each belongs to the same finger, and AddKeepTouch
	/// caps them at TOUCH_COUNT_MAX entries.
	/// </summary>
	private List< int >			m_aKeepTouchID;			//<! 各タッチが割り当てられているIDを格納
	private List< bool >		m_aKeepTouch;			//<! 各タッチがしっぱなしになっているかどうか
	private List< float >		m_aKeepTouchTime;		//<! 各タッチがしっぱなしになっている経過時間
	// DropCount
	private int					m_BonusCoinNum;			// コイン増加数
	// プロパティ
	public	bool				pause {
		// Setting this to true makes Update skip all spawning, boss timers and the heal check, in
		// addition to the global pause check.
		get { return m_Pause; }
		set { m_Pause = value; }
	}

	/// <summary>
	/// インスタンス取得
	/// </summary>
	public static DropBox Instance() {
		// Looked up lazily by object name; returns null while no object named drop_box exists, and
		// repeats the search on later calls until one is found.
		if( m_Instance == null ) {							// 未取得なら
			GameObject	go = GameObject.Find( OBJECT_NAME );	// ゲームオブジェクトを探す
			if( go != null ) {
				m_Instance = go.GetComponent< DropBox >();	// コンポーネント保持
			}
		}
		return m_Instance;									// インスタンスを返す
	}
	

	/// <summary>
	/// アウェイク
	/// </summary>
	void Awake() {
		// ドロップオブジェクトの読み込み
		m_Coin				= LoadAssetBundle.Load( ( OBJ_PREFAB_PATH + DropObjectData.OBJECT_NAME[ 0 ] ) ) as GameObject;
		m_ColorCoin			= new GameObject[ 5 ];
		for( int i = 0; i < m_ColorCoin.Length; i ++ ) {
			// Slot i loads name index 2 + i, so slot 0 uses index 2 and slot 4 uses index 6, the
			// same indices later given to spawned color coins as their names.
			m_ColorCoin[ i ]	= LoadAssetBundle.Load( ( OBJ_PREFAB_PATH + DropObjectData.OBJECT_NAME[ 2 + i ] ) ) as GameObject;
		}
		// ドロップSEの読み込み
		m_DropSe			= new SoundBase[ DROP_SE_NAX ];
		GameObject	seObj	= LoadAssetBundle.Load( DROP_SE_PATH ) as GameObject;
		for( int i = 0; i < m_DropSe.Length; i ++ ) {
			// Each pool entry is a separate instance of the same sound prefab, set not to destroy
			// itself when it ends so it can be replayed, and stopped so nothing sounds at load.
			GameObject	go	= GameLoader.Instance().LoadObject( seObj, null, null );	// オブジェクトをロード
			m_DropSe[ i ]	= go.GetComponent< SoundBase >();
			m_DropSe[ i ].isEndDestroy	= false;	// 終了時に破棄しない
			m_DropSe[ i ].Stop();
		}
		m_DropSeIndex		= 0;

		// ドロップカウント
		m_DropCount			= 0.0f;
		m_FireDropCount		= 0.0f;
		m_WaterDropCount	= 0.0f;
		m_TreeDropCount		= 0.0f;
		m_StarDropCount		= 0.0f;
		m_DarkDropCount		= 0.0f;
		// DropCount
		m_BonusCoinNum		= 0;

		// KeepTouch
		m_KeepTouch		= false;
		m_KeepTouchTime	= 0.0f;
		m_aKeepTouchID	= new List< int >();
		m_aKeepTouch	= new List< bool >();
		m_aKeepTouchTime= new List< float >();
	}
	
	/// <summary>
	/// 開始
	/// </summary>
	void Start () {
		// Both references are needed before any coin can spawn; they are resolved in Start rather
		// than Awake.
		m_ProgressCoin	= GameObject.Find( "progress_coin" ).GetComponent< ProgressCoin >();
		m_CoinsTrans	= DataManager.Instance().coins.transform;
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update () {
		// 中断チェック
		if( PauseManager.IsPause( 1022 ) == true ) {
			// The global pause is checked before the local flag; either one stops input, boss
			// timers, hold drops, bonus drops and the heal check for this frame.
			return;
		}

		// ローカル処理
		if( m_Pause == true ) {
			return;
		}

		// インプット処理
		_UpdateInputDropCoin();

		// DropBonusCoin
		_UpdateDropBonusCoin();

		// KeepTouchコイン
		_UpdateKeepTouchCoin();

		// UpdateSkillCoin
		_UpdateSkillCoin();
	}

	/// <summary>
	/// ドロップコインの更新
	/// </summary>
	void _UpdateInputDropCoin() {
		// 通常処理
		if( Input.touchCount > 0 ) {
			// Only the Began phase launches a coin here; continued holds are handled by
			// _UpdateKeepTouchCoin.
			for( int i = 0; i < Input.touchCount; i ++ ) {
				Touch	touch	= Input.GetTouch( i );
				if( touch.phase == TouchPhase.Began ) {
					// 指を置いたフレームのみチェック
					Vector3		mousePos	= touch.position;
					_UpdateInputDropCoinCommonLogic( mousePos, touch.fingerId );
				}
			}
		}

		// During battle, each boss's bomb counters drop by frame time every unpaused frame,
		// whether or not anything is touched.
		if( DataManager.Instance().questManager.isBattle == true ) {
			BossDataManager	bossMan	= DataManager.Instance().bossDataManager;
			for( int i = 0; i < bossMan.bossDataList.Count; i ++ ) {
				BossData	bossData	= bossMan.bossDataList[ i ];
				// 爆弾を落とすカウント
				bossData.SubBombDropCount( Time.deltaTime );
				// 爆弾を爆破させるカウント
				bossData.SubBombBlastCount( Time.deltaTime );
			}
		}
	}

	/// <summary>
	/// ドロップコイン更新インプット処理
	/// </summary>
	void _UpdateInputDropCoinCommonLogic( Vector3 mousePos, int id ) {
		DataManager	dataMan	= DataManager.Instance();
		// A coin is launched only while both the player's total and the progress counter are above
		// zero.
		if( dataMan.playerData.coin > 0 && m_ProgressCoin.GetCoin() > 0 ) {
			mousePos.z		= FLOOR_MOUSE_Z;
			Vector3		pos	= Camera.main.ScreenToWorldPoint( mousePos );
			// Screen point projected at depth 18.5 gives a depth rate: pos.z 2 maps to 0, 7 to 1,
			// 4.5 to 0.5. Outside 2..7 zOk rejects the touch, though the rate is still clamped for
			// the width below.
			float		rate	= ( pos.z - 2.0f ) / 5.0f;
			bool		zOk		= true;
			if( rate < 0.0f || rate > 1.0f ) {
				zOk	= false;
			}
			rate	= Mathf.Max( 0.0f, rate );
			rate	= Mathf.Min( rate, 1.0f );
			// Example: rate 0.5 gives width 3.4 × 0.5 + 5.1 × 0.5 = 4.25, so x must lie in [-4.25,
			// 4.25].
			float		width	= FLOOR_WIDTH_MIN * ( 1.0f - rate ) + ( FLOOR_WIDTH_MAX * rate );
			if( pos.x >= -width && pos.x <= width ) {
				Vector3		dropPos	= pos;
				// x is rescaled so the band edge lands at ±3.4: with width 4.25, pos.x 4.25
				// becomes 3.4 and 2.125 becomes 1.7. Height is fixed at 3.5 and z is doubled, so
				// pos.z 4.5 becomes 9.
				dropPos.x	= FLOOR_WIDTH_MIN * dropPos.x / width;
				dropPos.y	= 3.5f;
				dropPos.z	*= 2.0f;

				// 座標チェック
				if( dropPos.z >= 1.0f && zOk == true ) {
					// 一撃複数発射チェック
					if( dataMan.playerData.GetMutiShotNum() > 0 ) {
						// The multi-shot spread replaces the single coin, but the counters below
						// still drop by one per tap in either branch.
						_PlayMultiShot( dropPos );
					} else {
						GameObject		dropObj;
						dropObj			= Instantiate( m_Coin, dropPos, transform.rotation ) as GameObject;
						dropObj.name	= DropObjectData.OBJECT_NAME[ 0 ];
						dropObj.transform.parent	= m_CoinsTrans;
						Rigidbody		ridgeBody	= dropObj.GetComponent< Rigidbody >();
						float			veloctiyX	= UnityEngine.Random.Range( -1.25f, 1.25f );
						// Launched with upward speed 3 and -17 along z, plus a random x speed in
						// [-1.25, 1.25].
						ridgeBody.velocity	= new Vector3( veloctiyX, 3.0f, -17.0f );

						// ボスバトルチュートリアルチェック
						if( DataManager.Instance().tutorialManager != null ) {
							// While the battle tutorial waits for a shot, it is told to advance
							// and given this coin; multi-shot coins do not notify it.
							if( PusherManager.Instance().battleTutorial != null ) {
								if( PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_SHOOT_WAIT ) {
									PusherManager.Instance().battleTutorial.isGoNextState	= true;
									PusherManager.Instance().battleTutorial.coin			= dropObj;
								}
							}
						}
					}
					dataMan.playerData.SubCoin( 1 );		// プレイヤーのコイン情報を減少
					m_ProgressCoin.SubCoin( 1 );			// プログレスコインを減少
					// A finger is registered for hold drops only after a successful launch, so a
					// tap outside the band or without coins never starts hold drops.
					AddKeepTouch( id );

					_PlayDropSe();

					// In battle, each launched coin lowers every boss's skull counters by one and
					// adds a poison coin.
					if( DataManager.Instance().questManager.isBattle == true ) {
						BossDataManager	bossMan	= DataManager.Instance().bossDataManager;
						for( int i = 0; i < bossMan.bossDataList.Count; i ++ ) {
							BossData	bossData	= bossMan.bossDataList[ i ];
							// ドクロドロップカウント
							bossData.SubSkullDropCount();
							// ドクロ起動カウント
							bossData.SubSkullBlastCount();
						}
						// 毒スキル
						DataManager.Instance().playerData.AddPoisonCoin();
					}

					// ジワコインカウント加算
					DataManager.Instance().playerData.AddJiwaCoinCount();
				}
			}
		}
	}

	/// <summary>
	/// ドロップKeepTouchコインの更新
	/// </summary>
	void _UpdateKeepTouchCoin() {
		// For each current touch, GetIndex maps its finger id to a list index. Moved or Stationary
		// fingers whose flag is still active accumulate hold time, and an Ended finger is removed.
		if( Input.touches.Length > 0 ) {
			// 全てのタッチ状態の取得
			for( int i = 0; i < Input.touches.Length; i ++ ) {
				// 今回のIDのインデックスを取得
				Touch	t	= Input.GetTouch( i );
				// This is a list index, not a finger id; -1 means the finger was never registered
				// and is ignored.
				int		id	= GetIndex( t.fingerId );
				// そのIDが存在しているときのみ処理を継続
				if( 0 <= id ) {
					// タッチが移動しているか止まっているか
					if( t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary ) {
						if( m_aKeepTouch[ id ] ) {
							// マウスの位置を取得
							Vector3		mousePos	= t.position;
							_UpdateKeepTouchCoinCommonLogic( mousePos, id );
						}
					}
					// タッチが終了したとき削除
					if( t.phase == TouchPhase.Ended ) {
						// 終了させた指を管理リストから削除
						RemoveKeepTouch( id );
					}
				}
			}
		}

		// 保持しているタッチIDが現在のタッチに存在しているか確認
		// 終了したタッチがあったら消す
		for( int i = m_aKeepTouch.Count - 1; 0 <= i; i -- ) {
			// Second pass runs backwards so RemoveAt does not shift entries that are still
			// unvisited; it drops tracked fingers that no longer appear among the current touches.
			bool	bSearch	= false;
			for( int j = 0; j < Input.touches.Length; j ++ ) {
				if( m_aKeepTouchID[ i ] == Input.GetTouch( j ).fingerId ) {
					bSearch	= true;
					break;
				}
			}
			if( bSearch == false ) {
				// リストからタッチ情報を削除
				RemoveKeepTouch( i );
			}
		}
	}

	/// <summary>
	/// ドロップKeepTouchコイン更新インプット処理
	/// </summary>
	void _UpdateKeepTouchCoinCommonLogic( Vector3 mousePos, int num ) {
		// Uses the same band mapping as a tap, but only the hold timer in list slot num decides
		// whether a coin is launched.
		DataManager	dataMan	= DataManager.Instance();
		mousePos.z		= FLOOR_MOUSE_Z;
		Vector3		pos	= Camera.main.ScreenToWorldPoint( mousePos );
		float		rate	= ( pos.z - 2.0f ) / 5.0f;
		bool		zOk		= true;
		if( rate < 0.0f || rate > 1.0f ) {
			zOk	= false;
		}
		rate	= Mathf.Max( 0.0f, rate );
		rate	= Mathf.Min( rate, 1.0f );
		float		width	= FLOOR_WIDTH_MIN * ( 1.0f - rate ) + ( FLOOR_WIDTH_MAX * rate );
		if( pos.x >= -width && pos.x <= width ) {
			Vector3		dropPos	= pos;
			dropPos.x	= FLOOR_WIDTH_MIN * dropPos.x / width;
			dropPos.y	= 3.5f;
			dropPos.z	*= 2.0f;

			// 座標チェック
			if( dropPos.z >= 1.0f && zOk == true ) {
				// 時間カウント
				m_aKeepTouchTime[ num ]	+= Time.deltaTime;
				// The timer advances before the coin check, so it keeps growing while coins are
				// out and fires at once after a refill. Otherwise a steady hold inside the band
				// launches once the timer passes 0.3 seconds and then restarts from 0.
				if( dataMan.playerData.coin > 0 && m_ProgressCoin.GetCoin() > 0 && m_aKeepTouchTime[ num ] > 0.3f ) {
					// 一定時間ごとに実行
					m_aKeepTouchTime[ num ]	= 0.0f;

					// 一撃複数発射チェック
					if( dataMan.playerData.GetMutiShotNum() > 0 ) {
						_PlayMultiShot( dropPos );
					} else {
						GameObject		dropObj;
						dropObj			= Instantiate( m_Coin, dropPos, transform.rotation ) as GameObject;
						dropObj.name	= DropObjectData.OBJECT_NAME[ 0 ];
						dropObj.transform.parent	= m_CoinsTrans;
						Rigidbody		ridgeBody	= dropObj.GetComponent< Rigidbody >();
						float			veloctiyX	= UnityEngine.Random.Range( -1.25f, 1.25f );
						ridgeBody.velocity	= new Vector3( veloctiyX, 3.0f, -17.0f );

						// ボスバトルチュートリアルチェック
						if( DataManager.Instance().tutorialManager != null ) {
							if( PusherManager.Instance().battleTutorial != null ) {
								if( PusherManager.Instance().battleTutorial.state == PusherBattleTutorial.ETutorialBattleState.eSTATE_COIN_SHOOT_WAIT ) {
									PusherManager.Instance().battleTutorial.isGoNextState	= true;
									PusherManager.Instance().battleTutorial.coin			= dropObj;
								}
							}
						}
					}
					dataMan.playerData.SubCoin( 1 );		// プレイヤーのコイン情報を減少
					m_ProgressCoin.SubCoin( 1 );			// プログレスコインを減少

					_PlayDropSe();

					if( DataManager.Instance().questManager.isBattle == true ) {
						BossDataManager	bossMan	= DataManager.Instance().bossDataManager;
						for( int i = 0; i < bossMan.bossDataList.Count; i ++ ) {
							BossData	bossData	= bossMan.bossDataList[ i ];
							// ドクロドロップカウント
							bossData.SubSkullDropCount();
							// ドクロ起動カウント
							bossData.SubSkullBlastCount();
						}
						// 毒スキル
						DataManager.Instance().playerData.AddPoisonCoin();
					}

					// ジワコインカウント加算
					DataManager.Instance().playerData.AddJiwaCoinCount();
				}
			}
		}
	}



	/// <summary>
	/// Drains the plain bonus count and five color counts, each at most one coin per frame once its
	/// timer reaches 0.05 seconds, so a frame longer than that still drops just one. Coins appear
	/// at random x ±1.7, height 8 to 10 and z 3 to 7, with no launch velocity.
	/// </summary>
	void _UpdateDropBonusCoin() {
		PlayerData	playerData	= DataManager.Instance().playerData;

		// コイン
		if( 0 < playerData.bonusCoinNum ) {
			if( m_DropCount >= 0.05f ) {
				// Counts plain bonus coins spawned by this component; only incremented here.
				++m_BonusCoinNum;

				// ボーナスコイン
				Vector3 pos = Vector3.zero;
				pos.x = UnityEngine.Random.Range( -1.7f, 1.7f );
				pos.y = UnityEngine.Random.Range( 8.0f, 10.0f );
				pos.z = UnityEngine.Random.Range( 3.0f, 7.0f );

				GameObject dropObj;
				dropObj = Instantiate( m_Coin, pos, transform.rotation ) as GameObject;
				dropObj.name = DropObjectData.OBJECT_NAME[ 0 ];
				dropObj.transform.parent	= m_CoinsTrans;
				
				m_DropCount = 0.0f;

				DataManager.Instance().playerData.SubBonusCoin( 1 );
			}
			m_DropCount += Time.deltaTime;
		}

		// スキルコイン
		if( 0 < playerData.skillFireCoinNum ) {
			if( m_FireDropCount >= 0.05f ) {
				Vector3	pos	= Vector3.zero;
				pos.x = UnityEngine.Random.Range(-1.7f, 1.7f);
				pos.y = UnityEngine.Random.Range(8.0f, 10.0f);
				pos.z = UnityEngine.Random.Range(3.0f, 7.0f);

				GameObject dropObj;
				// Each color block pairs prefab slot k with name index 2 + k and lowers its own
				// count in the player data.
				dropObj = Instantiate(m_ColorCoin[0], pos, transform.rotation ) as GameObject;
				dropObj.name = DropObjectData.OBJECT_NAME[ 2 ];
				dropObj.transform.parent	= m_CoinsTrans;

				m_FireDropCount = 0.0f;

				DataManager.Instance().playerData.SubSkillFireCoin( 1 );
			}
			m_FireDropCount += Time.deltaTime;
		}

		if( 0 < playerData.skillWaterCoinNum ) {
			if( m_WaterDropCount >= 0.05f ) {
				Vector3	pos	= Vector3.zero;
				pos.x		= UnityEngine.Random.Range( -1.7f, 1.7f );
				pos.y		= UnityEngine.Random.Range( 8.0f, 10.0f );
				pos.z		= UnityEngine.Random.Range( 3.0f, 7.0f );

				GameObject		dropObj;
				dropObj			= Instantiate( m_ColorCoin[ 1 ], pos, transform.rotation ) as GameObject;
				dropObj.name	= DropObjectData.OBJECT_NAME[ 3 ];
				dropObj.transform.parent	= m_CoinsTrans;

				m_WaterDropCount	= 0.0f;

				DataManager.Instance().playerData.SubSkillWaterCoin( 1 );
			}
			m_WaterDropCount += Time.deltaTime;
		}

		if( 0 < playerData.skillTreeCoinNum ) {
			if( m_TreeDropCount >= 0.05f ) {
				Vector3	pos	= Vector3.zero;
				pos.x		= UnityEngine.Random.Range( -1.7f, 1.7f );
				pos.y		= UnityEngine.Random.Range( 8.0f, 10.0f );
				pos.z		= UnityEngine.Random.Range( 3.0f, 7.0f );

				GameObject		dropObj;
				dropObj			= Instantiate( m_ColorCoin[ 2 ], pos, transform.rotation ) as GameObject;
				dropObj.name	= DropObjectData.OBJECT_NAME[ 4 ];
				dropObj.transform.parent	= m_CoinsTrans;

				m_TreeDropCount	= 0.0f;

				DataManager.Instance().playerData.SubSkillTreeCoin( 1 );
			}
			m_TreeDropCount += Time.deltaTime;
		}

		if( 0 < playerData.skillStarCoinNum ) {
			if( m_StarDropCount >= 0.05f ) {
				Vector3 pos		= Vector3.zero;
				pos.x			= UnityEngine.Random.Range( -1.7f, 1.7f );
				pos.y			= UnityEngine.Random.Range( 8.0f, 10.0f );
				pos.z			= UnityEngine.Random.Range( 3.0f, 7.0f );

				GameObject		dropObj;
				dropObj			= Instantiate( m_ColorCoin[ 3 ], pos, transform.rotation ) as GameObject;
				dropObj.name	= DropObjectData.OBJECT_NAME[ 5 ];
				dropObj.transform.parent	= m_CoinsTrans;

				m_StarDropCount	= 0.0f;

				DataManager.Instance().playerData.SubSkillStarCoin( 1 );
			}
			m_StarDropCount	+= Time.deltaTime;
		}

		if( 0 < playerData.skillDarkCoinNum ) {
			if( m_DarkDropCount >= 0.05f ) {
				Vector3	pos		= Vector3.zero;
				pos.x			= UnityEngine.Random.Range(-1.7f, 1.7f);
				pos.y			= UnityEngine.Random.Range(8.0f, 10.0f);
				pos.z			= UnityEngine.Random.Range(3.0f, 7.0f);

				GameObject		dropObj;
				dropObj			= Instantiate( m_ColorCoin[ 4 ], pos, transform.rotation ) as GameObject;
				dropObj.name	= DropObjectData.OBJECT_NAME[ 6 ];
				dropObj.transform.parent	= m_CoinsTrans;

				m_DarkDropCount	= 0.0f;

				DataManager.Instance().playerData.SubSkillDarkCoin( 1 );
			}
			m_DarkDropCount	+= Time.deltaTime;
		}
	}



	/// <summary>
	/// ドロップSEの再生
	/// </summary>
	void _PlayDropSe() {
		// The pooled object is activated before Play; the index then advances, so with two entries
		// playback alternates 0, 1, 0, 1.
		m_DropSe[ m_DropSeIndex ].gameObject.SetActive( true );
		m_DropSe[ m_DropSeIndex ].Play();

		m_DropSeIndex	++;
		if( m_DropSeIndex >= DROP_SE_NAX ) {
			m_DropSeIndex	= 0;
		}
	}

	/// <summary>
	/// 複数発射チェック
	/// </summary>
	void _PlayMultiShot( Vector3 dropPos ) {
		PlayerData		playerData	= DataManager.Instance().playerData;
		// Coins are spaced adjust = scale.x + 0.9 apart and centred on dropPos. With num 3, the
		// first sits at +adjust and the rest at 0 and -adjust. With num 4 and scale 1, adjust is
		// 1.9 and the coins land at 2.85, 0.95, -0.95 and -2.85.
		int				num			= playerData.GetMutiShotCoin( 0 );		// 発射数を取得
		if( num > 0 ) {
			bool		isDouble	= num % 2 == 0 ? true : false;
			float		coinWidth	= m_Coin.transform.localScale.x;
			Vector3		pos			= dropPos;
			float		adjust		= coinWidth + 0.9f;
			if( isDouble == true ) {							// 偶数なら
				pos.x				+= 0.45f + ( coinWidth * 0.5f ) + ( adjust * ( ( num / 2 ) - 1 ) );
			} else {											// 奇数なら
				pos.x				+= adjust * ( num / 2 );
			}

			// 生成
			for( int i = 0; i < num; i ++ ) {
				GameObject		dropObj;

				Vector3			createPos	= pos;
				createPos.x					-= adjust * i;
				dropObj						= Instantiate( m_Coin, createPos, transform.rotation ) as GameObject;
				dropObj.name	= DropObjectData.OBJECT_NAME[ 0 ];
				dropObj.transform.parent	= m_CoinsTrans;
				Rigidbody		ridgeBody	= dropObj.GetComponent< Rigidbody >();
				float			veloctiyX	= UnityEngine.Random.Range( -1.25f, 1.25f );		// 左右にばらばらに打つ
				ridgeBody.velocity			= new Vector3( veloctiyX, 3.0f, -17.0f );
			}

			// 複数発射を消費
			playerData.SubMutiShot( 0 );
		}
	}

	/// <summary>
	/// スキルコイン
	/// </summary>
	void _UpdateSkillCoin() {
		// The heal is called on every frame that the skill is in use and the count is at least 5.
		// The count rises by one per coin launched in either input path.
		PlayerData	playerData	= DataManager.Instance().playerData;

		// JiwaHeal
		if( playerData.isUseJiwaHealSkill == true ) {
			if( playerData.jiwaHealCoinCount >= 5 ) {
				PusherCharacter		pusherCharacter	= Player.Instance().character[ playerData.useJiwaHealActiveID ];
				if( pusherCharacter != null ) {
					pusherCharacter.SkillJiwaHeal();
				}
			}
		}
	}

	/// <summary>
	/// ドロップKeepTouchコインのインデックス取得
	/// </summary>
	public int GetIndex( int id ) {
		// Linear search over at most TOUCH_COUNT_MAX entries; returns -1 when the finger id is not
		// tracked.
		for( int i = 0; i < m_aKeepTouchID.Count; i ++ ) {
			if( m_aKeepTouchID[ i ] == id ) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// ドロップKeepTouchコインのリセット
	/// </summary>
	public void ResetKeepTouchCoinParameter() {
		// Resets only the two scalar fields; the per-finger lists are left unchanged.
		m_KeepTouch		= false;
		m_KeepTouchTime	= 0.0f;
	}

	/// <summary>
	/// ドロップKeepTouchコインのマルチ開始
	/// </summary>
	public void AddKeepTouch( int id ) {
		// Already tracked ids are ignored. Once four fingers are tracked, further fingers can
		// still launch taps but get no hold drops.
		int		i	= GetIndex( id );
		if( 0 <= i ) {
			return;
		}

		if( m_aKeepTouchID.Count < TOUCH_COUNT_MAX ) {
			m_aKeepTouchID.Add( id );
			m_aKeepTouch.Add( true );
			m_aKeepTouchTime.Add( 0.0f );
		}
	}

	/// <summary>
	/// ドロップKeepTouchコインの指定終了
	/// </summary>
	public void RemoveKeepTouch( int i ) {
		// Takes a list index, not a finger id, and removes that slot from all three lists.
		m_aKeepTouchID.RemoveAt( i );
		m_aKeepTouch.RemoveAt( i );
		m_aKeepTouchTime.RemoveAt( i );
	}

	/// <summary>
	/// ドロップKeepTouchコインのマルチ終了
	/// </summary>
	public void StopKeepTouchCoinParameterMultiAll() {
		// Deactivates and zeroes every tracked finger without removing it. Because AddKeepTouch
		// ignores known ids, such a finger cannot resume hold drops until it is lifted and dropped
		// from the lists.
		for( int i = 0; i < m_aKeepTouch.Count; i ++ ) {
			m_aKeepTouch[ i ]		= false;
		}

		for( int i = 0; i < m_aKeepTouchTime.Count; i ++ ) {
			m_aKeepTouchTime[ i ]	= 0.0f;
		}
	}
}
