/*
 * Shows a pull count as two digit sprites on a gacha button and nudges them while hovered or
 * pressed. SetChoiceNum stores the count and writes "num" plus a digit into each sprite name. It
 * hides the TargetObject10 sprite when its digit is 0, then resets both sprites to the resting
 * pose. Below 10 only TargetObject01 moves, between NormalPosition and PressedPosition; from 10 up
 * both sprites move with their own position pairs.
 */
using UnityEngine;

public class GachaButtonNumObject : MonoBehaviour {

	//============================================================
	// 変数.
	//============================================================
	//		const Type Type名 = m_ , s_ , c_ を最初に付けます

	private int	m_ChoiceNum			= 0;

	public GameObject TargetObject10;
	public GameObject TargetObject01;

	public Vector3 NormalPosition10;
	public Vector3 PressedPosition10;
	public Vector3 NormalPosition01;
	public Vector3 PressedPosition01;

	public Vector3 NormalPosition;
	public Vector3 PressedPosition;

	
	//============================================================
	// メソッド.
	//============================================================
	//		仮想?      : ( static ) ? ( abstruct ) ? Function()
	//		固有 : ( static )   p_type Function( p_type param ){ }

	/// <summary>
	/// ボタンのガシャ回数を設定します
	/// </summary>
	public void SetChoiceNum( int num )
	{
		// Stored so Start, OnHover and OnPress can pick the one-sprite or two-sprite layout.
		m_ChoiceNum = num;

		if ( TargetObject10 != null )
		{
			int digit_value = Utility.GetDigitValue( num, 1 );
			UISprite digit_object = TargetObject10.GetComponent<UISprite>();
			// A digit value of 0 hides TargetObject10; TargetObject01 is never hidden here.
			if ( digit_value > 0 )
			{
				digit_object.spriteName = "num" + digit_value.ToString( "D" );
				digit_object.gameObject.SetActive( true );
			}
			else
			{
				digit_object.gameObject.SetActive( false );
			}
		}
		if ( TargetObject01 != null )
		{
			int digit_value = Utility.GetDigitValue( num, 0 );
			UISprite digit_object = TargetObject01.GetComponent<UISprite>();
			digit_object.spriteName = "num" + digit_value.ToString( "D" );
		}

		// Returns the sprites to their resting positions for the new count.
		OnHover( false );
	}

	void Start()
	{
		// These assignments replace any inspector values. The x offset goes from 7 at rest to 0.2
		// when pressed, and y stays fixed for each sprite.
		NormalPosition		= new Vector3( 7f, -12f, 0f );
		PressedPosition		= new Vector3( 0.2f, -12f, 0f );

		NormalPosition01	= new Vector3( 7f, -23f, 0f );
		PressedPosition01	= new Vector3( 0.2f, -23f, 0f );

		NormalPosition10	= new Vector3( 7f, 1f, 0f );
		PressedPosition10	= new Vector3( 0.2f, 1f, 0f );

		if ( m_ChoiceNum < 10 )
		{
			TargetObject01.transform.localPosition	= NormalPosition;
		}
		else
		{
			TargetObject10.transform.localPosition	= NormalPosition10;
			TargetObject01.transform.localPosition	= NormalPosition01;
		}
	}

	/// <summary>
	/// Hover and press use identical positions, so hovering looks the same as pressing.
	/// </summary>
	void OnHover( bool isOver )
	{
		if ( m_ChoiceNum < 10 )
		{
			if ( isOver )
			{
				TargetObject01.transform.localPosition	= PressedPosition;
			}
			else
			{
				TargetObject01.transform.localPosition	= NormalPosition;
			}
		}
		else
		{
			if ( isOver )
			{
				TargetObject10.transform.localPosition	= PressedPosition10;
				TargetObject01.transform.localPosition	= PressedPosition01;
			}
			else
			{
				TargetObject10.transform.localPosition	= NormalPosition10;
				TargetObject01.transform.localPosition	= NormalPosition01;
			}
		}
	}

	void OnPress( bool pressed )
	{
		if ( m_ChoiceNum < 10 )
		{
			if ( pressed )
			{
				TargetObject01.transform.localPosition	= PressedPosition;
			}
			else
			{
				TargetObject01.transform.localPosition	= NormalPosition;
			}
		}
		else
		{
			if ( pressed )
			{
				TargetObject10.transform.localPosition	= PressedPosition10;
				TargetObject01.transform.localPosition	= PressedPosition01;
			}
			else
			{
				TargetObject10.transform.localPosition	= NormalPosition10;
				TargetObject01.transform.localPosition	= NormalPosition01;
			}
		}
	}
}
