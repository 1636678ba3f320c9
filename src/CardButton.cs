/*
 * Records the button's position when a press begins and clears it on release, so movement since
 * the press can be checked.
 */
using UnityEngine;

public class CardButton : CommonButton
{
	private Vector3 m_PressedPos = Vector3.zero;

	public CardButton()
	{
	}

	/// <summary>
	/// ボタンが動いたかどうか.
	/// </summary>
	public bool IsButtonMoved()
	{
		float dist = Vector3.Distance( m_PressedPos, transform.position );
		// Moves under 0.2 world units count as no movement.
		if( dist < 0.2f ) { return false; }
		return true;
	}

	public new void ResetPressed()
	{
		m_IsPressed = false;
		m_PressedTime = 0;
		m_PressedPos = Vector3.zero;
	}

	void OnPress( bool isDown )
	{
		if( isDown == true )
		{
			m_IsPressed = true;
			m_PressedPos = this.transform.position; 
		} else
		{
			ResetPressed();
		}
	}
}
