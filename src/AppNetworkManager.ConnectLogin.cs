/*
 * Sends XML-RPC requests for login, download rewards and currency purchases, and runs one shared
 * coroutine that waits for each reply and sorts it into an outcome. Each request method first
 * calls _RequestXmlInitializeSetting with its call type and returns early if that fails. It then
 * builds an ordered parameter set, turns it into request XML named by SERVER_FUNC_NAME for
 * funcCallType, and starts _ConnectWaitServer with a response analyzer. The coroutine posts the
 * bytes, counts down m_ReceiveWaitTime each frame, and sets the shared flags connectSuccess,
 * connectFail, funcError and originalMessage. It calls the analyzer only when no error, warning,
 * maintenance or version-up reply is found. _XmlAnalyzeLogin rebuilds player, card, item and deck
 * data from the login reply, while _MoveToTitle and SaveFunction handle the return to the title
 * scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using JsonFx.Json;

// 通信管理クラス

public partial class AppNetworkManager : MonoBehaviour {

	//--------------------------------------------------------------
	// 通信待ち
	IEnumerator _ConnectWaitServer(string inputXml, Action<string> AnalyzeReceiveXmlFunc)
	{
		// An empty form is created only to borrow its default header table; the body sent is the
		// raw UTF-8 bytes of inputXml, not form fields.
		WWWForm form = new WWWForm();

		Hashtable headers = form.headers;

		// The Content-Type entry is overwritten with the charset-only value, replacing whatever
		// the form put there.
		headers["Content-Type"] = "charset=UTF-8";

		Encoding textEncodingType = Encoding.UTF8;

		byte[] byteData = textEncodingType.GetBytes(inputXml);

		
		// The local access type posts to m_LocalServerURL; every other access type indexes
		// SERVER_ACCESS_URL_NAME by the enum's integer value, so the enum order and that table
		// must stay aligned.
		if (serverAccessType == AppNetworkCommon.EServerAccessType.eSERVER_ACCESS_TYPE_LOCAL) {
			m_ReceiveWWW = new WWW (m_LocalServerURL, byteData, headers);
		} else {
			m_ReceiveWWW = new WWW (AppNetworkCommon.SERVER_ACCESS_URL_NAME [(int)serverAccessType], byteData, headers);
		}

		// Stays true until the countdown runs out; after the loop it is the only thing that tells
		// a finished reply apart from a timeout.
		bool bNotWaitLimit = true;

		// 通信待ち
		while (!(m_ReceiveWWW.isDone) && (bNotWaitLimit))
		{
			// Yields one frame before each timeout check, so a reply that completes during the
			// first frame is never treated as timed out.
			yield return null;
	
			// 待ち時間オーバー
			m_ReceiveWaitTime -= Time.deltaTime;
					
			// The countdown starts from whatever m_ReceiveWaitTime holds when the coroutine begins
			// and is not reset here. For example, 10 seconds at 60 frames per second gives up
			// after about 600 frames.
			if (m_ReceiveWaitTime <= 0)
			{
				bNotWaitLimit = false;
			}
		}
		
		// Cleared on both success and timeout, before any reply is classified.
		m_ConnectingWWW = false;
			
		// 通信成功
		if (bNotWaitLimit)
		{

			// debug menu
			bool alumiFoil = false;
			// Debug switch 0 of the network group forces the request to be treated as a failed
			// connection even when a reply arrived.
			if (DebugMenu.Instance())
            { 
				alumiFoil = (bool) DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,0);
			}

			// debug menu
			bool oneMinuteMaintenance = false;
			if (DebugMenu.Instance())
			{ 
				// Debug switch 3 of the network group forces the maintenance branch below with a
				// fixed 60-second countdown.
				oneMinuteMaintenance = (bool) DebugMenu.Instance().GetChildDebugValue(DebugMenu.EDebugParentType.eDEBUG_PARENT_TYPE_NETWORK,3);
			}
			
			// debug menu
			if (alumiFoil)
			{
				// This forced failure takes priority over every real reply check that follows.
				connectFail = true;
				funcError = true;
				originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_1);
			}
			// Xmlコードエラー
			else
			if (_CheckXmlCodeError(m_ReceiveWWW.text))
			{
				// The checks run in a fixed priority order: code error, empty reply, maintenance,
				// server error, warning, app version, bundle version, then success. A reply
				// matching an earlier check is never tested against a later one.
				int codeErrorNo = _GetXmlCodeErrorNo(m_ReceiveWWW.text);
				DebugCommon.DebugLogWarning(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer CodeError!!\n" + m_ReceiveWWW.text.ToString());
				connectSuccess = true;
				funcError = true;
				// The numeric code error is inserted into the text's tag through
				// Utility.ConvertTagToString.
				originalMessage = Utility.ConvertTagToString(TextData.GetTextByID(TEXT_ID_CODE_ERROR),codeErrorNo.ToString());
			}
			// Xmlなし
			else 
			if (String.Compare(m_ReceiveWWW.text,String.Empty) == 0)
			{
				// An empty body counts as a reached server with a function error, not as a
				// connection failure.
				DebugCommon.DebugLogWarning(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer NotFoundReceiveXml!!");
				connectSuccess = true;
				funcError = true;
				string setMessage = TextData.GetTextByID(TEXT_ID_ERROR_1);
				// If the looked-up text contains a run of question marks, it is replaced by two
				// lines decoded from the fixed UTF-8 byte arrays below.
				if(setMessage.Contains("?????")) {
					byte[] bytesMessage1 = {0xe6, 0x97, 0xa0, 0xe6, 0xb3, 0x95, 0xe8, 0xbf, 0x9e, 0xe6, 0x8e, 0xa5 };
					byte[] bytesMessage2 = {0xe8, 0xaf, 0xb7, 0xe7, 0xa1, 0xae, 0xe8, 0xae, 0xa4, 0xe4, 0xbf, 0xa1, 0xe5, 0x8f, 0xb7, 0xe7, 0x8a, 0xb6, 0xe5, 0x86, 0xb5 };
					setMessage = System.Text.Encoding.UTF8.GetString (bytesMessage1) + "\n" + System.Text.Encoding.UTF8.GetString (bytesMessage2);
				}
				// The chosen message, original or replacement, becomes the user-facing error text.
				originalMessage = setMessage;
			}
			// メンテナンス中
			else 
			if (_CheckServerMaintenance(m_ReceiveWWW.text) || oneMinuteMaintenance)
			{
				DebugCommon.DebugLogWarning(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Receive ServerMaintenance!!\n" + m_ReceiveWWW.text.ToString());
				// Maintenance sets both connectSuccess and funcError to false, unlike the other
				// error branches, so callers see neither success nor a function error.
				connectSuccess = false;
				funcError = false;

				if (oneMinuteMaintenance)
				{
					MaintenanceManager.Instance().titleString = "1 Minute Maintenance!!";
					MaintenanceManager.Instance().infoString = "Just 1 Minute Maintenance Test-Mode.";
					// The debug mode writes the same 60 seconds to both the data manager and the
					// maintenance window so they stay in agreement.
					m_NetDataManager.maintenanceRestTime = 60;
					MaintenanceManager.Instance().restSecond = 60;
				}
				else
				{

					// サーバーエラー Xml解析
					object[,] xmlMaintenanceArray = _AnalyzeArrayXml(m_ReceiveWWW.text, 4, false, 1, false);
					
					// The reply is read as rows of four columns: column 1 is the title, column 2
					// the info text, and column 3 the remaining seconds. With several rows, the
					// last row's values win.
					for(int i=0; i<xmlMaintenanceArray.GetLength(0); i++)
					{
						MaintenanceManager.Instance().titleString = xmlMaintenanceArray[i,1].ToString();
						MaintenanceManager.Instance().infoString = xmlMaintenanceArray[i,2].ToString();
						// The server sends the remaining time as text, so Convert.ToInt32 parses
						// it, and a non-numeric value throws.
						int restTime = Convert.ToInt32 (xmlMaintenanceArray[i, 3]); // サーバー戻り値は文字列
						
						// A negative rest time is replaced by 5 seconds; zero is kept as is.
						if(restTime < 0) {
							restTime = 5;
						}
						m_NetDataManager.maintenanceRestTime = restTime;
						
						MaintenanceManager.Instance().restSecond = restTime;
					}
				}

				// The connect dialog is ended only when the maintenance window is not already
				// open, which avoids a second close when maintenance replies repeat.
				if (!MaintenanceManager.Instance().IsMaintenanceWindowOpen())
				{
					ConnectDialog.Instance().ConnectEnd();
				}
				
				// メンテナンス開始日時
				m_NetDataManager.maintenanceStartDate = DateTime.Now.ToString("yyyy/MM/dd/HH/mm/ss", System.Globalization.CultureInfo.InvariantCulture);

				// The start time, in invariant-culture slash format, is saved before the window
				// opens. If the window had already run to its end, it is restarted rather than
				// left finished.
				MaintenanceManager.Instance().OpenMaintenanceWindow();

				if(MaintenanceManager.Instance().IsMaintenanceWindowFinish()) {
					MaintenanceManager.Instance().RestartMaintenanceWindow();
				}
					
			}
			// サーバーエラー
			else
			if (_CheckServerError(m_ReceiveWWW.text))
			{
				DebugCommon.DebugLogWarning(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Receive ServerError!!\n" + m_ReceiveWWW.text.ToString());
				
				// サーバーエラー Xml解析
				object[,] xmlErrorArray = _AnalyzeArrayXml(m_ReceiveWWW.text,3,false,1,false);
				
				string errorString = string.Empty;
				int errorID = 0;
				int errorTextID = 0;
				string errorMessage = string.Empty;
				bool errorMessageFlag = false;
				
				for(int i=0; i<xmlErrorArray.GetLength(0); i++)
				{
					// Only the last row's values survive the loop.
					errorString = xmlErrorArray[i,0].ToString();
					errorID = Convert.ToInt32(xmlErrorArray[i,1]);

					// The runtime type of column 2 decides the meaning: a string is shown
					// verbatim, and an int is looked up in TextData later. Any other type leaves
					// both defaults.
					Type type = xmlErrorArray[i,2].GetType();
					if(type == typeof(string))
					{
						errorMessageFlag = true;
						errorMessage = xmlErrorArray[i,2].ToString();
					}
					else if(type == typeof(int))
					{
						errorTextID = Convert.ToInt32(xmlErrorArray[i,2]);
					}
				}
				
				connectSuccess = true;
				funcError = true;

				// Error IDs that _CheckErrorIDToTitle accepts also raise titleError and show only
				// the looked-up text, without the "name:ID" prefix.
				if (_CheckErrorIDToTitle(errorID))
				{
					connectSuccess = true;
					funcError = true;
					titleError = true;
					originalMessage = TextData.GetTextByID(errorTextID);
				}
				else
				{
					if(errorMessageFlag) {
						// For example, name "ERR", ID 120 and message "Bad" give "ERR:120"
						// followed by a line break and "Bad".
						originalMessage = errorString + ":" + errorID + "\n" + errorMessage;
					}
					else {
						originalMessage = errorString + ":" + errorID + "\n" + TextData.GetTextByID(errorTextID);
					}
				}

				// For error ID 21007 the prefixed message is discarded and only the text looked up
				// by errorTextID is shown, even when a literal message string was sent.
				if (errorID == 21007)
				{
					originalMessage = TextData.GetTextByID(errorTextID);
				}

				// The raw ID and text ID are kept in fields so later code can react to the
				// specific error.
				m_NetworkErrorNo = errorID;
				m_NetworkErrorTextID = errorTextID;
			}
			// サーバー警告
			else
			if (_CheckServerWarning(m_ReceiveWWW.text))
			{
				DebugCommon.DebugLogWarning(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Receive ServerWarning!!\n" + m_ReceiveWWW.text.ToString());
				
				// サーバー警告 Xml解析
				object[,] xmlWarningArray = _AnalyzeArrayXml(m_ReceiveWWW.text,3,false,1,false);
				
				int warningTextID = 0;
				string warningMessage = string.Empty;
				bool warningMessageFlag = false;
				
				for(int i=0; i<xmlWarningArray.GetLength(0); i++)
				{
					Type type = xmlWarningArray[i,2].GetType();
					if(type == typeof(string))
					{
						warningMessageFlag = true;
						warningMessage = xmlWarningArray[i,2].ToString();
					}
					else if(type == typeof(int))
					{
						warningTextID = Convert.ToInt32(xmlWarningArray[i,2]);
					}
				}
					
				connectSuccess = true;
				// A warning is still reported as a function error, so callers treat it like a
				// failed call that shows a message.
				funcError = true;

				if(warningMessageFlag) {
					originalMessage = warningMessage;
				}
				else {
					originalMessage = TextData.GetTextByID(warningTextID);
				}
			}
			// バージョンアップチェック
			else
			if (_CheckAppVersionUp(m_ReceiveWWW.text))
			{
				DebugCommon.DebugLogWarning(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Receive AppVersionUp!!\n" + m_ReceiveWWW.text.ToString());
				connectSuccess = true;
				funcError = true;
				// A version-up reply sets m_TitleError and m_ToTitleSave, so _MoveToTitle will run
				// SaveFunction before returning to the title.
				m_TitleError = true;
				m_ToTitleSave = true;
				originalMessage = TextData.GetTextByID(TEXT_ID_UP_VERSION_APP);
			}
			// リソースバージョンアップチェック
			else
			if (_CheckBundleVersionUp(m_ReceiveWWW.text))
			{
				DebugCommon.DebugLogWarning(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Receive BundleVersionUp!!\n" + m_ReceiveWWW.text.ToString());
				connectSuccess = true;
				funcError = true;
				m_TitleError = true;
				m_ToTitleSave = true;
				originalMessage = TextData.GetTextByID(TEXT_ID_UP_VERSION_BUNDLE);
			}
			// 処理成功
			else 
			if (String.IsNullOrEmpty(m_ReceiveWWW.error))
			{
				// Success needs both that no earlier check matched and that the WWW object
				// reported no transport error.
				DebugCommon.DebugLog(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Success!!\n" + m_ReceiveWWW.text.ToString());

				if(AnalyzeReceiveXmlFunc.Method.Name.Equals("_XmlAnalyzeCheckValidPaymentPlatforms")){
					DebugCommon.DebugLog(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Success!!\n" + m_ReceiveWWW.text.ToString());

					Debug.Log(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Success!!\n" + m_ReceiveWWW.text.ToString());

					// connectSuccess is set before the analyzer runs, so an analyzer that throws
					// leaves the request marked successful.
					connectSuccess = true;
					
					AnalyzeReceiveXmlFunc(m_ReceiveWWW.text);
				}else{
					DebugCommon.DebugLog(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Success!!\n" + m_ReceiveWWW.text.ToString());

					Debug.Log(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Success!!\n" + m_ReceiveWWW.text.ToString());
					
					// Every analyzer other than the payment-platform check takes this branch; the
					// logging and the call are the same in both branches.
					connectSuccess = true;
					
					AnalyzeReceiveXmlFunc(m_ReceiveWWW.text);
				}
			}
			// 処理失敗
			else
			{
				DebugCommon.DebugLogWarning(AnalyzeReceiveXmlFunc.Method.ToString() + " _ConnectWaitServer Receive Error!!\n" + m_ReceiveWWW.text.ToString());
				// A reply with text but a transport error lands here and counts as a connection
				// failure.
				connectFail = true;
			}
		}
		// 通信失敗
		else {
			// A timeout sets connectFail without reading any reply text.
			connectFail = true;
		}
	}
    //--------------------------------------------------------------
    void _XmlAnalyzeTextData(string inputXml)
    {

        // The reply is read as three-column rows; only column 2 of each row holds encoded text
        // entries.
        object[,] retValueSet = _AnalyzeArrayXml(inputXml, 3, false, 1, false);

		for(int j=0; j<retValueSet.GetLength(0); j++)
		{
			string textData = retValueSet[j,2].ToString();
			_StringAnalyzeTextData(textData);
		}
    }
	//--------------------------------------------------------------
	void _StringAnalyzeTextData(string textData)
	{
		// Entries have the form "{id}text". For example, "{12}Hello{13}Bye" splits on '{' into "",
		// "12}Hello" and "13}Bye".
		string[] retStringSet = textData.Split('{');
		
		// Starts at 1 because any text before the first brace is dropped.
		for(int i=1; i<retStringSet.Length; i++)
		{
			string[] retStringSetDetail = retStringSet[i].Split('}');

			// Splitting "12}Hello" on '}' gives ID 12 and text "Hello". A non-numeric ID makes
			// int.Parse throw, and anything after a second '}' in an entry is lost.
			int textID = int.Parse(retStringSetDetail[0]);
			string textDataDetail = retStringSetDetail[1];
			
			TextData.SaveAddText(textID,textDataDetail);
		}
	}
	//--------------------------------------------------------------
	int _GetUserID()
	{
		// A user ID of zero or below counts as not yet assigned and falls back to TEST_USER_ID.
		int userId = m_NetDataManager.playerData.userId;

		if (userId <= 0)
		{
			userId = TEST_USER_ID;
		}

		return userId;
	}
	//--------------------------------------------------------------
	string _GetUserPassword()
	{
		string password = m_NetDataManager.playerData.password;
		
		// A null or empty password falls back to TEST_USER_PASSWORD.
		if (string.IsNullOrEmpty(password))
		{
			password = TEST_USER_PASSWORD;
		}
		
		return password;
	}


	//--------------------------------------------------------------
	// 現在再戦ステージID保存
	int _GetCurentQuestStageID()
	{
		// Reads the stage from the quest manager's current quest data, so a quest must be loaded
		// before this is called.
		int curStageId = m_NetDataManager.questManager.questData.databaseStage.stageId;

		return curStageId;
	}
	//--------------------------------------------------------------
	// ユニークカードからナンバー指定でカードレア度保存
	int _GetCurentCardRarity(int cardUniqueID)
	{
		// Looks up the card by its unique ID and returns the master card's rarity as an integer.
		int cardRarity = (int)m_NetDataManager.playerData.GetCardDataById(cardUniqueID).databaseCard.rarity;
	
		return cardRarity;
	}
	//--------------------------------------------------------------
	// タイトルに戻る
	void _MoveToTitle()
	{
		// The half-second fade starts at once; the scene change itself is left to whatever watches
		// m_ToTitleFade.
		Fade.FadeOut(0.5f);

		// Userのデーター保存、以後使用不可になる

		if (m_ToTitleSave) {
			// A forced return, such as a version-up reply, saves data through SaveFunction.
			// Otherwise the quest-quit marker is cleared in both the stored prefs and DataManager,
			// so no interrupted quest is resumed.
			SaveFunction();
		} else {
			McPrefs.SetInt ("PlayerQuestQuit", 0);
			DataManager.Instance().isQuestQuit = false;
		}


		// Each background music object is found by its scene name and faded out only if it exists;
		// missing objects are skipped.
		GameObject bgm = GameObject.Find("sound_bgm_menu");
		if (bgm  != null)
		{
			SoundBase bgmSound =  bgm.GetComponent<SoundBase>();
			bgmSound.FadeOutStart(true);
		}
		
		GameObject bgmFever = GameObject.Find("sound_bgm_fever");
		if (bgmFever != null)
		{
			SoundBase bgmFeverSound =  bgmFever.GetComponent<SoundBase>();
			bgmFeverSound.FadeOutStart(true);
		}
		

		GameObject bgm2 = GameObject.Find("sound_bgm_quest");
		if (bgm2 != null)
		{
			SoundBase bgmSound2 =  bgm2.GetComponent<SoundBase>();
			bgmSound2.FadeOutStart(true);
		}
		
		GameObject winSound = GameObject.Find("sound_win(Clone)");
		if (winSound != null)
		{
			SoundBase bgmSound =  winSound.GetComponent<SoundBase>();
			bgmSound.FadeOutStart(true);
		}
		
		// Set last, after the fade and sound fade-outs have been started.
		m_ToTitleFade = true;
	}
	//--------------------------------------------------------------
	// データーセーブ関数郡
	public void SaveFunction()
	{

		// 最後にプレイしたクエストを保存する
		if(DataManager.Instance().questManager!=null)
		{
			// questQuit is 1 when a quest manager exists, marking the quest as interrupted for the
			// next launch, and 0 otherwise.
			DataManager.Instance().questQuit = 1;
		}
		else
		{
			DataManager.Instance().questQuit = 0;
		}

		DataManager.Instance().SaveDataToTitle();
		
		// Only the result scene has extra data, saved through ResultManager when an instance
		// exists.
		switch(Application.loadedLevelName)
		{
			case "game_result":
			// リザルトデータセーブ
			if(ResultManager.Instance())
			{
				ResultManager.Instance().SaveDataToTitle();
			}
			break;
		}

		// quitSceneName is replaced by lastSceneName only when both are already non-null.
		if (DataManager.Instance().lastSceneName!=null && 
				DataManager.Instance().quitSceneName!=null) {
						DataManager.Instance().quitSceneName = DataManager.Instance ().lastSceneName;
				}

	}
	
	//--------------------------------------------------------------
	// ゲームダウンロード報酬取得リクエスト
	public void RequestDownloadReward( string uID,string hashCode ) 
	{
		// Every request first registers its call type; if that fails, nothing is sent and no
		// coroutine starts.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_DOWNLOADREWARD)) {
			return;
		}

		// The identifier and hash are kept in fields and in PlayerPrefs so
		// RequestCheckDownloadReward can send the same pair later.
		_uID = uID;
		_hashCode = hashCode;
		
		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		inputXmlValueSet.Add("uID", uID);
		inputXmlValueSet.Add("hashCode", hashCode);
		
		// 引数保存
		PlayerPrefs.SetString("CoinSagaUniqueIdentifier", uID);
		PlayerPrefs.SetString("CoinSagaHashCode", hashCode);
		
		// The server function name is taken from SERVER_FUNC_NAME at the index of the funcCallType
		// set by the initialize call.
		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
		
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeRequestDownloadReward));
	}
	//--------------------------------------------------------------
	// ゲームダウンロード報酬取得レスポンス
	void _XmlAnalyzeRequestDownloadReward(string xmlString)
	{
		// The reply is read as flat key-value pairs, and each value is only printed to the log.
		OrderedDictionary ret = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry pair in ret) {
			print(pair.Value);
		}
	}
	//--------------------------------------------------------------
	// ゲームダウンロード報酬取得可能リクエスト
	public void RequestCheckDownloadReward()
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CHECKDOWNLOADREWARD)) {
			return;
		}
		
		// Reads back the pair stored by RequestDownloadReward rather than taking parameters.
		_uID =  PlayerPrefs.GetString("CoinSagaUniqueIdentifier");
		_hashCode = PlayerPrefs.GetString("CoinSagaHashCode");
				
		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		// Unlike the reward request, this call also sends the user ID, with the test-ID fallback
		// from _GetUserID.
		inputXmlValueSet.Add("userID",_GetUserID());
		inputXmlValueSet.Add("uID", _uID);
		inputXmlValueSet.Add("hashCode", _hashCode);
		
		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
		
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeRequestCheckDownloadReward));
	}
	//--------------------------------------------------------------
	// ゲームダウンロード報酬取得可能レスポンス
	void _XmlAnalyzeRequestCheckDownloadReward(string xmlString)
	{
		OrderedDictionary ret = _AnalyzeSimpleXml(xmlString);
		foreach (DictionaryEntry pair in ret) {
			print(pair.Value);
		}
	}

	//--------------------------------------------------------------
	// ゲーム起動認証リクエスト
	public void RequestXmlLogin(int gameUserId, string password)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN)) {
			return;
		}

		// The login is reported using the stored user ID, not the gameUserId argument.
		TalkingDataManager.Get.OnLogin(m_NetDataManager.playerData.userId.ToString());

		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		inputXmlValueSet.Add("userID",gameUserId);
		// Only the MD5 hash of the password is sent, but the unhashed password is kept in
		// playerData, where _GetUserPassword reads it.
		inputXmlValueSet.Add("passWord",Crypt.GetMd5Hash(password));
		
		m_NetDataManager.playerData.password = password;
		
		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
	
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeLogin));
	}
	// ゲーム起動認証レスポンス
	void _XmlAnalyzeLogin(string xmlString)
	{
		// Index of the next nested array block to read; it advances only when a card or item block
		// is present, so the item block's index depends on whether cards were sent.
		int retValueSetIndex = 1;

		// The user block has 21 columns.
		object[,] retValueSet = _AnalyzeArrayXml(xmlString,21,false,1,false);
		
		for(int i=0; i<retValueSet.GetLength(0); i++)
		{
			m_NetDataManager.playerData.userName = retValueSet[i,0].ToString();
			m_NetDataManager.playerData.level = Convert.ToInt32(retValueSet[i,1]);
			m_NetDataManager.playerData.coin = Convert.ToInt32(retValueSet[i,2]);
			m_NetDataManager.playerData.coinMax = Convert.ToInt32(retValueSet[i,3]);

			int setExp = Convert.ToInt32(retValueSet[i,4]);
			// The server sends total experience, which is converted to experience within the
			// current level.
			m_NetDataManager.playerData.exp = m_NetDataManager.playerData.GetRestExpByTotalExp(setExp);
			m_NetDataManager.playerData.stamina = Convert.ToInt32(retValueSet[i,5]);

			// The maximum is applied as a difference from the current value. For example, a server
			// value of 120 with a current maximum of 100 passes 20 to AddStaminaMax. The cost,
			// friend and card maximums below use the same pattern.
			int setStaminaMax = Convert.ToInt32(retValueSet[i,6]) - m_NetDataManager.playerData.staminaMax;
			m_NetDataManager.playerData.AddStaminaMax(setStaminaMax);

			int setCostMax = Convert.ToInt32(retValueSet[i,7]) - m_NetDataManager.playerData.costMax;
			m_NetDataManager.playerData.AddCostMax(setCostMax);

			m_NetDataManager.playerData.friend = Convert.ToInt32(retValueSet[i,8]);

			int setFriendMax = Convert.ToInt32(retValueSet[i,9]) - m_NetDataManager.playerData.friendMax;
			m_NetDataManager.playerData.AddFriendMax(setFriendMax);

			m_NetDataManager.playerData.friendPoint = Convert.ToInt32(retValueSet[i,10]);

			m_NetDataManager.playerData.dia = Convert.ToInt32(retValueSet[i,11]);
			m_NetDataManager.playerData.star = Convert.ToInt32(retValueSet[i,12]);

			int setCardMax = Convert.ToInt32(retValueSet[i,13]) - m_NetDataManager.playerData.cardMax;
			m_NetDataManager.playerData.AddCardMax(setCardMax);

			m_NetDataManager.playerData.latestStage = Convert.ToInt32(retValueSet[i,14]);

			// Reaching stage 3 or beyond marks the tutorial as finished.
			if (m_NetDataManager.playerData.latestStage >= 3)
			{
				m_NetDataManager.isFinishTutorial = true;
			}

			m_NetDataManager.playerData.friendOldMax = Convert.ToInt32(retValueSet[i,15]);
			m_NetDataManager.playerData.latestArea = Convert.ToInt32(retValueSet[i,16]);
			m_NetDataManager.playerData.inviteId = retValueSet[i,17].ToString();
			m_NetDataManager.playerData.levelMax = Convert.ToInt32(retValueSet[i,18]);

			m_NetDataManager.deckDataManager.selectedDeckNum= Convert.ToInt32(retValueSet[i,19]);
			m_NetDataManager.playerData.userId = Convert.ToInt32(retValueSet[i,TRY_CALL_VALID_PAYMENT_LIMIT]);

			// Derived parameters are recalculated after all base values are set.
			m_NetDataManager.playerData.CalcParam(true);
		}

		// サーバリセット時に保持しておくカードデータ
		int[] holdCardUniqueId = new int[6];
		// The six active cards' unique IDs and skill charges are saved before
		// ClearUsingCardInfoAll, because the reply has no charge values and they must be carried
		// over.
		int[] holdCardSkillCharge = new int[6];
		for(int i=0; i<6; i++)
		{
			holdCardUniqueId[i] = m_NetDataManager.playerData.cardDataActive[i].uniqueId;
			holdCardSkillCharge[i] = m_NetDataManager.playerData.cardDataActive[i].skillCharge;
		}
		
		m_NetDataManager.playerData.ClearUsingCardInfoAll();

		// カード情報(null配列チェック)
		if (!_IsAnalyzeNullXmlArray(xmlString,2))
		{
			// Card rows have six columns: unique ID, card database ID, level, experience, skill
			// level and the count stored as regend count.
			object[,] retValueSet3 = _AnalyzeArrayXml2(xmlString,6,true,retValueSetIndex);
			retValueSetIndex++;
			for(int i=0; i<retValueSet3.GetLength(0); i++)
			{
				// Rows beyond the player's card capacity, which was set from the user block above,
				// are skipped.
				if(i >= m_NetDataManager.playerData.cardMax)
				{
					continue;
				}

				int setCardUniqueID = Convert.ToInt32(retValueSet3[i,0]);
				int setCardDatabaseID = Convert.ToInt32(retValueSet3[i,1]);
				int setCardLevel = Convert.ToInt32(retValueSet3[i,2]);
				int setCardExp = Convert.ToInt32(retValueSet3[i,3]);
				int setCardSkillLevel = Convert.ToInt32(retValueSet3[i,4]);
				int setCardSkillCharge = 0;
				
				int setCardRegendCount = Convert.ToInt32(retValueSet3[i,5]);

				for (int j = 0; j < 6; j++)
				{
					// Slots with a negative unique ID are ignored; a new card matching a held ID
					// gets back its saved skill charge, and any other card starts at zero.
					if (holdCardUniqueId[j] >= 0)
					{
						if (setCardUniqueID == holdCardUniqueId[j])
						{
							setCardSkillCharge = holdCardSkillCharge[j];
						}
					}
				}

				m_NetDataManager.playerData.SetCardInfo(i,setCardUniqueID,setCardDatabaseID,setCardLevel,setCardExp,setCardSkillLevel,setCardRegendCount,setCardSkillCharge);
			}

		}

		// アイテム情報
		m_NetDataManager.playerData.itemData.Reset();
		// Item data is reset first, so when the reply has no item block the player ends with no
		// items.
		if (!_IsAnalyzeNullXmlArray(xmlString,3))
		{
			// 値情報３つ
			object[,] retValueSet3 = _AnalyzeArrayXml2(xmlString,3,true,retValueSetIndex);
			retValueSetIndex++;

			for(int i=0; i<retValueSet3.GetLength(0); i++)
			{
				int serverId = Convert.ToInt32(retValueSet3[i,0]);
				int num = Convert.ToInt32(retValueSet3[i,1]);
				int numMax = Convert.ToInt32(retValueSet3[i,2]);

				// サーバーIDをクライアントIDに変換
				m_NetDataManager.playerData.itemData.SetItemNum((ItemData.EItemType)ItemData.GetItemIdByServerId(serverId), num);
				m_NetDataManager.playerData.itemData.SetItemMax((ItemData.EItemType)ItemData.GetItemIdByServerId(serverId), numMax);
			}
		}
		
		// The selected deck number read from the user block is kept across the deck manager Reset.
		int setSelectDeckNum = m_NetDataManager.deckDataManager.selectedDeckNum;
		m_NetDataManager.deckDataManager.Reset();
		m_NetDataManager.deckDataManager.selectedDeckNum = setSelectDeckNum;
		
		// デッキ情報
		string xmlDeckInfo = XmlRpcAnalyze.GetArrayString(xmlString,0);

		// Deck data comes from array 3 inside the first array of the reply, read by position
		// rather than through retValueSetIndex.
		string xmlDeckInfoDetail = XmlRpcAnalyze.GetArrayString(xmlDeckInfo,3);

		string[] deckInfoSet = new string[5];
		// デッキの数
		for(int deckNum=0; deckNum<5; deckNum++)
		{
			// Exactly five decks are read; the reply must contain all of them.
			deckInfoSet[deckNum] = XmlRpcAnalyze.GetArrayString(xmlDeckInfoDetail,deckNum);

			// The deck's own number is taken from value 1 of its array, so decks are stored by
			// that number, not by loop order.
			int onDeckNum = Convert.ToInt32(XmlRpcAnalyze.GetValueFromArrayString(deckInfoSet[deckNum],1)[0,0]);

			int cardMaxNum = 10; // 最大は10枚（ダミーを含む）

			// カードの数
			object[,] deckCardInfoSet = XmlRpcAnalyze.GetValueArrayFromArrayString(deckInfoSet[deckNum],4);
			// All ten card slots are read for each deck, including dummy entries; each slot has
			// four columns: card unique ID, skill level, HP bonus and attack bonus.
			for(int cardNum=0; cardNum<cardMaxNum; cardNum++)
			{
				int serverCardID = Convert.ToInt32(deckCardInfoSet[cardNum,0]);

				// 通常カード
				int setCardUniqueId = serverCardID;

				int setSkillLv = Convert.ToInt32(deckCardInfoSet[cardNum,1]);
				int setHpBonus = Convert.ToInt32(deckCardInfoSet[cardNum,2]);
				int setAtkBonus = Convert.ToInt32(deckCardInfoSet[cardNum,3]);

				m_NetDataManager.deckDataManager.SetDeckData(onDeckNum,setCardUniqueId,setSkillLv,setHpBonus,setAtkBonus);
			}
		}
	}
	//--------------------------------------------------------------
	// プラットフォーム用
	//--------------------------------------------------------------
	// ダイヤ購入リクエスト(プラットフォーム)
	public void RequestXmlBuyDiaPlatforms(int productIDd,string cost)
	{
			// Forwards straight to one of the platform-specific purchase builders below.
			RequestXmlBuyDiaDownJoy(productIDd,cost);
	}

	//--------------------------------------------------------------
	// ダイヤ購入リクエスト(TENCENT用)
	private void RequestXmlBuyDiaTENCENT(int productIDd,string cost)
	{
		// Each platform builder registers the same purchase call type and sends the same fields:
		// game tag, platform name, transaction data from game user ID, product ID and cost, a
		// four-character random salt, and a signature derived from that salt.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS)) {
			return;
		}
		
		//生成4位随机数salt
		string salt = PlatformsUlti.Str4Random();
		

		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		inputXmlValueSet.Add("game","COINSAGA");
		inputXmlValueSet.Add("platform",PlatformsUlti.PlatformName);
		inputXmlValueSet.Add("transdata",PlatformsUlti.ToTransData(new object[]{PlatformsUnity.Instance.game_user_id,
				productIDd,cost}));
		inputXmlValueSet.Add("salt",salt);
		// The signature is computed from the same salt value sent in the previous field, so the
		// two must come from one Str4Random call.
		inputXmlValueSet.Add("sign",PlatformsUlti.DESSgin(salt));

		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
		
		// Replies from every platform builder are handled by _XmlAnalyzeBuyPlatforms.
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeBuyPlatforms));
	}

	//--------------------------------------------------------------
	// ダイヤ購入リクエスト(WDJ用)
	private void RequestXmlBuyDiaWDJ(int productIDd,string cost)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS)) {
			return;
		}
		
		//生成4位随机数salt
		string salt = PlatformsUlti.Str4Random();

		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		inputXmlValueSet.Add("game","COINSAGA");
		inputXmlValueSet.Add("platform",PlatformsUlti.PlatformName);
		inputXmlValueSet.Add("transdata",PlatformsUlti.ToTransData(new object[]{PlatformsUnity.Instance.game_user_id,
				productIDd,cost}));
		inputXmlValueSet.Add("salt",salt);
		inputXmlValueSet.Add("sign",PlatformsUlti.DESSgin(salt));

		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
		
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeBuyPlatforms));
	}

	//--------------------------------------------------------------
	// ダイヤ購入リクエスト(SNAIL用)
	private void RequestXmlBuyDiaSNAIL(int productIDd,string cost)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS)) {
			return;
		}
		
		//生成4位随机数salt
		string salt = PlatformsUlti.Str4Random();		
	
		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		inputXmlValueSet.Add("game","COINSAGA");
		inputXmlValueSet.Add("platform",PlatformsUlti.PlatformName);
		inputXmlValueSet.Add("transdata",PlatformsUlti.ToTransData(new object[]{PlatformsUnity.Instance.game_user_id,
				productIDd,cost}));
		inputXmlValueSet.Add("salt",salt);
		inputXmlValueSet.Add("sign",PlatformsUlti.DESSgin(salt));

		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
		
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeBuyPlatforms));
	}

	//--------------------------------------------------------------
	// ダイヤ購入リクエスト(DownJoy用)
	private void RequestXmlBuyDiaDownJoy(int productIDd,string cost)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS)) {
			return;
		}
		
		//生成4位随机数salt
		string salt = PlatformsUlti.Str4Random();
		
		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		inputXmlValueSet.Add("game","COINSAGA");
		inputXmlValueSet.Add("platform",PlatformsUlti.PlatformName);
		inputXmlValueSet.Add("transdata",PlatformsUlti.ToTransData(new object[]{PlatformsUnity.Instance.game_user_id,
				productIDd,cost}));
		inputXmlValueSet.Add("salt",salt);
		inputXmlValueSet.Add("sign",PlatformsUlti.DESSgin(salt));

		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
		
		// This is the builder that RequestXmlBuyDiaPlatforms forwards to; its payload matches the
		// other platform builders.
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeBuyPlatforms));
	}

	//--------------------------------------------------------------
	// ダイヤ購入リクエスト(ND91用)
	private void RequestXmlBuyDiaND91(int productIDd,string cost)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS)) {
			return;
		}
		//生成4位随机数salt
		string salt = PlatformsUlti.Str4Random();
		
		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		inputXmlValueSet.Add("game","COINSAGA");
		inputXmlValueSet.Add("platform",PlatformsUlti.PlatformName);
		inputXmlValueSet.Add("transdata",PlatformsUlti.ToTransData(new object[]{PlatformsUnity.Instance.game_user_id,
				productIDd,cost}));
		inputXmlValueSet.Add("salt",salt);
		inputXmlValueSet.Add("sign",PlatformsUlti.DESSgin(salt));

		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
		
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeBuyPlatforms));
	}

	//--------------------------------------------------------------
	// ダイヤ購入リクエスト(UC用)
	private void RequestXmlBuyDiaUC(int productIDd,string cost)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS)) {
			return;
		}
		
		//生成4位随机数salt
		string salt = PlatformsUlti.Str4Random();

		OrderedDictionary inputXmlValueSet = new OrderedDictionary();
		inputXmlValueSet.Add("game","COINSAGA");
		inputXmlValueSet.Add("platform",PlatformsUlti.PlatformName);
		inputXmlValueSet.Add("transdata",PlatformsUlti.ToTransData(new object[]{PlatformsUnity.Instance.game_user_id,
				productIDd,cost}));
		inputXmlValueSet.Add("salt",salt);
		inputXmlValueSet.Add("sign",PlatformsUlti.DESSgin(salt));

		string inputXml = _CreateXmlRpcRequest(inputXmlValueSet,SERVER_FUNC_NAME[(int)funcCallType]);
		
		StartCoroutine(_ConnectWaitServer(inputXml,_XmlAnalyzeBuyPlatforms));
	}
	//--------------------------------------------------------------
}
