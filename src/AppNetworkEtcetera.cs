/*
 * Wraps the EtceteraAndroid plugin for alerts and a reference-counted progress dialog; the
 * language, localized string, prompt, web, mail and SMS members are empty stubs that return empty
 * strings or false.
 */
using UnityEngine;

public class AppNetworkEtcetera {
	private	const	int				INDICATOR_TEXT			=	200039;	
	
	#region[ ■ Work Params About AppNetworkEtcetera ■ ]
	/// <summary>
	/// Number of ShowActive calls not yet matched by HideActiveView.
	/// </summary>
	private	int		m_AndroidIndicator;
	#endregion
	
	#region[ - Method - ]
	
	public string GetCurrentLanguage()
	{
		string language = string.Empty;
		return language;
	}
	
	public string GetLocalizedString(string key, string defaultValue)
	{
		string localizedString = string.Empty;
		return localizedString;
	}
	
	// alert
	public void ShowAlertWithTitleMessageAndButtons(string title, string message, string[] buttons)
	{
		// Exactly two entries give a two-button alert; any other length uses only buttons[0], so
		// the array needs at least one element.
		if( buttons.Length == 2 )
			EtceteraAndroid.showAlert( title, message, buttons[0], buttons[1]);
		else
			EtceteraAndroid.showAlert( title, message, buttons[0]);
	}
	   
	public void ShowPromptWithOneField(string title, string message, string placeHolder, bool autocomplete)
	{
	}
	
	public void ShowPromptWithTwoTwoFields(string title, string message, string placeHolder1, string placeHolder2, bool autocomplete)
	{
	}
	
	// web/email/sms
	public void ShowWebPage(string url, bool showControls)
	{
	}
	
	public bool IsEmailAvailable()
	{
		bool available = false;
		return available;
	}
	
	public bool IsSMSAvailable()
	{
		bool available = false;
		return available;
	}
	
	public void ShowMailComposer(string toAddress, string subject, string body, bool isHTML)
	{
	}
	
	public void ShowSMSComposer(string body)
	{
	}
	
	// indicator
	public void ShowActive(){
		// Only the outermost of nested calls opens the dialog; for example, Show, Show, Hide
		// leaves the count at 1 and the dialog visible until the second Hide.
		if( this.m_AndroidIndicator == 0 ) EtceteraAndroid.showProgressDialog( "", TextData.GetTextByID(INDICATOR_TEXT) );
		this.m_AndroidIndicator++;
	}
	public void HideActiveView(){
		this.m_AndroidIndicator--;
		if( this.m_AndroidIndicator == 0 ) EtceteraAndroid.hideProgressDialog();
	}
	public void ShowBezelActivityViewWithLabel(string label)
	{
	}
	#endregion
}
