/*
 * Holds one event's area, ID, type, new flag, remaining minutes and banner, and turns the
 * remaining minutes into a display unit and a number in that unit. GetRemainingType and
 * GetRemainingTime use the same day and hour thresholds, so the unit from one matches the value
 * from the other.
 */
using UnityEngine;

/// <summary>
/// イベント情報格納.
/// </summary>
public class EventInfo
{
	/// <summary>
	/// Unit a remaining-time value is shown in; eTYPE_NUM counts the real units.
	/// </summary>
	public enum ETimeType {
		eTYPE_NONE = -1,
		eTYPE_DAY,
		eTYPE_HOUR,
		eTYPE_MINUTE,	
		
		eTYPE_NUM,
	};
	
	private int m_AreaID;				// エリアID.
	private int m_EventID;				// イベントID.
	private EventData.EEventType m_EventType;		// イベントタイプ.
	private bool m_IsNew;				// 新着.
	/// <summary>
	/// Starts at -1 from the constructor until a caller sets it.
	/// </summary>
	private int m_RestMinutes;			// 残り時間.
	private BannerData m_BannerData;	// バナー情報.
	

	/// <summary>
	/// Constructor.
	/// </summary>
	public EventInfo() {
		m_AreaID		= -1;
		m_EventID		= -1;
		m_EventType		= EventData.EEventType.eTYPE_NONE;
		m_IsNew			= false;
		m_RestMinutes	= -1;
		m_BannerData    = null;
	}

	public int areaID
	{
		get { return m_AreaID; }
		set { m_AreaID = value; }
	}

	public int eventID
	{
		get { return m_EventID; }
		set { m_EventID = value; }
	}

	public EventData.EEventType eventType
	{
		get { return m_EventType; }
		set { m_EventType = value; }
	}

	public bool isNew
	{
		get { return m_IsNew; }
		set { m_IsNew = value; }		
	}

	public int restMinutes
	{
		get { return m_RestMinutes; }
		set { m_RestMinutes = value; }
	}

	public BannerData bannerData
	{
		get { return m_BannerData; }
		set { m_BannerData = value; }
	}
	
	/// <summary>
	/// 残り表示タイプを取得.
	/// </summary>
	/// <returns>表示タイプ.</returns>
	public ETimeType GetRemainingType(){
		// 残り表示を決定
		ETimeType timeType = ETimeType.eTYPE_NONE;	
		
		// Integer division, so 1440 minutes or more counts as days, e.g. 3000 minutes gives 2 and
		// selects eTYPE_DAY.
		int remainingDay = m_RestMinutes / 60 / 24;
		if(remainingDay > 0){
			timeType = ETimeType.eTYPE_DAY;			
		}
		else{
			int remainingHour = m_RestMinutes / 60;			
			if(remainingHour > 0){
				timeType = ETimeType.eTYPE_HOUR;				
			}
			else{
				// Anything under 60 minutes lands here, including the -1 default and other
				// negative values.
				timeType = ETimeType.eTYPE_MINUTE;
			}
		}
		return timeType;
	}
	
	/// <summary>
	/// 残り時間を取得.
	/// </summary>
	/// <returns>残り時間.</returns>
	public int GetRemainingTime(){
		// 残り表示を決定
		int rest = 0;	
		
		int remainingDay = m_RestMinutes / 60 / 24;
		if(remainingDay > 0){
			// Caps the day count at 99, e.g. 200000 minutes is 138 days but returns 99.
			if(remainingDay > 99){
				remainingDay = 99; // 0 ~ 99の範囲で設定.
			}
			rest = remainingDay;
		}
		else{
			int remainingHour = m_RestMinutes / 60;			
			if(remainingHour > 0){
				if(remainingHour > 24){
					remainingHour = 24; // 0 ~ 24の範囲で設定.
				}
				rest = remainingHour;
			}
			else{
				// Under an hour the raw minutes are returned, e.g. 45 gives 45; the -1 default
				// comes back as -1.
				rest = m_RestMinutes;
			}
		}
		return rest;
	}


	/// <summary>
	/// バナー指定確認.
	/// </summary>
	/// <returns>true バナー画像を利用した表示.</returns>
	public bool IsNeedBanner() {
		// Reads m_BannerData, which the constructor leaves null, so bannerData must be assigned
		// before this is called.
		if (m_BannerData.spriteName != null && m_EventType == EventData.EEventType.eTYPE_TUNNEL) {
			return true;
		}

		return false;
	}

}
