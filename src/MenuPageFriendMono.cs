/*
 * Holds one row of friend data and the one-shot network coroutines of the friend page. Each
 * coroutine sends one AppNetworkManager request and yields a frame at a time until nextSequenceOK
 * or nextSequenceNG is set. On success it updates the friend page by opening dialogs, changing
 * state or editing FriendInfo rows, and every request is followed by ResetValue on either outcome.
 * Most coroutines that take an index read the friend's ID from that FriendInfo row. Every
 * coroutine ends by destroying its own GameObject, so one host object serves one request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// フレンド一覧情報クラス.
/// </summary>
public class InfoMenuPageFriendList {

	/// <summary>フレンド状態. The server states are 1 friend, 2 a request I sent and 4 a request
	/// sent to me, awaiting my approval; MAX is past them, for players the server gave no state.</summary>
	public enum EFriendState {
		/// <summary>
		/// Only the upper bound is declared; the code below compares friendState with raw numbers
		/// such as 2 rather than through this enum.
		/// </summary>
		eFRIEND_STATE_MAX = 5,
	}

	/// <summary>フレンドID.</summary>
	public int friendID { get; set; }

	/// <summary>モンスターID.</summary>
	public int cardID { get; set; }

	/// <summary>モンスターレベル.</summary>
	public int cardLevel { get; set; }

	/// <summary>フレンドレベル.</summary>
	public int friendLevel { get; set; }

	/// <summary>フレンド名.</summary>
	public string friendName { get; set; }

	/// <summary>最終アクセス.</summary>
	public int lastTime { get; set; }

	/// <summary>フレンド状態.</summary>
	public int friendState { get; set; }

	/// <summary>順番.</summary>
	public int index { get; set; }

	/// <summary>スキルレベル.</summary>
	public int skillLevel { get; set; }

	/// <summary>スキル経験値.</summary>
	public int skillExp { get; set; }

	/// <summary>挨拶可否状態.</summary>
	public bool isAbleGreeting { get; set; }
}


/// <summary>
/// フレンドページ通信中表現クラス.
/// </summary>
public class MenuPageFriendMono : MonoBehaviour
{
	/**
	 * インスタンスメソッド.
	 */

	/// <summary>Awake.</summary>
	private void Awake()
	{
		// Gives the host object a fixed name in the scene hierarchy, whatever it was instantiated
		// as.
		gameObject.name = "MenuPageFriendMono";
	}

	/// <summary>一覧取得用IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
    private IEnumerator GetFriendList()
    {
		// Cameraに接続したUIのEvent受付不許可
		CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

		// Friend List情報初期化
        MenuManager.Instance().friendPage.CreateInfoMenuPageFriendList(0);
        // Both the friend page and the FriendList singleton reinitialise their list with 0 before
        // the request is sent.
        FriendList.Instance().CreateInfoMenuPageFriendList(0);

    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendList();

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    // Yields one frame per check; this loop has no timeout, so the coroutine waits until
		    // the network manager sets one of the two flags.
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
	    	// On success the 2D layer is masked again and FriendList sets the friend count; if the
	    	// menu is not yet in the friend state a transition is requested with argument 3,
	    	// otherwise the open page moves to its admin view.
	    	AppNetworkManager.Instance().ResetValue();

			// Cameraに接続したUIのEvent受付不許可
			CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

			// FriendListからフレンド数をセット
	    	FriendList.Instance().SetFriendNum();

        	// Stateの遷移判定
			if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_FRIEND) {
				// 遷移リクエストをかける
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_FRIEND, 3);
			} else {
				// 次のステップ(※通常、Adminから操作が行われる場合の処理)
				MenuManager.Instance().friendPage.GoAdmin();
			}
        } else {
	    	// On failure only ResetValue runs; no dialog or state change happens, and the host is
	    	// still destroyed.
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>CDKIEnumerator.</summary>
	/// <returns>IEnumerator</returns>
	/// <param name="cdk_code">CDK文字列.</param>
    private IEnumerator CDK(string cdk_code)
    {
    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlCDK(cdk_code);

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    // The result dialog opens whether the request ended OK or NG, showing the friend
		    // page's result_msg as it stands after the reply.
		    yield return null;
	    }

    	// 結果メッセージ表示
    	MenuManager.Instance().friendPage.OpenMessageDialog(MenuManager.Instance().friendPage.result_msg);

		// 後処理
		AppNetworkManager.Instance().ResetValue();

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>挨拶IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
	/// <param name="index">現在地情報のIndex.</param>
    private IEnumerator Greeting(int index)
    {
    	// 現在地のIndexから挨拶先のIDを抽出
		int friendID = MenuManager.Instance().friendPage.FriendInfo[index].friendID;

    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendHello(friendID);

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    // The loop ends as soon as either flag is true; if both are set, the check below
		    // treats it as failure.
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
			// ダイアログ開く.
			MenuManager.Instance().friendPage.OpenGreetingDialog("friend/friend_dialog_greeting", index);

			// 挨拶ボタン非表示.
			GameObject friendTable = GameObject.Find("friend_table_" + index.ToString("D2"));
			// The row's object name is rebuilt from the index with two digits, so index 3 finds
			// "friend_table_03"; if it is not in the scene, the buttons and isAbleGreeting stay
			// unchanged.
			if (friendTable != null) {
				// Hides the active greeting button and shows the disabled one, so the same row
				// cannot greet again in this view.
				friendTable.transform.FindChild("btn_greeting").gameObject.SetActive(false);
				friendTable.transform.FindChild("btn_disable_greeting").gameObject.SetActive(true);

				// 挨拶可能状態はfalse
				MenuManager.Instance().friendPage.FriendInfo[index].isAbleGreeting = false;
			}
		}

		// 後処理
		AppNetworkManager.Instance().ResetValue();

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>解消IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
	/// <param name="index">現在地情報のIndex.</param>
    private IEnumerator Cancel(int index)
    {
    	// 現在地のIndexから解消先のIDを抽出
		int friendID = MenuManager.Instance().friendPage.FriendInfo[index].friendID;

    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendDissolve(friendID);

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
	    	AppNetworkManager.Instance().ResetValue();

			// Cameraに接続したUIのEvent受付不許可
			CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

			// Only a CancelResult of 1 opens the dissolve dialog; any other value shows text
			// 200052 in a message dialog.
			Debug.Log("Friend Cancel : " + MenuManager.Instance().friendPage.CancelResult);

			// 成功か失敗で処理分岐
			if(MenuManager.Instance().friendPage.CancelResult == 1) {
				// ダイアログ開く.
				MenuManager.Instance().friendPage.OpenDialog("friend/friend_dialog_cancel", string.Empty);
			} else {
				// ダイアログ開く.
				// メッセージ
				string message = TextData.GetTextByID(200052);
				MenuManager.Instance().friendPage.OpenMessageDialog(message);
			}
		} else {
	    	// On NG only the flags are reset; no dialog opens.
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>申請取消IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
	/// <param name="index">現在地情報のIndex.</param>
    private IEnumerator CancelApply(int index)
    {
    	// 現在地のIndexから解消先のIDを抽出
		int friendID = MenuManager.Instance().friendPage.FriendInfo[index].friendID;

    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendCancelMotion(friendID);

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
	    	// A FriendResult of 1 opens the cancel-apply dialog with a message built from a fixed
	    	// prefix, the friend's name and text 200018; any other value opens the same dialog
	    	// with a fixed error string.
	    	AppNetworkManager.Instance().ResetValue();

			// Cameraに接続したUIのEvent受付不許可
			CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

			// 成功か失敗で処理分岐
			if (MenuManager.Instance().friendPage.FriendResult == 1) {
				// ダイアログ開く.
				string message = "已取消向" + MenuManager.Instance().friendPage.FriendInfo[index].friendName + TextData.GetTextByID(200018);
				MenuManager.Instance().friendPage.OpenDialog("friend/friend_dialog_cancel_apply", message);
	    	} else {
				// ダイアログ開く.
				MenuManager.Instance().friendPage.OpenDialog("friend/friend_dialog_cancel_apply", "Error ! (CancelAppply)");
	    	}
		} else {
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>承認IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
	/// <param name="index">現在地情報のIndex.</param>
    private IEnumerator Approve(int index)
    {
    	// 現在地のIndexから解消先のIDを抽出
		int friendID = MenuManager.Instance().friendPage.FriendInfo[index].friendID;

    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendConfirm(friendID);

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
	    	// Approval success, FriendResult 1, shows the approve dialog with the friend's name
	    	// and text 200022; any other value shows text 200049 in a plain message dialog
	    	// instead.
	    	AppNetworkManager.Instance().ResetValue();

			// Cameraに接続したUIのEvent受付不許可
			CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

			// 成功か失敗で処理分岐
			if (MenuManager.Instance().friendPage.FriendResult == 1) {
				// ダイアログ開く.
				string message = "和" + MenuManager.Instance().friendPage.FriendInfo[index].friendName + TextData.GetTextByID(200022);
				MenuManager.Instance().friendPage.OpenDialog("friend/friend_dialog_approve", message);
	    	} else {
				MenuManager.Instance().friendPage.OpenMessageDialog(TextData.GetTextByID(200049));
	    	}
		} else {
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>承認拒否IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
	/// <param name="index">現在地情報のIndex.</param>
    private IEnumerator CancelApprove(int index)
    {
    	// 現在地のIndexから解消先のIDを抽出
		int friendID = MenuManager.Instance().friendPage.FriendInfo[index].friendID;

    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendDeny(friendID);

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
	    	// Unlike the approve and cancel-apply branches, here a FriendResult of 0 selects the
	    	// deny dialog, built from the name and text 200059; any other value skips the dialog.
	    	AppNetworkManager.Instance().ResetValue();

			// Cameraに接続したUIのEvent受付不許可
			CameraMask.Instance().CameraMaskOff(CameraMask.CameraLayerNo.eCAMERA_LAYER_NO_2D);

			// 成功か失敗で処理分岐
			if (MenuManager.Instance().friendPage.FriendResult == 0) {
				// ダイアログ開く.
				string message = "拒绝" + MenuManager.Instance().friendPage.FriendInfo[index].friendName + TextData.GetTextByID(200059);
				MenuManager.Instance().friendPage.OpenDialog("friend/friend_dialog_cancel_approve", message);
	    	} else {
	    		// Same call MenuPageFriendCancelApproveFinalizeButton makes on click, so the flow
	    		// continues without the dialog.
	    		MenuManager.Instance().friendPage.GoCancelApproveFinalize();
	    	}
		} else {
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>フレンドIDのみ検索.</summary>
	/// <returns>IEnumerator</returns>
	/// <param name="index">現在地情報のIndex.</param>
    private IEnumerator SearchFriendID(int index)
    {
		// The argument is the friend ID itself, not a FriendInfo index; it is sent unchanged.
		int friendID = index;

    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendSearchID(friendID);

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
				// 後処理
				AppNetworkManager.Instance().ResetValue();
				// 好友ID表示
				MenuManager.Instance().friendPage.GoDispID();
        } else {
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>おすすめのフレンド検索.</summary>
	/// <returns>IEnumerator</returns>
    private IEnumerator SearchRecommendFriend()
    {
    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendRecommend();

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    // After the reply, success calls GoDispID, the same step SearchFriendID takes.
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
			// 後処理
			AppNetworkManager.Instance().ResetValue();
			// 好友ID表示
			MenuManager.Instance().friendPage.GoDispID();
        } else {
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>申請IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
	/// <param name="index">現在地情報のIndex.</param>
    private IEnumerator ApplyFriend(int index)
    {
    	// 現在地のIndexから申請先のIDを抽出
		int friendID = MenuManager.Instance().friendPage.FriendInfo[index].friendID;

    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlFriendApplyMotion(
    		friendID,
    		0,
    		0,
    		0,
    		0,
    		AppNetworkManager.EFriendCallType.eFRIEND_CALL_MENU );

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    yield return null;
	    }

	    // 次のState処理に進むかを判定
	    if (AppNetworkManager.Instance().nextSequenceNG == false) {
	    	// Success opens the apply report via GoApplyFinalize; the request above filled only
	    	// the first of five ID slots and left the other four as 0.
	    	AppNetworkManager.Instance().ResetValue();

			// 報告ダイアログ
			MenuManager.Instance().friendPage.GoApplyFinalize();
		} else {
	    	// On NG the report is skipped; only ResetValue and the host's destruction follow.
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>一斉申請IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
    private IEnumerator ApplyAllFriend()
    {
    	// With no FriendInfo entries nothing is sent, no ResetValue runs and the host is simply
    	// destroyed.
    	if(MenuManager.Instance().friendPage.FriendInfo.Count > 0) {
			// フレンド情報(最大５件)
			int[] fid = new int[5];
			// idx counts entries in list order; FriendInfo must hold at most five here, since a
			// sixth would index past fid and throw.
			int idx = 0;
	    	// Entries in state 2 are sent as 0: IDs 11, 22, 33 with states 1, 2, 4 give fid {11,
	    	// 0, 33, 0, 0}, and unfilled slots stay 0 from array initialisation.
	    	foreach(InfoMenuPageFriendList info in MenuManager.Instance().friendPage.FriendInfo) {
				// 申請中
				if (info.friendState == 2) {
					// リクエストには0を指定する
					fid[idx++] = 0;
				} else {
					fid[idx++] = info.friendID;
				}
			}

	    	// リクエスト投げる
			// 送信上限数５で送信
	    	AppNetworkManager.Instance().RequestXmlFriendApplyMotion(
	    		fid[0],
	    		fid[1],
	    		fid[2],
	    		fid[3],
	    		fid[4],
	    		AppNetworkManager.EFriendCallType.eFRIEND_CALL_MENU );

	    	// 通信結果が返ってくるまで待機
		    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
			    yield return null;
		    }

		    // 次のState処理に進むかを判定
		    if (AppNetworkManager.Instance().nextSequenceNG == false) {
		    	// Success opens the same report step as a single apply.
		    	AppNetworkManager.Instance().ResetValue();

				// 報告ダイアログ
				MenuManager.Instance().friendPage.GoApplyFinalize();
			} else {
		    	AppNetworkManager.Instance().ResetValue();
			}
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>招待フレンド一覧取得用IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
    private IEnumerator GetInviteList()
    {
    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlInviteList();

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    yield return null;
	    }

        // 次のState処理に進むかを判定
        if (AppNetworkManager.Instance().nextSequenceNG == false) {
        	// Same pattern as GetFriendList: outside the friend state a transition is requested
        	// with argument 18, inside it the page moves straight to GoInvite.
        	AppNetworkManager.Instance().ResetValue();

        	// Stateの遷移判定
			if (MenuManager.Instance().state != MenuManager.EMenuState.eSTATE_FRIEND) {
				// 遷移リクエストをかける
				MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_FRIEND, 18 );
			} else {
				// 次のステップ(※通常、Adminから操作が行われる場合の処理)
				MenuManager.Instance().friendPage.GoInvite();
			}
        } else {
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}


	/// <summary>招待コード入力IEnumerator.</summary>
	/// <returns>IEnumerator</returns>
    private IEnumerator ConfirmInviteId(string inviteId)
    {
    	// リクエスト投げる
    	AppNetworkManager.Instance().RequestXmlInviteConfirmation(inviteId);

    	// 通信結果が返ってくるまで待機
	    while (AppNetworkManager.Instance().nextSequenceOK == false && AppNetworkManager.Instance().nextSequenceNG == false) {
		    yield return null;
	    }

        // 次のState処理に進むかを判定
        if (AppNetworkManager.Instance().nextSequenceNG == false) {
        	// resultType selects the outcome: success goes to the reward step, and each of the
        	// three error types opens a common_result dialog with title text 169023 and its own
        	// message. A type not listed opens nothing.
        	AppNetworkManager.Instance().ResetValue();

			// 結果種別で処理分岐.
        	switch (MenuManager.Instance().friendPage.resultType) {
			// Success opens no dialog here; GoReward takes over.
			case InviteResultType.eTYPE_SUCCESS:
				// 招待報酬画面へ.
        		MenuManager.Instance().friendPage.GoReward();
				break;
			case InviteResultType.eTYPE_INVALID_ID:
				{
					// Storing the dialog in dialogObject lets the friend page's close buttons and
					// the label adjustment below reach it.
					MenuManager.Instance().friendPage.dialogObject = MenuUtility.OpenDialog("common/common_result",
						TextData.GetTextByID(169023), TextData.GetTextByID(169024));
				}
				break;
			case InviteResultType.eTYPE_OWN_ID:
				{
					MenuManager.Instance().friendPage.dialogObject = MenuUtility.OpenDialog("common/common_result",
						TextData.GetTextByID(169023), TextData.GetTextByID(169025));
				}
				break;
			case InviteResultType.eTYPE_NOT_AVAILABLE:
				{
					MenuManager.Instance().friendPage.dialogObject = MenuUtility.OpenDialog("common/common_result",
						TextData.GetTextByID(169023), TextData.GetTextByID(169026));
				}
				break;
        	}

			// Runs after every case, including success and any unlisted type, on whatever
			// dialogObject then holds; it expects a child named "text" with a UILabel.
			UILabel textLabel = MenuManager.Instance().friendPage.dialogObject.transform.FindChild("text").GetComponent<UILabel>();
			// Moves the label 60 units down, so local y 20 becomes -40; the top pivot set next
			// keeps its top edge fixed as the text grows.
			textLabel.transform.localPosition -= new Vector3(0f, 60f, 0f);
			textLabel.pivot = UIWidget.Pivot.Top;
        } else {
	    	AppNetworkManager.Instance().ResetValue();
		}

		//■ Mono終了処理
		Destroy(this.gameObject);
	}
}
