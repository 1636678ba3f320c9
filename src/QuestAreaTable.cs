/*
 * Fills one quest-area row of a menu table from an area record and one event's info. The
 * constructor keeps the row's GameObject and area record. SetAreaTable stores the event info,
 * writes the area name and remaining time, hides icons according to the event, and copies the area
 * id onto the row's area button. GetTableHeight reads the stored event info, so SetAreaTable must
 * run before it.
 */
using UnityEngine;

public class QuestAreaTable 
{
	/// <summary>
	/// Row heights in layout units; a tunnel event with a banner takes both, 280 + 140 = 420.
	/// </summary>
	private const int AREA_TABLE_HEIGHT = 140;
	private const int BANNER_TABLE_HEIGHT = 280;

	/// エリアテーブルオブジェクト
	private GameObject 		m_TableObject;

	private DatabaseArea		m_AreaData;		///< エリアデータ
	private EventInfo			m_EventInfo;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public QuestAreaTable( GameObject tableObject, DatabaseArea areaData )
	{
		m_TableObject 	= tableObject;
		m_AreaData 		= areaData;
	}
	
	/// \property GameObject tableObject
	/// プロパティ：エリアテーブルオブジェクトプロパティ
	public GameObject tableObject { get { return m_TableObject; } }
	/// \property EventInfo eventInfo
	/// プロパティ：今回のイベント情報リファレンスプロパティ
	public EventInfo eventInfo { get { return m_EventInfo; } }

	/// <summary>
	/// エリアテーブルを設定
	/// </summary>
	public void SetAreaTable( EventInfo eventInfo )
	{
		m_EventInfo = eventInfo;

		MenuUtility.SetText( "area_btn/Label", m_AreaData.areaName, m_TableObject );

		_SetRemainingTime( eventInfo );

		// Icons are only deactivated here and nothing re-enables them: new_icon goes when the
		// event is not new, and again for tunnel or guerrilla events even when new.
		if ( !eventInfo.isNew )
		{
			MenuUtility.SetActive( "area_btn/new_icon", false, m_TableObject );
		}

		if ( eventInfo.eventType == EventData.EEventType.eTYPE_TUNNEL ||
			 eventInfo.eventType == EventData.EEventType.eTYPE_GUERRILLA )
		{
			MenuUtility.SetActive( "area_btn/new_icon", false, m_TableObject );
		}

		// limit_icon stays visible only for tunnel and guerrilla events.
		if ( eventInfo.eventType != EventData.EEventType.eTYPE_TUNNEL &&
			 eventInfo.eventType != EventData.EEventType.eTYPE_GUERRILLA )
		{
			MenuUtility.SetActive( "area_btn/limit_icon", false, m_TableObject );
		}

		MenuPageQuestAreaButton areaButton = m_TableObject.transform.FindChild( "area_btn" ).GetComponent<MenuPageQuestAreaButton>();
		areaButton.areaId = m_AreaData.areaId;
	}

	/// <summary>
	/// テーブルの高さを取得
	/// </summary>
	public int GetTableHeight()
	{
		// A null banner sprite name means no banner; only a tunnel event that has one gets the
		// extra banner height, every other case returns 140.
		if ( m_EventInfo.bannerData.spriteName != null && 
			 m_EventInfo.eventType == EventData.EEventType.eTYPE_TUNNEL)
		{
			return BANNER_TABLE_HEIGHT + AREA_TABLE_HEIGHT;
		}

		return AREA_TABLE_HEIGHT;
	}


	#region Private methods
	/// <summary>
	/// 残り時間を設定
	/// </summary>
	private void _SetRemainingTime( EventInfo eventInfo )
	{
		// Each digit sprite is named "num_g" plus the helper's value for index 1 (font_num10) or
		// index 0 (font_num01); values 2 and 5 give num_g2 and num_g5.
		int remainingTime = eventInfo.GetRemainingTime();

		UISprite num10Sprite = m_TableObject.transform.FindChild( "area_btn/limit_object/font_num10" ).GetComponent<UISprite>();
		UISprite num01Sprite = m_TableObject.transform.FindChild( "area_btn/limit_object/font_num01" ).GetComponent<UISprite>();
		num10Sprite.spriteName = "num_g" + Utility.GetDigitValue( remainingTime, 1 ); 
		num01Sprite.spriteName = "num_g" + Utility.GetDigitValue( remainingTime, 0 ); 

		EventInfo.ETimeType type = eventInfo.GetRemainingType();

		UISprite timeSprite = m_TableObject.transform.FindChild( "area_btn/limit_object/font_time" ).GetComponent<UISprite>();
		// Time types other than day, hour and minute leave the unit sprite unchanged.
		switch ( type )
		{
		case EventInfo.ETimeType.eTYPE_DAY:
			timeSprite.spriteName = "font_day";
			break;
		case EventInfo.ETimeType.eTYPE_HOUR:
			timeSprite.spriteName = "font_hour";
			break;
		case EventInfo.ETimeType.eTYPE_MINUTE:
			timeSprite.spriteName = "font_minute";
			break;
		}
	}
	#endregion
}
