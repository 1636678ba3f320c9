/*
 * Holds one boss's stats and loads a table of bosses from a tab-separated text asset. Load skips
 * the header line, walks each data row column by column, and uses the private column enum to route
 * each cell into a property. Unlike the other loaders here, it turns blank cells into "0" first.
 * It also scales one column: stun time is stored in tenths in the file and divided by 10 into a
 * float. The name is kept as the raw cell text rather than looked up in TextData.
 */
using UnityEngine;

public class DatabaseBoss {
  /// <summary>
  /// Defaults apply to any field a short row does not reach: id -1, name "NONE", no attribute or
  /// type, zero for card and skill ids and active turn, and 1 for the level, stat ranges, exp, star
  /// and stun values.
  /// </summary>
  public DatabaseBoss() {
    this.m_Id                  = -1;
    this.m_Name                = "NONE";
    this.m_CardId              = 0;
    this.m_Attribute           = CommonDefine.EAttribute.eATTR_NONE;
    this.m_Type                = CommonDefine.EType.eTYPE_NONE;
    this.m_Level               = 1;
    this.m_HpMin               = 1;
    this.m_HpMax               = 1;
    this.m_AttackMin           = 1;
    this.m_AttackMax           = 1;
    this.m_DefenseMin          = 1;
    this.m_DefenseMax          = 1;
    this.m_ActiveSkillId1      = 0;
    this.m_ActiveSkillId2      = 0;
    this.m_ActiveSkillId3      = 0;
    this.m_ActiveTurn          = 0;
    this.m_PassiveSkillId      = 0;
    this.m_Exp                 = 1;
    this.m_Star                = 1;
    this.m_StunPoint           = 1;
    this.m_StunTime            = 1;
    this.m_StunDecSpeed        = 1;
  }

  public int id {
    get { return this.m_Id; }
    set { this.m_Id = value; }
  }

  /// <summary>
  /// Unlike the skill and area tables, the boss name is stored directly from the file rather than
  /// fetched from TextData.
  /// </summary>
  public string name {
    get { return this.m_Name; }
    set { this.m_Name = value; }
  }

  public int cardId {
    get { return this.m_CardId; }
    set { this.m_CardId = value; }
  }

  public CommonDefine.EAttribute attribute {
    get { return this.m_Attribute; }
    set { this.m_Attribute = value; }
  }

  public CommonDefine.EType type {
    get { return this.m_Type; }
    set { this.m_Type = value; }
  }

  public int level {
    get { return this.m_Level; }
    set { this.m_Level = value; }
  }

  /// <summary>
  /// HP, attack and defense each come as a min/max pair from adjacent columns; Load fills each side
  /// from its own column with no comparison between them.
  /// </summary>
  public int hpMin {
    get { return this.m_HpMin; }
    set { this.m_HpMin = value; }
  }

  public int hpMax {
    get { return this.m_HpMax; }
    set { this.m_HpMax = value; }
  }

  public int attackMin {
    get { return this.m_AttackMin; }
    set { this.m_AttackMin = value; }
  }

  public int attackMax {
    get { return this.m_AttackMax; }
    set { this.m_AttackMax = value; }
  }

  public int defenseMin {
    get { return this.m_DefenseMin; }
    set { this.m_DefenseMin = value; }
  }

  public int defenseMax {
    get { return this.m_DefenseMax; }
    set { this.m_DefenseMax = value; }
  }

  /// <summary>
  /// The three active skill id slots are filled from three consecutive columns, and an empty cell
  /// becomes 0, the same as the constructor default.
  /// </summary>
  public int activeSkillId1 {
    get { return this.m_ActiveSkillId1; }
    set { this.m_ActiveSkillId1 = value; }
  }

  public int activeSkillId2 {
    get { return this.m_ActiveSkillId2; }
    set { this.m_ActiveSkillId2 = value; }
  }

  public int activeSkillId3 {
    get { return this.m_ActiveSkillId3; }
    set { this.m_ActiveSkillId3 = value; }
  }

  public int activeTurn {
    get { return this.m_ActiveTurn; }
    set { this.m_ActiveTurn = value; }
  }

  public int passiveSkillId {
    get { return this.m_PassiveSkillId; }
    set { this.m_PassiveSkillId = value; }
  }

  public int exp {
    get { return this.m_Exp; }
    set { this.m_Exp = value; }
  }

  public int star {
    get { return this.m_Star; }
    set { this.m_Star = value; }
  }

  public int stunPoint {
    get { return this.m_StunPoint; }
    set { this.m_StunPoint = value; }
  }

  /// <summary>
  /// This is the only float field: the file holds an integer in tenths, which Load divides by 10.
  /// </summary>
  public float stunTime {
    get { return this.m_StunTime; }
    set { this.m_StunTime = value; }
  }

  public int stunDecSpeed {
    get { return this.m_StunDecSpeed; }
    set { this.m_StunDecSpeed = value; }
  }

  /// <summary>
  /// Zero-based tab positions of a row's columns in file order. Load casts the column index to this
  /// enum, so member order must match the file's column order; eTYPE_NUM equals the 22 data
  /// columns.
  /// </summary>
  private enum EBossDataType {
    eTYPE_ID = 0,
    eTYPE_NAME,
    eTYPE_CARD_ID,
    eTYPE_ATTRIBUTE,
    eTYPE_TYPE,
    eTYPE_LEVEL,
    eTYPE_HP_MIN,
    eTYPE_HP_MAX,
    eTYPE_ATTACK_MIN,
    eTYPE_ATTACK_MAX,
    eTYPE_DEFENSE_MIN,
    eTYPE_DEFENSE_MAX,
    eTYPE_ACTIVE_SKILL_ID1,
    eTYPE_ACTIVE_SKILL_ID2,
    eTYPE_ACTIVE_SKILL_ID3,
    eTYPE_ACTIVE_TURN,
    eTYPE_PASSIVE_SKILL_ID,
    eTYPE_EXP,
    eTYPE_STAR,
    eTYPE_STUN_POINT,
    eTYPE_STUN_TIME,
    eTYPE_STUN_DEC_SPEED,

    eTYPE_NUM
  };

  public static DatabaseBoss[] Load(string path)
  {
    TextAsset textAsset;
    textAsset = (TextAsset)LoadAssetBundle.Load(path);
    
    string[] lines = textAsset.text.Split( '\n' );
    // Row 0 is the header and the last split element is skipped, so entries = lines.Length - 2. A
    // header, four bosses and a trailing newline split into six elements and give four bosses.
    DatabaseBoss[] table = new DatabaseBoss[ lines.Length - 2 ];

    for( int i = 0; i < lines.Length - 2; ++i ) {
      // Every entry is non-null: each row gets a fresh object before its columns are read.
      table[ i ] = new DatabaseBoss();
      
      // lines[i + 1] skips the header so that table[i] matches the i-th data row.
      string[] words = lines[ i + 1 ].Split( '\t' );
      for( int j = 0; j < words.Length; ++j ) {
        int w = 0;
        EBossDataType type = (EBossDataType)j;
        // Blank cells become "0" before parsing, so they yield 0 instead of failing the assert.
        // This also applies to the name column, where a blank name is stored as "0".
        if( words[ j ] == string.Empty ) {
          words[ j ] = "0";
        }
        
        // Each column index selects the field it fills; unknown columns keep the constructor default.
        switch( type ) {
        case EBossDataType.eTYPE_ID:
          // If parsing fails, TryParse leaves w at 0 and, should the assert return, 0 is still
          // stored.
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].id = w;
          break;

        case EBossDataType.eTYPE_NAME:
          // Stored as the cell text with no parsing or trimming.
          table[ i ].name = words[ j ];
          break;

        case EBossDataType.eTYPE_CARD_ID:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].cardId = w;
          break;

        case EBossDataType.eTYPE_ATTRIBUTE:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          // The parsed integer is cast to the enum with no range check.
          table[ i ].attribute = (CommonDefine.EAttribute) w;
          break;

        case EBossDataType.eTYPE_TYPE:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].type = (CommonDefine.EType) w;
          break;

        case EBossDataType.eTYPE_LEVEL:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].level = w;
          break;

        case EBossDataType.eTYPE_HP_MIN:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].hpMin = w;
          break;

        case EBossDataType.eTYPE_HP_MAX:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].hpMax = w;
          break;

        case EBossDataType.eTYPE_ATTACK_MIN:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].attackMin = w;
          break;

        case EBossDataType.eTYPE_ATTACK_MAX:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].attackMax = w;
          break;

        case EBossDataType.eTYPE_DEFENSE_MIN:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].defenseMin = w;
          break;

        case EBossDataType.eTYPE_DEFENSE_MAX:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].defenseMax = w;
          break;

        case EBossDataType.eTYPE_ACTIVE_SKILL_ID1:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].activeSkillId1 = w;
          break;

        case EBossDataType.eTYPE_ACTIVE_SKILL_ID2:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].activeSkillId2 = w;
          break;

        case EBossDataType.eTYPE_ACTIVE_SKILL_ID3:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].activeSkillId3 = w;
          break;

        case EBossDataType.eTYPE_ACTIVE_TURN:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].activeTurn = w;
          break;

        case EBossDataType.eTYPE_PASSIVE_SKILL_ID:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].passiveSkillId = w;
          break;

        case EBossDataType.eTYPE_EXP:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].exp = w;
          break;

        case EBossDataType.eTYPE_STAR:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].star = w;
          break;

        case EBossDataType.eTYPE_STUN_POINT:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].stunPoint = w;
          break;

        case EBossDataType.eTYPE_STUN_TIME:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          // Converted from tenths: a cell of 25 becomes 2.5, and a blank cell becomes 0.0 rather
          // than the constructor default of 1.
          table[ i ].stunTime = w / 10f;
          break;

        case EBossDataType.eTYPE_STUN_DEC_SPEED:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          // This is the final column. A carriage return left by CRLF line endings counts as
          // trailing white space, which int.TryParse accepts.
          table[ i ].stunDecSpeed = w;
          break;
        }
      }
    }

    return table;
  }

  private int                       m_Id;
  private string                    m_Name;
  private int                       m_CardId;
  private CommonDefine.EAttribute   m_Attribute;
  private CommonDefine.EType        m_Type;
  private int                       m_Level;
  private int                       m_HpMin;
  private int                       m_HpMax;
  private int                       m_AttackMin;
  private int                       m_AttackMax;
  private int                       m_DefenseMin;
  private int                       m_DefenseMax;
  private int                       m_ActiveSkillId1;
  private int                       m_ActiveSkillId2;
  private int                       m_ActiveSkillId3;
  private int                       m_ActiveTurn;
  private int                       m_PassiveSkillId;
  private int                       m_Exp;
  private int                       m_Star;
  private int                       m_StunPoint;
  private float                     m_StunTime;
  private int                       m_StunDecSpeed;
}
