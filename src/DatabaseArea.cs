/*
 * Holds one area row and loads a table of areas from a tab-separated text asset, using the same
 * header-skip and column-position scheme as the other Database loaders. The private column enum
 * gives each tab index its field, and the display name is looked up in TextData from the stored
 * name id.
 */
using UnityEngine;

public class DatabaseArea {
  // カテゴリ
  public enum ECategory
  {
    eCATEGORY_NONE = -1,
    eCATEGORY_TUTORIAL,         // チュートリアル
    eCATEGORY_NORAL,            // 通常
    eCATEGORY_EVENT,            // イベント

    eCATEGORY_NUM
  };

  /// <summary>
  /// Rows that are never filled keep area id -1 and category none (-1); the other ids default to 0.
  /// </summary>
  public DatabaseArea() {
    this.m_AreaId         = -1;
    this.m_AreaNameId     = 0;
    this.m_Category       = ECategory.eCATEGORY_NONE;
    this.m_BgModelId      = 0;
    this.m_BgTexId        = 0;
    this.m_OpTexId        = 0;
  }

  public int areaId {
    get { return this.m_AreaId; }
    set { this.m_AreaId = value; }
  }

  public int areaNameId {
    get { return m_AreaNameId; }
    set { m_AreaNameId = value; }
  }

  public string areaName {
    // Unlike the skill table, the name id is used as the text id directly with no offset, so
    // areaName is only meaningful after areaNameId is loaded.
    get { return TextData.GetTextByID( m_AreaNameId ); }
  }

  public ECategory category {
    get { return this.m_Category; }
    set { this.m_Category = value; }
  }

  public int bgModelId {
    get { return this.m_BgModelId; }
    set { this.m_BgModelId = value; }
  }

  public int bgTexId {
    get { return this.m_BgTexId; }
    set { this.m_BgTexId = value; }
  }

  /// <summary>
  /// Exposes m_OpTexId under a different spelling; Load fills it from the last column.
  /// </summary>
  public int opTextId {
    get { return this.m_OpTexId; }
    set { this.m_OpTexId = value; }
  }

  private enum EAreaDataType {
    eTYPE_AREA_ID = 0,
    eTYPE_AREA_NAME_ID,
    eTYPE_CATEGORY,
    eTYPE_BG_MODEL,
    eTYPE_BG_TEX,
    eTYPE_OP_TEX,

    eTYPE_NUM
  };

  public static DatabaseArea[] Load(string path)
  {
    TextAsset textAsset;
    textAsset = (TextAsset)LoadAssetBundle.Load(path);
    
    string[] lines = textAsset.text.Split( '\n' );
    // The header line and the final split element are excluded, so a header, two areas and a
    // trailing newline give two entries.
    DatabaseArea[] table = new DatabaseArea[ lines.Length - 2 ];

    for( int i = 0; i < lines.Length - 2; ++i ) {
      table[ i ] = new DatabaseArea();

      string[] words = lines[ i + 1 ].Split( '\t' );
      for( int j = 0; j < words.Length; ++j ) {
        int w = 0;
        EAreaDataType type = (EAreaDataType)j;
        switch( type ) {
        case EAreaDataType.eTYPE_AREA_ID:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].areaId = w;
          break;

        case EAreaDataType.eTYPE_AREA_NAME_ID:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].areaNameId = w;
          break;

        case EAreaDataType.eTYPE_CATEGORY:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          // The integer is cast straight to ECategory with no range check, so a value outside
          // -1..2 is kept as an unnamed enum value.
          table[ i ].category = (ECategory)w;
          break;

        case EAreaDataType.eTYPE_BG_MODEL:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].bgModelId = w;
          break;

        case EAreaDataType.eTYPE_BG_TEX:
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].bgTexId = w;
          break;
        case EAreaDataType.eTYPE_OP_TEX:
          // The last column may keep a trailing carriage return from CRLF text. int.TryParse
          // accepts trailing white space, so it still parses.
          if( !int.TryParse( words[ j ], out w ) ) {
            DebugCommon.Assert( false );
          }
          table[ i ].opTextId = w;
          break;
        }
      }
    }

    return table;
  }

  private int         m_AreaId;
  private int         m_AreaNameId;
  private ECategory   m_Category;
  private int         m_BgModelId;
  private int         m_BgTexId;
  private int         m_OpTexId;
}
