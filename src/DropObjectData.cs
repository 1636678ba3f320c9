/*
 * Holds the state of one dropped object: its kind, its world position and rotation, a hit flag and
 * a controller ID. OBJECT_NAME and EDropType run in parallel, so casting a type to int gives the
 * index of that type's object name in the array. A new instance starts with no type, so a caller
 * must assign a real type before using it to look up a name.
 */
using UnityEngine;

public class DropObjectData
{
	/// <summary>
	/// Entry i is the name for the EDropType whose value is i, so the two lists must keep the same
	/// order. For example, eDROP_TYPE_SKULL is 25 and maps to "obj_skull_coin". Indexing with
	/// eDROP_TYPE_NONE (-1) or eDROP_TYPE_NUM (48) falls outside the array and throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static readonly string[] OBJECT_NAME = 
	{
		"obj_coin_normal",//eDROP_TYPE_COIN
		"obj_coin_big",//eDROP_TYPE_COIN_BIG
		"obj_coin_fire",//eDROP_TYPE_COIN_FIRE
		"obj_coin_water",//eDROP_TYPE_COIN_WATER
		"obj_coin_wind",//eDROP_TYPE_COIN_WIND
		"obj_coin_star",//eDROP_TYPE_COIN_STAR
		"obj_coin_dark",//eDROP_TYPE_COIN_DARK
		"obj_portion_s",//eDROP_TYPE_PORTION_S
		"obj_portion_l",//eDROP_TYPE_PORTION_L
		"obj_jem_red",//eDROP_TYPE_JEM_RED
		"obj_jem_blue",//eDROP_TYPE_JEM_BLUE
		"obj_jem_green",//eDROP_TYPE_JEM_GREEN
		"obj_jem_yellow",//eDROP_TYPE_JEM_YELLOW
		"obj_jem_black",//eDROP_TYPE_JEM_BLACK
		"obj_treasure_unit_green",//eDROP_TYPE_TREASURE_BOX_UNIT_GREEN
		"obj_treasure_unit_red",//eDROP_TYPE_TREASURE_BOX_UNIT_RED
		"obj_treasure_unit_gold",//eDROP_TYPE_TREASURE_BOX_UNIT_GOLD
		"obj_treasure_star_green",//eDROP_TYPE_TREASURE_BOX_STAR_GREEN
		"obj_treasure_star_red",//eDROP_TYPE_TREASURE_BOX_STAR_RED
		"obj_treasure_star_gold",//eDROP_TYPE_TREASURE_BOX_STAR_GOLD
		"obj_treasure_coin_green",//eDROP_TYPE_TREASURE_BOX_COIN_GREEN
		"obj_treasure_coin_red",//eDROP_TYPE_TREASURE_BOX_COIN_RED
		"obj_treasure_coin_gold",//eDROP_TYPE_TREASURE_BOX_COIN_GOLD
		"obj_treasure_item_green",//eDROP_TYPE_TREASURE_BOX_ITEM_GREEN
		"obj_treasure_item_red",//eDROP_TYPE_TREASURE_BOX_ITEM_RED
		"obj_skull_coin",//eDROP_TYPE_SKULL
		"obj_bomb",//eDROP_TYPE_BOMB
		"ball_earth_prefab",//eDROP_TYPE_ROULETTE_BALL_EARTH
		"ball_moon_prefab",//eDROP_TYPE_ROULETTE_BALL_MOON
		"ball_sun_prefab",//eDROP_TYPE_ROULETTE_BALL_SUN
		"obj_apple",//eDROP_TYPE_APPLE
		"obj_amubulance",//eDROP_TYPE_AMBULANCE
		"obj_sword",//eDROP_TYPE_SWORD
		"obj_shield",//eDROP_TYPE_SHIELD
		"obj_watch",//eDROP_TYPE_WATCH
		"obj_crown",//eDROP_TYPE_CROWN
		"obj_text_J_prefab",//eDROP_TYPE_JP_J
		"obj_text_A_prefab",//eDROP_TYPE_JP_A
		"obj_text_C_prefab",//eDROP_TYPE_JP_C
		"obj_text_K_prefab",//eDROP_TYPE_JP_K
		"obj_text_P_prefab",//eDROP_TYPE_JP_P
		"obj_text_O_prefab",//eDROP_TYPE_JP_O
		"obj_text_T_prefab",//eDROP_TYPE_JP_T
		"obj_orbR_prefab",//eDROP_TYPE_ORB_RED
		"obj_orbG_prefab",//eDROP_TYPE_ORB_GREEN
		"obj_jem_clear",//eDROP_TYPE_JEM_WHITE
		"obj_skull_coin_big",//eDROP_TYPE_BIG_SKULL
		"obj_bomb_big",//eDROP_TYPE_BIG_BOMB
	};

	/// <summary>
	/// Values rise by one from 0, so a new type has to be inserted at the matching position in
	/// OBJECT_NAME. Otherwise every later type would map to the wrong name.
	/// </summary>
	public enum EDropType
	{
		/// <summary>
		/// Marks that no type has been chosen; the constructor starts every instance with this
		/// value.
		/// </summary>
		eDROP_TYPE_NONE = -1,
		eDROP_TYPE_COIN = 0,//"obj_coin_normal",
		eDROP_TYPE_COIN_BIG,//"obj_coin_big",
		eDROP_TYPE_COIN_FIRE,//"obj_coin_fire",
		eDROP_TYPE_COIN_WATER,//"obj_coin_water",
		eDROP_TYPE_COIN_WIND,//"obj_coin_wind",
		eDROP_TYPE_COIN_STAR,//"obj_coin_star",
		eDROP_TYPE_COIN_DARK,//"obj_coin_dark",
		eDROP_TYPE_PORTION_S,//"obj_portion_s",
		eDROP_TYPE_PORTION_L,//"obj_portion_l",
		eDROP_TYPE_JEM_RED,//"obj_jem_red",
		eDROP_TYPE_JEM_BLUE,//"obj_jem_blue",
		eDROP_TYPE_JEM_GREEN,//"obj_jem_green",
		eDROP_TYPE_JEM_YELLOW,//"obj_jem_yellow",
		eDROP_TYPE_JEM_BLACK,//"obj_jem_black",
		eDROP_TYPE_TREASURE_BOX_UNIT_GREEN,//"obj_treasure_unit_green",
		eDROP_TYPE_TREASURE_BOX_UNIT_RED,//"obj_treasure_unit_red",
		eDROP_TYPE_TREASURE_BOX_UNIT_GOLD,//"obj_treasure_unit_gold",
		eDROP_TYPE_TREASURE_BOX_STAR_GREEN,//"obj_treasure_star_green",
		eDROP_TYPE_TREASURE_BOX_STAR_RED,//"obj_treasure_star_red",
		eDROP_TYPE_TREASURE_BOX_STAR_GOLD,//"obj_treasure_star_gold",
		eDROP_TYPE_TREASURE_BOX_COIN_GREEN,//"obj_treasure_coin_green",
		eDROP_TYPE_TREASURE_BOX_COIN_RED,//"obj_treasure_coin_red",
		eDROP_TYPE_TREASURE_BOX_COIN_GOLD,//"obj_treasure_coin_gold",
		eDROP_TYPE_TREASURE_BOX_ITEM_GREEN,//"obj_treasure_item_green",
		eDROP_TYPE_TREASURE_BOX_ITEM_RED,//"obj_treasure_item_red",
		eDROP_TYPE_SKULL,//"obj_skull_coin",
		eDROP_TYPE_BOMB,//"obj_bomb",

		eDROP_TYPE_ROULETTE_BALL_EARTH,//"ball_earth_prefab",
		eDROP_TYPE_ROULETTE_BALL_MOON,//"ball_moon_prefab",
		eDROP_TYPE_ROULETTE_BALL_SUN,//"ball_sun_prefab",
		eDROP_TYPE_APPLE,//"obj_apple",
		eDROP_TYPE_AMBULANCE,//"obj_amubulance",
		eDROP_TYPE_SWORD,//"obj_sword",
		eDROP_TYPE_SHIELD,//"obj_shield",
		eDROP_TYPE_WATCH,//"obj_watch",
		eDROP_TYPE_CROWN,//"obj_crown",
		eDROP_TYPE_JP_J,//"obj_text_J_prefab",
		eDROP_TYPE_JP_A,//"obj_text_A_prefab",
		eDROP_TYPE_JP_C,//"obj_text_C_prefab",
		eDROP_TYPE_JP_K,//"obj_text_K_prefab",
		eDROP_TYPE_JP_P,//"obj_text_P_prefab",
		eDROP_TYPE_JP_O,//"obj_text_O_prefab",
		eDROP_TYPE_JP_T,//"obj_text_T_prefab",
		eDROP_TYPE_ORB_RED,//"obj_orbR_prefab",
		eDROP_TYPE_ORB_GREEN,//"obj_orbG_prefab",
		eDROP_TYPE_JEM_WHITE,//"obj_jem_clear",
		eDROP_TYPE_BIG_SKULL,//"obj_skull_coin_big",
		eDROP_TYPE_BIG_BOMB,//"obj_bomb_big",

		/// <summary>
		/// Equals the number of real types, 48, which is also the length of OBJECT_NAME. It is a
		/// count and has no name entry of its own.
		/// </summary>
		eDROP_TYPE_NUM,
	}

	EDropType m_Type;
	Vector3 m_Position;
	Quaternion m_Rotation;
	/// <summary>
	/// Starts false and changes only through isChackerHit.
	/// </summary>
	bool m_IsChackerHit;
	/// <summary>
	/// Stays -1 until a caller assigns an ID through controllerID.
	/// </summary>
	int m_ControllerID;

	/// <summary>
	/// Sets every field to a neutral value: no type, the world origin, identity rotation, a cleared
	/// flag and an ID of -1.
	/// </summary>
	public DropObjectData()
	{
		m_Type = EDropType.eDROP_TYPE_NONE;
		m_Position = Vector3.zero;
		m_Rotation = Quaternion.identity;
		m_IsChackerHit = false;
		m_ControllerID = -1;
	}

	/// <summary>
	/// The finalizer does no work, since the class holds only value fields.
	/// </summary>
	~DropObjectData()
	{
	}

	/// <summary>
	/// None of these accessors check their input, so any value, including eDROP_TYPE_NONE or
	/// eDROP_TYPE_NUM, is stored as given.
	/// </summary>
	public EDropType type
	{
		get{ return m_Type; }
		set{ m_Type = value; }
	}

	/// <summary>
	/// Vector3 is a struct, so the getter returns a copy. Changing a component of that copy leaves
	/// the stored position unchanged; assign a whole new vector instead.
	/// </summary>
	public Vector3 position
	{
		get{ return m_Position; }
		set{ m_Position = value; }
	}

	/// <summary>
	/// As with position, Quaternion is a struct, so the getter returns a copy and changes take
	/// effect only when a whole rotation is assigned back.
	/// </summary>
	public Quaternion rotation
	{
		get{ return m_Rotation; }
		set{ m_Rotation = value; }
	}

	public bool isChackerHit
	{
		get{ return m_IsChackerHit; }
		set{ m_IsChackerHit = value; }
	}

	public int controllerID
	{
		get{ return m_ControllerID; }
		set{ m_ControllerID = value; }
	}
}
