/*
 * Keeps login bonus state: the last bonus time, saved and loaded through McPrefs under one key,
 * plus three BonusData lists for the full schedule, today and the next day. CreateLoginBonusData
 * must run before any Add method, since the lists start null. IsExistNextBonus decides whether a
 * bonus can still follow, by comparing the local clock with endDate and the 5 o'clock hour in
 * LOGIN_BONUS_TIME.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログインボーナスデータ
/// </summary>
public class LoginBonusData
{
	// ログインボーナス総数
	private const int LOGIN_BONUS_NUM = 15;

	// ログインボーナス取得時間
	public const string LOGIN_BONUS_TIME = "05:00:00";

	// ログインボーナス取得時間の初期値
	public const string LOGIN_INIT_TIME = "1970/01/01,00:00:00";

	// ボーナスアイテムのタイプ
	public enum EBonusItemType
	{
		eTYPE_NONE = 0,

		eTYPE_ITEM,             // アイテム
		eTYPE_CARD,             // カード

		eTYPE_NUM
	}

	// ログインボーナスデータ
	public struct BonusData
	{
		public EBonusItemType itemType;                 // アイテムのタイプ
		public int itemID;                              // アイテムのID
		public int num;                                 // アイテムの数
	}
	/// <summary>
	/// Null until CreateLoginBonusData allocates it, so bonusDataList can return null before that
	/// call.
	/// </summary>
	private List <BonusData> m_BonusDataList;			// ログインボーナスリスト

	private List<BonusData> m_TodayBonusData;       // 今日のログインボーナスデータリスト
	private List<BonusData> m_NextBonusData;        // 明日のログインボーナスデータリスト
	private int m_Day;                               // ログインボーナス開始日
	private int m_MaxDay;                            // ログインボーナス終了日
	private int m_MaxPageNum;						// ログインボーナスページ数
	private string m_LastBonusTime;                 // 最後にボーナスをGETした時間
	private string m_TitleText;                     // タイトル文章
	private string m_StartDate;                     // 開始日時
	private string m_EndDate;                       // 終了日時


	//----------------------------------------------------------------------
	// プロパティ
	//----------------------------------------------------------------------
	/// <summary>
	/// 日数にあったログインボーナスリストを取得
	/// </summary>
	public List <BonusData> bonusDataList
	{
		get { return m_BonusDataList; }
	}
	/// <summary>
	/// 今日のログインボーナスデータリストを取得
	/// </summary>
	public List<BonusData> todayBonusData
	{
		get { return m_TodayBonusData; }
	}

	/// <summary>
	/// 明日のログインボーナスデータリストを取得
	/// </summary>
	public List<BonusData> nextBonusData
	{
		get { return m_NextBonusData; }
	}

	/// <summary>
	/// ログインボーナス開始日を取得・設定
	/// </summary>
	public int day
	{
		set { m_Day = value; }
		get { return m_Day; }
	}

	/// <summary>
	/// ログインボーナス終了日を取得・設定
	/// </summary>
	public int maxDay
	{
		set { m_MaxDay = value; }
		get { return m_MaxDay; }
	}

	/// <summary>
	/// ログインボーナスページ数を取得・設定
	/// </summary>
	public int maxPageNum
	{
		set { m_MaxPageNum = value; }
		get { return m_MaxPageNum; }
	}

	/// <summary>
	/// 最後にログインボーナスを受け取った日時を取得・設定
	/// </summary>
	public string lastBonusTime
	{
		set { m_LastBonusTime = value; }
		get { return m_LastBonusTime; }
	}

	/// <summary>
	/// タイトル文章を取得・設定
	/// </summary>
	public string titleText
	{
		set { m_TitleText = value; }
		get { return m_TitleText; }
	}

	/// <summary>
	/// 開始日時を取得・設定
	/// </summary>
	public string startDate
	{
		set { m_StartDate = value; }
		get { return m_StartDate; }
	}

	/// <summary>
	/// 終了日時を取得・設定
	/// </summary>
	public string endDate
	{
		set { m_EndDate = value; }
		get { return m_EndDate; }
	}


	//----------------------------------------------------------------------
	// メソッド
	//----------------------------------------------------------------------
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public LoginBonusData()
	{
		m_Day = 0;
		m_MaxDay	= 0;
		m_MaxPageNum = 0;
		// Uses the same "yyyy/MM/dd,HH:mm:ss" layout that IsExistNextBonus formats the current
		// time with.
		m_LastBonusTime = LOGIN_INIT_TIME;
		m_TitleText = string.Empty;
		m_StartDate = string.Empty;
		m_EndDate = string.Empty;
	}

	/// <summary>
	/// ログインボーナスの情報をリセット
	/// </summary>
	public void Reset()
	{
		m_LastBonusTime = LOGIN_INIT_TIME;
	}

	/// <summary>
	/// データのロード
	/// </summary>
	public void Load()
	{
		// A missing key falls back to LOGIN_INIT_TIME, the same value the constructor and Reset
		// set.
		m_LastBonusTime = McPrefs.GetString("PlayerLastBonusTime", LOGIN_INIT_TIME);
	}

	/// <summary>
	/// データのセーブ
	/// </summary>
	public void Save()
	{
		McPrefs.SetString("PlayerLastBonusTime", m_LastBonusTime);
	}

	/// <summary>
	/// ログインボーナスデータリストを作成
	/// </summary>
	public void CreateLoginBonusData()
	{
		// Each call replaces all three lists, so entries added earlier are dropped.
		m_BonusDataList	= new List<BonusData>();
		m_TodayBonusData	= new List<BonusData>();
		m_NextBonusData	= new List<BonusData>();
	}

	/// <summary>
	/// ログインボーナスデータリストを追加
	/// </summary>
	/// <param name="bonusData">ログインボーナスデータ</param>
	public void AddLoginBonusList(BonusData bonusData)
	{
		// Add on a list that CreateLoginBonusData has not created throws NullReferenceException.
		m_BonusDataList.Add(bonusData);
	}

	/// <summary>
	/// 今日のログインボーナスデータリストを追加
	/// </summary>
	/// <param name="bonusData">ログインボーナスデータ</param>
	public void AddTodayBonusData(BonusData bonusData)
	{
		m_TodayBonusData.Add(bonusData);
	}

	/// <summary>
	/// 明日のログインボーナスデータリストを追加
	/// </summary>
	/// <param name="bonusData">ログインボーナスデータ</param>
	public void AddNextBonusData(BonusData bonusData)
	{
		m_NextBonusData.Add(bonusData);
	}

	/// <summary>
	/// 配布期間を過ぎていないかを取得
	/// </summary>
	/// <returns>true:存在する| false:存在しない</returns>
	public bool IsExistNextBonus()
	{
		// 現在の日時
		string nowDateTime = System.DateTime.Now.ToString("yyyy/MM/dd,HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		// The comma in the format splits date from time. InvariantCulture keeps '/' as the date
		// separator, so the '/' split below gets exactly three parts.
		string[] nowDateTimeSplit = nowDateTime.Split(new char[] { ',' });

		string[] nowDateSplit = nowDateTimeSplit[0].Split(new char[] { '/' });
		string[] nowTimeSplit = nowDateTimeSplit[1].Split(new char[] { ':' });

		// 終了日時
		string[] endDateSplit = endDate.Split(new char[] { '-' });

		// 年月日
		int nowYear		= Utility.ConvertStringToInt(nowDateSplit[0]);
		int nowMonth	= Utility.ConvertStringToInt(nowDateSplit[1]);
		int nowDay = Utility.ConvertStringToInt(nowDateSplit[2]);
		int nowHour = Utility.ConvertStringToInt(nowTimeSplit[0]);
		int endYear = Utility.ConvertStringToInt(endDateSplit[0]);
		int endMonth	= Utility.ConvertStringToInt(endDateSplit[1]);
		int endDay		= Utility.ConvertStringToInt(endDateSplit[2]);

		// 年チェック
		if (nowYear > endYear) {
			return false;
		}
		else if (nowYear < endYear) {
			return true;
		}

		// 月チェック
		if (nowMonth > endMonth) {
			return false;
		}
		else if (nowMonth < endMonth) {
			return true;
		}

		// 日付チェック
		if (nowDay > endDay) {
			return false;
		}
		else if (nowDay < (endDay-1)) {
			return true;
		}

		// ログインボーナスの付与時間を取得
		string[] loginBonusTimeSplit	= LOGIN_BONUS_TIME.Split(new char[] { ':' });
		// Only the hour part of LOGIN_BONUS_TIME is read, which is 5. Minutes and seconds are
		// ignored on both sides.
		int loginBonusTime = Utility.ConvertStringToInt(loginBonusTimeSplit[0]);

		// 日付がただしいかをチェック
		if (nowDay == endDay) {
			return false;
		}

		// 時刻をチェック
		else if (nowHour < loginBonusTime) {
			return true;
		}

		// 配布期間が過ぎている
		return false;
	}
}
