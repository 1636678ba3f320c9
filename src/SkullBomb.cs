/*
 * Drives a skull bomb drop during a quest battle: it shows a countdown and a cursor on the bomb,
 * and either explodes when the timer runs out or fades out when a skill removes it. The remaining
 * time is kept in the BossData chosen by controllerID and keyed by dropNo, so both must be set
 * before Start runs. Start loads the countdown, two digit atlases and the cursor, then enters the
 * count state. A small state machine (exit old, set, init new) routes each unpaused frame to the
 * current state.
 */
using UnityEngine;

public class SkullBomb : MonoBehaviour 
{
	//SE
	private const string SE_DOKURO_BOMB = "sound_se_dokuro_explosion";
	private const string SE_DOKURO_ALERT = "sound_se_dokuro_alert";

	//=================================================================================
	private const string COUNT_NAME = "bomb_count";
	private const string COUNT_NAME_BIG = "bomb_count_big";
	private const string CURSOR_RES_NAME = "skull_cursor";
	private const int COUNT_MAX = 2;
	private const int DATA_MAX = 3;	//必要なオブジェクトの数

	private const string RED_ATLAS = "font_bomb_num";
	private const string BLUE_ATLAS = "font_bomb_stun_num";

	//=================================================================================
	private const float BOMB_HIDE_TIME = 0.5f;
	private const float CURSOR_BIG_SIZE = 2.0f;

	//=================================================================================
	public GameObject m_BlastVfx;

	//=================================================================================
	//インスペクタからはセットしない物）
	private enum ESkullBombState
	{
		eSTATE_NONE = -1,
		eSTATE_COUNT,		//爆発までのカウント
		eSTATE_VANISH,		//能力でぱっと消えるとき
		eSTATE_NUM
	}
	private ESkullBombState m_State;
	/// <summary>
	/// Seconds spent in the current state; reset by _InitState and advanced after each state
	/// update.
	/// </summary>
	private float m_Time;

	//=================================================================================
	private GameObject m_BlastCount;
	private GameObject m_Count1;
	private GameObject m_Count2;
	private GameObject m_Count3;
	private GameObject m_RedAtlas;
	private GameObject m_BlueAtlas;
	/// <summary>
	/// Sprites of the three digit objects: indices 0 and 1 form a two-digit number, and index 2
	/// shows a single digit.
	/// </summary>
	private UISprite[] m_CountSprite;
	private DataManager m_DataManager;
	private int m_DropNo;
	private int m_ControllerID;
	private bool m_CursorVisible;

	//=================================================================================
	private GameObject m_Cursor;
	private GameObject m_VanishEffect;
	private int m_VanishNo;

	//=================================================================================
	private Camera m_MainCamera;
	private Camera m_2dCamera;

	//=================================================================================
	public int dropNo
	{
		get { return m_DropNo; }
		set { m_DropNo = value; }
	}

	public float count
	{
		get { return DataManager.Instance().bossDataManager.bossDataList[ m_ControllerID ].GetBombBlastTime( m_DropNo ); }
		set { DataManager.Instance().bossDataManager.bossDataList[ m_ControllerID ].SetBombBlastTime( m_DropNo, value ); }
	}

	public int controllerID
	{
		get { return m_ControllerID; }
		set { m_ControllerID = value; }
	}

	public bool cursorVisible
	{
		get { return m_CursorVisible; }
		set { m_CursorVisible = value; }
	}

	//=================================================================================
	void Awake () 
	{
		m_State = ESkullBombState.eSTATE_NONE;
		m_Time = 0.0f;
		m_BlastCount = null;
		m_Count1 = null;
		m_Count2 = null;
		m_Count3 = null;
		m_RedAtlas = null;
		m_BlueAtlas = null;
		m_CountSprite = new UISprite[DATA_MAX];
		m_VanishEffect = null;
		m_DropNo = -1;
		m_ControllerID = -1;
		m_CursorVisible = false;
		m_Cursor = null;
		m_VanishNo = -1;

		//クエスト中以外はボムは不要
		if( DataManager.Instance().questManager.isBattle == false ) {
			Destroy(gameObject);
		}
	}

	void Start () 
	{
		Transform parent = PusherManager.Instance().panelNormal;
		
		// ボム
		if (gameObject.name == "obj_bomb_big") {
			m_BlastCount = GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/VFX/bomb_count_big", parent, COUNT_NAME_BIG);
		} else {
			m_BlastCount = GameLoader.Instance().AssetLoadObject ("UI/prefab/parts/pusher/VFX/bomb_count", parent, COUNT_NAME);
		}
        // The counter is parented to the normal pusher panel and stays hidden until the first
        // count update turns it on.
        m_BlastCount.SetActive(false);
		m_Count1 = m_BlastCount.transform.FindChild( "bomb_count1" ).gameObject;
		m_Count2 = m_BlastCount.transform.FindChild( "bomb_count2" ).gameObject;
		m_Count3 = m_BlastCount.transform.FindChild( "bomb_count3" ).gameObject;
		m_CountSprite[ 0 ] = m_Count1.GetComponent<UISprite>( );
		m_CountSprite[ 1 ] = m_Count2.GetComponent<UISprite>( );
		m_CountSprite[ 2 ] = m_Count3.GetComponent<UISprite>( );
		// アトラス（通常）
		m_RedAtlas = GameLoader.Instance().AssetLoadObject("UI/atlas/common/font_bomb_num", PusherManager.Instance().panelNormal, RED_ATLAS );
		m_RedAtlas.SetActive(true);
		// アトラス（お邪魔）
		m_BlueAtlas = GameLoader.Instance().AssetLoadObject("UI/atlas/common/font_bomb_stun_num", PusherManager.Instance().panelNormal, BLUE_ATLAS );
		m_BlueAtlas.SetActive(true);

		// If the owning boss is already stunned when the bomb appears, the digits start on the
		// blue atlas; otherwise they keep the prefab's atlas.
		if( BossManager.Instance() != null && BossManager.Instance().bossCharacterList[controllerID].IsStun() ) {
			// お邪魔中はアトラス変更
			m_Count1.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
			m_Count2.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
			m_Count3.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
		}

		// カーソル
		m_Cursor = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/pusher/VFX/skull_cursor", null, CURSOR_RES_NAME );
		if (gameObject.name == "obj_bomb_big")
		{
			// ビッグサイズなのでカーソルも大きくする
			Vector3 loc = m_Cursor.transform.GetChild(0).localScale;
			loc.x *= CURSOR_BIG_SIZE;
			loc.y *= CURSOR_BIG_SIZE;
			m_Cursor.transform.GetChild(0).localScale = loc;
		}
		m_Cursor.SetActive( m_CursorVisible );

		m_MainCamera = Camera.main;
		m_2dCamera = GameObject.Find( "Camera2D" ).GetComponent<Camera>( );

		//ステートを初期化
		_ChangeState( ESkullBombState.eSTATE_COUNT );
	}

	/// <summary>
	/// Removes the UI objects this bomb loaded, since they live outside its own hierarchy.
	/// </summary>
	void OnDestroy()
	{
		Destroy( m_BlastCount );
		Destroy( m_Cursor );
		Destroy( m_VanishEffect );
		Destroy( m_RedAtlas );
		Destroy( m_BlueAtlas );
	}
	
	void Update () 
	{
		if( PauseManager.IsPause(1022))
			return;

		_UpdateState( );
	}

	public void SetBlastCount( )
	{
		//爆発までのカウント
		int count = (int)( DataManager.Instance().bossDataManager.bossDataList[ m_ControllerID ].GetBombBlastTime( m_DropNo ) + 0.05f );

		if( count >= 10 )//10以上なら2けた
		{
			m_Count1.SetActive( true );
			m_Count2.SetActive( true );
			m_Count3.SetActive( false );

			for ( int i = 0; i < COUNT_MAX; i++ )
			{
				int temp;
				temp = Utility.GetDigitValue( count, ( COUNT_MAX - i ) - 1 );
				m_CountSprite[ i ].spriteName = ( "num_" + temp.ToString( ) ).ToString( );
			}
		}
		else//それ以外は1けた
		{
			m_Count1.SetActive( false );
			m_Count2.SetActive( false );
			m_Count3.SetActive( true );
			m_CountSprite[ 2 ].spriteName = ( "num_" + count.ToString( ) ).ToString( );
		}
	}

	//=====================================================================
	private void _ChangeState( ESkullBombState state )
	{
		_ExitState( );
		m_State = state;
		_InitState( );
	}

	private void _InitState( )
	{
		m_Time = 0.0f;

		switch( m_State )
		{
			case ESkullBombState.eSTATE_COUNT: _InitStateCount( ); break;
			case ESkullBombState.eSTATE_VANISH: _InitStateVanish( ); break;
		}
	}

	private void _ExitState( )
	{
		switch( m_State )
		{
			case ESkullBombState.eSTATE_COUNT: _ExitStateCount( ); break;
			case ESkullBombState.eSTATE_VANISH: _ExitStateVanish( ); break;
		}

		// Resetting to NONE stops further state updates and makes a repeated _ExitState call do
		// nothing.
		m_State = ESkullBombState.eSTATE_NONE;
	}

	private void _UpdateState( )
	{
		switch( m_State )
		{
			case ESkullBombState.eSTATE_COUNT: _UpdateStateCount( ); break;
			case ESkullBombState.eSTATE_VANISH: _UpdateStateVanish( ); break;
		}

		m_Time += Time.deltaTime;
	}

	private void _InitStateCount(){}

    /// <summary>
    /// Runs when the count ends for any reason, whether burst or skill vanish: it clears this
    /// drop's blast count under the bomb or big-bomb attack type, and nulls the counter and cursor
    /// references so later null checks skip them.
    /// </summary>
    private void _ExitStateCount()
	{
		//カウント終了時に爆弾ドクロの攻撃力を加算
		if(gameObject.name == "obj_bomb_big")
		{
			DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].ClearBlastCount(BossData.EAttackType.eATTACK_TYPE_BIG_BOMB, m_DropNo);
		}
		else
		{
			DataManager.Instance().bossDataManager.bossDataList[m_ControllerID].ClearBlastCount(BossData.EAttackType.eATTACK_TYPE_BOMB, m_DropNo);
		}
		Destroy( m_BlastCount );
		m_BlastCount = null;
		Destroy( m_Cursor );
		m_Cursor = null;
	}

	private void _UpdateStateCount()
	{
		if( m_BlastCount != null && m_BlastCount.activeInHierarchy == false )
			m_BlastCount.SetActive( true );

		//カウントの表示位置を調整する
		Vector3 worldpos = transform.position;
		// Converts the bomb to screen pixels, moves the origin to the screen centre, nudges it by
		// (-18, +30), then scales it by the 2D camera's orthographic size; on a 1280x720 screen a
		// point at (800, 400) becomes (160, 40), then (142, 70), unchanged at size 1.
		Vector3 pos = m_MainCamera.WorldToScreenPoint( worldpos );
		pos.x -= ( Screen.width / 2.0f );
		pos.y -= ( Screen.height / 2.0f );
		//表示位置を微調整
		pos.x -= 18.0f;
		pos.y += 30.0f;
		//カメラの大きさで位置を調整しないと余計にずれる
		pos *= m_2dCamera.orthographicSize;
		m_BlastCount.transform.localPosition = pos;

		//カウントの表示
		SetBlastCount();

		//カーソルは位置を更新するだけ
		if( m_Cursor != null )
			m_Cursor.transform.position = transform.position;
		
		BossData bossdata = DataManager.Instance().bossDataManager.bossDataList[ m_ControllerID ];

		//のこり爆発時間を
		if( bossdata.GetBombBlastTime( m_DropNo ) <= 0.0f )
		{
			if (bossdata.stunTime <= 0.0f)			//お邪魔中は爆発しない
			{
				if (gameObject.name == "obj_bomb_big")
				{
				    bossdata.bigBomb = true;		// 爆発時にすぐカットインを出すためのフラグ
				    // ビッグボムは最初に攻撃することでターン中の攻撃を行う
				    bossdata.AddAttackNum( true );
				}
			    else
                    // ドロップが爆弾の時はちゃんと攻撃力を加算する
                    bossdata.AddAttackNum( false );
            }

            SkullBombBurst( false );

			SoundCommon.PlaySound(SE_DOKURO_BOMB, false);
			//爆発させる
		}
	}

	//===============================================
	private void _InitStateVanish( )
	{
	}
	private void _ExitStateVanish( )
	{
		Destroy( gameObject );
	}
	private void _UpdateStateVanish( )
	{
		//ドロップの位置に更新
		ActiveSkillManager.Instance().vanishBombEffect[ m_VanishNo ].transform.position = transform.position;

		//時間になったら消える
		if( m_Time >= BOMB_HIDE_TIME )
			_ExitState( );
	}

	public void SkullBombBurst( bool bForce = false )
	{
		// Unity delays the destruction to the end of the frame, so transform and name are still
		// usable below.
		Destroy( gameObject );

		GameObject vfx = Instantiate( m_BlastVfx, transform.position ,transform.rotation ) as GameObject;

		// A forced burst makes the effect keep running under the given pause flag and skips the
		// table vibration; a normal big-bomb burst shakes the table.
		if (bForce)
		{
			vfx.GetComponent<EffectBase>().SetPauseIgnore(256);
		}
		else if (gameObject.name == "obj_bomb_big")
		{
			TableManager table = GameObject.Find("table").GetComponent<TableManager>();
			table.StartVibrate();
		}

		//爆発したらあとは消えるだけ
		_ExitState( );
	}

	public void SkullBombVanish( int no )
	{
		//能力によって消えたとき
		m_VanishNo = no;
		_ChangeState( ESkullBombState.eSTATE_VANISH );
	}

	/// <summary>
	/// Vanish is allowed only while counting, so a bomb that has not reached Start yet or has
	/// already burst is refused.
	/// </summary>
	public bool IsSkullBombVanishEnable( )
	{
		//カウンタが動いていれば
		return m_State == ESkullBombState.eSTATE_COUNT;
	}

	public void SetCursorVisible(bool visible)
	{
		// The flag is kept so that Start can apply it if the cursor has not been loaded yet.
		m_CursorVisible = visible;
		if( m_Cursor != null )
			m_Cursor.SetActive( visible );
	}

	public void ChangeStunCountAtlas(bool change)
	{
		// True swaps the digits to the blue stun atlas and false swaps them back to red; nothing
		// happens until Start has loaded the digits and atlases.
		if( change )
		{
			if( m_Count1 != null && m_Count2 != null && m_Count3 != null  && m_BlueAtlas != null )
			{
				m_Count1.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
				m_Count2.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
				m_Count3.GetComponent<UISprite>().atlas = m_BlueAtlas.GetComponent<UIAtlas>();
			}
		}
		else
		{
			if( m_Count1 != null && m_Count2 != null && m_Count3 != null  && m_RedAtlas != null )
			{
				m_Count1.GetComponent<UISprite>().atlas = m_RedAtlas.GetComponent<UIAtlas>();
				m_Count2.GetComponent<UISprite>().atlas = m_RedAtlas.GetComponent<UIAtlas>();
				m_Count3.GetComponent<UISprite>().atlas = m_RedAtlas.GetComponent<UIAtlas>();
			}
		}
	}
}
