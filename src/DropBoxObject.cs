/*
 * Spawns pickups, coins and boss projectiles as physics prefabs under the scene object named
 * "coins", and lets each boss throw skulls and bombs on its attack schedule. Every spawn goes
 * through one load path, GameLoader.AssetLoadObject with a file name and object name taken from
 * tables indexed by the drop type's integer value. Spawns for a given type then get extra setup,
 * such as the boss fields on skull and bomb components. Update runs only while PauseManager does
 * not report pause 1022. Each frame it runs the boss throw check and then drains the colour-coin
 * and jem counts that AddBonusCoin and AddBonusJem build up.
 */
using UnityEngine;
using System;

public class DropBoxObject : MonoBehaviour {

	//-----------------------------------.
	// 定数

	// ランダムの設定
	private const float RANDOM_X = 1.6f;
	/// <summary>
	/// Drop adds a vertical jitter between 0 and RANDOM_Y to every spawn and always pushes it
	/// OFFSET_Z further along z. DROP_OBJECT_FILE_NAME is read as DROP_OBJECT_FILE_NAME[(int)type],
	/// so its order has to follow DropObjectData.EDropType and DropObjectData.OBJECT_NAME.
	/// DROP_COLOR_COIN_OFFSET holds five slots, a row at x -2, 0 and 2 and two more at x ±1 one
	/// unit higher, and DropAllColorCoin relies on that count.
	/// </summary>
	private const float RANDOM_Y = 2f;
	private const float OFFSET_Z = 2f;

	// 見た目がランダムで表示されるオブジェクトのファイル名
	public static readonly string[] DROP_OBJECT_FILE_NAME = {
		"obj_coin_normal"			// eDROP_TYPE_COIN,
		,"obj_coin_big"				// eDROP_TYPE_COIN_BIG,
		,"obj_coin_fire"			// eDROP_TYPE_COIN_FIRE,
		,"obj_coin_water"			// eDROP_TYPE_COIN_WATER,
		,"obj_coin_wind"			// eDROP_TYPE_COIN_WIND,
		,"obj_coin_star"			// eDROP_TYPE_COIN_STAR,
		,"obj_coin_dark"			// eDROP_TYPE_COIN_DARK,
		,"obj_portion_s"			// eDROP_TYPE_PORTION_S,
		,"obj_portion_l"			// eDROP_TYPE_PORTION_L,
		,"obj_jem_red"				// eDROP_TYPE_JEM_RED,
		,"obj_jem_blue"				// eDROP_TYPE_JEM_BLUE,
		,"obj_jem_green"			// eDROP_TYPE_JEM_GREEN,
		,"obj_jem_yellow"			// eDROP_TYPE_JEM_YELLOW,
		,"obj_jem_black"			// eDROP_TYPE_JEM_BLACK,
		,"obj_treasureBox1"			// eDROP_TYPE_TREASURE_BOX_UNIT_GREEN,
		,"obj_treasureBox2"			// eDROP_TYPE_TREASURE_BOX_UNIT_RED,
		,"obj_treasureBox3"			// eDROP_TYPE_TREASURE_BOX_UNIT_GOLD,
		,"obj_treasureBox1"			// eDROP_TYPE_TREASURE_BOX_STAR_GREEN,
		,"obj_treasureBox2"			// eDROP_TYPE_TREASURE_BOX_STAR_RED,
		,"obj_treasureBox3"			// eDROP_TYPE_TREASURE_BOX_STAR_GOLD,
		,"obj_treasureBox1"			// eDROP_TYPE_TREASURE_BOX_COIN_GREEN,
		,"obj_treasureBox2"			// eDROP_TYPE_TREASURE_BOX_COIN_RED,
		,"obj_treasureBox3"			// eDROP_TYPE_TREASURE_BOX_COIN_GOLD,
		,"obj_treasureBox1"			// eDROP_TYPE_TREASURE_BOX_ITEM_GREEN,
		,"obj_treasureBox2"			// eDROP_TYPE_TREASURE_BOX_ITEM_RED,
		,"obj_skull_coin"			// eDROP_TYPE_SKULL,
		,"obj_bomb"					// eDROP_TYPE_BOMB,
		,"ball_earth_prefab"		// eDROP_TYPE_ROULETTE_BALL_EARTH,
		,"ball_moon_prefab"			// eDROP_TYPE_ROULETTE_BALL_MOON,
		,"ball_sun_prefab"			// eDROP_TYPE_ROULETTE_BALL_SUN,
		,"obj_apple"				// eDROP_TYPE_APPLE,
		,"obj_amubulance"			// eDROP_TYPE_AMBULANCE,
		,"obj_sword"				// eDROP_TYPE_SWORD,
		,"obj_shield"				// eDROP_TYPE_SHIELD,
		,"obj_watch"				// eDROP_TYPE_WATCH,
		,"obj_crown"				// eDROP_TYPE_CROWN,
		,"obj_text_J_prefab"		// eDROP_TYPE_JP_J,
		,"obj_text_A_prefab"		// eDROP_TYPE_JP_A,
		,"obj_text_C_prefab"		// eDROP_TYPE_JP_C,
		,"obj_text_K_prefab"		// eDROP_TYPE_JP_K,
		,"obj_text_P_prefab"		// eDROP_TYPE_JP_P,
		,"obj_text_O_prefab"		// eDROP_TYPE_JP_O,
		,"obj_text_T_prefab"		// eDROP_TYPE_JP_T,
		,"obj_orbR_prefab"			// eDROP_TYPE_JEM_WHITE,
		,"obj_orbG_prefab"			// eDROP_TYPE_JEM_COLOR,
		,"obj_jem_clear"			// eDROP_TYPE_JEM_CLEAR,
		,"obj_skull_coin_big"		// eDROP_TYPE_BIG_SKULL,
		,"obj_bomb_big"				// eDROP_TYPE_BIG_BOMB,
	};


	// 特定の色のコインが落ちてくる座標ずれ
	private static readonly Vector3[] DROP_COLOR_COIN_OFFSET = {
		new Vector3 (-2f, 0, 0),
		new Vector3 (0, 0, 0),
		new Vector3 (2, 0, 0),
		new Vector3 (-1, 1, 0),
		new Vector3 (1, 1, 0)
	};

	//-----------------------------------.
	// クラス変数

	// インスタンス
	private static DropBoxObject m_Instance = null;

	//-----------------------------------.
	// C#プロパティ

	// スカルコインを落とすかどうか
	public bool isDropSkullCoin {
		// Only _UpdateSkull reads this flag. While it is false, bosses do not throw skulls or
		// bombs.
		get {return m_IsDropSkullCoin;}
		set {
			m_IsDropSkullCoin = value;
		}
	} // isDropSkullCoin

	//-----------------------------------.
	// クラス関数

	//-----------------.
	// インスタンス化
	public static DropBoxObject Instance()
	{
		// The component is looked up once, on the GameObject named "drop_object", and then cached.
		// If that object is missing, the method returns null and searches again on the next call.
		if( m_Instance == null ) {
			GameObject obj = GameObject.Find( "drop_object" );
			if( obj != null ) {
				m_Instance = obj.GetComponent<DropBoxObject>();
			}
		}
		return m_Instance;
	} // DropBoxObject Instance()

	//-----------------------------------.
	// メンバ変数

	// 追加文
	private int m_ColorCoinNum;
	/// <summary>
	/// The two counters hold pending bonus drops, and the two timers hold the seconds built up
	/// since the last drop of each kind.
	/// </summary>
	private float m_ColorCoinDropTime;
	private int m_JemNum;
	private float m_JemDropTime;

	private bool m_IsDropSkullCoin;
	/// <summary>
	/// This holds the launch-timing skill chosen for the boss being processed in _UpdateSkull. It
	/// is overwritten for each boss, and -1 means there is no skill to queue.
	/// </summary>
	private int m_PlaySkillId;

	//-----------------------------------.
	// メンバ関数

	//---------------------------.
	// @note	MonoBehaviour

	// 初期化
	void Awake()
	{
		m_ColorCoinNum = 0;
		m_ColorCoinDropTime = 0;
		m_JemNum = 0;
		m_JemDropTime = 0;

		// Skull and bomb throwing starts out enabled.
		m_IsDropSkullCoin = true;
		m_PlaySkillId = -1;
	}

	// 開始
	void Start()
	{

	}

	// 更新
	void Update () 
	{
		// While pause 1022 is active, boss throws and both bonus drains stop, and their timers do
		// not advance.
		if( PauseManager.IsPause (1022) ) {
			return;
		}

		// ボスが爆弾を置いてくるカウントダウン
		_UpdateSkull ();

		// 色コインをドロップ
		_UpdateDropColorCoin ();

		// Jemをドロップ
		_UpdateDropJem ();

	} // void Update()

	//---------------------------.
	// @name	ドロップ
	// @{

	//------------------.
	// @brief	ドロップ
	//
	// @param[in] 座標は尻尾の付け根がデフォルト位置
	//
	public GameObject Drop( DropObjectData.EDropType type, Nullable<Vector3> inPosition = null, int controllerID = -1, float randRangeX = RANDOM_X)
	{
		// ドロップタイプの置き換え
		switch (type) {
		// Some types are swapped before loading, so the later table lookup and setup switch only
		// ever see the merged type: moon and sun balls become the earth ball, the small potion
		// becomes the large one, and the apple becomes the ambulance.
		case DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_MOON:
		case DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_SUN:
			type = DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_PORTION_S:
			type = DropObjectData.EDropType.eDROP_TYPE_PORTION_L;
			break;
		case DropObjectData.EDropType.eDROP_TYPE_APPLE:
			type = DropObjectData.EDropType.eDROP_TYPE_AMBULANCE;
			break;
		default:
			break;
		}

		//--------------------.
		// ドロップ位置の取得

		float x = UnityEngine.Random.Range (-randRangeX, randRangeX);
		float y = UnityEngine.Random.Range (0, RANDOM_Y);

		// The spawn point is this object's position, or inPosition when given. The jitter is then
		// added to it. Example: inPosition (1, 8, 1.5) with randRangeX 0.5 gives x between 0.5 and
		// 1.5, y between 8 and 10, and z = 3.5.
		Vector3 pos = this.transform.position;
		if( inPosition != null ) {
			pos = inPosition.Value;
		}
		pos.x += x;
		pos.y += y;
		pos.z += OFFSET_Z;

		// When no "coins" parent exists, nothing is loaded and the caller gets null.
		GameObject coin_parent = GameObject.Find ("coins");
		if (coin_parent == null) {
			return null;
		}
		
		GameObject obj = GameLoader.Instance ().AssetLoadObject (
			                 "model/prefab/drop_obj/" + 
			                 DROP_OBJECT_FILE_NAME [(int)type],
			                 coin_parent.transform, 
			                 DropObjectData.OBJECT_NAME [(int)type]);

		// The object is parented before it is positioned, so the world position set on the next
		// line is the one kept.
		obj.transform.parent = coin_parent.transform;
		obj.transform.position = pos;

		// ドロップ時専用の設定を行う
		switch( type ) {
		// A big coin gets one more unit of z, after the general offset.
		case DropObjectData.EDropType.eDROP_TYPE_COIN_BIG:
			pos = obj.transform.position;
			pos.z++;
			obj.transform.position = pos;
			break;

		// The four boss-projectile cases index bossDataList with controllerID, so for these types
		// the caller must pass a valid boss index. The default of -1 is only used for non-boss
		// types.
		case DropObjectData.EDropType.eDROP_TYPE_SKULL:
			// ボスドクロ（爆弾投下回数計測のため）
			BossData bossData = DataManager.Instance ().bossDataManager.bossDataList[controllerID];
			// AddBlastCount records the throw on the boss and returns the throw number, which is
			// stored on the skull.
			int dropNo = bossData.AddBlastCount(BossData.EAttackType.eATTACK_TYPE_NONE);			

			// ボスのコントローラID、投下番号、コントロールID
			obj.GetComponent<DropObject>().controllerID = controllerID;
			obj.GetComponent<SkullCoin>().dropNo = dropNo;
			obj.GetComponent<SkullCoin>().controllerID = controllerID;
			// The lock-on cursor is shown only when lock-on is active and the locked target is
			// this boss.
			if (DataManager.Instance().bossDataManager.targetLockOn
				&& DataManager.Instance().bossDataManager.targetNo == controllerID ) {
					obj.GetComponent<SkullCoin>().cursorVisible = true;
			}

			// スピードダウン用
			if( bossData.GetSpeedDownNum() > 0 )
			{
				// When the boss has pending speed-downs, the value from slot 0 is added to the
				// skull's own count and that slot is then consumed. With a prefab count of 5 and a
				// speed-down of 3, the skull gets 8.
				int objCount =obj.GetComponent<SkullCoin>().count;
				objCount += bossData.GetSpeedDown(0);
				obj.GetComponent<SkullCoin>().count = objCount;
				bossData.SubSpeedDown(0);
			}
			break;

		// A big skull is set up like a skull, but it is counted with the big-skull attack type and
		// its count comes from a boss skill parameter.
		case DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL:
			// ボスドクロ（爆弾投下回数計測のため）
			BossData bossData2 = DataManager.Instance ().bossDataManager.bossDataList[controllerID];
			int dropNo2 = bossData2.AddBlastCount(BossData.EAttackType.eATTACK_TYPE_BIG_SKULL);			
			
			// ボスのコントローラID、投下番号、コントロールID
			obj.GetComponent<DropObject>().controllerID = controllerID;
			obj.GetComponent<SkullCoin>().dropNo = dropNo2;
			obj.GetComponent<SkullCoin>().controllerID = controllerID;
			if (DataManager.Instance().bossDataManager.targetLockOn
				&& DataManager.Instance().bossDataManager.targetNo == controllerID ) {
				obj.GetComponent<SkullCoin>().cursorVisible = true;
			}

			BossDataManager manager = DataManager.Instance ().bossDataManager;
			int skillNo = -1;
			// The loop does not break, so if several entries have skillId 32, the last one wins.
			for (int i = 0; i < manager.databaseBossSkill.Length; i++) {
				if( manager.databaseBossSkill[i].skillId == 32 ) {
					skillNo = i;
				}
			}
			int count = manager.databaseBossSkill[skillNo].skillParam1;

			// スピードダウン用
			if( bossData2.GetSpeedDownNum() > 0 )
			{
				// A pending speed-down is added on top of the skill parameter. Otherwise the skill
				// parameter alone becomes the count.
				count += bossData2.GetSpeedDown(0);
				obj.GetComponent<SkullCoin>().count = count;
				bossData2.SubSpeedDown(0);
			}
			else {
				obj.GetComponent<SkullCoin>().count = count;
			}
			break;

		// A bomb carries the same boss data as a skull, but on the SkullBomb component, whose
		// count is a float.
		case DropObjectData.EDropType.eDROP_TYPE_BOMB:
			// ボスドクロ（爆弾投下回数計測のため）
			BossData bossData3 = DataManager.Instance ().bossDataManager.bossDataList[controllerID];
			int dropNo3 = bossData3.AddBlastCount(BossData.EAttackType.eATTACK_TYPE_NONE);				
			
			// ボスのコントローラID、投下番号、コントロールID
			obj.GetComponent<DropObject>().controllerID = controllerID;
			obj.GetComponent<SkullBomb>().dropNo = dropNo3;
			obj.GetComponent<SkullBomb>().controllerID = controllerID;
			if (DataManager.Instance().bossDataManager.targetLockOn
				&& DataManager.Instance().bossDataManager.targetNo == controllerID ) {
				obj.GetComponent<SkullBomb>().cursorVisible = true;
			}
			
			// スピードダウン用
			if( bossData3.GetSpeedDownNum() > 0 )
			{
				float objCount =obj.GetComponent<SkullBomb>().count;
				objCount += bossData3.GetSpeedDown(0);
				obj.GetComponent<SkullBomb>().count = objCount;
				bossData3.SubSpeedDown(0);
			}
			break;
				
		// A big bomb takes its count from the last boss skill entry with skillId 56. That count is
		// written to the component only inside the speed-down branch.
		case DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB:
			// ボスドクロ（爆弾投下回数計測のため）
			BossData bossData4 = DataManager.Instance ().bossDataManager.bossDataList[controllerID];
			int dropNo4 = bossData4.AddBlastCount(BossData.EAttackType.eATTACK_TYPE_BIG_BOMB);				
				
			// ボスのコントローラID、投下番号、コントロールID
			obj.GetComponent<DropObject>().controllerID = controllerID;
			obj.GetComponent<SkullBomb>().dropNo = dropNo4;
			obj.GetComponent<SkullBomb>().controllerID = controllerID;
			if (DataManager.Instance().bossDataManager.targetLockOn
				&& DataManager.Instance().bossDataManager.targetNo == controllerID ) {
				obj.GetComponent<SkullBomb>().cursorVisible = true;
			}

			BossDataManager manager2 = DataManager.Instance ().bossDataManager;
			int skillNo2 = -1;
			for (int i = 0; i < manager2.databaseBossSkill.Length; i++) {
				if( manager2.databaseBossSkill[i].skillId == 56 ) {
					skillNo2 = i;
				}
			}
			int count2 = manager2.databaseBossSkill[skillNo2].skillParam1;

			// スピードダウン用
			if( bossData4.GetSpeedDownNum() > 0 )
			{
				count2 += bossData4.GetSpeedDown(0);
				obj.GetComponent<SkullBomb>().count = count2;
				bossData4.SubSpeedDown(0);
			}
			break;

		default:
			break;
		}

		// The returned object has already been parented, placed and set up for its type.
		return obj;

	} // void Drop()

	//------------------.
	// @brief	ボーナスドロップ
	//
	// @param[in] list_num...敵のリストナンバー
	// @param[in] odds...確率（0~100）/100
	//
	public GameObject BonusDrop( int list_num, int odds )
	{
		// The roll is an integer from 0 to 99. The drop happens when it is below odds, so odds 30
		// gives a 30% chance, odds 0 never drops and odds 100 always drops. The type and position
		// come from the quest's enemy list entry, and unlike Drop, no type is merged and no jitter
		// is added.
		int random = UnityEngine.Random.Range (0, 100);
		int type = DataManager.Instance().questManager.GetEnemyBonusObjectId (list_num);
		Vector3 pos = DataManager.Instance ().questManager.GetEnemyBonusObjectPos (list_num);

		if (random < odds) {
			GameObject coin_parent = GameObject.Find ("coins");
			if (coin_parent == null) {
				return null;
			}
			
			// The raw type integer indexes both name tables directly, so it must be a valid
			// EDropType value.
			GameObject obj = GameLoader.Instance ().AssetLoadObject (
			                 "model/prefab/drop_obj/" + 
				              DROP_OBJECT_FILE_NAME [type],
			              coin_parent.transform, 
			              DropObjectData.OBJECT_NAME [type]);

			obj.transform.parent = coin_parent.transform;
			obj.transform.position = pos;

			DropObjectData.EDropType _type = (DropObjectData.EDropType)type;
			switch( _type ) {
			case DropObjectData.EDropType.eDROP_TYPE_COIN_BIG:
				pos = obj.transform.position;
				pos.z++;
				obj.transform.position = pos;
				break;
			default:
				break;
			}
			return obj;
		}
		return null;
	}

	//------------------.
	// @brief	ボーナスドロップ
	//
	//
	public void DropBy777()
	{
		// Five slots are used. Slots 0 to 3 are always rolled, and slot 4 stays -1, meaning no
		// drop, unless the crown roll below fills it.
		int[] dropType = new int[5];
		for (int i = 0; i < dropType.Length; i++)
			dropType[i] = -1;

		for (int i = 0; 
			 i < (dropType.Length-1); i++) {
			
			// boolでループを判定
			bool jadge = false;
			bool jadge2 = false;  
			bool jadge3 = false;
			// A type is re-rolled until it maps to a slot hit type whose hitWeight is above zero,
			// and it is neither a treasure box while treasure drops are disabled nor a fire,
			// water, wind, star or dark coin. Random.Range with ints excludes its upper bound, so
			// ORB_GREEN itself is never rolled.
			do
			{
				// idを代入
				dropType [i] = UnityEngine.Random.Range (
					(int)DropObjectData.EDropType.eDROP_TYPE_COIN_BIG,
					(int)DropObjectData.EDropType.eDROP_TYPE_ORB_GREEN);

				// ボーナス開始後なら宝箱以外をドロップ
				if(!DataManager.Instance().questManager.IsTreasureBoxDropEnable()) {
					// This check runs only while IsTreasureBoxDropEnable is false.
					if(_IsTreasureBoxType(dropType[i])) {
						jadge = true;
					}
					else {
						jadge = false;
					}
				}

				// 色コインを除外
				if(dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_COIN_DARK ||
				   dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_COIN_FIRE ||
				   dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_COIN_STAR ||
				   dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_COIN_WATER ||
				   dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_COIN_WIND ) {
					jadge2 = true;
				}
				else {
					jadge2 = false;
				}

				// hit weightが1以上か
				SlotManager.ESlotHitType slotHitType = SlotManager.ESlotHitType.eTYPE_NONE;
				// This maps the rolled type to its slot hit type so the next check can reject
				// types whose weight is 0.
				switch ((DropObjectData.EDropType)dropType[i]) {
					case DropObjectData.EDropType.eDROP_TYPE_COIN_BIG:
						slotHitType = SlotManager.ESlotHitType.eTYPE_COIN_BIG;
						break;

					case DropObjectData.EDropType.eDROP_TYPE_PORTION_S:
					case DropObjectData.EDropType.eDROP_TYPE_PORTION_L:
						slotHitType = SlotManager.ESlotHitType.eTYPE_PORTION_L;
						break;

					case DropObjectData.EDropType.eDROP_TYPE_CROWN:
						slotHitType = SlotManager.ESlotHitType.eTYPE_CROWN;
						break;

					case DropObjectData.EDropType.eDROP_TYPE_JP_J:
					case DropObjectData.EDropType.eDROP_TYPE_JP_A:
					case DropObjectData.EDropType.eDROP_TYPE_JP_C:
					case DropObjectData.EDropType.eDROP_TYPE_JP_K:
					case DropObjectData.EDropType.eDROP_TYPE_JP_P:
					case DropObjectData.EDropType.eDROP_TYPE_JP_O:
					case DropObjectData.EDropType.eDROP_TYPE_JP_T:
						slotHitType = SlotManager.ESlotHitType.eTYPE_KEY;
						break;

					case DropObjectData.EDropType.eDROP_TYPE_APPLE:
					case DropObjectData.EDropType.eDROP_TYPE_AMBULANCE:
						slotHitType = SlotManager.ESlotHitType.eTYPE_AMBULANCE;
						break;
					case DropObjectData.EDropType.eDROP_TYPE_SHIELD:
						slotHitType = SlotManager.ESlotHitType.eTYPE_SHEILD;
						break;
					case DropObjectData.EDropType.eDROP_TYPE_WATCH:
						slotHitType = SlotManager.ESlotHitType.eTYPE_WATCH;
						break;
					case DropObjectData.EDropType.eDROP_TYPE_SWORD:
						slotHitType = SlotManager.ESlotHitType.eTYPE_SWORD;
						break;
					default:
						slotHitType = SlotManager.ESlotHitType.eTYPE_NONE;
						break;
				}
				
				if (slotHitType != SlotManager.ESlotHitType.eTYPE_NONE) {
					if (SlotManager.Instance ().hitWeight[(int)slotHitType] == 0) {
						jadge3 = true;
					} else {
						jadge3 = false;
					}
				}

				// 月と太陽のボールを地球のボールに統一
				if(dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_MOON ||
				   dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_SUN) {
					// These merges happen inside the loop, so the loop condition is checked
					// against the merged type.
					dropType[i] = (int)DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH;
				}

				// 体力回復(小)を体力回復(大)に統一
				if(dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_PORTION_S) {
					dropType[i] = (int)DropObjectData.EDropType.eDROP_TYPE_PORTION_L;
				}

				// アップルを救急車に統一
				if(dropType[i] == (int)DropObjectData.EDropType.eDROP_TYPE_APPLE) {
					dropType[i] = (int)DropObjectData.EDropType.eDROP_TYPE_AMBULANCE;
				}
			}while(SlotManager.GetSlotHitTypeByObjectType((DropObjectData.EDropType)dropType[i]) == SlotManager.ESlotHitType.eTYPE_NONE ||
				   SlotManager.Instance().hitWeight[
				   (int)SlotManager.GetSlotHitTypeByObjectType((DropObjectData.EDropType)dropType[i])] <= 0 ||
			       jadge ||
			       jadge2 ||
			       jadge3 );
		}

		// 0.75の確率で王冠ドロップ
		if (SlotManager.Instance ().hitWeight [34] != 0) {
			// When the weight at index 34 is not zero, a float roll from 0 to 1 of 0.75 or less
			// puts the crown in slot 4.
			float jadge = UnityEngine.Random.Range (0f, 1f);
			if (jadge <= 0.75f) {
				dropType [4] = (int)DropObjectData.EDropType.eDROP_TYPE_CROWN;
			}
		}

		// ドロップ先
		GameObject coin_parent = GameObject.Find("coins");
		// Without a "coins" parent the rolled slots are discarded and nothing is spawned.
		if (coin_parent == null) {
			return;
		}

		for (int i = 0; i < dropType.Length; i++) {
			// Slots still holding -1 are skipped.
			if (dropType [i] >= 0) {
				//--------------------.
				// ドロップ位置の取得
				
				float x = UnityEngine.Random.Range (-RANDOM_X, RANDOM_X);
				// These drops start higher and deeper than Drop's: y is 4 to 6 and z is 4.5 to 7
				// above this object. x uses the same ±RANDOM_X spread.
				float y = UnityEngine.Random.Range (4f, 6f);
				float z = UnityEngine.Random.Range (4.5f, 7f);

				Vector3 pos = this.transform.position;
				pos.x += x;
				pos.y += y;
				pos.z += z;

				GameObject obj = GameLoader.Instance ().AssetLoadObject (
					"model/prefab/drop_obj/" + DROP_OBJECT_FILE_NAME [dropType [i]],
					coin_parent.transform,
					DropObjectData.OBJECT_NAME [dropType [i]]);

				obj.transform.parent = coin_parent.transform;
				obj.transform.position = pos;

				// ドロップ時専用の設定を行う
				switch ((DropObjectData.EDropType)dropType [i]) {
				case DropObjectData.EDropType.eDROP_TYPE_COIN_BIG:
					pos = obj.transform.position;
					pos.z++;
					obj.transform.position = pos;
					break;

				default:
					break;
				}
			}
		}
	} // void DropBy777()

	//------------------.
	// @brief	ブロック色が揃うコインをドロップ
	//
	public void DropAllColorCoin()
	{
		// This drops five coins at once, one at each DROP_COLOR_COIN_OFFSET slot, each lifted by
		// OFFSET_Z.
		GameObject coin_parent = GameObject.Find("coins");
		if( coin_parent == null ) {
			return;
		}

		//--------------------.
		// ドロップ位置の取得
		int COIN_NUM = 5;
		// The start index is picked at random from 0 to 4, and the loop then counts up and wraps.
		// Each slot therefore gets a different entry from table indices 2 to 6, and all five are
		// used. Example: a start of 3 gives indices 5, 6, 2, 3 and 4.
		int first_coin = UnityEngine.Random.Range (0, COIN_NUM);

		for (int i = 0; i < COIN_NUM; i++) {
			Vector3 pos = this.transform.position + DROP_COLOR_COIN_OFFSET [i];
			pos.z += OFFSET_Z;
			
			string file_name = "model/prefab/drop_obj/" + DROP_OBJECT_FILE_NAME[2+first_coin];
			string name = DropObjectData.OBJECT_NAME[2+first_coin];

			GameObject obj = GameLoader.Instance().AssetLoadObject( 
				file_name,
				coin_parent.transform, 
				name );
			
			obj.transform.parent = coin_parent.transform;
			obj.transform.position = pos;

			// This wraps back to 0 after 4 so the index stays within 2 to 6.
			first_coin++;
			if (first_coin >= COIN_NUM) {
				first_coin = 0;
			}
		}
	} // void DropAllColorCoin()

	/// <summary>
	/// The amount is queued and not dropped here. _UpdateDropColorCoin releases one coin per timer
	/// cycle until the count reaches 0.
	/// </summary>
	public void AddBonusCoin( int _add )
	{
		m_ColorCoinNum += _add;
	}

	/// <summary>
	/// This queues white jems, which _UpdateDropJem releases one per timer cycle.
	/// </summary>
	public void AddBonusJem( int _add )
	{
		m_JemNum += _add;
	}

	//-----------------------------------.
	// プライベート関数

	//------------------.
	// @brief	ボスが投下する爆弾数をカウントする
	//
	private void _UpdateSkull()
	{
		// Bosses throw only while skull dropping is enabled and the quest reports a battle.
		if (!m_IsDropSkullCoin) {
			return;
		}

		if(DataManager.Instance().questManager.isBattle) {
			BossDataManager manager = DataManager.Instance().bossDataManager;
			// Each living boss is handled in turn, and its list index i is also the controller ID
			// passed to Drop and the skill manager.
			for( int i = 0; i < manager.bossDataList.Count; i++ ) {
				BossData bossData = manager.bossDataList[i];
				if( bossData.IsDead() ) {
					continue;
				}

				BossSkillManager.EBossSkillTiming timing = BossSkillManager.EBossSkillTiming.eTYPE_TIMING_LAUNCH;

				// 発射時実行スキル
				for( int j=0; j<3; j++ ) {
					// The three skill slots are searched in order for a launch-timing skill, and
					// the first non-negative ID found is kept.
					m_PlaySkillId = BossSkillManager.Instance().GetEnableSkillId(j, timing, i, -1);
					if( m_PlaySkillId >= 0 ) {
						break;
					}
				}

				// 投入タイプ
				switch( bossData.currentAttack.attackPreType ) {
					// With the time trigger, the boss throws when its dropTime has run down to 0
					// or below.
					case BossData.EAttackPreType.eATTACK_PRE_TYPE_TIME:
						if( bossData.dropTime <= 0 ) {
							// 攻撃スキル
							if( m_PlaySkillId >= 0 ) {
								// The launch skill is queued for this boss only when a throw
								// actually happens, and it is then cleared.
								BossSkillManager.Instance().AddPlaySkill(i, m_PlaySkillId);
								m_PlaySkillId = -1;
							}
							
							// 攻撃タイプ
							switch( bossData.currentAttack.attackType ) {
							case BossData.EAttackType.eATTACK_TYPE_COIN:
							case BossData.EAttackType.eATTACK_TYPE_COIN_LOOP:
							case BossData.EAttackType.eATTACK_TYPE_BIG_SKULL:
								// The throw motion plays once per throw. Each of the togetherNum
								// projectiles is then dropped only while the boss has fewer than
								// 10 skulls out, a check made again before each one.
								BossManager.Instance().bossCharacterList[i].PlayThrowBombMotion();
								for( int j = 0; j<bossData.currentAttack.togetherNum; j++ ) {
									if( bossData.GetSkullNum() < 10 ) {
										Vector3 vec;
										vec = new Vector3();
										vec.x = BossManager.ENEMY_BOMB_OFFSET_X[(int)bossData.positionType];
					
										// vec is an absolute position, because Drop uses it in
										// place of its own transform. Drop then adds up to ±0.5 on
										// x, 0 to 2 on y and 2 on z, so skulls land at y 6 to 12
										// and z 3 to 4.
										vec.y = UnityEngine.Random.Range(6f, 10f);
										vec.z = UnityEngine.Random.Range(1f, 2f);
										Drop(DropObjectData.EDropType.eDROP_TYPE_SKULL, vec, i, 0.5f);
									}
								}
								break;
							
							case BossData.EAttackType.eATTACK_TYPE_BOMB:
							case BossData.EAttackType.eATTACK_TYPE_BOMB_LOOP:
							case BossData.EAttackType.eATTACK_TYPE_BIG_BOMB:
								BossManager.Instance().bossCharacterList[i].PlayThrowBombMotion();
								for( int j = 0; j<bossData.currentAttack.togetherNum; j++ ) {
									if( bossData.GetBombNum() < 10 ) {
										Vector3 vec3;
										vec3 = new Vector3();
										vec3.x = BossManager.ENEMY_BOMB_OFFSET_X[(int)bossData.positionType];
					
										vec3.y = UnityEngine.Random.Range(6f, 10f);
										vec3.z = UnityEngine.Random.Range(1f, 2f);
										Drop(DropObjectData.EDropType.eDROP_TYPE_BOMB, vec3, i, 0.5f);
									}
								}
								break;
							
							default:
								break;
							}
							
							// After a throw the boss's drop counter is reset and its loop count
							// advanced. The boss then moves to its next attack pattern when
							// IsBombLoopNext says so.
							bossData.ResetDropCount();
							bossData.AddBombLoopCount();
							if( bossData.IsBombLoopNext() ) {
								bossData.ChangeBombLoopNext();
							}
						}
						break;
					
					case BossData.EAttackPreType.eATTACK_PRE_TYPE_COIN_NUM:
						// With the coin-count trigger, the boss throws once its dropCount has
						// reached 0 or below.
						if( bossData.dropCount <= 0 ) {
							// 攻撃スキル
							if( m_PlaySkillId != -1 ) {
								BossSkillManager.Instance().AddPlaySkill(i, m_PlaySkillId);
								m_PlaySkillId = -1;
							}
							
							// 攻撃タイプ
							switch( bossData.currentAttack.attackType ) {
							case BossData.EAttackType.eATTACK_TYPE_COIN:
							case BossData.EAttackType.eATTACK_TYPE_COIN_LOOP:
								BossManager.Instance().bossCharacterList[i].PlayThrowBombMotion();
								for( int j = 0; j<bossData.currentAttack.togetherNum; j++ ) {
									if( bossData.GetSkullNum() < 10 ) {
										Vector3 vec;
										vec = new Vector3();
										vec.x = BossManager.ENEMY_BOMB_OFFSET_X[(int)bossData.positionType];
					
										vec.y = UnityEngine.Random.Range(6f, 10f);
										vec.z = UnityEngine.Random.Range(1f, 2f);
										Drop(DropObjectData.EDropType.eDROP_TYPE_SKULL, vec, i, 0.5f);
									}
								}
								break;
							
							case BossData.EAttackType.eATTACK_TYPE_BOMB:
							case BossData.EAttackType.eATTACK_TYPE_BOMB_LOOP:
								BossManager.Instance().bossCharacterList[i].PlayThrowBombMotion();
								for( int j = 0; j<bossData.currentAttack.togetherNum; j++ ) {
									if( bossData.GetBombNum() < 10 ) {
										Vector3 vec3;
										vec3 = new Vector3();
										vec3.x = BossManager.ENEMY_BOMB_OFFSET_X[(int)bossData.positionType];
					
										vec3.y = UnityEngine.Random.Range(6f, 10f);
										vec3.z = UnityEngine.Random.Range(1f, 2f);
										Drop(DropObjectData.EDropType.eDROP_TYPE_BOMB, vec3, i, 0.5f);
									}
								}
								break;
							
							default:
								break;
							}
							
							bossData.ResetDropCount();
							bossData.AddBombLoopCount();
							if( bossData.IsBombLoopNext() ) {
								bossData.ChangeBombLoopNext();
							}
						}
						break;
					
					default:
						break;
				}
			}
		}
	} // void _UpdateSkull()

	//------------------.
	// @brief	ドロップ色コインの更新
	//
	private void _UpdateDropColorCoin()
	{
		// Queued colour coins drop one at a time. The timer builds up frame time until it reaches
		// 0.05 s, then one coin drops and the timer resets to 0. With 0.02 s frames the timer
		// reads 0.02, 0.04 and 0.06, so a coin drops about every fourth frame.
		if (m_ColorCoinNum > 0) {
			if (m_ColorCoinDropTime >= 0.05f) {
				// The int roll 2 to 6 picks one of the five coin entries at table indices 2 to 6
				// and passes it as the drop type.
				int obj_id = UnityEngine.Random.Range (2, 7);
				Drop ((DropObjectData.EDropType)obj_id, null, -1, RANDOM_X);
				m_ColorCoinDropTime = 0;
				m_ColorCoinNum--;
			} else {
				m_ColorCoinDropTime += Time.deltaTime;
			}
		}
	}

	//------------------.
	// @brief	Jemの更新
	//
	private void _UpdateDropJem()
	{
		if (m_JemNum > 0) {
			// This uses the same 0.05 s timer as the colour coins, with its own counter and timer.
			if (m_JemDropTime >= 0.05f) {
				// 白Jemだけのドロップ
				Drop (DropObjectData.EDropType.eDROP_TYPE_JEM_WHITE, null, -1, RANDOM_X);
				m_JemDropTime = 0;
				m_JemNum--;
			} else {
				m_JemDropTime += Time.deltaTime;
			}
		}
	}

	// 宝箱のドロップタイプか?.
	private bool _IsTreasureBoxType(int type)
	{
		// This returns true only for the eleven treasure-box drop types, whatever their colour or
		// content. DropBy777 uses it to filter rolls.
		bool ret = false;
		DropObjectData.EDropType check = (DropObjectData.EDropType)type;

		switch( check ) {
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_RED:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GOLD:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GREEN:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_RED:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GOLD:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GREEN:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_RED:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GOLD:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_GREEN:
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_RED:
			ret = true;
			break;
		}

		return ret;
	}
}
