using UnityEngine;

/// <summary>
/// Fills the card detail screen (prefab common/card_detail) with one card and sets up its three
/// buttons, scroll_panel/left_btn, center_btn and right_btn, which the calling page then polls.
/// </summary>
public class MenuCardDetail
{
	public enum EButtonType
	{
		eTYPE_NONE,
		eTYPE_OK,
		eTYPE_OK_DEACTIVE,
		eTYPE_BACK,
		eTYPE_CALL,
		eTYPE_BUILDUP,
		eTYPE_BUILDUP_DEACTIVE,
		eTYPE_EVOL,
	};

	private const string DETAIL_OBJECT_NAME = "common/card_detail";

	/// <summary>
	/// Sprite base name per button type, indexed by EButtonType. As in CardListBase, the suffix 1
	/// is the normal sprite, 2 hover and pressed, and 3 every state of a disabled button.
	/// </summary>
	private static readonly string[] BUTTON_SPRITE_NAME = {
		null, "ok_btn", "ok_btn", "back_btn", "call_btn", "buildup_btn", "buildup_btn", "evolution_btn",
	};

	/// <summary>
	/// Without a page object the loaded detail screen is looked up by its name; if that fails too,
	/// the parts are looked up in the whole scene.
	/// </summary>
	public static void ShowCardDetail( CardData cardData, EButtonType left, EButtonType center, EButtonType right, GameObject pageObject = null )
	{
		if( pageObject == null )
		{
			pageObject = GameObject.Find( DETAIL_OBJECT_NAME );
		}

		DatabaseCard dbCard = cardData.databaseCard;
		MenuUtility.SetText( "scroll_panel/name_table/name_text", dbCard.cardName, pageObject );
		MenuUtility.SetText( "scroll_panel/main_table/serif_text", dbCard.text, pageObject );
		MenuUtility.SetText( "scroll_panel/status_table/cost_text", dbCard.cost.ToString("D"), pageObject );
		MenuUtility.SetText( "scroll_panel/status_table/hp_text", cardData.hp.ToString("D"), pageObject );
		MenuUtility.SetText( "scroll_panel/status_table/atk_text", cardData.attack.ToString("D"), pageObject );
		MenuUtility.SetText( "scroll_panel/status_table/id_text", dbCard.bookId.ToString("D4"), pageObject );
		MenuUtility.SetText( "scroll_panel/status_table/attribute_text", cardData.GetAttributeString(), pageObject );
		MenuUtility.SetText( "scroll_panel/status_table/type_text", cardData.GetTypeString(), pageObject );

		// A card without a skill shows empty skill lines.
		DatabaseActiveSkill activeSkill = cardData.GetActiveSkill();
		MenuUtility.SetText( "scroll_panel/status_table/active_name", ( activeSkill != null ) ? activeSkill.skillName : string.Empty, pageObject );
		MenuUtility.SetText( "scroll_panel/status_table/active_text", ( activeSkill != null ) ? activeSkill.detail : string.Empty, pageObject );
		DatabasePassiveSkill passiveSkill = cardData.GetPassiveSkill();
		MenuUtility.SetText( "scroll_panel/status_table/passive_name", ( passiveSkill != null ) ? passiveSkill.skillName : string.Empty, pageObject );
		MenuUtility.SetText( "scroll_panel/status_table/passive_text", ( passiveSkill != null ) ? passiveSkill.detail : string.Empty, pageObject );

		// The large image also shows the card's level.
		Transform cardTrans = _FindTransform( "scroll_panel/card_data", pageObject );
		if( cardTrans != null )
		{
			cardData.SetLargeCardImage( cardTrans.gameObject );
		}

		_SetButton( "scroll_panel/left_btn", left, pageObject );
		_SetButton( "scroll_panel/center_btn", center, pageObject );
		_SetButton( "scroll_panel/right_btn", right, pageObject );
	}

	/// <summary>
	/// NONE hides the button. The DEACTIVE types show the grey button and take no taps.
	/// </summary>
	private static void _SetButton( string path, EButtonType type, GameObject pageObject )
	{
		Transform btnTrans = _FindTransform( path, pageObject );
		if( btnTrans == null )
		{
			return;
		}
		if( type == EButtonType.eTYPE_NONE )
		{
			btnTrans.gameObject.SetActive( false );
			return;
		}

		bool isActive = ( type != EButtonType.eTYPE_OK_DEACTIVE && type != EButtonType.eTYPE_BUILDUP_DEACTIVE );
		string spriteName = BUTTON_SPRITE_NAME[(int)type];
		UIImageButton imgButton = btnTrans.GetComponent<UIImageButton>();
		imgButton.normalSprite = spriteName + ( isActive ? "1" : "3" );
		imgButton.hoverSprite = spriteName + ( isActive ? "2" : "3" );
		imgButton.pressedSprite = spriteName + ( isActive ? "2" : "3" );

		// The collider follows isColliEnable while the button sits in a clipped panel; it is set
		// here as well for a button outside one.
		btnTrans.GetComponent<BoxCollider>().enabled = isActive;
		btnTrans.GetComponent<CommonButton>().isColliEnable = isActive;

		// Off and on again so the button shows its new sprites at once.
		btnTrans.gameObject.SetActive( false );
		btnTrans.gameObject.SetActive( true );
	}

	private static Transform _FindTransform( string path, GameObject pageObject )
	{
		if( pageObject != null )
		{
			return pageObject.transform.Find( path );
		}
		GameObject obj = GameObject.Find( path );
		return ( obj != null ) ? obj.transform : null;
	}
}
