/*
 * Holds one active skill row and builds an array of them from a tab-separated text asset. Load
 * reads the asset through LoadAssetBundle, skips the header line, and maps each tab column to a
 * property by its position using the private column enum. The name and description are not stored:
 * skillName and detail look them up in TextData from the skill id, so skillId must be set before
 * either is read. The Is...Type helpers classify a loaded skill by its skillType.
 */
using UnityEngine;

public class DatabaseActiveSkill {
  /// <summary>
  /// Defaults stand for any column a row does not reach: id -1, no attribute, no skill type, a
  /// level cap of 1 and zero for the rest.
  /// </summary>
  public DatabaseActiveSkill() {
    this.m_SkillId     = -1;
    this.m_Attribute   = CommonDefine.EAttribute.eATTR_NONE;
    this.m_SkillType   = ActiveSkillManager.EActiveSkillType.eSKILL_TYPE_NONE;
    this.m_Param1      = 0;
    this.m_Param2      = 0;
    this.m_Charge      = 0;
    this.m_LevelMax    = 1;
    this.m_InitExp     = 0;
    this.m_AddExp      = 0;
  }

  public int skillId {
    get { return this.m_SkillId; }
    set { this.m_SkillId = value; }
  }

  public string skillName {
    // Name text ids are offset by 360000, so skill 12 reads text 360012, and the default id of -1
    // reads 359999.
    get { return TextData.GetTextByID( 360000 + this.m_SkillId ); }
  }

  public CommonDefine.EAttribute attribute {
    get { return this.m_Attribute; }
    set { this.m_Attribute = value; }
  }

  public ActiveSkillManager.EActiveSkillType skillType {
    get { return this.m_SkillType; }
    set { this.m_SkillType = value; }
  }

  public int param1 {
    get { return this.m_Param1; }
    set { this.m_Param1 = value; }
  }

  public int param2 {
    get { return this.m_Param2; }
    set { this.m_Param2 = value; }
  }

  public int charge {
    get { return this.m_Charge; }
    set { this.m_Charge = value; }
  }

  public int levelMax {
    get { return this.m_LevelMax; }
    set { this.m_LevelMax = value; }
  }

  public int initExp {
    get { return this.m_InitExp; }
    set { this.m_InitExp = value; }
  }

  public int addExp {
    get { return this.m_AddExp; }
    set { this.m_AddExp = value; }
  }

  public string detail {
    // Descriptions use a second block at 370000, so skill 12 reads text 370012.
    get { return TextData.GetTextByID( 370000 + this.m_SkillId ); }
  }

  /// <summary>
  /// Column positions of a row in file order; each member's value is the zero-based tab index Load
  /// compares against, so reordering members changes which column fills which field.
  /// </summary>
  private enum EActiveSkillType {
    eTYPE_SKILL_ID = 0,
    eTYPE_SKILL_NAME,
    eTYPE_ATTRIBUTE,
    eTYPE_SKILL_TYPE,
    eTYPE_PARAM1,
    eTYPE_PARAM2,
    eTYPE_CHARGE,
    eTYPE_LEVEL_MAX,
    eTYPE_INIT_EXP,
    eTYPE_ADD_EXP,
    eTYPE_DETAIL,

    eSKILL_NUM
  };

  public static DatabaseActiveSkill[] Load( string path )
  {
    TextAsset textAsset;
    textAsset = (TextAsset)LoadAssetBundle.Load( path );

    // Row 0 is treated as a header and the last split element is never read, so the table has
    // lines.Length - 2 entries and the text is expected to end with a newline. A header, three
    // rows and a trailing newline split into five elements and yield three skills.
    string[] lines = textAsset.text.Split( '\n' );
    DatabaseActiveSkill[] table = new DatabaseActiveSkill[ lines.Length - 2 ];

    for( int i = 0; i < lines.Length - 2; ++i ) {
      table[ i ] = new DatabaseActiveSkill();

      // i + 1 skips the header. A row with fewer columns leaves the remaining fields at their
      // constructor defaults, and extra columns past the enum match no case.
      string[] words = lines[ i + 1 ].Split( '\t' );
      for( int j = 0; j < words.Length; ++j ) {
        int w = 0;
        EActiveSkillType type = (EActiveSkillType)j;
        switch( type ) {
        case EActiveSkillType.eTYPE_SKILL_ID:
          // On a failed parse TryParse sets w to 0, so if the assert returns, the field is still
          // written with 0.
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].skillId = w;
          break;

        case EActiveSkillType.eTYPE_SKILL_NAME:
          // The name and detail cells are skipped because that text comes from TextData by id.
          break;

        case EActiveSkillType.eTYPE_ATTRIBUTE:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].attribute = (CommonDefine.EAttribute)w;
          break;

        case EActiveSkillType.eTYPE_SKILL_TYPE:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].skillType = (ActiveSkillManager.EActiveSkillType)w;
          break;

        case EActiveSkillType.eTYPE_PARAM1:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].param1 = w;
          break;

        case EActiveSkillType.eTYPE_PARAM2:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].param2 = w;
          break;

        case EActiveSkillType.eTYPE_CHARGE:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].charge = w;
          break;

        case EActiveSkillType.eTYPE_LEVEL_MAX:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].levelMax = w;
          break;

        case EActiveSkillType.eTYPE_INIT_EXP:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].initExp = w;
          break;

        case EActiveSkillType.eTYPE_ADD_EXP:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].addExp = w;
          break;

        case EActiveSkillType.eTYPE_DETAIL:
          break;
        }
      }
    }

    return table;
  }
  
  // 毒系スキルか判定
  public bool IsPoisonType() {
    bool result = false;

    // Five slip types count as poison; any other skill type, including the none default, gives
    // false.
    if( this.m_SkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_DARK ||
        this.m_SkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_FIRE ||
        this.m_SkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_STAR ||
        this.m_SkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_TREE ||
        this.m_SkillType == ActiveSkillManager.EActiveSkillType.eSKILL_SLIP_WATER ) {

      result = true;
    }

    return result;
  }

  // ジワジワ回復系スキルか判定
  public bool IsJiwaHealType() {
    return ( this.m_SkillType == ActiveSkillManager.EActiveSkillType.eSKILL_JIWA_HEAL );
  }

  // マネマネ系スキルか判定
  public bool IsManeManeType() {
    return ( this.m_SkillType == ActiveSkillManager.EActiveSkillType.eSKILL_MANEMANE );
  }

  private int                                   m_SkillId;
  private CommonDefine.EAttribute               m_Attribute;
  private ActiveSkillManager.EActiveSkillType   m_SkillType;
  private int                                   m_Param1;
  private int                                   m_Param2;
  private int                                   m_Charge;
  private int                                   m_LevelMax;
  private int                                   m_InitExp;
  private int                                   m_AddExp;
}
