/*
 * Back control for the option and get popups. A press on this object, or the platform back button,
 * plays the cancel sound and, when the parent is named option_top or get_top, asks UIPusherMenu
 * for the top page.
 */
using UnityEngine;

public class UIPusherMenuBackButton : MonoBehaviour
{
	private const string				OPTION_TOP_NAME			= "option_top";
	private const string				GET_TOP_NAME			= "get_top";

	void OnHover( bool isOver )
	{
	}
	void OnPress( bool isPressed )
	{
		if( isPressed == true )
		{
			BackButton();
		}
	}
	void OnClick()
	{
	}

	void BackButton()
	{
		SoundCommon.PlaySound( "sound_sys_cancel", false );

		Transform		trans			= transform.parent;
		switch( trans.name )
		{
		case OPTION_TOP_NAME:		UIPusherMenu.Instance().RequestNextMenu( UIPusherMenu.EPusherMenuType.eTYPE_TOP );			break;
		case GET_TOP_NAME:			UIPusherMenu.Instance().RequestNextMenu( UIPusherMenu.EPusherMenuType.eTYPE_TOP );			break;
		}
	}

	void Update()
	{
		if( Utility.PushBackButton() )
		{
			BackButton();
		}
	}
}
