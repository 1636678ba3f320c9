/*
 * A debug-scene button that fades the screen out on click and then, once the fade has finished,
 * starts an async scene load chosen by the GameObject's own name. Before loading, it writes setup
 * data into DataManager. Roulette and jackpot buttons set a ball type. Event play buttons build
 * fresh quest and event parameters from values typed into on-screen labels. m_Operation holds the
 * running load and keeps Update from starting a second one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// デバッグボタン.
/// </summary>
public class DebugButton : MonoBehaviour {
	//=========================================================================
	// private 変数
	//=========================================================================
	/// <summary>LoadAsync用のオペレーター.</summary>
	private AsyncOperation	m_Operation;

	/// <summary>クリック開始したかフラグ.</summary>
	private bool			m_IsClick;

	//=========================================================================
	// private static 変数
	//=========================================================================
	static Dictionary<string, int> ct = new Dictionary<string, int> {
		{"earth_r", 0},
		{"moon_r", 1},
		{"sun_r", 2},
		{"earth_j", 0},
		{"moon_j", 1},
		{"sun_j", 2},
		{"f_normal_play", 0},
		{"f_popup_play", 1}
	};

	//=========================================================================
	// MonoBehaviour メソッド.
	//=========================================================================
	/// <summary>Awake.</summary>
	void Awake() {
		// オペレーター初期化.
		m_Operation		= null;
		// Nothing starts until OnClick sets this flag.
		m_IsClick		= false;
	}

	/// <summary>Update.</summary>
	void Update() {
		// Needs a click, a finished fade-out and no load yet; if the name matches no case, Load
		// returns null and is called again on each frame.
		if ( m_IsClick && Fade.IsFadeOutFinish() && m_Operation == null ) {
			// フェードアウト終了 && ロードしていなかったら.
			m_Operation = Load();
		}
	}

	//=========================================================================
	// private メソッド.
	//=========================================================================
	/// <summary>クリック.</summary>
	void OnClick() {
		// The flag is never cleared, so the load starts once the fade-out ends.
		m_IsClick = true;
		// 0.5-second fade; Update waits for it to finish.
		Fade.FadeOut(0.5f);
	}

	/// <summary>ロード.</summary>
	private AsyncOperation Load() {
		// Stays null for any name not listed below.
		AsyncOperation ret = null;
		// Only the GameObject name picks the target, so renaming the object in the scene changes
		// or breaks what it loads.
		switch (gameObject.name) {
			case "title":
				ret = GameLoader.LoadAsync("title");
				break;
			case "earth_r":
				// Ball types are earth 0, moon 1 and sun 2, the same for roulette and jackpot
				// buttons.
				DataManager.Instance().playerData.rouletteBallType = 0;
				ret = GameLoader.LoadAsync("roulette");
				break;
			case "moon_r":
				DataManager.Instance().playerData.rouletteBallType = 1;
				ret = GameLoader.LoadAsync("roulette");
				break;
			case "sun_r":
				DataManager.Instance().playerData.rouletteBallType = 2;
				ret = GameLoader.LoadAsync("roulette");
				break;
			case "menu":
				ret = GameLoader.LoadAsync("menu");
				break;
			case "login":
				// The "login" button loads the "createID" scene.
				ret = GameLoader.LoadAsync("createID");
				break;
			case "earth_j":
				DataManager.Instance().playerData.rouletteBallType = 0;
				ret = GameLoader.LoadAsync("jackpot");
				break;
			case "moon_j":
				DataManager.Instance().playerData.rouletteBallType = 1;
				ret = GameLoader.LoadAsync("jackpot");
				break;
			case "sun_j":
				DataManager.Instance().playerData.rouletteBallType = 2;
				ret = GameLoader.LoadAsync("jackpot");
				break;
			case "event_play":
			case "f_normal_play":
			case "f_popup_play":
				// ゲーム用データ作成.
				QuestData quest_data = new QuestData();
				// New quest data is created first and the event parameters are reset, so only the
				// parameter added below is present.
				DataManager.Instance().CreateQuestData(quest_data);
				DataManager.Instance().eventData.InitEventParam();
				if (gameObject.name == "event_play") {
					int eventId = 0;
					int sceneId = 0;
					int stageNum = 0;
					// These label objects must exist and be active, or GameObject.Find returns
					// null and GetComponent throws.
					string eventIdStr = GameObject.Find("event_id/Label").GetComponent<UILabel>().text;
					string sceneIdStr = GameObject.Find("scene_id/Label").GetComponent<UILabel>().text;
					string stageNumStr = GameObject.Find("stage_num/Label").GetComponent<UILabel>().text;
					// A failed parse leaves 0; for example, an empty label gives event id 0.
					int.TryParse(eventIdStr, out eventId);
					int.TryParse(sceneIdStr, out sceneId);
					int.TryParse(stageNumStr, out stageNum);
					// The stage number from the third label goes onto the quest's stage, not into
					// the event parameter.
					DataManager.Instance().eventData.AddEventParam(eventId, sceneId, 1);
					DataManager.Instance().questManager.questData.databaseStage.stageId = stageNum;
				} else {
					// A file name replaces the ids here, and the button name picks the normal or
					// popup layer.
					string filename = GameObject.Find("filename/Label").GetComponent<UILabel>().text;
					if (gameObject.name == "f_normal_play") {
						DataManager.Instance().eventData.AddEventParam(filename, EventData.EventParam.ELayer.eLAYER_NORMAL, 1);
					}
					else {
						DataManager.Instance().eventData.AddEventParam(filename, EventData.EventParam.ELayer.eLAYER_POPUP, 1);
					}
				}
				// After the quest event scene has played, it is told to return to "debugscene".
				DataManager.Instance().eventData.playType = EventData.EPlayType.eTYPE_QUEST_START;
				DataManager.Instance().eventData.nextSceneName = "debugscene";
				ret = GameLoader.LoadAsync("quest_event");
				break;
		}
		return ret;
	}
}
