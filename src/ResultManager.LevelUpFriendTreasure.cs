/*
 * Runs a series of result-screen states, each split into an _Init, an _Update and an _Exit method,
 * and hands control onward by calling _ChangeState with the next EResultState. After the top panel
 * slides out, a cleared quest goes either straight to the treasure-box panel or, for win/lose
 * events, through a share step that waits on a network reply; a quest that was not cleared goes to
 * the next-quest intro. Other states build the level-up panel by comparing stats before and after
 * recalculation, run the friend-application dialog and its network request, then play the
 * box-opening and card-get effects. The states share their data through m_ResultData and the panel
 * and effect fields, and through the DataManager and AppNetworkManager singletons.
 */
using UnityEngine;

/// <summary>
/// 結果画面制御
/// </summary>
public partial class ResultManager : MonoBehaviour
{
	/// <summary>
	/// ステート：微睡WEIBO過程
	/// </summary>
	private void _UpdateStateQuestWeibo()
	{
		//トレジャーが未表示ならWEIBOボタン出す
		if( !m_TreasureTop.animation.IsPlaying( TOP_IN_ANIM ) ) {
			// The share buttons appear only while the treasure panel's intro animation is not
			// playing, and they are passed the weiboShareFlag from the network manager.
			UnishareDeliver.ud.ShowShareButtons( UnishareDeliver.ud.transform, AppNetworkManager.Instance().weiboShareFlag );
		}

		//宝箱獲得へ
		CommonButton Ccb = m_TreasureTop.transform.Find("open_btn").GetComponent<CommonButton>();

		// The open button's collider is switched back on whenever it is found disabled, so taps on
		// open_btn can register while this state runs.
		if(!Ccb.GetComponent<BoxCollider>().enabled)
		{
			Ccb.GetComponent<BoxCollider>().enabled=true;
		}

		// The tap is cleared with ResetTap before the state changes, so the same tap is not acted
		// on again in a later frame.
		if(Ccb.isTap)
		{
			Ccb.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			_ChangeState( EResultState.eSTATE_TREASURE_IN );
		}
	}

	/// <summary>
	/// ステート：Topメニュークリア用完了待ちからレベルアップ表示へ
	/// </summary>
	private void _InitStateTopOut()
	{
		// _UpdateStateTopOut polls animation.isPlaying on this same panel to learn when this out
		// animation has finished.
		m_ResultTop.animation.Play( TOP_OUT_ANIM );
		
		QuestManager qManager = DataManager.Instance().questManager;
		
		// The share request is only sent for this event type, and the clear branch of
		// _UpdateStateTopOut waits for that response only for this event type.
		if(qManager.isBattleWinLooseEvent)
		{
			AppNetworkManager.Instance().RequestXmlWeiboQuest();	
		}
	}

	/// <summary>
	/// ステート：TOPメニュークリア用完了待ち 終了
	/// </summary>
	private void _ExitStateTopOut()
	{
	}

	/// <summary>
	/// Nothing happens until the out animation stops. Then a quest state other than eSTATE_CLEAR
	/// goes to the next-quest intro. A clear without the win/lose event flag goes to the treasure
	/// panel. A clear with the flag stays in this state every frame until the reply type is
	/// WEIBO_QUEST and nextSequenceOK is set, and only then branches on weiboShareFlag.
	/// </summary>
	private void _UpdateStateTopOut()
	{
		if( !m_ResultTop.animation.isPlaying )
		{
			if(DataManager.Instance().questManager.questState == QuestManager.EQuestState.eSTATE_CLEAR)
			{
				if(!DataManager.Instance().questManager.isBattleWinLooseEvent)
				{
					//宝箱獲得へ
					_ChangeState(EResultState.eSTATE_TREASURE_IN);
				}
				else if(AppNetworkManager.Instance().IsCallTypeCorrect(AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_WEIBO_QUEST) && AppNetworkManager.Instance().nextSequenceOK)
				{
					// weiboShareFlag is read only after the reply has arrived, so it reflects what
					// the request returned. True leads to the share state, and false to the
					// treasure panel.
					if(AppNetworkManager.Instance().weiboShareFlag) 
					{
						_ChangeState(EResultState.eSTATE_SHARE_WEIBO);
					}
					//シェアしない場合
					else if(!AppNetworkManager.Instance().weiboShareFlag ) 
					{
						//宝箱獲得へ
						_ChangeState(EResultState.eSTATE_TREASURE_IN);
					}
				}
			}
			else
			{
				// Any quest state other than a clear skips the treasure panel and the friend steps
				// here.
				_ChangeState( EResultState.eSTATE_NEXT_QUEST_IN );
			}
		}
	}

	/// <summary>
	/// ステート：レベルアップイン
	/// </summary>
	private void _InitStateLevelUpIn()
	{
		// The level-up voice is started asynchronously and set to play once.
		SoundCommon.PlaySoundAsyncOnce( VOICE_LEVEL_UP, false );

		//パネル作成
		Transform	PanelTransform = GameObject.Find( "Panel(VFX)" ).transform;
		// The level-up prefab is placed under the object named Panel(VFX). m_LevelUpTop is then
		// used by the LevelUpIn, LevelUp and LevelUpOut states until _ExitStateLevelUpOut
		// deactivates it.
		m_LevelUpTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_level_up", PanelTransform, null );

		//プレイヤーデータを作成してレベルアップ前を再計算
		PlayerData playerCloneData = m_ResultData.playerDataClone;
		// The before level is derived by subtraction. For example, a clone at level 12 with
		// levelupNum 2 gives 10.
		int			beforeLevel		= playerCloneData.level - m_ResultData.levelupNum;
		// The four max values are read before CalcParam runs, so they are whatever the clone held
		// at that point. The after values read below are those produced by the recalculation.
		int			beforeCost		= playerCloneData.costMax;
		int			beforeCoin		= playerCloneData.coinMax;
		int			beforeStamina	= playerCloneData.staminaMax;
		int			beforeFriend	= playerCloneData.friendMax;
		// CalcParam is called on the object from m_ResultData.playerDataClone, not on
		// DataManager's playerData. The live playerData is only read later, in
		// _ExitStateLevelUpIn.
		playerCloneData.CalcParam(true, null);
		int			afterLevel		= playerCloneData.level;
		int			afterCost		= playerCloneData.costMax;
		int			afterCoin		= playerCloneData.coinMax;
		int			afterStamina	= playerCloneData.staminaMax;
		int			afterFriend		= playerCloneData.friendMax;

		//テーブル位置取得
		int	table_pos = DEFAULT_LEVELUP_TABLE_POS;

		//レベルの戻し処理
		Transform	levelTransform = m_LevelUpTop.transform.Find( "e_lvup_result_a/level_table" );
		// A row is filled and positioned only when its value differs between before and after.
		// Hidden rows do not use up a position.
		if( beforeLevel != afterLevel )
		{
			//レベルアップ前後に変化しているので表示
			UILabel	beforeLabel = levelTransform.Find( "before_num" ).GetComponent<UILabel>();
			UILabel	afterLabel = levelTransform.Find( "after_num" ).GetComponent<UILabel>();
			beforeLabel.text = "Lv" + beforeLevel.ToString();
			afterLabel.text = "Lv" + afterLevel.ToString();

			//位置調整
			levelTransform.localPosition = new Vector3( 0.0f, table_pos, 0.0f );
			table_pos -= DISTANCE_LEVELUP_TABLE_POS;
		}
		else
		{
			// A row whose value did not change is deactivated rather than left showing equal
			// numbers.
			levelTransform.gameObject.SetActive( false );
		}

		//コストの戻し処理
		Transform	costTransform = m_LevelUpTop.transform.Find( "e_lvup_result_a/deck_cost_table" );
		if( beforeCost != afterCost )
		{
			//コストアップ前後に変化しているので表示
			UILabel	beforeLabel = costTransform.Find( "before_num" ).GetComponent<UILabel>();
			UILabel	afterLabel = costTransform.Find( "after_num" ).GetComponent<UILabel>();
			beforeLabel.text = beforeCost.ToString();
			afterLabel.text = afterCost.ToString();

			//位置調整
			costTransform.localPosition = new Vector3( 0.0f, table_pos, 0.0f );
			table_pos -= DISTANCE_LEVELUP_TABLE_POS;
		}
		else
		{
			costTransform.gameObject.SetActive( false );
		}

		//コインの戻し処理
		Transform	coinTransform = m_LevelUpTop.transform.Find( "e_lvup_result_a/coin_charge_table" );
		if( beforeCoin != afterCoin )
		{
			//コインアップ前後に変化しているので表示
			UILabel	beforeLabel = coinTransform.Find( "before_num" ).GetComponent<UILabel>();
			UILabel	afterLabel = coinTransform.Find( "after_num" ).GetComponent<UILabel>();
			beforeLabel.text = beforeCoin.ToString();
			afterLabel.text = afterCoin.ToString();

			//位置調整
			coinTransform.localPosition = new Vector3( 0.0f, table_pos, 0.0f );
			table_pos -= DISTANCE_LEVELUP_TABLE_POS;
		}
		else
		{
			coinTransform.gameObject.SetActive( false );
		}

		//スタミナの戻し処理
		Transform	staminaTransform = m_LevelUpTop.transform.Find( "e_lvup_result_a/stamina_table" );
		if( beforeStamina != afterStamina )
		{
			//スタミナアップ前後に変化しているので表示
			UILabel	beforeLabel = staminaTransform.Find( "before_num" ).GetComponent<UILabel>();
			UILabel	afterLabel = staminaTransform.Find( "after_num" ).GetComponent<UILabel>();
			beforeLabel.text = beforeStamina.ToString();
			afterLabel.text = afterStamina.ToString();

			//位置調整
			staminaTransform.localPosition = new Vector3( 0.0f, table_pos, 0.0f );
			table_pos -= DISTANCE_LEVELUP_TABLE_POS;
		}
		else
		{
			staminaTransform.gameObject.SetActive( false );
		}

		//フレンド数の戻し処理
		Transform	friendTransform = m_LevelUpTop.transform.Find( "e_lvup_result_a/friend_table" );
		if( beforeFriend != afterFriend )
		{
			//フレンド数アップ前後に変化しているので表示
			UILabel	beforeLabel = friendTransform.Find( "before_num" ).GetComponent<UILabel>();
			UILabel	afterLabel = friendTransform.Find( "after_num" ).GetComponent<UILabel>();
			beforeLabel.text = beforeFriend.ToString();
			afterLabel.text = afterFriend.ToString();

			//位置調整
			friendTransform.localPosition = new Vector3( 0.0f, table_pos, 0.0f );
			table_pos -= DISTANCE_LEVELUP_TABLE_POS;
		}
		else
		{
			friendTransform.gameObject.SetActive( false );
		}

		//レベルアップ前の色に戻して色変化アニメ停止
		( m_LevelUpTop.transform.Find( "e_lvup_frame_a" ).GetComponents<TweenColorObneren>() )[0].enabled = true;
		( m_LevelUpTop.transform.Find( "e_lvup_frame_a" ).GetComponents<TweenColorObneren>() )[1].enabled = false;
		( m_LevelUpTop.transform.Find( "e_lvup_result_a" ).GetComponents<TweenColorObneren>() )[0].enabled = true;
		( m_LevelUpTop.transform.Find( "e_lvup_result_a" ).GetComponents<TweenColorObneren>() )[1].enabled = false;

		//ObnerenAnimation上まわし
		ObnerenAnimation	levelupAnim = m_LevelUpTop.GetComponent<ObnerenAnimation>();
		// The two TweenColorObneren components on each object are addressed by index: here [0] is
		// enabled and [1] disabled, and _InitStateLevelUpOut swaps them and restarts [1] from time
		// 0. _UpdateStateLevelUpIn polls IsStopOwn on this same ObnerenAnimation to move on.
		levelupAnim.PlayOwn( true, 0.0f );
		levelupAnim.SetStopType( ObnerenAnimation.EStopType.eTYPE_NONE );
	}

	/// <summary>
	/// ステート：レベルアップイン 終了
	/// </summary>
	private void _ExitStateLevelUpIn()
	{
		// This reports the level of DataManager's live playerData, not the clone's level used for
		// the panel.
		TalkingDataManager.Get.OnLevelUp(DataManager.Instance().playerData.level);
	}

	/// <summary>
	/// The state moves on once IsStopOwn reports that the in-animation has stopped. _UpdateTokkou
	/// runs every frame either way, including the frame of the change.
	/// </summary>
	private void _UpdateStateLevelUpIn()
	{
		// レベルアップ内容の上アニメ待ち
		ObnerenAnimation	levelupAnim = m_LevelUpTop.GetComponent<ObnerenAnimation>();
		if( levelupAnim.IsStopOwn( true, true ) ){
			_ChangeState( EResultState.eSTATE_LEVEL_UP );
		}

		//土方アニメ
		_UpdateTokkou();
	}

	/// <summary>
	/// ステート：レベルアップ－通常
	/// </summary>
	private void _InitStateLevelUp()
	{
	}
	
	/// <summary>
	/// ステート：レベルアップ－通常 終了
	/// </summary>
	private void _ExitStateLevelUp()
	{
	}
	
	private void _UpdateStateLevelUp()
	{
		// With a tutorial present, touch is ignored until the tutorial reaches
		// eSTATE_LEVELUP_FIN_WAIT. The early return also skips _UpdateTokkou for those frames.
		if( m_ResultTutorial != null ){
			//チュートリアルでゆにゅ返答待ちと何かの処理待ち
			if( m_ResultTutorial.state != ResultTutorial.ETutorialResultState.eSTATE_LEVELUP_FIN_WAIT ){
				return;
			}
		}

		//タッチしたら次へ
		if( Input.GetButtonUp( "Fire1" ) ){
			// The state advances on the release of Fire1, not on the press.
			_ChangeState( EResultState.eSTATE_LEVEL_UP_OUT );
		}

		//土方アニメ
		_UpdateTokkou();
	}

	/// <summary>
	/// ステート：レベルアップアウト
	/// </summary>
	private void _InitStateLevelUpOut()
	{
		// レベルアップ前の色に設定して色変化アニメを開始
		( m_LevelUpTop.transform.Find( "e_lvup_frame_a" ).GetComponents<TweenColorObneren>() )[0].enabled = false;
		// The frame's [1] tween is enabled and set back to time 0, so the colour change restarts
		// from its beginning on every entry to this state. The text tween below is handled the
		// same way.
		var	frameColor = ( m_LevelUpTop.transform.Find( "e_lvup_frame_a" ).GetComponents<TweenColorObneren>() )[1];
		frameColor.enabled = true;
		frameColor.SetTime( 0.0f );
		( m_LevelUpTop.transform.Find( "e_lvup_result_a" ).GetComponents<TweenColorObneren>() )[0].enabled = false;
		var	textColor = ( m_LevelUpTop.transform.Find( "e_lvup_result_a" ).GetComponents<TweenColorObneren>() )[1];
		textColor.enabled = true;
		textColor.SetTime( 0.0f );

		//ランクポイントの増加アニメ開始
		m_ResultData.rankPointDailyActive = m_ResultData.rankPointDaily;
		m_ResultData.rankPointTotalActive = m_ResultData.rankPointTotal;
		// Both active values are copied from the final daily and total rank points. The footer
		// labels daily_num_pt and total_num_pt on m_FooterTokkou are set to them at once.
		MenuUtility.SetText( "daily_num_pt", m_ResultData.rankPointDailyActive.ToString(), m_FooterTokkou );
		MenuUtility.SetText( "total_num_pt", m_ResultData.rankPointTotalActive.ToString(), m_FooterTokkou );
	}

	/// <summary>
	/// ステート：レベルアップアウト 終了
	/// </summary>
	private void _ExitStateLevelUpOut()
	{
		// レベルアップ内容非表示
		m_LevelUpTop.SetActive( false );
	}
	
	/// <summary>
	/// This waits on the same ObnerenAnimation used for the in-animation, then returns to
	/// eSTATE_TOP. The exit step deactivates the level-up panel.
	/// </summary>
	private void _UpdateStateLevelUpOut()
	{
		// レベルアップ内容の下アニメ待ち
		ObnerenAnimation	levelupAnim = m_LevelUpTop.GetComponent<ObnerenAnimation>();
		if( levelupAnim.IsStopOwn( true, true ) ){
			_ChangeState( EResultState.eSTATE_TOP );
		}
	}

	/// <summary>
	/// ステート：フレンド申請待機
	/// </summary>
	private void _InitStateFriendInWait()
	{
	}

	/// <summary>
	/// ステート：フレンド申請待機 終了
	/// </summary>
	private void _ExitStateFriendInWait()
	{
	}
	
	/// <summary>
	/// This state only routes; it shows nothing. With a tutorial present, it waits for
	/// eSTATE_RESULT_FIN_WAIT and then opens the dialog. Without one, a player who is not already a
	/// co-op friend and whose friend count is at or above friendMax (for example 50 of 50) skips
	/// straight to TOP_OUT. Any other case opens the dialog.
	/// </summary>
	private void _UpdateStateFriendInWait()
	{
		PlayerData	playerData = DataManager.Instance().playerData;

		//チュートリアル中はフレンドの処理は行わず宝箱獲得
		if( Instance().resultTutorial != null ){
			if( Instance().resultTutorial.state == ResultTutorial.ETutorialResultState.eSTATE_RESULT_FIN_WAIT ){
				_ChangeState( EResultState.eSTATE_FRIEND );
			}
		} else if( ( !DataManager.Instance().questManager.isCoopFriend ) && ( playerData.friend >= playerData.friendMax ) ){
			//フレンド枠が一杯でかつ既にフレンド状態でない
			_ChangeState( EResultState.eSTATE_TOP_OUT );
		} else {
			_ChangeState( EResultState.eSTATE_FRIEND );
		}
	}

	/// <summary>
	/// ステート：フレンド申請表示
	/// </summary>
	private void _InitStateFriend()
	{
		//パネル作成
		Transform	PanelTransform = GameObject.Find( POPUP_PANEL_NAME ).transform;
		// isCoopFriend chooses between the pt dialog and the apply dialog. _UpdateStateFriend
		// checks the same flag to decide whether to read ok_btn or cancel_btn and friend_btn, so
		// the flag and the loaded prefab must agree.
		if( ( DataManager.Instance().questManager.isCoopFriend ) ) {
			m_FriendTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_friend_pt", PanelTransform, null );
		} else {
			m_FriendTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_dialog_friend_apply", PanelTransform, null );
		}

		//クエスト管理
		QuestManager	qManager = DataManager.Instance().questManager;
		PlayerData		playerData = DataManager.Instance().playerData;

		//コラボカード取得
		CardData	cardData = null;
		// friendSlotIndex stays -1 unless one of the first six active slots holds an eTYPE_COOP
		// card. The first such slot found is used.
		int			friendSlotIndex = -1;
		for( int i = 0; i < 6; i++ ){
			if( playerData.activeCardType[i] == DeckData.ECardType.eTYPE_COOP ){
				friendSlotIndex = i;
				break;
			}
		}
		if( friendSlotIndex >= 0 ){
			cardData = playerData.GetActiveCardByDeckPosition( friendSlotIndex );
		}

		//フレンドがいない場合は何もしない
		if( cardData == null || cardData.databaseCard.cardId <= 0 ){
			// With no co-op card or a cardId of 0 or below, the dialog stays loaded with its
			// prefab content. The name, login time, level, friend-count hiding and tutorial
			// collider lock below are all skipped.
			return;
		}

		//コラボカード部ハメ込み
		GameObject	cardLoadObject = m_FriendTop.transform.Find( "card_coop" ).gameObject;
		cardData.SetSmallCardImage( cardLoadObject, false );

		//フレンド名設定
		UILabel	friendNameLabel = m_FriendTop.transform.Find( "text_coop_name" ).GetComponent< UILabel >();
		// The name is drawn through a UISysFontLabel, which is added to the label's object if it
		// is missing. The plain UILabel is then disabled so it does not render as well.
		var	nameLabel = friendNameLabel.GetComponent<UISysFontLabel>();
		if( nameLabel == null ){
			friendNameLabel.gameObject.AddComponent<UISysFontLabel>();
			nameLabel = friendNameLabel.GetComponent<UISysFontLabel>();
		}
		nameLabel.AppleFontName = string.Empty;
		nameLabel.Text = qManager.coopInfo.coop_name;
		friendNameLabel.enabled = false;
		nameLabel.color = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
		nameLabel.FontSize = 28;
		nameLabel.pivot = UIWidget.Pivot.Left;
		nameLabel.IsMultiLine = false;
		nameLabel.IsBold = true;
		// Only X and Z of the name label's position are overridden, to -110 and -10. Its Y stays
		// as the prefab set it.
		Vector3	vec = nameLabel.transform.localPosition;
		vec.x = -110.0f;
		vec.z = -10.0f;
		nameLabel.transform.localPosition = vec;

		//フレンドログイン状態設定
		UILabel	friendLoginLabel = m_FriendTop.transform.Find( "text_coop_login" ).GetComponent< UILabel >();
		// restTime is 1440 minus rest_time, floored at 0. For example, rest_time 1400 gives 40,
		// and rest_time 1500 gives -60, which is clamped to 0 before being passed to
		// GetLoginTimeText.
		int	restTime = 1440 - qManager.coopInfo.rest_time;
		if( restTime < 0 ){
			restTime = 0;
		}
		friendLoginLabel.text = Utility.GetLoginTimeText( restTime );

		//フレンドレベル設定
		UILabel	friendLevelLabel = m_FriendTop.transform.Find( "text_coop_level" ).GetComponent< UILabel >();
		// The level text is the string from text ID 110009 followed directly by the co-op level
		// number.
		friendLevelLabel.text = TextData.GetTextByID( 110009 ) + qManager.coopInfo.coop_level.ToString();

		//フレンド申請画面の場合はフレンド数の文字は非表示
		if( m_FriendTop.name == "result_dialog_friend_apply" ){
			// This check depends on the loaded object's name being exactly this string. If it is
			// not, the friend-count label stays enabled on the apply dialog.
			m_FriendTop.transform.Find( "text_coop_friend_count" ).GetComponent< UILabel >().enabled = false;
		}

		//ゆにゅチュートリアルの時はボタンをタッチできなくする
		if( m_ResultTutorial != null && (int)m_ResultTutorial.state < (int)ResultTutorial.ETutorialResultState.eSTATE_RESULT_FIN_WAIT ){
			// The comparison relies on the numeric order of ETutorialResultState: any tutorial
			// state ordered before eSTATE_RESULT_FIN_WAIT disables both colliders, so neither
			// button can be tapped.
			m_FriendTop.transform.Find( "cancel_btn" ).GetComponent<BoxCollider>().enabled = false;
			m_FriendTop.transform.Find( "friend_btn" ).GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// ステート：フレンド申請表示 終了
	/// </summary>
	private void _ExitStateFriend()
	{
		//申請ダイアログ非表示
		m_FriendTop.SetActive( false );
	}
	
	private void _UpdateStateFriend()
	{
		// For an existing co-op friend only ok_btn is read. Otherwise cancel_btn is checked before
		// friend_btn.
		if( ( DataManager.Instance().questManager.isCoopFriend ) ) {
			//OKボタンで確認画面終了
			CommonButton	okButton = m_FriendTop.transform.Find( "ok_btn" ).GetComponent<CommonButton>();
			if( okButton.isTap ){
				okButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				_ChangeState( EResultState.eSTATE_TOP_OUT );
			}
		} else {
			//キャンセルボタンでフレンドリクエストせずに抜ける
			CommonButton	cancelButton = m_FriendTop.transform.Find( "cancel_btn" ).GetComponent<CommonButton>();
			if( cancelButton.isTap ){
				cancelButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_cancel", false);
				_ChangeState( EResultState.eSTATE_TOP_OUT );
				// Returning here means friend_btn is not checked in the same frame once cancel has
				// been taken.
				return;
			}

			//フレンド申請ボタンでフレンドにリクエストして抜ける
			CommonButton	friendButton = m_FriendTop.transform.Find( "friend_btn" ).GetComponent<CommonButton>();
			if( friendButton.isTap ){
				friendButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				// The request itself is sent by _InitStateFriendWait. The dialog stays visible
				// while waiting, because the wait and error exit steps do not hide it.
				_ChangeState( EResultState.eSTATE_FRIEND_WAIT );
			}
		}
	}

	/// <summary>
	/// ステート：フレンド申請中
	/// </summary>
	private void _InitStateFriendWait()
	{
		// The call type is TUTORIAL until isFinishTutorial is true. After that, the event-area
		// test runs before the day-area test, so an area that passes both gets EVENT_QUEST1. Any
		// other area gets NORMAL_QUEST.
		AppNetworkManager.EFriendCallType	friendCallType = AppNetworkManager.EFriendCallType.eFRIEND_CALL_NONE;

		//チュートリアル
		if( DataManager.Instance().isFinishTutorial == false ) {
			friendCallType = AppNetworkManager.EFriendCallType.eFRIEND_CALL_TUTORIAL;
		} else {
			int	areaID = DataManager.Instance().questManager.questData.databaseArea.areaId;
			if( QuestData.IsEventQuestArea( areaID ) ){
				friendCallType = AppNetworkManager.EFriendCallType.eFRIEND_CALL_EVENT_QUEST1;
			} else if( QuestData.IsDayQuestArea( areaID ) ){
				friendCallType = AppNetworkManager.EFriendCallType.eFRIEND_CALL_EVENT_QUEST2;
			} else {
				friendCallType = AppNetworkManager.EFriendCallType.eFRIEND_CALL_NORMAL_QUEST;
			}
		}

		QuestManager	qManager = DataManager.Instance().questManager;
		// The application targets coopInfo.coop_id. _UpdateStateFriendWait polls for the matching
		// reply type.
		AppNetworkManager.Instance().RequestXmlQuestApplyFriend( qManager.coopInfo.coop_id, friendCallType );
	}

	/// <summary>
	/// ステート：フレンド申請中 終了
	/// </summary>
	private void _ExitStateFriendWait()
	{
		//ダイアログは非表示にしない
	}
	
	private void _UpdateStateFriendWait()
	{
		// Nothing happens until the reply type is QUEST_APPLY_FRIEND and either nextSequenceOK or
		// nextSequenceNG is set. Until then the state repeats every frame. ResetValue is called on
		// both outcomes before the state changes.
		if( AppNetworkManager.Instance().IsCallTypeCorrect( AppNetworkManager.ENetworkCallType.eNETWORK_CALL_TYPE_QUEST_APPLY_FRIEND ) ){
			if( AppNetworkManager.Instance().nextSequenceOK ){
				//フレンド申請成功
				AppNetworkManager.Instance().ResetValue();
				// Setting isCoopFriend makes any later friend-in-wait skip the full-list check and
				// load the pt dialog. isFriendMotion records the success in m_ResultData for later
				// use.
				DataManager.Instance().questManager.isCoopFriend = true;
				m_ResultData.isFriendMotion = true;
				_ChangeState( EResultState.eSTATE_TOP_OUT );
			} else if( AppNetworkManager.Instance().nextSequenceNG ){
				//フレンド申請失敗
				AppNetworkManager.Instance().ResetValue();
				_ChangeState( EResultState.eSTATE_FRIEND_ERROR );
			}
		}
	}

	/// <summary>
	/// ステート：フレンド申請エラー
	/// </summary>
	private void _InitStateFriendError()
	{
	}

	/// <summary>
	/// ステート：フレンド申請エラー 終了
	/// </summary>
	private void _ExitStateFriendError()
	{
		//ダイアログは非表示にしない
	}
	
	/// <summary>
	/// After a failed application the player is returned to the choice dialog at once, with no
	/// separate error display in this state.
	/// </summary>
	private void _UpdateStateFriendError()
	{
		//そのままフレンド申請選択画面へ
		_ChangeState( EResultState.eSTATE_FRIEND );
	}

	/// <summary>
	/// ステート：宝箱獲得の導入
	/// </summary>
	private void _InitStateTreasureIn()
	{
		//パネル作成
		Transform	PanelTransform = GameObject.Find( NORMAL_PANEL_NAME ).transform;
		// The treasure panel is placed under the NORMAL_PANEL_NAME object, and its two counters
		// show the green and red box counts. _UpdateStateQuestWeibo and the treasure states read
		// buttons and animations from this panel.
		m_TreasureTop = GameLoader.Instance().AssetLoadObject( "UI/prefab/parts/result/result_get_gacha", PanelTransform, null );

		m_TreasureTop.animation.Play( TOP_IN_ANIM );
		MenuUtility.SetText( "icon_box1_num", m_ResultData.greenTreasureNum.ToString(), m_TreasureTop );
		MenuUtility.SetText( "icon_box2_num", m_ResultData.redTreasureNum.ToString(), m_TreasureTop );

	}

	/// <summary>
	/// ステート：宝箱獲得の導入 終了
	/// </summary>
	private void _ExitStateTreasureIn()
	{
	}
	
	private void _UpdateStateTreasureIn()
	{
		// The treasure panel's intro animation is polled, and the state moves on when it stops.
		if( !m_TreasureTop.animation.isPlaying ){
			_ChangeState( EResultState.eSTATE_TREASURE );
		}
	}

	/// <summary>
	/// ステート：宝箱獲得
	/// </summary>
	private void _InitStateTreasure()
	{
	}

	/// <summary>
	/// ステート：宝箱獲得 終了
	/// </summary>
	private void _ExitStateTreasure()
	{
	}
	
	private void _UpdateStateTreasure()
	{
		//宝箱獲得の返答
		CommonButton	button = m_TreasureTop.transform.Find( "open_btn" ).GetComponent<CommonButton>();
		// Tapping the open button goes to the fade-out. Which effect follows is decided in
		// _UpdateStateTreasureOut.
		if( button.isTap ){
			button.ResetTap();
			SoundCommon.PlaySound("sound_sys_decide", false);
			_ChangeState( EResultState.eSTATE_TREASURE_OUT );
		}
	}

	/// <summary>
	/// ステート：宝箱獲得フェードアウト
	/// </summary>
	private void _InitStateTresureOut()
	{
		// _UpdateStateTreasureOut waits for this out animation before routing.
		m_TreasureTop.animation.Play( TOP_OUT_ANIM );
	}

	/// <summary>
	/// ステート：宝箱獲得フェードアウト 終了
	/// </summary>
	private void _ExitStateTreasureOut()
	{
		// Leaving the fade-out hides the m_FooterTokkou footer that _InitStateLevelUpOut wrote
		// rank points into.
		m_FooterTokkou.SetActive( false );
	}
	
	private void _UpdateStateTreasureOut()
	{
		// Any box at all leads to the opening effect. For example, 0 green and 2 red gives 2, so
		// the state is GACHA_OPEN. Only with zero boxes does routing fall through to the area
		// checks.
		if( !m_TreasureTop.animation.isPlaying ){
			//宝箱取得演出へ
			if( m_ResultData.greenTreasureNum + m_ResultData.redTreasureNum > 0 ){
				_ChangeState( EResultState.eSTATE_GACHA_OPEN );
				return;
			}

			QuestManager	qManager = DataManager.Instance().questManager;
			// The area here comes from databaseStage. The event check runs before the boss check,
			// so an event area never reaches the boss branch.
			int				areaID = qManager.questData.databaseStage.areaId;

			if( QuestData.IsEventQuestArea( areaID ) ){	
				//イベントエリアのためにイベント報酬へ
				if( m_ResultData.bonusCardData != null ){	//イベントカード獲得の場合
					_ChangeState( EResultState.eSTATE_EVENT_BONUS_CARD_IN );
					return;
				} else if( m_ResultData.bonusItemData != null ){	//イベントアイテム獲得の場合
					_ChangeState( EResultState.eSTATE_EVENT_BONUS_IN );
					return;
				} else {
					_ChangeState( EResultState.eSTATE_NEXT_QUEST_IN );
					return;
				}
			} else if( qManager.IsBossQuest() ){	//ボスクエストの場合
				// In boss quests stones already received come first, then the review phase, then
				// whether a stone can be fetched. Otherwise the next quest follows.
				if( m_ResultData.getStoneNum > 0 ){	//エールストーン獲得の場合
					_ChangeState( EResultState.eSTATE_BONUS_IN );
				} else if( _IsReviewStonePhase() ){	//レビューをしてエールストーンゲットはまだの場合
					_ChangeState( EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN );
				} else if( _IsAbleGetStone() ){	//エールストーンを獲得できる場合
					_ChangeState( EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT );
				} else {
					_ChangeState( EResultState.eSTATE_NEXT_QUEST_IN );
				}
			} else {	//通常クエストの場合
				//スロット解放モーションを行う場合
				if( m_SlotUnlockId.Count > 0 ){
					_ChangeState( EResultState.eSTATE_SLOT_UNLOCK_IN );
					return;
				}
				if( _IsReviewStonePhase() ){	//レビューをしてエールストーンゲットはまだの場合
					_ChangeState( EResultState.eSTATE_REVIEW_STONE_CONFIRM_IN );
				}
				//エールストーン獲得
				else if( _IsAbleGetStone() ){	//エールストーンを獲得できる場合
					_ChangeState( EResultState.eSTATE_REVIEW_STONE_NETWORK_WAIT );
				} else{
					_ChangeState( EResultState.eSTATE_NEXT_QUEST_IN );
				}
			}
		}
	}


	/// <summary>
	/// ステート：宝箱獲得開封イン
	/// </summary>
	private void _InitStateGachaOpen()
	{
		m_GachaGetEffect.effectObject.SetActive( true );
		//宝箱ごとの処理
		if( m_ResultData.redTreasureNum > 0 ){
			m_GachaGetEffect.SetBoxType( CommonDefine.ETreasureBoxType.eBOX_TYPE_RED );
		} else {
			m_GachaGetEffect.SetBoxType( CommonDefine.ETreasureBoxType.eBOX_TYPE_GREEN );
		}
		m_GachaGetEffect.Play();
	}

	/// <summary>
	/// ステート：宝箱獲得開封イン 終了
	/// </summary>
	private void _ExitStateGachaOpen()
	{
		// The effect is deleted and the field cleared on exit. The null check keeps a repeated
		// exit from calling Delete on a cleared field.
		if( m_GachaGetEffect != null ){
			m_GachaGetEffect.Delete();
			m_GachaGetEffect = null;
		}
	}
	
	private void _UpdateStateGachaOpen()
	{
		//ガチャアニメーション終了
		if( m_GachaGetEffect.effectObject == null || !m_GachaGetEffect.IsPlaying() ){
			_ChangeState( EResultState.eSTATE_CAT_GET );
		} else {
			//ガチャアニメーション作成
			m_GachaGetEffect.Update( m_Time );

			//スキップボタンでスキップ
			Transform	backBlackButton = m_GachaGetEffect.effectObject.transform.Find( "e_gg_back_black" );
			if( backBlackButton != null ){
				CommonButton	gg_button = backBlackButton.GetComponent<CommonButton>();
				if( gg_button.isTap ){
					gg_button.ResetTap();
					SoundCommon.PlaySound("sound_sys_decide", false);
					// Before leaving on skip, the effect's state is forced to eSTATE_NUM.
					// _ExitStateGachaOpen then deletes the effect.
					m_GachaGetEffect.state = GachaGetEffect.EEffectState.eSTATE_NUM;
					_ChangeState( EResultState.eSTATE_CAT_GET );
				}
			}
		}
	}

	/// <summary>
	/// ステート：ねこ獲得
	/// </summary>
	private void _InitStateCatGet()
	{
		//獲得カード設定
		int		greenCards = 0;
		if( m_ResultData.greenCardIDs != null ){
			greenCards = m_ResultData.greenCardIDs.Length;	
		}
		int		redCards = 0;
		if( m_ResultData.redCardIDs != null ){
			redCards = m_ResultData.redCardIDs.Length;	
		}
		int		maxCards = greenCards + redCards;

		// m_GetCardData lists green cards first and then red ones. For example, 2 green and 1 red
		// give [g0, g1, r0], and index 2 reads redCardIDs[2 - 2].
		m_GetCardData = new CardData[ maxCards ];
		for( int i = 0; i < maxCards; i++ ){
			if( i < greenCards ){
				m_GetCardData[ i ] = new CardData();
				m_GetCardData[ i ].SetCardData( m_ResultData.greenCardIDs[ i ], -1, 1 );
			} else {
				m_GetCardData[ i ] = new CardData();
				m_GetCardData[ i ].SetCardData( m_ResultData.redCardIDs[ i - greenCards ], -1, 1 );
			}
		}

		// effectArray has one slot per box (green plus red), and every slot is pre-created so
		// unfilled ones hold default values. It is filled red first (cards, stars, coins, items),
		// then green in the same order. The combined length of those eight arrays must not exceed
		// the box total, or an index past the end is written.
		int	maxElem = m_ResultData.greenTreasureNum + m_ResultData.redTreasureNum;
		GetCardEffectType[]	effectArray = new GetCardEffectType[ maxElem ];
		for( int i = 0; i < effectArray.Length; i++ ){
			effectArray[ i ] = new GetCardEffectType();
		}
		int	elem = 0;
		if( m_ResultData.redCardIDs != null ){
			for( int i = 0; i < m_ResultData.redCardIDs.Length; i++ ){
				effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_CARD;
				effectArray[ elem ].param = m_ResultData.redCardIDs[ i ];
				elem++;
			}
		}
		if( m_ResultData.redStars != null ){
			for( int i = 0; i < m_ResultData.redStars.Length; i++ ){
				effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_STAR;
				effectArray[ elem ].param = m_ResultData.redStars[ i ];
				elem++;
			}
		}
		if( m_ResultData.redCoins != null ){
			for( int i = 0; i < m_ResultData.redCoins.Length; i++ ){
				effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_COIN;
				effectArray[ elem ].param = m_ResultData.redCoins[ i ];
				elem++;
			}
		}
		if( m_ResultData.redItems != null ){
			for( int i = 0; i < m_ResultData.redItems.Length; i++ ){
				// Each item value is cast to EItemType. Event tickets 1 to 10 map to gacha-ticket
				// effects 1 to 10, and any other item type shows as ticket 1. No param is set for
				// item entries.
				switch( (ItemData.EItemType)m_ResultData.redItems[ i ] ){
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_1;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_2;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_3;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_4;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_5;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_6;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_7;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_8;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_9;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_10;
					break;
				default:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_1;
					break;
				}
				elem++;
			}
		}
		if( m_ResultData.greenCardIDs != null ){
			for( int i = 0; i < m_ResultData.greenCardIDs.Length; i++ ){
				effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_CARD;
				effectArray[ elem ].param = m_ResultData.greenCardIDs[ i ];
				elem++;
			}
		}
		if( m_ResultData.greenStars != null ){
			for( int i = 0; i < m_ResultData.greenStars.Length; i++ ){
				effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_STAR;
				effectArray[ elem ].param = m_ResultData.greenStars[ i ];
				elem++;
			}
		}
		if( m_ResultData.greenCoins != null ){
			for( int i = 0; i < m_ResultData.greenCoins.Length; i++ ){
				effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_COIN;
				effectArray[ elem ].param = m_ResultData.greenCoins[ i ];
				elem++;
			}
		}
		if( m_ResultData.greenItems != null ){
			for( int i = 0; i < m_ResultData.greenItems.Length; i++ ){
				// Green items use the same mapping as the red items above, including the ticket 1
				// fallback.
				switch( (ItemData.EItemType)m_ResultData.greenItems[ i ] ){
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_1:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_1;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_2:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_2;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_3:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_3;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_4:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_4;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_5:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_5;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_6:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_6;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_7:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_7;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_8:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_8;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_9:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_9;
					break;
				case ItemData.EItemType.eITEM_TYPE_EVENT_TICKET_10:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_10;
					break;
				default:
					effectArray[ elem ].getType = GetCardEffectType.EGetType.eTYPE_GACHA_TICKET_1;
					break;
				}
				elem++;
			}
		}
		// The effect list must be assigned before SetCard and Play, which start from the first
		// entry.
		m_GetCardEffect.getCardEffectType = effectArray;

		//先頭のカードを設定して再生開始
		m_GetCardEffect.effectObject.SetActive( true );
		m_GetCardEffect.SetCard();
		m_GetCardEffect.Play( 0.0f );

	}

	/// <summary>
	/// ステート：ねこ獲得 終了
	/// </summary>
	private void _ExitStateCatGet()
	{
		//獲得結果演出の削除
		if( m_GetCardEffect != null ){
			m_GetCardEffect.Delete();
			m_GetCardEffect = null;
		}
	}
	
	/// <summary>
	/// A cleared effect means there is nothing to drive, so the frame returns at once.
	/// </summary>
	private void _UpdateStateCatGet()
	{
		//カード獲得演出が終了してなければ終了処理は無し
		if( m_GetCardEffect == null ){
			return;
		}

		//演出中
		if( m_GetCardEffect.IsPlaying() ){
			//スキップボタンで次へ
			CommonButton	button = m_GetCardEffect.effectObject.transform.Find( "e_cat_back/e_cat_back" ).GetComponent<CommonButton>();
			if( button.isTap ){
				button.ResetTap();
				// While the effect is playing, a background tap calls Play again with 1000 instead
				// of the 0 used on entry.
				m_GetCardEffect.Play( 1000.0f );
			}
		} else {
			//更新
			m_GetCardEffect.Update();

			//スキップボタンでスキップ
			CommonButton	skipButton = m_GetCardEffect.effectObject.transform.Find( "e_cat_window_a/skip_Button" ).GetComponent<CommonButton>();
			if( skipButton.isTap ){
				skipButton.ResetTap();
				SoundCommon.PlaySound("sound_sys_decide", false);
				_ChangeState( EResultState.eSTATE_GET_LIST_IN );
				return;
			}

			//背景タップで次へ
			CommonButton	nextButton = m_GetCardEffect.effectObject.transform.Find( "e_cat_back/e_cat_back" ).GetComponent<CommonButton>();
			if( nextButton.isTap ){
				nextButton.ResetTap();
				//次があるか？
				if( !m_GetCardEffect.GoNextPage() ){
					_ChangeState( EResultState.eSTATE_GET_LIST_IN );
				}
			}
		}
	}
}
