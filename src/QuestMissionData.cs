/*
 * Pairs one quest mission record with its list of bonus records, and defines the result and state
 * enums that describe a mission's progress.
 */
using System.Collections.Generic;

public class QuestMissionData {
  /// <summary>
  /// Both members are created here, so neither is null until databaseMission is assigned a
  /// different value.
  /// </summary>
  public QuestMissionData() {
    this.m_DatabaseMission = new DatabaseQuestMission();
    this.m_DatabaseBonus   = new List<DatabaseQuestMissionBonus>();
  }

  // 結果
  public enum EMissionResult {
    // 未指定
    eMISSION_RESULT_NONE = -1,
    // クリア
    eMISSION_RESULT_CLEAR,
    // 時間切れ
    eMISSION_RESULT_TIME_UP,

    /// <summary>
    /// Counts the two real results.
    /// </summary>
    eMISSION_RESULT_NUM
  };

  // 状態
  public enum EMissionState {
    // 指定しない
    eSTATE_NONE = -1,
    // ミッションIN
    eSTATE_CHANGE_MISSION_IN,
    // ミッション開始
    eSTATE_START,
    // 更新
    eSTATE_UPDATE,
    // クリア盤面IN
    eSTATE_CLEAR_BOARD_IN,
    // クリア盤面読み込み中
    eSTATE_CLEAR_BOARD_LOAD,
    // クリア盤面中
    eSTATE_CLEAR_BOARD,
    // クリア盤面OUT
    eSTATE_CLEAR_BOARD_OUT,
    // 時間切れ盤面IN
    eSTATE_TIME_UP_BOARD_IN,
    // 時間切れ盤面
    eSTATE_TIME_UP_BOARD,
    // 時間切れ盤面OUT
    eSTATE_TIME_UP_BOARD_OUT,
    // ミッションボーナスまち
    eSTATE_BONUS_WAIT,
    // ミッションボーナス
    eSTATE_BONUS,
    // ミッション変更まち
    eSTATE_CHANGE_WAIT,

    eTYPE_NUM
  };

  public DatabaseQuestMission databaseMission {
    get { return this.m_DatabaseMission; }
    set { this.m_DatabaseMission = value; }
  }
  /// <summary>
  /// Getter only: the list object stays the one made in the constructor, and callers change bonuses
  /// by editing its contents.
  /// </summary>
  public List<DatabaseQuestMissionBonus> databaseBonus {
    get { return this.m_DatabaseBonus; }
  }

  // 消えるときに呼ぶ
  ~QuestMissionData() {
  }

  private DatabaseQuestMission             m_DatabaseMission;     // クエストミッションデータベース
  private List<DatabaseQuestMissionBonus>  m_DatabaseBonus;       // クエストミッションボーナスデータベース
}
