/*
 * Handles the server calls behind the my page and quests: it parses the my-page index response and
 * runs the stage list, co-op list, quest start, continue, jackpot and review-stone exchanges. Each
 * public Request method calls _RequestXmlInitializeSetting and stops if it returns false.
 * Otherwise it builds an OrderedDictionary of userID, password and call-specific fields, turns it
 * into a request with the server function name looked up by funcCallType, and starts
 * _ConnectWaitServer with the matching private _XmlAnalyze handler. The handlers read fixed column
 * positions from the parsed arrays and write into m_NetDataManager and the MenuManager or
 * ResultManager singletons. Some state carries from one call to a later one: m_PlayStageID is set
 * by the co-op request and sent by the jackpot request, m_OneTimeToken is created on first need
 * and reused by start, continue and jackpot, and m_GeneralVal[0] passes callFrom from the quest
 * start request to its handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Specialized;

// 通信用
public partial class AppNetworkManager : MonoBehaviour
{
	// --------------------------------------------------------
	// private メンバ関数
	
	// --------------------------------------------------------
	// MyPageに入って、Indexした情報を取得
	private void _XmlAnalyzeMyPage( string xmlString )
	{
		// i and j are shared by all loops in this method; where j is set in a loop header it
		// caches the row count of the array being walked.
		int i = 0;
		int j = 0;
		
		// インデックスのカウント用
		int idxCnt = 1;

		// The index record is read by column position, so the 15 columns below must arrive in
		// exactly this order.
		object[,] indexArray = this._AnalyzeArrayXml( xmlString, 15, false );
		
		// Each row overwrites the same player fields, so only the last row's values remain. The
		// exceptions are coin, which is added to, and the friend limit, which is adjusted relative
		// to the current value.
		for( i = 0; i < indexArray.GetLength(0); i++ )
		{
			int recvBoxNum = Convert.ToInt32( indexArray[i, 0] );
			
			// InvariantCulture makes '.' the decimal separator whatever the device locale is, so a
			// value like "1.5" parses the same everywhere.
			float jackpotNum = (float)Convert.ToDouble( indexArray[i, 1], System.Globalization.CultureInfo.InvariantCulture );
			float socialJackpotNum = (float)Convert.ToDouble( indexArray[i, 2], System.Globalization.CultureInfo.InvariantCulture );
			
			// バナー画像保存が変わるまで取っておく
			string smallBannerURL = indexArray[i, 3].ToString();
			string largeBannerURL = indexArray[i, 4].ToString();
			
			int friendPoint = Convert.ToInt32( indexArray[i, 5] );
			int friend = Convert.ToInt32( indexArray[i, 6] );
			int friendMax = Convert.ToInt32( indexArray[i, 7] );
			int oldFriendMax = Convert.ToInt32( indexArray[i, 8] );
			
			int friendApplyNum = Convert.ToInt32( indexArray[i, 9] );
			
			string headerMessage = indexArray[i, 10].ToString();
			
			int coinNum = Convert.ToInt32( indexArray[i, 11] );
			int levelMax = Convert.ToInt32( indexArray[i, 12] );
			
			int mailData = Convert.ToInt32( indexArray[i, 13] );
			int gachaFlag = Convert.ToInt32( indexArray[i, 14] );
			

			// 受け取り箱の個数
			m_NetDataManager.playerData.recieveBoxNum = recvBoxNum;
			// 大当たり率
			m_NetDataManager.jackpotData.jackpotNum = jackpotNum;
			m_NetDataManager.jackpotData.socialJackpotNum = socialJackpotNum;
			
			// バナー情報
			m_NetDataManager.infoDataManager.smallBannerData.url = smallBannerURL;
			m_NetDataManager.infoDataManager.largeBannerData.url = largeBannerURL;
			
			m_NetDataManager.playerData.friendPoint = friendPoint;
			m_NetDataManager.playerData.friend = friend;
			
			// Friendの拡張枠の分だけ増やしておく
			int def = friendMax - m_NetDataManager.playerData.friendMax;
			// The server's friendMax is passed on as the difference from the local value. For
			// example, a local 30 and a server 35 give AddFriendMax(5), and a server value below
			// the local one gives a negative step.
			m_NetDataManager.playerData.AddFriendMax( def );
			m_NetDataManager.playerData.friendOldMax = oldFriendMax;
			m_NetDataManager.playerData.CalcParam( true );
			
			// フレンド申請の件数
			m_NetDataManager.playerData.friendApplyNum = friendApplyNum;
			
			// ヘッダーの情報
			if( headerMessage.CompareTo("nothing") == 0 )
			{
				// The server sends the literal text "nothing" when there is no header message, and
				// it is stored as an empty string instead of being shown.
				m_NetDataManager.infoDataManager.headerMessage = string.Empty;
			}else
			{
				m_NetDataManager.infoDataManager.headerMessage = headerMessage;		
			}

			// coinNum is added to the current coin count, not assigned, so processing the same
			// response twice would add it twice.
			m_NetDataManager.playerData.coin += coinNum;
			
			m_NetDataManager.playerData.levelMax = levelMax;

			// Only mailData == 2 closes the invite feature; every other value, including 0, leaves
			// it open.
			m_NetDataManager.playerData.isInviteOpen = (mailData==2)?false:true;

			//ログインガチャがあるかどうか
			m_NetDataManager.playerData.isAbleLoginGacha = gachaFlag == 1 ? true : false;
			
		}

		// バナーの取得
		// データがあるかどうか
		if( _IsAnalyzeNullXmlArray(xmlString, 2) == false )
		{
			// The banner section has 4 columns. idxCnt starts at 1 and grows only when an optional
			// section is present, so the index passed to each later section depends on how many
			// earlier sections existed.
			object[,] infoArray = this._AnalyzeArrayXml2( xmlString, 4, true, idxCnt);// ここから追加
			idxCnt++;
			
			//trailItemクリーン
			if(MenuManager.Instance() != null)MenuManager.Instance().myPage.topBannerData = new BannerData();
			
			// The banner list is emptied before it is refilled, so a response whose rows all have
			// ID 0 leaves no banners at all.
			m_NetDataManager.infoDataManager.InitBannerData();
			for( i = 0, j = infoArray.GetLength(0); i < j; i++ )
			{
				int bannerID = Convert.ToInt32( infoArray[i, 0] );
				int linkType = Convert.ToInt32( infoArray[i, 1] );
				int linkInfoId = Convert.ToInt32( infoArray[i, 2] );
				int itemType = Convert.ToInt32( infoArray[i, 3] );
				
				// Rows with banner ID 0 are placeholders and are dropped.
				if( bannerID == 0 )
				{
					continue;
				}
				
				var bData = new BannerData();
				// A positive ID becomes a sprite name with an "s" prefix, for example 12 becomes
				// "s12". A negative ID gives a null sprite name, but the row is still used.
				bData.spriteName = ((bannerID>0)?"s" + bannerID:null);
				bData.linkType = (InfoData.EInfoLinkType)linkType;
				bData.linkInfoID = linkInfoId;
				
				//item判定
				if( itemType == 100 )
				{
					// A row with item type 100 becomes the my-page top banner and does not go into
					// the banner list. If several such rows arrive, the last one wins.
					if(MenuManager.Instance() != null)MenuManager.Instance().myPage.topBannerData = bData;
					continue;
				}
				m_NetDataManager.infoDataManager.AddBannerData( bData );
			}
			
		}else
		{
			// With no banner section, both the top banner and the banner list are reset, so stale
			// banners from an earlier response do not remain.
			if(MenuManager.Instance() != null)MenuManager.Instance().myPage.topBannerData = new BannerData();
			m_NetDataManager.infoDataManager.InitBannerData();
		}
		
		// ニュース情報の取得
		// データがあるかどうか
		if( _IsAnalyzeNullXmlArray(xmlString, 3) == false )
		{
			// News rows have 2 columns: title and link type.
			object[,] newsInfoArray = this._AnalyzeArrayXml2( xmlString, 2, true, idxCnt);
			idxCnt++;
			
			// News timestamps come from the device clock at parse time, not from the server, and
			// all entries share the same moment.
			System.DateTime now = DateTime.Now;
			
			int newsInfoMaxNum = newsInfoArray.GetLength(0);
			NewInfoData[] newInfoDataArr = new NewInfoData[newsInfoMaxNum];
			
			// 構造体なのインスタンスを生成する
			for( i = 0; i < newsInfoArray.GetLength(0); i++ )
			{
				string title = newsInfoArray[i, 0].ToString();
				int linkType = Convert.ToInt32( newsInfoArray[i, 1] );
				
				newInfoDataArr[i] = new NewInfoData();
				
				newInfoDataArr[i].year = now.Year;
				newInfoDataArr[i].month = now.Month;
				newInfoDataArr[i].day = now.Day;
				newInfoDataArr[i].hour = now.Hour;
				newInfoDataArr[i].minute = now.Minute;
				newInfoDataArr[i].second = now.Second;
				
				newInfoDataArr[i].title = title;				
				newInfoDataArr[i].linkType = (InfoData.EInfoLinkType)linkType;
			}
			
			m_NetDataManager.infoDataManager.SetNewInfoData( newInfoDataArr );
		}else
		{
			// With no news section, five blank entries are stored instead of an empty array, so
			// whatever reads the news data always receives five slots.
			NewInfoData[] newInfoDataArr = new NewInfoData[5];
			for( i = 0; i < 5; i++ )
			{
				// 構造体なのインスタンスを生成する
				newInfoDataArr[i] = new NewInfoData();
			}
			
			m_NetDataManager.infoDataManager.SetNewInfoData( newInfoDataArr );
		}
		
		// お知らせ情報の取得
		// データがあるかどうか
		if( _IsAnalyzeNullXmlArray(xmlString, 4) == false )
		{
			// Notice rows have 13 columns. Column 4, the start time, is read further down, after
			// columns 5 to 8.
			object[,] manageInfoArray = this._AnalyzeArrayXml2( xmlString, 13, true, idxCnt);
			idxCnt++;
			
			int manageInfoMaxNum = manageInfoArray.GetLength(0);
			ManageInfoData[] manageInfoDataArr = new ManageInfoData[manageInfoMaxNum];
			
			// 構造体なのインスタンスを生成する
			for( i = 0; i < manageInfoArray.GetLength(0); i++ )
			{
				int uniqueId = Convert.ToInt32( manageInfoArray[i, 0] );
				
				string title = manageInfoArray[i, 1].ToString();
				string message = manageInfoArray[i, 2].ToString();
				string startDate = manageInfoArray[i,3].ToString();
				
				int linkType = Convert.ToInt32( manageInfoArray[i, 5] );
				int linkImageFlag = Convert.ToInt32( manageInfoArray[i, 6] );
				//画像のリンクtype追加
				
				int dataType = Convert.ToInt32(manageInfoArray[i, 7]);
				
				int alignType = Convert.ToInt32(manageInfoArray[i, 8]);
				
				string startTime = manageInfoArray[i, 4].ToString();

				int priority = Convert.ToInt32( manageInfoArray[i, 9] );
				
				//お知らせポップアップ表示して良いかどうか
				int popupFlag = Convert.ToInt32(manageInfoArray[i,10]);
							
				//cardListから画像を取得して表示するのに使うのでキャラクターIDを置いておく
				int cardId = Convert.ToInt32(manageInfoArray[i,11]);
				
				int bannerId = Convert.ToInt32(manageInfoArray[i,12]);
				
				
				
				manageInfoDataArr[i] = new ManageInfoData();
				//年月日を分割・指定する
				string[] ymds = startDate.Split(new char[]{'-'});
				string[] hmss = startTime.Split(new char[]{':'});
				
				manageInfoDataArr[i].title = title;
				
				int parseIntValue = 0;
				if( int.TryParse( ymds[0], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				manageInfoDataArr[i].year = parseIntValue;
				if( int.TryParse( ymds[1], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				manageInfoDataArr[i].month = parseIntValue;
				if( int.TryParse( ymds[2], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				manageInfoDataArr[i].day = parseIntValue;
				if( int.TryParse( hmss[0], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				manageInfoDataArr[i].hour = parseIntValue;
				if( int.TryParse( hmss[1], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				manageInfoDataArr[i].minute = parseIntValue;
				if( int.TryParse( hmss[2], out parseIntValue) == false )
				{
					DebugCommon.Assert(false);
				}
				manageInfoDataArr[i].second = parseIntValue;
				manageInfoDataArr[i].priority = priority;
				
				manageInfoDataArr[i].linkType = (InfoData.EInfoLinkType)linkType;
				manageInfoDataArr[i].uniqueId = uniqueId;
				manageInfoDataArr[i].message = message;
				
				// A non-zero image flag becomes a sprite name with an "l" prefix, for example 7
				// becomes "l7". Zero means no link image (null).
				manageInfoDataArr[i].linkSpriteName = ((linkImageFlag!=0)?"l"+linkImageFlag.ToString():null);
				
				manageInfoDataArr[i].dataType = (ManageInfoData.EInfoDataType)dataType;
				
				manageInfoDataArr[i].alignType = (ManageInfoData.EInfoAlignType)alignType;
				
				//priority
				manageInfoDataArr[i].priority = priority;
				
				//お知らせポップアップflag
				manageInfoDataArr[i].popupFlag = popupFlag == 1 ? true : false;
								
				//cardId
				manageInfoDataArr[i].cardId = cardId;
				
				//bannerId
				manageInfoDataArr[i].bannerData.spriteName = ((bannerId>0)?"l"+bannerId.ToString():null);
			}
			
			// This section has no else branch, so when the notice section is absent, whatever
			// notice data was stored earlier is kept.
			m_NetDataManager.infoDataManager.SetManageInfoData( manageInfoDataArr );
		}
		
		// フレンド情報の取得
		// データがあるかどうか
		if( _IsAnalyzeNullXmlArray(xmlString, 5) == false )
		{
			// Friend notice rows have 10 columns. The date is in column 4 and the time in column 5
			// here, unlike the notice section above.
			object[,] friendInfoArray = this._AnalyzeArrayXml2( xmlString, 10, true, idxCnt);
			idxCnt++;
			
			int friendInfoMaxNum = friendInfoArray.GetLength(0);
			FriendInfoData[] friendInfoDataArr = new FriendInfoData[friendInfoMaxNum];
			
			// 構造体なのインスタンスを生成する
			for( i = 0; i < friendInfoMaxNum; i++ )
			{
				int uniqueId = Convert.ToInt32( friendInfoArray[i, 0] );
				
				string title = friendInfoArray[i, 1].ToString();
				int categoryType = Convert.ToInt32( friendInfoArray[i, 2] );
				
				int priority = Convert.ToInt32( friendInfoArray[i, 3] );
				
				string startDate = friendInfoArray[i,4].ToString();
				
				string startTime = friendInfoArray[i, 5].ToString();
				
				int cardId = Convert.ToInt32(friendInfoArray[i,6]);
				int cardLevel = Convert.ToInt32(friendInfoArray[i,7]);
				int skillLevel = Convert.ToInt32(friendInfoArray[i,8]);
				int skillExp = Convert.ToInt32(friendInfoArray[i,9]);
				
				friendInfoDataArr[i] = new FriendInfoData();
				//年月日を分割・指定する
				string[] ymds = startDate.Split(new char[]{'-'});
				// The same "-" and ":" formats and the same parse-or-0 behaviour apply as for
				// notices.
				string[] hmss = startTime.Split(new char[]{':'});
				
				friendInfoDataArr[i].title = title;
				
				int parseIntValue = 0;
				if( int.TryParse( ymds[0], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				friendInfoDataArr[i].year = parseIntValue;
				if( int.TryParse( ymds[1], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				friendInfoDataArr[i].month = parseIntValue;
				if( int.TryParse( ymds[2], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				friendInfoDataArr[i].day = parseIntValue;
				if( int.TryParse( hmss[0], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				friendInfoDataArr[i].hour = parseIntValue;
				if( int.TryParse( hmss[1], out parseIntValue ) == false )
				{
					DebugCommon.Assert(false);
				}
				friendInfoDataArr[i].minute = parseIntValue;
				if( int.TryParse( hmss[2], out parseIntValue) == false )
				{
					DebugCommon.Assert(false);
				}
				friendInfoDataArr[i].second = parseIntValue;
				friendInfoDataArr[i].priority = priority;
				
				friendInfoDataArr[i].uniqueId = uniqueId;
				friendInfoDataArr[i].categoryType = (FriendInfoData.ECategoryType)categoryType;
				
				friendInfoDataArr[i].cardId = cardId;
				friendInfoDataArr[i].cardLevel = cardLevel;
				friendInfoDataArr[i].skillLevel = skillLevel;
				friendInfoDataArr[i].skillExp = skillExp;
				
			}
			
			// As with notices, a missing friend section leaves the previously stored friend data
			// in place.
			m_NetDataManager.infoDataManager.SetFriendInfoData( friendInfoDataArr );
		}
		
		// バージョンチェック実施に関するデータの取得
		// データがあるかどうか
		if( _IsAnalyzeNullXmlArray(xmlString, 6) == false )
		{
			int i6 = 0;
			int j6 = 0;

			// The local version string is the baseline, and nextVersion starts equal to it.
			string mineVersion = m_NetDataManager.appVersion;
			
			int result = 0;
			
			// 変更予定のバージョンの値
			string nextVersion = mineVersion;
			string gotVersion = string.Empty;
			string moveURL = string.Empty;
			
			// Each version row has 3 columns: version string, status code and a URL or text passed
			// on when result is 2.
			object[,] indexArray6 = this._AnalyzeArrayXml2( xmlString, 3, true, idxCnt);
			idxCnt++;
			
			// gotVersion and moveURL are overwritten by every row, but result changes only when a
			// branch sets it. The final decision therefore comes from the last row that set
			// result, while the strings come from the last row.
			for( i6 = 0, j6 = indexArray6.GetLength(0); i6 < j6; i6++ )
			{
				gotVersion = indexArray6[i6, 0].ToString();
				int status = Convert.ToInt32( indexArray6[i6, 1] );
				moveURL = indexArray6[i6, 2].ToString();
				
				// バージョンには全角の".00"があるので、.で分ける
				string[] mVersionArray = mineVersion.Split(new char[]{'.'});
				string[] gVersionArray = gotVersion.Split(new char[]{'.'});
				
				// status is read as three decimal digits, each tested for parity. For example, 11
				// gives bit1 = 0, bit2 = 1 and bit3 = 1, which selects the update branch. 110
				// gives bits 1, 1, 0. A digit of 2 behaves like 0.
				int bit1 = ( status / 100 ) % 2;
				int bit2 = ( status / 10 ) % 2;
				int bit3 = ( status / 1 ) % 2;
				
				// アップデート
				if( bit1 == 0 )
				{
					// An even hundreds digit selects result 1, the forced-update path.
					result = 1;
					
					// 修正バージョンだけ違うよ時はマイバージョンのままで更新しないのだ
					if( gVersionArray.Length >= 4 )
					{
						// The server version's first two parts are combined with the local third
						// part, so the server string needs at least two dot-separated parts and
						// the local one at least three, or the indexing throws.
						nextVersion = gVersionArray[0] + "." + gVersionArray[1] + "." + mVersionArray[2] + "." + gVersionArray[3];
					}else
					{
						nextVersion = gVersionArray[0] + "." + gVersionArray[1] + "." + mVersionArray[2] + ".00";
					}
					
				}else if( bit2 == 0 )
				{
					// アプリ版のアップデートのお知らせ
					result = 2;
					
					nextVersion = gotVersion;
					
				}else if( bit3 == 0 )
				{
					// とりまアプリ版だからとりえずナシ。そして本来はここでのチェックに行かない気がする
					
					if( gVersionArray.Length < 4 )
					{
						// In the last-digit case, result becomes 2 only when the server version
						// has fewer than four dot-separated parts.
						result = 2;
						
						string tmpNextVersion = gotVersion;
						gotVersion = tmpNextVersion;
					}
					
				}
			}
			
			// 結果に応じて処理を変える
			switch(result)
			{
			case 0:
				// なんもしない
				break;
			case 1:
				// For result 1 the connect dialog is closed and the call is marked as failed
				// through connectSuccess. m_VersionUpdate is raised for code elsewhere to act on.
				// Parsing still continues with the panel data below.
				ConnectDialog.Instance().ConnectEnd();
				
				// サーバとの通信が失敗した扱いにしとく
				connectSuccess = false;

				m_VersionUpdate = true;
				break;
				
			case 2:
				// For result 2 the row text is handed to _StringAnalyzeTextData, and the server's
				// version string replaces the local appVersion.
				this._StringAnalyzeTextData(moveURL);
				m_NetDataManager.appVersion = gotVersion;
				
				break;
			}

		}

		//メニューパネルのボタン情報を初期化する
		if( MenuManager.Instance() )MenuManager.Instance().myPage.InitPanelButtonData();
		
		//topパネル情報(追加ボタン)
		string xmlTopString = XmlRpcAnalyze.GetArrayString( xmlString, 0);
		// Top panel data is located at fixed position 6 inside the response's first array. It does
		// not depend on idxCnt or on which optional sections were present.
		xmlTopString = XmlRpcAnalyze.GetArrayString( xmlTopString, 6);
		if( xmlTopString != null )
		{
			// Each top button row has 2 columns, priority and status. The last two SetParam
			// arguments are always passed as 0.
			object[,] indexTopArray = XmlRpcAnalyze.GetValueFromArrayString( xmlTopString, 2);
			idxCnt++;

			for( i = 0, j = indexTopArray.GetLength(0); i < j; i++ )
			{
				int topPriority = Convert.ToInt32( indexTopArray[i, 0] );
				int topStatus = Convert.ToInt32( indexTopArray[i, 1] );
				
				if( MenuManager.Instance() )
				{
					//topパネルのボタン情報を生成
					var bd = new PanelButtonData();
					bd.SetParam(topPriority,topStatus,0,0);
					MenuManager.Instance().myPage.AddPanelButtonData( bd );
				}
			}
		}
		
		//sidパネル情報(追加ボタン)
		string xmlSidString = XmlRpcAnalyze.GetArrayString( xmlString, 0);
		// Side panel data is at fixed position 7. These buttons go into the same list as the top
		// buttons, which InitPanelButtonData emptied just before.
		xmlSidString = XmlRpcAnalyze.GetArrayString( xmlSidString, 7);
		if( xmlSidString != null )
		{
			
			object[,] indexSidArray = XmlRpcAnalyze.GetValueFromArrayString( xmlSidString, 2);
			idxCnt++;

			for( i = 0, j = indexSidArray.GetLength(0); i < j; i++ )
			{
				int sidPriority = Convert.ToInt32( indexSidArray[i, 0] );
				int sidStatus = Convert.ToInt32( indexSidArray[i, 1] );
				
				if( MenuManager.Instance() != null )
				{
					//sidパネルのボタン情報を生成
					var bd = new PanelButtonData();
					bd.SetParam(sidPriority,sidStatus,0,0);
					MenuManager.Instance().myPage.AddPanelButtonData( bd );
				}
			}
		}
		
		//ガチャ情報
		string xmlGachaString = XmlRpcAnalyze.GetArrayString( xmlString, 0);
		// The gacha panel is at fixed position 8, with 6 columns per row.
		xmlGachaString = XmlRpcAnalyze.GetArrayString( xmlGachaString, 8);
		if( xmlGachaString != null )
		{
			object[,] indexGachaArray = XmlRpcAnalyze.GetValueFromArrayString( xmlGachaString, 6);
			idxCnt++;
			
			for( i = 0, j = indexGachaArray.GetLength(0); i < j; i++ )
			{
				// ifに入っているって事はガチャがある
				
				// ここに入ったら、情報を記録する
				int id = Convert.ToInt32( indexGachaArray[i, 0] );
				int clearType = Convert.ToInt32( indexGachaArray[i, 1] );
				int leftPoint = Convert.ToInt32( indexGachaArray[i, 2] );
				int panelNo = Convert.ToInt32( indexGachaArray[i, 3] );
				
				string gachaPeriod = indexGachaArray[i, 4].ToString();
				string gachaImageURL = indexGachaArray[i, 5].ToString();				
				
				if( MenuManager.Instance() ) 
				{
					var bd = new PanelButtonData();
					// Each row replaces gachaPanelButtonData with a new object, so only the last
					// row is kept.
					MenuManager.Instance().myPage.gachaPanelButtonData = bd;
					MenuManager.Instance().myPage.gachaPanelButtonData.SetParam( id, clearType, 0, 0);
					// clearType is passed to SetParam and is then also assigned directly as the
					// enum value.
					MenuManager.Instance().myPage.gachaPanelButtonData.clearType = (PanelButtonData.EClearType)clearType;
					MenuManager.Instance().myPage.gachaPanelButtonData.leftPoint = leftPoint;
					MenuManager.Instance().myPage.gachaPanelButtonData.panelNo = panelNo;
					MenuManager.Instance().myPage.gachaPanelButtonData.period = gachaPeriod;
					MenuManager.Instance().myPage.gachaPanelButtonData.pictURL = gachaImageURL;
				}
				
			}
		}else
		{
			// This branch clears the gacha panel data, with the same null check used elsewhere.
			if( MenuManager.Instance() != null )MenuManager.Instance().myPage.gachaPanelButtonData = null;
		}
		
		//========================0926
		//要らなくなった報酬をデリートする
		SaveDataList.DeletePlayerReward();
		//========================0926
		
	}
	
	// --------------------------------------------------------
	// サーバのクエスト階層情報を取得
	public void RequestXmlQuestStage( int[] stageIDs )
	{
		// If initialization declines, nothing is sent and no handler runs.
		if( _RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_STAGE) == false )
		{
			return;
		}

		OrderedDictionary dict = new OrderedDictionary();
		
		dict.Add( "userID", _GetUserID() );
		dict.Add( "password", _GetUserPassword() );

		// The array starts empty and is grown to exactly one element, which holds every stage ID
		// under keys stageID0, stageID1 and so on. For example, {5, 8} gives stageID0 = 5 and
		// stageID1 = 8.
		OrderedDictionary[] array = new OrderedDictionary[0];

		// 条件に入れるセットを作る
		OrderedDictionary arrayParamTmp = new OrderedDictionary();

		int max = stageIDs.Length;
		for( int i = 0; i < max; i++ )
		{
			string strTmp2 = "stageID" + i;
			arrayParamTmp.Add( strTmp2, stageIDs[i] );
		}

		// 配列を拡張し、arrayの最後に代入
		int last = array.Length;
		System.Array.Resize( ref array, last + 1 );
		array[last] = arrayParamTmp;

		// 組み立て
		string sendData = _CreateXmlRpcArray2Request( dict, array, this.SERVER_FUNC_NAME[(int)funcCallType], 1 );

		// The reply is parsed by _XmlAnalyzeQuestStage once the coroutine gets a response.
		StartCoroutine( _ConnectWaitServer( sendData, _XmlAnalyzeQuestStage ) );
	
	}

	// --------------------------------------------------------
	// サーバのクエスト階層情報を受け取って処理
	private void _XmlAnalyzeQuestStage( string xmlString )
	{
		// Each stage row has 7 columns: ID, new flag, clear flag and four treasure values.
		object[,] indexArray = this._AnalyzeArrayXml( xmlString, 7, true );

		for( int i = 0; i < indexArray.GetLength(0); i++ )
		{
			int stageID = Convert.ToInt32( indexArray[i, 0] );
			int isNew = Convert.ToInt32( indexArray[i, 1] );
			int isClear = Convert.ToInt32( indexArray[i, 2] );
			int treasure1 = Convert.ToInt32( indexArray[i, 3] );
			int treasure2 = Convert.ToInt32( indexArray[i, 4] );
			int treasure3 = Convert.ToInt32( indexArray[i, 5] );
			int treasure4 = Convert.ToInt32( indexArray[i, 6] );

			QuestStageInfo qsInfo = new QuestStageInfo();
			// Progress is all-or-nothing: 100 when cleared, otherwise 0. Only the value 1 counts
			// as true for the new and clear flags.
			qsInfo.progressPercent = ( isClear == 1 ) ? 100 : 0;
			qsInfo.isNew = ( isNew == 1 );
			qsInfo.isClear = ( isClear == 1 );
			qsInfo.stageID = stageID;
			qsInfo.treasure = new int[4];
			qsInfo.treasure[0] = treasure1;
			qsInfo.treasure[1] = treasure2;
			qsInfo.treasure[2] = treasure3;
			qsInfo.treasure[3] = treasure4;

			// Without a MenuManager, the parsed stage info is discarded.
			if( MenuManager.Instance() )
			{
				MenuManager.Instance().questPage.AddStageInfo( qsInfo );
			}
		}
		
	}
	
	// --------------------------------------------------------
	// クエストに飛んだ時にサーバのフレンド、協力情報を取得
	public void RequestXmlQuestCoop( int stageID )
	{
		if( _RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_COOP) == false )
		{
			return;
		}
		
		// The stage ID is kept in m_PlayStageID, and RequestXmlQuestJackPot later sends that
		// stored value.
		m_PlayStageID = stageID;
		OrderedDictionary dict = new OrderedDictionary();
		
		dict.Add( "userID", _GetUserID() );
		dict.Add( "password", _GetUserPassword() );
		dict.Add( "stageID", stageID );
		
		string sendData = _CreateXmlRpcRequest( dict, this.SERVER_FUNC_NAME[(int)funcCallType] );
		
		StartCoroutine( _ConnectWaitServer( sendData, _XmlAnalyzeQuestCoop ) );
		
	}
	
	// クエストに飛んだ時にサーバのフレンド、協力情報を取得して処理する先
	private void _XmlAnalyzeQuestCoop( string xmlString)
	{
		// Each co-op row has 10 columns.
		object[,] indexArray = this._AnalyzeArrayXml( xmlString, 10, true );
		// The loaded scene decides which dialog is filled: "game_result" uses ResultManager, and
		// every other scene uses the MenuManager quest page. The dialog is initialised before any
		// rows are added, even when no rows arrive.
		switch(Application.loadedLevelName)
		{
		case "menu":
				//フレンドとサポート選択ダイアログの初期化
			if( MenuManager.Instance() )MenuManager.Instance().questPage.coopSelect.CreateQuestCoopInfo();
			break;
		case "game_result":
			//フレンドとサポート選択ダイアログの初期化
			if( ResultManager.Instance() )ResultManager.Instance().coopSelect.CreateQuestCoopInfo();
			break;
		default:
			if( MenuManager.Instance() )MenuManager.Instance().questPage.coopSelect.CreateQuestCoopInfo();
			break;
		}
		
		for( int i = 0; i < indexArray.GetLength(0); i++ )
		{
			int coop_id = Convert.ToInt32( indexArray[i, 0] );
			int card_id = Convert.ToInt32( indexArray[i, 1] );
			
			int card_level = Convert.ToInt32( indexArray[i, 2] );
			int coop_level = Convert.ToInt32( indexArray[i, 3] );
			string coop_name = indexArray[i, 4].ToString();
			
			int member_flag = Convert.ToInt32( indexArray[i, 5] );

			int friend_point = Convert.ToInt32( indexArray[i, 6] );
			int rest_time = Convert.ToInt32( indexArray[i, 7] );
			int skill_level = Convert.ToInt32( indexArray[i, 8] );
			int skillExp = Convert.ToInt32( indexArray[i, 9] );
			QuestCoopInfo qsInfo = new QuestCoopInfo();
			qsInfo.coop_id = coop_id;
			qsInfo.card_id = card_id;

			qsInfo.card_level = card_level;
			qsInfo.coop_level = coop_level;

			qsInfo.coop_name = coop_name;
			
			qsInfo.friend_point = friend_point;
			qsInfo.rest_time = rest_time;
			qsInfo.skill_level = skill_level;
			qsInfo.skill_exp = skillExp;
			
			
			//その項目が参加者かどうか
			if( member_flag == 1 )
			{
				// Rows with member_flag 1 use the SetQuestCoopInfo overload with true; all other
				// rows use the overload without that argument. The target dialog is chosen by
				// scene, as above.
				switch(Application.loadedLevelName)
				{
				case "menu":
					//フレンドとサポート選択ダイアログの初期化
					if( MenuManager.Instance() )
					{
						MenuManager.Instance().questPage.coopSelect.SetQuestCoopInfo( qsInfo, true );
					}
					break;
				case "game_result":
					//フレンドとサポート選択ダイアログの初期化
					if( ResultManager.Instance() )
					{
						ResultManager.Instance().coopSelect.SetQuestCoopInfo( qsInfo, true );
					}
					break;
				default:
					if( MenuManager.Instance() )
					{
						MenuManager.Instance().questPage.coopSelect.SetQuestCoopInfo( qsInfo, true );
					}
					break;
				}
			}else
			{
				switch(Application.loadedLevelName)
				{
				case "menu":
					//フレンドとサポート選択ダイアログの初期化
					if( MenuManager.Instance() )
					{
						MenuManager.Instance().questPage.coopSelect.SetQuestCoopInfo( qsInfo );
					}
					break;
				case "game_result":
					//フレンドとサポート選択ダイアログの初期化
					if( ResultManager.Instance() )
					{
						ResultManager.Instance().coopSelect.SetQuestCoopInfo( qsInfo );
					}
					break;
				default:
					if( MenuManager.Instance() )
					{
						MenuManager.Instance().questPage.coopSelect.SetQuestCoopInfo( qsInfo );
					}
					break;
				}
			}
			
		}
		
	}
	
	// --------------------------------------------------------
	// サーバに送るクエストスタート遷移
	public void RequestXmlQuestStart( int stageID, int coopID, int callFrom = 0 )
	{
		
		if( _RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_START) == false )
		{
			return;
		}
		
		// The analytics mission name is the enum name plus the stage ID, for example stage 12
		// gives "STAGE12". It is recorded only after initialization succeeds.
		TalkingDataManager.Get.OnBeginTDGAMission(
				ETDMission.STAGE.ToString()+stageID.ToString()
		);
		
		OrderedDictionary dict = new OrderedDictionary();
		
		dict.Add( "userID", _GetUserID() );
		dict.Add( "password", _GetUserPassword() );
		dict.Add( "stageID", stageID );
		dict.Add( "coopID", coopID );
		// The token is created only when none exists, and the same value is reused by the start,
		// continue and jackpot requests. Nothing in this file clears it.
		if(m_OneTimeToken == null)
			m_OneTimeToken = _MakeOneTimeToken();
		dict.Add( "token", m_OneTimeToken );
		dict.Add( "deckNum", m_NetDataManager.deckDataManager.selectedDeckNum);
		
		// callFrom travels to _XmlAnalyzeQuestStart through m_GeneralVal[0]. A value of 1 selects
		// the result-screen path.
		m_GeneralVal[0] = callFrom;
		
		string sendData = _CreateXmlRpcRequest( dict, this.SERVER_FUNC_NAME[(int)funcCallType] );
		
		StartCoroutine( _ConnectWaitServer( sendData, _XmlAnalyzeQuestStart ) );
	}

	// サーバに送るクエストスタート遷移して処理
	private void _XmlAnalyzeQuestStart( string xmlString)
	{
		if( (int)m_GeneralVal[0] == 1 )
		{		
			if(ResultManager.Instance())
			{
				ResultManager.Instance().CreateQuestData();
				// isNextQuestStart is set only when coming from the result screen and a
				// ResultManager exists.
				m_NetDataManager.questManager.isNextQuestStart = true;
			}
		}else
		{
			if( MenuManager.Instance() )
			{
				MenuManager.Instance().questPage.CreateQuestData();
			}
		}
		
		
		// The per-quest player effects are reset before the response values are applied.
		m_NetDataManager.playerData.ResetPoisonParameter();
		m_NetDataManager.playerData.ResetAcceleReloadParameter();
		m_NetDataManager.playerData.ResetMutiShot();
		m_NetDataManager.playerData.ResetJiwaHealParameter();
		
		//クエストマネキャラクリア
		m_NetDataManager.playerData.ResetManeManeParameter();


		// The quest start reply has 8 columns: stamina, two jackpot values, friend count, friend
		// max, old friend max and two coin strings.
		object[,] indexArray = XmlRpcAnalyze.GetValueFromArrayString( xmlString, 8 );

		for( int i = 0; i < indexArray.GetLength(0); i++ )
		{
			int stamina = Convert.ToInt32( indexArray[i, 0] );
			//coinは使われておりその上スクランブル計算が行われているためdoubleを通しておく
			double jackpot = Convert.ToDouble( indexArray[i, 1], System.Globalization.CultureInfo.InvariantCulture );
			double socialJackpot = Convert.ToDouble( indexArray[i, 2], System.Globalization.CultureInfo.InvariantCulture );
			int friendNum = Convert.ToInt32( indexArray[i, 3] );
			int friendMax = Convert.ToInt32( indexArray[i, 4] );
			int oldFriendMax = Convert.ToInt32( indexArray[i, 5] );
			
			//スクランブル計算が行われたcoinを一時置き場
			string coinTmpNum = indexArray[i, 6].ToString();
			// The two coin strings are combined by crypt.DecodeToIntForNetwork to restore the coin
			// count, but only when no tutorial manager exists. The header's previous stamina is
			// captured before stamina is overwritten.
			string coinTmpNum2 = indexArray[i, 7].ToString();
			
			//前回のスタミナ値。旧クリーム用
			if( MenuManager.Instance()!=null )MenuManager.Instance().header.prevStaminaNum = m_NetDataManager.playerData.stamina;
			
			//暗号化されたコインの計算スクランブルを戻す 0918tutorial
			if(DataManager.Instance().tutorialManager == null)m_NetDataManager.playerData.coin = m_NetDataManager.crypt.DecodeToIntForNetwork( coinTmpNum,coinTmpNum2 );
			
			
			//スクランブルを戻した値を代入
			m_NetDataManager.playerData.stamina = stamina;
			
			// The jackpot values are parsed as doubles and truncated toward zero here, so 12.7
			// becomes 12. The my-page and jackpot handlers keep the fraction.
			m_NetDataManager.jackpotData.jackpotNum = (int)jackpot;
			m_NetDataManager.jackpotData.socialJackpotNum = (int)socialJackpot;
			
			m_NetDataManager.playerData.friend = friendNum;
			// friendMax is assigned directly here, while the my-page handler goes through
			// AddFriendMax.
			m_NetDataManager.playerData.friendMax = friendMax;
			m_NetDataManager.playerData.friendOldMax = oldFriendMax;
		}
		
		//サーバから送られてきたイベント情報から
		//ギルガメ、スペシャルのポイントを算出する
		m_NetDataManager.eventData.InitEventParam();
		
		// The flag is cleared first so that it is true only if an event row below sets it.
		m_NetDataManager.questManager.isStartEventPlay = false;
		//instanceList取得
		xmlString = XmlRpcAnalyze.GetArrayString( xmlString, 0 );

		//サーバから送られてきた特殊獲得率上昇のイベントのためのデータを作成する
		//event_id, 倍率計算用スクランブル, チケットゲット状態	
		//倍率計算用のスクランブルをちゃんと読み書ければ十二分に扱える
		
		//装備してるカード数分所得
		
		string xmlEventCards = XmlRpcAnalyze.GetArrayString( xmlString, 0 );
		

		//カード分所得
		if( xmlEventCards != null )
		{
			// Each event row has 3 columns: event ID, attack value and extra value. The rows are
			// read from the first element of the response's first array.
			object[,] indexEventArray = XmlRpcAnalyze.GetValueArrayFromArrayString( xmlEventCards, 3 );
		
			for( int i = 0; i < indexEventArray.GetLength(0); i++ )
			{
				//euent_id
				int eventId = Convert.ToInt32( indexEventArray[i, 0] );
				//スクランブルが計算された倍率達
				int attackScram = Convert.ToInt32( indexEventArray[i, 1] );
				int extraScram = Convert.ToInt32( indexEventArray[i, 2] );
				
				m_NetDataManager.eventData.AddEventParam(eventId,attackScram,extraScram);
				
				// An extra value of exactly 1 marks the quest as an event play. Any single row is
				// enough.
				if( extraScram == 1 )
				{
					m_NetDataManager.questManager.isStartEventPlay = true;
				}
				
			}
			
		}
		// Mission data is built after the event parameters are loaded.
		m_NetDataManager.questManager.questData.CreateMissionData();
		
		//特殊獲得の倍率で使う
		float attackMePly = 1f;
		// Both multipliers start at 1, and each card adds its value divided by 100.
		float coinMePly = 1f;
		
		//リストを初期化
		m_NetDataManager.questManager.ResetSpecialCardIDList();
		
		//get_card_listを見たいのではないのであまり下っ腹からやらない
		string xmlCards = XmlRpcAnalyze.GetArrayString( xmlString, 1 );

		if( xmlCards != null )
		{			
			//カード分所得
			object[,] indexCardArray = XmlRpcAnalyze.GetValueArrayFromArrayString( xmlCards, 3 );
		
			// For example, cards with attack 50 and 30 give 1 + 0.5 + 0.3 = 1.8. Cards with ID 0
			// or less still add to the multipliers but are not recorded as special cards.
			for( int i = 0; i < indexCardArray.GetLength(0); i++ )
			{
				//成長を含んだカードID
				int cardId = Convert.ToInt32( indexCardArray[i, 0] );
				int attack = Convert.ToInt32( indexCardArray[i, 1] );
				int extra = Convert.ToInt32( indexCardArray[i, 2] );
				
				//マネキャラ用
				if(cardId > 0)m_NetDataManager.questManager.AddSpecialCardID(cardId);
				
				//倍率加算
				attackMePly += attack / 100f;
				coinMePly += extra / 100f;
			}
		}

		// Both multipliers are capped at 99.9.
		if( attackMePly >= 99.9f ) attackMePly = 99.9f;
		if( coinMePly >= 99.9f ) coinMePly = 99.9f;
		
		//獲得倍率に代入
		m_NetDataManager.questManager.attackSpecialRate = attackMePly;
		m_NetDataManager.questManager.coinSpecialRate = coinMePly;
		
		//言い訳：オンラインに持ち込みたくないのでローカルに置いておく。軽いでΩばせーーーーο(＞＜；)ο
		SaveFunction();
	}

	// --------------------------------------------------------
	// ダイヤでクエスト再挑戦するために送るデータ
	public void RequestXmlQuestContinue( int stageID )
	{
		if( _RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_CONTINUE) == false )
		{
			return;
		}
		
		OrderedDictionary dict = new OrderedDictionary();
		
		dict.Add( "userID", _GetUserID() );
		dict.Add( "password", _GetUserPassword() );
		dict.Add( "stageID", stageID );
		if(m_OneTimeToken == null)
			m_OneTimeToken = _MakeOneTimeToken();
		dict.Add( "token", m_OneTimeToken );
		
		string sendData = _CreateXmlRpcRequest( dict, this.SERVER_FUNC_NAME[(int)funcCallType] );
		
		StartCoroutine( _ConnectWaitServer( sendData, _XmlAnalyzeQuestContinue ) );
	}
	
	// ダイヤでクエスト再挑戦するために送るデータを受け取るのを処理
	private void _XmlAnalyzeQuestContinue( string xmlString)
	{
		// Only column 1 of each row is used, as the diamond count. If several rows arrive, the
		// last one wins.
		object[,] indexArray = this._AnalyzeArrayXml( xmlString, 2, false );
		for( int i = 0; i < indexArray.GetLength(0); i++ )
		{
			int dia = Convert.ToInt32( indexArray[i, 1] );
			
			// 所持数更新
			m_NetDataManager.playerData.dia = dia;
		}
		
		//(イメージ)HPを回復する
		m_NetDataManager.playerData.HpAllRecover();
		
		//使われた場合、リボーンさせる
		for(int d=0;d<6;d++)
		{
			// Each of six character slots is reset to its starting character and reborn, so
			// Player.Instance().character must hold at least six entries.
			Player.Instance().character[d].ChangeStartingCharacter();
			Player.Instance().character[d].CardReborn();
		}
		
		//↑でリボーンした場所で
		//pairを行ってるので、元に戻してから
		Player.Instance().ResetPassiveCardPosition();
		
		// Active card positions are reset through DataManager's player data after the passive
		// positions on the Player are reset.
		DataManager.Instance().playerData.ResetActiveCardPositionType();
		
		
	}
	
	// --------------------------------------------------------
	// クエスト中、大当たりが出た時にスコアを送り、情報を受け取る処理
	public void RequestXmlQuestJackPot()
	{
		if( _RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_JACKPOT) == false )
		{
			return;
		}
		
		OrderedDictionary dict = new OrderedDictionary();
		
		dict.Add( "userID", _GetUserID() );
		dict.Add( "password", _GetUserPassword() );
		// The stage sent here is the one stored by the last RequestXmlQuestCoop call.
		dict.Add( "stageID", m_PlayStageID );
		dict.Add( "type", (int)m_NetDataManager.jackpotData.getJackpotType );
		dict.Add( "hitCoin", m_NetDataManager.jackpotData.getCoinNum );
		if( m_OneTimeToken == null)
			m_OneTimeToken = _MakeOneTimeToken();
		dict.Add( "token", m_OneTimeToken );
		
		string sendData = _CreateXmlRpcRequest( dict, this.SERVER_FUNC_NAME[(int)funcCallType] );
		
		StartCoroutine( _ConnectWaitServer( sendData, _XmlAnalyzeQuestJackPot ) );
		
	}
	
	// クエスト中、大当たりが出た時にスコアを送り、情報を受け取る処理
	private void _XmlAnalyzeQuestJackPot( string xmlString)
	{
		// Both columns are jackpot values. Unlike the quest start handler, they are kept as floats
		// with their fraction.
		object[,] indexArray = this._AnalyzeArrayXml( xmlString, 2, false );
		for( int i = 0; i < indexArray.GetLength(0); i++ )
		{
			float jackpotNum = (float)Convert.ToDouble( indexArray[i, 0], System.Globalization.CultureInfo.InvariantCulture );
			float socialJackpotNum = (float)Convert.ToDouble( indexArray[i, 1], System.Globalization.CultureInfo.InvariantCulture );
			
			// 所持数更新
			m_NetDataManager.jackpotData.jackpotNum = jackpotNum;
			m_NetDataManager.jackpotData.socialJackpotNum = socialJackpotNum;
		}
		
	}
	
	// --------------------------------------------------------
	// クエストstate_missionで進捗が75%を超えてレビューストーンを送る奴
	public void RequestXmlQuestReviewStone()
	{
		if( _RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_REVIEW_STONE) == false )
		{
			return;
		}
		
		OrderedDictionary dict = new OrderedDictionary();
		
		dict.Add( "userID", _GetUserID() );
		dict.Add( "password", _GetUserPassword() );
		
		string sendData = _CreateXmlRpcRequest( dict, this.SERVER_FUNC_NAME[(int)funcCallType] );
		
		StartCoroutine( _ConnectWaitServer( sendData, _XmlAnalyzeQuestReviewStone ) );
		
	}
	
	// クエストstate_missionで進捗が75%を超えてレビューストーンを送る奴かな
	private void _XmlAnalyzeQuestReviewStone( string xmlString)
	{
		// Every entry's value is taken as the diamond count, so the last entry wins. Each entry
		// also marks the review stone as received on the result screen, and an empty reply changes
		// nothing.
		OrderedDictionary dict = this._AnalyzeSimpleXml( xmlString );
		foreach( DictionaryEntry enume_key in dict )
		{
			int gotDia = Convert.ToInt32(enume_key.Value);
			// サーバの値をセット
			m_NetDataManager.playerData.dia = gotDia;

			if( ResultManager.Instance() )
			{
				ResultManager.Instance().resultData.reviewStoneState = ResultData.EReviewStoneState.eSTATE_REVIEW_STONE_GET;
			}
		}
		
	}
}
