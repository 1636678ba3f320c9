/*
 * Keeps one BossCharacter and one UIBoss per enemy in two parallel lists, indexed by enemy number,
 * and drives their per-frame Update and their teardown. The component is found through a scene
 * object named by OBJECT_NAME and cached in a static field. Targeting, stun, defeat and kill-bonus
 * methods read and write shared battle state on DataManager's bossDataManager. They also walk the
 * children of the scene object "coins" to reach SkullCoin and SkullBomb pieces, which are tied to
 * an enemy through controllerID. Awake must run before any list is touched, because it creates
 * both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BossManager : MonoBehaviour
{
    //-------------------------------------------------------------------------
    private const string OBJECT_NAME = "boss_manager";
    //---

    public static readonly float[] ENEMY_REWARD_X		= new float[]{ 0.0f, 1.0f, -1.0f, 2.0f, -2.0f };
	public static readonly float[] ENEMY_BOMB_OFFSET_X	= new float[]{ 0.0f, 1.0f, -1.0f, 2.0f, -2.0f };
    //-------------------------------------------------------------------------

    private static BossManager m_Instance = null;
    /// <summary>
    /// Entry i of this list and entry i of m_BossUIList belong to the same enemy number i, so
    /// adding to, clearing and indexing the two lists have to stay in step.
    /// </summary>
    private List<BossCharacter> m_BossCharacterList;
    private List<UIBoss>        m_BossUIList;


    public List<BossCharacter> bossCharacterList
    {
        get
        {
            return m_BossCharacterList;
        }
    }

    public List<UIBoss> bossUIList
    {
        get
        {
            return m_BossUIList;
        }
    }


    /// <summary>
    /// Looks the instance up lazily and caches it after the first success. It returns null while no
    /// object named OBJECT_NAME with a BossManager component exists, and it looks again on the next
    /// call.
    /// </summary>
    public static BossManager Instance()
    {
        if( m_Instance == null ) {
            GameObject go = GameObject.Find( OBJECT_NAME );
            if( go != null ) {
                m_Instance = go.GetComponent< BossManager >();
            }
        }
        return m_Instance;
    }

	// Use this for initialization
	void Awake()
    {
        // Caches this component as the static instance when this object carries OBJECT_NAME, so
        // later Instance() calls skip GameObject.Find.
        Instance();
        m_BossCharacterList = new List<BossCharacter>();
        m_BossUIList        = new List<UIBoss>();
    }
	
	// Use this for initialization
	void Start()
    {
    }

	// Update is called once per frame
	void Update()
    {
        // The character and UI objects are created with new in CreateAddBossObject, and this loop
        // is what gives them their per-frame Update.
        for( int i = 0; i < m_BossCharacterList.Count; i++ ) {
            m_BossCharacterList[ i ].Update();
        }
        for( int i = 0; i < m_BossUIList.Count; i++ ) {
            m_BossUIList[ i ].Update();
        }
    }

    /// <summary>
    /// Destroys every character and UI object before dropping the references, so nothing is left
    /// behind when the manager goes away.
    /// </summary>
    void OnDestroy(  )
    {
        for( int i = 0; i < m_BossCharacterList.Count; i++ ) {
            m_BossCharacterList[ i ].Destroy();
        }
        m_BossCharacterList.Clear();
        for( int i = 0; i < m_BossUIList.Count; i++ ) {
            m_BossUIList[ i ].Destroy();
        }
        m_BossUIList.Clear();
    }


    /// <summary>
    /// Same teardown as OnDestroy, but the manager stays alive and its emptied lists can be filled
    /// again with CreateAddBossObject.
    /// </summary>
    public void ExitEnemyObject()
    {
        for( int i = 0; i < m_BossCharacterList.Count; i++ ) {
            m_BossCharacterList[ i ].Destroy();
        }
        for( int i = 0; i < m_BossUIList.Count; i++ ) {
            m_BossUIList[ i ].Destroy();
        }
        ClearBossObject();
    }


    /// <summary>
    /// Appends one character and one UI, then indexes both lists by no. This assumes no equals the
    /// position just added, so after a clear the calls must go 0, 1, 2 in order.
    /// </summary>
    public void CreateAddBossObject(int no , BossData bossData, BossDataManager.ETeamType teamType )
    {
        BossCharacter characterEnemy = new BossCharacter( no , bossData );
        m_BossCharacterList.Add( characterEnemy );

        UIBoss uiBoss = new UIBoss( no , bossData );
        m_BossUIList.Add( uiBoss );

        BossDataManager bossDataManager = DataManager.Instance().bossDataManager;

        // While any HP is left in the team, only the dead bosses are hidden. Once the total HP is
        // zero, every enemy except finalDeadEnemyNo is hidden. For example, with three enemies,
        // zero total HP and finalDeadEnemyNo 2, enemies 0 and 1 are hidden and only 2 shows.
        if( bossDataManager.GetTotalHP() > 0 ) {
            if( bossData.IsDead() == true ) {
                m_BossCharacterList[ no ].baseEnemyObject.SetActive( false );
                m_BossUIList[ no ].uiTop.SetActive( false );
            }
        } else {
            //各チームの最後に倒した敵までしか生成しません
            if( no != bossDataManager.finalDeadEnemyNo ) {
                m_BossCharacterList[ no ].baseEnemyObject.SetActive( false );
                m_BossUIList[ no ].uiTop.SetActive( false );
            }
        }
    }

    /// <summary>
    /// Only drops the references and does not call Destroy on them; ExitEnemyObject destroys them
    /// before calling this.
    /// </summary>
    public void ClearBossObject()
    {
        m_BossCharacterList.Clear();
        m_BossUIList.Clear();
    }


    public void PlayUIEnemyDamage(int enemyNo)
    {
        // Only the upper bound is checked, so an enemyNo at or beyond Count is ignored quietly.
        if( enemyNo >= m_BossCharacterList.Count ) { return; }

        m_BossCharacterList[ enemyNo ].PlayDamageMotion();
    }


	/// <summary>
	/// Sets the user interface front enemy visible.
	/// </summary>
	/// <param name="enemyNo">Enemy no.</param>
	/// <param name="visible">If set to <c>true</c> visible.</param>
	public void SetUIFrontEnemyVisible( int enemyNo , bool visible )
	{
		// Same upper-bound guard as PlayUIEnemyDamage before the front UI visibility is forwarded.
		if( enemyNo >= m_BossCharacterList.Count ) { return; }

		m_BossCharacterList[ enemyNo ].SetFrontUIVisible ( visible );
	}


    /// <summary>
    /// 選択された敵をターゲットにする
    /// </summary>
    public void TouchTargetEnemy( BossData.EEnemyPosition positionType )
    {
        // Maps the touched screen position to an enemy number, and ignores touches on enemies that
        // are already dead.
        int enemyNo = DataManager.Instance().bossDataManager.GetEnemyNoByEnemyPos( positionType );
        if( m_BossCharacterList[ enemyNo ].bossData.IsDead() == true ) { return; }

        BossDataManager bossDataManager = DataManager.Instance().bossDataManager;

        // Three cases. Locked on a different enemy: the sign and bomb cursors move to the touched
        // enemy. Locked on the same enemy: the lock is released and a target is picked
        // automatically. Not locked: the touched enemy becomes the locked target.
        if( bossDataManager.targetLockOn == true ) {
            if( bossDataManager.targetNo != enemyNo ) {
                //ターゲットを変更する
                m_BossUIList[ bossDataManager.targetNo ].SetTargetSignVisible( false );
                SetBombCursorVisible( bossDataManager.targetNo , false );
                m_BossUIList[ enemyNo ].SetTargetSignVisible( true );
                SetBombCursorVisible( enemyNo , true );
                bossDataManager.targetNo = enemyNo;
            } else {
                //同じ敵がタッチされた場合はターゲットを解除
                bossDataManager.targetLockOn = false;
                m_BossUIList[ bossDataManager.targetNo ].SetTargetSignVisible( false );
                SetBombCursorVisible( bossDataManager.targetNo , false );
                // AutoTargetEnemy only sets targetNo and leaves targetLockOn false, so no target
                // sign or bomb cursor is shown for the automatic choice.
                AutoTargetEnemy();
            }
        } else {
            //ターゲットを決定
            bossDataManager.targetLockOn = true;
            bossDataManager.targetNo     = enemyNo;
            m_BossUIList[ bossDataManager.targetNo ].SetTargetSignVisible( true );
            SetBombCursorVisible( bossDataManager.targetNo , true );
        }
    }

    public void AutoTargetEnemy()
    {
        BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
        // When the whole team has no HP left, targetNo keeps its previous value.
        if( bossDataManager.GetTotalHP() <= 0 ) { return; }

        // Picks the first living enemy in a fixed priority order. Team of one always gets 0. Team
        // of two gets 0, else 1. Team of three checks 0, then 2, and otherwise falls back to 1
        // without checking whether 1 is alive.
        switch( bossDataManager.teamType ) {
        case BossDataManager.ETeamType.eTEAM_TYPE_ONE  : { //１体しか居ないので決め打ち
                bossDataManager.targetNo = 0;
            } break;
        case BossDataManager.ETeamType.eTEAM_TYPE_TWO  : {
                if( bossDataManager.bossDataList[ 0 ].IsDead() == false ) {
                    bossDataManager.targetNo = 0;
                } else {
                    bossDataManager.targetNo = 1;
                }
            } break;
        case BossDataManager.ETeamType.eTEAM_TYPE_THREE: {
                if( bossDataManager.bossDataList[ 0 ].IsDead() == false ) {
                    bossDataManager.targetNo = 0;
                } else if( bossDataManager.bossDataList[ 2 ].IsDead() == false ) {
                    bossDataManager.targetNo = 2;
                } else {
                    bossDataManager.targetNo = 1;
                }
            } break;
        }
    }


    public void SetBombCursorVisible( int enemyNo , bool visible )
    {
        // Looks up "coins" by name on every call and copies its children into an array before
        // scanning them.
        GameObject coins = GameObject.Find( "coins" );

        if( coins.transform.childCount > 0 ) {
            Transform[] chilren = new Transform[ coins.transform.childCount ];
            //配列に子を代入
            for( int i = 0; i < chilren.Length; i++ ) {
                chilren[ i ] = coins.transform.GetChild( i );
            }

            for( int i = 0; i < chilren.Length; i++ ) {
                // Names at OBJECT_NAME indices 25 and 46 carry a SkullCoin, and 26 and 47 carry a
                // SkullBomb. Only pieces whose controllerID equals enemyNo have their cursor
                // changed.
                if( chilren[ i ].name == DropObjectData.OBJECT_NAME[ 25 ] ) {
                    SkullCoin skullCoin = chilren[ i ].GetComponent< SkullCoin >();
                    if( skullCoin.controllerID == enemyNo ) {
                        skullCoin.SetCursorVisible( visible );
                    }
                } else if( chilren[ i ].name == DropObjectData.OBJECT_NAME[ 26 ] ) {
                    SkullBomb skullBomb = chilren[ i ].GetComponent< SkullBomb >();
                    if( skullBomb.controllerID == enemyNo ) {
                        skullBomb.SetCursorVisible( visible );
                    }
                } else if( chilren[ i ].name == DropObjectData.OBJECT_NAME[ 46 ] ) {
                    SkullCoin skullCoin = chilren[ i ].GetComponent< SkullCoin >();
                    if( skullCoin.controllerID == enemyNo ) {
                        skullCoin.SetCursorVisible( visible );
                    }
                } else if( chilren[ i ].name == DropObjectData.OBJECT_NAME[ 47 ] ) {
                    SkullBomb skullBomb = chilren[ i ].GetComponent< SkullBomb >();
                    if( skullBomb.controllerID == enemyNo ) {
                        skullBomb.SetCursorVisible( visible );
                    }
                }
            }
        }
    }


    public void SetEnemyKillBonus( int enemyNo )
    {
        BossDataManager bossDataManager = DataManager.Instance().bossDataManager;
        // The enemy's positionType is used as an index into ENEMY_REWARD_X, so it must lie within
        // that array's five entries.
        int offsetNo = (int)bossDataManager.bossDataList[ enemyNo ].positionType;

        float posX = ENEMY_REWARD_X[ offsetNo ];
        float posY = 11.0f;
        // The drop point is fixed in X and Y and random in depth. For example, positionType 2
        // gives x -1.0, y 11.0 and a z somewhere between 3.0 and 5.0.
        float posZ = UnityEngine.Random.Range( 3.0f, 5.0f );

        Vector3 pos = new Vector3( posX, posY, posZ );

        // The coin reward is always queued, even when coinNum is zero.
        int coinNum = bossDataManager.GetRewardCoinNum( enemyNo );
        DataManager.Instance().questManager.SetEnemyBonusList( coinNum, pos );


        int objectID   = bossDataManager.GetRewardObjectID( enemyNo );
        int objectOdds = bossDataManager.GetRewardObjectOdds( enemyNo );

        // An object reward is queued only when a valid ID (zero or more) and positive odds are
        // both present.
        if( objectID >= 0 && objectOdds > 0 ) {
            DataManager.Instance().questManager.SetEnemyBonusObjectList( objectID, pos, objectOdds );
        }

        // During the quest tutorial, waiting at the bonus-drop state, this kill lets the tutorial
        // move on to its next state.
        if( DataManager.Instance().tutorialManager != null &&
            PusherManager.Instance().questTutorial != null &&
            PusherManager.Instance().questTutorial.state == PusherQuestTutorial.ETutorialQuestState.eSTATE_BONUS_DROP_START_WAIT ) {
            PusherManager.Instance().questTutorial.isGoNextState = true;
        }
    }

    public void DefeatEnemy( int enemyNo )
    {
        QuestManager   questManager   = DataManager.Instance().questManager;
        PlayerData     playerData     = DataManager.Instance().playerData;

		// Closes the combo damage and combo bonus for this battle before the combo parameters for
		// the enemy are reset.
		Player.Instance ().ComboDamageBattleFinish (enemyNo);
        Player.Instance().ComboBonusBattleFinishDrop();

        DataManager.Instance().questManager.ResetComboParameter( enemyNo );

        //背景コイン処理
        //-------------------------------------
        GameObject coins = GameObject.Find( "coins" );

        if( coins.transform.childCount > 0 ) {
            Transform[] chilren = new Transform[ coins.transform.childCount ];
            //配列に子を代入
            for( int i = 0; i < chilren.Length; i++ ) {
                chilren[ i ] = coins.transform.GetChild( i );
            }

            // Every skull coin and skull bomb controlled by the defeated enemy bursts.
            for( int i = 0; i < chilren.Length; i++ ) {
                if( chilren[ i ].name == DropObjectData.OBJECT_NAME[ 25 ] ) {
                    SkullCoin skullCoin = chilren[ i ].GetComponent< SkullCoin >();
                    if( skullCoin.controllerID == enemyNo ) {
                        skullCoin.SkullCoinBurst( true );
                    }
                } else if( chilren[ i ].name == DropObjectData.OBJECT_NAME[ 26 ] ) {
                    SkullBomb skullBomb = chilren[ i ].GetComponent< SkullBomb >();
                    if( skullBomb.controllerID == enemyNo ) {
                        skullBomb.SkullBombBurst( true );
                    }
                } else if( chilren[ i ].name == DropObjectData.OBJECT_NAME[ 46 ] ) {
                    SkullCoin skullCoin = chilren[ i ].GetComponent< SkullCoin >();
                    if( skullCoin.controllerID == enemyNo ) {
                        skullCoin.SkullCoinBurst( true );
                    }
                } else if( chilren[ i ].name == DropObjectData.OBJECT_NAME[ 47 ] ) {
                    SkullBomb skullBomb = chilren[ i ].GetComponent< SkullBomb >();
                    if( skullBomb.controllerID == enemyNo ) {
                        skullBomb.SkullBombBurst( true );
                    }
                }
            }
        }
        //-------------------------------------

        BossSkillManager.Instance().EndBossSkillDefeat( enemyNo );

        // Dead parameters and all status signs, the stun star, the shield and the seal skill are
        // cleared, so no effect of the defeated enemy stays on screen.
        DataManager.Instance().bossDataManager.ResetDeadParameter( enemyNo );
        Instance().bossUIList[enemyNo].StopStatusSignAll();
        Instance().bossUIList[enemyNo].SetVisibleStunStar(false);
        Instance().bossUIList[enemyNo].SetStatusShieldVisible(false, 0);
        Instance().bossCharacterList[enemyNo].StopSealSkill();

        // Checks six player slots, and frees each one that this enemy has tempted, stopping its
        // temptation effect as well.
        for( int i = 0; i < 6; i++ ) {
            if( playerData.IsTemptation( i ) == true &&
                playerData.temptationEnemy[ i ] == enemyNo ) {
                //誘惑解除
                playerData.ClearTemptationNum( i );
                playerData.ClearTemptationEnemyNo( i );

                Player.Instance().character[ i ].StopTemptationEffect();
            }
        }

        // Zeroes the enemy's three skill turn counters.
        for( int i = 0; i < 3; i++ ) {
            DataManager.Instance().bossDataManager.bossDataList[ enemyNo ].skillNeedTurn[ i ] = 0;
        }

        // The reward is granted only after the cleanup above: the kill bonus drop, then experience
        // and stars from the enemy's database entry.
        Instance().SetEnemyKillBonus( enemyNo );
        BossData bossData = DataManager.Instance().bossDataManager.bossDataList[ enemyNo ];
        questManager.AddExp ( bossData.databaseBoss.exp );
        questManager.AddStar( bossData.databaseBoss.star );

        // The character's defeat handling runs last, after all data and UI cleanup.
        m_BossCharacterList[ enemyNo ].SetDefeatEnemy();
    }


    public void SetStun(int enemyNo, bool isStun)
    {
        // Applies stun or unstun to this enemy's skull pieces, using the same name and
        // controllerID matching as SetBombCursorVisible.
        GameObject coins = GameObject.Find("coins");

        if (coins.transform.childCount > 0)
        {
            Transform[] chilren = new Transform[coins.transform.childCount];
            //配列に子を代入
            for (int i = 0; i < chilren.Length; i++)
            {
                chilren[i] = coins.transform.GetChild(i);
            }

            for (int i = 0; i < chilren.Length; i++)
            {
                if (chilren[i].name == DropObjectData.OBJECT_NAME[25])
                {
                    SkullCoin skullCoin = chilren[i].GetComponent<SkullCoin>();
                    if (skullCoin.controllerID == enemyNo)
                    {
                        skullCoin.ChangeStunCountAtlas(isStun);
                    }
                }
                else if (chilren[i].name == DropObjectData.OBJECT_NAME[26])
                {
                    SkullBomb skullBomb = chilren[i].GetComponent<SkullBomb>();
                    if (skullBomb.controllerID == enemyNo)
                    {
                        skullBomb.ChangeStunCountAtlas(isStun);

                        // Hides the bomb_attach child while the enemy is stunned and shows it
                        // again afterwards. This is done only for the name at index 26.
                        bool active = isStun ? false : true;
                        chilren[i].FindChild("bomb_attach").gameObject.SetActive(active);
                    }
                }
                else if (chilren[i].name == DropObjectData.OBJECT_NAME[46])
                {
                    SkullCoin skullCoin = chilren[i].GetComponent<SkullCoin>();
                    if (skullCoin.controllerID == enemyNo)
                    {
                        skullCoin.ChangeStunCountAtlas(isStun);
                    }
                }
                else if (chilren[i].name == DropObjectData.OBJECT_NAME[47])
                {
                    SkullBomb skullBomb = chilren[i].GetComponent<SkullBomb>();
                    if (skullBomb.controllerID == enemyNo)
                    {
                        skullBomb.ChangeStunCountAtlas(isStun);
                    }
                }
            }
        }

        // The stun star follows isStun. The list is reached through the bossUIList property, which
        // returns the same list as m_BossUIList.
        bossUIList[enemyNo].SetVisibleStunStar(isStun);
    }
}
