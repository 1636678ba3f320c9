/*
 * Gathers static helpers for text, input, logging and transform hierarchies. The tag functions
 * share m_tagStringTable, indexed by ETagType, and m_TagToString. They fill _TEXT tags from
 * TextData.GetTextByID and user-name tags from DataManager's player data.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

public class Utility 
{
	static Utility()
	{
		
	}
	
	/// <summary>
	/// Digit 0 is the ones place. For 4321 and digit 2, mod is 1000, 4321 % 1000 = 321, div is 100,
	/// and the result is 3. A negative value gives a negative digit, because % keeps the dividend's
	/// sign.
	/// </summary>
	public static int GetDigitValue(int _value, int _digit)
	{
		int mod = 1;
		for(int i = 0; i < _digit+1; i++)
		{
			mod *= 10;
		}
		
		int temp = _value % mod;
		
		
		int div = 1;
		for(int i = 0; i < _digit; i++)
		{
			div *= 10;
		}
		
		int ret = temp / div;
		
		return ret;
	}
	
	public static string ConvertTagToString(string inText, string replaceText, ETagType type = ETagType.eTAG_STRING, int index = 0)
	{
		string ret = inText;
		int startPos = 0;
		
		if(m_tagStringTable.Length <= (int)type ||
			index < 0 || 
			string.IsNullOrEmpty(inText))
		{
			return inText;
		}
		
		string typeStr = m_tagStringTable[(int)type];

		// Each match lowers index and moves startPos past the tag. Afterwards startPos is the end
		// of occurrence number index (0-based), or -1 if the text has too few occurrences, and
		// then the text is returned unchanged.
		do 
		{
			int pos = inText.IndexOf(typeStr, startPos);
			if(pos >= 0)
			{
				index--;
				startPos = pos + typeStr.Length;
			}
			else
			{
				index = -1;
				startPos = -1;
			}
		}
		while(index >= 0);
		
		
		
		if(startPos >= 0)
		{
			switch((ETagType)type)
			{
			case ETagType.eTAG_STRING:
				ret = inText.Substring(0, startPos - typeStr.Length) + replaceText + inText.Substring(startPos, inText.Length-startPos);
				break;
				
			case ETagType.eTAG_USERNAME:
				ret = inText.Substring(0, startPos - typeStr.Length) +
					DataManager.Instance().playerData.userName +
					inText.Substring(startPos, inText.Length-startPos);
				break;
			case ETagType.eTAG_INSERT_TEXT:
				// For _TEXT the tag runs through the next underscore, e.g. "_TEXT12_" gives numStr
				// "12". Without a closing underscore the text stays unchanged.
				int endPos = inText.IndexOf("_", startPos);
				if(endPos >= 0)
				{
					string tag = inText.Substring(startPos-typeStr.Length, endPos - (startPos-typeStr.Length-1));
					string numStr = tag.Substring(typeStr.Length,tag.Length-typeStr.Length-1);
					int    num0   = int.Parse( numStr );

					string insertText = TextData.GetTextByID(num0);
					ret = inText.Substring(0, startPos - typeStr.Length) +
						insertText +
						inText.Substring(startPos-typeStr.Length+tag.Length, inText.Length-(startPos-typeStr.Length+tag.Length));
				}
				break;
			default:
				ret = inText;
				break;
			}
		}
		else
		{
			ret = inText;
		}
		
		return ret;
	}
	
	/**
	 * 文字列の中の「_XXX_」を自動で置換
	 */
	public static string ConvertTagAuto(string inText)
	{
		// Walks underscore pairs from left to right. Known tags are handled by type, other tags
		// containing "_TEXT" are filled from TextData, and anything else logs an error and stops.
		// After a replacement the search restarts at the same startPos, so inserted text is
		// scanned again.
		string ret;
		int	   startPos = 0;
		int    foundPos = 0;
		
		if(string.IsNullOrEmpty(inText))
		{
			return inText;
		}
		
		ret = inText;
		while(foundPos >= 0)
		{
			foundPos = ret.IndexOf("_", startPos);
			if(foundPos >= 0)
			{
				int foundPos2 = ret.IndexOf("_", foundPos+1);
				if(foundPos2 >= 0)
				{
					string tagStr = ret.Substring(foundPos, foundPos2 - foundPos + 1);

					ETagType eTag = ETagType.eTAG_STRING;
					try
					{
						eTag = m_TagToString[tagStr];
					}
					catch
					{
						string strTag = "_TEXT";
						if(tagStr.Contains(strTag))
						{
							string numStr = tagStr.Substring(strTag.Length,tagStr.Length-strTag.Length-1);
							int    num0   = int.Parse( numStr );

							string insertText = TextData.GetTextByID(num0);
							ret = ret.Replace(tagStr, insertText);
						}
						else
						{
							Debug.LogError("Utility.ConvertTagAuto : Tag Error : " + inText);
							break;
						}
						continue;
					}

					
					switch(eTag)
					{
					case ETagType.eTAG_STRING:
						break;
						
					case ETagType.eTAG_USERNAME:
						ret = ret.Replace(tagStr, DataManager.Instance().playerData.userName);
						continue;
					}
					
					// "_STRING_" is left in place, and the search resumes after its closing
					// underscore.
					startPos = foundPos2+1;
				}
				else
				{
					Debug.LogError("Utility.ConvertTagAuto : Tag Error : " + inText);
					break;
				}
			}
		}
		
		return ret;
	}
	
	public static string EntityEncode(string inText)
	{
		if(string.IsNullOrEmpty(inText))
		{
			return inText;
		}
		string ret = inText;
		// "&" is replaced first so the ampersands of later entities are not escaped again.
		// Decoding undoes "&amp;" last, so "&amp;lt;" becomes "&lt;" and not "<".
		ret = ret.Replace("&", "&amp;");
		ret = ret.Replace("<", "&lt;");
		ret = ret.Replace(">", "&gt;");
		ret = ret.Replace("'", "&apos;");
		ret = ret.Replace("\"", "&quot;");
		return ret;
	}
	
	public static string EntityDecode(string inText)
	{
		if(string.IsNullOrEmpty(inText))
		{
			return inText;
		}
		string ret = inText;
		ret = ret.Replace("&quot;", "\"");
		ret = ret.Replace("&apos;", "'");
		ret = ret.Replace("&gt;", ">");
		ret = ret.Replace("&lt;", "<");
		ret = ret.Replace("&amp;", "&");
		return ret;
	}

	public static string GetLoginTimeText(int loginTime)
	{
		string ret = string.Empty;

		// Below 60 the value is shown as is, below 1440 divided by 60, and otherwise divided by
		// 1440, each with its own suffix text. E.g. 150 gives "2" followed by text 200055, with
		// the remainder dropped.
		if(loginTime < 60)
		{
			ret = loginTime.ToString() + TextData.GetTextByID(200054);
		}
		// 時間表記
		else if(loginTime < (60 * 24))
		{
			ret = (loginTime / 60).ToString() + TextData.GetTextByID(200055);
		}
		// 日表記
		else
		{
			ret = (loginTime / (60 * 24)).ToString() + TextData.GetTextByID(200056);
		}
		return ret;
	}

	public static void FoxPluginSendLtv(int id)
	{
	}

	public static bool PushBackButton()
	{
        // Checking m_fCount reports the key at most once per frame even with several callers.
        // While a tutorial manager exists the result is false.
        if(Input.GetKeyDown(KeyCode.Escape) && 
			Time.frameCount != m_fCount)
		{
            if (DataManager.Instance() == null || DataManager.Instance().tutorialManager == null)
            {
                m_fCount = Time.frameCount;
                return true;
            }
		}
		return false;
	}

	private static int m_productIdx = 0;
	
	private static int m_fCount = 0;
	
	
	private static string[] m_tagStringTable =
	{
		"_STRING_",
		"_USERNAME_",
		"_TEXT",
	};
	
	private static Dictionary<string, ETagType> m_TagToString = new Dictionary<string, ETagType>()
	{
		{"_STRING_"		, ETagType.eTAG_STRING},
		{"_USERNAME_"	, ETagType.eTAG_USERNAME},
	};

	public static void Log(string msg)
	{
		jc.CallStatic<int>("i","UnityApp",msg);
	}
	
	private static AndroidJavaClass jc = new AndroidJavaClass("android.util.Log");
	
	public static void LogTime(long ts, long te, string str="")
	{
		long diff = te - ts;
		
		// The difference is logged divided by 10,000,000 only when it exceeds 1,000,000, e.g.
		// 5,000,000 logs 0.5.
		if (diff > 1000000)
		{
			Log((diff/10000000.0f).ToString() + ":" +  str);
		}
		
	}

	public static void FoxPluginSendConversion(string jump_url)
	{
		GreeAdsReward.setAppInfo("YOUR_APP_ID", "YOUR_APP_KEY", false);
		GreeAdsReward.sendAction("YOUR_CAMPAIGN_ID", "install", "coinsaga://");
	}

	public static void FoxPluginSendStartSession()
	{
		if (Time.time <= 0)
		{
			return;
		}
	}

	public static int ConvertStringToInt(string inText)
	{
		int ret = 0;
		
		// A failed TryParse leaves ret at 0, which is returned after the log and assert.
		if(false == int.TryParse(inText, out ret))
		{
			Debug.Log(inText);
			DebugCommon.Assert(false, null);
		}
		
		return ret;
	}

	public static int Clamp(int v, int min, int max)
	{
		return Math.Min(Math.Max(v, min), max);
	}

	public static GameObject FindChild(GameObject root, string name)
	{
		Transform trans = root.transform;
		if ( trans )
		{
			Transform target = FindChild( trans, name );
			if ( target )
				return target.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Searches depth-first and checks each child before its own descendants. Earlier siblings'
	/// subtrees come before later siblings, and parent itself is never compared.
	/// </summary>
	public static Transform FindChild(Transform parent, string name)
	{
		for ( int iLoop = 0; iLoop < parent.childCount; ++iLoop )
		{
			Transform trans = parent.GetChild( iLoop );
			if ( trans )
			{
				if ( trans.name == name )
					return trans;
				Transform target = FindChild( trans, name );
				if ( target )
					return target;
			}
		}
		return null;
	}

}
