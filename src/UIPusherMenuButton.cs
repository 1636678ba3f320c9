/*
 * Opens the pusher menu when pressed, unless the pusher battle is in a win or boss-win event.
 * SetEnable lets UIPusherMenu turn this object's collider off while the menu is shown and back on
 * after it closes.
 */
using UnityEngine;

public class UIPusherMenuButton : MonoBehaviour
{
	private UIPusherMenu			m_Menu;
	private BoxCollider				m_Collider;

	void Awake()
	{
		m_Menu					= UIPusherMenu.Instance();
		m_Collider				= GetComponent<BoxCollider>();
	}
	void Start()
	{
	}
	void Update()
	{
	}

	void OnHover( bool isOver )
	{
	}
	void OnPress( bool isPressed )
	{
		// Acts on press-down only; a release does nothing.
		if( isPressed == true )
		{
			// ボス戦演出中はボタンを見せることはないけどここの判定も一応
			bool			can_open		= true;
			if( PusherManager.Instance().pusherBattle != null )
			{
				if( PusherManager.Instance().pusherBattle.IsWinEvent() )
					can_open					= false;
				else if( PusherManager.Instance().pusherBattle.IsBossWinEvent() )
					can_open					= false;
			}

			if( can_open )
			{
				SoundCommon.PlaySound( "sound_sys_decide", false );

				m_Menu.OpenMenu();
			}
		}
	}
	void OnClick()
	{
	}
	public void SetEnable( bool enable )
	{
		m_Collider.enabled					= enable;
	}
}
