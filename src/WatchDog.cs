/*
 * Detects changes to the device clock by two checks. One compares local Unix time with a time
 * fetched over HTTP; the other makes sure local ticks never move backward from a saved stamp. Each
 * check raises its own error count and sets the cheat flag. Counts, flag and last-ticks stamp live
 * in McPrefs: Start loads them, Save writes them, and Clear resets only the flag.
 * GetCurrentServerTime is a coroutine the caller must start; IsDone is false during the request
 * and true again on every exit path.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Security.Cryptography;

/// <summary>
/// WatchDog
/// </summary>
public class WatchDog : MonoBehaviour
{
	/// <summary>
	/// WAIT_TIME is the number of seconds without download progress before giving up. TOLERANCE is
	/// the number of seconds added to the measured request time when the clocks are compared.
	/// </summary>
	const float WAIT_TIME 							= 20.0f;		//サーバー通信余裕時間
	const long TOLERANCE							= 180;			//通信時間誤差
	const int TICKS_RATE							= 10000000;
	
	/// <summary>
	/// McPrefs keys. A long value is split across key + "_LowValue" and key + "_HighValue".
	/// </summary>
	const string WATCHDOG_INIT_TICKS				= "WatchDogInitTicks";
	const string WATCHDOG_LAST_TICKS				= "WatchDogLastTicks";
	const string WATCHDOG_CURRENT_ERROR				= "WatchDogCurrentError";
	const string WATCHDOG_ELAPSED_ERROR				= "WatchDogElapsedError";
	const string WATCHDOG_CHEAT_FLAG				= "WatchDogCheatFlag";

	const string WATCHDOG_SERVER_URL				= "http://ntp-a1.nict.go.jp/cgi-bin/jst";
	const string WATCHDOG_SERVER_URL2				= "http://ntp-b1.nict.go.jp/cgi-bin/jst";	//サブサーバー
	
	private static WatchDog m_Instance				= null;
	private static System.DateTime UNIX_EPOCH  		= new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
	
	private int m_CurrentTimeErrorCount				= 0;			//現在時刻取得エラー回数
	private int m_ElapsedTimeErrorCount				= 0;			//経過時間取得エラー回数
	private bool m_IsCheat							= false;	
	private bool m_IsDone							= false;
	private long m_ServerTime						= 0;			//サーバから取得した時間
	private long m_ToleranceTime					= 0;			//各種時間誤差
	
	//--------------------------------------------------------
	// プロパティ
	//--------------------------------------------------------
	public bool IsCheat
	{
		get { return m_IsCheat; }	
	}
	
	public bool IsDone
	{
		get { return m_IsDone; }	
	}
	
	public int CurrentTimeErrorCount
	{
		get { return m_CurrentTimeErrorCount; }	
	}
	
	public int ElapsedTimeErrorCount
	{
		get { return m_ElapsedTimeErrorCount; }	
	}
	
	//--------------------------------------------------------
	// クリア
	//--------------------------------------------------------
	public void Clear()
	{
		m_IsCheat = false;
		McPrefs.SetInt(WATCHDOG_CHEAT_FLAG, m_IsCheat ? 1 : 0);
	}
	
	//--------------------------------------------------------
	// 保存
	//--------------------------------------------------------
	private void SetLong(string key,long val)
	{
		// Stores a long in two int prefs: bits 1–31 go to the low entry and bits 32–63 to the high
		// one, so bit 0 is dropped. For example 11 is stored as low 5, high 0, and GetLong returns
		// 10.
		McPrefs.SetInt(key + "_LowValue" ,(int)((val >> 1) & 0x7FFFFFFF));
		McPrefs.SetInt(key + "_HighValue",(int)((val >> 32)& 0xFFFFFFFF));
	}
	
	//--------------------------------------------------------
	// 読み込み
	//--------------------------------------------------------
	private long GetLong(string key)
	{
		// Puts the two ints back by shifting them into place; missing entries read as 0.
		ulong val = ((ulong)McPrefs.GetInt(key + "_HighValue",0)) << 32;
		val |= ((ulong)McPrefs.GetInt(key + "_LowValue",0)) << 1;

		return (long)val;
	}
	
	//--------------------------------------------------------
	// インスタンス取得
	//--------------------------------------------------------
	public static WatchDog Instance()
	{
		// Looks up the component on a scene object named "watchdog" and returns null while no such
		// object exists, so the lookup is retried on each call until it succeeds.
		if( m_Instance == null ){
			GameObject obj = GameObject.Find( "watchdog" );
			if( obj != null ){
				m_Instance = obj.GetComponent<WatchDog>();
			}
		}
		return m_Instance;
	}
	
	//--------------------------------------------------------
	// 初期化
	//--------------------------------------------------------
	void Awake ()
	{
		Instance();
		m_IsCheat = false;
		// IsDone starts true so code polling it does not wait before any request is made. Start
		// then reloads the cheat flag over this false.
		m_IsDone = true;
	}
	
	//--------------------------------------------------------
	// 起動時にセットする
	//--------------------------------------------------------
	void Start () 
	{	
		//存在しない場合は取得開始時刻をセットする
		if(!McPrefs.HasKey(WATCHDOG_INIT_TICKS))
		{
			// When no entry exists under the init key, both the init and last stamps are seeded
			// with the current local ticks.
			SetLong(WATCHDOG_INIT_TICKS,System.DateTime.Now.Ticks);
			SetLong(WATCHDOG_LAST_TICKS,System.DateTime.Now.Ticks);
		}
		
		m_CurrentTimeErrorCount 		= McPrefs.GetInt(WATCHDOG_CURRENT_ERROR,0);				//現在時刻取得エラー回数読み込み
		m_ElapsedTimeErrorCount			= McPrefs.GetInt(WATCHDOG_ELAPSED_ERROR,0);				//経過時間取得エラー回数読み込み
		m_IsCheat						= McPrefs.GetInt(WATCHDOG_CHEAT_FLAG,0)==0?false:true;	//不正フラグ読み込み
	}

	//--------------------------------------------------------
	// 保存処理
	//--------------------------------------------------------
	public void Save()
	{		
		//最終取得時間セーブ
		McPrefs.SetInt(WATCHDOG_CURRENT_ERROR,m_CurrentTimeErrorCount);
		McPrefs.SetInt(WATCHDOG_ELAPSED_ERROR,m_ElapsedTimeErrorCount);
		// Refreshing the last stamp here makes the next CheckElapsedTime compare against this
		// moment.
		SetLong(WATCHDOG_LAST_TICKS,System.DateTime.Now.Ticks);
		McPrefs.SetInt(WATCHDOG_CHEAT_FLAG, m_IsCheat ? 1 : 0);
		
		Debug.Log("SYSTEM : " + System.DateTime.Now.Ticks);
		Debug.Log("LOCAL  : " + GetLong(WATCHDOG_LAST_TICKS));
	}
	
	//--------------------------------------------------------
	// サーバーからの時間取得
	//--------------------------------------------------------
	public IEnumerator GetCurrentServerTime()
	{
		float waitTime 				= WAIT_TIME;
		float beforeProgress		= 0;
		
		bool timeOut				= false;
	
		long checkStartTime 		= GetUnixTime(System.DateTime.Now);	//チェック開始時間取得
	
		ConnectDialog.Instance().ConnectStart();	

		m_IsDone					= false;
		m_ServerTime 				= 0;
		m_ToleranceTime				= 0;
		
		//時刻サーバー接続
		WWW www;
		
		// Picks one of the two servers with equal odds, since Range with int arguments leaves out
		// the upper bound.
		if(UnityEngine.Random.Range(0, 2) == 0)		
		{
			//時間サーバーより時刻取得
			www 					= new WWW(WATCHDOG_SERVER_URL);
			Debug.Log("NTP Server 1");
		}
		else
		{
			//時間サーバーより時刻取得
			www 					= new WWW(WATCHDOG_SERVER_URL2);
			Debug.Log("NTP Server 2");
		}
	
		//サーバりの応答待ち続けるループ
		//タイムアウト時間を超えると止める
		while(!www.isDone && !timeOut)
		{
			//時刻
			if(beforeProgress != www.progress)
			{
				//進んでたら初期化
				beforeProgress	= www.progress;
				// The countdown restarts whenever progress changes, so a download times out only
				// after 20 seconds with no progress at all.
				waitTime 		= WAIT_TIME;
			}
			else
			{
				//待ち時刻チェック
				waitTime		-= Time.deltaTime;
				timeOut 		= (waitTime < 0);
			}

			// Yielding a value that is not a yield instruction resumes the coroutine on the next
			// frame.
			yield return false;
		}
	
		//タイムアウトしてたら処理を抜け現在時刻書き込みしない
		if(timeOut)
		{
			//www解放
			www 					= null;
			// On timeout, network error or parse failure the coroutine ends with m_ServerTime
			// still 0, so CheckCurrentTime then does nothing.
			m_IsDone				= true;
		
			ConnectDialog.Instance().ConnectEnd();
			ConnectDialog.Instance().Reset();
			
			yield break;
		}
	
	
		//エラーだったら処理しない
		if(!string.IsNullOrEmpty(www.error))
		{
			//www解放
			www.Dispose();
			www 					= null;
			
			m_IsDone				= true;
		
			ConnectDialog.Instance().ConnectEnd();
			ConnectDialog.Instance().Reset();
			
			yield break;
		}
	
		//返ってきた文字列から時間取得
		//テキストをダウンロードしてJSTの時刻を取得日付時刻オブジェクト生成
		double serverTime;
		try
		{
			// Takes the text between "<BODY>", plus one more character, and "</BODY>", and parses
			// it with the invariant culture. A missing tag or a bad number throws and lands in the
			// catch.
			int strstart 			= www.text.IndexOf("<BODY>") + "<BODY>".Length + 1;
			int strlength 			= www.text.IndexOf("</BODY>") - strstart;
			string stim 			= www.text.Substring(strstart, strlength);
			serverTime 				= double.Parse(stim, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch
		{
			//www解放
			www.Dispose();
			www 					= null;
			
			m_IsDone				= true;
			
			ConnectDialog.Instance().ConnectEnd();
			ConnectDialog.Instance().Reset();
			
			yield break;
		}
	
		//秒未満を切り捨て
		serverTime 					= System.Math.Floor(serverTime);
		m_ServerTime				= System.Convert.ToInt64(serverTime);

		// The allowed drift is the request's round-trip time in seconds plus 180, so a 2-second
		// request gives 182. Local times go through GetUnixTime, which converts to UTC and
		// truncates to whole seconds since 1970.
		m_ToleranceTime				= GetUnixTime(System.DateTime.Now) - checkStartTime + TOLERANCE;
		
		//時刻チェック
		CheckCurrentTime();
		
		Debug.Log(System.DateTime.Now.Ticks + " Server Time Check Done !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		Debug.Log("Tolerance  = " + m_ToleranceTime);		
		Debug.Log("ServerTime = " + m_ServerTime);
		Debug.Log("Local Time = " + GetUnixTime(System.DateTime.Now));
	
		//www解放
		www.Dispose();
		www 					= null;
		
		m_IsDone				= true;
		
		ConnectDialog.Instance().ConnectEnd();
	
	
		ConnectDialog.Instance().Reset();
	}
	
	//--------------------------------------------------------
	/// 現在時刻変更チェック
	//--------------------------------------------------------
	public void CheckCurrentTime()
	{
		if(m_ServerTime != 0)
		{
			// Flags a cheat when local Unix time differs from the server time by more than the
			// tolerance in either direction. With a tolerance of 182, a 200-second gap counts and
			// a 150-second gap does not. Nothing happens while no server time has been fetched.
			if(Math.Abs(m_ServerTime - GetUnixTime(System.DateTime.Now)) > m_ToleranceTime)
			{
				//不正カウント処理
				m_CurrentTimeErrorCount++;
				m_IsCheat				= true;
				Debug.LogError("CurrentTimeError : " + m_CurrentTimeErrorCount + "times");
				Debug.LogError(Math.Abs(m_ServerTime - GetUnixTime(System.DateTime.Now)));
				Debug.LogError("Tolerance  = " + m_ToleranceTime);
			}
		}
	}
	
	//--------------------------------------------------------
	/// 経過時間変更チェック
	//--------------------------------------------------------
	public void CheckElapsedTime()
	{
		Debug.Log("SYSTEM : " + System.DateTime.Now.Ticks);
		Debug.Log("LOCAL  : " + GetLong(WATCHDOG_LAST_TICKS));
		
		// Ticks below the saved stamp mean the clock moved backward since the last save or check.
		// The stored stamp has bit 0 cleared, so it is never above the time that was saved. The
		// stamp is overwritten afterwards in either case.
		if(System.DateTime.Now.Ticks - GetLong(WATCHDOG_LAST_TICKS) < 0)
		{
			//不正カウント処理
			m_ElapsedTimeErrorCount++;
			m_IsCheat = true;
			Debug.LogError("ElapsedTimeError : " + m_ElapsedTimeErrorCount + "times");
		}
		
		//経過時間チェック完了で最終取得時間をおしかえ
		SetLong(WATCHDOG_LAST_TICKS,System.DateTime.Now.Ticks);
	}
	
	//--------------------------------------------------------
	// Unix時刻取得
	//--------------------------------------------------------
	private long GetUnixTime(System.DateTime targetTime)
	{
		// UTC時間に変換
		targetTime = targetTime.ToUniversalTime();
	
		// UNIXエポックからの経過時間を取得
		return (long)(targetTime - UNIX_EPOCH).TotalSeconds;
	}
}
