/*
 * Shows the rewards from a draw one at a time in a popup effect: a card entry uses a large card
 * image, while star, coin and ticket entries share one icon object whose material is swapped. The
 * constructor finds or loads the effect object under a popup panel, caches its card, icon and
 * bonus children, and shows the first entry through Init and SetCard. The caller sends each tap to
 * GoNextPage and calls Update every frame. GoNextPage starts the out animation while entries
 * remain, and Update then runs out, advance index, SetCard, in animation and back to waiting.
 * After the last entry GoNextPage shows a closing message picked by the highest rarity seen, and
 * the next tap returns false; Play, Stop, IsPlaying and Delete drive the root ObnerenAnimation and
 * the object's lifetime.
 */
using UnityEngine;

public class GetCardEffect
{
	/// <summary>
	/// Prefixes both the prefab path in the constructor and the star and coin material paths in
	/// SetCard.
	/// </summary>
	private const string FILE_PATH = "event/";
	/// <summary>
	/// Used both as the scene name searched for and as the name given to a freshly loaded instance,
	/// so a later constructor reuses an object that is already in the scene instead of loading a
	/// second one.
	/// </summary>
	private const string OBJECT_NAME = "e_cat_get_card_item";

	private const string POPUP_PANEL_NAME = "Panel(POPUP)";

	private const string IN_ANIM_NAME = "ea_cat_card_in";
	private const string OUT_ANIM_NAME = "ea_cat_card_out";

	private const string SE_GET = "sound_jingle_gacha01";

	private const int GET_CARD_MAX = 11;

	/// <summary>
	/// Text IDs resolved through TextData: GET_TEXT_ID is the heading of every per-entry line, and
	/// the MESSAGE_TEXT_* values are chosen by GoNextPage from the highest rarity.
	/// </summary>
	private const int GET_TEXT_ID = 157001;
	private const int MESSAGE_TEXT_N = 157002;
	private const int MESSAGE_TEXT_R = 157003;
	private const int MESSAGE_TEXT_SR = 157004;
	private const int MESSAGE_TEXT_SSR = 157005;

	/// <summary>
	/// Appended after the amount in param for coin and star entries.
	/// </summary>
	private const int COIN_TEXT = 172016;
	private const int STAR_TEXT = 172060;

	/// <summary>
	/// Only SetCard, Update and GoNextPage change this; SetCard always resets it to
	/// eSTATE_GET_CARD, the resting state that waits for a tap.
	/// </summary>
	private EEffectState		m_State;
	private GameObject			m_EffectObject;
	private GameObject			m_CardObject;
	private GameObject			m_IconObject;
	private GameObject			m_BonusText;
	/// <summary>
	/// Running maximum over the entries shown so far. Non-card entries lift it to at least
	/// eRARITY_NORMAL, so the closing message can be chosen even when no card was drawn.
	/// </summary>
	private CommonDefine.ECardRarity m_HighestRarity;

	private GetCardEffectType[]	m_GetCardEffectType;
	/// <summary>
	/// Index into m_GetCardEffectType of the entry on screen; only eSTATE_CHANGE_CARD increments
	/// it.
	/// </summary>
	private int					m_CurrentNum;

	public enum EEffectState
	{
		/// <summary>
		/// Idle state: before any entry is shown and after the closing message is dismissed. Update
		/// and GoNextPage take no action from it except returning true.
		/// </summary>
		eSTATE_NONE = -1,
		eSTATE_GET_CARD = 0,
		eSTATE_CARD_OUT,
		eSTATE_CARD_OUT_LOOP,
		eSTATE_CHANGE_CARD,
		eSTATE_CARD_IN,
		eSTATE_CARD_IN_LOOP,
		eSTATE_MESSAGE,

		eSTATE_NUM,
	}

	//get accessor
	public GameObject effectObject
	{
		get { return m_EffectObject; }
	}
	/// <summary>
	/// The setter swaps the entries but does not reset m_CurrentNum or m_HighestRarity and does not
	/// show anything; only the constructor path through Init calls SetCard automatically.
	/// </summary>
	public GetCardEffectType[] getCardEffectType
	{
		get { return m_GetCardEffectType; }
		set { m_GetCardEffectType = value; }
	}

	//function
	public GetCardEffect( GetCardEffectType[] getEffectType , string popupName = POPUP_PANEL_NAME )
	{
		//生成
		if( m_EffectObject == null )
		{
			// An object already in the scene is reused, so its children keep whatever state an
			// earlier use left them in.
			m_EffectObject = GameObject.Find( OBJECT_NAME );
			if( m_EffectObject == null )
			{
				GameObject popup = GameObject.Find( popupName );
				// The new instance is parented under the popup panel's transform so it draws
				// inside that panel.
				m_EffectObject = GameLoader.Instance().AssetLoadObject(FILE_PATH + "prefab/" + OBJECT_NAME, popup.transform, OBJECT_NAME);
			}
		}
		//ステートの初期化
		m_State = EEffectState.eSTATE_NONE;

		//コンポーネントの取得
		m_CardObject = m_EffectObject.transform.Find("e_cat_card_a").gameObject;
		// Card and icon sit at the same spot; SetCard keeps exactly one of them active for the
		// current entry.
		m_IconObject = m_EffectObject.transform.Find("e_cat_icon_a").gameObject;
		m_BonusText  = m_EffectObject.transform.Find("e_cat_bonus_a").gameObject;

		m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NONE;
		// m_CurrentNum must be 0 before Init so that SetCard shows the first entry and plays the
		// jingle.
		m_GetCardEffectType = getEffectType;

		m_CurrentNum = 0;
		//エフェクトオブジェクトの初期化
		Init();
	}
	~GetCardEffect()
	{
	}
	/// <summary>
	/// Re-enables all three frame children because Play hides one of them; without this, a reused
	/// scene object would keep the frame an earlier Play hid.
	/// </summary>
	private void Init()
	{
		GameObject father = m_EffectObject.transform.Find("e_cat_f_a/e_cat_f_card").gameObject;
		GameObject get    = m_EffectObject.transform.Find("e_cat_f_a/e_cat_f_get").gameObject;
		GameObject item   = m_EffectObject.transform.Find("e_cat_f_a/e_cat_f_item").gameObject;
		father.SetActive( true );
		get.SetActive( true );
		item.SetActive( true );

		// With null entries nothing is shown and the state stays eSTATE_NONE.
		if( m_GetCardEffectType != null )
		{
			SetCard();
		}
	}
	/// <summary>
	/// Per-frame state machine run by the caller. Each call handles one state, so a page change
	/// takes at least five calls: CARD_OUT plays the out clip, CARD_OUT_LOOP waits, CHANGE_CARD
	/// advances the index, CARD_IN shows and plays the in clip, and CARD_IN_LOOP waits before
	/// returning to GET_CARD. GET_CARD, MESSAGE and NONE do nothing here and are left only through
	/// GoNextPage.
	/// </summary>
	public void Update()
	{
		switch( m_State )
		{
		case EEffectState.eSTATE_CARD_OUT:
			{
				// The clip is played on whichever object SetCard made active for this entry's
				// type.
				if( m_GetCardEffectType[m_CurrentNum].getType == GetCardEffectType.EGetType.eTYPE_CARD )
				{
					m_CardObject.animation.Play( OUT_ANIM_NAME );
				}
				else
				{
					m_IconObject.animation.Play( OUT_ANIM_NAME );
				}
				m_State = EEffectState.eSTATE_CARD_OUT_LOOP;
				break;
			}
		case EEffectState.eSTATE_CARD_OUT_LOOP:
			{
				if( m_GetCardEffectType[m_CurrentNum].getType == GetCardEffectType.EGetType.eTYPE_CARD )
				{
					// Polled every frame; the state moves on during the first Update after the
					// clip stops.
					if( m_CardObject.animation.IsPlaying(OUT_ANIM_NAME) == false )
					{
						m_State = EEffectState.eSTATE_CHANGE_CARD;
					}
				}
				else
				{
					if( m_IconObject.animation.IsPlaying(OUT_ANIM_NAME) == false )
					{
						m_State = EEffectState.eSTATE_CHANGE_CARD;
					}
				}
				break;
			}
		case EEffectState.eSTATE_CHANGE_CARD:
			{
				// The index advances before CARD_IN so that SetCard and the in clip act on the
				// next entry.
				m_CurrentNum++;
				m_State = EEffectState.eSTATE_CARD_IN;
				break;
			}
		case EEffectState.eSTATE_CARD_IN:
			{
				// SetCard resets the state to GET_CARD, so it must run before the assignment
				// below; reversing the order would skip the wait for the in clip.
				SetCard();
				if( m_GetCardEffectType[m_CurrentNum].getType == GetCardEffectType.EGetType.eTYPE_CARD )
				{
					m_CardObject.animation.Play( IN_ANIM_NAME );
				}
				else
				{
					m_IconObject.animation.Play( IN_ANIM_NAME );
				}
				m_State = EEffectState.eSTATE_CARD_IN_LOOP;
				break;
			}
		case EEffectState.eSTATE_CARD_IN_LOOP:
			{
				if( m_GetCardEffectType[m_CurrentNum].getType == GetCardEffectType.EGetType.eTYPE_CARD )
				{
					if( m_CardObject.animation.IsPlaying(IN_ANIM_NAME) == false )
					{
						m_State = EEffectState.eSTATE_GET_CARD;
					}
				}
				else
				{
					if( m_IconObject.animation.IsPlaying(IN_ANIM_NAME) == false )
					{
						m_State = EEffectState.eSTATE_GET_CARD;
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// Fills the shared label and the card or icon for entry m_CurrentNum, hides the bonus text,
	/// updates m_HighestRarity and puts the machine in eSTATE_GET_CARD.
	/// </summary>
	public void SetCard()
	{
		m_State = EEffectState.eSTATE_GET_CARD;
		// Hidden first so that only card entries flagged below show the bonus text.
		m_BonusText.SetActive( false );

		switch( m_GetCardEffectType[m_CurrentNum].getType )
		{
		case GetCardEffectType.EGetType.eTYPE_CARD:
			{
				// For card entries param is the card ID. If the lookup returns null, the card
				// object is still shown, but its image and the label are not updated for this
				// entry.
				DatabaseCard dbCard = CardData.GetDatabaseCardStatic( m_GetCardEffectType[m_CurrentNum].param );
				if( dbCard != null )
				{
					CardData.SetLargeCardImageStatic( m_CardObject , dbCard );
					UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
					// Two lines: the heading text, then the rarity string and the card name
					// separated by a space.
					text.text = TextData.GetTextByID(GET_TEXT_ID) + "\n"
						+ CardData.GetRarityStringStatic(dbCard) + " " + dbCard.cardName;
					if( dbCard.rarity > m_HighestRarity )
					{
						m_HighestRarity = dbCard.rarity;
					}
					// decisionCard is read with this array's index, so the two arrays have to list
					// entries in the same order.
					if( MenuManager.Instance() != null && MenuManager.Instance().gachaPage.decisionCard[ m_CurrentNum ] == true )
					{
						m_BonusText.SetActive( true );
					}
				}
				m_CardObject.SetActive( true );
				m_IconObject.SetActive( false );
				// Only the first entry plays the jingle, so a sequence plays it once; later
				// entries arrive through eSTATE_CARD_IN with a nonzero index.
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_STAR:
			{
				// Star and coin entries share the icon object and differ only in the material set
				// on its icon_image texture.
				Material mat = LoadAssetBundle.Load(FILE_PATH + "material/me_cat_icon_star") as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				// param is an amount here; for example, param 5 gives the heading, a line break,
				// then "5" followed by the star text.
				text.text = TextData.GetTextByID(GET_TEXT_ID) + "\n"
							 + m_GetCardEffectType[m_CurrentNum].param.ToString() + TextData.GetTextByID(STAR_TEXT);
				// Non-card entries count as normal rarity for the closing message.
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_COIN:
			{
				Material mat = LoadAssetBundle.Load(FILE_PATH + "material/me_cat_icon_coin") as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				text.text = TextData.GetTextByID(GET_TEXT_ID) + "\n"
					+ m_GetCardEffectType[m_CurrentNum].param.ToString() + TextData.GetTextByID(COIN_TEXT);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_1:
			{
				// Each ticket kind reads its material path from the constant-parameter table under
				// its own key.
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_01")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				// The displayed name comes from a fixed databaseItem index that differs for each
				// ticket kind.
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[2].name;
				text.text = TextData.GetTextByID(GET_TEXT_ID) + "\n"
					+ itemName;
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_2:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_02")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[15].name;
				text.text = TextData.GetTextByID(GET_TEXT_ID) + "\n"
					+ itemName;
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_3:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_03")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[17].name;
				// From ticket 3 onward the item name comes before the heading line, the reverse of
				// tickets 1 and 2.
				text.text = itemName + "\n"
					+ TextData.GetTextByID(GET_TEXT_ID);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_4:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_04")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[18].name;
				text.text = itemName + "\n"
					+ TextData.GetTextByID(GET_TEXT_ID);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_5:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_05")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[19].name;
				text.text = itemName + "\n"
					+ TextData.GetTextByID(GET_TEXT_ID);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_6:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_06")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[20].name;
				text.text = itemName + "\n"
					+ TextData.GetTextByID(GET_TEXT_ID);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_7:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_07")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[21].name;
				text.text = itemName + "\n"
					+ TextData.GetTextByID(GET_TEXT_ID);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_8:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_08")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[22].name;
				text.text = itemName + "\n"
					+ TextData.GetTextByID(GET_TEXT_ID);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_9:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_09")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[23].name;
				text.text = itemName + "\n"
					+ TextData.GetTextByID(GET_TEXT_ID);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		case GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_10:
			{
				Material mat = LoadAssetBundle.Load(DatabaseConstParam.GetParamStringByKey("EVENT_TICKET_EFFECT_PATH_10")) as Material;
				m_IconObject.transform.Find("icon_image").GetComponent<UITexture>().material = mat;
				m_CardObject.SetActive( false );
				m_IconObject.SetActive( true );
				if( m_CurrentNum == 0 )
				{
					SoundCommon.PlaySoundAsyncOnce( SE_GET );
				}
				UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
				string itemName = DataManager.Instance().playerData.itemData.databaseItem[24].name;
				text.text = itemName + "\n"
					+ TextData.GetTextByID(GET_TEXT_ID);
				if( CommonDefine.ECardRarity.eRARITY_NORMAL > m_HighestRarity )
				{
					m_HighestRarity = CommonDefine.ECardRarity.eRARITY_NORMAL;
				}
			}
			break;
		}
	}
	/// <summary>
	/// Handles a tap. It returns false only when the closing message is dismissed. In other states,
	/// including the animation states, it returns true and changes nothing, so taps during a
	/// transition are dropped.
	/// </summary>
	public bool GoNextPage()
	{
		switch( m_State )
		{
		case EEffectState.eSTATE_GET_CARD:
			{
				// Compares against the count of valid entries. With three valid entries, a tap at
				// index 0 or 1 starts the out animation, and a tap at index 2 (2 < 2 is false)
				// shows the closing message.
				if( m_CurrentNum < _GetCardNum() - 1 )
				{
					m_State = EEffectState.eSTATE_CARD_OUT;
				}
				else
				{
					UILabel text = m_EffectObject.transform.Find("e_cat_window_a/e_cat_text").GetComponent<UILabel>();
					// Each rarity and its plus form share a message. A value with no case, such as
					// eRARITY_NONE, leaves the last entry's text on the label while the state
					// still moves to eSTATE_MESSAGE.
					switch( m_HighestRarity )
					{
					case CommonDefine.ECardRarity.eRARITY_NORMAL:
					case CommonDefine.ECardRarity.eRARITY_NORMAL_PLUS:
						text.text = TextData.GetTextByID( MESSAGE_TEXT_N );
						break;
					case CommonDefine.ECardRarity.eRARITY_RARE:
					case CommonDefine.ECardRarity.eRARITY_RARE_PLUS:
						text.text = TextData.GetTextByID( MESSAGE_TEXT_R );
						break;
					case CommonDefine.ECardRarity.eRARITY_S_RARE:
					case CommonDefine.ECardRarity.eRARITY_S_RARE_PLUS:
						text.text = TextData.GetTextByID( MESSAGE_TEXT_SR );
						break;
					case CommonDefine.ECardRarity.eRARITY_SS_RARE:
					case CommonDefine.ECardRarity.eRARITY_SS_RARE_PLUS:
						text.text = TextData.GetTextByID( MESSAGE_TEXT_SSR );
						break;
					}
					m_State = EEffectState.eSTATE_MESSAGE;
				}
			}
			return true;
		case EEffectState.eSTATE_MESSAGE:
			{
				// The tap after the message returns the machine to idle and reports false so the
				// caller can close the effect.
				m_State = EEffectState.eSTATE_NONE;
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// Counts card entries whose param is positive and every other entry whose type is not
	/// eTYPE_NONE; returns 0 for a null array.
	/// </summary>
	private int _GetCardNum()
	{
		if( m_GetCardEffectType == null )
		{
			return 0;
		}
		int count = 0;
		for( int i=0;i<m_GetCardEffectType.Length;i++ )
		{
			if( m_GetCardEffectType[i].getType == GetCardEffectType.EGetType.eTYPE_CARD )
			{
				if( m_GetCardEffectType[i].param > 0 )
				{
					count++;
				}
			}
			else
			{
				if( m_GetCardEffectType[i].getType != GetCardEffectType.EGetType.eTYPE_NONE )
				{
					count++;
				}
			}
		}
		return count;
	}
	/// <summary>
	/// Returns the name of the first clip playing on whichever of card or icon is active in the
	/// hierarchy, or null if none is playing.
	/// </summary>
	private string _GetPlayingAnimName()
	{
		if( m_CardObject.activeInHierarchy == true )
		{
			foreach( AnimationState anim in m_CardObject.animation )
			{
				if( m_CardObject.animation.IsPlaying( anim.name ) )
				{
					return anim.name;
				}
			}
		}
		else
		{
			foreach( AnimationState anim in m_IconObject.animation )
			{
				if( m_IconObject.animation.IsPlaying( anim.name ) )
				{
					return anim.name;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// The effect counts as playing until the ObnerenAnimation on the root reports that it has
	/// stopped.
	/// </summary>
	public bool IsPlaying()
	{
		return !m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn(true, true);
	}
	/// <summary>
	/// Before restarting the root animation at time, sets a playing clip, other than "ea_cat_card",
	/// as the default clip of both card and icon. It then clears the stop type and hides one frame:
	/// the item frame if any entry is a card, otherwise the card frame.
	/// </summary>
	public void Play( float time = 0 )
	{
		string nowAnimName = _GetPlayingAnimName();
		if( nowAnimName != null && nowAnimName != "ea_cat_card" )
		{
			// The clip is looked up on the card object even when the icon was the one playing, so
			// the name has to exist on the card's Animation too.
			AnimationClip clip = m_CardObject.animation.GetClip(nowAnimName);
			m_CardObject.animation.clip = clip;
			m_IconObject.animation.clip = clip;
		}
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true, time);

		ObnerenAnimation ma = m_EffectObject.GetComponent<ObnerenAnimation>();
		ma.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);

		bool soulFlag = false;
		// The null test is inside the loop condition, so with no entries soulFlag stays false and
		// the card frame is hidden.
		for( int i=0;m_GetCardEffectType != null && i<m_GetCardEffectType.Length;i++ )
		{
			if( m_GetCardEffectType[i].getType == GetCardEffectType.EGetType.eTYPE_CARD )
			{
				soulFlag = true;
				break;
			}
		}

		if( soulFlag == true )
		{
			m_EffectObject.transform.Find("e_cat_f_a/e_cat_f_item").gameObject.SetActive( false );
		}
		else
		{
			m_EffectObject.transform.Find("e_cat_f_a/e_cat_f_card").gameObject.SetActive( false );
		}
	}
	/// <summary>
	/// Stops the root ObnerenAnimation; the state machine and the current index are left unchanged.
	/// </summary>
	public void Stop()
	{
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn(true);
	}
	/// <summary>
	/// Every other method dereferences m_EffectObject, so a new GetCardEffect is needed after this.
	/// </summary>
	public void Delete()
	{
		GameObject.Destroy( m_EffectObject );
		m_EffectObject = null;
	}
}
