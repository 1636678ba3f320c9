/*
 * Runs one button of an in-game debug menu, and the button's GameObject name decides what it does.
 * Names made of "ParentDebugMenu" plus a number select a top-level category, which is stored in
 * DebugMenu.Instance().selectParentType before that category's child list is opened. Any other
 * name is turned into a child number by DebugMenu, and the handler is picked by the stored
 * category, so the same child number means different things under different categories. Child
 * handlers edit local data, send debug requests through AppNetworkManager, move the main camera,
 * or step DebugMenu state enums and refresh their labels. Camera nudge buttons also repeat while
 * held: OnPress arms a timer held in three fields, and Update fires a nudge each interval until
 * release.
 */
using UnityEngine;
using System;

/// <summary>
/// デバッグメニューのボタン
/// </summary>
public class DebugMenuButton : MonoBehaviour {

    /// <summary>
    /// 長押し間隔時間(長押し初回)
    /// </summary>
    private const float INTERVAL_PRESS_TIME_INIT = 1f;

    /// <summary>
    /// 長押し間隔時間
    /// </summary>
    private const float INTERVAL_PRESS_TIME = 0.05f;

    /// <summary>
    /// Realtime timestamp (Time.realtimeSinceStartup) after which the next held-button repeat
    /// fires; 0 means no repeat is armed, and Update skips the hold logic in that case. The first
    /// repeat waits INTERVAL_PRESS_TIME_INIT plus INTERVAL_PRESS_TIME (1 + 0.05 = 1.05 s). Later
    /// ones wait INTERVAL_PRESS_TIME, so a held button steps about 20 times a second after the
    /// first second, and at most once per frame.
    /// </summary>
    private float m_NextClick;
    /// <summary>
    /// True between a press-down and its release as reported to OnPress; repeats run only while it
    /// is set.
    /// </summary>
    private bool m_Press;
    /// <summary>
    /// Child number of the camera button being held, used by _UpdatePressHoldCamera to pick the
    /// axis and direction; -1 when nothing is held, which falls into that switch's default and
    /// changes nothing.
    /// </summary>
    private int m_PressNo;

    /// <summary>
    /// Starts with no press and no armed timer, so Update does nothing until OnPress arms a camera
    /// repeat.
    /// </summary>
    private void Awake() {
        m_NextClick = 0f;
        m_Press = false;
        m_PressNo = -1;
    }

    private void Update() {
        // Both checks are needed. m_Press alone is also true for buttons that never arm a timer
        // (parent buttons, non-camera children, the camera reset button), and for those
        // m_NextClick stays 0, so no repeat runs.
        if (m_Press) {
            if (m_NextClick > 0f) {
                _UpdatePressHold();
            }
        }
    }

    /// <summary>
    /// クリック
    /// </summary>
    private void OnClick() {
        // Without the menu singleton there is no selected category and no child lookup, so the
        // click is ignored.
        if (DebugMenu.Instance() == null) return;
        // Parent buttons are told apart only by their name prefix; any other name is treated as a
        // child of the currently selected category.
        int parentNo = _GetParentDebugNo(this.gameObject.name);
        if (parentNo >= 0) {
            // The category is stored before the parent handler and OpenChildDebugMenu run, so both
            // see the new selection; every later child click and held repeat dispatches on this
            // stored value.
            DebugMenu.Instance().selectParentType = (DebugMenu.EDebugParentType)parentNo;           // 現在選んでいるデバッグメニューの親項目登録
            _ParentDebugMenuButton(parentNo);
            // The child list opens after the parent's own action, so for the close button the
            // scene load has already been started when the list is opened.
            DebugMenu.Instance().OpenChildDebugMenu(parentNo);
        } else {
            // The number comes from DebugMenu's lookup by name and is read by
            // _ChildDebugMenuButton according to selectParentType, not according to which list the
            // button sits in.
            int childNo = DebugMenu.Instance().GetChildDebugNo(this.gameObject.name);
            _ChildDebugMenuButton(childNo);
        }
    }

    /// <summary>
    /// プレス
    /// </summary>
    private void OnPress(bool isDown) {
        if (DebugMenu.Instance() == null) return;
        // m_Press follows the button state on every press and release, for parent and child
        // buttons alike, even though only camera children use it.
        int parentNo = _GetParentDebugNo(this.gameObject.name);
        m_Press = isDown;
        // Release disarms the repeat timer and forgets the held button before dispatch, so Update
        // stops nudging on the next frame. The release is still passed to
        // _ChildDebugMenuButtonPress, but the m_Press check there makes it do nothing.
        if(m_Press == false) {
            m_NextClick = 0f;
            m_PressNo = -1;
        }
        if (parentNo >= 0) {
            // 親メニューは反応なし。
        } else {
            // Only a press-down on a child can arm a repeat; parent presses end at the empty
            // branch above.
            int childNo = DebugMenu.Instance().GetChildDebugNo(this.gameObject.name);
            _ChildDebugMenuButtonPress(childNo);
        }
    }
	
    #region プレス時のボタン挙動更新

    /// <summary>
    /// プレス時の更新
    /// </summary>
    private void _UpdatePressHold() {
        // 一定時間が経過したら処理
        if (Time.realtimeSinceStartup > m_NextClick) {

            // Once the armed time has passed, the repeat is dispatched by the current category,
            // and only the camera category has a repeat action. If the category is anything else,
            // m_NextClick is not moved forward, so this check passes every frame while the button
            // stays down and does nothing each time. realtimeSinceStartup ignores Time.timeScale,
            // so repeats keep running while the game is paused.
            DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
            switch (eParentType) {
            case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CAMERA:        // カメラ
                _UpdatePressHoldCamera();
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// カメラ調整ボタンのプレス時の更新
    /// </summary>
    private void _UpdatePressHoldCamera() {
        // Re-arms first, so the next repeat is one short interval after this one whatever happens
        // below; a step at t = 3.20 schedules the next for after t = 3.25.
        m_NextClick = Time.realtimeSinceStartup + INTERVAL_PRESS_TIME;

        // カメラ情報を取得
        float cameraPosX = 0;
        float cameraPosY = 0;
        float cameraPosZ = 0;
        float cameraRotX = 0;
        float cameraRotY = 0;
        float cameraRotZ = 0;
        // Same stepping as a single click in _ChildDebugMenuButtonCamera, without its reset case.
        // If no object has the exact name "Main Camera", nothing moves and the labels stay as they
        // are.
        GameObject camera = GameObject.Find("Main Camera");
        if (camera != null) {
            float[] pos = new float[3];
            float[] rot = new float[3];
            pos[0] = camera.transform.localPosition.x;
            pos[1] = camera.transform.localPosition.y;
            pos[2] = camera.transform.localPosition.z;
            // eulerAngles reports each angle in the 0..360 degree range, so rotations are edited
            // in that form and rebuilt with Quaternion.Euler.
            rot[0] = camera.transform.localRotation.eulerAngles.x;
            rot[1] = camera.transform.localRotation.eulerAngles.y;
            rot[2] = camera.transform.localRotation.eulerAngles.z;

            // m_PressNo was stored when the press started; each repeat moves position by 0.1 units
            // or rotation by 1 degree, the same steps a click uses.
            switch (m_PressNo) {
            case 2:          // カメラ位置(X+)
                pos[0] += 0.1f;
                break;
            case 3:         // カメラ位置(X-)
                pos[0] -= 0.1f;
                break;
            case 5:          // カメラ位置(Y+)
                pos[1] += 0.1f;
                break;
            case 6:         // カメラ位置(Y-)
                pos[1] -= 0.1f;
                break;
            case 8:          // カメラ位置(Z+)
                pos[2] += 0.1f;
                break;
            case 9:         // カメラ位置(Z-)
                pos[2] -= 0.1f;
                break;
            case 11:          // カメラ回転(X+)
                rot[0] += 1f;
                break;
            case 12:         // カメラ回転(X-)
                rot[0] -= 1f;
                break;
            case 14:          // カメラ回転(Y+)
                rot[1] += 1f;
                break;
            case 15:         // カメラ回転(Y-)
                rot[1] -= 1f;
                break;
            case 17:          // カメラ回転(Z+)
                rot[2] += 1f;
                break;
            case 18:         // カメラ回転(Z-)
                rot[2] -= 1f;
                break;
            default:
                break;
            }

            // Position and rotation are both rewritten on every repeat, even though only one axis
            // changed.
            camera.transform.localPosition = new Vector3(pos[0], pos[1], pos[2]);
            camera.transform.localRotation = Quaternion.Euler(rot[0], rot[1], rot[2]);

            // The values are read back after assignment, not taken from pos and rot, so the labels
            // show what the transform holds. Rotating X down from 0 writes -1, but the label shows
            // 359 because eulerAngles wraps into 0..360. Each readout item sits just before its
            // plus/minus pair: item 1 for buttons 2 and 3, item 4 for 5 and 6, and so on up to
            // item 16 for 17 and 18. Each label is that item's default text plus the value in
            // brackets.
            cameraPosX = camera.transform.localPosition.x;
            cameraPosY = camera.transform.localPosition.y;
            cameraPosZ = camera.transform.localPosition.z;
            cameraRotX = camera.transform.localRotation.eulerAngles.x;
            cameraRotY = camera.transform.localRotation.eulerAngles.y;
            cameraRotZ = camera.transform.localRotation.eulerAngles.z;

            // カメラ情報を表示
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 1, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[1] + "[ " + cameraPosX + " ]");                  // カメラ位置(X)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 4, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[4] + "[ " + cameraPosY + " ]");                  // カメラ位置(Y)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 7, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[7] + "[ " + cameraPosZ + " ]");                  // カメラ位置(Z)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 10, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[10] + "[ " + cameraRotX + " ]");                  // カメラ回転(X)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 13, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[13] + "[ " + cameraRotY + " ]");                  // カメラ回転(Y)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 16, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[16] + "[ " + cameraRotZ + " ]");                  // カメラ回転(Z)
        }
    }

    #endregion

    #region 親項目
	
    /// <summary>
    /// デバッグメニューの親項目からのボタンの取得
    /// </summary>
    /// <returns>ボタンの位置 -1は親項目ではない</returns>
    private int _GetParentDebugNo(string gameObjectName) {
        // Returns -1 for any name without the prefix. Otherwise the rest of the name after
        // "ParentDebugMenu" is parsed as an integer, so "ParentDebugMenu3" gives 3. int.Parse
        // throws FormatException if that remainder is empty or not a number, as with a name that
        // is exactly the prefix.
        int no = -1;
        if (gameObjectName.StartsWith("ParentDebugMenu")) {
            int nameLength = gameObjectName.Length;
            int noLength = "ParentDebugMenu".Length;
            // Starting at the prefix length and taking nameLength - noLength characters keeps
            // everything after the prefix.
            string noText = gameObjectName.Substring(noLength, nameLength - noLength);
            no = int.Parse(noText);
        }
        return no;
    }

    /// <summary>
    /// デバッグメニューの親項目からのボタンで、それぞれの処理
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ParentDebugMenuButton(int no) {
        // Only two categories act on their parent button itself; the rest only open their child
        // list through OnClick.
        DebugMenu.EDebugParentType eDebugParent = (DebugMenu.EDebugParentType)no;
        switch (eDebugParent) {
        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_RETURN:                      // 閉じる
            // Closing destroys the two named BGM objects if they exist, clears the quest-quit flag
            // in both McPrefs and DataManager, then loads the "startup" scene asynchronously.
            GameObject soundMenu = GameObject.Find("sound_bgm_menu");
            if (soundMenu != null) {
                GameObject.Destroy(soundMenu);
            }
            GameObject soundPgc = GameObject.Find("sound_bgm_pgc");
            if (soundPgc != null) {
                GameObject.Destroy(soundPgc);
            }
            McPrefs.SetInt("PlayerQuestQuit", 0);
            if (DataManager.Instance() != null) {
                DataManager.Instance().isQuestQuit = false;
            }
            GameLoader.LoadAsync("startup"); // ＶＯＬ．０にもどるので、リスタート
            break;
        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CHANGE_SERVER:               // サーバ切替
            _ChangeServer();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// ステージを開放
    /// </summary>
    /// <param name="stage">ステージID</param>
    private void _OpenStage( int stage ) {
        // Targets below 3 are ignored, and nothing happens unless both the DataManager and
        // DebugParam instances evaluate as true.
        if( stage < 3 ) {
            return;
        }
        if( !DataManager.Instance() || !DebugParam.Instance() ) {
            return;
        }
        // Clears the flag that _ReleaseAllStage sets before a specific stage limit is written.
        DebugParam.Instance().isReleaseAllStage = false;
        DatabaseArea[] areaMaster = DatabaseArea.Load( "database/area" );
        // Areas are numbered from 1. Each area's stage table is loaded from a path ending in the
        // area number padded to six digits, so area 12 loads "database/stage/stage000012".
        int iArea = 1;
        for( ; iArea <= areaMaster.Length; ++iArea ) {
            DatabaseStage[] stageMaster = DatabaseStage.Load( "database/stage/stage" + iArea.ToString( "D6" ) );
            for( int iStage = 0 ; iStage < stageMaster.Length ; ++iStage ) {
                // The first stage whose id is at or above the target decides the area: latestStage
                // becomes the target and latestArea becomes the area holding that stage. If area 1
                // holds ids 1 to 10 and area 2 holds 11 to 20, a target of 15 sets latestArea to
                // 2.
                if( stageMaster[iStage].stageId >= stage ) {
                    DataManager.Instance().playerData.latestStage = stage;
                    DataManager.Instance().playerData.latestArea = iArea;
                    return;
                }
            }
        }
        // Reached only when no loaded stage id is at or above the target. iArea then equals
        // areaMaster.Length + 1 after the loop, and that value is stored as latestArea.
        DataManager.Instance().playerData.latestStage = stage;
        DataManager.Instance().playerData.latestArea = iArea;
    }

    /// <summary>
    /// すべてのステージを開放
    /// </summary>
    private void _ReleaseAllStage() {
        // Only sets DebugParam's flag; no player data is changed here.
        if(DataManager.Instance() && DebugParam.Instance()) {
            DebugParam.Instance().isReleaseAllStage = true;
        }
    }	

    /// <summary>
    /// サーバを切り替え
    /// </summary>
    private void _ChangeServer() {
        // Steps backwards through the access types and wraps around, treating 12 as their count: 5
        // becomes 4, and 0 wraps to 11.
        int currentServer = (int)AppNetworkManager.Instance().serverAccessType;
        int maxServer = 12;
        int affterServer = currentServer - 1;
        if (affterServer < 0) {
            affterServer = maxServer - 1;
        }
        AppNetworkManager.Instance().serverAccessType = (AppNetworkCommon.EServerAccessType)affterServer;
        // The menu text is updated with the new index so it matches serverAccessType.
        DebugMenu.Instance().ChangeServerText(affterServer);
    }

    #endregion

    #region 子項目
	
    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButton(int no) {
        // Child numbers only mean something within a category, so the stored category picks the
        // handler; a category with no case here ignores child clicks.
        switch (DebugMenu.Instance().selectParentType) {

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_SAVE_DATA:                  // セーブデータ
            _ChildDebugMenuButtonSaveData(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_GAME:                       // ゲーム項目
            _ChildDebugMenuButtonGame(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CARD:                       // カード項目
            _ChildDebugMenuButtonCard(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NEW_CARD:                       // 新しいカードを手に入れる
            _ChildDebugMenuButtonNewCard(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_ITEM:                       // お小遣い項目
            _ChildDebugMenuButtonItem(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_USER_INFO:                 // ユーザー情報
            _ChildDebugMenuButtonUserInfo(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_JACKPOT:                    // ジャックポット
            _ChildDebugMenuButtonJackpot(no);
            break;
            
        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_LOGIN_BONUS:                    // ログインボーナス
            _ChildDebugMenuButtonLoginBonus(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_APP_VERSION:                // アプリバージョン
            _ChildDebugMenuButtonAppVersion(no);
            break;
            
        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CHANGE_USER_INFO:                // ユーザー変更
            _ChildDebugMenuButtonChangeUserInfo(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_EVENT_QUEST:                     // イベントクエスト
            _ChildDebugMenuButtonChangeEventQuest(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK:                     // ネットワーク
            _ChildDebugMenuButtonNetwork(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CAMERA:                      // カメラ
            _ChildDebugMenuButtonCamera(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CONTROL_PC:                      // PC操作
            _ChildDebugMenuButtonControlPC(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CONTROL_ENEMY:               // 敵操作
            _ChildDebugMenuButtonControlEnemy(no);
            break;

        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_INVITE:                      // お友達招待
            _ChildDebugMenuButtonInvite(no);
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(セーブデータ)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonSaveData(int no) {
        switch (no) {
        case 0:                  // 全データをリセット(AppNetworkより取得。セーブデータをリセット)
            // The full reset runs only when the access type is neither of the two
            // eSERVER_ACCESS_TYPE_REAL_ types; on those it does nothing. The server reset request
            // is sent first, then local data and stored receipts are cleared, then the test user
            // name is reconfirmed.
            if (AppNetworkManager.Instance().serverAccessType != AppNetworkCommon.EServerAccessType.eSERVER_ACCESS_TYPE_REAL_IOS &&
                AppNetworkManager.Instance().serverAccessType != AppNetworkCommon.EServerAccessType.eSERVER_ACCESS_TYPE_REAL_ANDROID) {
                AppNetworkManager.Instance().RequestXmlDebugResetAll();
                DataManager.Instance().AllDataClear();
                StoneReceiptManager.Instance().ResetData();
                AppNetworkManager.Instance().ReconfirmTestUserName();
            }
            break;
        case 1:                  // アセットバンドルのリセット
            // Cases 1 and 2 check their singleton before use; cases 0 and 3 call DataManager and
            // StoneReceiptManager directly.
            if (LoadAssetBundle.Instance != null) {
                LoadAssetBundle.Instance.CleanCache();
            }
            break;
        case 2:                  // キーチェーンのリセット
            if (StoneReceiptManager.Instance() != null) {
                StoneReceiptManager.Instance().ResetData();
            }
            break;
        case 3:                  // ローカルのみのリセット
            // Clears the same local state as case 0, but sends nothing to the server and has no
            // access-type check.
            DataManager.Instance().AllDataClear();
            StoneReceiptManager.Instance().ResetData();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(ゲーム項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonGame(int no) {
        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {
        case 2:        // クエストを進行させる
            // The progress percentage comes from item 1 and is capped at 100; values below 0 pass
            // through unchanged.
            int questProgress = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 1);
            if (questProgress >= 100) {
                questProgress = 100;
            }
            DataManager.Instance().questManager.SetProgressRate(questProgress);
            // During a battle, each living boss's HP is set to that percentage of its maximum,
            // multiplying before the integer division: hpMax 999 at 50 gives 49950 / 100 = 499.
            // Bosses already at 0 HP are left dead.
            if (DataManager.Instance().questManager.isBattle) {
                BossDataManager bossDataManagerr = DataManager.Instance().bossDataManager;
                for(int i = 0 ; i < bossDataManagerr.bossDataList.Count ; ++i) {
                    BossData bossData = bossDataManagerr.bossDataList[i];
                    if(bossData.hp > 0) {
                        int hpMax = bossData.hpMax;
                        int hp = hpMax * questProgress / 100;
                        bossData.hp = hp;
                    }
                }
            }
            break;

        case 15:                    // スロットログをクリア
            // Clearing needs only the SlotLogger instance; without it the press does nothing.
            if( SlotLogger.Instance() ) {
                SlotLogger.Instance().ClearLog();
            }
            break;

        case 16:                   // スロットログを更新
            // The display is flipped on every press, whether or not SlotLogger exists, so two
            // presses refresh twice and leave the display where it started.
            if( SlotLogger.Instance() ) {
                SlotLogger.Instance().UpdateLog();
            }
	    // ログ表示/非表示
            DebugMenu.Instance().FlipSlotLogDisplay();
            break;
		
        case 14:                    // 指定したステージを含めて以降のステージを開放
            // The first stage to open is read from item 13 and handed to _OpenStage, which ignores
            // values below 3.
            _OpenStage( (int)DebugMenu.Instance().GetChildDebugValue( eParentType , 13 ));
            break;

        case 3:                    // すべてのステージを開放
            _ReleaseAllStage();
            break;

        case 4:                    // ステージ開放時のポーズ挙動
            // The pause state is read and written under the same id, so each press toggles it.
            bool isPause = PauseManager.IsPause(1022);
            PauseManager.SetPause(!isPause, 1022);
            break;

        case 9:                    // 刻み幅のリセット処理
            // The value in item 8 is clamped to 0..39 (40 minus 1). The item's text is rewritten
            // only when the input counts as out of range: 45 becomes "39", -3 becomes "0", and
            // exactly 39 also counts because of the >= test. The clamped value is not stored
            // anywhere else here.
            int stageStepInput = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 8);
            int stageStepMax = 40;      // デバッグ用。ステージは40まで。
            stageStepMax -= 1;          // debug用。実行処理が1オリジンのため整合性を取る。
            bool isOverRange = false;   // 0 ～ stageStepMax を超えたら警告する
            if(stageStepInput < 0) {
                stageStepInput = 0;
                isOverRange = true;
            }
            if(stageStepInput >= stageStepMax) {
                stageStepInput = stageStepMax;
                isOverRange = true;
            }
            if(isOverRange) {
                DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 8, stageStepInput.ToString());
            }
            break;

        case 11:                    // HPを全回復
            if( DataManager.Instance() ) {
                // Full recovery needs only DataManager; it does not check for a running battle.
                DataManager.Instance().playerData.HpAllRecover();
            }
            break;

        case 12:                    // ボスを撃破
            // Each living boss overwrites finalDeadEnemyNo with its own index, so the value ends
            // as the highest index alive before the kill; with boss 0 dead and bosses 1 and 2
            // alive, it becomes 2. Then every boss, alive or not, takes damage equal to its hpMax.
            if (DataManager.Instance().questManager.isBattle) {
                BossDataManager bossDataManagerr = DataManager.Instance().bossDataManager;
                for(int i = 0 ; i < bossDataManagerr.bossDataList.Count ; ++i) {
                    BossData bossData = bossDataManagerr.bossDataList[i];
                    if(bossData.hp > 0 && DataManager.Instance().bossDataManager != null) {
                        DataManager.Instance().bossDataManager.finalDeadEnemyNo = i;
                    }
                    bossData.SubHp(bossData.hpMax);
                }
            }
            break;

        case 17:                    // チームが全滅
            if (DataManager.Instance().questManager.isBattle) {
                // Zeroes ten activeHP slots, 0 through 9, and only during a battle.
                for (int i = 0; i < 10; i++) {
                    DataManager.Instance().playerData.activeHP[i] = 0;
                }
            }
            break;

        case 24:                    // チェックポイント獲得
            // Each press moves the checkpoint reward state one step through the cycle NONE,
            // MONSTER, CARD, COIN, STAR, ITEM_GREEN, ITEM_RED and back to NONE, then refreshes the
            // button text.
            switch (DebugMenu.Instance().checkPointButtonState) {
            case DebugMenu.ECheckPointButtonState.eSTATE_NONE:
                DebugMenu.Instance().checkPointButtonState = DebugMenu.ECheckPointButtonState.eSTATE_MONSTER;
                break;
            case DebugMenu.ECheckPointButtonState.eSTATE_MONSTER:
                DebugMenu.Instance().checkPointButtonState = DebugMenu.ECheckPointButtonState.eSTATE_CARD;
                break;
            case DebugMenu.ECheckPointButtonState.eSTATE_CARD:
                DebugMenu.Instance().checkPointButtonState = DebugMenu.ECheckPointButtonState.eSTATE_COIN;
                break;
            case DebugMenu.ECheckPointButtonState.eSTATE_COIN:
                DebugMenu.Instance().checkPointButtonState = DebugMenu.ECheckPointButtonState.eSTATE_STAR;
                break;                
            case DebugMenu.ECheckPointButtonState.eSTATE_STAR:
                DebugMenu.Instance().checkPointButtonState = DebugMenu.ECheckPointButtonState.eSTATE_ITEM_GREEN;
                break;
            case DebugMenu.ECheckPointButtonState.eSTATE_ITEM_GREEN:
                DebugMenu.Instance().checkPointButtonState = DebugMenu.ECheckPointButtonState.eSTATE_ITEM_RED;
                break;
            case DebugMenu.ECheckPointButtonState.eSTATE_ITEM_RED:
                DebugMenu.Instance().checkPointButtonState = DebugMenu.ECheckPointButtonState.eSTATE_NONE;
                break;
            }
            DebugMenu.Instance().SetCheckPointButtonText();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(カード項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonCard(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {
        case 0:                  // 確認する
            int cardNoCheck = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 2);
            int cardNoCheckMaxInput = 0;
            bool isOverCheck = false;
            // Owned cards are counted as entries with uniqueId above 0, and the count minus 1 is
            // the highest index accepted, so the first count entries of cardData are the ones that
            // can be shown.
            for(int i = 0 ; i < DataManager.Instance().playerData.cardData.Length ; ++i) {
                if( DataManager.Instance().playerData.cardData[i].uniqueId > 0 ) {
                    cardNoCheckMaxInput ++;
                }
            }
            cardNoCheckMaxInput -= 1;       // 入力は0オリジン。 cardNoCheckMaxInput は１オリジンなので、-1する
            // Clamps the requested index into 0..count-1 and writes the clamped number back to
            // item 2 when it changed; 30 with 12 owned cards becomes 11.
            if(cardNoCheck < 0) {
                cardNoCheck = 0;
                isOverCheck = true;
            }
            if(cardNoCheck > cardNoCheckMaxInput) {
                cardNoCheck = cardNoCheckMaxInput;
                isOverCheck = true;
            }
            if(isOverCheck) {
                DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 2, cardNoCheck.ToString());
            }
            // カード情報を取得
            CardData card = DataManager.Instance().playerData.cardData[cardNoCheck];
            // Items 3 and 5 get the bare name and level, and case 14 reads item 5 back as the
            // level input; the other items get labelled text.
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 3, card.databaseCard.cardName);
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 5, card.level.ToString());
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 6, "UniqueID [ " + card.uniqueId.ToString() + " ]");
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 7, "CardID [ " + card.databaseCard.cardId.ToString() + " ]");
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 8, "HP [ " + card.hp.ToString() + " ]");
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 9, "Attack [ " + card.attack.ToString() + " ]");
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 10, "Defense [ " + card.defense.ToString() + " ]");
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 11, "Exp [ " + card.exp.ToString() + " ]");
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 12, "SkillExp [ " + card.skillExp.ToString() + " ]");
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 13, "Cost [ " + card.databaseCard.cost.ToString() + " ]");
            break; 

        case 14:                  // レベル変更
            // Reads the index from item 2 and the level from item 5, as filled in by case 0, and
            // expects an index inside cardData. The level is clamped to 1..GetCardMaxLevel,
            // maximum first, and any corrected value is written back to item 5. The request
            // carries the card's uniqueId, the level and the array index.
            int cardNoLevel = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 2);
            int cardLevel = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 5);
            CardData cardLevelIndex = DataManager.Instance().playerData.cardData[cardNoLevel];
            int cardUniqueId = cardLevelIndex.uniqueId;
            if (cardLevel > cardLevelIndex.GetCardMaxLevel()) {
                cardLevel = cardLevelIndex.GetCardMaxLevel();
                DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 5, cardLevel.ToString());
            }
            if (cardLevel < 1) {
                cardLevel = 1;
                DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 5, cardLevel.ToString());
            }
            AppNetworkManager.Instance().RequestXmlDebugCardLevel(cardUniqueId, cardLevel, cardNoLevel);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(新カードを手に入れる項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonNewCard(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {
        case 0:                  // カード情報を確認
            // The index into databaseCardAll is clamped to 0..Length-1, with the corrected value
            // written back to item 2, so 500 with 300 cards becomes 299.
            int cardNoCheck = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 2);
            int cardNoCheckMaxinput = DataManager.Instance().playerData.databaseCardAll.Length;
            bool isOverCheck = false;
            if(cardNoCheck < 0) {
                cardNoCheck = 0;
                isOverCheck = true;
            }
            if(cardNoCheck >= cardNoCheckMaxinput) {
                cardNoCheck = cardNoCheckMaxinput - 1;
                isOverCheck = true;
            }
            if(isOverCheck) {
                DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 2, cardNoCheck.ToString());
            }
            // カード情報を取得
            DatabaseCard card = DataManager.Instance().playerData.databaseCardAll[cardNoCheck];
            string cardName = card.cardName;
            // Shows the rarity as short text, then the minimum HP, attack and defense in items 6,
            // 8 and 10, and the cost in item 12.
            string rarityText = _GetRarityText(card.rarity);
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 3, cardName);
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 4, rarityText);
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 6, card.hpMin.ToString());
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 8, card.attackMin.ToString());
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 10, card.defenseMin.ToString());
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 12, card.cost.ToString());
            break; 

        case 13:                  // カードを手に入れる
            // Uses item 2 as an index into the master list. The add request is sent only while the
            // player holds fewer cards than cardMax; otherwise the press does nothing. The card id
            // is sent with a second argument of 0.
            int cardNoAdd = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 2);
            DatabaseCard addCard = DataManager.Instance().playerData.databaseCardAll[cardNoAdd];
            int cardNumNow = DataManager.Instance().playerData.GetCardNum();
            int cardNumMax = DataManager.Instance().playerData.cardMax;
            if (cardNumNow < cardNumMax) {
                AppNetworkManager.Instance().RequestXmlDebugAddCard(addCard.cardId, 0);
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(お小遣い項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonItem(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {

        case 2:              // コイン変更
            // The coin amount from item 1, and the stone amount from item 4 in case 5, are sent as
            // entered, without clamping.
            int coin = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 1);
            AppNetworkManager.Instance().RequestXmlDebugCoin(coin);
            break;

        case 5:             // ストーン変更
            int stone = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 4);
            AppNetworkManager.Instance().RequestXmlDebugStone(stone);
            break;
        case 10:             // アイテム変更

            // The item type from item 7 is clamped to 0..24 (set to 25, then decremented) and
            // written back when changed; the count from item 9 is sent unclamped.
            int property = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 7);
            if (property < 0) {
                property = 0;
                DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 7, property.ToString());
            }
            if (property >= 25) {
                property = 25;
                property--;
                DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 7, property.ToString());
            }
            int itemNum = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 9);
            AppNetworkManager.Instance().RequestXmlDebugItem(property, itemNum);
            break;
        case 13:              // 超神引換券変更
            // The amounts from item 12 here and item 15 in case 16 are sent as entered.
            int star = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 12);
            AppNetworkManager.Instance().RequestXmlDebugStar(star);
            break;

        case 16: // フレンドポイント
            int friendPoint = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 15);
            AppNetworkManager.Instance().RequestXmlDebugFriendPoint(friendPoint);            
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(ユーザー情報)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonUserInfo(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {
        case 17:              // ユーザー情報を確認

            // The id from item 1 replaces playerData.userId before the info request is sent.
            int userId = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 1);
            DataManager.Instance().playerData.userId = userId;
            AppNetworkManager.Instance().RequestXmlDebugGetUserInfo();
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(ジャックボット項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonJackpot(int no) {

        switch (no) {

        case 3:              // 抽選結果をジャックポットにする
            // Cycles NONE, GET_JACKPOT, GO_SOCIAL_JACKPOT and back to NONE, then refreshes the
            // button text.
            switch (DebugMenu.Instance().jackpotButtonState) {
            case DebugMenu.EJackpotButtonState.eSTATE_NONE:
                DebugMenu.Instance().jackpotButtonState = DebugMenu.EJackpotButtonState.eSTATE_GET_JACKPOT;
                break;
            case DebugMenu.EJackpotButtonState.eSTATE_GET_JACKPOT:
                DebugMenu.Instance().jackpotButtonState = DebugMenu.EJackpotButtonState.eSTATE_GO_SOCIAL_JACKPOT;
                break;
            case DebugMenu.EJackpotButtonState.eSTATE_GO_SOCIAL_JACKPOT:
                DebugMenu.Instance().jackpotButtonState = DebugMenu.EJackpotButtonState.eSTATE_NONE;
                break;
            }
            DebugMenu.Instance().SetJackpotButtonText();
            break;

        case 5:              // 抽選結果をソシャジャックポットにする
            // Cycles NONE, GET_JACKPOT, GET_SOCIAL_JACKPOT and back to NONE, then refreshes the
            // button text.
            switch (DebugMenu.Instance().socialJackpotButtonState) {
            case DebugMenu.ESocialJackpotButtonState.eSTATE_NONE:
                DebugMenu.Instance().socialJackpotButtonState = DebugMenu.ESocialJackpotButtonState.eSTATE_GET_JACKPOT;
                break;
            case DebugMenu.ESocialJackpotButtonState.eSTATE_GET_JACKPOT:
                DebugMenu.Instance().socialJackpotButtonState = DebugMenu.ESocialJackpotButtonState.eSTATE_GET_SOCIAL_JACKPOT;
                break;
            case DebugMenu.ESocialJackpotButtonState.eSTATE_GET_SOCIAL_JACKPOT:
                DebugMenu.Instance().socialJackpotButtonState = DebugMenu.ESocialJackpotButtonState.eSTATE_NONE;
                break;
            }
            DebugMenu.Instance().SetSocialJackpotButtonText();
            break;

        case 7:               // ログの切り替え
            // Each press selects the next log source in the cycle NONE, PGC, JACKPOT, SJP and
            // refreshes the newly chosen logger if it exists. Going back to NONE empties the slot
            // log text instead.
            switch (DebugMenu.Instance().jackpotLoggerButtonState) {
            case DebugMenu.EJackpotLoggerState.eSTATE_NONE:
                DebugMenu.Instance().jackpotLoggerButtonState = DebugMenu.EJackpotLoggerState.eSTATE_PGC;
                if (PgcLogger.Instance()) {
                    PgcLogger.Instance().UpdateLog();
                }
                break;
            case DebugMenu.EJackpotLoggerState.eSTATE_PGC:
                DebugMenu.Instance().jackpotLoggerButtonState = DebugMenu.EJackpotLoggerState.eSTATE_JACKPOT;
                if (JpcLogger.Instance()) {
                    JpcLogger.Instance().UpdateLog();
                }
                break;
            case DebugMenu.EJackpotLoggerState.eSTATE_JACKPOT:
                DebugMenu.Instance().jackpotLoggerButtonState = DebugMenu.EJackpotLoggerState.eSTATE_SJP;
                if (SjpLogger.Instance()) {
                    SjpLogger.Instance().UpdateLog();
                }
                break;
            case DebugMenu.EJackpotLoggerState.eSTATE_SJP:
                DebugMenu.Instance().jackpotLoggerButtonState = DebugMenu.EJackpotLoggerState.eSTATE_NONE;
                if( DebugMenu.Instance() ) {
	                DebugMenu.Instance().SetSlotLog( "" );
                }
                break;
            }
            DebugMenu.Instance().SetJackpotLoggerButtonText();
            break;

        case 8:              // ログクリア
            // Clears only the log of the current source; in NONE this does nothing.
            switch (DebugMenu.Instance().jackpotLoggerButtonState) {
            case DebugMenu.EJackpotLoggerState.eSTATE_PGC:
                if (PgcLogger.Instance()) {
                    PgcLogger.Instance().ClearLog();
                }
                break;
            case DebugMenu.EJackpotLoggerState.eSTATE_JACKPOT:
                if (JpcLogger.Instance()) {
                    JpcLogger.Instance().ClearLog();
                }
                break;
            case DebugMenu.EJackpotLoggerState.eSTATE_SJP:
                if (SjpLogger.Instance()) {
                    SjpLogger.Instance().ClearLog();
                }
                break;
            }
            break;

        case 9:             // ログ最新
            // Refreshes the current source, then flips the display on every press, including when
            // the source is NONE.
            switch (DebugMenu.Instance().jackpotLoggerButtonState) {
            case DebugMenu.EJackpotLoggerState.eSTATE_PGC:
                if (PgcLogger.Instance()) {
                    PgcLogger.Instance().UpdateLog();
                }
                break;
            case DebugMenu.EJackpotLoggerState.eSTATE_JACKPOT:
                if (JpcLogger.Instance()) {
                    JpcLogger.Instance().UpdateLog();
                }
                break;
            case DebugMenu.EJackpotLoggerState.eSTATE_SJP:
                if (SjpLogger.Instance()) {
                    SjpLogger.Instance().UpdateLog();
                }
                break;
            }
	    // ログ表示/非表示
            DebugMenu.Instance().FlipSlotLogDisplay();
            break;

        default:
            break;
        }
    }
    
    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(ログボ項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonLoginBonus(int no) {

        switch (no) {

        case 5:               // ログボリストクリア
            // Only child 5 acts in this category; the request takes no input values.
            AppNetworkManager.Instance().RequestXmlDebugClearLoginBonus();
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(アプリバージョン項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonAppVersion(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {

        case 8:             // アプリバージョン値
            int numberOne = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 1);
            int numberTwo = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 3);
            int numberThree = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 5);
            int numberFour = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 7);
            string appVersion = "";
            if (numberThree / 100 > 0) {
                appVersion = numberOne + "." + numberTwo.ToString("D2") + "." + numberThree.ToString("D3") + "." + numberFour.ToString("D2");
            } else {
                appVersion = numberOne + "." + numberTwo.ToString("D2") + "." + numberThree.ToString("D2") + "." + numberFour.ToString("D2");
            }
            // Stored locally before the request, so DataManager.appVersion holds the same string
            // that is sent.
            DataManager.Instance().appVersion = appVersion;
            AppNetworkManager.Instance().RequestXmlDebugSetVersion(appVersion);
            break;
        default:
            break;
        }
    }
    
    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(ユーザー変更項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonChangeUserInfo(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {

        case 2:              // レベル変更
            // The level is clamped to 1..levelMax before the request, without writing the
            // corrected value back to item 1.
            int level = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 1);
            if (level < 1) {
                level = 1;
            }
            if (level > DataManager.Instance().playerData.levelMax) {
                level = DataManager.Instance().playerData.levelMax;
            }
            AppNetworkManager.Instance().RequestXmlDebugChangeLevel(level);
            break;

        default:
            break;
        }
    }
    
    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(イベントクエスト項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonChangeEventQuest(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {

        case 2:              // イベント進行率変更
            // Clamps to 0..100 and always writes the result back to item 1; this case only
            // normalises the input text and has no other effect here.
            int percentage = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 1);
            if (percentage < 0) {
                percentage = 0;
            }
            if (percentage > 100) {
                percentage = 100;
            }
            DebugMenu.Instance().SetChildDebugMenuLabelText(eParentType, 1, percentage.ToString());
            break;

        case 4:               // 周回変更
            // Cycles NONE, 1ST, 2ND and back to NONE, then refreshes the button text.
            switch (DebugMenu.Instance().eventLapButtonState) {
            case DebugMenu.EEventLapButtonState.eSTATE_NONE:
                DebugMenu.Instance().eventLapButtonState = DebugMenu.EEventLapButtonState.eSTATE_1ST;
                break;
            case DebugMenu.EEventLapButtonState.eSTATE_1ST:
                DebugMenu.Instance().eventLapButtonState = DebugMenu.EEventLapButtonState.eSTATE_2ND;
                break;
            case DebugMenu.EEventLapButtonState.eSTATE_2ND:
                DebugMenu.Instance().eventLapButtonState = DebugMenu.EEventLapButtonState.eSTATE_NONE;
                break;
            }
            DebugMenu.Instance().SetEventLapButtonText();
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(ネットワーク項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonNetwork(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {

        case 2:              // ローカルURL
            // Item 1 is read as a string and becomes localServerURL exactly as entered.
            string localUrl = (string)DebugMenu.Instance().GetChildDebugValue(eParentType, 1);
            AppNetworkManager.Instance().localServerURL = localUrl;
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(カメラ項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonCamera(int no) {

        // カメラ情報を取得
        float cameraPosX = 0;
        float cameraPosY = 0;
        float cameraPosZ = 0;
        float cameraRotX = 0;
        float cameraRotY = 0;
        float cameraRotZ = 0;
        // Finds the camera by the exact name "Main Camera"; when it is absent nothing moves and
        // the labels are left unchanged.
        GameObject camera = GameObject.Find("Main Camera");
        if (camera != null) {
            float[] pos = new float[3];
            float[] rot = new float[3];
            pos[0] = camera.transform.localPosition.x;
            pos[1] = camera.transform.localPosition.y;
            pos[2] = camera.transform.localPosition.z;
            rot[0] = camera.transform.localRotation.eulerAngles.x;
            rot[1] = camera.transform.localRotation.eulerAngles.y;
            rot[2] = camera.transform.localRotation.eulerAngles.z;

            // Child 0 restores the defaults held by DebugMenu. The other cases step one axis, 0.1
            // units for position or 1 degree for rotation. Numbers with no case fall into default,
            // which just rewrites the transform and labels with the current values.
            switch (no) {
            case 0:          // 初期設定に戻す
                pos[0] = DebugMenu.Instance().cameraDefPosX;
                pos[1] = DebugMenu.Instance().cameraDefPosY;
                pos[2] = DebugMenu.Instance().cameraDefPosZ;
                rot[0] = DebugMenu.Instance().cameraDefRotX;
                rot[1] = DebugMenu.Instance().cameraDefRotY;
                rot[2] = DebugMenu.Instance().cameraDefRotZ;
                break;
            case 2:          // カメラ位置(X+)
                pos[0] += 0.1f;
                break;
            case 3:         // カメラ位置(X-)
                pos[0] -= 0.1f;
                break;
            case 5:          // カメラ位置(Y+)
                pos[1] += 0.1f;
                break;
            case 6:         // カメラ位置(Y-)
                pos[1] -= 0.1f;
                break;
            case 8:          // カメラ位置(Z+)
                pos[2] += 0.1f;
                break;
            case 9:         // カメラ位置(Z-)
                pos[2] -= 0.1f;
                break;
            case 11:          // カメラ回転(X+)
                rot[0] += 1f;
                break;
            case 12:         // カメラ回転(X-)
                rot[0] -= 1f;
                break;
            case 14:          // カメラ回転(Y+)
                rot[1] += 1f;
                break;
            case 15:         // カメラ回転(Y-)
                rot[1] -= 1f;
                break;
            case 17:          // カメラ回転(Z+)
                rot[2] += 1f;
                break;
            case 18:         // カメラ回転(Z-)
                rot[2] -= 1f;
                break;
            default:
                break;
            }

            camera.transform.localPosition = new Vector3(pos[0], pos[1], pos[2]);
            camera.transform.localRotation = Quaternion.Euler(rot[0], rot[1], rot[2]);

            // Read back after assignment so the labels show the transform's own values, with
            // rotations wrapped into 0..360 (a rotation of -1 reads as 359).
            cameraPosX = camera.transform.localPosition.x;
            cameraPosY = camera.transform.localPosition.y;
            cameraPosZ = camera.transform.localPosition.z;
            cameraRotX = camera.transform.localRotation.eulerAngles.x;
            cameraRotY = camera.transform.localRotation.eulerAngles.y;
            cameraRotZ = camera.transform.localRotation.eulerAngles.z;

            // カメラ情報を表示
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 1, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[1] + "[ " + cameraPosX + " ]");                  // カメラ位置(X)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 4, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[4] + "[ " + cameraPosY + " ]");                  // カメラ位置(Y)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 7, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[7] + "[ " + cameraPosZ + " ]");                  // カメラ位置(Z)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 10, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[10] + "[ " + cameraRotX + " ]");                  // カメラ回転(X)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 13, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[13] + "[ " + cameraRotY + " ]");                  // カメラ回転(Y)
            DebugMenu.Instance().SetChildDebugMenuLabelText(DebugMenu.Instance().selectParentType, 16, DebugMenu.DEFAULT_CHILD_CAMERA_DEBUG_TEXT[16] + "[ " + cameraRotZ + " ]");                  // カメラ回転(Z)
        }
    }

    /// <summary>
    /// カード情報のレア度をテキストで取得
    /// </summary>
    /// <param name="rarityNo">レア度番号</param>
    /// <returns>レア度テキスト</returns>
    private string _GetRarityText(CommonDefine.ECardRarity rarityNo) {
        // Any rarity not listed below keeps the "N" set here.
        string rarityText = "N";
        switch (rarityNo) {
        case CommonDefine.ECardRarity.eRARITY_NORMAL:
            rarityText = "N";
            break;
        case CommonDefine.ECardRarity.eRARITY_NORMAL_PLUS:
            rarityText = "N+";
            break;
        case CommonDefine.ECardRarity.eRARITY_RARE:
            rarityText = "R";
            break;
        case CommonDefine.ECardRarity.eRARITY_RARE_PLUS:
            rarityText = "R+";
            break;
        case CommonDefine.ECardRarity.eRARITY_SS_RARE:
            rarityText = "SSR";
            break;
        case CommonDefine.ECardRarity.eRARITY_SS_RARE_PLUS:
            rarityText = "SSR+";
            break;
        }
        return rarityText;
    }

    #endregion

    #region 子項目(プレス)

    /// <summary>
    /// 長押し中のデバッグメニューの子項目からのボタンで、それぞれの処理
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonPress(int no) {

        // Only the camera category reacts to presses; others ignore them, so their held buttons
        // never arm a repeat.
        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (eParentType) {
        case DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CAMERA:          // カメラ項目
            _ChildDebugMenuButtonPressCamera(no);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// 押し続け中のデバッグメニューの子項目からのボタンで、それぞれの処理(カメラ項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonPressCamera(int no) {
        // Only the twelve nudge buttons arm a repeat; reset button 0 and the readout items do not.
        // The first repeat is scheduled INTERVAL_PRESS_TIME_INIT + INTERVAL_PRESS_TIME after the
        // press: pressed at t = 10.00, it fires after t = 11.05, then about every 0.05 s.
        if (m_Press) {
            switch (no) {
            case 2:          // カメラ位置(X+)
            case 3:         // カメラ位置(X-)
            case 5:          // カメラ位置(Y+)
            case 6:         // カメラ位置(Y-)
            case 8:          // カメラ位置(Z+)
            case 9:         // カメラ位置(Z-)
            case 11:          // カメラ回転(X+)
            case 12:         // カメラ回転(X-)
            case 14:          // カメラ回転(Y+)
            case 15:         // カメラ回転(Y-)
            case 17:          // カメラ回転(Z+)
            case 18:         // カメラ回転(Z-)
                m_PressNo = no;
                m_NextClick = Time.realtimeSinceStartup + INTERVAL_PRESS_TIME_INIT + INTERVAL_PRESS_TIME;
                break;
            default:
                break;
            }
        }
    }

    #endregion

    #region その他(デバッグ操作関係)

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(PC操作関係)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonControlPC(int no) {
        switch (no) {
        case 1:              // Ｐ1にダメージ
        case 3:              // Ｐ2にダメージ
        case 5:              // Ｐ3にダメージ
        case 7:              // Ｐ4にダメージ
        case 9:              // Ｐ5にダメージ
        case 11:              // Ｐ6にダメージ
            // Buttons 1, 3, ..., 11 map to party slots 0..5 through (no - 1) / 2, so 7 gives 3.
            // The slot is turned into a deck position through activeCardPosition before HP is read
            // and subtracted.
            int pNo = (no - 1) / 2;
            PlayerData pd = DataManager.Instance().playerData;
            DeckData.EPositionType ePos = pd.activeCardPosition[pNo];
            // Damage is applied only if that member is alive, a PusherManager exists and a battle
            // is running; it subtracts exactly the current HP, leaving 0.
            if (pd.IsDead((int)ePos) == false) {
                if (PusherManager.Instance() != null) {
                    QuestManager questManager = DataManager.Instance().questManager;
                    if (questManager.isBattle) {
                        int targetHp = pd.GetHp((int)ePos);
                        pd.SubHp((int)ePos, targetHp);
                    }
                }
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(敵操作関係)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonControlEnemy(int no) {
        switch (no) {
        case 0:              // 打撃で敵にダメージ
            // Acts on the boss at bossDataManager.targetNo, dealing damage equal to its hpMax if
            // it is alive. It runs only while the boss data manager, BossManager and PusherManager
            // all exist and a battle is running.
            BossDataManager bossDataManmagerDamage = DataManager.Instance().bossDataManager;
            if( bossDataManmagerDamage != null && BossManager.Instance() != null && PusherManager.Instance() != null) {
                QuestManager questManager = DataManager.Instance().questManager;
                if (questManager.isBattle) {
                    int damageTargetNo = bossDataManmagerDamage.targetNo;
                    if (!bossDataManmagerDamage.bossDataList[damageTargetNo].IsDead()) {
                        bossDataManmagerDamage.bossDataList[damageTargetNo].SubHp(bossDataManmagerDamage.bossDataList[damageTargetNo].hpMax);
                    }
                }
            }
            break;
        case 15:              // スキルをプレイ
            BossDataManager bossDataManmagerPlaySkill = DataManager.Instance().bossDataManager;
            if( bossDataManmagerPlaySkill != null && BossManager.Instance() != null && PusherManager.Instance() != null) {
                QuestManager questManager = DataManager.Instance().questManager;
                if (questManager.isBattle) {
                    int plalySkillTargetNo = bossDataManmagerPlaySkill.targetNo;
                    if (!bossDataManmagerPlaySkill.bossDataList[plalySkillTargetNo].IsDead()) {
                        // The skill id is read from item 14 of the enemy-control category, named
                        // explicitly rather than taken from selectParentType.
                        int skillId = (int)DebugMenu.Instance().GetChildDebugValue( DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_CONTROL_ENEMY, 14 );
                        int skillNo = -1;
                        int skillTableNo = -1;
                        BossSkillManager.EBossSkillTiming skillTiming = BossSkillManager.EBossSkillTiming.eTYPE_TIMING_NONE;
                        DatabaseBossSkill[] masterList = DataManager.Instance().bossDataManager.databaseBossSkill;
                        // A linear search with no early exit, so if the id appears more than once
                        // the last match wins; if it is absent, the break leaves the case without
                        // playing anything.
                        for(int i = 0 ; i < masterList.Length ; ++i) {
                            if(skillId == masterList[i].skillId) {
                                skillNo = i;
                            }
                        }
                        if (skillNo < 0) {
                            break;
                        }
                        skillTiming = masterList[skillNo].skillTiming;

                        // skillTableNo is still -1 here. The id returned by GetEnableSkillId is
                        // queued with AddPlaySkill only when it is not -1.
                        int selectSkillId = BossSkillManager.Instance().GetEnableSkillId(skillTableNo, skillTiming, plalySkillTargetNo, skillId);
                        if(selectSkillId != -1) {
                            BossSkillManager.Instance().AddPlaySkill(plalySkillTargetNo, selectSkillId);
                        }
                    }
                }
            }
            break;
        case 16:              // スタンポイント加算
            BossDataManager bossDataManmagerAddStunPoint = DataManager.Instance().bossDataManager;
            if( bossDataManmagerAddStunPoint != null && BossManager.Instance() != null && PusherManager.Instance() != null) {
                QuestManager questManager = DataManager.Instance().questManager;
                if (questManager.isBattle) {
                    int damageTargetNo = bossDataManmagerAddStunPoint.targetNo;
                    if (!bossDataManmagerAddStunPoint.bossDataList[damageTargetNo].IsDead()) {
                        // The same target index is used for bossDataList and BossManager's
                        // bossCharacterList, so the two lists must line up. The boss gets stun
                        // points equal to its maximum.
                        BossManager.Instance().bossCharacterList[damageTargetNo].AddStunPoint(bossDataManmagerAddStunPoint.bossDataList[damageTargetNo].GetStunPointMax());
                    }
                }
            }
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// デバッグメニューの子項目からのボタンで、それぞれの処理(招待項目)
    /// </summary>
    /// <param name="no">インデックス</param>
    private void _ChildDebugMenuButtonInvite(int no) {

        DebugMenu.EDebugParentType eParentType = DebugMenu.Instance().selectParentType;
        switch (no) {

        case 2:              // 招待数変更
            // Values of 0 or less become 0, so only negatives change, and the result is sent
            // without rewriting item 1.
            int num = (int)DebugMenu.Instance().GetChildDebugValue(eParentType, 1);
            if (num <= 0) {
                num = 0;
            }
            AppNetworkManager.Instance().RequestXmlDebugSetInviteNum(num);
            break;

        default:
            break;
        }
    }

    #endregion
}
