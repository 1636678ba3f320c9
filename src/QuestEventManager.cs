/*
 * Plays a queue of event effects one at a time under a UI layer, then moves on to the next scene.
 * Start reads the parameter list for the current play type from DataManager's event data and picks
 * the layer. Update then loads each entry's prefab and waits until its PlayMaker FSM reaches the
 * "finish" state, or until it finds no FSM. It then destroys the effect together with every child
 * of the layer and moves to the next entry. Once the list is exhausted, the next scene is
 * requested once, guarded by the stored AsyncOperation.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestEventManager : MonoBehaviour
{
	private const string PREFAB_PATH 		= "event/playmaker_object/";	// Playmakeオブジェクトプレハブのパス
	private const string PREFAB_NAME_HEADER	= "event_";						// Playmakeオブジェクト名のヘッダー

	private	GameObject				m_EventObj;						// 演出オブジェクト
	private PlayMakerFSM			m_Fsm;							// Playmakeオブジェクト
	private int						m_NextIndex;					// 次に再生するインデックス
	private EventData				m_EventData;					// EventData
	private List<EventData.EventParam>	m_EventParam;				// イベントパラメータ
	private	string					m_LayerName;					// レイヤー名
	private	AsyncOperation			m_AsyncOperation	= null;		// 読み込み終了フラグ

	/*!
		@brief	初期化
		@param	なし
		@retval	なし
	*/
	private void Awake()
	{
		// リソース管理オブジェクトを生成
		ResidentObject.Create();

		m_EventObj = null;
		m_Fsm = null;
		m_NextIndex = 0;
		m_LayerName	= "panel_normal";
		m_AsyncOperation	= null;
	}

	/*!
		@brief	初期化
		@param	なし
		@retval	なし
	*/
	private void Start()
	{
		if( DataManager.Instance() == null )
		{
			return;
		}

		m_EventData		= DataManager.Instance().eventData;

		m_EventParam	= m_EventData.GetEventParam( m_EventData.playType );

		bool	is_popup = false;

		// Only the first entry decides the layer: either event number 900 or a popup layer setting
		// puts the whole sequence on the popup panel.
		if( 0 < m_EventParam.Count ){
			if( m_EventParam[0].eventID == 900 ){
				// イベント番号が900ならポップアップレイヤーに表示する
				is_popup = true;
			}

			if( m_EventParam[0].layer == EventData.EventParam.ELayer.eLAYER_POPUP ){
				is_popup = true;
			}
		}

		if( is_popup ){
			GameObject	o = GameObject.Find( "panel_popup" );
			o.name		= "Panel(POPUP)";
			m_LayerName	= o.name;
		}

	}

	/*!
		@brief	更新
		@param	なし
		@retval	なし
	*/
	private void Update()
	{
		if( m_EventObj != null )
		{
			bool is_finish = false;

			// 演出が終了しているか
			if( m_Fsm != null && m_Fsm.ActiveStateName == "finish" )
			{
				is_finish = true;
			}
			
			// An effect without an FSM cannot report completion, so it is torn down on the next
			// frame.
			if( is_finish || m_Fsm == null )
			{
				Destroy( m_Fsm );
				m_Fsm = null;

				// ジャイロカメラのゴミが残るためパネルの下を全部破棄する
				Destroy( m_EventObj );
				m_EventObj = null;
				Transform tr = GameObject.Find( m_LayerName ).transform;
				int childCount = tr.childCount;
				// Destroy takes effect at the end of the frame, so the child count and indices
				// stay stable while this loop runs.
				for( int i = 0; i < childCount; i ++ )
				{
					Destroy( tr.GetChild( i ).gameObject );
				}
			}

		}
		else if( m_NextIndex < m_EventParam.Count )
		{
			string effect_name;
			if( m_EventParam[m_NextIndex].type == EventData.EventParam.EType.eTYPE_FILENAME )
			{
				// ファイル名指定なら上書きする
				effect_name = m_EventParam[m_NextIndex].filename;
			}
			else
			{
				// 演出オブジェクト名取得
				effect_name = _GetObjectName( m_EventParam[m_NextIndex].eventID, m_EventParam[m_NextIndex].effectID );
			}

			m_EventObj = GameObject.Find( effect_name );

			// An object with this name already in the scene becomes the current effect. The index
			// is not advanced, so this entry is looked at again after that object is removed.
			if( m_EventObj != null )
			{
				return;
			}

			// 演出の親ノード(レイヤー)取得
			Transform tr = GameObject.Find( m_LayerName ).transform;

			// プレハブ読込み
			m_EventObj = GameLoader.Instance().AssetLoadObject( PREFAB_PATH + effect_name, tr, null );
			
			if( m_EventObj == null )
			{
				m_NextIndex ++;
				return;
			}

			// Playmaker取得
			m_Fsm = m_EventObj.transform.GetComponent<PlayMakerFSM>();

			// 念の為に強制初期化しておく(パラメータが適用されない不具合対策)
			if( m_Fsm != null )
			{
				m_Fsm.Fsm.Stop();
			}

			m_NextIndex ++;
		}
		// quest画面へ
		else if( m_AsyncOperation == null )
		{
			_LoadNextScene();
		}
	}

	/*!
		@brief	次のシーンをロード
		@param	なし
		@retval	なし
	*/
	private void _LoadNextScene()
	{
		if( m_EventData.nextSceneName != "coinsaga" )
		{
			// シーン遷移
			m_AsyncOperation	= GameLoader.LoadAsync( m_EventData.nextSceneName );
		}
		// クエスト進行へ
		else
		{
			if( DataManager.Instance() == null )
			{
				return;
			}
			// If there is no quest manager, m_AsyncOperation stays null and Update calls this
			// again on the next frame.
			QuestManager questManager = DataManager.Instance().questManager;
			if( questManager != null )
			{
				m_AsyncOperation = questManager.LoadQuestScene();
			}
		}
	}

	/*!
		@brief	演出オブジェクト名取得
		@param	eventID		演出番号
		@param	effectID	演出内番号
		@retval	prefab_path	プレハブパス
	*/
	private string _GetObjectName( int eventID, int effectID )
	{
		// Pads both numbers to three digits: eventID 5 and effectID 12 give "event_005_012",
		// loaded from "event/playmaker_object/event_005_012".
		string ret_name = PREFAB_NAME_HEADER + eventID.ToString( "D3" ) + "_" + effectID.ToString( "D3" );

		return ret_name;
	}
}
