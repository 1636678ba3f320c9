/// <summary>
/// お知らせ情報保持
/// </summary>
public class ManageInfoData : InfoData
{
	/// <summary>
	/// The kind of content an entry carries; eTYPE_NUM counts the kinds.
	/// </summary>
	public enum EInfoDataType
	{
		eTYPE_NONE = 0,
		eTYPE_TEXT,
		eTYPE_BANNER,
		eTYPE_CARD,
		eTYPE_ILLUST,
		eTYPE_WEB,
		eTYPE_NUM
	};

	public enum EInfoAlignType
	{
		eTYPE_NONE = 0,
		eTYPE_CENTER,
		eTYPE_LEFT,
		eTYPE_RIGHT,
		eTYPE_NUM
	};

	#region MEMBER VALUE

	/// <summary>
	/// Defaults to -1. GetManageInfoIndexById matches on this value when resolving info-dialog
	/// links.
	/// </summary>
	private int				m_UniqueId;
	private string			m_Message;
	private string			m_LinkSpriteName;
	private EInfoDataType	m_DataType;
	private EInfoAlignType	m_AlignType;
	/// <summary>
	/// GetPopupInfo returns the first entry in array order with this set.
	/// </summary>
	private	bool			m_PopupFlag;
	private int				m_CardId;

	/// <summary>
	/// パネルのデータ
	/// </summary>
	private BannerData		m_BannerData;

	#endregion MEMBER VALUE

	/// <summary>
	/// The base constructor has already set the shared fields to these same values. m_LinkInfoID is
	/// not set here, so it keeps the base default of 0.
	/// </summary>
	public ManageInfoData()
	{
		m_Title			= string.Empty;
		m_Year			= 1970;
		m_Month			= 1;
		m_Day			= 1;
		m_Hour			= 0;
		m_Minute		= 0;
		m_Second		= 0;
		m_Priority		= 10;
		m_LinkType		= EInfoLinkType.eTYPE_NONE;
		m_UniqueId		= -1;
		m_Message		= null;
		m_LinkSpriteName= null;
		m_DataType		= EInfoDataType.eTYPE_NONE;
		m_AlignType		= EInfoAlignType.eTYPE_NONE;
		m_PopupFlag		= false;
		m_CardId		= -1;
		m_BannerData	= new BannerData();
	}

	#region PROPERTY

	public int uniqueId{
		get{ return m_UniqueId; }
		set{ m_UniqueId = value; }
	}

	public string message{
		get{ return m_Message; }
		set{ m_Message = value; }
	}

	public string linkSpriteName{
		get{ return m_LinkSpriteName; }
		set{ m_LinkSpriteName = value; }
	}

	public EInfoDataType dataType{
		get{ return m_DataType; }
		set{ m_DataType = value; }
	}

	public EInfoAlignType alignType{
		get{ return m_AlignType; }
		set{ m_AlignType = value; }
	}

	public bool popupFlag{
		get{ return m_PopupFlag; }
		set{ m_PopupFlag = value; }
	}

	public int cardId{
		get{ return m_CardId; }
		set{ m_CardId = value; }
	}

	public BannerData bannerData{
		get{ return m_BannerData; }
		set{ m_BannerData = value; }
	}

	#endregion

	#region PUBLIC METHOD

	/// <summary>
	/// Builds a new instance through the property setters. Each listed field, linkInfoID included,
	/// ends up equal to this entry's. GetManageInfoData returns such copies, so edits to them leave
	/// the stored array unchanged.
	/// </summary>
	public ManageInfoData Copy()
	{
		return
			new ManageInfoData()
				{
				title			= this.m_Title,
				year			= this.m_Year,
				month			= this.m_Month,
				day				= this.m_Day,
				hour			= this.m_Hour,
				minute			= this.m_Minute,
				second			= this.m_Second,
				priority		= this.m_Priority,
				linkType		= this.m_LinkType,
				linkInfoID		= this.m_LinkInfoID,
				uniqueId		= this.m_UniqueId,
				message			= this.m_Message,
				linkSpriteName	= this.m_LinkSpriteName,
				dataType		= this.m_DataType,
				alignType		= this.m_AlignType,
				popupFlag		= this.m_PopupFlag,
				cardId			= this.m_CardId,
				bannerData		= this.m_BannerData
			};
	}

	#endregion
}
