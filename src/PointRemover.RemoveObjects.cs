/*
 * Adds cool-charge attacks and tells which drop kinds need which pickup animation. AddComboAttack
 * is the gate used by every coin pickup. It counts a charge, records the card's attack and
 * refreshes the charge UI only for a live, unstunned slot during battle. The three _Is... checks
 * each map the collider's name to a drop type with the same linear search over
 * DropObjectData.OBJECT_NAME, then test that type against a fixed set.
 */
using UnityEngine;

/**
 * 得点取得クラス
 * 取得したオブジェクトを削除する処理
 */
public partial class PointRemover
{
	/**
	 * クールチャージ加算（Normal Attack)
	 */
	protected virtual void AddAttack(int getPlayerNo)
	{
		// コンボプラス
		m_Player.AddCombo();
		// Virtual, like AddComboAttack, so a subclass can change how attacks are added.
		m_Player.AddAttack(getPlayerNo);
	}

	/**
	 * クールチャージ加算（Combo Attack)
	 */
	protected virtual void AddComboAttack(int getPlayerNo)
	{
		PlayerData playerData = DataManager.Instance().playerData;
		QuestManager questManager = DataManager.Instance().questManager;
		// IsDead is checked by deck position, while IsStun below takes the slot number.
		DeckData.EPositionType pos = playerData.activeCardPosition[getPlayerNo];
		if (playerData.IsDead((int) pos))
		{
			return;
		}

		if (playerData.IsStun(getPlayerNo))
		{
			// スタン中はクールチャージは加算されない
			return;
		}

		if (!questManager.isBattle)
		{
			// バトル中以外、クールチャージは加算されない
			return;
		}

		// The count is raised before it is read back for the UI, so the display includes this
		// charge.
		questManager.AddAttackChargeNum(getPlayerNo);
		// チャージ攻撃力格納
		int cardAttack = playerData.GetAttack((int) pos);
		// Stores the card's current attack for this slot each time, so the last value read wins.
		questManager.SetChargeAttackValue(getPlayerNo, cardAttack);

		// チャージ攻撃UIの表示
		if (Player.Instance().character[getPlayerNo] != null)
		{
			// The displayed value is computed from the updated charge count.
			int displayChargeAttack  = playerData.CalcDisplayChargeAttackValue(getPlayerNo, questManager.GetAttackChargeNum(getPlayerNo));
			Player.Instance().character[getPlayerNo].PlayChargeAttackUI(displayChargeAttack);
		}
	}

	/**
	 * MISSIONでコインの拡大アニメーションが必要なドロップアイテムか判定する
	 * コイン【1枚】
	 * @param  other 対象アイテムの情報です
	 */
	protected bool _IsEnableGetBigCoinAnimation(Collider other)
	{
		bool enable = false;
		DropObjectData.EDropType dropType = DropObjectData.EDropType.eDROP_TYPE_NONE;
		// The GameObject name must equal a table entry exactly. No match leaves eDROP_TYPE_NONE,
		// which returns false.
		for (int j = 0; j < (int)DropObjectData.EDropType.eDROP_TYPE_NUM; j++)
		{
			if (other.name == DropObjectData.OBJECT_NAME[j])
			{
				dropType = (DropObjectData.EDropType)j;
				break;
			}
		}
		switch (dropType)
		{
		// The single coin is listed but stays false; only the big coin returns true.
		case DropObjectData.EDropType.eDROP_TYPE_COIN:
			{
				break;
			}
		case DropObjectData.EDropType.eDROP_TYPE_COIN_BIG:
			{
				enable = true;
				break;
			}
		default:
			break;
		}
		return enable;
	}

	/**
	 * MISSIONでコインの拡大アニメーションが必要なドロップアイテムか判定する
	 * それ以外、１アニメーション
	 * @param  other 対象アイテムの情報です
	 */
	protected bool _IsEnableGetObjectAnimation(Collider other)
	{
		bool enable = false;
		DropObjectData.EDropType dropType = DropObjectData.EDropType.eDROP_TYPE_NONE;
		for (int j = 0; j < (int)DropObjectData.EDropType.eDROP_TYPE_NUM; j++)
		{
			if (other.name == DropObjectData.OBJECT_NAME[j])
			{
				dropType = (DropObjectData.EDropType)j;
				break;
			}
		}
		switch (dropType)
		{
		// True for every coin except the big one, plus potions, all gems, the helper items, sword
		// and shield; all other types return false.
		case DropObjectData.EDropType.eDROP_TYPE_COIN: //コイン【1枚】
		case DropObjectData.EDropType.eDROP_TYPE_COIN_FIRE:
		case DropObjectData.EDropType.eDROP_TYPE_COIN_WATER:
		case DropObjectData.EDropType.eDROP_TYPE_COIN_WIND:
		case DropObjectData.EDropType.eDROP_TYPE_COIN_STAR:
		case DropObjectData.EDropType.eDROP_TYPE_COIN_DARK:
		//--- ドロップ取得 ---// HP回復  01
		case DropObjectData.EDropType.eDROP_TYPE_PORTION_S: //回復(小)
		case DropObjectData.EDropType.eDROP_TYPE_PORTION_L: //回復(大)
		case DropObjectData.EDropType.eDROP_TYPE_JEM_RED: //宝石【火 ♦ 】
		case DropObjectData.EDropType.eDROP_TYPE_JEM_BLUE: //宝石【水 ♠ 】
		case DropObjectData.EDropType.eDROP_TYPE_JEM_GREEN: //宝石【風 ♠ 】下向きの葉っぱに形変更
		case DropObjectData.EDropType.eDROP_TYPE_JEM_YELLOW: //宝石【星 ♠ 】下向きの矢印に形変更
		case DropObjectData.EDropType.eDROP_TYPE_JEM_BLACK: //宝石【闇 ♠ 】
		case DropObjectData.EDropType.eDROP_TYPE_APPLE: //お助けアイテム【りんご】
		case DropObjectData.EDropType.eDROP_TYPE_AMBULANCE: //お助けアイテム【救急箱】
		case DropObjectData.EDropType.eDROP_TYPE_SWORD: //攻撃力アップアイテム【剣】
		case DropObjectData.EDropType.eDROP_TYPE_SHIELD: //防御力アップアイテム【盾】
		case DropObjectData.EDropType.eDROP_TYPE_JEM_WHITE: //宝石【白 ♠ 】
			{
				enable = true;
				break;
			}
		default:
			break;
		}
		return enable;
	}
	/**
	 * ドロップアイテムがコインか判定する
	 * @param  other 対象アイテムの情報です
	 */
	protected bool _IsGetCoinType(Collider other)
	{
		bool enable = false;
		DropObjectData.EDropType dropType = DropObjectData.EDropType.eDROP_TYPE_NONE;
		for (int j = 0; j < (int)DropObjectData.EDropType.eDROP_TYPE_NUM; j++)
		{
			if (other.name == DropObjectData.OBJECT_NAME[j])
			{
				dropType = (DropObjectData.EDropType)j;
				break;
			}
		}
		switch (dropType)
		{
		// All seven coin kinds, including the big and attribute coins, count as coins.
		case DropObjectData.EDropType.eDROP_TYPE_COIN://コイン
		case DropObjectData.EDropType.eDROP_TYPE_COIN_BIG://コイン
		case DropObjectData.EDropType.eDROP_TYPE_COIN_FIRE://コイン
		case DropObjectData.EDropType.eDROP_TYPE_COIN_WATER://コイン
		case DropObjectData.EDropType.eDROP_TYPE_COIN_WIND://コイン
		case DropObjectData.EDropType.eDROP_TYPE_COIN_STAR://コイン
		case DropObjectData.EDropType.eDROP_TYPE_COIN_DARK://コイン
			{
				enable = true;
				break;
			}
		// Nothing
		default:
			{
				break;
			}
		}
		return enable;
	}
}
