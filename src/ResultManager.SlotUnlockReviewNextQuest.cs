/*
 * Runs the later part of the quest result screen as a frame-driven state machine: slot unlock
 * notices, the review-for-stones offer and its server request, then the next-quest panel with its
 * buttons and hint popup. Each state has Init, Update and Exit methods, and _ChangeState is
 * assumed to call them in that order. The Update methods poll for finished animations or button
 * taps each frame. The states pass work along through shared fields: the m_SlotUnlockId queue, the
 * prefab instances created in the In states and destroyed in the Out states' Exit, m_NextPageState
 * (set before an Out state and reset to eSTATE_NONE on its Exit), and m_ResultData, which holds
 * the review stone state, the cached next quest and the card-over count.
 */
using System;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// 結果画面マネージャ
/// </summary>
public partial class ResultManager : MonoBehaviour
{
	// ■ステートメソッド
	////////////////////////////////////////////////////////////////
	// ★スロットアンロック演出イン
	private void _InitStateSlotUnlockIn()
	{
		// 親取得
		Transform parentTrans = GameObject.Find(NORMAL_PANEL_NAME).transform;

		// インスタンス生成
		m_SlotUnlockTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_slot_unlock", parentTrans);

		// 値取得
		SlotManager.ESlotHitType slotType = (SlotManager.ESlotHitType)m_SlotUnlockId[0];
		// All four strings start empty, so a hit type that no case below handles leaves the icon
		// name and the three labels blank instead of failing.
		string itemSprite = string.Empty;
		string itemName = string.Empty;
		string itemDetail = string.Empty;
		string itemSerif = string.Empty;
		// The hit type comes from the head of m_SlotUnlockId, so the queue must hold at least one
		// entry when this state starts. Each entry is shown once, in queue order.
		switch (slotType)
		{
		// 銅貨
		case SlotManager.ESlotHitType.eTYPE_COIN_BIG:
			itemSprite = SPRITE_BIG_COIN;
			itemName = TextData.GetTextByID(TEXT_ID_UNLOCK_NAME_BIG_COIN);
			itemDetail = TextData.GetTextByID(TEXT_ID_UNLOCK_DETAIL_BIG_COIN);
			itemSerif = TextData.GetTextByID(TEXT_ID_UNLOCK_SERIF_BIG_COIN);
			break;

		// 肉
		case SlotManager.ESlotHitType.eTYPE_PORTION_S:
		// Both portion sizes share the meat visuals and texts.
		case SlotManager.ESlotHitType.eTYPE_PORTION_L:
			itemSprite = SPRITE_MEAT;
			itemName = TextData.GetTextByID(TEXT_ID_UNLOCK_NAME_MEAT);
			itemDetail = TextData.GetTextByID(TEXT_ID_UNLOCK_DETAIL_MEAT);
			itemSerif = TextData.GetTextByID(TEXT_ID_UNLOCK_SERIF_MEAT);
			break;

		// 王冠
		case SlotManager.ESlotHitType.eTYPE_CROWN:
			itemSprite = SPRITE_CROWN;
			itemName = TextData.GetTextByID(TEXT_ID_UNLOCK_NAME_CROWN);
			itemDetail = TextData.GetTextByID(TEXT_ID_UNLOCK_DETAIL_CROWN);
			itemSerif = TextData.GetTextByID(TEXT_ID_UNLOCK_SERIF_CROWN);
			break;

		// 救急車
		case SlotManager.ESlotHitType.eTYPE_APPLE:
		// eTYPE_APPLE shares the ambulance visuals and texts.
		case SlotManager.ESlotHitType.eTYPE_AMBULANCE:
			itemSprite = SPRITE_AMBULANCE;
			itemName = TextData.GetTextByID(TEXT_ID_UNLOCK_NAME_AMBULANCE);
			itemDetail = TextData.GetTextByID(TEXT_ID_UNLOCK_DETAIL_AMBULANCE);
			itemSerif = TextData.GetTextByID(TEXT_ID_UNLOCK_SERIF_AMBULANCE);
			break;

		// 鍵
		case SlotManager.ESlotHitType.eTYPE_KEY:
			itemSprite = SPRITE_KEY;
			itemName = TextData.GetTextByID(TEXT_ID_UNLOCK_NAME_KEY);
			itemDetail = TextData.GetTextByID(TEXT_ID_UNLOCK_DETAIL_KEY);
			itemSerif = TextData.GetTextByID(TEXT_ID_UNLOCK_SERIF_KEY);
			break;

		// シールド
		case SlotManager.ESlotHitType.eTYPE_SHEILD:
			itemSprite = SPRITE_SHIELD;
			itemName = TextData.GetTextByID(TEXT_ID_UNLOCK_NAME_SHIELD);
			itemDetail = TextData.GetTextByID(TEXT_ID_UNLOCK_DETAIL_SHIELD);
			itemSerif = TextData.GetTextByID(TEXT_ID_UNLOCK_SERIF_SHIELD);
			break;

		// 砂時計
		case SlotManager.ESlotHitType.eTYPE_WATCH:
			itemSprite = SPRITE_WATCH;
			itemName = TextData.GetTextByID(TEXT_ID_UNLOCK_NAME_WATCH);
			itemDetail = TextData.GetTextByID(TEXT_ID_UNLOCK_DETAIL_WATCH);
			itemSerif = TextData.GetTextByID(TEXT_ID_UNLOCK_SERIF_WATCH);
			break;

		// 剣
		case SlotManager.ESlotHitType.eTYPE_SWORD:
			itemSprite = SPRITE_SWORD;
			itemName = TextData.GetTextByID(TEXT_ID_UNLOCK_NAME_SWORD);
			itemDetail = TextData.GetTextByID(TEXT_ID_UNLOCK_DETAIL_SWORD);
			itemSerif = TextData.GetTextByID(TEXT_ID_UNLOCK_SERIF_SWORD);
			break;
		}

		// アイテム画像
		UISprite spriteTop = m_SlotUnlockTop.transform.FindChild("item_icon").GetComponent<UISprite>();
		spriteTop.spriteName = itemSprite;
		// アイテム名
		UILabel labelTop = m_SlotUnlockTop.transform.FindChild("text_item_name").GetComponent<UILabel>();
		labelTop.text = itemName;
		// アイテム詳細
		labelTop = m_SlotUnlockTop.transform.FindChild("text_item").GetComponent<UILabel>();
		labelTop.text = itemDetail;
		// セリフ
		labelTop = m_SlotUnlockTop.transform.FindChild("text_serif").GetComponent<UILabel>();
		// Once the labels are filled, the head entry is dropped from m_SlotUnlockId. The out
		// state's Count checks then see only the unlocks still waiting.
		labelTop.text = itemSerif;

		// リストから削除
		m_SlotUnlockId.RemoveAt(0);

		// アニメ再生
		m_SlotUnlockTop.animation.Play(TOP_IN_ANIM);
	}

	////////////////////////////////////////////////////////////////
	// ★スロットアンロック演出インの更新
	private void _UpdateStateSlotUnlockIn()
	{
		// OK is not read until the in animation has finished. The wait is polled once per frame.
		if (!m_SlotUnlockTop.animation.isPlaying)
		{
			_ChangeState(EResultState.eSTATE_SLOT_UNLOCK);
		}
	}

	////////////////////////////////////////////////////////////////
	// ★スロットアンロック演出インの破棄
	private void _ExitStateSlotUnlockIn()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★スロットアンロック
	private void _InitStateSlotUnlock()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★スロットアンロックの更新
	private void _UpdateStateSlotUnlock()
	{
		// OKボタン
		CommonButton okBtn = m_SlotUnlockTop.transform.Find("ok_btn").GetComponent<CommonButton>();
		// Tapping OK is the only way out of this state. The out state decides what comes next.
		if (okBtn.isTap)
		{
			// ボタン操作無効
			okBtn.ResetTap();
			// 決定音
			SoundCommon.PlaySound("sound_sys_decide", false);

			// スロットアンロック演出アウトへ
			_ChangeState(EResultState.eSTATE_SLOT_UNLOCK_OUT);
		}
	}

	////////////////////////////////////////////////////////////////
	// ★スロットアンロックの破棄
	private void _ExitStateSlotUnlock()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★スロットアンロック演出アウト
	private void _InitStateSlotUnlockOut()
	{
		// 上部演出データなし
		if (m_ResultTutorial == null)
		{
			// アニメ再生
			m_SlotUnlockTop.animation.Play(TOP_OUT_ANIM);
		}

		// 次の演出がなければヘッダを隠す
		if (m_SlotUnlockId.Count == 0 && !_IsReviewStonePhase() && !_IsAbleGetStone())
		{
			// The header is hidden only when the next-quest panel follows directly.
			// _InitStateNextQuestIn plays the header back in if its result view is still active.
			m_HeaderAnim.Play(HEADER_OUT_ANIM);
		}
	}

	////////////////////////////////////////////////////////////////
	// ★スロットアンロック演出アウトの更新
	private void _UpdateStateSlotUnlockOut()
	{
		// アニメ再生終了
		if (!m_SlotUnlockTop.animation.isPlaying)
		{
			//ヒヤリハット演出
			if (m_ResultTutorial != null && m_SlotUnlockId.Count == 0)
			{
				// In the tutorial flow, once the unlocks are used up the screen fades out to the
				// menu scene, skipping the review and next-quest steps. Because the out animation
				// is not started in that case, the check above passes as soon as the in animation
				// has ended.
				m_NextScene = "menu";
				_ChangeState(EResultState.eSTATE_FADE_OUT_WAIT);
			}
			// スロットアンロック演出
			else if (0 < m_SlotUnlockId.Count)
			{
				// More unlocks are queued, so the cycle loops back to the in state. That state
				// loads a fresh prefab, because Exit destroys the current one.
				_ChangeState(EResultState.eSTATE_SLOT_UNLOCK_IN);
			}
			// 石クリアレビュー確認
			else if (_IsReviewStonePhase())
			{
				// When no unlock is left, the order of priority is the review offer, then the
				// stone request, then the next-quest panel.
				_ChangeState(EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN);
			}
			// 石取得可能かどうか
			else if (_IsAbleGetStone())
			{
				// This goes straight to the stone request without showing the offer, as
				// _IsAbleGetStone reports.
				_ChangeState(EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT);
			}
			else
			{
				// ネクストクエスト演出イン
				_ChangeState(EResultState.eSTATE_NEXT_QUEST_IN);
			}

		}
	}

	////////////////////////////////////////////////////////////////
	// ★スロットアンロック演出アウトの破棄
	private void _ExitStateSlotUnlockOut()
	{
		// インスタンス削除
		Destroy(m_SlotUnlockTop);
		// Clearing the reference lets the next unlock or later states start without a leftover
		// instance.
		m_SlotUnlockTop = null;
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明イン
	private void _InitStateReviewStoneConfirmIn()
	{
		// 親取得
		Transform parentTrans = GameObject.Find(POPUP_PANEL_NAME).transform;

		// インスタンス生成
		m_ReviewStoneConfirmTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_review01", parentTrans , RESOURCE_REVIEW_CONFIRM);

		// エルディア石獲得数
		int revStone = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_REVIEW_STONE_NUM);
		// The stone count is a constant parameter and is written into the text's tag. For example,
		// a parameter of 5 makes the message carry "5".
		string revStoneStr = TextData.GetTextByID(TEXT_ID_REVIEW_CONFIRM_INFO);
		revStoneStr = Utility.ConvertTagToString(revStoneStr, revStone.ToString(), ETagType.eTAG_STRING, 0);
		UILabel label = m_ReviewStoneConfirmTop.transform.FindChild("text").GetComponent<UILabel>();
		label.text = revStoneStr;

		// アニメ再生
		m_ReviewStoneConfirmTop.animation.Play(TOP_IN_ANIM);
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明インの更新
	private void _UpdateStateReviewStoneConfirmIn()
	{
		// The null guard keeps this poll from throwing if the instance is already gone.
		if (m_ReviewStoneConfirmTop != null)
		{
			// アニメ再生終了
			if (!m_ReviewStoneConfirmTop.animation.isPlaying)
			{
				// 石クリアレビュー説明
				_ChangeState(EResultState.eSTATE_REVIEW_STONE_CONFIRM);
			}
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明インの破棄
	private void _ExitStateReviewStoneConfirmIn()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明
	private void _InitStateReviewStoneConfirm()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明の更新
	private void _UpdateStateReviewStoneConfirm()
	{
		// キャンセルボタン
		CommonButton cancelBtn = m_ReviewStoneConfirmTop.transform.FindChild("close_btn").GetComponent<CommonButton>();
		// The "close_btn" and "cancel_btn" children both decline the offer and lead to the same
		// result: the next-quest panel after the out animation.
		if (cancelBtn.isTap)
		{
			// ボタン操作無効
			cancelBtn.ResetTap();
			// キャンセル音
			SoundCommon.PlaySound("sound_sys_cancel", false);
			// 次のページステート
			m_NextPageState = EResultState.eSTATE_NEXT_QUEST_IN;
			// 石クリアレビュー説明アウト
			_ChangeState(EResultState.eSTATE_REVIEW_STONE_CONFIRM_OUT);
			return;
		}

		// とじるボタン
		CommonButton closeBtn = m_ReviewStoneConfirmTop.transform.FindChild("cancel_btn").GetComponent<CommonButton>();
		if (closeBtn.isTap)
		{
			// ボタン操作無効
			closeBtn.ResetTap();
			// キャンセル音
			SoundCommon.PlaySound("sound_sys_cancel", false);
			// 次のページステート
			m_NextPageState = EResultState.eSTATE_NEXT_QUEST_IN;
			// 石クリアレビュー説明アウト
			_ChangeState(EResultState.eSTATE_REVIEW_STONE_CONFIRM_OUT);
			return;
		}

		// レビューOKボタン
		CommonButton revOkBtn = m_ReviewStoneConfirmTop.transform.FindChild("review_btn").GetComponent<CommonButton>();
		// Accepting sets the review stone state to waiting and saves it locally before leaving.
		// The out state then reads that flag, and the later stone request happens with the
		// accepted state already stored.
		if (revOkBtn.isTap)
		{
			// ボタン操作無効
			revOkBtn.ResetTap();
			// 決定音
			SoundCommon.PlaySound("sound_sys_decide", false);

			// 状態変更
			m_ResultData.reviewStoneState = ResultData.EReviewStoneState.eSTATE_REVIEW_STONE_WAIT;
			// ローカル保存
			m_ResultData.Save();

			// 次のページステート
			m_NextPageState = EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT;
			// 石クリアレビュー説明アウト
			_ChangeState(EResultState.eSTATE_REVIEW_STONE_CONFIRM_OUT);
			return;
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明の破棄
	private void _ExitStateReviewStoneConfirm()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明アウト
	private void _InitStateReviewStoneConfirmOut()
	{
		// インスタンス削除済み
		if (m_ReviewStoneConfirmTop != null)
		{
			// アニメ再生
			m_ReviewStoneConfirmTop.animation.Play(TOP_OUT_ANIM);
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明アウトの更新
	private void _UpdateStateReviewStoneConfirmOut()
	{
		if (m_ReviewStoneConfirmTop != null)
		{
			// アニメ再生終了
			if (!m_ReviewStoneConfirmTop.animation.isPlaying)
			{
				// レビューOK
				if (m_ResultData.reviewStoneState == ResultData.EReviewStoneState.eSTATE_REVIEW_STONE_WAIT)
				{
					// An external page is opened only when the review was accepted. Declining
					// leaves the state as it was, so nothing opens.
					Application.OpenURL("http://update.example/coinsaga/update/?pf=DOWNJOY");
				}


				// 次のページへ
				_ChangeState(m_NextPageState);
			}
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー説明アウトの破棄
	private void _ExitStateReviewStoneConfirmOut()
	{
		// 次のページステート
		m_NextPageState = EResultState.eSTATE_NONE;

		// インスタンス削除
		Destroy(m_ReviewStoneConfirmTop);
		// Exit resets m_NextPageState before the destroy, so a later out state cannot inherit an
		// old target.
		m_ReviewStoneConfirmTop = null;
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー通信待ち
	private void _InitStateReviewStoneNetworkWait()
	{
		// 通信(エルディア石リクエスト)
		AppNetworkManager.Instance().RequestXmlQuestReviewStone();
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー通信待ちの更新
	private void _UpdateStateReviewStoneNetworkWait()
	{
		// The request is sent once in Init. This poll only reacts when the finished call is the
		// review-stone request. After a failure, the error state re-enters this state, which
		// re-sends the request, so the retry happens on the next frame and repeats until the
		// request succeeds.
		if (AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_REVIEW_STONE))
		{
			// 通信終了
			if (AppNetworkManager.Instance().nextSequenceOK)
			{
				// 通信終了OK
				AppNetworkManager.Instance().ResetValue();

				// ローカル保存
				m_ResultData.Save();

				// 石クリアレビュー結果イン
				_ChangeState(EResultState.eSTATE_REVIEW_STONE_RESULT_IN);
			}
			else if (AppNetworkManager.Instance().nextSequenceNG)
			{
				// 通信終了NG
				AppNetworkManager.Instance().ResetValue();

				// 石クリアレビュー通信エラー
				_ChangeState(EResultState.eSTATE_REVIEW_STONE_NETWORK_ERROR);
			}
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー通信待ちの破棄
	private void _ExitStateReviewStoneNetworkWait()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー通信エラー
	private void _InitStateReviewStoneNetworkError()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー通信エラーの更新
	private void _UpdateStateReviewStoneNetworkError()
	{
		// 通信リトライ
		_ChangeState(EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT);
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー通信エラーの破棄
	private void _ExitStateReviewStoneNetworkError()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果イン
	private void _InitStateReviewStoneResultIn()
	{
		// 親取得
		Transform parentTrans = GameObject.Find(POPUP_PANEL_NAME).transform;

		// インスタンス生成
		m_ReviewStoneResultTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_review02", parentTrans, RESOURCE_REVIEW_RESULT);

		// エルディア石獲得数
		int revStone = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_REVIEW_STONE_NUM);
		// The stone count is inserted the same way as in the confirm popup, using the result text
		// ID.
		string revStoneStr = TextData.GetTextByID(TEXT_ID_REVIEW_RESULT_INFO);
		revStoneStr = Utility.ConvertTagToString(revStoneStr, revStone.ToString(), ETagType.eTAG_STRING, 0);
		UILabel label = m_ReviewStoneResultTop.transform.FindChild("text").GetComponent<UILabel>();
		label.text = revStoneStr;

		// アニメ再生
		m_ReviewStoneResultTop.animation.Play(TOP_IN_ANIM);
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果インの更新
	private void _UpdateStateReviewStoneResultIn()
	{
		// The in animation must finish before the buttons are read.
		if (m_ReviewStoneResultTop != null)
		{
			// アニメ再生終了
			if (!m_ReviewStoneResultTop.animation.isPlaying)
			{
				// 石クリアレビュー結果
				_ChangeState(EResultState.eSTATE_REVIEW_STONE_RESULT);
			}
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果インの破棄
	private void _ExitStateReviewStoneResultIn()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果
	private void _InitStateReviewStoneResult()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果の更新
	private void _UpdateStateReviewStoneResult()
	{
		// とじるボタン
		CommonButton cancelBtn = m_ReviewStoneResultTop.transform.FindChild("close_btn").GetComponent<CommonButton>();
		// The close and OK buttons do the same thing. Both lead to the next-quest panel through
		// the out animation.
		if (cancelBtn.isTap)
		{
			// 決定音
			SoundCommon.PlaySound("sound_sys_decide", false);
			// ボタン操作無効
			cancelBtn.ResetTap();
			// 次のページステート
			m_NextPageState = EResultState.eSTATE_NEXT_QUEST_IN;
			// 石クリアレビュー結果アウト
			_ChangeState(EResultState.eSTATE_REVIEW_STONE_RESULT_OUT);
			return;
		}

		// OKボタン
		CommonButton okBtn = m_ReviewStoneResultTop.transform.FindChild("ok_btn").GetComponent<CommonButton>();
		if (okBtn.isTap)
		{
			// 決定音
			SoundCommon.PlaySound("sound_sys_decide", false);
			// ボタン操作無効
			okBtn.ResetTap();
			// 次のページステート
			m_NextPageState = EResultState.eSTATE_NEXT_QUEST_IN;
			// 石クリアレビュー結果アウト
			_ChangeState(EResultState.eSTATE_REVIEW_STONE_RESULT_OUT);
			return;
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果の破棄
	private void _ExitStateReviewStoneResult()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果アウト
	private void _InitStateReviewStoneResultOut()
	{
		// インスタンス削除済み
		if (m_ReviewStoneResultTop != null)
		{
			// アニメ再生
			m_ReviewStoneResultTop.animation.Play(TOP_OUT_ANIM);
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果アウトの更新
	private void _UpdateStateReviewStoneResultOut()
	{
		// The state moves on only after the out animation has stopped, to whatever m_NextPageState
		// the button set.
		if (m_ReviewStoneResultTop != null)
		{
			// アニメ再生終了
			if (!m_ReviewStoneResultTop.animation.isPlaying)
			{
				// 次のページへ
				_ChangeState(m_NextPageState);
			}
		}
	}

	////////////////////////////////////////////////////////////////
	// ★石クリアレビュー結果アウトの破棄
	private void _ExitStateReviewStoneResultOut()
	{
		// インスタンス削除
		Destroy(m_ReviewStoneResultTop);
		// Clearing the reference and resetting m_NextPageState leaves no popup state behind for
		// the next-quest panel.
		m_ReviewStoneResultTop = null;

		// 次のページステート
		m_NextPageState = EResultState.eSTATE_NONE;
	}

	////////////////////////////////////////////////////////////////
	// ★ネクストクエスト演出イン
	private void _InitStateNextQuestIn()
	{
		// 親取得
		Transform parentTrans = GameObject.Find(NORMAL_PANEL_NAME).transform;

		// インスタンス生成
		if (m_NextQuestTop == null)
		{
			// The panel is built only once per result screen. Re-entering this state reuses the
			// instance, so the button setup and the position shift below run a single time.
			m_NextQuestTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_go_next_quest", parentTrans);

			// レジェンドパネルボタン
			Transform buttonTrans = m_NextQuestTop.transform.FindChild("legend_btn");

			// レジェンドパネルボタンデータあり
			if (m_ResultData.panelButtonData.sheetID > 0)
			{
				// レジェンドパネルボタン
				LegendPanelView.SetPanelButton(buttonTrans, m_ResultData.panelButtonData);
			}
			// ボタンデータなし 奴隷パネル
			else
			{
				// オブジェクト非アクティブ
				buttonTrans.gameObject.SetActive(false);
				// 位置調整
				int childNum = m_NextQuestTop.transform.childCount;
				// With no panel button data, the legend button is hidden and every direct child
				// moves up 150 units to close the gap. For example, a child at y = -200 ends at y
				// = -50.
				Transform childTrans = null;
				for (int i = 0; i < childNum; i++)
				{
					childTrans = m_NextQuestTop.transform.GetChild(i);
					Vector3 pos = childTrans.localPosition;
					childTrans.localPosition = new Vector3(pos.x, pos.y + 150f, pos.z);
				}
			}
		}

		// アニメ再生
		m_NextQuestTop.animation.Play(TOP_IN_ANIM);

		// ヘッダ結果表示あり
		if (m_HeaderResult.activeInHierarchy)
		{
			// アニメ再生
			m_HeaderAnim.Play(HEADER_IN_ANIM);
			// 結果表示非アクティブ
			m_HeaderResult.SetActive(false);
			// ゲージ表示
			m_HeaderGauge.SetActive(true);
			// The header's result view gives way to the stamina gauge the first time this state
			// runs. After that, the activeInHierarchy check skips this block.
			m_HeaderGaugeInner.SetActive(true);
		}

		// 次のクエストデータなし
		if (m_ResultData.nextQuestData == null)
		{
			// エリアリスト
			DatabaseArea[] databaseAreaList = DatabaseArea.Load("database/area");
			// クエストデータ
			QuestManager questManager = DataManager.Instance().questManager;
			// エリアID
			int areaId = questManager.questData.databaseArea.areaId;

			// 日替りならスキップ
			if (QuestData.IsDayQuestArea(areaId) || QuestData.IsGuerrillaQuestArea(areaId))
			{
			}
			// イベントクエスト
			else if (QuestData.IsEventQuestArea(areaId))
			{
				// クエストデータ作成
				m_ResultData.nextQuestData = new QuestData();
				// For event areas, candidate area IDs are eventId * 1000 + i for i = 1 to 99. With
				// eventId 3 that is 3001, 3002 and so on. Each ID found in the area table has its
				// stage file loaded and searched for nextStageInfo.stageID.
				DatabaseStage[] databaseStageList = null;

				// イベントID取得
				int eventId = QuestData.GetEventIdByAreaId(areaId);
				// エリア分回す
				for (int i = 1; i < 100; i++)
				{
					// エリアID作成 イベントID * 1000 + nエリア
					int id = (eventId * 1000) + i;

					// エリアループ
					for (int j = 0; j < databaseAreaList.Length; j++)
					{
						// 次のエリアではない
						if (id != databaseAreaList[j].areaId)
						{
							// Areas are matched by exact ID. An ID missing from the table leaves
							// databaseArea as it was on the previous pass.
							continue;
						}
						// エリアデータ
						m_ResultData.nextQuestData.databaseArea = databaseAreaList[j];
						// Only the first matching area entry is used.
						break;
					}

					// 対象エリアある
					if (m_ResultData.nextQuestData.databaseArea.areaId > 0 &&
						QuestData.IsEventQuestArea(m_ResultData.nextQuestData.databaseArea.areaId))
					{
						// ステージリスト
						databaseStageList = DatabaseStage.Load("database/stage/stage" + m_ResultData.nextQuestData.databaseArea.areaId.ToString("D6"));
						// ステージループ
						for (int n = 0; n < databaseStageList.Length; n++)
						{
							// 次のステージじゃない
							if (m_ResultData.nextStageInfo.stageID != databaseStageList[n].stageId)
							{
								// The target is the stage whose ID equals nextStageInfo.stageID
								// from the result data, not the stage after the one just played.
								continue;
							}
							// ステージデータ
							m_ResultData.nextQuestData.databaseStage = databaseStageList[n];
							// When the stage is found, the area loop below ends on this pass.
							break;
						}
					}

					// 最後のエリア
					if (m_ResultData.nextQuestData.databaseStage.stageId > 0)
					{
						// The search stops at the first area whose stage list holds the target
						// stage. If none does, all 99 candidates are tried.
						break;
					}
				}
			}
			// 通常XML読込
			else
			{
				// クエストデータ作成
				m_ResultData.nextQuestData = new QuestData();
				// 現在のステージID
				int currentStageId = questManager.questData.databaseStage.stageId;
				// ステージリスト
				DatabaseStage[] databaseStageList = DatabaseStage.Load("database/stage/stage" + areaId.ToString("D6"));
				// 最後のステージ
				for (int i = 0; i < databaseStageList.Length; i++)
				{
					// クエスト終了ステージと違う
					if (currentStageId != databaseStageList[i].stageId)
					{
						// The search first finds the position of the stage just played in its own
						// area's stage list.
						continue;
					}
					// ステージ最後じゃなければネクスト
					if (i < databaseStageList.Length - 1)
					{
						// 次ステージ
						m_ResultData.nextQuestData.databaseStage = databaseStageList[i + 1];
						// エリアは同じ
						m_ResultData.nextQuestData.databaseArea = questManager.questData.databaseArea;
						// The next stage in the same area is chosen. For example, with stages
						// [101, 102, 103], finishing 102 gives 103, while finishing 103 gives no
						// stage here.
						break;
					}
				}

				// ステージが見つかっていなければネクストエリア
				if (m_ResultData.nextQuestData.databaseStage.stageId <= 0)
				{
					// 現在のエリア
					for (int i = 0; i < databaseAreaList.Length; i++)
					{
						// クエスト終了エリアと違う
						if (areaId != databaseAreaList[i].areaId)
						{
							// If the area is not the last in the table, the next area in table
							// order becomes the candidate. The last area leaves the candidate
							// unchanged.
							continue;
						}
						// エリア最後じゃなければネクスト
						if (i < databaseAreaList.Length - 1)
						{
							// 次エリア
							m_ResultData.nextQuestData.databaseArea = databaseAreaList[i + 1];
						}
					}

					// 次エリアがあり通常のクエストならば
					if (m_ResultData.nextQuestData.databaseArea.areaId > 0 &&
						QuestData.IsNormalQuestArea(m_ResultData.nextQuestData.databaseArea.areaId))
					{
						// ステージリスト
						databaseStageList = DatabaseStage.Load("database/stage/stage" + m_ResultData.nextQuestData.databaseArea.areaId.ToString("D6"));
						// ステージは最初から
						m_ResultData.nextQuestData.databaseStage = databaseStageList[0];
					}
				}
			}
		}

		// クエストデータがあればネクストクエスト
		if (m_ResultData.nextQuestData != null &&
			m_ResultData.nextQuestData.databaseStage != null && m_ResultData.nextQuestData.databaseStage.stageId > 0 &&
			DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_CLEAR)
		{
			// ネクストクエスト
			GameObject nextQuestObj = m_NextQuestTop.transform.FindChild("next_quest").gameObject;

			// インスタンス
			QuestStageTable questStageTable = new QuestStageTable(nextQuestObj, m_ResultData.nextQuestData.databaseStage, false);
			// 初期化
			questStageTable.SetStageTable(m_ResultData.nextStageInfo);
		}
		// なければ非アクティブ
		else
		{
			// The next-quest block is hidden when no stage with an ID above zero was found, as for
			// day and guerrilla areas. It is also hidden when the quest state is not clear, for
			// example after retiring.
			m_NextQuestTop.transform.Find("next_quest").gameObject.SetActive(false);
		}

		// カードオーバー処理あり
		if (m_ResultData.overCardNum > 0)
		{
			// メッセージ
			string message = TextData.GetTextByID(170000) + m_ResultData.overCardNum.ToString() + TextData.GetTextByID(170001);
			// ダイアログ
			m_DialogCardOver = MenuUtility.OpenDialog("common/common_dialog", string.Empty, message, POPUP_PANEL_NAME);
			// カードオーバー数リセット
			m_ResultData.overCardNum = 0;
			// ポップアップしない
			m_CanPopup = false;
		}

		// ヘッダー状態の更新
		_UpdateHeaderStatus();
	}

	////////////////////////////////////////////////////////////////
	// ★ネクストクエスト演出インの破棄
	private void _ExitStateNextQuestIn()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★ネクストクエスト演出インの更新
	private void _UpdateStateNextQuestIn()
	{
		// ヘッダー状態の更新
		_UpdateHeaderStatus();

		// アニメ再生終了していたら
		if (!m_NextQuestTop.animation.isPlaying)
		{
			// ネクストクエスト
			_ChangeState(EResultState.eSTATE_NEXT_QUEST);
		}
	}

	////////////////////////////////////////////////////////////////
	// ★ネクストクエスト
	private void _InitStateNextQuest()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★ネクストクエストの破棄
	private void _ExitStateNextQuest()
	{
	}

	////////////////////////////////////////////////////////////////
	// ★ネクストクエストの更新
	private void _UpdateStateNextQuest()
	{
		// ヘッダー状態の更新
		_UpdateHeaderStatus();

		// レジェンドパネルボタン
		CommonButton legendButton = m_NextQuestTop.transform.FindChild("legend_btn").GetComponent<CommonButton>();
		// The legend panel opens on top of the result screen. The state stays the same, so the
		// other buttons still work after the panel closes.
		if (legendButton.isTap)
		{
			// ボタン操作無効
			legendButton.ResetTap();
			// 決定音
			SoundCommon.PlaySound("sound_sys_decide", false);
			//　凸当たり通知非表示
			MenuUtility.SetActive("status_icon", false, legendButton.gameObject);
			// パネルの表示
			LegendPanelManager.Instance().OpenPanel(m_ResultData.panelButtonData, LegendPanelManager.EPanelType.eTYPE_QUEST, false);
			return;
		}
		// マイページボタン
		CommonButton mypageButton = m_NextQuestTop.transform.Find("btn_mypage").GetComponent<CommonButton>();
		// Buttons are checked in a fixed order, and each one returns, so only one tap is handled
		// per frame.
		if (mypageButton.isTap)
		{
			// ボタン操作無効
			mypageButton.ResetTap();
			// 決定音
			SoundCommon.PlaySound("sound_sys_decide", false);
			// ネクストシーン
			m_NextScene = "menu";
			// ネクストステート
			DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_MYPAGE;
			// ネクストクエスト演出アウト
			_ChangeState(EResultState.eSTATE_NEXT_QUEST_OUT);
			return;
		}
		// スタミナボタン
		CommonButton stamina = m_NextQuestTop.transform.Find("btn_stamina").GetComponent<CommonButton>();
		// This path sets no m_NextScene. The noItemFirst flag is left for whatever handles the
		// stamina route after the out state.
		if (stamina.isTap)
		{
			// アイテムの使い方から始める
			m_ResultData.noItemFirst = true;
			// ボタン操作無効
			stamina.ResetTap();
			// 決定音
			SoundCommon.PlaySound("sound_sys_decide", false);
			// ネクストクエスト演出アウト
			_ChangeState(EResultState.eSTATE_NEXT_QUEST_OUT);
			return;
		}
		// TOPに戻るボタン
		CommonButton backButton = m_NextQuestTop.transform.Find("btn_back_to_top").GetComponent<CommonButton>();
		// Any area that is not a normal quest area returns to the event quest menu. This includes
		// day and guerrilla areas.
		if (backButton.isTap)
		{
			// ボタン操作無効
			backButton.ResetTap();
			// 決定音
			SoundCommon.PlaySound("sound_sys_decide", false);
			// クエストデータ
			QuestManager questManager = DataManager.Instance().questManager;
			// エリアID
			int areaId = questManager.questData.databaseArea.areaId;

			// 通常クエストエリア
			if (QuestData.IsNormalQuestArea(areaId))
			{
				// ネクストシーン
				m_NextScene = "menu";
				// ネクストステート
				DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_QUEST;
				// ネクストクエスト演出アウト
				_ChangeState(EResultState.eSTATE_NEXT_QUEST_OUT);
			}
			// イベントクエストエリア
			else
			{
				// ネクストシーン
				m_NextScene = "menu";
				// ネクストステート
				DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_EVENT_QUEST;
				// ネクストクエスト演出アウト
				_ChangeState(EResultState.eSTATE_NEXT_QUEST_OUT);
			}
			return;
		}

		// ネクストクエストのスタートボタン
		CommonButton nextStartButton = m_NextQuestTop.transform.Find("next_quest/start_btn").GetComponent<CommonButton>();
		// Stamina decides the outcome. If the stage needs more than the maximum, an error sound
		// plays and nothing else happens. If it fits the current stamina, the start request
		// follows. Otherwise the recovery prompt opens. For example, with a maximum of 50, current
		// stamina of 20 and a cost of 30, the prompt opens.
		if (nextStartButton.isTap)
		{
			// ボタン操作無効
			nextStartButton.ResetTap();

			// プレイヤーデータ
			PlayerData playerData = DataManager.Instance().playerData;
			// スタミナ不足
			if (m_ResultData.nextQuestData.databaseStage.stamina > playerData.staminaMax)
			{
				// エラー音
				SoundCommon.PlaySound("sound_sys_error", false);
			}
			// スタミナ使用可能
			else if (m_ResultData.nextQuestData.databaseStage.stamina <= playerData.stamina)
			{
				// 決定音
				SoundCommon.PlaySound("sound_sys_decide", false);
				// 次のクエスト開始通信待ち
				_ChangeState(EResultState.eSTATE_NEXT_QUEST_NETWORK_WAIT);
			}
			else
			{
				// 決定音
				SoundCommon.PlaySound("sound_sys_decide", false);
				// ネクスト回復不可能演出イン
				_ChangeState(EResultState.eSTATE_NEXT_QUEST_IMPOSSIBLE_IN);
			}
			// The return keeps the dialog and popup checks below from running on the same frame as
			// a start tap.
			return;
		}

		// カードオーバーダイアログ
		if (m_DialogCardOver != null)
		{
			// OKボタン
			CommonButton okBtn = m_DialogCardOver.transform.FindChild("ok_btn").GetComponent<CommonButton>();
			// While the card-over dialog is open, m_CanPopup stays false, so the hint popup waits
			// until the dialog is closed here.
			if (okBtn.isTap)
			{
				// ボタン操作無効
				okBtn.ResetTap();
				// 決定音
				SoundCommon.PlaySound("sound_sys_decide", false);
				
				// ダイアログ削除
				MenuUtility.CloseDialog(m_DialogCardOver, POPUP_PANEL_NAME);
				// Closing the dialog lets the hint popup appear on a following frame.
				m_CanPopup = true;
				m_DialogCardOver = null;
				return;
			}
		}

		// ポップアップ可能でポップアップしていなかったら
		if (m_CanPopup && m_PopupTop == null)
		{
			// ポップアップ
			_PopupLead();
		}
		// ポップアップしていたら
		else if (m_PopupTop != null)
		{
			// とじるボタン
			CommonButton closeBtn = m_PopupTop.transform.Find("close_btn").GetComponent<CommonButton>();
			// Closing the hint clears m_LeadState and m_CanPopup, so the popup is not built again
			// on later frames.
			if (closeBtn.isTap)
			{
				// ボタン操作無効
				closeBtn.ResetTap();
				// 決定音
				SoundCommon.PlaySound("sound_sys_cancel", false);
				// ポップアップ演出なし
				m_LeadState = ELeadState.eLEAD_STATE_NONE;
				// インスタンス削除
				Destroy(m_PopupTop);
				// The reference is cleared after Destroy so the checks above see no popup.
				m_PopupTop = null;
				// ポップアップしない
				m_CanPopup = false;
				return;
			}

			// ボタン
			CommonButton btn = m_PopupTop.transform.Find(m_LeadBtn).GetComponent<CommonButton>();
			// m_LeadBtn names the single button that _PopupLead made visible. m_PopupTop exists
			// only when that name is not "nothing".
			if (btn.isTap)
			{
				// ボタン操作無効
				btn.ResetTap();
				// 決定音
				SoundCommon.PlaySound("sound_sys_decide", false);

				// ネクストシーン
				m_NextScene = "menu";
				// 各ステートへ
				switch (m_LeadState)
				{
				// 強化
				case ELeadState.eLEAD_STATE_BUILD_UP:
					// Each hint sends the menu scene to the matching screen. The out state then
					// sees a non-NONE m_LeadState.
					DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_DECK_BUILDUP;
					break;

				// 配置変更
				case ELeadState.eLEAD_STATE_DECK_EDIT:
					DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_DECK_EDIT;
					break;

				// カードガチャ
				case ELeadState.eLEAD_STATE_GACHA:
					DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_GACHA;
					break;

				// フレンド
				case ELeadState.eLEAD_STATE_FRIEND:
					DataManager.Instance().nextState = MenuManager.EMenuState.eSTATE_FRIEND;
					break;
				}

				// ネクストクエスト演出アウト
				_ChangeState(EResultState.eSTATE_NEXT_QUEST_OUT);
				return;
			}
		}
	}

	////////////////////////////////////////////////////////////////
	// ★ポップアップ
	private void _PopupLead()
	{
		// 撤退した
		if (DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_RETIRE)
		{
			// 強化
			if (m_LeadState == ELeadState.eLEAD_STATE_NONE)
			{
				// The hints are tried in a fixed order, and each later check runs only while no
				// hint is set, so the first one that applies wins. These checks run only after a
				// retire. In other cases any m_LeadState set earlier is used as it is.
				_LeadBuildUp();
			}
			// 配置変更
			if (m_LeadState == ELeadState.eLEAD_STATE_NONE)
			{
				_LeadDeckEdit();
			}
			// カードガチャ
			if (m_LeadState == ELeadState.eLEAD_STATE_NONE)
			{
				_LeadGacha();
			}
			// フレンド
			if (m_LeadState == ELeadState.eLEAD_STATE_NONE)
			{
				_LeadFriend();
			}
		}

		// セリフ
		string lead = null;
		// 判断
		switch (m_LeadState)
		{
		// 強化
		case ELeadState.eLEAD_STATE_BUILD_UP:
			// m_LeadBtn is both the child to show and the button that _UpdateStateNextQuest checks
			// for taps.
			m_LeadBtn = "btn_build_up";
			lead = TextData.GetTextByID(TEXT_ID_LEAD_BUILD_UP);
			break;

		// 配置変更
		case ELeadState.eLEAD_STATE_DECK_EDIT:
			m_LeadBtn = "btn_deck_edit";
			lead = TextData.GetTextByID(TEXT_ID_LEAD_DECK_EDIT);
			break;

		// カードガチャ
		case ELeadState.eLEAD_STATE_GACHA:
			m_LeadBtn = "btn_gacha";
			lead = TextData.GetTextByID(TEXT_ID_LEAD_GACHA);
			break;

		// フレンド
		case ELeadState.eLEAD_STATE_FRIEND:
			m_LeadBtn = "btn_friend";
			lead = TextData.GetTextByID(TEXT_ID_LEAD_FRIEND);
			break;

		case ELeadState.eLEAD_STATE_NONE:
			// "nothing" marks that no popup should be built. Because the update calls this method
			// every frame while m_CanPopup is set and no popup exists, this branch is repeated
			// each frame when no hint applies.
			m_LeadBtn = "nothing";
			break;
		}

		// ポップアップする
		if (m_LeadBtn != "nothing")
		{
			// 親取得
			Transform parentTrans = GameObject.Find(POPUP_PANEL_NAME).transform;
			
			// インスタンス生成
			m_PopupTop = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/result/result_cat_talk", parentTrans);

			// キャット表示
			m_PopupTop.transform.FindChild("cat_a/cat_face_a/cat_face1").gameObject.SetActive(true);

			// ボタン表示
			m_PopupTop.transform.FindChild(m_LeadBtn).gameObject.SetActive(true);

			// セリフ
			UILabel leadLabel = m_PopupTop.transform.FindChild("text_serif").GetComponent<UILabel>();
			// The prefab's chosen button and cat face are switched on here. The hint text goes in
			// last.
			leadLabel.text = lead;
		}
	}

	////////////////////////////////////////////////////////////////
	// ★リードビルドアップ
	private void _LeadBuildUp()
	{
		int cnt = 0;
		// The six slots of the selected deck are scanned. Coop slots are skipped, and for each
		// other slot the active card at that index is read.
		for (int i = 0; i < 6; i++)
		{
			// デッキデータ
			DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
			// コープカード
			if (deckData.cardType[i] == DeckData.ECardType.eTYPE_COOP)
			{
				continue;
			}

			// カードデータ
			CardData cardData = DataManager.Instance().playerData.cardDataActive[i];
			// EXP入っていなかったらカウント
			if (cardData.exp == 0 && cardData.level == 1)
			{
				// A card counts as never trained when it has zero EXP and is still level 1. For
				// example, with two coop slots and three fresh cards among the other four, the
				// count is 3 and the hint is used.
				cnt++;
			}
		}
		
		// 3枚以上が初めてのプレーならポップアップ
		if (cnt >= 3)
		{
			m_LeadState = ELeadState.eLEAD_STATE_BUILD_UP;
		}
	}

	////////////////////////////////////////////////////////////////
	// ★リードデッキエディット
	private void _LeadDeckEdit()
	{
		int cnt = 0;
		// Only the first five active cards are checked.
		for (int i = 0; i < 5; i++)
		{
			// カードデータ
			CardData cardData = DataManager.Instance().playerData.cardDataActive[i];
			// 牢獄おばけ
			if (cardData.databaseCard.cardId == CARD_BABI_GOBLIN)
			{
				cnt++;
			}
		}

		// 牢獄おばけ3体なら
		if (cnt >= 3)
		{
			// The deck-edit hint applies when at least three of those five cards have the
			// CARD_BABI_GOBLIN card ID.
			m_LeadState = ELeadState.eLEAD_STATE_DECK_EDIT;
		}
	}

	////////////////////////////////////////////////////////////////
	// ★リードガチャ
	private void _LeadGacha()
	{
		// Because && binds tighter than ||, the test reads as (cardMax <= initial + 1 and dia >=
		// 5) or friendPoint > 1000. For example, an initial of 100, a cardMax of 101 and 5 dia
		// passes, while a friendPoint of exactly 1000 does not pass on its own.
		PlayerData playerData = DataManager.Instance().playerData;

		// 初期最大所持カード数
		int initCardMax = DatabaseConstParam.GetParamIntByKeyType(DatabaseConstParam.EConstParamKey.eKEY_CARD_MAX_INIT);

		// 所持数上限繰り入れ2回済
		if (playerData.cardMax <= initCardMax + 1 && playerData.dia >= 5 ||
			// もしくは、フレンドポイントが1000より多い
			playerData.friendPoint > 1000)
		{
			m_LeadState = ELeadState.eLEAD_STATE_GACHA;
		}
	}

	////////////////////////////////////////////////////////////////
	// ★リードフレンド
	private void _LeadFriend()
	{
		// プレイヤーデータ
		PlayerData playerData = DataManager.Instance().playerData;

		// フレンド申請がある
		if (playerData.friendApplyNum > 0)
		{
			// Any pending friend request is enough for the friend hint.
			m_LeadState = ELeadState.eLEAD_STATE_FRIEND;
		}
	}

	////////////////////////////////////////////////////////////////
	// ★ネクストクエスト演出アウト
	private void _InitStateNextQuestOut()
	{
		// The panel's out animation plays only when no hint was chosen. When a hint button caused
		// the exit, m_LeadState is set and the animation is not started here.
		if (m_LeadState == ELeadState.eLEAD_STATE_NONE)
		{
			// アニメ再生
			m_NextQuestTop.animation.Play(TOP_OUT_ANIM);
		}
	}

	////////////////////////////////////////////////////////////////
	// ★ネクストクエスト演出アウトの破棄
	private void _ExitStateNextQuestOut()
	{
		// 次のページステート
		m_NextPageState = EResultState.eSTATE_NONE;
	}
}
