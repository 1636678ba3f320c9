/*
 * Reads a quick swipe on a UI object as up, down, right or left. OnPress stores the pointer's
 * world position at press and release. A release within 0.2 s calls _SetFlickDir, which sets
 * flickDir from the swipe angle if the pointer moved over 0.5 units. The direction stays set until
 * ResetFlickDir clears it.
 */
using UnityEngine;

public class FlickObject : CommonButton
{
	//--------------------------------------------------
	//Data

	public enum EFlickDirType
	{
		eTYPE_NONE = -1,

		eTYPE_UP = 0,
		eTYPE_DOWN,
		eTYPE_RIGHT,
		eTYPE_LEFT,

		eTYPE_NUM,
	}

	private Vector3 m_PressedPos;
	private Vector3 m_ReleasedPos;

	private EFlickDirType m_FlickDir;

	//--------------------------------------------------
	//Method
	public EFlickDirType flickDir
	{
		get{ return m_FlickDir; }
	}

	protected override void Awake()
	{
		m_IsTap = false;
		m_IsPressed = false;
		m_PressedTime = 0.0f;
		m_IsColliEnable = true;
		ResetFlickDir();
	}

	public void ResetFlickDir()
	{
		m_PressedPos = new Vector3();
		m_ReleasedPos = new Vector3();
		m_FlickDir = EFlickDirType.eTYPE_NONE;
	}

	private void _SetFlickDir()
	{
		float distance = Vector3.Distance( m_PressedPos, m_ReleasedPos );

		// Each direction covers a 60° sector centred on its axis; swipes in the 30° gaps between
		// sectors leave the direction unchanged. Example: dx 1, dy 1 gives 45°, so no direction;
		// dx 0, dy 1 gives 90°, so up.
		if( distance > 0.5f )
		{
			double x = m_ReleasedPos.x - m_PressedPos.x;
			double y = m_ReleasedPos.y - m_PressedPos.y;

			double rad = System.Math.Atan2( y, x );

			double ang = rad * 180.0f / System.Math.PI;

			if( ang > 60.0f && ang < 120.0f )
			{
				m_FlickDir = EFlickDirType.eTYPE_UP;
			}
			else if( ang > -120.0f && ang < -60.0f )
			{
				m_FlickDir = EFlickDirType.eTYPE_DOWN;
			}
			else if( ang > -30.0f && ang < 30.0f )
			{
				m_FlickDir = EFlickDirType.eTYPE_RIGHT;
			}
			else if( ang > 150.0f || ang < -150.0f )
			{
				m_FlickDir = EFlickDirType.eTYPE_LEFT;
			}
		}
	}

	private void OnPress( bool isDown )
	{
		if( isDown )
		{
			m_PressedPos = _GetPosition();
			m_IsPressed = true;
		}
		else
		{
			m_ReleasedPos = _GetPosition();

			if( m_PressedTime < 0.2f )
			{
				_SetFlickDir();
			}

			m_IsPressed = false;
			m_PressedTime = 0.0f;
		}
	}

	private void Update()
	{	
		if( m_IsPressed )
		{
			m_PressedTime += Time.deltaTime;
		}

		_UpdateButtonEnable();
	}

	private Vector3 _GetPosition()
	{
		// Falls back to the result screen's camera when the menu camera is not found.
		GameObject obj = GameObject.Find( "menu_UI Root (2D)/Camera" );
		
		if( obj == null )
		{
			obj = GameObject.Find( "result_UI Root (2D)/Camera2D" );
		}
		
		Camera camera = obj.GetComponent<Camera>();
		Vector3 pos = camera.ScreenToWorldPoint( Input.mousePosition );
		
		return pos;
	}
}
