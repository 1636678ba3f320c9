/*
 * Builds XML-RPC requests for card evolution, card lookup, reward events, CDK codes, share
 * invites, the Weibo quest and card calls, VIP data and notices, the receive box and the card
 * guide, and turns the replies into player data and menu page state. Each Request method calls
 * _RequestXmlInitializeSetting first and stops if it returns false. It then packs credentials and
 * arguments into an OrderedDictionary, builds the post string with the SERVER_FUNC_NAME entry for
 * funcCallType, and starts _ConnectWaitServer as a coroutine with the matching _XmlAnalyze method
 * as the reply handler. The handlers read positional columns from _AnalyzeArrayXml, or the values
 * of _AnalyzeSimpleXml, and write into m_NetDataManager.playerData, MenuManager pages, VIPManager
 * or UnishareDeliver. Two request/reply pairs pass state through fields: m_GeneralVal[0] carries
 * the spent stars to the evolve reply, and m_withVIPDialog carries the dialog choice to the VIP
 * reply.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using UnityEngine;

public partial class AppNetworkManager : MonoBehaviour
{
	/// <summary>
	/// Sends the user block, with the star cost and the stars currently held, followed by one entry
	/// per card. Only the base card's entry carries skill level and skill exp; the material and
	/// evolve entries stop at exp.
	/// </summary>
	public void RequestXmlEvolveCard(CardData baseCard, CardData materialCard, CardData evolveCard, int useStar)
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_EVOLVE_CARD))
		{
			return;
		}
		OrderedDictionary userInfo = new OrderedDictionary
		{
			{
				"userID",
				this._GetUserID()
			},
			{
				"password",
				this._GetUserPassword()
			},
			{
				"useStar",
				useStar
			},
			{
				"haveStar",
				this.m_NetDataManager.playerData.star
			}
		};
		// cardInfos starts empty and grows by one slot per card through Array.Resize, so the
		// append order fixes the server-side order: base at 0, material at 1, evolve at 2.
		OrderedDictionary[] cardInfos = new OrderedDictionary[0];
		OrderedDictionary baseCardInfo = new OrderedDictionary
		{
			{
				"uniqueID",
				baseCard.uniqueId
			},
			{
				"cardID",
				baseCard.databaseCard.cardId
			},
			{
				"rarity",
				(int)baseCard.databaseCard.rarity
			},
			{
				"level",
				baseCard.level
			},
			{
				"exp",
				baseCard.exp
			},
			{
				"skillLevel",
				baseCard.skillLevel
			},
			{
				"skillExp",
				baseCard.skillExp
			}
		};
		int index = cardInfos.Length;
		Array.Resize<OrderedDictionary>(ref cardInfos, index + 1);
		cardInfos[index] = baseCardInfo;
		OrderedDictionary materialCardInfo = new OrderedDictionary
		{
			{
				"uniqueID",
				materialCard.uniqueId
			},
			{
				"cardID",
				materialCard.databaseCard.cardId
			},
			{
				"rarity",
				(int)materialCard.databaseCard.rarity
			},
			{
				"level",
				materialCard.level
			},
			{
				"exp",
				materialCard.exp
			}
		};
		index = cardInfos.Length;
		Array.Resize<OrderedDictionary>(ref cardInfos, index + 1);
		cardInfos[index] = materialCardInfo;
		OrderedDictionary evolveCardInfo = new OrderedDictionary
		{
			{
				"uniqueID",
				evolveCard.uniqueId
			},
			{
				"cardID",
				evolveCard.databaseCard.cardId
			},
			{
				"rarity",
				(int)evolveCard.databaseCard.rarity
			},
			{
				"level",
				evolveCard.level
			},
			{
				"exp",
				evolveCard.exp
			}
		};
		index = cardInfos.Length;
		Array.Resize<OrderedDictionary>(ref cardInfos, index + 1);
		cardInfos[index] = evolveCardInfo;
		// useStar is parked in m_GeneralVal[0] because the reply handler only receives the XML
		// string and needs the cost to check the server's star count.
		this.m_GeneralVal[0] = useStar;
		// SERVER_FUNC_NAME is indexed by funcCallType, which is read only after the initialize
		// call has accepted this call type.
		string postString = this._CreateXmlRpcArray2Request(userInfo, cardInfos, this.SERVER_FUNC_NAME[(int)this.funcCallType], 1);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeEvolveCard)));
	}

	public void _XmlAnalyzeEvolveCard(string xmlString)
	{
		// The first parse reads a one-column block holding the star count the server reports after
		// the evolution.
		object[,] starResult = this._AnalyzeArrayXml(xmlString, 1, false, 1, false);
		for (int i = 0; i < starResult.GetLength(0); i++)
		{
			int serverStar = Convert.ToInt32(starResult[i, 0]);
			// Expected stars are held stars minus the cost stored by the request; for example,
			// holding 50 and spending 10 expects the server to report 40.
			int remainStar = this.m_NetDataManager.playerData.star - (int)this.m_GeneralVal[0];
			// On a mismatch the handler raises the error flags, loads error text TEXT_ID_ERROR_06
			// and closes the evolution page. It returns before any card is created and before
			// m_GeneralVal[0] is cleared.
			if (remainStar != serverStar)
			{
				global::DebugCommon.DebugLogWarning("_XmlAnalyzeEvolveCard Diffence Star:" + remainStar + "->" + serverStar);
				this.connectSuccess = true;
				this.funcError = true;
				this.titleError = true;
				this.originalMessage = TextData.GetTextByID(TEXT_ID_ERROR_06);
				if (MenuManager.Instance())
				{
					MenuManager.Instance().deckEvolutionPage.CloseEvolutionPage();
				}
				return;
			}
			// The local star count is updated only after the server value agrees with the local
			// calculation.
			this.m_NetDataManager.playerData.star = remainStar;
		}
		// The second parse reads six-column rows describing the resulting card.
		object[,] cardResult = this._AnalyzeArrayXml(xmlString, 6, true, 3, false);
		for (int j = 0; j < cardResult.GetLength(0); j++)
		{
			// Row 0 is skipped. Each later row is new card id, unique id, level, exp, skill level
			// and skill exp, in that order, handed to CreateEvolutionCard.
			if (j != 0)
			{
				int createCardId = Convert.ToInt32(cardResult[j, 0]);
				int updateUniqueId = Convert.ToInt32(cardResult[j, 1]);
				int updateLv = Convert.ToInt32(cardResult[j, 2]);
				int updateExp = Convert.ToInt32(cardResult[j, 3]);
				int updateSkillLv = Convert.ToInt32(cardResult[j, 4]);
				int updateSkillExp = Convert.ToInt32(cardResult[j, 5]);
				if (MenuManager.Instance())
				{
					MenuManager.Instance().deckEvolutionPage.CreateEvolutionCard(createCardId, updateUniqueId, updateLv, updateExp, updateSkillLv, updateSkillExp);
				}
			}
		}
		// Clearing the stored cost here means it is reset only when the star check passed.
		this.m_GeneralVal[0] = 0;
	}

	/// <summary>
	/// Unlike the other requests, this one sends only the card id, with no user credentials.
	/// </summary>
	public void RequestXmlGetCard(int cardID)
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_GETCARD))
		{
			return;
		}
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"CardId",
				cardID
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeGetCard)));
	}

	private void _XmlAnalyzeGetCard(string xmlString)
	{
		// Reads up to 100 values from row 0 and prints each one. At the first null it prints that
		// index and stops; if all 100 are filled, the loop ends without a break.
		object[,] cardResult = this._AnalyzeArrayXml(xmlString, 100, false, 1, false);
		for (int i = 0; i < 100; i++)
		{
			if (cardResult[0, i] == null)
			{
				print(i);
				break;
			}
			print(cardResult[0, i].ToString());
		}
		// CardDetailflag is set after the print loop, whatever the reply contained.
		MenuManager.Instance().vipPage.CardDetailflag = true;
	}

	public void RequestXmlGetRewardEvent()
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_REWARD_EVENT))
		{
			return;
		}
		// The reward, CDK and Weibo requests use these non-English keys for user id and password,
		// while the evolve and receive-box requests use English keys. The server receives the keys
		// exactly as written.
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"用户ID",
				this._GetUserID()
			},
			{
				"密码",
				this._GetUserPassword()
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeRewardEvent)));
	}

	private void _XmlAnalyzeRewardEvent(string xmlString)
	{
		// The reply is read as a single row of up to 1140 values, in which each reward occupies 22
		// consecutive values.
		object[,] rewardResult = this._AnalyzeArrayXml(xmlString, 1140, false, 1, false);
		// valueCount becomes the index of the first null value. If no null is found it stays 1,
		// and 1 / 22 gives zero rewards.
		int valueCount = 1;
		for (int i = 0; i < rewardResult.Length; i++)
		{
			if (rewardResult[0, i] == null)
			{
				valueCount = i;
				break;
			}
		}
		// Integer division drops any incomplete trailing group. For example, 70 filled values give
		// 3 rewards, and the last 4 values are ignored.
		int rewardCount = valueCount / 22;
		RewardData[] rewardDatas = new RewardData[rewardCount];
		// These five locals live outside the loop and are overwritten for each reward. Only
		// offsets 5, 7, 9, 18 and 21 within each 22-value group are read.
		string taskStatus = string.Empty;
		string taskID = string.Empty;
		string taskTitle = string.Empty;
		string taskDescribe = string.Empty;
		string catglory = string.Empty;
		for (int j = 0; j < rewardCount; j++)
		{
			for (int k = 0; k < 22; k++)
			{
				if (k == 5)
				{
					// For reward j the value index is j * 22 + k; for example, the second reward's
					// status is at 22 + 5 = 27.
					taskStatus = rewardResult[0, j * 22 + k].ToString();
				}
				if (k == 7)
				{
					taskID = rewardResult[0, j * 22 + k].ToString();
				}
				if (k == 9)
				{
					taskTitle = rewardResult[0, j * 22 + k].ToString();
				}
				if (k == 18)
				{
					taskDescribe = rewardResult[0, j * 22 + k].ToString();
				}
				if (k == 21)
				{
					catglory = rewardResult[0, j * 22 + k].ToString();
				}
			}
			rewardDatas[j] = new RewardData(taskID, catglory, taskStatus, taskTitle, taskDescribe);
		}
		// The list is handed over with result 1, an empty list too; then the result is written once
		// per reward, and the first reward with an empty field sets it to 0 and stops.
		MenuManager.Instance().rewardsPage.result = 1;
		MenuManager.Instance().rewardsPage.rewardData = rewardDatas;
		foreach (RewardData rewardData in rewardDatas)
		{
			if (rewardData.taskStatus == string.Empty || rewardData.taskID == string.Empty || rewardData.taskTitle == string.Empty || rewardData.taskDescribe == string.Empty || rewardData.catglory == string.Empty)
			{
				MenuManager.Instance().rewardsPage.result = 0;
				break;
			}
			MenuManager.Instance().rewardsPage.result = 1;
			MenuManager.Instance().rewardsPage.rewardData = rewardDatas;
		}
	}

	/// <summary>
	/// Claims the reward for one task id, passed as a string under the task key.
	/// </summary>
	public void RequestXmlGetRewardEventReward(string rewardId)
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_REWARD_REWARD))
		{
			return;
		}
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"用户ID",
				this._GetUserID()
			},
			{
				"密码",
				this._GetUserPassword()
			},
			{
				"任务ID",
				rewardId
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeRewardEventReward)));
	}

	private void _XmlAnalyzeRewardEventReward(string xmlString)
	{
		// resultCode ends up as the last value in the simple dictionary, or -1 if the dictionary
		// is empty.
		OrderedDictionary result = this._AnalyzeSimpleXml(xmlString);
		int resultCode = -1;
		foreach (DictionaryEntry dictionaryEntry in result)
		{
			resultCode = Convert.ToInt32(dictionaryEntry.Value);
		}
		// Only 0 and 1 are written to rewardResult. Any other code, including -1, leaves the
		// page's previous value in place.
		if (resultCode == 0)
		{
			MenuManager.Instance().rewardsPage.rewardResult = 0;
		}
		else if (resultCode == 1)
		{
			MenuManager.Instance().rewardsPage.rewardResult = 1;
		}
	}

	/// <summary>
	/// Sends the entered code alongside the credentials. The reply is shown on the friend page, not
	/// on a dedicated page.
	/// </summary>
	public void RequestXmlCDK(string cdk_code)
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_CDK))
		{
			return;
		}
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"用户ID",
				this._GetUserID()
			},
			{
				"密码",
				this._GetUserPassword()
			},
			{
				"CDK序列号",
				cdk_code
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeCDK)));
	}

	private void _XmlAnalyzeCDK(string xmlString)
	{
		// Row 0 is read at columns 0 and 1. The text in column 1 becomes the dialog message.
		object[,] cdkResult = this._AnalyzeArrayXml(xmlString, 10, false, 1, false);
		int resultCode = Convert.ToInt32(cdkResult[0, 0]);
		string message = cdkResult[0, 1].ToString();
		MenuManager.Instance().friendPage.result_msg = message;
		// showDialog is raised for every reply that gets this far, with column 1's text.
		MenuManager.Instance().friendPage.showDialog = true;
	}

	public void RequestXmlShareInvite()
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_WEIBO_SHAREINVITE_SUCCEESS))
		{
			return;
		}
		// These keys are spelled userID and passWord, which differs from the password key used by
		// the evolve and receive-box requests.
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"userID",
				this._GetUserID()
			},
			{
				"passWord",
				this._GetUserPassword()
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeShareInvite)));
	}

	private void _XmlAnalyzeShareInvite(string xmlString)
	{
		// The flag is set before parsing, so any reply that reaches this handler counts as
		// success.
		this.shareInvite_success = true;
		OrderedDictionary result = this._AnalyzeSimpleXml(xmlString);
	}

	public void RequestXmlWeiboQuest()
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_WEIBO_QUEST))
		{
			return;
		}
		// The task key carries the current quest stage id from _GetCurentQuestStageID.
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"用户ID",
				this._GetUserID()
			},
			{
				"密码",
				this._GetUserPassword()
			},
			{
				"任务ID",
				this._GetCurentQuestStageID()
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeWeiboQuest)));
	}

	private void _XmlAnalyzeWeiboQuest(string xmlString)
	{
		OrderedDictionary result = this._AnalyzeSimpleXml(xmlString);
		int resultCode = -1;
		// As in the other simple replies, the last dictionary value decides the outcome, and -1
		// remains when there are no values.
		foreach (DictionaryEntry dictionaryEntry in result)
		{
			resultCode = Convert.ToInt32(dictionaryEntry.Value);
		}
		// 0 clears weiboShareFlag and 1 sets it. Other codes leave the flag unchanged.
		if (resultCode == 0)
		{
			this.weiboShareFlag = false;
		}
		else if (resultCode == 1)
		{
			this.weiboShareFlag = true;
		}
	}

	/// <summary>
	/// Sends the same payload as RequestXmlWeiboQuest but uses a different call type and reply
	/// handler.
	/// </summary>
	public void RequestXmlWeiboQuestSuceess()
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_WEIBO_QUEST_SUCCEESS))
		{
			return;
		}
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"用户ID",
				this._GetUserID()
			},
			{
				"密码",
				this._GetUserPassword()
			},
			{
				"任务ID",
				this._GetCurentQuestStageID()
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeWeiboQuestSuceess)));
	}

	private void _XmlAnalyzeWeiboQuestSuceess(string xmlString)
	{
		OrderedDictionary result = this._AnalyzeSimpleXml(xmlString);
		int resultCode = -1;
		foreach (DictionaryEntry dictionaryEntry in result)
		{
			resultCode = Convert.ToInt32(dictionaryEntry.Value);
		}
		// Code 1 shows the success dialog and 0 shows the fail dialog. Any other code returns
		// without showing a dialog.
		if (resultCode != 0)
		{
			if (resultCode != 1)
			{
				return;
			}
			UnishareDeliver.ud.PopUpSuccessDialog();
		}
		else
		{
			UnishareDeliver.ud.PopUpFailDialog();
		}
	}

	public void RequestXmlWeiboCard(int cardUniqueID)
	{
	}

	private void _XmlAnalyzeWeiboCard(string xmlString)
	{
		OrderedDictionary result = this._AnalyzeSimpleXml(xmlString);
		int resultCode = -1;
		foreach (DictionaryEntry dictionaryEntry in result)
		{
			resultCode = Convert.ToInt32(dictionaryEntry.Value);
		}
		// Only code 1 produces a dialog here; 0 and other codes show nothing.
		if (resultCode == 1)
		{
			UnishareDeliver.ud.PopUpSuccessDialog();
		}
	}

	public void RequestXmlWeiboCardSuceess()
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_WEIBO_CARD_SUCCEESS))
		{
			return;
		}
		// The rarity is looked up from the tmpcardUniqueID field, so the card's unique id must be
		// stored there before this request is made.
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"用户ID",
				this._GetUserID()
			},
			{
				"密码",
				this._GetUserPassword()
			},
			{
				"卡牌稀有度数值",
				this._GetCurentCardRarity(this.tmpcardUniqueID)
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeWeiboCardSuceess)));
	}

	private void _XmlAnalyzeWeiboCardSuceess(string xmlString)
	{
		OrderedDictionary result = this._AnalyzeSimpleXml(xmlString);
		int resultCode = -1;
		foreach (DictionaryEntry dictionaryEntry in result)
		{
			resultCode = Convert.ToInt32(dictionaryEntry.Value);
		}
		// Same mapping as the Weibo quest reply: 1 shows success, 0 shows failure, and anything
		// else does nothing.
		if (resultCode != 0)
		{
			if (resultCode != 1)
			{
				return;
			}
			UnishareDeliver.ud.PopUpSuccessDialog();
		}
		else
		{
			UnishareDeliver.ud.PopUpFailDialog();
		}
	}

	public void RequestXmlVIPData(bool withVIPDialog)
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_VIP_DATA))
		{
			return;
		}
		// Key names come from VIPManager rather than from literals, so the request keys change if
		// VIPManager changes them.
		OrderedDictionary value = new OrderedDictionary
		{
			{
				VIPManager.Instance().VIPRequest_userID,
				this._GetUserID()
			},
			{
				VIPManager.Instance().VIPRequest_userCode,
				this._GetUserPassword()
			}
		};
		// Stored for _XmlAnalyzeVIPData, which decides from it whether to show the VIP tips.
		this.m_withVIPDialog = withVIPDialog;
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeVIPData)));
	}

	private void _XmlAnalyzeVIPData(string xmlString)
	{
		// maxColumn bounds the null scans below to the first 46 columns of a row.
		int maxColumn = 46;
		// The reply is parsed by _AnalyzeArrayXml2. Row 0 holds the player's current VIP entry,
		// and the following rows hold the level table.
		object[,] vipResult = this._AnalyzeArrayXml2(xmlString, 123, true, 0, false);
		VIPDetail vipDetail = new VIPDetail(string.Empty, string.Empty, string.Empty, new VIPItem3[3]);
		// All ten table entries are created up front with blank text and three item slots, so the
		// loops below can assign fields into them directly.
		VIPDetail[] vipDetails = new VIPDetail[10];
		for (int i = 0; i < 10; i++)
		{
			vipDetails[i] = new VIPDetail(string.Empty, string.Empty, string.Empty, new VIPItem3[3]);
		}
		int currentColumnCount = 0;
		int nextColumnCount = 0;
		for (int j = 0; j < maxColumn; j++)
		{
			// currentColumnCount is the index of row 0's first null. It stays 0 if none of the 46
			// columns is null. It decides whether item columns are read.
			if (vipResult[0, j] == null)
			{
				currentColumnCount = j;
				break;
			}
		}
		// Row 2's filled width is scanned only when row 0, column 1 is not the text "10".
		if (vipResult[0, 1].ToString() != "10")
		{
			for (int k = 0; k < maxColumn; k++)
			{
				if (vipResult[2, k] == null)
				{
					nextColumnCount = k;
					break;
				}
			}
		}
		// The outer loop makes three passes. Only pass 0 fills the current entry, while the inner
		// loop rewrites the same ten table entries from the same rows on every pass.
		for (int l = 0; l < 3; l++)
		{
			if (l == 0)
			{
				// Row layout: column 1 is level, column 2 is money, column 3 is the description,
				// and column 5 is "0" when the row has no items.
				vipDetail.level = vipResult[l, 1].ToString();
				vipDetail.money = vipResult[l, 2].ToString();
				vipDetail.taskDescribe = vipResult[l, 3].ToString();
				if (vipResult[l, 5].ToString() != "0")
				{
					// A fresh item array replaces the preset one. It is filled only when row 0 has
					// exactly 34 filled columns; otherwise the slots keep their default values.
					vipDetail.VIPItems = new VIPItem3[3];
					if (currentColumnCount == 34)
					{
						// The items are read as triples at columns 6/9/12, 15/18/21 and 24/27/30.
						// Only the third item gets a rarity, from column 33, and an ID, from
						// column 24.
						vipDetail.VIPItems[0] = new VIPItem3(vipResult[l, 6].ToString(), vipResult[l, 9].ToString(), vipResult[l, 12].ToString(), 0);
						vipDetail.VIPItems[1] = new VIPItem3(vipResult[l, 15].ToString(), vipResult[l, 18].ToString(), vipResult[l, 21].ToString(), 0);
						vipDetail.VIPItems[2] = new VIPItem3(vipResult[l, 24].ToString(), vipResult[l, 27].ToString(), vipResult[l, 30].ToString(), Convert.ToInt32(vipResult[l, 33]));
						vipDetail.VIPItems[2].rarity = Convert.ToInt32(vipResult[l, 33]);
						vipDetail.VIPItems[2].ID = Convert.ToString(vipResult[l, 24]);
					}
				}
			}
			for (int m = 1; m <= 10; m++)
			{
				// Row choice depends on the current level. At level "0", entry m-1 comes from row
				// 2m, so rows 2, 4 and so on up to 20. Otherwise entry 0 comes from row 2 and
				// entry m-1 from row 2m+1, so at level "3" entry 1 reads row 5 and entry 9 reads
				// row 21.
				if (vipDetail.level == "0")
				{
					vipDetails[m - 1].level = vipResult[2 * m, 1].ToString();
					vipDetails[m - 1].money = vipResult[2 * m, 2].ToString();
					vipDetails[m - 1].taskDescribe = vipResult[2 * m, 3].ToString();
					if (vipResult[2 * m, 5].ToString() != "0")
					{
						vipDetails[m - 1].VIPItems = new VIPItem3[3];
						// In this branch items are filled when the width is exactly 6, while the
						// other two branches require 34.
						if (currentColumnCount == 6)
						{
							vipDetails[m - 1].VIPItems[0] = new VIPItem3(vipResult[2 * m, 6].ToString(), vipResult[2 * m, 9].ToString(), vipResult[2 * m, 12].ToString(), 0);
							vipDetails[m - 1].VIPItems[1] = new VIPItem3(vipResult[2 * m, 15].ToString(), vipResult[2 * m, 18].ToString(), vipResult[2 * m, 21].ToString(), 0);
							vipDetails[m - 1].VIPItems[2] = new VIPItem3(vipResult[2 * m, 24].ToString(), vipResult[2 * m, 27].ToString(), vipResult[2 * m, 30].ToString(), Convert.ToInt32(vipResult[2 * m, 33]));
							vipDetails[m - 1].VIPItems[2].rarity = Convert.ToInt32(vipResult[2 * m, 33]);
							vipDetails[m - 1].VIPItems[2].ID = Convert.ToString(vipResult[2 * m, 24]);
						}
					}
				}
				else if (m == 1)
				{
					vipDetails[m - 1].level = vipResult[m + 1, 1].ToString();
					vipDetails[m - 1].money = vipResult[m + 1, 2].ToString();
					vipDetails[m - 1].taskDescribe = vipResult[m + 1, 3].ToString();
					if (vipResult[m + 1, 5].ToString() != "0")
					{
						vipDetails[m - 1].VIPItems = new VIPItem3[3];
						if (currentColumnCount == 34)
						{
							vipDetails[m - 1].VIPItems[0] = new VIPItem3(vipResult[m + 1, 6].ToString(), vipResult[m + 1, 9].ToString(), vipResult[m + 1, 12].ToString(), 0);
							vipDetails[m - 1].VIPItems[1] = new VIPItem3(vipResult[m + 1, 15].ToString(), vipResult[m + 1, 18].ToString(), vipResult[m + 1, 21].ToString(), 0);
							vipDetails[m - 1].VIPItems[2] = new VIPItem3(vipResult[m + 1, 24].ToString(), vipResult[m + 1, 27].ToString(), vipResult[m + 1, 30].ToString(), Convert.ToInt32(vipResult[m + 1, 33]));
							vipDetails[m - 1].VIPItems[2].rarity = Convert.ToInt32(vipResult[m + 1, 33]);
							vipDetails[m - 1].VIPItems[2].ID = Convert.ToString(vipResult[m + 1, 24]);
						}
					}
				}
				else
				{
					vipDetails[m - 1].level = vipResult[2 * m + 1, 1].ToString();
					vipDetails[m - 1].money = vipResult[2 * m + 1, 2].ToString();
					vipDetails[m - 1].taskDescribe = vipResult[2 * m + 1, 3].ToString();
					if (vipResult[2 * m + 1, 5].ToString() != "0")
					{
						vipDetails[m - 1].VIPItems = new VIPItem3[3];
						if (currentColumnCount == 34)
						{
							vipDetails[m - 1].VIPItems[0] = new VIPItem3(vipResult[2 * m + 1, 6].ToString(), vipResult[2 * m + 1, 9].ToString(), vipResult[2 * m + 1, 12].ToString(), 0);
							vipDetails[m - 1].VIPItems[1] = new VIPItem3(vipResult[2 * m + 1, 15].ToString(), vipResult[2 * m + 1, 18].ToString(), vipResult[2 * m + 1, 21].ToString(), 0);
							vipDetails[m - 1].VIPItems[2] = new VIPItem3(vipResult[2 * m + 1, 24].ToString(), vipResult[2 * m + 1, 27].ToString(), vipResult[2 * m + 1, 30].ToString(), Convert.ToInt32(vipResult[2 * m + 1, 33]));
							vipDetails[m - 1].VIPItems[2].rarity = Convert.ToInt32(vipResult[2 * m + 1, 33]);
							vipDetails[m - 1].VIPItems[2].ID = Convert.ToString(vipResult[2 * m + 1, 24]);
						}
					}
				}
			}
		}
		// Results are published after parsing: the VIP level, the optional tips, the current
		// entry, and the ten table entries. vipPage.VIPDetails must have at least ten slots.
		VIPManager.Instance().VIPLV = vipDetail.level;
		if (this.m_withVIPDialog)
		{
			VIPManager.Instance().SetVIPTipsFromServer(string.Empty);
		}
		MenuManager.Instance().vipPage.curVIPDate = vipDetail;
		for (int n = 0; n < 10; n++)
		{
			MenuManager.Instance().vipPage.VIPDetails[n] = vipDetails[n];
		}
	}

	public void RequestXmlVIPNotify()
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_VIP_NOTIFY))
		{
			return;
		}
		OrderedDictionary value = new OrderedDictionary
		{
			{
				VIPManager.Instance().VIPRequest_userID,
				this._GetUserID()
			},
			{
				VIPManager.Instance().VIPRequest_userCode,
				this._GetUserPassword()
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeVIPNotify)));
	}

	private void _XmlAnalyzeVIPNotify(string xmlString)
	{
		// Nothing happens for a reply that _IsAnalyzeNullXml reports as empty. Otherwise
		// RequestXmlMyPage follows, even when there is no notice text to show.
		if (!this._IsAnalyzeNullXml(xmlString))
		{
			xmlString = this._AnalyzeArrayXmlVIP(xmlString);
			if (xmlString != string.Empty)
			{
				VIPManager.Instance().ShowVIPNotifyFromServer(xmlString);
			}
			this.RequestXmlMyPage();
		}
	}

	private string _AnalyzeArrayXmlVIP(string xmlString)
	{
		// The notice is cut straight out of the raw XML text. It runs from the first occurrence of
		// the fixed greeting marker up to the first occurrence of the fixed closing-tag sequence.
		int startIndex = xmlString.IndexOf("亲爱的");
		int endIndex = xmlString.IndexOf("</string></value><value><string>0</string></value><value><string>");
		// For example, with the marker at index 100 and the sequence at index 160, the result is
		// the 60 characters starting at 100. If the marker is absent, the result is an empty
		// string.
		if (startIndex >= 0)
		{
			xmlString = xmlString.Substring(startIndex, endIndex - startIndex);
		}
		else
		{
			xmlString = string.Empty;
		}
		return xmlString;
	}

	public void RequestXmlReceiveItemList()
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_RECEIVE_BOX_LIST))
		{
			return;
		}
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"userID",
				this._GetUserID()
			},
			{
				"password",
				this._GetUserPassword()
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeReceiveItemList)));
	}

	private void _XmlAnalyzeReceiveItemList(string xmlString)
	{
		// The first parse is a two-column block of total and enabled counts. Each row overwrites
		// itemPage.receiveTotalNum, so the last row wins.
		object[,] totalResult = this._AnalyzeArrayXml(xmlString, 2, false, 1, false);
		int receiveEnableNum = 0;
		for (int i = 0; i < totalResult.GetLength(0); i++)
		{
			int receiveTotalNum = Convert.ToInt32(totalResult[i, 0]);
			receiveEnableNum = Convert.ToInt32(totalResult[i, 1]);
			if (MenuManager.Instance())
			{
				MenuManager.Instance().itemPage.receiveTotalNum = receiveTotalNum;
			}
		}
		if (!this._IsAnalyzeNullXml(xmlString))
		{
			// Each seven-column row is: sender id, date, time, entry unique id, kind, object id
			// and info.
			object[,] itemResult = this._AnalyzeArrayXml(xmlString, 7, true, 2, false);
			for (int j = 0; j < itemResult.GetLength(0); j++)
			{
				MenuPageItem.ReceiveObjectInfo receiveObjectInfo = default(MenuPageItem.ReceiveObjectInfo);
				receiveObjectInfo.receiveFromID = Convert.ToInt32(itemResult[j, 0]);
				receiveObjectInfo.receiveYMD = itemResult[j, 1].ToString();
				receiveObjectInfo.receiveTime = itemResult[j, 2].ToString();
				receiveObjectInfo.receiveUniqueID = Convert.ToInt32(itemResult[j, 3]);
				int kind = Convert.ToInt32(itemResult[j, 4]);
				receiveObjectInfo.receiveID = Convert.ToInt32(itemResult[j, 5]);
				receiveObjectInfo.receiveInfo = Convert.ToInt32(itemResult[j, 6]);
				if (MenuManager.Instance())
				{
					// Kind 1 goes to the card list and kind 2 to the item list. Other kinds are
					// parsed but not added anywhere.
					if (kind == 1)
					{
						MenuManager.Instance().itemPage.AddReceiveCardInfo(receiveObjectInfo);
					}
					else if (kind == 2)
					{
						MenuManager.Instance().itemPage.AddReceiveItemInfo(receiveObjectInfo);
					}
				}
			}
		}
	}

	public void RequestXmlReceiveItemGet(int kindType, MenuPageItem.ReceiveObjectInfo[] receiveObject)
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_RECEIVE_BOX_GET))
		{
			return;
		}
		OrderedDictionary userInfo = new OrderedDictionary
		{
			{
				"userID",
				this._GetUserID()
			},
			{
				"password",
				this._GetUserPassword()
			}
		};
		// Each selected entry becomes its own dictionary, with keys suffixed by its index
		// (receiveID0 and kindID0, then receiveID1 and so on). All entries share kindType. An
		// empty array sends an empty list.
		OrderedDictionary[] receiveInfos = new OrderedDictionary[0];
		int receiveCount = receiveObject.Length;
		for (int i = 0; i < receiveCount; i++)
		{
			string receiveKey = "receiveID" + i;
			string kindKey = "kindID" + i;
			OrderedDictionary receiveInfo = new OrderedDictionary
			{
				{
					receiveKey,
					receiveObject[i].receiveUniqueID
				},
				{
					kindKey,
					kindType
				}
			};
			int index = receiveInfos.Length;
			Array.Resize<OrderedDictionary>(ref receiveInfos, index + 1);
			receiveInfos[index] = receiveInfo;
		}
		string postString = this._CreateXmlRpcArray2Request(userInfo, receiveInfos, this.SERVER_FUNC_NAME[(int)this.funcCallType], 0);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeReceiveItemGet)));
	}

	private void _XmlAnalyzeReceiveItemGet(string xmlString)
	{
		// Each seven-column row is: box entry unique id, result, kind, object id, amount, new
		// unique id, and exp.
		object[,] receiveResult = this._AnalyzeArrayXml(xmlString, 7, true, 1, false);
		for (int i = 0; i < receiveResult.GetLength(0); i++)
		{
			int receiveUniqueId = Convert.ToInt32(receiveResult[i, 0]);
			int result = Convert.ToInt32(receiveResult[i, 1]);
			int kind = Convert.ToInt32(receiveResult[i, 2]);
			int objectId = Convert.ToInt32(receiveResult[i, 3]);
			int amount = Convert.ToInt32(receiveResult[i, 4]);
			int uniqueId = Convert.ToInt32(receiveResult[i, 5]);
			int exp = Convert.ToInt32(receiveResult[i, 6]);
			// Only result 1 changes state. It first lowers both counters on the item page by one.
			if (result == 1)
			{
				MenuManager.Instance().itemPage.receiveTotalNum--;
				MenuManager.Instance().itemPage.receiveEnableNum--;
				if (kind == 1)
				{
					// The card is created from the server's object id and new unique id, then
					// fetched back by that unique id so the server-side exp can be added.
					this.m_NetDataManager.playerData.AddCard(objectId, uniqueId, 1, 0, 0);
					CardData cardData = this.m_NetDataManager.playerData.GetCardDataById(uniqueId);
					cardData.AddExp(exp);
					MenuPageItem.ReceiveObjectInfo itemInfo = default(MenuPageItem.ReceiveObjectInfo);
					itemInfo.receiveID = objectId;
					itemInfo.receiveInfo = amount;
					itemInfo.receiveUniqueID = uniqueId;
					MenuManager.Instance().itemPage.AddReceiveResultCardInfo(itemInfo);
					// The result entry is keyed by the new card's unique id, while the box entry
					// is deleted by its own unique id.
					MenuManager.Instance().itemPage.DeleteReceiveCardInfo(receiveUniqueId);
				}
				else if (kind == 2)
				{
					// Object id 100001 is added directly to dia. The friendship and star types go
					// through item params, and any other id is mapped with GetItemIdByServerId and
					// counted as an item.
					if (objectId == 100001)
					{
						this.m_NetDataManager.playerData.dia += amount;
					}
					else if (ItemData.GetItemTypeByServerItemNo(objectId) == ItemData.EItemType.eITEM_TYPE_FRIENDSHIP_100)
					{
						int friendPointParam = this.m_NetDataManager.playerData.itemData.databaseItem[0].param;
						// The amount is scaled by the param of databaseItem[0]; for example, a
						// param of 5 and an amount of 3 add 15 friend points. The star branch uses
						// databaseItem[1] in the same way.
						this.m_NetDataManager.playerData.friendPoint += friendPointParam * amount;
					}
					else if (ItemData.GetItemTypeByServerItemNo(objectId) == ItemData.EItemType.eITEM_TYPE_STAR_100)
					{
						int starParam = this.m_NetDataManager.playerData.itemData.databaseItem[1].param;
						this.m_NetDataManager.playerData.star += starParam * amount;
					}
					else
					{
						int itemId = ItemData.GetItemIdByServerId(objectId);
						this.m_NetDataManager.playerData.itemData.AddItemNum((ItemData.EItemType)itemId, amount);
					}
					MenuPageItem.ReceiveObjectInfo itemInfo2 = default(MenuPageItem.ReceiveObjectInfo);
					itemInfo2.receiveID = objectId;
					itemInfo2.receiveInfo = amount;
					// For items, the result entry and the deletion both use the box entry's unique
					// id.
					itemInfo2.receiveUniqueID = receiveUniqueId;
					MenuManager.Instance().itemPage.AddReceiveResultItemInfo(itemInfo2);
					MenuManager.Instance().itemPage.DeleteReceiveItemInfo(receiveUniqueId);
				}
			}
		}
	}

	public void RequestXmlCardGuideList()
	{
		if (!this._RequestXmlInitializeSetting(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_CARD_GUIDE_LIST))
		{
			return;
		}
		OrderedDictionary value = new OrderedDictionary
		{
			{
				"userID",
				this._GetUserID()
			},
			{
				"password",
				this._GetUserPassword()
			}
		};
		string postString = this._CreateXmlRpcRequest(value, this.SERVER_FUNC_NAME[(int)this.funcCallType]);
		base.StartCoroutine(this._ConnectWaitServer(postString, new Action<string>(this._XmlAnalyzeCardGuideList)));
	}

	private void _XmlAnalyzeCardGuideList(string xmlString)
	{
		// Each two-column row is a book id and its get type. Each row is applied to bookData with
		// false as the last argument.
		object[,] bookResult = this._AnalyzeArrayXml(xmlString, 2, true, 1, false);
		for (int i = 0; i < bookResult.GetLength(0); i++)
		{
			int bookId = Convert.ToInt32(bookResult[i, 0]);
			int bookKind = Convert.ToInt32(bookResult[i, 1]);
			if (MenuManager.Instance())
			{
				MenuManager.Instance().bookPage.bookData.SetGetTypeByBookId(bookId, (BookData.EGetType)bookKind, false);
			}
		}
	}
}
