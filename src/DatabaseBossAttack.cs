/*
 * Holds one boss attack pattern row and loads them from a tab-separated text asset with the shared
 * scheme: skip the header line, split each row on tabs, and let the private column enum pick the
 * property for each tab position. Rows link to a boss through bossId. Each property is a parsed
 * integer or an integer cast to a BossData enum, and blank cells are not defaulted here, so they
 * fail the parse assert.
 */
using UnityEngine;

public class DatabaseBossAttack {
  /// <summary>
  /// Defaults for columns a row does not reach: ids -1, no attack or pre-attack type, zero counts
  /// and times, and a rest HP ratio of 100.
  /// </summary>
  public DatabaseBossAttack() {
    this.m_Id                    = -1;
    this.m_BossId                = -1;
    this.m_AttackType            = BossData.EAttackType.eATTACK_TYPE_NONE;
    this.m_AttackTimeMin         = 0;
    this.m_AttackTimeMax         = 0;
    this.m_AttackPreType         = BossData.EAttackPreType.eATTACK_PRE_TYPE_NONE;
    this.m_AttackPreParam        = 0; 
    this.m_TogetherNum           = 0;
    this.m_RestHpRatio           = 100;
    this.m_BombLoop              = 0;
    this.m_IsDelete              = 0;
  }

  public int id {
    get { return this.m_Id; }
    set { this.m_Id = value; }
  }

  public int bossId {
    get { return this.m_BossId; }
    set { this.m_BossId = value; }
  }

  public BossData.EAttackType attackType {
    get { return this.m_AttackType; }
    set { this.m_AttackType = value; }
  }

  public int attackTimeMin {
    get { return this.m_AttackTimeMin; }
    set { this.m_AttackTimeMin = value; }
  }

  public int attackTimeMax {
    get { return this.m_AttackTimeMax; }
    set { this.m_AttackTimeMax = value; }
  }
  
  public BossData.EAttackPreType attackPreType {
    get { return this.m_AttackPreType; }
    set { this.m_AttackPreType = value; }
  }

  public int attackPreParam {
    get { return this.m_AttackPreParam; }
    set { this.m_AttackPreParam = value; }
  }

  public int togetherNum {
    get { return this.m_TogetherNum; }
    set { this.m_TogetherNum = value; }
  }

  public int restHpRatio {
    get { return this.m_RestHpRatio; }
    set { this.m_RestHpRatio = value; }
  }

  public int bombLoop {
    get { return this.m_BombLoop; }
    set { this.m_BombLoop = value; }
  }

  /// <summary>
  /// Kept as an int straight from the column rather than a bool, so any value is stored unchanged.
  /// </summary>
  public int isDelete {
    get { return this.m_IsDelete; }
    set { this.m_IsDelete = value; }
  }

  /// <summary>
  /// Zero-based column positions in file order, with eTYPE_NUM equal to the 11 data columns.
  /// Reordering members remaps every later column.
  /// </summary>
  private enum EBossAttackType {
    eTYPE_ID = 0,
    eTYPE_BOSS_ID,
    eTYPE_ATTACK_TYPE,
    eTYPE_ATTACK_TIME_MIN,
    eTYPE_ATTACK_TIME_MAX,
    eTYPE_ATTACK_PRE_TYPE,
    eTYPE_ATTACK_PRE_PARAM,
    eTYPE_TOGETHER_NUM,
    eTYPE_REST_HP_RATIO,
    eTYPE_BOMB_LOOP,
    eTYPE_DELETE,

    eTYPE_NUM
  };

  public static DatabaseBossAttack[] Load(string path)
  {
    TextAsset textAsset;
    textAsset = (TextAsset)LoadAssetBundle.Load(path);
    
    string[] lines = textAsset.text.Split( '\n' );
    // The header line and the last split element are excluded, so the text needs a trailing
    // newline after its last row. A header, five attacks and a newline give five entries.
    DatabaseBossAttack[] table = new DatabaseBossAttack[ lines.Length - 2 ];

    for( int i = 0; i < lines.Length - 2; ++i ) {
      table[ i ] = new DatabaseBossAttack();
      
      // i + 1 skips the header, and a row with too few tabs leaves its later fields at the
      // constructor defaults.
      string[] words = lines[ i + 1 ].Split( '\t' );
      for( int j = 0; j < words.Length; ++j ) {
        int w = 0;
        EBossAttackType type = (EBossAttackType)j;
        switch( type ) {
        case EBossAttackType.eTYPE_ID:
          // A failed parse leaves w at 0, so if the assert returns, the field is set to 0.
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].id = w;
          break;

        case EBossAttackType.eTYPE_BOSS_ID:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].bossId = w;
          break;

        case EBossAttackType.eTYPE_ATTACK_TYPE:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          // Cast with no range check, so the enum value is whatever integer the column holds.
          table[ i ].attackType = (BossData.EAttackType)w;
          break;

        case EBossAttackType.eTYPE_ATTACK_TIME_MIN:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].attackTimeMin = w;
          break;

        // The min and max times come from adjacent columns and are stored independently.
        case EBossAttackType.eTYPE_ATTACK_TIME_MAX:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].attackTimeMax = w;
          break;

        case EBossAttackType.eTYPE_ATTACK_PRE_TYPE:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].attackPreType = (BossData.EAttackPreType)w;
          break;

        case EBossAttackType.eTYPE_ATTACK_PRE_PARAM:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].attackPreParam = w;
          break;

        case EBossAttackType.eTYPE_TOGETHER_NUM:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].togetherNum = w;
          break;

        case EBossAttackType.eTYPE_REST_HP_RATIO:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].restHpRatio = w;
          break;

        case EBossAttackType.eTYPE_BOMB_LOOP:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].bombLoop = w;
          break;

        case EBossAttackType.eTYPE_DELETE:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          // This is the last column, and a carriage return from CRLF endings is tolerated because
          // int.TryParse allows trailing white space.
          table[ i ].isDelete = w;
          break;
        }
      }
    }

    return table;
  }

  private int                        m_Id;
  private int                        m_BossId;
  private BossData.EAttackType       m_AttackType;
  private int                        m_AttackTimeMin;
  private int                        m_AttackTimeMax;
  private BossData.EAttackPreType    m_AttackPreType;
  private int                        m_AttackPreParam;
  private int                        m_TogetherNum;
  private int                        m_RestHpRatio;
  private int                        m_BombLoop;
  private int                        m_IsDelete;
}
