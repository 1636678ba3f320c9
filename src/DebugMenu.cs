/*
 * Builds and runs an in-game debug menu from template UI objects. At startup it clones a button
 * template once for each EDebugParentType value to make the parent entries. For each parent it
 * then clones button, checkbox, label or input templates, following that parent's paired
 * DEFAULT_CHILD_*_DEBUG_TYPE and _TEXT arrays. All clones share one scene parent on a vertical
 * grid and are shown or hidden in groups by OpenDebugMenu, OpenChildDebugMenu and CloseDebugMenu.
 * Before a child list appears, its labels are refilled from live game data chosen by
 * selectParentType, and callers read values back through GetChildDebugValue.
 */
using UnityEngine;
using System;

public class DebugMenu : MonoBehaviour
{
	/// <summary>
	/// Name of the scene object that carries this component. Instance() and every scroll bar and
	/// panel lookup search for it with GameObject.Find.
	/// </summary>
	private const string OBJECT_NAME		= "debugmenu";
	/// <summary>
	/// Scene names of the template objects that Awake locates. Each template is cloned to build
	/// menu entries and then hidden in Start, so only the clones ever appear.
	/// </summary>
	private const string BASE_BUTTON		= "debugmenu_button_base";
	private const string BASE_CHECKBOX		= "debugmenu_checkbox_base";
	private const string BASE_LABEL			= "debugmenu_label_base";
	private const string BASE_INPUT			= "debugmenu_input_base";
	private const string BASE_BACKGROUND	= "debugmenu_background";
	/// <summary>
	/// Overlay panels that are never cloned. SetSlotLog writes text into the slot log, and
	/// _UpdateLogDispBossPattern rewrites the boss pattern log while it is visible.
	/// </summary>
	private const string LOG_DISP_OBJ		= "debugmenu_slot_log";
	private const string LOG_DISP_BOSS_PATTERN	= "debugmenu_boss_pattern_log";

	/// <summary>
	/// Parents are named PARENT_DEBUG_MENU_NAME plus their index, e.g. ParentDebugMenu3. Children
	/// are named CHILD_DEBUG_MENU_NAME_parent_child, e.g. ChildDebugMenu_3_7, and GetChildDebugNo
	/// relies on that exact underscore layout.
	/// </summary>
	public const string PARENT_DEBUG_MENU_NAME	= "ParentDebugMenu";
	public const string CHILD_DEBUG_MENU_NAME	= "ChildDebugMenu";

	/// <summary>
	/// Local-space layout grid. Row n sits at y = PARENT_POS_Y + PARENT_DIST_Y * n, so row 0 is at
	/// 450 and row 3 at 300. The x position depends on the item kind: buttons use -85, checkboxes
	/// -140, labels -150 and inputs -200.
	/// </summary>
	private const float PARENT_POS_X			= -85.0f;
	private const float PARENT_POS_Y			= 450.0f;
	private const float PARENT_DIST_Y			= -50.0f;
	private const float PARENT_CHECKBOX_X		= -140.0f;
	private const float PARENT_LABEL_X			= -150.0f;
	private const float PARENT_INPUT_X			= -200.0f;

	/// <summary>
	/// Background height per row. _ChangeBackGroundSize multiplies it by the row count, so the 24
	/// parent entries give a y scale of 1200.
	/// </summary>
	private const float BACKGROUND_SCALE_DIST	= 50.0f;

	/// <summary>
	/// Camera child texts, paired by index with DEFAULT_CHILD_CAMERA_DEBUG_TYPE. Entries 1, 4, 7,
	/// 10, 13 and 16 are labels that _ChangeChildDebugText overwrites with live "Main Camera"
	/// values, and each is followed by its two buttons.
	/// </summary>
	public static readonly string[] DEFAULT_CHILD_CAMERA_DEBUG_TEXT =
	{
		"Default Camera",
		"Pos X",
		"Up   X",
		"Down X",
		"Pos Y",
		"Up   Y",
		"Down Y",
		"Pos Z",
		"Up   Z",
		"Down Z",
		"Rot X",
		"Up   X",
		"Down X",
		"Rot Y",
		"Up   Y",
		"Down Y",
		"Rot Z",
		"Up   Z",
		"Down Z",
	};

	/// <summary>
	/// Pairs with DEFAULT_CHILD_CONTROL_PC_DEBUG_TYPE. Even indices are labels and odd indices are
	/// buttons, giving six label/button rows.
	/// </summary>
	public static readonly string[] DEFAULT_CHILD_CONTROL_PC_DEBUG_TEXT =
	{
		"Kill PC1",
		"Die1",
		"Kill PC2",
		"Die2",
		"Kill PC3",
		"Die3",
		"Kill PC4",
		"Die4",
		"Kill PC5",
		"Die5",
		"Kill PC6",
		"Die6",
	};

	/// <summary>
	/// Pairs with DEFAULT_CHILD_CONTROL_ENEMY_DEBUG_TYPE. Labels at odd indices 1 to 11 each
	/// precede a checkbox. The empty string at index 14 is the starting text of an integer input,
	/// which is followed by two buttons and a checkbox.
	/// </summary>
	public static readonly string[] DEFAULT_CHILD_CONTROL_ENEMY_DEBUG_TEXT =
	{
		"Kill TargetEnemy",
		"Target PC1",
		"LockOn1",
		"Target PC2",
		"LockOn2",
		"Target PC3",
		"LockOn3",
		"Target PC4",
		"LockOn4",
		"Target PC5",
		"LockOn5",
		"Target PC6",
		"LockOn6",
		"BossSkillID[1-60]",
		"",
		"PlayBossSkill",
		"Stun TargetEnemy",
		"Log BossPattern",
	};

	/// <summary>
	/// Invite children: a label, an integer input starting at "0", and a button, matching
	/// DEFAULT_CHILD_INVITE_DEBUG_TYPE.
	/// </summary>
	public static readonly string[] DEFAULT_CHILD_INVITE_DEBUG_TEXT =
	{
		"Invite Num",
		"0",
		"Set Invite Num",
	};

	/// <summary>
	/// Nine entries, each created as a checkbox by DEFAULT_CHILD_SLOT_LOCK_DEBUG_TYPE.
	/// </summary>
	public static readonly string[] DEFAULT_CHILD_SLOT_LOCK_DEBUG_TEXT =
	{
		"SET SLOT LOCK",
		"Big Coin",
		"Meat",
		"Crown",
		"Jackpot",
		"Rescue",
		"Shield",
		"Watch",
		"Sword",
	};

	/// <summary>
	/// Both entries become checkboxes, and their child numbers 0 and 1 are the values of
	/// ELegendDebugParent.
	/// </summary>
	public static readonly string[] DEFAULT_CHILD_LEGEND_PANEL_DEBUG_TEXT =
	{
		"IsNewPanelOpen",
		"IsFirstComplete"
	};

	/// <summary>
	/// One menu entry: the cloned parent button plus its children in display order. childObj stays
	/// null for parents that _CreateDefaultChildDebugMenu gives no children, and the open and close
	/// methods skip those. Because this is a struct stored in an array, code writes through
	/// m_ParentObjects[i] directly; changing a local copy would not update the array.
	/// </summary>
	public struct DebugParentObj
	{
		public GameObject	parentObj;
		public DebugChildObj[]	childObj;
	}

	/// <summary>
	/// itemType records which template was cloned. GetChildDebugValue and
	/// SetChildDebugMenuLabelText use it to decide how to reach the object's value and text.
	/// </summary>
	public struct DebugChildObj
	{
		public EDebugItemType	itemType;
		public GameObject		debugObject;
	}

	/// <summary>
	/// NONE and MAX only bound the range. AddChildDebugMenu clones the input template for every
	/// value other than button, checkbox and label. The three INPUT kinds therefore share one
	/// template and differ only in how GetChildDebugValue parses them.
	/// </summary>
	public enum EDebugItemType
	{
		eDEBUG_ITEM_TYPE_NONE			= 0,

		eDEBUG_ITEM_TYPE_BUTTON,
		eDEBUG_ITEM_TYPE_CHECKBOX,
		eDEBUG_ITEM_TYPE_LABEL,
		eDEBUG_ITEM_TYPE_INPUT_INT,
		eDEBUG_ITEM_TYPE_INPUT_FLOAT,
		eDEBUG_ITEM_TYPE_INPUT_STRING,

		eDEBUG_ITEM_TYPE_MAX,
	};

	/// <summary>
	/// BASE while closed, PARENT after OpenDebugMenu, and CHILDREN once OpenChildDebugMenu shows a
	/// child list. This class only ever writes the value.
	/// </summary>
	public enum EDebugSeqeuenceType
	{
		eDEBUG_SEQ_TYPE_BASE			= 0,
		eDEBUG_SEQ_TYPE_PARENT,
		eDEBUG_SEQ_TYPE_CHILDREN,

		eDEBUG_MENU_SEQ_TYPE_MAX,
	};

	/// <summary>
	/// Values 0 to 23 index m_ParentObjects, DEBUG_PARENT_LABEL and the creation switch, and MAX
	/// (24) sets the size of m_ParentObjects. CloseDebugMenu stores NONE to mean nothing is
	/// selected. A new parent needs a value before MAX and a label at the same position.
	/// </summary>
	public enum EDebugParentType
	{
		eDEBUG_PARENT_TYPE_NONE			= -1,

		eDEBUG_PARENT_TYPE_RETURN		= 0,
		eDEBUG_PARENT_TYPE_SAVE_DATA,
		eDEBUG_PARENT_TYPE_CHANGE_SERVER,

		eDEBUG_PARENT_TYPE_GAME,
		eDEBUG_PARENT_TYPE_CARD,
		eDEBUG_PARENT_TYPE_NEW_CARD,
		eDEBUG_PARENT_TYPE_ITEM,
		eDEBUG_PARENT_TYPE_DECK,

		eDEBUG_PARENT_TYPE_USER_INFO,
		eDEBUG_PARENT_TYPE_JACKPOT,
		eDEBUG_PARENT_TYPE_LOGIN_BONUS,
		eDEBUG_PARENT_TYPE_APP_VERSION,
		eDEBUG_PARENT_TYPE_CARD_BOOK,
		eDEBUG_PARENT_TYPE_CHANGE_USER_INFO,

		eDEBUG_PARENT_TYPE_EVENT_QUEST,
		eDEBUG_PARENT_TYPE_POPUP_INFO,
		eDEBUG_PARENT_TYPE_NETWORK,
		eDEBUG_PARENT_TYPE_TIPS,
		eDEBUG_PARENT_TYPE_CAMERA,

		eDEBUG_PARENT_TYPE_CONTROL_PC,
		eDEBUG_PARENT_TYPE_CONTROL_ENEMY,
		eDEBUG_PARENT_TYPE_INVITE,
		eDEBUG_PARENT_TYPE_SLOT_LOCK,
		eDEBUG_PARENT_TYPE_LEGEND_PANEL,

		eDEBUG_PARENT_TYPE_MAX,
	};

	// Child numbers (index into that parent's DEFAULT_CHILD_*_DEBUG_TYPE) of the checkboxes read by name.
	public enum EDebugChildType
	{
		eDEBUG_CHILD_TYPE_LOGIN_BONUS_MODE_CHANGE	= 0,	// Login Bonus: "Force Bonus"
		eDEBUG_CHILD_TYPE_POPUP_INFO_MODE_CHANGE	= 0,	// Popup Info: "Force Popup"
	};

	public enum EDebugChildGameType
	{
		eDEBUG_CHILD_TYPE_SKILL		= 10,	// Game: "Active Skill"
	};

	public enum EDebugValueGame
	{
		eBOSS_MOVE					= 18,	// Game: "Enemy Not Attack"
	};

	public enum EDebugDeckOneParamType
	{
		eDEBUG_DECK_ONE_PARAM_TYPE_NO_CHECK_COST_OVER	= 0,	// Deck: "Disvalue Cost"
	};

	public enum EDebugEventQuestChild
	{
		eDEBUG_EVENT_QUEST_CHILD_CLEAR	= 5,	// Event Quest: "DayEvent OpenAll"
	};

	public enum ELegendDebugParent
	{
		eDEBUG_LEGEND_PANEL__OpenOfFirst	= 0,	// Legend Panel: "IsNewPanelOpen"
		eDEBUG_LEGEND_PANEL__ClearOfFirst,			// Legend Panel: "IsFirstComplete"
	};

	/// <summary>
	/// Component cached by Instance() after the first successful lookup.
	/// </summary>
	private static DebugMenu m_Instance		= null;

	/// <summary>
	/// Set false in Awake; after that it changes only through isMenuOpen.
	/// </summary>
	private bool				m_IsMenuOpen;
	private EDebugSeqeuenceType	m_SequenceType;
	/// <summary>
	/// Picks which case _ChangeChildDebugText runs, and which parent's children the Set*ButtonText
	/// methods write to.
	/// </summary>
	private EDebugParentType	m_SelectParentType;

	/// <summary>
	/// Templates and overlays located by name in Awake and used by every clone operation.
	/// </summary>
	private GameObject			m_BaseButtonObj;
	private GameObject			m_BaseCheckBoxObj;
	private GameObject			m_BaseLabelObj;
	private GameObject			m_BaseInputObj;
	private GameObject			m_BaseBackGroundObj;
	private GameObject			m_LogDispObj;
	private GameObject			m_LogDispBossPattern;

	/// <summary>
	/// Default camera position and rotation, zeroed in Awake. This class reads and writes them only
	/// through the cameraDef* properties.
	/// </summary>
	private float				m_CameraDefPosX;
	private float				m_CameraDefPosY;
	private float				m_CameraDefPosZ;

	private float				m_CameraDefRotX;
	private float				m_CameraDefRotY;
	private float				m_CameraDefRotZ;

	/// <summary>
	/// Indexed by (int)EDebugParentType. It is built in _CreateParentDebugMenu during Start, so the
	/// methods that index it need Start to have run first.
	/// </summary>
	private DebugParentObj[]	m_ParentObjects;

	#region DefaultData

	/// <summary>
	/// Parent button texts, indexed by parent number. Entry 2 gets the current server name appended
	/// in _CreateParentDebugMenu and ChangeServerText.
	/// </summary>
	private readonly string[] DEBUG_PARENT_LABEL =
	{
		"Return Menu",
		"SaveData",
		"Server",
		"Game",
		"Card",
		"New Card",
		"Item",
		"Deck",
		"User Info",
		"Jackpot",
		"Login Bonus",
		"App Vesion",
		"Card Book",
		"Change UserInfo",
		"Event Quest",
		"Popup Info",
		"Network",
		"Tips",
		"3D Camera",
		"Control PC",
		"Control Enemy",
		"Invite",
		"Slot Lock",
		"Legend Panel",
		string.Empty,
	};

	/// <summary>
	/// Each DEFAULT_CHILD_*_DEBUG_TYPE array is walked together with the matching _TEXT array at
	/// the same index. The text array therefore needs at least as many entries as the type array,
	/// and the shared index becomes the child number used everywhere else.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_SAVE_DATA_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly string[] DEFAULT_CHILD_SAVE_DATA_DEBUG_TEXT =
	{
		"Reset SaveData",
		"Clear Asset Cache",
		"Reset ReceiptData",
		"Clear SaveData",
	};

	/// <summary>
	/// Game children. Index 7 is the label rewritten with a range, 10 and 18 are the checkboxes
	/// named by EDebugChildGameType and EDebugValueGame, and 24 is the button whose text
	/// SetCheckPointButtonText sets.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_GAME_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly string[] DEFAULT_CHILD_GAME_DEBUG_TEXT =
	{
		"Quest Progress %",
		"0",
		"Progress Set",
		"Open All Stage",
		"Pause",
		"Slot Loop",
		"Slot ForceHit",
		"ForceHitType",
		"0",
		"Set ForceHitType",
		"Active Skill",
		"Cure HP-All",
		"Kill Enemy",
		"0",
		"Open Stage Set",
		"Slot Log Clear",
		"Show Slot Log",
		"Kill Myself",
		"Enemy Not Attack",
		"Set Mission",
		"0",
		"Mission Clear",
		"Disp Pause Value",
		"Check Point",
		"Change Check Point"
	};

	/// <summary>
	/// Indexed by (int)m_CheckPointButtonState. Its seven entries line up with eSTATE_NONE through
	/// eSTATE_ITEM_RED, so the state must stay below eSTATE_NUM.
	/// </summary>
	public readonly string[] CHECK_POINT_BUTTON_TEXT =
	{
		"[None]",
		"[Monster]",
		"[Card]",
		"[Star]",
		"[Coin]",
		"[ItemGreen]",
		"[ItemRed]"
	};

	/// <summary>
	/// Card children. The label at index 1 gets the owned-card range on open, and indices 2 and 5
	/// are integer inputs.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_CARD_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
	};

	public readonly string[] DEFAULT_CHILD_CARD_DEBUG_TEXT =
	{
		"Show CardInfo",
		"Card No",
		"0",
		"Select_Card_Name",
		"Level",
		"0",
		"UniqueID",
		"CardID",
		"HP",
		"Attack",
		"Defense",
		"Exp",
		"SkillExp",
		"Cost",
		"Set CardInfo",
		"Open All QuestDrop",
	};

	/// <summary>
	/// New Card children. The label at index 1 gets the range of databaseCardAll on open, and index
	/// 2 is the integer input for it.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_NEW_CARD_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly string[] DEFAULT_CHILD_NEW_CARD_DEBUG_TEXT =
	{
		"Show CardInfo",
		"Card No",
		"0",
		"Card Name",
		"N",
		"HP",
		"0",
		"Attack",
		"0",
		"Defense",
		"0",
		"Cost",
		"0",
		"Add NewCard",
	};

	/// <summary>
	/// Item children. The label at index 6 gets a range, the input at 7 is read as an item type,
	/// and the input at 9 is overwritten with the player's count of that item.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_ITEM_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly string[] DEFAULT_CHILD_ITEM_DEBUG_TEXT =
	{
		"Coin",
		"0",
		"Coin Set",
		"Bririlia Stone",
		"0",
		"Bririlia Stone Set",
		"Item No",
		"0",
		"Item Num",
		"0",
		"Add Item",
		"Star",
		"0",
		"Star Set",
		"Friend Point",
		"0",
		"Friend Point Set",
	};

	/// <summary>
	/// Single checkbox at child number 0, the value of
	/// eDEBUG_DECK_ONE_PARAM_TYPE_NO_CHECK_COST_OVER.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_DECK_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
	};

	public readonly string[] DEFAULT_CHILD_DECK_DEBUG_TEXT =
	{
		"Disvalue Cost",
	};

	/// <summary>
	/// User Info children. The input at index 1 gets the user ID. Labels 2 to 15 are rewritten as
	/// "Name[ value ]" on open, label 16 keeps its text, and 17 is a button.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_USER_INFO_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	/// <summary>
	/// Entries 15 and 16 are line breaks. On open, entry 15 gets the device token appended, so the
	/// token shows on its own line.
	/// </summary>
	public readonly string[] DEFAULT_CHILD_USER_INFO_DEBUG_TEXT =
	{
		"User ID",
		"0",
		"Password",
		"UserName",
		"Level",
		"Stamina",
		"FriendOld",
		"Friend",
		"FriendMax",
		"FriendPoint",
		"StarPoint",
		"Stone",
		"LatestArea",
		"LatestStage",
		"AppVersion",
		"\n",
		"\n",
		"UserInfo Get",
	};

	/// <summary>
	/// Jackpot children. Index 1 is a checkbox. Buttons 3, 5 and 7 show text chosen by the jackpot
	/// state fields, and 8 and 9 are plain buttons.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_JACKPOT_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly string[] DEFAULT_CHILD_JACKPOT_DEBUG_TEXT =
	{
		"Planet Garden Chance",
		"Go Jackpot Chance",
		"Jackpot Chance",
		"Change Hit Type",
		"Social Jackpot Chance",
		"Change Hit Type",
		"PGC/JP/SJP Logger",
		"Change Log Type",
		"Clear Log",
		"Show Log",
	};



	//--------- Play Make ---------//
	public enum EJackpotButtonState
	{
		eSTATE_NONE,
		eSTATE_GET_JACKPOT,
		eSTATE_GO_SOCIAL_JACKPOT,

		eSTATE_NUM,
	};

	public enum ESocialJackpotButtonState
	{
		eSTATE_NONE,
		eSTATE_GET_JACKPOT,
		eSTATE_GET_SOCIAL_JACKPOT,

		eSTATE_NUM,
	};

	public enum EJackpotLoggerState
	{
		eSTATE_NONE,
		eSTATE_PGC,
		eSTATE_JACKPOT,
		eSTATE_SJP,

		eSTATE_NUM,
	};

	public enum EEventLapButtonState
	{
		eSTATE_NONE,
		eSTATE_1ST,
		eSTATE_2ND,

		eSTATE_NUM,		
	}

	/// <summary>
	/// Each *_BUTTON_TEXT array is indexed by its state field cast to int. Their lengths of 3, 3, 4
	/// and 3 equal the eSTATE_NUM of the matching enum, so a state must stay below eSTATE_NUM.
	/// </summary>
	public readonly string[] JACKPOT_BUTTON_TEXT =
	{
		"[None]",
		"[Get Jackpot]",
		"[Go Social Jackpot]",
	};

	public readonly string[] SOCIAL_JACKPOT_BUTTON_TEXT =
	{
		"[None]",
		"[Get Jackpot]",
		"[Get Social Jackpot]",
	};

	public readonly string[] JACKPOT_LOGGER_BUTTON_TEXT =
	{
		"[None]",
		"[PGC Logger]",
		"[Jackpot Logger]",
		"[SJP Logger]",
	};

	public readonly string[] EVENT_LAP_BUTTON_TEXT =
	{
		"[None]",
		"[1st]",
		"[2nd]",
	};

	/// <summary>
	/// Login Bonus children: a checkbox at 0, date and time labels at 1 and 2, bonus labels at 3
	/// and 4, and a button at 5.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_LOGIN_BONUS_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly string[] DEFAULT_CHILD_LOGIN_BONUS_DEBUG_TEXT =
	{
		"Force Bonus",
		"NowDate",
		"NowTime",
		"BonusDate",
		"BonusTime",
		"Clear Bonus",
	};

	/// <summary>
	/// App Version children. Integer inputs at 1, 3, 5 and 7 receive the dot-separated parts of the
	/// app version on open.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_APP_VERSION_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly string[] DEFAULT_CHILD_APP_VERSION_DEBUG_TEXT =
	{
		"App Version1",
		"0",
		"App Version2",
		"0",
		"Text Version",
		"0",
		"Bundle Version",
		"0",
		"Change Version",
	};

	public readonly EDebugItemType[] DEFAULT_CHILD_CARD_BOOK_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
	};

	public readonly string[] DEFAULT_CHILD_CARD_BOOK_DEBUG_TEXT =
	{
		"Card Book Complete",
	};

	public readonly EDebugItemType[] DEFAULT_CHILD_CHANGE_USER_INFO_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly string[] DEFAULT_CHILD_CHANGE_USER_INFO_DEBUG_TEXT =
	{
		"User Level",
		"0",
		"Change Level",
	};

	/// <summary>
	/// Event Quest children. Index 4 is a button whose text SetEventLapButtonText sets, and index 5
	/// is a checkbox.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_EVENT_QUEST_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
	};

	public readonly string[] DEFAULT_CHILD_EVENT_QUEST_DEBUG_TEXT =
	{
		"Event Level Num",
		"0",
		"Set Event Level",
		"Event Lap Button",
        "[None]",
		"DayEvent OpenAll",
	};

	public readonly EDebugItemType[] DEFAULT_CHILD_POPUP_INFO_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
	};

	public readonly string[] DEFAULT_CHILD_POPUP_INFO_DEBUG_TEXT =
	{
		"Force Popup",
	};

	/// <summary>
	/// Network children. Index 1 is a string input that gets the local server URL on open, 0 and 3
	/// are checkboxes, and the rest are labels.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_NETWORK_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_STRING,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
	};

	public readonly string[] DEFAULT_CHILD_NETWORK_DEBUG_TEXT =
	{
		"Aluminum Foil",
		"Local URL",
		"Set LocalServer",
		"1 min Maintenance!",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
	};

	/// <summary>
	/// Suffixes appended to the Server label, indexed by the server access type number. The same
	/// number also indexes AppNetworkCommon.SERVER_ACCESS_URL_NAME.
	/// </summary>
	private readonly string[] LABEL_SERVER_NAME =
	{
		":[Local]",
		":[Dev iOS Trunk]",
		":[Dev iOS Branch]",
		":[Dev Android Trunk]",
		":[Dev Android Branch]",
		":[Sta iOS Trunk]",
		":[Sta iOS Branch]",
		":[Sta Android Trunk]",
		":[Sta Android Branch]",
		":[Real iOS]",
		":[Real Android]",
	};

	/// <summary>
	/// Tips children. The integer input at index 2 is filled with the player level once, when the
	/// children are created.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_TIPS_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
	};

	public readonly string[] DEFAULT_CHILD_TIPS_DEBUG_TEXT =
	{
		"Check ON/OFF",
		"Level Limit",
		"0",
	};

	/// <summary>
	/// Camera children. Index 0 is a button, and from index 1 every third entry is a label followed
	/// by two buttons.
	/// </summary>
	public readonly EDebugItemType[] DEFAULT_CHILD_CAMERA_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly EDebugItemType[] DEFAULT_CHILD_CONTROL_PC_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly EDebugItemType[] DEFAULT_CHILD_CONTROL_ENEMY_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
	};

	public readonly EDebugItemType[] DEFAULT_CHILD_INVITE_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_LABEL,
		EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT,
		EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON,
	};

	public readonly EDebugItemType[] DEFAULT_CHILD_SLOT_LOCK_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
	};

	public readonly EDebugItemType[] DEFAULT_CHILD_LEGEND_PANEL_DEBUG_TYPE =
	{
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
		EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX,
	};
	#endregion

	public bool isMenuOpen
	{
		get { return m_IsMenuOpen; }
		set { m_IsMenuOpen = value; }
	}

	public EDebugSeqeuenceType sequenceType
	{
		get { return m_SequenceType; }
		set { m_SequenceType = value; }
	}

	public EDebugParentType selectParentType
	{
		get { return m_SelectParentType; }
		set { m_SelectParentType = value; }
	}

	/// <summary>
	/// Returns the live array itself, so changes made through it affect the menu.
	/// </summary>
	public DebugParentObj[] parentObjects
	{
		get { return m_ParentObjects; }
	}

	/// <summary>
	/// Returns a copy of the struct, but debugObject in the copy still points to the same
	/// GameObject. No bounds check is done, so both indexes must be valid and the parent must have
	/// children.
	/// </summary>
	public DebugChildObj GetDebugChildObj( int parentType, int childNo )
	{
		return m_ParentObjects[parentType].childObj[childNo];
	}
	
	private EJackpotButtonState				m_JackpotButtonState;
	private ESocialJackpotButtonState		m_SocialJackpotButtonState;
	private EJackpotLoggerState				m_JackpotLoggerButtonState;
	private EEventLapButtonState			m_EventLapButtonState;
	
	public EJackpotButtonState jackpotButtonState
	{
		get { return m_JackpotButtonState; }
		set { m_JackpotButtonState = value; }
	}


	public ESocialJackpotButtonState socialJackpotButtonState
	{
		get { return m_SocialJackpotButtonState; }
		set { m_SocialJackpotButtonState = value; }
	}


	public EJackpotLoggerState jackpotLoggerButtonState
	{
		get { return m_JackpotLoggerButtonState; }
		set { m_JackpotLoggerButtonState = value; }
	}

	public EEventLapButtonState eventLapButtonState
	{
		get { return m_EventLapButtonState; }
		set { m_EventLapButtonState = value; }
	}

    /// <summary>
    /// Awake does not set this field, so it starts at eSTATE_NONE, the zero default of C# fields.
    /// </summary>
    private ECheckPointButtonState          m_CheckPointButtonState;
    public ECheckPointButtonState checkPointButtonState
    {
        get { return m_CheckPointButtonState; }
        set { m_CheckPointButtonState = value; }
    }

    public float cameraDefPosX
	{
		get { return m_CameraDefPosX; }
		set { m_CameraDefPosX = value; }
	}

	public float cameraDefPosY
	{
		get { return m_CameraDefPosY; }
		set { m_CameraDefPosY = value; }
	}

	public float cameraDefPosZ
	{
		get { return m_CameraDefPosZ; }
		set { m_CameraDefPosZ = value; }
	}

	public float cameraDefRotX
	{
		get { return m_CameraDefRotX; }
		set { m_CameraDefRotX = value; }
	}

	public float cameraDefRotY
	{
		get { return m_CameraDefRotY; }
		set { m_CameraDefRotY = value; }
	}

	public float cameraDefRotZ
	{
		get { return m_CameraDefRotZ; }
		set { m_CameraDefRotZ = value; }
	}

	/// <summary>
	/// Looks up the scene object named by OBJECT_NAME the first time and caches its component.
	/// GameObject.Find only sees active objects, so while that object is missing or inactive this
	/// returns null and tries again on the next call.
	/// </summary>
	public static DebugMenu Instance()
	{
		if ( m_Instance == null )
		{
			GameObject	obj										= GameObject.Find( OBJECT_NAME );
			if ( obj != null )
			{
				m_Instance											= obj.GetComponent<DebugMenu>();
			}
		}
		return m_Instance;
	}

	/// <summary>
	/// Runs before Start. GameObject.Find only returns active objects, so the templates and
	/// overlays must be active in the scene at this point; Start hides them afterwards.
	/// </summary>
	void Awake()
	{
		m_IsMenuOpen											= false;
		m_BaseButtonObj											= GameObject.Find( BASE_BUTTON );
		m_BaseCheckBoxObj										= GameObject.Find( BASE_CHECKBOX );
		m_BaseLabelObj											= GameObject.Find( BASE_LABEL );
		m_BaseInputObj											= GameObject.Find( BASE_INPUT );
		m_BaseBackGroundObj										= GameObject.Find( BASE_BACKGROUND );
		m_LogDispObj											= GameObject.Find( LOG_DISP_OBJ );
		m_LogDispBossPattern									= GameObject.Find( LOG_DISP_BOSS_PATTERN );
		m_JackpotButtonState									= EJackpotButtonState.eSTATE_NONE;
		m_SocialJackpotButtonState								= ESocialJackpotButtonState.eSTATE_NONE;		
		m_JackpotLoggerButtonState								= EJackpotLoggerState.eSTATE_NONE;
		m_EventLapButtonState									= EEventLapButtonState.eSTATE_NONE;
		m_CameraDefPosX											= 0.0f;
		m_CameraDefPosY											= 0.0f;
		m_CameraDefPosZ											= 0.0f;
		m_CameraDefRotX											= 0.0f;
		m_CameraDefRotY											= 0.0f;
		m_CameraDefRotZ											= 0.0f;
	}

	// Use this for initialization
	void Start()
	{
		// Hides the templates so only clones are ever seen. Clones made afterwards in
		// _CreateParentDebugMenu copy this inactive state.
		m_BaseButtonObj.SetActive( false );
		m_BaseCheckBoxObj.SetActive( false );
		m_BaseLabelObj.SetActive( false );
		m_BaseInputObj.SetActive( false );
		m_BaseBackGroundObj.SetActive( false );
		m_LogDispObj.SetActive( false );
		m_LogDispBossPattern.SetActive( false );

		// The scroll bar stays hidden while the menu is closed. OpenDebugMenu and
		// OpenChildDebugMenu show it again.
		GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel2D/scroll_bar" ).gameObject.SetActive( false );

		// Has to run after the template lookups in Awake, because every parent and child is cloned
		// from those templates.
		_CreateParentDebugMenu();
	}

	// Update is called once per frame
	void Update()
	{
		// Called every frame, but it only does work while the boss pattern overlay is active.
		_UpdateLogDispBossPattern();
	}

	/// <summary>
	/// Shows the top-level list of parents and sets the sequence to PARENT.
	/// </summary>
	public void OpenDebugMenu()
	{
		sequenceType											= EDebugSeqeuenceType.eDEBUG_SEQ_TYPE_PARENT;
		// Shows the scroll bar and resets the scroll value, panel position and clip range, so the
		// list starts at the first row whatever was scrolled before. OpenChildDebugMenu repeats
		// this same reset.
		GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel2D/scroll_bar" ).gameObject.SetActive( true );
		GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel2D/scroll_bar" ).GetComponent<UIScrollBar>().scrollValue = 0.0f;
		GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel" ).position = Vector3.zero;
		( GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel" ).GetComponent<UIPanel>() ).clipRange = new Vector4( 0, 0, 0, 960 );

		OpenParentDebugMenu();

		m_BaseBackGroundObj.SetActive( true );

		// Sizes the background to the parent count: 24 × 50 = 1200.
		_ChangeBackGroundSize( m_ParentObjects.Length );
	}

	public void OpenParentDebugMenu()
	{
		for ( int i = 0 ; i < m_ParentObjects.Length ; i++ )
		{
			m_ParentObjects[i].parentObj.SetActive( true );
		}
	}

	/// <summary>
	/// parentType is an index into m_ParentObjects. Values at or past the parent count, and parents
	/// without children, return with no change and the parent list stays visible. The text refresh
	/// follows selectParentType rather than this argument, so set selectParentType to the same
	/// parent before calling.
	/// </summary>
	public void OpenChildDebugMenu( int parentType )
	{
		if ( parentType >= m_ParentObjects.Length )
		{
			return;
		}

		if ( m_ParentObjects[parentType].childObj != null )
		{
			CloseParentDebugMenu();
			GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel2D/scroll_bar" ).gameObject.SetActive( true );
			GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel2D/scroll_bar" ).GetComponent<UIScrollBar>().scrollValue = 0.0f;
			GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel" ).position = Vector3.zero;
			( GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel" ).GetComponent<UIPanel>() ).clipRange = new Vector4( 0, 0, 0, 960 );
			sequenceType										= EDebugSeqeuenceType.eDEBUG_SEQ_TYPE_CHILDREN;
			// Sizes the background to this parent's child count, e.g. Game's 25 children × 50 =
			// 1250.
			_ChangeBackGroundSize( m_ParentObjects[parentType].childObj.Length );

			// Refreshes the texts while the children are still hidden, so they first appear with
			// current values.
			_ChangeChildDebugText();

			for ( int i = 0 ; i < m_ParentObjects[parentType].childObj.Length ; i++ )
			{
				m_ParentObjects[parentType].childObj[i].debugObject.SetActive( true );
			}
		}
	}

	/// <summary>
	/// Returns to the closed state: clears the selection, hides every parent and child, and hides
	/// the scroll bar and background.
	/// </summary>
	public void CloseDebugMenu()
	{
		sequenceType											= EDebugSeqeuenceType.eDEBUG_SEQ_TYPE_BASE;
		selectParentType										= EDebugParentType.eDEBUG_PARENT_TYPE_NONE;

		CloseParentDebugMenu();
		for ( int i = 0 ; i < m_ParentObjects.Length ; i++ )
		{
			CloseChildDebugMenu( i );
		}

		GameObject.Find( OBJECT_NAME ).transform.FindChild( "debugmenu_camera/Anchor/Panel2D/scroll_bar" ).gameObject.SetActive( false );
		m_BaseBackGroundObj.SetActive( false );
	}

	public void CloseParentDebugMenu()
	{
		for ( int i = 0 ; i < m_ParentObjects.Length ; i++ )
		{
			m_ParentObjects[i].parentObj.SetActive( false );
		}
	}

	/// <summary>
	/// Hides one parent's children. Out-of-range indexes and parents without children are ignored.
	/// </summary>
	public void CloseChildDebugMenu( int parentType )
	{
		if ( parentType >= m_ParentObjects.Length )
		{
			return;
		}
		if ( m_ParentObjects[parentType].childObj != null )
		{
			for ( int i = 0 ; i < m_ParentObjects[parentType].childObj.Length ; i++ )
			{
				m_ParentObjects[parentType].childObj[i].debugObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Changes only the y scale of the background; x and z keep whatever the template had.
	/// </summary>
	private void _ChangeBackGroundSize( int num )
	{
		Transform trans											= m_BaseBackGroundObj.transform;
		Vector3 vec												= trans.localScale;
		vec.y													= BACKGROUND_SCALE_DIST * num;
		trans.localScale										= vec;
	}

	/// <summary>
	/// Creates one entry per parent number below MAX by cloning the button template. Each parent's
	/// children are built right away, so every entry exists, hidden, once Start finishes.
	/// </summary>
	private void _CreateParentDebugMenu()
	{
		m_ParentObjects											= new DebugParentObj[ (int)EDebugParentType.eDEBUG_PARENT_TYPE_MAX ];

		for ( int i = 0 ; i < m_ParentObjects.Length ; i++ )
		{
			Transform trans											= m_BaseButtonObj.transform;
			m_ParentObjects[i].parentObj							= Instantiate( m_BaseButtonObj, trans.position, trans.rotation ) as GameObject;
			m_ParentObjects[i].parentObj.name						= PARENT_DEBUG_MENU_NAME + i;

			Transform	trans2										= m_ParentObjects[i].parentObj.transform;
			// Places the clone under the template's own parent, so it shares that panel and local
			// coordinate space. Children are later attached to the same object.
			trans2.parent											= trans.parent;

			// For example, i = 2 gives local position (-85, 350, 0).
			Vector3	vec												= new Vector3( PARENT_POS_X, PARENT_POS_Y + ( PARENT_DIST_Y * i ), 0.0f );
			trans2.localPosition									= vec;
			trans2.localRotation									= Quaternion.identity;
			trans2.localScale										= Vector3.one;

			UILabel	label											= trans2.Find( "Label" ).GetComponent<UILabel>();
			label.text												= DEBUG_PARENT_LABEL[i];
			// Index 2 is eDEBUG_PARENT_TYPE_CHANGE_SERVER. Its label gets the current server
			// suffix, with the URL name on a second line.
			if(i == 2)
			{
				label.text += LABEL_SERVER_NAME[(int)AppNetworkManager.Instance().serverAccessType] + "\n" + AppNetworkCommon.SERVER_ACCESS_URL_NAME[(int)AppNetworkManager.Instance().serverAccessType];
			}
			// Stays hidden until OpenDebugMenu shows the parents.
			m_ParentObjects[i].parentObj.SetActive( false );

			_CreateDefaultChildDebugMenu( i );
		}
	}

	/// <summary>
	/// Rebuilds the Server label from its base text every time, so repeated calls do not stack
	/// suffixes. serverType indexes both tables the same way serverAccessType does during creation.
	/// </summary>
	public void ChangeServerText(int serverType)
	{
		int parentType =(int)EDebugParentType.eDEBUG_PARENT_TYPE_CHANGE_SERVER;
		Transform trans = m_ParentObjects[parentType].parentObj.transform;
		UILabel label = trans.Find("Label").GetComponent<UILabel>();
		label.text = DEBUG_PARENT_LABEL[parentType];
		label.text += LABEL_SERVER_NAME[serverType] + "\n" + AppNetworkCommon.SERVER_ACCESS_URL_NAME[serverType];
	}

	/// <summary>
	/// Adds a parent's default children from its paired type and text arrays, in array order, so
	/// each array position becomes a child number. Return Menu and Server have no case here and get
	/// no children.
	/// </summary>
	private void _CreateDefaultChildDebugMenu( int parentType )
	{
		int	cnt, loop;
		EDebugParentType debugParentType										= (EDebugParentType)parentType;
		switch ( debugParentType )
		{
		case EDebugParentType.eDEBUG_PARENT_TYPE_SAVE_DATA:
			cnt	= DEFAULT_CHILD_SAVE_DATA_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_SAVE_DATA_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_SAVE_DATA_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_GAME:
			cnt	= DEFAULT_CHILD_GAME_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_GAME_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_GAME_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_CARD:
			cnt	= DEFAULT_CHILD_CARD_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_CARD_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_CARD_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_NEW_CARD:
			cnt	= DEFAULT_CHILD_NEW_CARD_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_NEW_CARD_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_NEW_CARD_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_ITEM:
			cnt	= DEFAULT_CHILD_ITEM_DEBUG_TYPE.Length;	
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_ITEM_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_ITEM_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_DECK:
			cnt	= DEFAULT_CHILD_DECK_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_DECK_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_DECK_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_USER_INFO:
			cnt	= DEFAULT_CHILD_USER_INFO_DEBUG_TYPE.Length;	
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_USER_INFO_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_JACKPOT:
			cnt	= DEFAULT_CHILD_JACKPOT_DEBUG_TYPE.Length;			
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_JACKPOT_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_JACKPOT_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_LOGIN_BONUS:
			cnt	= DEFAULT_CHILD_LOGIN_BONUS_DEBUG_TYPE.Length;			
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_LOGIN_BONUS_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_LOGIN_BONUS_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_APP_VERSION:
			// バージョン情報
			cnt	= DEFAULT_CHILD_APP_VERSION_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_APP_VERSION_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_APP_VERSION_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_CARD_BOOK:
			// 図鑑完成
			cnt	= DEFAULT_CHILD_CARD_BOOK_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_CARD_BOOK_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_CARD_BOOK_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_CHANGE_USER_INFO:
			// ユーザ情報
			cnt	= DEFAULT_CHILD_CHANGE_USER_INFO_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_CHANGE_USER_INFO_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_CHANGE_USER_INFO_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_EVENT_QUEST:
			cnt	= DEFAULT_CHILD_EVENT_QUEST_DEBUG_TYPE.Length;	
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_EVENT_QUEST_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_EVENT_QUEST_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_POPUP_INFO:
			cnt	= DEFAULT_CHILD_POPUP_INFO_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_POPUP_INFO_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_POPUP_INFO_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK:
			cnt	= DEFAULT_CHILD_NETWORK_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_NETWORK_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_NETWORK_DEBUG_TEXT[loop] );
			}
			break;
		case EDebugParentType.eDEBUG_PARENT_TYPE_TIPS:
			cnt	= DEFAULT_CHILD_TIPS_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_TIPS_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_TIPS_DEBUG_TEXT[loop] );
			}
			// Child 2 is the Level Limit input. It is filled with the player level only here,
			// during Start, and is not refreshed when the list opens.
			SetChildDebugMenuLabelText( debugParentType, 2, DataManager.Instance().playerData.level.ToString() );
			break;
		case EDebugParentType.eDEBUG_PARENT_TYPE_CAMERA:
			cnt	= DEFAULT_CHILD_CAMERA_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_CAMERA_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_CAMERA_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_CONTROL_PC:
			cnt	= DEFAULT_CHILD_CONTROL_PC_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_CONTROL_PC_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_CONTROL_PC_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_CONTROL_ENEMY:
			cnt	= DEFAULT_CHILD_CONTROL_ENEMY_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_CONTROL_ENEMY_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_CONTROL_ENEMY_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_INVITE:
			cnt	= DEFAULT_CHILD_INVITE_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_INVITE_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_INVITE_DEBUG_TEXT[loop] );
			}
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_SLOT_LOCK:
			cnt	= DEFAULT_CHILD_SLOT_LOCK_DEBUG_TYPE.Length;
			for( loop=0; loop<cnt; ++loop )
			{
				AddChildDebugMenu( debugParentType,
								  DEFAULT_CHILD_SLOT_LOCK_DEBUG_TYPE[loop],
								  DEFAULT_CHILD_SLOT_LOCK_DEBUG_TEXT[loop] );
			}
			break;
		case EDebugParentType.eDEBUG_PARENT_TYPE_LEGEND_PANEL:
		    cnt = DEFAULT_CHILD_LEGEND_PANEL_DEBUG_TYPE.Length;
		    for ( loop = 0; loop < cnt; ++loop )
		    {
		        AddChildDebugMenu(debugParentType,
                                  DEFAULT_CHILD_LEGEND_PANEL_DEBUG_TYPE[loop],
                                  DEFAULT_CHILD_LEGEND_PANEL_DEBUG_TEXT[loop]);
		    }
		    break;


		default:
			break;
		}
		return;
	}

	/// <summary>
	/// Clones the template that matches itemType, names the clone after its parent and position,
	/// and lays it out on the next free row. It then appends the clone hidden and returns its child
	/// number. _CreateDefaultChildDebugMenu builds every default list through this method.
	/// </summary>
	public int AddChildDebugMenu( EDebugParentType parentType, EDebugItemType itemType, string textName, int inputInt = 0, float inputFloat = 0 )
	{
		int childNo												= 0;
		int type												= (int)parentType;

		float posX												= PARENT_POS_X;
		// The first child gets a new one-element array at row 0, and later children take the
		// append branch below. Both branches produce the same layout, because row 0 already sits
		// at PARENT_POS_Y.
		if ( m_ParentObjects[type].childObj == null )
		{
			m_ParentObjects[type].childObj						= new DebugChildObj[ 1 ];
			m_ParentObjects[type].childObj[0].itemType			= itemType;
			if ( itemType == EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON )
			{
				m_ParentObjects[type].childObj[0].debugObject	= Instantiate( m_BaseButtonObj ) as GameObject;
			}
			else if ( itemType == EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX )
			{
				m_ParentObjects[type].childObj[0].debugObject	= Instantiate( m_BaseCheckBoxObj ) as GameObject;
				UICheckbox checkBox								= m_ParentObjects[type].childObj[0].debugObject.GetComponent<UICheckbox>();
				// Checkboxes always start unchecked, whatever state the template had.
				checkBox.isChecked								= false;
				posX											= PARENT_CHECKBOX_X;
			}
			else if ( itemType == EDebugItemType.eDEBUG_ITEM_TYPE_LABEL )
			{
				m_ParentObjects[type].childObj[0].debugObject	= Instantiate( m_BaseLabelObj ) as GameObject;
				posX											= PARENT_LABEL_X;
			}
			else
			{
				m_ParentObjects[type].childObj[0].debugObject	= Instantiate( m_BaseInputObj ) as GameObject;
				posX											= PARENT_INPUT_X;
			}
			m_ParentObjects[type].childObj[0].debugObject.name	= CHILD_DEBUG_MENU_NAME + "_" + type + "_" + 0;

			GameObject parentObj								= m_ParentObjects[type].parentObj;
			GameObject childObj									= m_ParentObjects[type].childObj[0].debugObject;

			Transform trans										= childObj.transform;
			// Children are attached to the parent button's parent, not to the button. Hiding a
			// parent therefore leaves its children alone, which is why the open and close methods
			// handle the two groups separately.
			trans.parent										= parentObj.transform.parent;
			Vector3 vec											= new Vector3( posX, PARENT_POS_Y, -0.5f );
			trans.localPosition									= vec;
			trans.localRotation									= Quaternion.identity;
			trans.localScale									= Vector3.one;

			// Buttons, checkboxes and inputs keep their text on a child object named "Label". A
			// label clone is itself the UILabel.
			if ( itemType != EDebugItemType.eDEBUG_ITEM_TYPE_LABEL )
			{
				UILabel label									= trans.Find( "Label" ).GetComponent<UILabel>();
				label.text										= textName;
			}
			else
			{
				UILabel label									= childObj.GetComponent<UILabel>();
				label.text										= textName;

				// Label rows get the fixed scale (30, 40, 1) instead of Vector3.one.
				trans.localScale								= new Vector3( 30.0f, 40.0f, 1.0f );
			}

			childObj.SetActive( false );
		}
		else
		{
			// idx is the current child count, and it becomes both the new child number and its
			// row. For example, a third child gets idx 2 and y = 450 - 100 = 350.
			int idx											= m_ParentObjects[type].childObj.Length;

			DebugChildObj[] childObjTmp						= new DebugChildObj[ 1 ];
			childObjTmp[0].itemType							= itemType;
			if ( itemType == EDebugItemType.eDEBUG_ITEM_TYPE_BUTTON )
			{
				childObjTmp[0].debugObject					= Instantiate( m_BaseButtonObj ) as GameObject;
			}
			else if ( itemType == EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX )
			{
				childObjTmp[0].debugObject					= Instantiate( m_BaseCheckBoxObj ) as GameObject;
				UICheckbox checkBox							= childObjTmp[0].debugObject.GetComponent<UICheckbox>();
				checkBox.isChecked							= false;
				posX										= PARENT_CHECKBOX_X;
			}
			else if ( itemType == EDebugItemType.eDEBUG_ITEM_TYPE_LABEL )
			{
				childObjTmp[0].debugObject					= Instantiate( m_BaseLabelObj ) as GameObject;
				posX										= PARENT_LABEL_X;
			}
			else
			{
				childObjTmp[0].debugObject					= Instantiate( m_BaseInputObj ) as GameObject;
				posX										= PARENT_INPUT_X;
			}
			childObjTmp[0].debugObject.name					= CHILD_DEBUG_MENU_NAME + "_" + type + "_" + idx;

			Transform trans									= childObjTmp[0].debugObject.transform;
			trans.parent									= m_ParentObjects[type].parentObj.transform.parent;
			Vector3 vec										= new Vector3( posX, PARENT_POS_Y + ( PARENT_DIST_Y * idx ), -0.5f );
			trans.localPosition								= vec;
			trans.localRotation								= Quaternion.identity;
			trans.localScale								= Vector3.one;

			if ( itemType != EDebugItemType.eDEBUG_ITEM_TYPE_LABEL )
			{
				UILabel label									= trans.Find( "Label" ).GetComponent<UILabel>();
				label.text										= textName;
			}
			else
			{
				UILabel label									= childObjTmp[0].debugObject.GetComponent<UILabel>();
				label.text										= textName;

				trans.localScale								= new Vector3( 30.0f, 40.0f, 1.0f );
			}

			childObjTmp[0].debugObject.SetActive( false );

			// Grows the array by one and stores the new entry at the end, copying the array on
			// every addition. Passing m_ParentObjects[type].childObj by ref works because array
			// elements are variables.
			Array.Resize( ref m_ParentObjects[type].childObj, idx + 1 );
			m_ParentObjects[type].childObj[idx]				= childObjTmp[0];

			childNo											= idx;
		}
		return childNo;
	}

	/// <summary>
	/// Gets a child number from a clone's name by parsing the third underscore-separated part, e.g.
	/// "ChildDebugMenu_3_7" gives 7. The parent number is not returned. Only child-format names
	/// have three parts, and int.Parse throws if that part is not a number.
	/// </summary>
	public int GetChildDebugNo( string gameObjectName )
	{
		int childNo												= 0;
		int arrayNum											= 3;
		string[] names											= gameObjectName.Split( new char[] { '_' } );
		childNo													= int.Parse( names[arrayNum - 1] );
		return childNo;
	}

	/// <summary>
	/// Reads a child's current value by its item type. Checkboxes return a bool, INPUT_INT an int,
	/// INPUT_FLOAT a float and INPUT_STRING a string. Buttons and labels fall through to default
	/// and return a plain new object. Callers unbox to the matching type, e.g. (int) for INPUT_INT.
	/// </summary>
	public object GetChildDebugValue( EDebugParentType parentType, int childDebugMenuNo )
	{
		object val												= new object();
		EDebugItemType itemType									= m_ParentObjects[(int)parentType].childObj[childDebugMenuNo].itemType;
		GameObject childObj										= m_ParentObjects[(int)parentType].childObj[childDebugMenuNo].debugObject;
		switch ( itemType )
		{
		case EDebugItemType.eDEBUG_ITEM_TYPE_CHECKBOX:
			UICheckbox checkBox									= childObj.GetComponent<UICheckbox>();
			val													= checkBox.isChecked;
			break;

		case EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_INT:
			UIInput inputInt									= childObj.GetComponent<UIInput>();
			// Parses the displayed label text, so "12" gives 12, and text that is not an integer
			// makes Convert.ToInt32 throw a FormatException. SetChildDebugMenuLabelText writes
			// this same label, so values set through it are read back here.
			val													= Convert.ToInt32( inputInt.label.text );
			break;

		case EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_FLOAT:
			UIInput inputFloat									= childObj.GetComponent<UIInput>();
			val													= Convert.ToSingle( inputFloat.label.text );
			break;

		case EDebugItemType.eDEBUG_ITEM_TYPE_INPUT_STRING:
			UIInput inputString									= childObj.GetComponent<UIInput>();
			val													= inputString.text.ToString();
			break;

		default:
			break;
		}
		return val;
	}

	/// <summary>
	/// Writes into a child's visible label, using the same Label-versus-self rule as
	/// AddChildDebugMenu. For input children this replaces the shown value that GetChildDebugValue
	/// reads.
	/// </summary>
	public void SetChildDebugMenuLabelText( EDebugParentType parentType, int childDebugMenuNo, string text )
	{
		EDebugItemType itemType									= m_ParentObjects[(int)parentType].childObj[childDebugMenuNo].itemType;
		GameObject childObj										= m_ParentObjects[(int)parentType].childObj[childDebugMenuNo].debugObject;
		if ( itemType != EDebugItemType.eDEBUG_ITEM_TYPE_LABEL )
		{
			Transform trans										= childObj.transform;
			UILabel label										= trans.Find( "Label" ).GetComponent<UILabel>();
			label.text											= text;
		}
		else
		{
			UILabel label										= childObj.GetComponent<UILabel>();
			label.text											= text;
		}
	}

	/// <summary>
	/// Refreshes the selected parent's child texts from live data just before the list is shown.
	/// Parents without a case keep their current texts.
	/// </summary>
	private void _ChangeChildDebugText()
	{

		switch ( selectParentType )
		{
		case EDebugParentType.eDEBUG_PARENT_TYPE_GAME:
			int maxArea											= 40;
			// Derives the upper bound shown in the range: 40 - 1 = 39, so label 7 reads
			// "ForceHitType [0-39]".
			maxArea												= maxArea - 1;

			string maxAreaStr									= DEFAULT_CHILD_GAME_DEBUG_TEXT[7] + " [0-" + maxArea + "]";
			SetChildDebugMenuLabelText( selectParentType, 7, maxAreaStr );

			SetCheckPointButtonText();
            break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_CARD:
			int cardNum											= 0;
			// Counts cards whose uniqueId is above zero. Five such cards give "Card No [0-4]", and
			// none gives "Card No [0--1]".
			for ( int i = 0 ; i < DataManager.Instance().playerData.cardData.Length ; i++ )
			{
				if ( DataManager.Instance().playerData.cardData[i].uniqueId > 0 )
				{
					cardNum										+= 1;
				}
			}
			cardNum												= cardNum - 1;
			string cardNumStr									= DEFAULT_CHILD_CARD_DEBUG_TEXT[1] + " [0-" + cardNum + "]";
			SetChildDebugMenuLabelText( selectParentType, 1, cardNumStr );
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_NEW_CARD:
			// A databaseCardAll of 100 entries gives "Card No [0-99]".
			int newCardNum										= DataManager.Instance().playerData.databaseCardAll.Length;
			newCardNum											= newCardNum - 1;
			string newCardNumStr								= DEFAULT_CHILD_NEW_CARD_DEBUG_TEXT[1] + " [0-" + newCardNum + "]";
			SetChildDebugMenuLabelText( selectParentType, 1, newCardNumStr );
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_ITEM:
			int itemAdjustNum									= 25;
			itemAdjustNum										= itemAdjustNum - 1;

			// Reads the item number typed into input 7, casts it to ItemData.EItemType, and writes
			// that item's count into input 9. Opening the list therefore shows the count for
			// whatever number the input currently holds.
			int itemType										= (int)GetChildDebugValue( EDebugParentType.eDEBUG_PARENT_TYPE_ITEM, 7 );
			int itemNum											= DataManager.Instance().playerData.itemData.GetItemNum( (ItemData.EItemType)itemType );
			SetChildDebugMenuLabelText( EDebugParentType.eDEBUG_PARENT_TYPE_ITEM, 9, itemNum.ToString() );

			// 25 - 1 = 24, so label 6 reads "Item No [0-24]".
			string itemNumStr									= DEFAULT_CHILD_ITEM_DEBUG_TEXT[6] + " [0-" + itemAdjustNum + "]";
			SetChildDebugMenuLabelText( selectParentType, 6, itemNumStr );
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_USER_INFO:
			PlayerData playerData								= DataManager.Instance().playerData;
			SetChildDebugMenuLabelText( selectParentType, 1, playerData.userId.ToString() );
			SetChildDebugMenuLabelText( selectParentType, 2, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[2] + "[ " + playerData.password.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 3, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[3] + "[ " + playerData.userName.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 4, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[4] + "[ " + playerData.level.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 5, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[5] + "[ " + playerData.stamina.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 6, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[6] + "[ " + playerData.friendOldMax.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 7, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[7] + "[ " + playerData.friend.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 8, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[8] + "[ " + playerData.friendMax.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 9, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[9] + "[ " + playerData.friendPoint.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 10, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[10] + "[ " + playerData.star.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 11, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[11] + "[ " + playerData.dia.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 12, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[12] + "[ " + playerData.latestArea.ToString() + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 13, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[13] + "[ " + playerData.latestStage.ToString() + " ]" );
			// Text entry 15 is a line break, so the device token shows on its own line.
			SetChildDebugMenuLabelText( selectParentType, 14, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[14] + "[ " + DataManager.Instance().appVersion + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 15, DEFAULT_CHILD_USER_INFO_DEBUG_TEXT[15] + "[ " + Notification.m_DeviceTokenDebug + " ]" );
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_JACKPOT:
			SetJackpotButtonText();
			SetSocialJackpotButtonText();
			SetJackpotLoggerButtonText();
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_LOGIN_BONUS:
			// Uses the device's local clock at the moment the list opens; the labels do not update
			// while the list stays open.
			string nowDate										= DateTime.Now.ToString( "yyyy/MM/dd" );
			SetChildDebugMenuLabelText( selectParentType, 1, DEFAULT_CHILD_LOGIN_BONUS_DEBUG_TEXT[1] + "[ " + nowDate + " ]" );
			string nowTime										= DateTime.Now.ToString( "HH:mm:ss" );
			SetChildDebugMenuLabelText( selectParentType, 2, DEFAULT_CHILD_LOGIN_BONUS_DEBUG_TEXT[2] + "[ " + nowTime + " ]" );
			// Splits lastBonusTime on commas and writes part i into child 3 + i. For example,
			// "A,B" gives child 3 "BonusDate[ A ]" and child 4 "BonusTime[ B ]".
			string[] strArray									= DataManager.Instance().loginBonusData.lastBonusTime.Split( new char[] { ',' } );
			for ( int i = 0 ; i < strArray.Length ; i++ )
			{
				SetChildDebugMenuLabelText( selectParentType, 3 + i, DEFAULT_CHILD_LOGIN_BONUS_DEBUG_TEXT[3 + i] + "[ " + strArray[i] + " ]" );
			}

			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_APP_VERSION:
			// Splits the version on dots. The first three parts go to inputs 1, 3 and 5, and the
			// fourth goes to input 7, or "00" if there is none. "1.2.3" gives 1, 2, 3 and "00". At
			// least three parts are required.
			string[] verArray									= DataManager.Instance().appVersion.Split( new char[]{'.'} );

			SetChildDebugMenuLabelText( selectParentType, 1, verArray[0] );
			SetChildDebugMenuLabelText( selectParentType, 3, verArray[1] );
			SetChildDebugMenuLabelText( selectParentType, 5, verArray[2] );
			if ( verArray.Length >= 4 )
			{
				SetChildDebugMenuLabelText( selectParentType, 7, verArray[3] );
			}
			else
			{
				SetChildDebugMenuLabelText( selectParentType, 7, "00" );
			}

			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_CHANGE_USER_INFO:
			PlayerData playerDataUserInfo						= DataManager.Instance().playerData;
			SetChildDebugMenuLabelText( selectParentType, 1, playerDataUserInfo.level.ToString() );
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK:
			SetChildDebugMenuLabelText( selectParentType, 1, AppNetworkManager.Instance().localServerURL.ToString() );
			break;

		case EDebugParentType.eDEBUG_PARENT_TYPE_CAMERA:
			float posX = 0.0f;
			float posY = 0.0f;
			float posZ = 0.0f;

			float rotX = 0.0f;
			float rotY = 0.0f;
			float rotZ = 0.0f;

			// Reads the local transform of "Main Camera" and shows all six values as zero if it is
			// not found. Rotation comes from eulerAngles, in degrees.
			GameObject obj = GameObject.Find( "Main Camera" );
			if(obj != null)
			{
				posX											= obj.transform.localPosition.x;
				posY											= obj.transform.localPosition.y;
				posZ											= obj.transform.localPosition.z;

				rotX											= obj.transform.localRotation.eulerAngles.x;
				rotY											= obj.transform.localRotation.eulerAngles.y;
				rotZ											= obj.transform.localRotation.eulerAngles.z;
			}

			SetChildDebugMenuLabelText( selectParentType, 1, DEFAULT_CHILD_CAMERA_DEBUG_TEXT[1] + "[ " + posX + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 4, DEFAULT_CHILD_CAMERA_DEBUG_TEXT[4] + "[ " + posY + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 7, DEFAULT_CHILD_CAMERA_DEBUG_TEXT[7] + "[ " + posZ + " ]" );

			SetChildDebugMenuLabelText( selectParentType, 10, DEFAULT_CHILD_CAMERA_DEBUG_TEXT[10] + "[ " + rotX + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 13, DEFAULT_CHILD_CAMERA_DEBUG_TEXT[13] + "[ " + rotY + " ]" );
			SetChildDebugMenuLabelText( selectParentType, 16, DEFAULT_CHILD_CAMERA_DEBUG_TEXT[16] + "[ " + rotZ + " ]" );
			break;
		}
		return;
	}

	/// <summary>
	/// Writes child 3 of the selected parent, so it only makes sense while selectParentType is
	/// Jackpot. For example, eSTATE_GET_JACKPOT shows "[Get Jackpot]".
	/// </summary>
	public void SetJackpotButtonText()
	{
		SetChildDebugMenuLabelText( selectParentType, 3, JACKPOT_BUTTON_TEXT[(int)m_JackpotButtonState] );
        return;
    }
    
	public void SetSocialJackpotButtonText()
	{
		SetChildDebugMenuLabelText( selectParentType, 5, SOCIAL_JACKPOT_BUTTON_TEXT[(int)m_SocialJackpotButtonState] );
		return;
	}

	public void SetJackpotLoggerButtonText()
	{
		SetChildDebugMenuLabelText( selectParentType, 7, JACKPOT_LOGGER_BUTTON_TEXT[(int)m_JackpotLoggerButtonState] );
        return;
    }

	/// <summary>
	/// Writes child 4 of the selected parent, the Event Quest lap button. _ChangeChildDebugText
	/// never calls this.
	/// </summary>
	public void SetEventLapButtonText()
	{
		SetChildDebugMenuLabelText( selectParentType, 4, EVENT_LAP_BUTTON_TEXT[(int)m_EventLapButtonState] );
		return;
	}
    
	/// <summary>
	/// Toggles by inverting activeInHierarchy. If an ancestor is inactive, that reads false, so the
	/// call then always activates the object itself.
	/// </summary>
	public void FlipSlotLogDisplay()
	{
		m_LogDispObj.SetActive( !m_LogDispObj.activeInHierarchy );
	}

	public void SetSlotLog( string str )
    {
        if ( m_LogDispObj != null )
        {
            m_LogDispObj.transform.FindChild( "Label" ).GetComponent<UILabel>().text = str;
        }
    }

	/// <summary>
	/// Calls SetActive only when the visible state differs from the one requested.
	/// </summary>
	public void SetLogBossPatternVisible( bool visible )
	{
		if ( m_LogDispBossPattern.activeInHierarchy != visible )
		{
			m_LogDispBossPattern.SetActive( visible );
		}
	}
    
    /// <summary>
    /// Writes child 24 of the selected parent, the Game list's check point button.
    /// </summary>
    public void SetCheckPointButtonText()
    {
        SetChildDebugMenuLabelText(selectParentType, 24, CHECK_POINT_BUTTON_TEXT[(int)m_CheckPointButtonState]);
        return;
    }

	/// <summary>
	/// While the overlay is active, rebuilds its text every frame. Outside battle it shows "[Not
	/// Battle-Time]" followed by Time.time, so the text visibly changes each frame. During battle
	/// it lists the pattern ID, then each boss's index, ID and name, separated by blank lines.
	/// </summary>
	private void _UpdateLogDispBossPattern()
	{
		if ( m_LogDispBossPattern != null && m_LogDispBossPattern.activeSelf )
		{
			string text = "[Not Battle-Time]" + Time.time;

			if ( DataManager.Instance().questManager != null &&
				DataManager.Instance().questManager.isBattle )
			{
				BossDataManager bossDataManager = DataManager.Instance().bossDataManager;

				text = "[PatternID]   " + bossDataManager.patternID + "\n";
				text += "\n";

				for ( int i = 0; i < bossDataManager.bossDataList.Count; i++ )
				{
					BossData bossData = bossDataManager.bossDataList[i];
					text += "[BossID" + i + "]      " + bossData.databaseBoss.id + "\n";
					text += "[CardName" + i + "]  " + bossData.databaseBoss.name + "\n";
					text += "\n";
				}
			}

			m_LogDispBossPattern.transform.FindChild( "Label" ).GetComponent<UILabel>().text = text;
		}
	}

    /// <summary>
    /// Indexes CHECK_POINT_BUTTON_TEXT. eSTATE_NUM (7) equals that array's length, and the last
    /// valid state is eSTATE_ITEM_RED.
    /// </summary>
    public enum ECheckPointButtonState
    {
        eSTATE_NONE,
        eSTATE_MONSTER,
        eSTATE_CARD,
        eSTATE_STAR,
        eSTATE_COIN,
        eSTATE_ITEM_GREEN,
        eSTATE_ITEM_RED,

        eSTATE_NUM,
    };

}
