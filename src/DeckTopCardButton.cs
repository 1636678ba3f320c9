/*
 * Lets a card on the deck edit page be dragged onto another slot to swap places. Pressing hides
 * the card's level and rarity icons, clones the page's select cursor at the card, and records
 * where the touch grabbed it. While pressed, Update counts press time and moves the card with the
 * pointer once it has been held long enough. Releasing looks for another card_00–card_09 object
 * nearby and swaps deck data, names and parents when the slot rules allow. It then restores the
 * icons and re-lays out the grids. OnClick counts as a tap only if the pointer stayed within
 * TAP_RENGE_DISTANCE of where it went down.
 */
using UnityEngine;

public class DeckTopCardButton : CommonButton
{
	//--------------------------------------------------
	//Data

	private const float TAP_RENGE_DISTANCE = 0.03f;
	private const float ENABLE_SPEED_RANGE = 0.03f;
	private const float ENABLE_PRESSED_TIME = 0.1f;

	private GameObject m_SelectEffect;

	private Vector3 m_TouchOffset;
	private Vector3 m_TouchOnPosition;
	private Vector3 m_PrevPosition;

	//--------------------------------------------------
	//Method

	protected override void Awake()
	{
		base.Awake();
		m_TouchOffset = Vector3.zero;
		m_TouchOnPosition = Vector3.zero;
		m_PrevPosition = Vector3.zero;
	}

	//ボタン操作処理
	private void Update()
	{
		if( m_IsPressed )
		{
			m_PressedTime += Time.deltaTime;
		}
		
		_UpdateButtonEnable();		//ボタン有効の更新
		_UpdateCardPosition();		//ボタンの位置の更新
	}
	
	/// <summary>
	/// When the app resumes while the card is pressed, the release path runs, so the card is
	/// dropped and the cursor clone destroyed instead of staying mid-drag.
	/// </summary>
	private void OnApplicationPause( bool pause )
	{
		if( pause == false )
		{
			if( m_IsPressed )
			{
				OnPress( false );
			}
		}
	}

	protected override void OnClick()
	{
		// A zero position means no pointer-down point was recorded, and that case is treated as a
		// tap.
		if( m_TouchOnPosition != Vector3.zero )
		{
			float distance = Vector3.Distance( m_TouchOnPosition, _GetPosition() );

			if( distance < TAP_RENGE_DISTANCE )
			{
				m_IsTap = true;
			}
		}
		else
		{
			m_IsTap = true;
		}
	}

	private void OnPress( bool isDown )
	{
		// Dragging is disabled while both a tutorial manager and a menu tutorial exist.
		if( DataManager.Instance().tutorialManager != null && MenuManager.Instance().menuTutorial != null )
		{
			return;
		}

		if( isDown )
		{
			m_IsPressed = true;
			transform.FindChild( "card_level" ).gameObject.SetActive( false );
			transform.FindChild( "card_rare" ).gameObject.SetActive( false );

			GameObject DeckEditPage = MenuManager.Instance().deckEditPage.pageObject;
			GameObject loadObject = DeckEditPage.transform.FindChild( "scroll_panel/card_table/active_card/icon_data/select_cursor" ).gameObject;

			m_SelectEffect = GameLoader.Instance().LoadObject( loadObject, DeckEditPage.transform.FindChild( "scroll_panel/card_table" ) );

			m_SelectEffect.transform.position = transform.position;

			// The offset keeps the card at the same point under the finger instead of snapping its
			// centre to the pointer.
			if( Input.GetButtonDown( "Fire1" ) )
			{
				Vector3 pos = _GetPosition();

				m_TouchOffset = pos - transform.position;
				m_TouchOnPosition = pos;
			}
		}
		else
		{
			m_IsPressed = false;
			m_PressedTime = 0.0f;
			m_PrevPosition = Vector3.zero;

			Destroy( m_SelectEffect );
			m_SelectEffect = null;


			// Places the card at the release point with z -1, so _FindDropTarget measures distance
			// from where it was dropped.
			transform.position = _GetPosition();

			Vector3 tmp = transform.localPosition;
			transform.localPosition = new Vector3( tmp.x, tmp.y, -1.0f );

			GameObject dropTarget = _FindDropTarget();

			if( dropTarget != null )
			{
				_ChangeCard( dropTarget );
				_ActivateLevelIcon();

				// Both grids are repositioned, so a swapped card settles into its new parent's
				// layout and an unswapped one snaps back to its place.
				dropTarget.transform.parent.GetComponent<UIGrid>().Reposition();
			}
			else
			{
				_ActivateLevelIcon();
			}

			transform.parent.GetComponent<UIGrid>().Reposition();
		}
	}

	private void _ActivateLevelIcon()
	{
		DeckData.EPositionType selectType = _GetCardPosition( gameObject );
		DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();

		if( deckData.cardType[(int)selectType] != DeckData.ECardType.eTYPE_COOP && deckData.deckCardData[(int)selectType].IsEmpty() == false )
		{
			// Icons are shown only for non-coop slots holding a card. Copying the animation time
			// from an existing icon found by name keeps this card's pulsing icons in step with the
			// others.
			GameObject levelIcon = GameObject.Find( "card_level" );
			GameObject rareIcon = GameObject.Find( "card_rare" );
			float time1 = levelIcon != null ? levelIcon.animation[ "pingpong_scale1" ].time : 0.0f;
			float time2 = rareIcon != null ? rareIcon.animation[ "pingpong_scale2" ].time : 0.0f;

			transform.FindChild( "card_level" ).gameObject.SetActive( true );
			transform.FindChild( "card_rare" ).gameObject.SetActive( true );

			transform.FindChild( "card_level" ).animation[ "pingpong_scale1" ].time = time1;
			transform.FindChild( "card_rare" ).animation[ "pingpong_scale2" ].time = time2;
		}
	}

	private void _UpdateCardPosition()
	{
		if( m_IsPressed )
		{
			Vector3 cardPosition = _GetPosition() - m_TouchOffset;

			float speed = Vector3.Distance( cardPosition, m_PrevPosition );

			// The card follows the pointer after 0.2 s, or after 0.1 s if it moved under 0.03
			// since the last frame, so a quick tap does not start a drag; z -5 lifts it above the
			// other cards.
			if( m_PressedTime > 0.2f || ( speed < TAP_RENGE_DISTANCE && m_PressedTime > ENABLE_PRESSED_TIME ) )
			{
				transform.position = cardPosition;
				Vector3 tmp = transform.localPosition;
				transform.localPosition = new Vector3( tmp.x, tmp.y, -5.0f );
			}

			m_PrevPosition = cardPosition;
		}
	}

	private void _ChangeCard( GameObject target )
	{
		DeckData.EPositionType myType = _GetCardPosition( gameObject );
		DeckData.EPositionType targetType = _GetCardPosition( target );

		if( _IsAbleExchange( myType, targetType ) == false )
		{
			return;
		}

		DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		deckData.ExchangeCards( myType, targetType );

		// Names and parents are swapped too, so each object's name still matches its slot index
		// for _GetCardPosition and _FindDropTarget.
		string tmpName = target.name;
		Transform tmpParent = target.transform.parent;

		target.name = transform.name;
		target.transform.parent = transform.parent;

		transform.name = tmpName;
		transform.parent = tmpParent;

		GameObject DeckEditPage = MenuManager.Instance().deckEditPage.pageObject;
		DeckEditMain.UpdateEditPage( DeckEditPage.transform.FindChild( "scroll_panel" ) );
	}

	private bool _IsAbleExchange( DeckData.EPositionType myType, DeckData.EPositionType targetType )
	{
		DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();

		// Positions below eTYPE_PASSIVE_0 are deck slots, the rest are helper slots; swaps within the
		// same group are always allowed.
		if( myType < DeckData.EPositionType.eTYPE_PASSIVE_0 )//自分がデッキの場合
		{
			if( targetType >= DeckData.EPositionType.eTYPE_PASSIVE_0 )//ターゲットが助っ人の場合
			{
				if( deckData.cardType[(int)myType] == DeckData.ECardType.eTYPE_NONE )
				{
					return false;
				}

				if( deckData.cardType[(int)myType] == DeckData.ECardType.eTYPE_COOP )
				{
					return false;
				}

				//ターゲット上リストの中に何もない
				if( deckData.deckCardData[(int)targetType].IsEmpty() )
				{
					return false;
				}
			}
		}
		else
		{
			if( targetType < DeckData.EPositionType.eTYPE_PASSIVE_0 )//自分が助っ人、ターゲットがデッキの場合
			{
				//自分の上リストの中に何もない
				if( deckData.deckCardData[(int)myType].IsEmpty() )
				{
					return false;
				}

				if( deckData.cardType[(int)targetType] == DeckData.ECardType.eTYPE_NONE )
				{
					return false;
				}

				if( deckData.cardType[(int)targetType] == DeckData.ECardType.eTYPE_COOP )
				{
					return false;
				}
			}
		}

		return true;
	}

	private GameObject _FindDropTarget()
	{
		GameObject target = null;

		// Returns the first other card within 0.12 world units, checking from card_00 upward; D2
		// pads the index, so 7 gives card_07.
		for( int i = 0; i < 10; ++i )
		{
			string targetName = "card_" + i.ToString( "D2" );
			if( targetName != transform.name )
			{
				target = GameObject.Find( targetName );

				if( target != null )
				{
					float distance = Vector3.Distance( transform.position, target.transform.position );

					if( distance < 0.12f )
					{
						return target;
					}
				}
			}
		}

		return null;
	}

	private DeckData.EPositionType _GetCardPosition( GameObject gameObject )
	{
		string name = System.String.Empty;

		// Maps the name card_03 to position 3; any name outside card_00–card_09 gives eTYPE_NONE.
		for( int i = 0; i < 10; ++i )
		{
			name = "card_" + i.ToString( "D2" );

			if( name == gameObject.name )
			{
				return (DeckData.EPositionType)i;
			}
		}

		return DeckData.EPositionType.eTYPE_NONE;
	}

	private Vector3 _GetPosition()
	{
		// Converts the pointer from screen to world space through the menu UI camera, the same
		// space as the card transforms.
		GameObject obj = GameObject.Find( "menu_UI Root (2D)/Camera" );
		Camera camera = obj.GetComponent<Camera>();
		Vector3 pos = camera.ScreenToWorldPoint( Input.mousePosition );

		return pos;
	}

}
