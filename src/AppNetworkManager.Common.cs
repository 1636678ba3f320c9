using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;

// 通信の共通処理（リクエスト開始、レスポンスの解析とサーバー状態の判定）
//
// Reply shape read here:
// * Compact XML, no whitespace between tags: <?xml ...?><methodResponse><params><param>VALUE</param>
//   </params></methodResponse>. Numbers the client converts are <int>; other scalars arrive as raw text.
// * VALUE is mostly the outer array O = <value><array><data>...</data></array></value>, whose elements
//   are scalars, arrays and <value><nil/></value>. "Section k" = the k-th (from 0) array-or-nil element
//   of O, scalars not counted (the numbering of XmlRpcAnalyze.GetArrayString).
// * _AnalyzeArrayXml(xml, n, multi, arrayNo = 1): arrayNo 1 = O itself, arrayNo k >= 2 = section k - 2.
//   multi false: one row = the first n values from the start of that array up to the first array end
//   (O's leading scalars, or the values of its first child array when O starts with one).
//   multi true: one row per array nested in it (flat rows). A nil or missing section gives no rows.
// * _AnalyzeArrayXml2(xml, n, multi, k = 0): the k-th section that is not nil (nils skipped), rows as above.
// * _IsAnalyzeNullXmlArray(xml, k): section k - 1 is a nil (a missing section is not).
// * _IsBooleanTrue / _IsBooleanFalse: VALUE is <value><boolean>1</boolean></value> / 0.
// * Checked on every reply in this order: an XML-RPC <fault> (faultCode int shown as "Error: n"), an
//   empty body, then markers: O's first element is <value><string>MARKER</string></value>.
//   MAINTENANCE: O = [MAINTENANCE, title, info, restSeconds]
//   ERROR:       O = [ERROR, errorID int, textID int or message string]; errorID 119 goes back to title
//   WARNING:     O = [WARNING, any, textID int or message string]
//   APP_VERSION_UP: O = [APP_VERSION_UP]   BUNDLE_VERSION_UP: O = [BUNDLE_VERSION_UP]
//   A normal reply does not begin O with one of these strings.
public partial class AppNetworkManager : MonoBehaviour
{
	// 配列の開始・終了・nilのタグ（XmlRpcAnalyzeと同じ文字列）
	private const string XML_ARRAY_START = "<value><array><data>";
	private const string XML_ARRAY_END = "</data></array></value>";
	private const string XML_ARRAY_NIL = "<value><nil/></value>";

	// サーバーからの状態通知（外側の配列の最初の文字列）
	private const string SERVER_MARKER_MAINTENANCE = "MAINTENANCE";
	private const string SERVER_MARKER_ERROR = "ERROR";
	private const string SERVER_MARKER_WARNING = "WARNING";
	private const string SERVER_MARKER_APP_VERSION_UP = "APP_VERSION_UP";
	private const string SERVER_MARKER_BUNDLE_VERSION_UP = "BUNDLE_VERSION_UP";

	//フレンド申請の呼ばれ方（サーバーに送る値）
	public enum EFriendCallType
	{
		eFRIEND_CALL_NONE = 0,
		eFRIEND_CALL_TUTORIAL,
		eFRIEND_CALL_NORMAL_QUEST,
		eFRIEND_CALL_EVENT_QUEST1,
		eFRIEND_CALL_EVENT_QUEST2,
		eFRIEND_CALL_MENU,
	}

	//デッキ保存時のコストオーバーチェック（サーバーに送る値）
	private enum ECostOverFlag
	{
		eCOST_OVER_FLAG_CHECK = 0,
		eCOST_OVER_FLAG_IGNORE_CHECK = 1,
	}

	//レシートのストア（サーバーに送る値）
	private enum StoreChannelCodeID
	{
		STORE_CHANNEL_APPLE = 1,
	}

	//--------------------------------------------------------------
	// リクエスト開始：送信できない時はfalse（requestXmlErrorが立つ）
	private bool _RequestXmlInitializeSetting(ENetworkCallType callType)
	{
		// One request at a time, and none while a dialog other than the connect one is open or a
		// fade runs; the caller sees requestXmlError and may send again later.
		if((m_ConnectingWWW == true) || (IsSendServerOK() == false))
		{
			m_RequestXmlError = true;
			return false;
		}

		m_RequestXmlError = false;
		m_NextSequenceOK = false;
		m_NextSequenceNG = false;
		m_FuncCallType = callType;
		m_ConnectingWWW = true;
		m_ReceiveWaitTime = CONNECT_WAIT_TIME;

		//接続中表示
		ConnectDialog.Instance().ConnectStart();

		return true;
	}

	//--------------------------------------------------------------
	// 配列の解析：arrayNo 1 = 外側の配列、2以降 = 外側の配列の中の配列(nilも数える)
	private object[,] _AnalyzeArrayXml(string resultXml, int nodeNum, bool isMultiArray = false, int arrayNo = 1, bool isEscape = false)
	{
		string targetXml = resultXml;
		if(arrayNo > 1)
		{
			targetXml = _GetXmlSection(_GetXmlSectionList(resultXml), arrayNo - 2);
		}
		return _GetXmlRows(targetXml, nodeNum, isMultiArray, isEscape);
	}

	// 配列の解析：arrayNo = nilでない配列だけを数えた番号(0から)
	private object[,] _AnalyzeArrayXml2(string resultXml, int nodeNum, bool isMultiArray = false, int arrayNo = 0, bool isEscape = false)
	{
		List<string> sectionList = _GetXmlSectionList(resultXml);
		sectionList.RemoveAll(section => section == null);
		return _GetXmlRows(_GetXmlSection(sectionList, arrayNo), nodeNum, isMultiArray, isEscape);
	}

	// 単一の値の解析
	private OrderedDictionary _AnalyzeSimpleXml(string resultXml)
	{
		return XmlRpcAnalyze.AnalyzeSimpleValue(resultXml);
	}

	// 外側の配列があるか
	private bool _IsAnalyzeArrayXml(string resultXml)
	{
		return (XmlRpcAnalyze.GetArrayString(resultXml, 0) != null);
	}

	// arrayNo番目(1から)の配列がnilか
	private bool _IsAnalyzeNullXmlArray(string resultXml, int arrayNo)
	{
		List<string> sectionList = _GetXmlSectionList(resultXml);
		int index = arrayNo - 1;
		return (index >= 0) && (index < sectionList.Count) && (sectionList[index] == null);
	}

	private bool _IsBooleanTrue(string resultXml)
	{
		return _IsIncludedString(resultXml, "<param><value><boolean>1</boolean></value></param>");
	}

	private bool _IsBooleanFalse(string resultXml)
	{
		return _IsIncludedString(resultXml, "<param><value><boolean>0</boolean></value></param>");
	}

	private bool _IsIncludedString(string resultXml, string word)
	{
		return (resultXml != null) && (resultXml.IndexOf(word, StringComparison.Ordinal) >= 0);
	}

	//--------------------------------------------------------------
	// Xmlコードエラー（XML-RPCのfault）
	private bool _CheckXmlCodeError(string resultXml)
	{
		return _IsIncludedString(resultXml, "<fault>");
	}

	private int _GetXmlCodeErrorNo(string resultXml)
	{
		int errorNo = 0;
		int pos = resultXml.IndexOf("faultCode", StringComparison.Ordinal);
		if(pos >= 0)
		{
			// The first value after the faultCode name is the code, as <int> or <i4>.
			foreach(System.Collections.DictionaryEntry pair in XmlRpcAnalyze.AnalyzeSimpleValue(resultXml.Substring(pos)))
			{
				int.TryParse(pair.Value.ToString(), out errorNo);
				break;
			}
		}
		return errorNo;
	}

	private bool _CheckServerMaintenance(string resultXml)
	{
		return _IsServerMarker(resultXml, SERVER_MARKER_MAINTENANCE);
	}

	private bool _CheckServerError(string resultXml)
	{
		return _IsServerMarker(resultXml, SERVER_MARKER_ERROR);
	}

	private bool _CheckServerWarning(string resultXml)
	{
		return _IsServerMarker(resultXml, SERVER_MARKER_WARNING);
	}

	private bool _CheckAppVersionUp(string resultXml)
	{
		return _IsServerMarker(resultXml, SERVER_MARKER_APP_VERSION_UP);
	}

	private bool _CheckBundleVersionUp(string resultXml)
	{
		return _IsServerMarker(resultXml, SERVER_MARKER_BUNDLE_VERSION_UP);
	}

	// タイトルに戻るエラーか
	private bool _CheckErrorIDToTitle(int errorID)
	{
		return (errorID == ERROR_ID_TO_TITLE);
	}

	//--------------------------------------------------------------
	// ★ワンタイムトークン（ユーザーと時刻から作る）
	private string _MakeOneTimeToken()
	{
		return Crypt.GetMd5Hash(_GetUserID() + ":" + _GetUserPassword() + ":" + DateTime.Now.Ticks);
	}

	// ★ワンタイムトークン（ユーザーIDがまだ無い時）
	private string _MakeOneTimeTokenExceptID(string password, string userName)
	{
		return Crypt.GetMd5Hash(userName + ":" + password + ":" + DateTime.Now.Ticks);
	}

	//--------------------------------------------------------------
	// CDNのURL（アカウント付き）
	public string GetCdnUrl(string user, string password)
	{
		string uri = (m_AssetBundleURI == null) ? string.Empty : m_AssetBundleURI;
		int pos = uri.IndexOf("://", StringComparison.Ordinal);
		if(pos < 0)
		{
			return uri;
		}
		return uri.Substring(0, pos + 3) + user + ":" + password + "@" + uri.Substring(pos + 3);
	}

	//--------------------------------------------------------------
	// デバッグ：ユーザー情報の確認リクエスト
	public void RequestXmlDebugGetUserInfo()
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eFUNC_DEVMODE_WHO_AM_I)) return;

		OrderedDictionary server_arg_list = new OrderedDictionary();
		server_arg_list.Add("userID", _GetUserID());
		server_arg_list.Add("password", _GetUserPassword());

		string send_xml = _CreateXmlRpcRequest(server_arg_list, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(send_xml, _XmlAnalyzeDebugGetUserInfo));
	}

	// デバッグ：ユーザー情報の確認レスポンス（内容は_ConnectWaitServerのログで見る）
	void _XmlAnalyzeDebugGetUserInfo(string xmlString)
	{
	}

	//--------------------------------------------------------------
	// 外側の配列の直下にある配列とnil(null)を順に取り出す
	private List<string> _GetXmlSectionList(string resultXml)
	{
		List<string> sectionList = new List<string>();
		string outerXml = XmlRpcAnalyze.GetArrayString(resultXml, 0);
		if(outerXml == null)
		{
			return sectionList;
		}

		int depth = 0;
		int startPos = 0;
		for(int pos = XML_ARRAY_START.Length; pos < outerXml.Length; pos++)
		{
			if(string.CompareOrdinal(outerXml, pos, XML_ARRAY_START, 0, XML_ARRAY_START.Length) == 0)
			{
				if(depth == 0)
				{
					startPos = pos;
				}
				depth++;
			}
			else if(string.CompareOrdinal(outerXml, pos, XML_ARRAY_END, 0, XML_ARRAY_END.Length) == 0)
			{
				depth--;
				// Below zero is the end of the outer array itself.
				if(depth < 0)
				{
					break;
				}
				if(depth == 0)
				{
					sectionList.Add(outerXml.Substring(startPos, pos + XML_ARRAY_END.Length - startPos));
				}
			}
			else if((depth == 0) && (string.CompareOrdinal(outerXml, pos, XML_ARRAY_NIL, 0, XML_ARRAY_NIL.Length) == 0))
			{
				sectionList.Add(null);
			}
		}
		return sectionList;
	}

	private string _GetXmlSection(List<string> sectionList, int index)
	{
		return ((index >= 0) && (index < sectionList.Count)) ? sectionList[index] : null;
	}

	// 配列の値を行にする（isMultiArray：中の配列を1行ずつ、isEscape：文字列のエスケープを戻す）
	private object[,] _GetXmlRows(string targetXml, int nodeNum, bool isMultiArray, bool isEscape)
	{
		if((targetXml == null) || (targetXml.IndexOf(XML_ARRAY_START, StringComparison.Ordinal) < 0))
		{
			return new object[0, nodeNum];
		}

		object[,] rows = isMultiArray ? XmlRpcAnalyze.GetValueArrayFromArrayString(targetXml, nodeNum)
			: XmlRpcAnalyze.GetValueFromArrayString(targetXml, nodeNum);

		if(isEscape)
		{
			for(int i = 0; i < rows.GetLength(0); i++)
			{
				for(int j = 0; j < nodeNum; j++)
				{
					if(rows[i, j] is string)
					{
						rows[i, j] = Utility.EntityDecode((string)rows[i, j]);
					}
				}
			}
		}
		return rows;
	}

	// 外側の配列の最初の要素がmarkerの文字列か
	private bool _IsServerMarker(string resultXml, string marker)
	{
		if(resultXml == null)
		{
			return false;
		}
		string head = XML_ARRAY_START + "<value><string>" + marker + "</string></value>";
		int pos = resultXml.IndexOf(XML_ARRAY_START, StringComparison.Ordinal);
		return (pos >= 0) && (string.CompareOrdinal(resultXml, pos, head, 0, head.Length) == 0);
	}
}
