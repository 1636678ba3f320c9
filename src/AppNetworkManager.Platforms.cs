/*
 * Sends the game's platform-account requests to the server as XML-RPC calls and parses the
 * replies: getting an order number for a purchase, confirming a payment, logging in and
 * registering. Every request method follows one pattern. It returns early if
 * _RequestXmlInitializeSetting rejects its call type, fills an OrderedDictionary with game,
 * platform, transdata, salt and sign, builds the request named by
 * SERVER_FUNC_NAME[(int)funcCallType], and starts the _ConnectWaitServer coroutine with the parser
 * for that kind of reply. _XmlAnalyzeBuyPlatforms, _XmlAnalyzeCheckValidPaymentPlatforms and
 * _XmlAnalyzeLoginPlatforms return nothing and report only through shared state: fields of
 * PlatformsUnity.Instance, m_NetDataManager.playerData and PaymentResult. The public entry points
 * for validation, login and registration all route to the DownJoy variants.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using UnityEngine;

public partial class AppNetworkManager : MonoBehaviour
{
    #region 서버와 접촉

    #region 플랫폼

	#region 구매(토큰요청)

	/// <summary>
	/// Asks the server for an order number ahead of a platform purchase. transdata is built from
	/// PlatformsUnity.Instance.game_user_id, which _XmlAnalyzeLoginPlatforms fills on a type 2
	/// login, together with the product id and cost. The reply goes to _XmlAnalyzeBuyPlatforms,
	/// whose stored order number is later passed to TalkingDataManager when a payment validates.
	/// </summary>
	private void RequestXmlBuyDiaXIAOMI(int productIDd, string cost)
	{
		// If initialization rejects the buy call type, nothing is sent and no coroutine starts.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		// An OrderedDictionary enumerates entries in the order they were added, so the parameters
		// are handed to _CreateXmlRpcRequest as game, platform, transdata, salt, sign.
		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(PlatformsUnity.Instance.game_user_id, productIDd, cost));
			paramList.Add("salt", salt);
			// The sign is derived from the same salt sent in the field above, so both must come
			// from one Str4Random call; drawing a second random value here would make salt and
			// sign disagree.
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		// The server function name is looked up with funcCallType as an index into
		// SERVER_FUNC_NAME, not with the call type passed to the initialize check.
		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		// The request runs as a coroutine, so this method returns before any reply arrives; the
		// order number exists only after _XmlAnalyzeBuyPlatforms has run.
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeBuyPlatforms));
	}
    
    #endregion

    #region 360
	/// <summary>
	/// Same request as the XIAOMI purchase, field for field; nothing in this method tells the
	/// platforms apart, only the value PlatformsUlti.PlatformName yields at run time.
	/// </summary>
	private void RequestXmlBuyDiaQihoo360(int productIDd, string cost)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(PlatformsUnity.Instance.game_user_id, productIDd, cost));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeBuyPlatforms));
	}
	#endregion

	#region APPCHINA
	/// <summary>
	/// Same request layout as the XIAOMI and 360 purchases, including the game_user_id, product id
	/// and cost packed into transdata.
	/// </summary>
	private void RequestXmlBuyDiaAPPCHINA(int productIDd, string cost)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_BUYDIA_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(PlatformsUnity.Instance.game_user_id, productIDd, cost));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeBuyPlatforms));
	}
	#endregion

	/// <summary>
	/// 토큰 얻기 해석
	/// </summary>
	private void _XmlAnalyzeBuyPlatforms(string xmlString)
	{
		// _AnalyzeSimpleXml yields an enumerable of key/value pairs, read here as DictionaryEntry
		// items.
		var dataParamList = _AnalyzeSimpleXml(xmlString);

		// Every entry overwrites orderNumer, so the last entry's value wins; an empty reply leaves
		// the previous order number in place.
		foreach (DictionaryEntry objElem in dataParamList)
		{
			PlatformsUnity.Instance.orderNumer = objElem.Value.ToString();
		}
	}

	#endregion

	#region 확인유효_결제

	/// <summary>
	/// Public entry for payment validation; it always sends the DownJoy variant, whichever other
	/// platform methods exist below.
	/// </summary>
	public void RequestXmlCheckValidPaymentPlatforms(string orderNum)
	{
		RequestXmlCheckValidPaymentDownJoy(orderNum);
	}

	#region TENCENT
	/// <summary>
	/// 확인유효_결제
	/// </summary>
	/// <param name="orderNum">주문번호</param>
	private void RequestXmlCheckValidPaymentTENCENT(string orderNum)
	{
		// Validation requests differ from purchases in their call type, in transdata holding only
		// the order number, and in using _XmlAnalyzeCheckValidPaymentPlatforms for the reply.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(orderNum));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeCheckValidPaymentPlatforms));
	}
	#endregion

	#region 豌豆荚
	/// <summary>
	/// 확인유효_결제
	/// </summary>
	/// <param name="orderNum">주문번호</param>
	private void RequestXmlCheckValidPaymentWDJ(string orderNum)
	{
		// Identical to the TENCENT validation; the platform field is whatever
		// PlatformsUlti.PlatformName yields.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(orderNum));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeCheckValidPaymentPlatforms));
	}
	#endregion

	#region SNAIL
	/// <summary>
	/// 확인유효_결제
	/// </summary>
	/// <param name="orderNum">주문번호</param>
	private void RequestXmlCheckValidPaymentSNAIL(string orderNum)
	{
		// Identical layout to the other validations: order number as transdata, fresh salt and its
		// sign.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(orderNum));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeCheckValidPaymentPlatforms));
	}
	#endregion

	#region APPCHINA
	/// <summary>
	/// 확인유효_결제
	/// </summary>
	/// <param name="orderNum">주문번호</param>
	private void RequestXmlCheckValidPaymentAPPCHINA(string orderNum)
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(orderNum));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeCheckValidPaymentPlatforms));
	}
	#endregion

	#region DownJoy
	/// <summary>
	/// 확인유효_결제
	/// </summary>
	/// <param name="orderNum">주문번호</param>
	private void RequestXmlCheckValidPaymentDownJoy(string orderNum)
	{
		// Only if this check passes is m_ReceiveWaitTime raised to STUPID_DOWNJOY_BUY_WAIT_TIME; a
		// rejected call leaves the wait time as it was.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
			return;

		//DownJoy返回给游戏较慢，因此增加一个超时判断时间。
		m_ReceiveWaitTime = STUPID_DOWNJOY_BUY_WAIT_TIME;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(orderNum));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeCheckValidPaymentPlatforms));
	}
	#endregion
	#region 닷컴
	/// <summary>
	/// 확인유효_결제
	/// </summary>
	/// <param name="orderNum">주문번호</param>
	private void RequestXmlCheckValidPaymentND91(string orderNum)
	{
		// Same validation layout as TENCENT, sending the order number alone as transdata.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(orderNum));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeCheckValidPaymentPlatforms));
	}
	#endregion

	#region UC
    /// <summary>
    /// 확인유효_결제
    /// </summary>
    /// <param name="orderNum">주문번호</param>
    private void RequestXmlCheckValidPaymentUC(string orderNum)
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
            return;

        // 토큰 얻기
        string salt = PlatformsUlti.Str4Random();

        var paramList = new OrderedDictionary();
        {
            paramList.Add("game", "COINSAGA");
            paramList.Add("platform", PlatformsUlti.PlatformName);
            paramList.Add("transdata", PlatformsUlti.ToTransData(orderNum));
            paramList.Add("salt", salt);
            paramList.Add("sign", PlatformsUlti.DESSgin(salt));
        }

        var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeCheckValidPaymentPlatforms));
    }
    #endregion

    #region XIAOMI
	/// <summary>
	/// 확인유효_결제
	/// </summary>
	/// <param name="orderNum">주문번호</param>
	private void RequestXmlCheckValidPaymentXIAOMI(string orderNum)
	{
		// Same validation layout as the others; replies go through the shared
		// _XmlAnalyzeCheckValidPaymentPlatforms.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_VALIDPAYMENT_PLATFORMS))
			return;

		// 토큰 얻기
		string salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(orderNum));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		var xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeCheckValidPaymentPlatforms));
	}
	#endregion

	/// <summary>
	/// 확인유효_결제 해석
	/// </summary>
	private void _XmlAnalyzeCheckValidPaymentPlatforms(string xmlString)
	{
        // Reset to -1 first, so a reply lacking key 13, or carrying a result other than 0 or 1,
        // reports -1 rather than the previous call's outcome.
        PaymentResult = -1;
	    
		var dataParamList = _AnalyzeSimpleXml(xmlString);

		var isResult = -1;
		var thisDia = 0;

		// Entries are handled in enumeration order. Key 9 must come before key 13, because the key
		// 13 branch tests isResult, which is still -1 if key 9 has not been seen, and the key 13
		// value is then ignored.
		foreach (DictionaryEntry objElem in dataParamList)
		{
			// Equals(9) on the boxed key matches only an integer 9; a string key "9" would not
			// match.
			if (objElem.Key.Equals(9))
			{
				isResult = Convert.ToInt32(objElem.Value);
                // The raw result is also copied to PlatformsUnity.Instance.result, whether it is
                // 0, 1 or any other number the server sends.
                PlatformsUnity.Instance.result = isResult;
			}

			else if (objElem.Key.Equals(13))
			{
				// Result 0 is the success case; the key 13 value is taken as the player's dia
				// count.
				if (isResult == 0)
				{
                    Debug.Log("AAAAAPaySucessPlatformsUnity.Instance.orderNumer=" + PlatformsUnity.Instance.orderNumer);
                    // The success event is reported with the order number stored by
                    // _XmlAnalyzeBuyPlatforms before the dia value is converted, so a non-numeric
                    // key 13 value throws only after the event is logged.
                    TalkingDataManager.Get.OnBuySuccessMstone(PlatformsUnity.Instance.orderNumer);
				    thisDia = Convert.ToInt32(objElem.Value);
					// The server's number replaces the local dia total rather than adding to it; a
					// key 13 value of 250 sets dia to 250 whatever it was before.
					m_NetDataManager.playerData.dia = thisDia;
					PaymentResult = isResult;
				}
				else if (isResult == 1)
				{

				    // On result 1 the key 13 value is kept as failure text rather than parsed as a
				    // number.
				    PlatformsUnity.Instance.payFailString = objElem.Value.ToString();
					// While TryCallValidPaymentCnt is not above TRY_CALL_VALID_PAYMENT_LIMIT, the
					// result is -2 and the counter grows by one. With a limit of 3 and a count of
					// 3, the result is -2 and the count becomes 4, so the next failure reports 1.
					// Nothing in this method resets the counter.
					if (TRY_CALL_VALID_PAYMENT_LIMIT >= TryCallValidPaymentCnt)
					{
						PaymentResult = -2;
						TryCallValidPaymentCnt++;
					}
					else
						PaymentResult = isResult;
				}
			}
		}
	}
	#endregion

	#region 로그인
    
	#region 포길문
    /// <summary>
    /// Public login entry; it always sends the DownJoy login with PlatformsUnity.Instance.mID and
    /// token.
    /// </summary>
    public void RequestXmlLoginPlatforms()
    {
        RequestXmlLoginDownJoy(PlatformsUnity.Instance.mID, PlatformsUnity.Instance.token);
    }
	#endregion

	#region TENCENT
	/// <summary>
	/// 로그인
	/// </summary>
	private void RequestXmlLoginTENCENT(string openid, string pay_token, string pf, string pfkey, string access_token, string platform = "", string salt = "", string sign = "")
	{
		// Login requests share the purchase layout with the login call type. Any salt argument is
		// replaced by a fresh random value before signing, and the reply goes to
		// _XmlAnalyzeLoginPlatforms.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			// transdata carries the five TENCENT values in the order of the parameter list.
			paramList.Add("transdata", PlatformsUlti.ToTransData(openid, pay_token, pf, pfkey, access_token));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

        int userId = m_NetDataManager.playerData.userId;
        if (userId > 0)
        {
        }
		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
	}
	#endregion

	#region 豌豆荚
	/// <summary>
	/// 로그인
	/// </summary>
	private void RequestXmlLoginWDJ(string uid, string nick, string token, string platform = "", string salt = "", string sign = "")
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			// transdata packs uid, nickname and token in that order.
			paramList.Add("transdata", PlatformsUlti.ToTransData(uid, nick, token));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

        int userId = m_NetDataManager.playerData.userId;
        if (userId > 0)
        {
        }
		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
	}
	#endregion

	#region SNAIL
	/// <summary>
	/// 로그인
	/// </summary>
	private void RequestXmlLoginSNAIL(string sessionId, string uin, string platform = "", string salt = "", string sign = "")
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			// uin comes before sessionId in transdata, the reverse of their order in the parameter
			// list.
			paramList.Add("transdata", PlatformsUlti.ToTransData(uin, sessionId));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

        int userId = m_NetDataManager.playerData.userId;
        if (userId > 0)
        {
        }
		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
	}
	#endregion

	#region DownJoy
	/// <summary>
	/// 로그인
	/// </summary> 
	private void RequestXmlLoginDownJoy(string mid, string token, string platform = "", string salt = "", string sign = "")
	{
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			// transdata is the DownJoy member id followed by its token, the values
			// RequestXmlLoginPlatforms passes from PlatformsUnity.Instance.
			paramList.Add("transdata", PlatformsUlti.ToTransData(mid, token));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

        int userId = m_NetDataManager.playerData.userId;
        if (userId > 0)
        {
        }
		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
	}
	#endregion
	#region 닷컴
	/// <summary>
	/// 로그인
	/// </summary>
	private void RequestXmlLoginND91(string mid, string token, string platform = "", string salt = "", string sign = "")
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			// Only this login adds PlatformsUnity.Instance.userName to transdata, as the third
			// value after mid and token.
			paramList.Add("transdata", PlatformsUlti.ToTransData(mid, token, PlatformsUnity.Instance.userName));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		int userId = m_NetDataManager.playerData.userId;
		if (userId > 0)
		{
		}
		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
	}
	#endregion

	#region UC
    /// <summary>
    /// 로그인
    /// </summary>
    private void RequestXmlLoginUC(string sid, string platform = "", string salt = "", string sign = "")
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
            return;

        // 토큰 얻기
        salt = PlatformsUlti.Str4Random();

        var paramList = new OrderedDictionary();
        {
            paramList.Add("game", "COINSAGA");
            paramList.Add("platform", PlatformsUlti.PlatformName);
            // The UC session id is the only transdata value.
            paramList.Add("transdata", PlatformsUlti.ToTransData(sid));
            paramList.Add("salt", salt);
            paramList.Add("sign", PlatformsUlti.DESSgin(salt));
        }

        int userId = m_NetDataManager.playerData.userId;
        if (userId > 0)
        {
        }
        string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
    }
	#endregion

	#region XIAOMI
	/// <summary>
	/// 로그인
	/// </summary>
	private void RequestXmlLoginXIAOMI(string uId, string sessionId, string platform = "", string salt = "", string sign = "")
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			// transdata packs the user id followed by the session id.
			paramList.Add("transdata", PlatformsUlti.ToTransData(uId, sessionId));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}


		int userId = m_NetDataManager.playerData.userId;
		if (userId > 0)
		{
			// When a user id is already held, the current id and password are copied into the
			// backup fields before the request goes out, because a type 2 reply later overwrites
			// playerData.userId and password.
			m_NetDataManager.playerData.backupUserId = _GetUserID();
			m_NetDataManager.playerData.backupPassword = _GetUserPassword();
		}
		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
	}
	#endregion

	#region 360
	private void RequestXmlLoginQihoo360(string authCode, string platform = "", string salt = "", string sign = "")
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			// The authorization code is sent as the only transdata value.
			paramList.Add("transdata", PlatformsUlti.ToTransData(authCode));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		int userId = m_NetDataManager.playerData.userId;
		if (userId > 0)
		{
		}
		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
	}
	#endregion

	#region APPCHINA
	/// <summary>
	/// 로그인
	/// </summary>
	private void RequestXmlLoginAPPCHINA(string authCode, string platform = "", string salt = "", string sign = "")
	{
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			// transdata is built from PlatformsUnity.Instance.ticketId, not from the authCode
			// argument.
			paramList.Add("transdata", PlatformsUlti.ToTransData(PlatformsUnity.Instance.ticketId));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}

		int userId = m_NetDataManager.playerData.userId;
		if (userId > 0)
		{
		}
		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeLoginPlatforms));
	}
	#endregion

	private void _XmlAnalyzeLoginPlatforms(string xmlString)
	{
		// A reply that _IsBooleanFalse recognizes ends parsing with no state touched, leaving
		// login_id and loginResult as they were.
		if (_IsBooleanFalse(xmlString))
		{
		    return;
		}
	    
		var loginType = 0; // 유형 == 1 처음 신규등록,유형 == 2 재로그인
		var loginId = string.Empty;
		var password = string.Empty;
		var gameUserId = string.Empty;
		// Reads one row of four columns: login type, login id, password and game user id.
		object[,] ret = _AnalyzeArrayXml(xmlString, 4, false, 1);
		// The loop walks the columns in order so that a type of 0 can stop before the rest are
		// read; each column is read at most once.
		for (var i = 0; i < 4; i++)
		{
			if (i == 0) //타입 유무
			{
				// Type 0 breaks out and leaves id and password empty; Convert.ToInt32 throws a
				// FormatException if column 0 is not numeric.
				loginType = Convert.ToInt32(ret[0, 0].ToString());
				if (loginType == 0)
					break;
			}

			if (i == 1) // id 얻어옴
				loginId = ret[0, 1].ToString();

			if (i == 2) // password 낱아옴
				password = ret[0, 2].ToString();

			// The game user id is read only for type 2, the re-login case.
			if (i == 3 && loginType == 2) //재로그인인 경우 user_id 값을 저장
			    gameUserId = ret[0, 3].ToString();
		}

	    // login_id is assigned in every case past the early return, and becomes an empty string
	    // when the type is 0.
	    PlatformsUnity.Instance.login_id = loginId;
		// Type 1 with an id but no password sets loginResult to 0, the new-registration case. Type
		// 2 with both id and password sets it to 1. Any other combination leaves loginResult
		// unchanged, for example type 1 with a password present.
		if (loginType == 1 && !string.IsNullOrEmpty(loginId) && string.IsNullOrEmpty(password))
	    {
            PlatformsUnity.Instance.loginResult = 0;
	    }
        else if (loginType == 2 && !string.IsNullOrEmpty(loginId) && !string.IsNullOrEmpty(password))
        {
            PlatformsUnity.Instance.loginResult = 1;
            PlatformsUnity.Instance.login_passwd = password;
            PlatformsUnity.Instance.game_user_id = gameUserId;
			// Convert.ToInt32 throws a FormatException if the game user id column is empty or not
			// numeric, and by then loginResult, login_passwd and game_user_id have already been
			// set.
			m_NetDataManager.playerData.userId = Convert.ToInt32(gameUserId);
			m_NetDataManager.playerData.password = password;
        }
	    
    }
	#endregion

	#region 신규등록

	#region 포길문
    /// <summary>
    /// Public registration entry; it always sends the DownJoy registration, with
    /// PlatformsUnity.Instance.userName as the account and the entered name as the nickname.
    /// </summary>
    public void RequestXmlRegisterPlatforms(string inputName)
    {
        RequestXmlRegisterDownJoy(PlatformsUnity.Instance.userName, inputName);
    }
	#endregion

	#region TENCENT
	/// <summary>
	/// 신규등록
	/// </summary>
	private void RequestXmlRegisterTENCENT(string uid, string nickname, string platform = "", string salt = "", string sign = "")
	{
		// Registration requests use the register call type and hand the reply to
		// _XmlAnalyzeRegisterPlatforms; transdata is the account id followed by the chosen
		// nickname.
		if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
			return;

		// 토큰 얻기
		salt = PlatformsUlti.Str4Random();

		var paramList = new OrderedDictionary();
		{
			paramList.Add("game", "COINSAGA");
			paramList.Add("platform", PlatformsUlti.PlatformName);
			paramList.Add("transdata", PlatformsUlti.ToTransData(uid, nickname));
			paramList.Add("salt", salt);
			paramList.Add("sign", PlatformsUlti.DESSgin(salt));
		}


		string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
		StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeRegisterPlatforms));
	}
	#endregion

    #region 豌豆荚
    /// <summary>
    /// 신규등록
    /// </summary>
    private void RequestXmlRegisterWDJ(string uid, string nickname, string platform = "", string salt = "", string sign = "")
    {
        // Same registration layout as TENCENT: uid, then nickname, in transdata.
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
            return;

        // 토큰 얻기
        salt = PlatformsUlti.Str4Random();

        var paramList = new OrderedDictionary();
        {
            paramList.Add("game", "COINSAGA");
            paramList.Add("platform", PlatformsUlti.PlatformName);
            paramList.Add("transdata", PlatformsUlti.ToTransData(uid, nickname));
            paramList.Add("salt", salt);
            paramList.Add("sign", PlatformsUlti.DESSgin(salt));
        }


        string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeRegisterPlatforms));
    }
    #endregion

    #region SNAIL
    /// <summary>
    /// 신규등록
    /// </summary>
    private void RequestXmlRegisterSNAIL(string uid, string nickname, string platform = "", string salt = "", string sign = "")
    {
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
            return;

        // 토큰 얻기
        salt = PlatformsUlti.Str4Random();

        var paramList = new OrderedDictionary();
        {
            paramList.Add("game", "COINSAGA");
            paramList.Add("platform", PlatformsUlti.PlatformName);
            paramList.Add("transdata", PlatformsUlti.ToTransData(uid, nickname));
            paramList.Add("salt", salt);
            paramList.Add("sign", PlatformsUlti.DESSgin(salt));
        }


        string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeRegisterPlatforms));
    }
    #endregion

    #region DownJoy
    /// <summary>
    /// 신규등록
    /// </summary>
    private void RequestXmlRegisterDownJoy(string username, string nickname, string platform = "", string salt = "", string sign = "")
    {
        // The first transdata value is the platform user name that RequestXmlRegisterPlatforms
        // passes in, followed by the nickname.
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
            return;

        // 토큰 얻기
        salt = PlatformsUlti.Str4Random();

        var paramList = new OrderedDictionary();
        {
            paramList.Add("game", "COINSAGA");
            paramList.Add("platform", PlatformsUlti.PlatformName);
            paramList.Add("transdata", PlatformsUlti.ToTransData(username, nickname));
            paramList.Add("salt", salt);
            paramList.Add("sign", PlatformsUlti.DESSgin(salt));
        }


        string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeRegisterPlatforms));
    }
    #endregion
    #region 닷컴
    /// <summary>
    /// 신규등록
    /// </summary>
    private void RequestXmlRegisterND91(string username, string nickname, string platform = "", string salt = "", string sign = "")
    {
        // Builds the same username-and-nickname transdata as the DownJoy registration, with a
        // fresh salt and its sign.
        if (!_RequestXmlInitializeSetting(ENetworkCallType.eNETWORK_CALL_TYPE_LOGIN_REGISTER_PLATFORMS))
            return;

        // 토큰 얻기
        salt = PlatformsUlti.Str4Random();

        var paramList = new OrderedDictionary();
        {
            paramList.Add("game", "COINSAGA");
            paramList.Add("platform", PlatformsUlti.PlatformName);
            paramList.Add("transdata", PlatformsUlti.ToTransData(username, nickname));
            paramList.Add("salt", salt);
            paramList.Add("sign", PlatformsUlti.DESSgin(salt));
        }


        string xmlRequestString = _CreateXmlRpcRequest(paramList, SERVER_FUNC_NAME[(int)funcCallType]);
        StartCoroutine(_ConnectWaitServer(xmlRequestString, _XmlAnalyzeRegisterPlatforms));
    }
    #endregion
	#endregion

    #endregion
}
