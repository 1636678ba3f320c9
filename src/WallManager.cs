/*
 * Runs a timed wall state machine whose remaining time is kept in PlayerData.wallTime. SetHold
 * adds time; HOLD_IN raises the position ratio from 0 to 1 over 1.5 s; HOLD keeps it at 1 and
 * shows a countdown near the end; HOLD_OUT lowers it as wallTime runs down to 0. Walls read the
 * ratio through GetPositionRatio. Because the time is kept in PlayerData, Start can resume the
 * matching phase from a stored value.
 */
using UnityEngine;

public class WallManager : MonoBehaviour
{
	// 定数
	private const string OBJECT_NAME = "wall_manager"; // オブジェクト名
	private const string SE_NAME     = "sound_se_wallhit"; // SE名
	private const string COUNT_DOWN  = "wall_count_down";

	private const float WALL_HOLD_TIME   = 30.0f; // 壁の保持秒数
	private const float WALL_MOVE_TIME   = 1.5f;  // 壁の移動秒数
	private const float WALL_TIME        = (WALL_HOLD_TIME + (WALL_MOVE_TIME * 2.0f));
	private const float WALL_COUNT_DOWN  = 5.0f;
	/// <summary>
	/// There are five countdown objects, loaded with suffixes 1 to 5 at indices 0 to 4.
	/// </summary>
	private const int   COUNT_DOWN_MAX   = (int)WALL_COUNT_DOWN;
	
	// 列挙
	private enum EHoldState
	{
		eSTATE_NONE = -1,

		eSTATE_HOLD_IN = 0, // 入る
		eSTATE_HOLD,	    // 保持
		eSTATE_HOLD_OUT,    // 出る

		eSTATE_NUM,
	}
	
	// 静的メンバ変数
	private static WallManager m_Instance = null;
	
	// メンバ変数
	private EHoldState m_State;      // ステート管理
	private float      m_MoveTime;   // 動き
	private float      m_Time;       // 計測時間
	private float      m_PositionRatio; // 座標割合
	private PlayerData m_PlayerData; // プレイヤーデータ
	private GameObject[] m_CountDown; // カウントダウン
	private bool	   m_CountDownNow;// カウントダウン中かどうか
	private GameObject m_Test;

	public static WallManager Instance()
	{
		if (m_Instance == null)
		{
			GameObject obj = GameObject.Find(OBJECT_NAME);
			if (obj != null)
			{
				m_Instance = obj.GetComponent<WallManager>();
			}
		}
		return m_Instance;
	}
	
	void Awake()
	{
		m_State          = EHoldState.eSTATE_NONE;
		m_MoveTime       = 0.0f;
		m_Time           = 0.0f;
		m_PositionRatio  = 0.0f;
		m_PlayerData     = DataManager.Instance().playerData;

		m_CountDown = new GameObject[COUNT_DOWN_MAX];
		m_CountDownNow = false;
	}

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < COUNT_DOWN_MAX; ++i)
		{
			int amari = i + 1;
			string objectName = COUNT_DOWN + amari.ToString();
			m_CountDown[i] = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/pusher/VFX/" + objectName, PusherManager.Instance().panelVfx, null);
			m_CountDown[i].SetActive(false);
		}

		// When resuming from a stored time: above 31.5 s enters HOLD_IN, but with m_MoveTime still
		// 0 its first update goes straight to HOLD. Above 1.5 s holds at ratio 1. Otherwise the
		// wall fades out from the remaining time.
		if (m_PlayerData.wallTime > 0)
		{
			if (m_PlayerData.wallTime > (WALL_HOLD_TIME + WALL_MOVE_TIME))
			{
				_ChangeState(EHoldState.eSTATE_HOLD_IN);
			}
			else if (m_PlayerData.wallTime > WALL_MOVE_TIME)
			{
				m_PositionRatio = 1.0f;
				_ChangeState(EHoldState.eSTATE_HOLD);
			}
			else
			{
				_ChangeState(EHoldState.eSTATE_HOLD_OUT);
			}
		}
	}

	void OnDestroy()
	{
		if (m_CountDown != null)
		{
            if (m_CountDown[0] != null && m_CountDown[0].transform.parent.gameObject != null)
            {
                GameObject.Destroy(m_CountDown[0].transform.parent.gameObject);
            }

			for (int i = 0; i < m_CountDown.Length; ++i)
			{
				m_CountDown[i] = null;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PauseManager.IsPause(1022))
		{
			PusherQuestTutorial q = PusherManager.Instance().questTutorial;
			// During this pause, the walls keep moving only in the tutorial's wall-moving step.
			if (q == null || q.state != PusherQuestTutorial.ETutorialQuestState.eSTATE_MOVE_WALL)
			{
				return;
			}
		}

		_UpdateState();
	}
	
	public void Reset()
	{
		// Clears the state and timers without running exit handlers. wallTime and m_CountDownNow
		// are left unchanged.
		m_State          = EHoldState.eSTATE_NONE;
		m_MoveTime       = 0.0f;
		m_Time           = 0.0f;
		m_PositionRatio  = 0.0f;
	}
	
	public void SetHold()
	{
		m_PlayerData.wallTime += WALL_HOLD_TIME;
		switch(m_State)
		{
		case EHoldState.eSTATE_NONE:
			if (m_MoveTime <= 0.0f)
			{
				// A fresh start from NONE adds 3 s of movement on top of the 30 s, so wallTime
				// grows by 33 s in total: 1.5 s moving in, 30 s held from 31.5 down to 1.5, and
				// 1.5 s moving out.
				m_MoveTime = WALL_MOVE_TIME * 2.0f;
				m_PlayerData.wallTime += WALL_MOVE_TIME * 2.0f;
			}
			_ChangeState(EHoldState.eSTATE_HOLD_IN);
			break;
		case EHoldState.eSTATE_HOLD_IN:
			break;
		case EHoldState.eSTATE_HOLD:
			break;
		case EHoldState.eSTATE_HOLD_OUT:
			// m_Time is how long the wall has already been fading out, so setting m_MoveTime to
			// 1.5 + m_Time restarts the rise at the same ratio. For example, 0.5 s into the fade,
			// wallTime 1.0 gives sin(π/3) ≈ 0.87, and m_MoveTime 2.0 gives sin(2π/3) ≈ 0.87.
			float nowTime = m_Time;
			m_MoveTime = WALL_MOVE_TIME + nowTime;
			_ChangeState(EHoldState.eSTATE_HOLD_IN);
			m_PlayerData.wallTime -= nowTime;
			break;
		}
	}
	
	public float GetPositionRatio()
	{
		return m_PositionRatio;
	}
	
	// ステートを変更する
	private void _ChangeState(EHoldState state)
	{
		// 前のステートを終了
		_ExitState();
		// 新しいステートに変更
		m_State = state;
		// 新しいステートの初期化
		_InitState();
	}
	
	// ステートの初期化
	private void _InitState()
	{
		// 計測時間
		m_Time = 0.0f;
		
		switch(m_State)
		{
		case EHoldState.eSTATE_HOLD_IN:
			_InitStateHoldIn();
			break;
		case EHoldState.eSTATE_HOLD:
			_InitStateHold();
			break;
		case EHoldState.eSTATE_HOLD_OUT:
			_InitStateHoldOut();
			break;
		}
	}
	
	// ステートの終了
	private void _ExitState()
	{
		switch(m_State)
		{
		case EHoldState.eSTATE_HOLD_IN:
			_ExitStateHoldIn();
			break;
		case EHoldState.eSTATE_HOLD:
			_ExitStateHold();
			break;
		case EHoldState.eSTATE_HOLD_OUT:
			_ExitStateHoldOut();
			break;
		}
		
		m_State = EHoldState.eSTATE_NONE;
	}
	
	// ステートの更新
	private void _UpdateState()
	{
		switch(m_State)
		{
		case EHoldState.eSTATE_HOLD_IN:
			_UpdateStateHoldIn();
			break;
		case EHoldState.eSTATE_HOLD:
			_UpdateStateHold();
			break;
		case EHoldState.eSTATE_HOLD_OUT:
			_UpdateStateHoldOut();
			break;
		}
		// m_Time is added after the state update, and _InitState zeroes it, so it holds the
		// seconds spent in the current state.
		m_Time += Time.deltaTime;
	}
	
	// 最初の状態を初期化
	private void _InitStateHoldIn()
	{

	}
	// 最初の状態を終了
	private void _ExitStateHoldIn()
	{

	}
	// 最初の状態を更新
	private void _UpdateStateHoldIn()
	{
		if (m_MoveTime > WALL_MOVE_TIME)
		{
			// m_MoveTime falls from 3 to 1.5, so the sine input runs from π down to π/2 and the
			// ratio rises from 0 to 1. For example, m_MoveTime 2.25 gives sin(3π/4) ≈ 0.71.
			float sinTime = (float)m_MoveTime / WALL_MOVE_TIME;
			// 値を算出
			m_PositionRatio = Mathf.Sin(sinTime * (Mathf.PI / 2.0f));
		}
		else
		{
            // The arrival sound is skipped only while the tutorial is waiting for coins to fall.
            if (PusherManager.Instance().questTutorial == null)
			{
				SoundCommon.PlaySound(SE_NAME, false);
			}
            else if (PusherManager.Instance().questTutorial != null && PusherManager.Instance().questTutorial.state != PusherQuestTutorial.ETutorialQuestState.eSTATE_FALL_COIN_WAIT)
            {
                SoundCommon.PlaySound(SE_NAME, false);
            }
			m_MoveTime = 0.0f;
            if (PusherManager.Instance().questTutorial != null && PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_MOVE_WALL)
            {
                PusherManager.Instance().questTutorial.isGoNextState = true;
            }
			_ChangeState(EHoldState.eSTATE_HOLD);
			return;
		}
		
		m_PlayerData.wallTime -= Time.deltaTime;
		m_MoveTime            -= Time.deltaTime;
	}
	// 保持中を初期化
	private void _InitStateHold()
	{

	}
	// 保持中を終了
	private void _ExitStateHold()
	{
		m_CountDownNow = false;
	}
	// 保持中を更新
	private void _UpdateStateHold()
	{
		float oldTime = m_PlayerData.wallTime;
		
		if (m_PlayerData.wallTime > WALL_MOVE_TIME)
		{
			m_PositionRatio = 1.0f;
		}
		else
		{
			_ChangeState(EHoldState.eSTATE_HOLD_OUT);
			return;
		}
		
		m_PlayerData.wallTime -= Time.deltaTime;

		_UpdateWallCountDown(oldTime);
	}
	// 最後の状態を初期化
	private void _InitStateHoldOut()
	{
		
	}
	// 最後の状態を終了
	private void _ExitStateHoldOut()
	{
	
	}
	// 最後の状態を更新
	private void _UpdateStateHoldOut()
	{
		if (m_PlayerData.wallTime > 0.0f)
		{
			// wallTime falls from 1.5 to 0, so the ratio drops from sin(π/2) = 1 to 0.
			float sinTime = (float)m_PlayerData.wallTime / WALL_MOVE_TIME;
			// 値を算出
			m_PositionRatio = Mathf.Sin(sinTime * (Mathf.PI / 2.0f));
		}
		else
		{
			// This returns the state to NONE. The decrement below still runs once, so wallTime
			// ends slightly below 0.
			_ExitState();
		}
		
		m_PlayerData.wallTime -= Time.deltaTime;
	}

	private void _UpdateWallCountDown(float oldTime)
	{
		// The countdown switches on once wallTime is 6.6 s or less. It switches off again above
		// 6.5 s, which happens when SetHold extends the time.
		if (m_PlayerData.wallTime <= 6.6f && m_CountDownNow == false)
		{
			m_CountDownNow = true;
		}
		else if (m_PlayerData.wallTime > WALL_MOVE_TIME + WALL_COUNT_DOWN && m_CountDownNow == true)
		{
			m_CountDownNow = false;
		}

		if (m_CountDownNow && ((int)oldTime) != ((int)m_PlayerData.wallTime))
		{
			// A digit appears each time wallTime crosses a whole second. For example, going from
			// 6.02 to 5.98 gives (int)(6.02 − 1.5) = 4, the fifth object, and crossing 2.0 gives
			// index 0.
			float num = oldTime - WALL_MOVE_TIME;
			int iNum = (int)num;
			m_CountDown[iNum].SetActive(true);
			Animation anim = m_CountDown[iNum].transform.Find("count_down_a").GetComponent<Animation>();
			anim.Play();
		}
	}
}
