/// <summary>
/// お知らせ情報保持
/// </summary>
public class NewInfoData : InfoData
{
	#region PUBLIC METHOD

	/// <summary>
	/// The base fields and linkInfoID are copied.
	/// </summary>
	public NewInfoData Copy()
	{
		return 
			new NewInfoData()
			{
				title		= this.m_Title,
				year		= this.m_Year,
				month		= this.m_Month,
				day			= this.m_Day,
				hour		= this.m_Hour,
				minute		= this.m_Minute,
				second		= this.m_Second,
				priority	= this.m_Priority,
				linkType	= this.m_LinkType,
				linkInfoID	= this.m_LinkInfoID
			};
	}

	#endregion
}
