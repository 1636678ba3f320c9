/*
 * Applies the game effects of each kind of collected drop. Coins update the combo, cool-charge
 * attacks, coin totals and the time-limit mission counter. Items change HP, skill gauges, sword or
 * shield counts, pusher or wall behaviour, fever, or jackpot lamps. Skulls and bombs clear the
 * blast count on the boss that dropped them. Most methods first call _PlayDropEffect with the
 * collider for the pickup flash, then change state held by DataManager and other singletons.
 * _RemoveObject decides which method runs and adds any icon effect afterwards.
 */
using UnityEngine;


/**
 * 得点取得クラス
 * 取得したオブジェクトを削除する処理
 */
public partial class PointRemover
{
	/**
	 * コインオブジェクト[NORMAL]削除
	 */
	protected void _RemoveCoinNormal(Collider colli, int getPlayerNo)
	{
		// A normal coin adds one combo and one cool charge for the collecting slot, then resets
		// the combo time to 1.25 before the UI shows the new combo count.
		m_Player.AddCombo();
		AddComboAttack(getPlayerNo);
		m_Player.SetComboTime(1.25f);

		m_UIPlayer.PlayCombo(m_Player.GetCombo());

		//獲得演出
		_PlayDropEffect(colli, "vfx_coin1");

		//コイン獲得SE
		GameObject[] objs = GameObject.FindGameObjectsWithTag( "drop_se" );
		// Coin sounds are counted by the drop_se tag. A new one spawns only while fewer than
		// DROP_SE_MAX (10) exist, so a burst of coins does not stack sounds without limit.
		if( objs.Length < DROP_SE_MAX )
		{
			GameLoader.Instance().AssetLoadObject( COIN_GET_SE, null );
		}

		//獲得したコイン数を格納
		DataManager.Instance().questManager.AddDropCoin( 1 );
		//所持コインは加算
		DataManager.Instance().playerData.AddCoin(1);

		QuestMissionData missionData = UIPusherMission.Instance().currentMissionData;
		// Coins count toward missionDropCoin only while a time-limit mission is current; with no
		// mission data, nothing extra is counted.
		if( missionData != null &&
			missionData.databaseMission.missionType == DatabaseQuestMission.EMissionType.eTYPE_TIME_LIMIT )
		{
			DataManager.Instance().questManager.missionDropCoin++;
		}
	}

	/**
	 * コインオブジェクト[BIG]削除
	 */
	protected void _RemoveCoinBig(Collider colli, int getPlayerNo)
	{
		// NORMALの30倍
		m_Player.AddCombo(30);
		// A big coin is worth 30 normal ones: it adds 30 combo and 30 coins, and gives five combo
		// attacks to every character slot rather than only the collector. Each call still goes
		// through AddComboAttack's dead, stun and battle checks.
		for (int i = 0; i < CharacterManager.MAX_CHARACTER; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				AddComboAttack(i);
			}
		}
		m_Player.SetComboTime(1.25f);

		m_UIPlayer.PlayCombo(m_Player.GetCombo());

		//獲得演出
		_PlayDropEffect(colli, "vfx_coin2");

		//コイン獲得SE
		GameObject[] objs = GameObject.FindGameObjectsWithTag( "drop_se" );
		if( objs.Length < DROP_SE_MAX )
		{
			GameLoader.Instance().AssetLoadObject( COIN_GET_SE, null );
		}

		//獲得したコイン数を格納
		DataManager.Instance().questManager.AddDropCoin( 30 );
		//所持コインは加算
		DataManager.Instance().playerData.AddCoin(30);

		QuestMissionData missionData = UIPusherMission.Instance().currentMissionData;
		if( missionData != null &&
			missionData.databaseMission.missionType == DatabaseQuestMission.EMissionType.eTYPE_TIME_LIMIT )
		{
			// Matches the 30 coins added above, so the mission counter agrees with the coin total.
			DataManager.Instance().questManager.missionDropCoin += 30;
		}
	}

	/**
	 * コインオブジェクト[COLOR]削除
	 */
	protected void _RemoveCoinColor(Collider colli, CommonDefine.EAttribute attribute, int getPlayerNo)
	{
		m_Player.AddCombo();
		int charge = 1;
		CardData cardData = DataManager.Instance().playerData.GetActiveCard(getPlayerNo);
		// If the collecting card's attribute matches the coin's, charge rises from 1 to
		// DROP_SE_MAX, giving 10 combo attacks instead of 1. The combo and coin counts stay at 1
		// either way.
		if(cardData.databaseCard.attribute == attribute){
			charge = PointRemover.DROP_SE_MAX;
		}
		
		for( int i = 0; i < charge; i++ )
		{
			AddComboAttack(getPlayerNo);
		}

		m_Player.SetComboTime(1.25f);

		m_UIPlayer.PlayCombo(m_Player.GetCombo());

		string skillSprite = null;
		// Picks the flash sprite by coin attribute. An attribute outside these five leaves
		// skillSprite null for _PlayDropEffect.
		switch (attribute)
		{
			case CommonDefine.EAttribute.eATTR_FIRE:
				{
					skillSprite = "vfx_fire";
				}
				break;
			case CommonDefine.EAttribute.eATTR_WATER:
				{
					skillSprite = "vfx_water";
				}
				break;
			case CommonDefine.EAttribute.eATTR_TREE:
				{
					skillSprite = "vfx_wind";
				}
				break;
			case CommonDefine.EAttribute.eATTR_STAR:
				{
					skillSprite = "vfx_star";
				}
				break;
			case CommonDefine.EAttribute.eATTR_DARK:
				{
					skillSprite = "vfx_dark";
				}
				break;
		}

		//獲得演出
		_PlayDropEffect(colli, skillSprite);

		//コイン獲得SE
		GameObject[] objs = GameObject.FindGameObjectsWithTag( "drop_se" );
		if( objs.Length < DROP_SE_MAX )
		{
			GameLoader.Instance().AssetLoadObject( COIN_GET_SE, null );
		}

		//獲得したコイン数を格納
		DataManager.Instance().questManager.AddDropCoin( 1 );
		//所持コインは加算
		DataManager.Instance().playerData.AddCoin(1);

		QuestMissionData missionData = UIPusherMission.Instance().currentMissionData;
		if( missionData != null &&
			missionData.databaseMission.missionType == DatabaseQuestMission.EMissionType.eTYPE_TIME_LIMIT )
		{
			DataManager.Instance().questManager.missionDropCoin++;
		}

		//属性スキルゲージ加算のドロップSE
		SoundCommon.PlaySound(SE_OBJECTGET);
	}

	/**
	 * HP回復量優先オブジェクト削除
	 */
	protected void _RemoveHpRecoverPercent(Collider colli, float percent, int getPlayerNo)
	{
		PlayerData playerData = DataManager.Instance().playerData;
		DeckData.EPositionType pos = playerData.activeCardPosition[getPlayerNo];
		// HP gained is a fraction of max HP, truncated toward zero. For example, max HP 1234 with
		// percent 0.1 gives 123. GetHpMax and AddHp use the deck position, while the character
		// lookup below uses the slot.
		int hpNum = (int)(DataManager.Instance().playerData.GetHpMax((int) pos) * percent);

		DataManager.Instance().playerData.AddHp((int)pos, hpNum);
		// The recover animation plays only when the slot has a character object; the HP is added
		// either way.
		if (m_Player.character[getPlayerNo] != null)
		{
			m_Player.character[getPlayerNo].PlayRecover(hpNum);
		}

		//獲得演出
		_PlayDropEffect(colli);

		//獲得SE
		SoundCommon.PlaySound(SE_AMBULANCE);
	}

	/**
	 * 宝石オブジェクト削除
	 */
	protected bool[] _RemoveJem(Collider colli, CommonDefine.EAttribute attribute, int getPlayerNo)
	{
		PlayerData playerData = DataManager.Instance().playerData;
		DeckData.EPositionType pos = playerData.activeCardPosition[getPlayerNo];
		// One flag per slot, later passed to _PlayJemIcon to decide where gem icons show.
		bool[] isGetJem = new bool[6];

		for (int i = 0; i < isGetJem.Length; i++)
		{
			isGetJem[i] = false;
		}

		//SKILL GAGE[FULL] - 取った人のカードのみ
		_SkillChargeMax(getPlayerNo);
		// The collector always gets a full gauge, which _SkillChargeMax skips if the card is dead.
		// It is flagged for an icon only when alive and within the array.
		if (getPlayerNo >= 0 && getPlayerNo < isGetJem.Length)
		{
			if (!playerData.IsDead((int) pos))
			{
				isGetJem[getPlayerNo] = true;
			}
		}

		//SKILL GAGE[FULL] - 取ったカードの属性をすべて
		for (int i = 0; i < CharacterManager.MAX_CHARACTER; i++)
		{
			// The collector is skipped here so it is not charged twice.
			if(i == getPlayerNo){
				continue;
			}

			//カード
			CardData cardData = playerData.GetActiveCard(i);
			pos = playerData.activeCardPosition[i];	
			// Other slots are charged only when their card exists, is alive and shares the gem's
			// attribute. For the white gem the attribute passed is eATTR_NONE.
			if (cardData != null && !playerData.IsDead((int) pos) && 
			    cardData.databaseCard.attribute == attribute)
			{
				_SkillChargeMax(i);
				isGetJem[i] = true;
			}
		}

		//獲得演出
		_PlayDropEffect(colli);

		return isGetJem;
	}

	/**
	 * 宝箱[小]オブジェクト削除
	 */
	protected void _RemoveTreasureUnit(Collider colli, CommonDefine.ETreasureBoxType boxType)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//クエストに格納
		DataManager.Instance().questManager.AddTreasureBox(boxType);
	}

	/**
	 * 宝箱[星]オブジェクト削除
	 */
	protected void _RemoveTreasureStar(Collider colli, CommonDefine.ETreasureBoxType boxType)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//クエストに格納
		DataManager.Instance().questManager.AddTreasureBox(boxType);
	}

	/**
	 * 宝箱[コイン]オブジェクト削除
	 */
	protected void _RemoveTreasureCoin(Collider colli, CommonDefine.ETreasureBoxType boxType)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//クエストに格納
		DataManager.Instance().questManager.AddTreasureBox(boxType);
	}

	/**
	 * 宝箱[アイテム]オブジェクト削除
	 */
	protected void _RemoveTreasureItem(Collider colli, CommonDefine.ETreasureBoxType boxType)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//クエストに格納
		DataManager.Instance().questManager.AddTreasureBox(boxType);
	}

	/**
	 * ドクロオブジェクト削除
	 */
	protected void _RemoveSkull(Collider colli)
	{
		_PlayDropEffect(colli);

		SkullCoin skullCoin = colli.GetComponent<SkullCoin>();
		// The SkullCoin component on the collider supplies both the index into bossDataList and
		// the drop number whose coin-type blast count is cleared.
		DataManager.Instance().bossDataManager.bossDataList[skullCoin.controllerID].ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_COIN, skullCoin.dropNo );
	}
	/**
	 * big ドクロオブジェクト削除
	 */
	protected void _RemoveBigSkull(Collider colli)
	{
		_PlayDropEffect(colli);

		SkullCoin skullCoin = colli.GetComponent<SkullCoin>();
		// Same lookup as _RemoveSkull, but clears the big-skull attack type.
		DataManager.Instance().bossDataManager.bossDataList[skullCoin.controllerID].ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_BIG_SKULL, skullCoin.dropNo );
	}
		
	/**
	 * ボムオブジェクト削除
	 */
	protected void _RemoveBomb(Collider colli)
	{
		_PlayDropEffect(colli);

		SkullBomb skullBomb = colli.GetComponent<SkullBomb>();
		// Bombs read SkullBomb instead of SkullCoin for the boss index and drop number.
		DataManager.Instance().bossDataManager.bossDataList[skullBomb.controllerID].ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_BOMB, skullBomb.dropNo );
	}
	/**
	 * big ボムオブジェクト削除
	 */
	protected void _RemoveBigBomb(Collider colli)
	{
		_PlayDropEffect(colli);

		SkullBomb skullBomb = colli.GetComponent<SkullBomb>();
		DataManager.Instance().bossDataManager.bossDataList[skullBomb.controllerID].ClearBlastCount( BossData.EAttackType.eATTACK_TYPE_BIG_BOMB, skullBomb.dropNo );
	}

	/**
	 * 剣オブジェクト削除
	 */
	protected void _RemoveSword(Collider colli, int getPlayerNo)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//剣ゲット
		DataManager.Instance().playerData.swordNum[ getPlayerNo ]++;
		// The count is capped at 1, so taking a second sword while holding one leaves it at 1.
		if( DataManager.Instance().playerData.swordNum[ getPlayerNo ] > 1 )
		{
			DataManager.Instance().playerData.swordNum[ getPlayerNo ] = 1;
		}
	}

	/**
	 * 盾オブジェクト削除
	 */
	protected void _RemoveSheild(Collider colli, int getPlayerNo)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//盾ゲット
		DataManager.Instance().playerData.shieldNum[ getPlayerNo]++;
		// Same cap as the sword: the shield count stays at 1 after repeated pickups.
		if( DataManager.Instance().playerData.shieldNum[ getPlayerNo] > 1 )
		{
			DataManager.Instance().playerData.shieldNum[ getPlayerNo] = 1;
		}
	}

	/**
	 * 時計オブジェクト削除
	 */
	protected void _RemoveWatch(Collider colli)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//出現を早める
		GameObject pusher = GameObject.Find("pusher");
		// Finds the pusher by object name on each pickup and passes 2.0 and 15.0 to SetHighSpeed.
		pusher.GetComponent<Pusher>().SetHighSpeed(2.0f, 15.0f);
	}

	/**
	 * 王冠オブジェクト削除
	 */
	protected void _RemoveCrown(Collider colli)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//FEVERゲッツ!!
		DataManager.Instance().playerData.feverRestNum += PointRemover.DROP_SE_MAX;

		// Fever starts after DROP_SE_MAX (10) has been added to the remaining fever count above.
		SlotManager.Instance().Fever( true, true, true );
	}

	/**
	 * キーオブジェクト削除
	 */
	protected void _RemoveKey(Collider colli, DropObjectData.EDropType type)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//ランプ設定
		JackpotLampManager.Instance().SetLamp(type);

		//全部のアルファベットが揃ったかどうか
		bool isGoal = true;
		// The lamps are read after SetLamp has lit this letter; the first unlit lamp stops the
		// scan.
		for (int i = 0; i < JackpotLampManager.JACK_POT_LAMP_NUM; i++)
		{
			if (!DataManager.Instance().playerData.jackpotLamp[i])
			{
				isGoal = false;
				break;
			}
		}

		//ジャックポットゲッツ
		if (isGoal)
		{
			//ボールを決める
			int rand = Random.Range(0, 3);
			// Random.Range with int arguments excludes the upper bound, so the ball type is 0, 1
			// or 2. It is stored before GotoJackPot is called.
			DataManager.Instance().playerData.rouletteBallType = rand;

			PusherManager.Instance().GotoJackPot();
		}
	}

	/**
	 * オーブオブジェクト削除
	 */
	protected void _RemoveOrbRed(Collider colli)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//長くする
		GameObject pusher = GameObject.Find("pusher");
		// Finds the pusher by name, as _RemoveWatch does, and calls SetLong on it.
		pusher.GetComponent<Pusher>().SetLong();
	}

	/**
	 * オーブオブジェクト削除
	 */
	protected void _RemoveOrbGreen(Collider colli)
	{
		//獲得演出
		_PlayDropEffect(colli);

		//壁をホールドする
		WallManager.Instance().SetHold();
	}

	/**
	 * ルーレットボールオブジェクト削除
	 */
	protected void _RemoveRouletteBall(RouletteManager.EBallType type)
	{
		//ルーレットに行く権利
		DataManager.Instance().playerData.AddRouletteRequest( (int)type );
	}
}
