/*
 * A trigger MonoBehaviour that consumes drop objects. OnTriggerEnter resolves the touching
 * object's drop type from its name, runs the matching handler from the other parts of this class,
 * then destroys the object. Most cases apply a state change through a _Remove... method and then
 * spawn a UI effect through a _Play... method. Coin pickups show their coin label only outside
 * battle. Awake caches the player singletons, and Start caches the cameras and the VFX panel that
 * the effects need. After any recognised drop, a per-type counter in QuestManager.dropItemNum is
 * incremented.
 */
using UnityEngine;

/**
 * 得点取得クラス
 */
public partial class PointRemover : MonoBehaviour
{
	//コイン取得複数音鳴らさない設定
	private const int DROP_SE_MAX = 10;
	//アイテム取得エフェクト
	private const string DROP_EFFECT = "UI/prefab/parts/pusher/VFX/drop_vfx";
	//獲得アイテムイメージ
	private const string DROP_ICON = "UI/prefab/parts/pusher/VFX/drop_obj";
	//獲得コインイメージ
	private const string DROP_COIN = "UI/prefab/parts/pusher/VFX/drop_coin";

	/// <summary>
	/// COIN_GET_SE is a prefab path loaded through GameLoader, while the three names below are
	/// passed to SoundCommon.PlaySound.
	/// </summary>
	private const string COIN_GET_SE = "sound/prefab/sound_coin_point";
	private const string SE_OBJECTGET = "sound_se_objectget";
	private const string SE_DOKURO_IN = "sound_se_dokuro_in";
	private const string SE_AMBULANCE = "sound_skill_cure02";

	//エフェクト再生位置調整
	private const float EFFECT_PLAY_OFFSET_X = 5.0f;
	/// <summary>
	/// Fixed effect x per player slot. There are six entries, so slot indices 0 to 5 are valid,
	/// running left to right from -270 to 250.
	/// </summary>
	public static readonly float[] EFFECT_PLAY_POS_X = new float[]
	{
		-270.0f, -150.0f, -50.0f, 70.0f, 160.0f, 250.0f,
	};

	// 宝石スプライト名 
	private static readonly string[] JEM_ICON_SPRITE_NAME = new string[]
	{
		"icon_fire", "icon_water", "icon_wind", "icon_star", "icon_dark",
	};

	/// <summary>
	/// Cached in Awake; it is protected, so subclasses can use it too.
	/// </summary>
	protected Player m_Player;
	private UIPlayer m_UIPlayer;

	/// <summary>
	/// The main camera projects drops to screen space, and the orthographic size of the camera
	/// named Camera2D scales that position for the UI.
	/// </summary>
	private Camera m_MainCamera;
	private Camera m_2dCamera;

	//UIVFX用のオブジェクト
	private Transform m_UiVfx;

	/// <summary>
	/// Caches the Player and UIPlayer singletons once, so the handlers reach them through these
	/// fields.
	/// </summary>
	protected virtual void Awake()
	{
		m_Player = Player.Instance();
		m_UIPlayer = UIPlayer.Instance();
	}

	// Use this for initialization
	protected virtual void Start()
	{
		// The 2D camera is looked up by object name once, here, and kept.
		m_MainCamera = Camera.main;
		GameObject obj = GameObject.Find("Camera2D");
		m_2dCamera = obj.GetComponent<Camera>();

		// Effects are instantiated under this panel.
		m_UiVfx = PusherManager.Instance().panelVfx;
	}

	// Update is called once per frame
	protected virtual void Update()
	{
	}

	/**
	 * ドロップオブジェクト当たり判定
	 */
	private void OnTriggerEnter(Collider other)
	{
		//削除処理
		_RemoveObject(other);
		// The object is destroyed even when _RemoveObject returned early for isPlayerCollisionHit.
		// Trigger pickups always pass the default getPlayerNo of 0.
		Destroy(other.gameObject);
	}

	/**
	 * オブジェクト削除処理
	 */
	protected void _RemoveObject(Collider other, int getPlayerNo = 0)
	{
		GameObject obj = other.gameObject;
		DropObject gimmick = obj.GetComponent<DropObject>();
		QuestManager questManager = DataManager.Instance().questManager;
		// Drops already handled by a player collision are ignored here.
		if (gimmick != null && gimmick.isPlayerCollisionHit)
		{
			return;
		}
		DropObjectData.EDropType dropType = DropObjectData.EDropType.eDROP_TYPE_NONE;
		// Same name-to-type search as the _Is... checks; an unknown name stays eDROP_TYPE_NONE and
		// matches no case.
		for (int j = 0; j < (int)DropObjectData.EDropType.eDROP_TYPE_NUM; j++)
		{
			if (other.name == DropObjectData.OBJECT_NAME[j])
			{
				dropType = (DropObjectData.EDropType)j;
				break;
			}
		}

		PlayerData playerData = DataManager.Instance().playerData;
		// The deck position of slot getPlayerNo, used for the IsDead checks below.
		DeckData.EPositionType pos = playerData.activeCardPosition[getPlayerNo];

		switch (dropType)
		{
		/* 			 コイン取得時にのみ処理を変える				*/
		case DropObjectData.EDropType.eDROP_TYPE_COIN:
			{
				// コイン[小]
				_RemoveCoinNormal(other, getPlayerNo);
				// The coin label appears only outside battle; in battle the coin still counts.
				if (!questManager.isBattle)
				{
					_PlayDropCoinPlus(other, "f_1coin", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_COIN_BIG:
			{
				// コイン[大]
				_RemoveCoinBig(other, getPlayerNo);
				if (!questManager.isBattle)
				{
					// The big coin shows the f_10coin label, while the other coin types use
					// f_1coin.
					_PlayDropCoinPlus(other, "f_10coin", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_COIN_FIRE:
			{
				// コイン[火]
				_RemoveCoinColor(other, CommonDefine.EAttribute.eATTR_FIRE, getPlayerNo);
				if (!questManager.isBattle)
				{
					_PlayDropCoinPlus(other, "f_1coin", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_COIN_WATER:
			{
				// コイン[水]
				_RemoveCoinColor(other, CommonDefine.EAttribute.eATTR_WATER, getPlayerNo);
				if (!questManager.isBattle)
				{
					_PlayDropCoinPlus(other, "f_1coin", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_COIN_WIND:
			{
				// コイン[風]
				_RemoveCoinColor(other, CommonDefine.EAttribute.eATTR_TREE, getPlayerNo);
				if (!questManager.isBattle)
				{
					_PlayDropCoinPlus(other, "f_1coin", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_COIN_STAR:
			{
				// コイン[星]
				_RemoveCoinColor(other, CommonDefine.EAttribute.eATTR_STAR, getPlayerNo);
				if (!questManager.isBattle)
				{
					_PlayDropCoinPlus(other, "f_1coin", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_COIN_DARK:
			{
				//コイン[闇]
				_RemoveCoinColor(other, CommonDefine.EAttribute.eATTR_DARK, getPlayerNo);
				if (!questManager.isBattle)
				{
					_PlayDropCoinPlus(other, "f_1coin", getPlayerNo);
				}
				break;
			}

		/* 		          ターゲットの身体が触れた場合に処理を変える		*/
		case DropObjectData.EDropType.eDROP_TYPE_PORTION_S: {
				// Potions, the apple, the sword and the shield apply only to a living card. A dead
				// one gets nothing, though the type is still counted at the end.
				if (!playerData.IsDead((int) pos))
				{
					//HP小回復
					_RemoveHpRecoverPercent(other, 0.1f, getPlayerNo);
					// For example, the small potion heals 10% of max HP and shows f_hp10 with the
					// icon_meats icon.
					_PlayDropIcon(other, "f_hp10", "icon_meats", getPlayerNo);
				}
			}
			break;
		case DropObjectData.EDropType.eDROP_TYPE_PORTION_L: {
				if (!playerData.IsDead((int) pos))
				{
					//HP大回復
					_RemoveHpRecoverPercent(other, 0.25f, getPlayerNo);
					_PlayDropIcon(other, "f_hp25", "icon_meatl", getPlayerNo);
				}
			}
			break;
		case DropObjectData.EDropType.eDROP_TYPE_JEM_RED:
			{
				// 宝石[赤]
				bool[] getJems = _RemoveJem(other, CommonDefine.EAttribute.eATTR_FIRE, getPlayerNo);
				// _RemoveJem charges the gauges and returns which slots should show gem icons.
				_PlayJemIcon(getJems);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JEM_BLUE:
			{
				// 宝石[青]
				bool[] getJems = _RemoveJem(other, CommonDefine.EAttribute.eATTR_WATER, getPlayerNo);
				_PlayJemIcon(getJems);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JEM_GREEN:
			{
				// 宝石[緑]
				bool[] getJems = _RemoveJem(other, CommonDefine.EAttribute.eATTR_TREE, getPlayerNo);
				_PlayJemIcon(getJems);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JEM_YELLOW:
			{
				// 宝石[黄]
				bool[] getJems = _RemoveJem(other, CommonDefine.EAttribute.eATTR_STAR, getPlayerNo);
				_PlayJemIcon(getJems);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JEM_BLACK:
			{
				// 宝石[黒]
				bool[] getJems = _RemoveJem(other, CommonDefine.EAttribute.eATTR_DARK, getPlayerNo);
				_PlayJemIcon(getJems);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JEM_WHITE:
			{
				// The white gem passes eATTR_NONE, so other slots join only if their card's
				// attribute is eATTR_NONE.
				bool[] getJems = _RemoveJem(other, CommonDefine.EAttribute.eATTR_NONE, getPlayerNo);
				_PlayJemIcon(getJems);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GREEN:
			{
				// [宝箱・小][緑]
				_RemoveTreasureUnit(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_GREEN);
				// Every treasure box shows f_get with an icon by colour: box1 for green, box2 for
				// red, box3 for gold.
				_PlayDropIcon(other, "f_get", "icon_box1", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_RED:
			{
				// [宝箱・小][赤]
				_RemoveTreasureUnit(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_RED);
				_PlayDropIcon(other, "f_get", "icon_box2", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_UNIT_GOLD:
			{
				// [宝箱・小][金]
				_RemoveTreasureUnit(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_GOLD);
				_PlayDropIcon(other, "f_get", "icon_box3", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GREEN:
			{
				// [宝箱・星][緑]
				_RemoveTreasureStar(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_GREEN);
				_PlayDropIcon(other, "f_get", "icon_box1", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_RED:
			{
				// [宝箱・星][赤]
				_RemoveTreasureStar(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_RED);
				_PlayDropIcon(other, "f_get", "icon_box2", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_STAR_GOLD:
			{
				// [宝箱・星][金]
				_RemoveTreasureStar(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_STAR_GOLD);
				_PlayDropIcon(other, "f_get", "icon_box3", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GREEN:
			{
				// [宝箱・コイン][緑]
				_RemoveTreasureCoin(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_GREEN);
				_PlayDropIcon(other, "f_get", "icon_box1", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_RED:
			{
				// [宝箱・コイン][赤]
				_RemoveTreasureCoin(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_RED);
				_PlayDropIcon(other, "f_get", "icon_box2", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_COIN_GOLD:
			{
				// [宝箱・コイン][金]
				_RemoveTreasureCoin(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_COIN_GOLD);
				_PlayDropIcon(other, "f_get", "icon_box3", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_GREEN:
			{
				// [宝箱・アイテム][緑]
				_RemoveTreasureItem(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_ITEM_GREEN);
				_PlayDropIcon(other, "f_get", "icon_box1", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_TREASURE_BOX_ITEM_RED:
			{
				// [宝箱・アイテム][赤]
				_RemoveTreasureItem(other, CommonDefine.ETreasureBoxType.eBOX_TYPE_ITEM_RED);
				_PlayDropIcon(other, "f_get", "icon_box2", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_SKULL:
			{
				// [ドクロ]
				_RemoveSkull(other);
				// The big skull and big bomb reuse the small icon effects; only the boss attack
				// type cleared differs.
				_PlaySkullIcon(other, getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_BOMB:
			{
				// [爆弾]
				_RemoveBomb(other);
				_PlayBombIcon(other, getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_BIG_SKULL:
			{
				// [大ドクロ］
				_RemoveBigSkull(other);
				_PlaySkullIcon(other, getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_BIG_BOMB:
			{
				// [大爆弾]
				_RemoveBigBomb(other);
				_PlayBombIcon(other, getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_EARTH:
			{
				// ルーレットボール[土]
				_RemoveRouletteBall(RouletteManager.EBallType.eBALL_TYPE_EARTH);
				// Roulette balls and orbs change state without any icon effect.
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_MOON:
			{
				// ルーレットボール[月]
				_RemoveRouletteBall(RouletteManager.EBallType.eBALL_TYPE_MOON);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_ROULETTE_BALL_SUN:
			{
				// ルーレットボール[日]
				_RemoveRouletteBall(RouletteManager.EBallType.eBALL_TYPE_SUN);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_APPLE:
			{
				// お助けアイテム［りんご］
				if (!playerData.IsDead((int) pos))
				{
					_RemoveHpRecoverPercent(other, 0.05f, getPlayerNo);
					_PlayDropIcon(other, "f_hp05", "icon_apple", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_AMBULANCE:
			{
				// お助けアイテム［救急箱］
				_RemoveHpRecoverPercent(other, 1.00f, getPlayerNo);
				// The ambulance has no alive check. It heals to full HP on the slot's position,
				// then calls ReviveByAmbulance.
				m_Player.ReviveByAmbulance(getPlayerNo);
				_PlayDropIcon(other, "f_hp100", "icon_ambulance", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_SWORD:
			{
				// 攻撃力アップアイテム［剣］
				if (!playerData.IsDead((int) pos))
				{
					_RemoveSword(other, getPlayerNo);
					_PlayDropIcon(other, "f_get", "icon_sword", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_SHIELD:
			{
				// 防御力アップアイテム［盾］
				if (!playerData.IsDead((int) pos))
				{
					_RemoveSheild(other, getPlayerNo);
					_PlayDropIcon(other, "f_get", "icon_shield", getPlayerNo);
				}
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_WATCH:
			{
				// 時間短縮アイテム［砂時計］
				_RemoveWatch(other);
				_PlayDropIcon(other, "f_quicktime", "icon_watch", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_CROWN:
			{
				// 蘇生アイテム［王冠］
				_RemoveCrown(other);
				// The crown adds fever and then calls ReviveByCrown, which takes no slot argument.
				m_Player.ReviveByCrown();
				_PlayDropIcon(other, "f_get", "icon_crown", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JP_J:
			{
				// The key letters show their icon before lighting the lamp, so on the last letter
				// the icon spawns before GotoJackPot is called. The T case does the two steps in
				// the reverse order.
				_PlayDropIcon(other, "f_get", "icon_jp_J", getPlayerNo);
				_RemoveKey(other, dropType);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JP_A:
			{
				_PlayDropIcon(other, "f_get", "icon_jp_A", getPlayerNo);
				_RemoveKey(other, dropType);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JP_C:
			{
				_PlayDropIcon(other, "f_get", "icon_jp_C", getPlayerNo);
				_RemoveKey(other, dropType);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JP_K:
			{
				_PlayDropIcon(other, "f_get", "icon_jp_K", getPlayerNo);
				_RemoveKey(other, dropType);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JP_P:
			{
				_PlayDropIcon(other, "f_get", "icon_jp_P", getPlayerNo);
				_RemoveKey(other, dropType);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JP_O:
			{
				_PlayDropIcon(other, "f_get", "icon_jp_O", getPlayerNo);
				_RemoveKey(other, dropType);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_JP_T:
			{
				_RemoveKey(other, dropType);
				_PlayDropIcon(other, "f_get", "icon_jp_T", getPlayerNo);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_ORB_RED:
			{
				// 挙動変化オーブ[赤]
				_RemoveOrbRed(other);
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_ORB_GREEN:
			{
				// 挙動変化オーブ[緑]
				_RemoveOrbGreen(other);
				break;
			}
		}

		QuestManager qm = DataManager.Instance().questManager;
		if (dropType != DropObjectData.EDropType.eDROP_TYPE_NONE)
		{
			// Counts every recognised type, including ones skipped by an alive check; unmatched
			// names leave eDROP_TYPE_NONE and count nothing.
			qm.dropItemNum[(int)dropType]++;
		}

	}
}
