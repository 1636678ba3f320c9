/*
 * Holds event-quest state: a list of event info records, held and new flags, and a list of effect
 * parameters tagged with the moment they play. The parameter list, a pending play type and a
 * next-scene name are saved to McPrefs and read back. Load rebuilds the parameter list from a
 * stored count and per-index keys. Callers read the entries for one moment through GetEventParam.
 * InitEventInfo must run before AddEventInfo or GetEventInfoByEventId, and InitEventParam or Load
 * must run before Save or AddEventParam, because the constructor creates neither list.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// イベントクエストのデータクラス
/// </summary>
public class EventData
{
    public enum EEventType
    {
        eTYPE_NONE = 0,

        eTYPE_DAY,          // デイ
        eTYPE_TUNNEL,       // トンネル
        eTYPE_GUERRILLA,    // ゲリラ

        eTYPE_NUM
    }

    /// <summary>
    /// Moments at which effect entries play. eTYPE_NONE (0) is also the default when nothing is
    /// saved.
    /// </summary>
    public enum EPlayType
    {
        eTYPE_NONE=0,

        // 演出のエフェクト
        eTYPE_QUEST_START,    // クエストスタート
        eTYPE_QUEST_END,     // クエストエンド
        eTYPE_PANEL_COMPLETE,  // パネル完了

        eTYPY_NUM
    }

    // ------------------------------
    // 変数
    // ------------------------------
    private List<EventInfo> m_EventInfo;
    public List<EventInfo> eventInfo { set { m_EventInfo = value; } get { return m_EventInfo; } }

    // イベントクエスト開催フラグ
    private bool m_IsEventHeld;
    public bool isEventHeld { set { m_IsEventHeld = value; } get { return m_IsEventHeld; } }

    // 最新(新開催)のフラグ
    private bool m_IsEventNew;
    public bool isEventNew { set { m_IsEventNew = value; } get { return m_IsEventNew; } }

    // 演出パラメータ
    private List<EventParam> m_EventParam;
    public List<EventParam> eventParam { set { m_EventParam = value; } get { return m_EventParam; } }

    // 演出するタイミング
    private EPlayType m_PlayType;
    public EPlayType playType { set { m_PlayType = value; } get { return m_PlayType; } }

    // クエスト終了時に選択したシーン名(一時処理)
    private string m_NextSceneName;
    public string nextSceneName { set { m_NextSceneName = value; } get { return m_NextSceneName; } }


    public EventData()
    {
        m_IsEventHeld = false;
        m_IsEventNew = false;
    }

    ~EventData()
    {
    }

    /// <summary>
    /// ロード
    /// </summary>
    public void Load()
    {
        // 演出するタイミングを取得
        int num = McPrefs.GetInt("EventQuestEventNum", 0);
        // Clears the parameter list, so Load replaces the entries rather than adding to them.
        InitEventParam();
        for (int i = 0; i < num; i++)
        {
            // Keys are indexed from 0 up to the stored count, such as "EventQuestEventID0", and
            // match the keys written by Save.
            string id = "EventQuestEventID" + i;
            int eventId = McPrefs.GetInt(id, 0);

            id = "EventQuestEventEffectID" + i;
            int effectId = McPrefs.GetInt(id, 0);


            id = "EventQuestEventPlayType" +i;
            int type = McPrefs.GetInt(id, 0);

            // Re-adds each entry through the ID overload, giving it the ID type and the normal
            // layer.
            AddEventParam(eventId, effectId, type);
        }

        // クエストの開始と終了はゲーム終了しても持っている
        m_PlayType = (EPlayType)McPrefs.GetInt("EventQuestSetPlayType", (int)EPlayType.eTYPE_NONE);

        // An absent key gives an empty string rather than null.
        m_NextSceneName = McPrefs.GetString("EventQuestSetSceneName", string.Empty);
    }

    /// <summary>
    /// セーブ
    /// </summary>
    public void Save()
    {
        // 演出するタイミングを記録する
        int num = m_EventParam.Count;
        // The count is written first so that Load knows how many indexed keys to read.
        McPrefs.SetInt("EventQuestEventNum", num);
        for (int i = 0; i < num; i++)
        {
            string id = "EventQuestEventID"+i;
            McPrefs.SetInt(id, m_EventParam[i].eventID);

            id = "EventQuestEventEffectID" + i;
            McPrefs.SetInt(id, m_EventParam[i].effectID);

            id = "EventQuestEventPlayType" + i;
            // Stored as an int and cast back to EPlayType by AddEventParam on load.
            McPrefs.SetInt(id, (int)m_EventParam[i].playType);
        }


        // クエストの開始と終了はゲーム終了しても持っている
        McPrefs.SetInt("EventQuestSetPlayType", (int)m_PlayType);

        // Saved together with the play type so that both survive a restart.
        McPrefs.SetString("EventQuestSetSceneName", m_NextSceneName);
    }

    /// <summary>
    /// イベント情報の初期化
    /// </summary>
    public void InitEventInfo()
    {
        m_EventInfo = new List<EventInfo>();
        m_EventInfo.Clear();
    }

    /// <summary>
    /// イベントダイアログを使うたびに情報が変わるので更新する
    /// </summary>
    /// <param name="newEventInfo">追加するイベント情報</param>
    public void AddEventInfo(EventInfo newEventInfo)
    {
        // Appends without a duplicate check, so repeated event IDs can appear and the first one
        // wins in GetEventInfoByEventId.
        m_EventInfo.Add(newEventInfo);
    }

    /// <summary>
    /// 指定したイベントIDの現在のイベント情報を取得する
    /// </summary>
    /// <param name="eventId">知りたいイベントのイベントID</param>
    /// <returns>イベント情報</returns>
    public EventInfo GetEventInfoByEventId(int eventId)
    {
        for (int i = 0; i < m_EventInfo.Count; i++)
        {
            if (m_EventInfo[i].eventID == eventId)
            {
                return m_EventInfo[i];
            }
        }
        // Returns a new EventInfo rather than null when no entry matches, so callers get a default
        // object.
        return new EventInfo();
    }


    
    #region EventParam

    /// <summary>
    /// One effect entry. type tells whether eventID and effectID or filename identify the effect.
    /// </summary>
    public struct EventParam
    {
        public EPlayType    playType;

        public EType        type;
        public ELayer       layer;

        // ID使用
        public int          eventID;
        public int          effectID;

        // ファイル名の相対パス使用
        public string       filename;

        
        public enum EType
        {
            eTYPE_NONE = 0,

            eTYPE_ID,
            eTYPE_FILENAME,
        };

        public enum ELayer
        {
            eLAYER_NONE = 0,

            eLAYER_NORMAL,      // 背景レイヤー
            eLAYER_POPUP,       // カードガチャレイヤー＜外部からパスで指定＞
        };
    }
    
    /// <summary>
    /// イベントパラメータの初期化
    /// </summary>
    public void InitEventParam()
    {
        m_EventParam = new List<EventParam>();
    }

    /// <summary>
    /// 演出パラメータをリストに追加する：ID登録
    /// </summary>
    public void AddEventParam(int eventID, int effectID, int type)
    {
        EventParam param = new EventParam();
        param.playType = (EPlayType)type;

        // The ID overload always uses the normal layer and an empty filename.
        param.type = EventParam.EType.eTYPE_ID;
        param.layer = EventParam.ELayer.eLAYER_NORMAL;

        param.eventID = eventID;
        param.effectID = effectID;
        param.filename = string.Empty;

        m_EventParam.Add(param);
    }

   
    /// <summary>
    /// 演出パラメータをリストに追加する：ファイル名登録
    /// </summary>
    public void AddEventParam(string filename, EventParam.ELayer layer, int type)
    {
        EventParam param = new EventParam();

        param.playType = (EPlayType)type;

        // The filename overload takes its layer from the caller and zeroes both IDs.
        param.type = EventParam.EType.eTYPE_FILENAME;
        param.layer = layer;

        param.eventID = 0;
        param.effectID = 0;

        param.filename = filename;

        m_EventParam.Add(param);
    }

    /// <summary>
    /// イベントパラメータを取得する
    /// </summary>
    /// <param name="type">演出タイプ</param>
    /// <returns>一タイミングの演出リスト</returns>
    public List<EventParam> GetEventParam(EPlayType type)
    {
        List<EventParam> list = new List<EventParam>();

        for (int i = 0; i < m_EventParam.Count; i++)
        {
            // Keeps insertion order. A moment with no entries gets an empty list.
            if (m_EventParam[i].playType == type)
            {
                list.Add(m_EventParam[i]);
            }
        }

        return list;
    }

    #endregion // EventParam
}
