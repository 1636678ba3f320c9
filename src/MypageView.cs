/*
 * Fills and lays out the home page from player, deck, info and banner data. InitMypage fills fixed
 * text, clones each template row (banner_00, info_00, panel_00) up to INFO_NUM or PANEL_NUM, and
 * shifts the scroll panel's children up for whichever of the gacha panel and top banner is absent.
 * UpdateMypage then shows as many rows as there is data and stacks the tables downward by moving a
 * single posY cursor through fixed heights and grid cell heights. It looks children up by the
 * names InitMypage created, so InitMypage must run on the page object first. SetBannerImage
 * applies sprites only once the small banner's texture has finished loading.
 */
using UnityEngine;
using System.Collections.Generic;


public class MypageView {
	/// <summary>
	/// Which of the gacha panel and top banner sit at the top of the page; decides how far _MovePos
	/// shifts content.
	/// </summary>
	public enum EMypageUpperView {
		eTYPE_GACHA_AND_BANNER,
		eTYPE_GACHA,
		eTYPE_BANNER,
		eTYPE_NONE,
	}

	/// <summary>
	/// Number of rows in the banner grid and in each info table; also the loop bound in
	/// _SetTableActive.
	/// </summary>
	public const int INFO_NUM		= 5;				// HOME表示に使用するお知らせ情報のデータ数
	public const int CARD_NUM		= 9;				// デッキカードのデータ数
	public const int PANEL_NUM		= 2;				// レッジェンドパネルボタンの表示数

	// フッキダシに表示するテキスト
	private const int NEW_INFO_TITLE		= 110020;		// NEW INFOのテキスト
	private const int MANAGE_INFO_TITLE		= 110022;		// お知らせから変更
	private const int FRIEND_INFO_TITLE		= 110018;		// MY　FRIENDSのテキスト

	/// <summary>
	/// Heights used either to shift content up when a block is hidden or to advance the layout
	/// cursor in UpdateMypage.
	/// </summary>
	private const int BANNER_HEIGHT			= 155;			// BANNER画像の高さ
	private const int GACHA_PANEL_HEIGHT	= 170;			// GACHAパネルボタンの高さ
	private const int TABLE_SMALL_HEIGHT	= 34;			// HOME情報の項目数１つ当たりの高さ
	private const int TABLE_MIDDLE_HEIGHT	= 64;			// HOME情報の項目数１つ当たりの高さ(記事タイトルに日付情報が含まれる場合)
	private const int FRIEND_TABLE_DISTANCE = 85;			// フレンド招待テーブルで使われる隙間距離
	private const int TABLE_BASE_HEIGHT		= 174;			// HOME情報のテーブル１つ当たりの基本高さ
	private const int LEGEND_PANEL_HEIGHT	= 100;			// レッジェンドパネルボタンの高さ

	public static void InitMypage( GameObject pageObject, BannerData topBanner ) {
		PlayerData playerData = DataManager.Instance().playerData;
		DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();

		// Done before the text setup; SetLargeCard inside it also fills the status table.
		_SetCardImage( pageObject, deckData );

		// ネームテーブルにユーザー情報を設定
		GameObject nameObject = pageObject.transform.FindChild("scroll_panel/name_table/name_text").gameObject;
		UISysFontLabel sysFontLabel = MenuUtility.SetSysFont( nameObject, 25, false, true );
		{
			// プレイヤー名を設定
			sysFontLabel.Text = playerData.userName;
			sysFontLabel.color = new Color( 0.0f, 0.0f, 0.0f, 1.0f );

			// 表示位置を修正
			Vector3 localPosition = sysFontLabel.transform.localPosition;
			localPosition.z = -1.0f;

			sysFontLabel.transform.localPosition = localPosition;

			// レベルを設定
			MenuUtility.SetText( "scroll_panel/name_table/level_text", "Lv" + playerData.level.ToString("D"), pageObject );

			// IDを設定
			MenuUtility.SetText( "scroll_panel/name_table/id_text", playerData.userId.ToString(), pageObject );
		}

		// デッキコスト情報を設定
		string str = deckData.GetTotalCost().ToString("D") + "/" + playerData.GetCostMax().ToString("D");
		MenuUtility.SetText( "scroll_panel/status_table/deck_cost_text", str, pageObject );

		// フレンド申請ポイント情報を設定
		str = playerData.friendPoint.ToString("D") + "/" + 10000.ToString("D");
		MenuUtility.SetText( "scroll_panel/friend_table/friend_points", str, pageObject );

		// フレンド数情報を設定
		str = playerData.friend.ToString("D") + "/" + playerData.friendMax.ToString("D");
		MenuUtility.SetText( "scroll_panel/friend_table/friend_number", str, pageObject );

		// スターポイントりも設定
		MenuUtility.SetText( "scroll_panel/star_table/star_num", playerData.star.ToString("D"), pageObject );

		// バナーのプレハブをコピー
		GameObject orgBanner = pageObject.transform.FindChild("scroll_panel/banner_grid/banner_00").gameObject;
		// Starts at 1 because banner_00 is the template; D2 names the clones banner_01 to
		// banner_04, the names UpdateMypage and the banner setters look up.
		for( int i = 1; i < INFO_NUM; ++i ) {
			string i_elmName = "banner_" + i.ToString("D2");
			GameLoader.Instance().LoadObject( orgBanner, orgBanner.transform.parent, i_elmName );
		}

		// Newインフォのプレハブをコピー
		GameObject orgInfo = pageObject.transform.FindChild("scroll_panel/new_info_table/table_grid/info_00").gameObject;
		for( int i = 1; i < INFO_NUM; ++i ) {
			string i_elmName = "info_" + i.ToString("D2");
			GameLoader.Instance().LoadObject( orgInfo, orgInfo.transform.parent, i_elmName );
		}

		// お知らせインフォのプレハブをコピー
		orgInfo = pageObject.transform.FindChild("scroll_panel/manage_info_table/table_grid/info_00").gameObject;
		for( int i = 1; i < INFO_NUM; ++i ) {
			string i_elmName = "info_" + i.ToString("D2");
			GameLoader.Instance().LoadObject( orgInfo, orgInfo.transform.parent, i_elmName );
		}

		// フレンドインフォのプレハブをコピー
		orgInfo = pageObject.transform.FindChild("scroll_panel/friend_info_table/table_grid/info_00").gameObject;
		for( int i = 1; i < INFO_NUM; ++i ) {
			string i_elmName = "info_" + i.ToString("D2");
			GameLoader.Instance().LoadObject( orgInfo, orgInfo.transform.parent, i_elmName );
		}

		// レジェンドパネルのプレハブをコピー
		GameObject orgPanel = pageObject.transform.FindChild("scroll_panel/legend_grid/panel_00").gameObject;
		// PANEL_NUM is 2, so only panel_01 is cloned.
		for( int i = 1; i < PANEL_NUM; ++i ) {
			string i_elmName = "panel_" + i.ToString("D2");
			GameLoader.Instance().LoadObject( orgPanel, orgPanel.transform.parent, i_elmName );
		}

		// Newインフォのタイトルテキスト
		string headerTxt = "<" + TextData.GetTextByID( NEW_INFO_TITLE ) + ">";
		MenuUtility.SetText( "scroll_panel/new_info_table/table_header/title", headerTxt, pageObject );

		// 管理者からのお知らせのタイトルテキスト
		headerTxt = "<" + TextData.GetTextByID( MANAGE_INFO_TITLE ) + ">";
		MenuUtility.SetText( "scroll_panel/manage_info_table/table_header/title", headerTxt, pageObject );

		// フレンドインフォのタイトルテキスト
		headerTxt = "<" + TextData.GetTextByID( FRIEND_INFO_TITLE ) + ">";
		MenuUtility.SetText( "scroll_panel/friend_info_table/table_header/title", headerTxt, pageObject );

		// 各オブジェクトのY座標を移動
		EMypageUpperView mypageUpperView = EMypageUpperView.eTYPE_GACHA_AND_BANNER;

		// No gacha data and no sprite gives eTYPE_NONE, no gacha data gives eTYPE_BANNER, gacha
		// data without a sprite gives eTYPE_GACHA, otherwise both stay shown. topBanner is read
		// here, so it must not be null.
		if( MenuManager.Instance().myPage.gachaPanelButtonData == null ) {
			mypageUpperView = EMypageUpperView.eTYPE_BANNER;

			if( topBanner.spriteName == null ) {
				mypageUpperView = EMypageUpperView.eTYPE_NONE;
			}
		} else if( topBanner.spriteName == null ) {
			mypageUpperView = EMypageUpperView.eTYPE_GACHA;

			if( MenuManager.Instance().myPage.gachaPanelButtonData == null ) {
				mypageUpperView = EMypageUpperView.eTYPE_NONE;
			}			
		}

		// Positions are shifted relative to their current values, so this must run only once per
		// page object.
		_MovePos( pageObject, mypageUpperView );

	}



	/// <summary>
	/// HOME画面のオブジェクト移動.</summary>
	/// <param name="pageObject">ページオブジェクト.</param>
	/// <param name="mypageUpperView">HOME画面上部の表示タイプ.</param>
	private static void _MovePos( GameObject pageObject, EMypageUpperView mypageUpperView ) {
		// Adds moveY to the local y of every scroll panel child except "collider"; e.g. eTYPE_NONE
		// hides both blocks and raises the rest by 155 + 170 = 325.
		Transform scrollPanelTrans = pageObject.transform.FindChild("scroll_panel");
		Transform bannerTrans = scrollPanelTrans.FindChild("banner_table");
		Transform gachaPanelTrans = scrollPanelTrans.FindChild("gacha_panel_table");

		int childCount = scrollPanelTrans.childCount;
		int moveY = 0;
		for( int i = 0; i < childCount; ++i ) {
			Transform childTrans = scrollPanelTrans.GetChild( i );
			if( childTrans.gameObject.name == "collider" ) {
				// 「collider」は移動しないのでスルーする
				continue;
			}

			// HOME画面上部の表示タイプによって移動量を変更
			switch( mypageUpperView ) {
			// Both blocks are shown, moveY stays 0 and nothing moves.
			case EMypageUpperView.eTYPE_GACHA_AND_BANNER:
				break;
			case EMypageUpperView.eTYPE_GACHA:
				// バナーオブジェクトを非表示にし、バナーサイズ分上げる
				bannerTrans.gameObject.SetActive( false );
				moveY = BANNER_HEIGHT;

				// ガチャパネルは移動しない
				if( childTrans.gameObject.name == "gacha_panel_table" ) {
					// Skipping here leaves the gacha panel where it is while everything else,
					// including the hidden banner table, moves up 155.
					continue;
				}
				break;
			case EMypageUpperView.eTYPE_BANNER:
				// ガチャパネルオブジェクトを非表示にし、ガチャパネルサイズ分上げる
				gachaPanelTrans.gameObject.SetActive( false );
				moveY = GACHA_PANEL_HEIGHT;
				break;
			case EMypageUpperView.eTYPE_NONE:
				// バナーオブジェクトとガチャパネルオブジェクトを非表示にし、両方のサイズの合計値分上げる
				bannerTrans.gameObject.SetActive( false );
				gachaPanelTrans.gameObject.SetActive( false );
				moveY = BANNER_HEIGHT + GACHA_PANEL_HEIGHT;
				break;
			}

			childTrans.localPosition = new Vector3( childTrans.localPosition.x, childTrans.localPosition.y + moveY, childTrans.localPosition.z );
		}
	}

	/// <summary>
	/// ホーム画面の使用カード表示.</summary>
	private static void _SetCardImage( GameObject pageObject, DeckData deckData ){
		// リーダーカードを拡大して表示
		CardData cardData = deckData.GetCardByIndex(0);
		SetLargeCard( pageObject, cardData, 0 );

		// ソロデッキ、フレンドデッキのカード表示
		int cardIndex = 0;
		for( int i = 0; i < CARD_NUM; ++i ) {
			GameObject cardObject = pageObject.transform.Find("scroll_panel/card_table/card_" + i.ToString("00")).gameObject;
			// Each of the CARD_NUM small card objects takes the next deck slot (of 10) that is not
			// a co-op card; e.g. if slot 2 is co-op, card_02 shows slot 3. Card objects left over
			// when the slots run out are not changed.
			for( int j = cardIndex; j < 10; ++j ) {
				// コラボデッキのカード情報はHOMEで表示しないのでスキップ
				if( deckData.cardType[j] == DeckData.ECardType.eTYPE_COOP ) {
					continue;
				}

				deckData.deckCardData[j].SetSmallCardImage( cardObject, false );

				// 次のカードデータから開始するため、インデックスの位置を修正し、カード情報の設定を行う
				cardIndex = j + 1;
				break;
			}
		}
	}

	// 指定したカードデータのステータスを表示する
	public static void SetLargeCard( GameObject pageObject, CardData cardData, int index ) {
		GameObject largeCardObject = pageObject.transform.FindChild("scroll_panel/card_table/large_card").gameObject;
		cardData.SetLargeCardImage( largeCardObject );

		Transform tableTrans = pageObject.transform.FindChild("scroll_panel/status_table");

		// カード名を設定
		MenuUtility.SetText( "name_text", cardData.databaseCard.cardName, tableTrans.gameObject );

		// 現在の所持スキル名を設定
		MenuUtility.SetText( "skill_text", cardData.GetActiveSkill().skillName, tableTrans.gameObject );

		// HP、攻撃力を設定
		MenuUtility.SetText( "hp_text", cardData.hp.ToString(), tableTrans.gameObject );
		MenuUtility.SetText( "attack_text", cardData.attack.ToString(), tableTrans.gameObject );

		// リーダー情報を設定
		Transform leaderTrans = tableTrans.FindChild("leader_table");
		DeckData deckData = DataManager.Instance().deckDataManager.GetSelectedDeckData();
		// The leader card gets the leader_table sprite, any other card at index 5 or above gets
		// sub_table, and the rest hide the table.
		if( cardData.uniqueId == deckData.GetLeaderCard().uniqueId ) {
			leaderTrans.gameObject.SetActive( true );
			leaderTrans.GetComponent<UISprite>().spriteName = "leader_table";
		}
		else if( index >= 5 ) {
			leaderTrans.gameObject.SetActive( true );
			leaderTrans.GetComponent<UISprite>().spriteName = "sub_table";
		}
		else {
			leaderTrans.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// お知らせの未読件数設定.</summary>
	/// <param name="ballonTrans">受信箱の吹き出しトランスフォーム.</param>
	private static void _SetBalloonNum ( Transform ballonTrans, int num ) {
		// 未読件数が0以上の時は表示
		if( num > 0 ) {
			string labelText = null;

			// 吹き出しの文字情報を設定
			if( num > 99 ) {
				labelText = "99+";
			}
			else {
				labelText = num.ToString("D");
			}

			ballonTrans.gameObject.SetActive( true );
			MenuUtility.SetText( "Label", labelText, ballonTrans.gameObject );
		}
		else {
			// 未読件数がない場合は非表示
			ballonTrans.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// HOME画面の更新.</summary>
	public static void UpdateMypage( GameObject pageObject, BannerData smallBanner, BannerData topBanner, List<BannerData> bannerList, List<PanelButtonData> panelBtn, PanelButtonData gachaPanelBtn ) {
		Transform fukidashiTrans = pageObject.transform.FindChild("scroll_panel/fukidashi");

		// 受信箱の未読件数を設定
		int num = DataManager.Instance().playerData.recieveBoxNum;
		_SetBalloonNum( fukidashiTrans, num );

		// バナーのYを開始位置に戻す
		Transform bannerGridTrans = pageObject.transform.FindChild("scroll_panel/banner_grid");
		// The layout cursor starts 72 above the banner grid and drops one grid cell per shown
		// banner, e.g. 3 banners with a cellHeight of 100 give grid y + 72 - 300.
		float posY = bannerGridTrans.localPosition.y + 77 - 5;

		UIGrid grid = bannerGridTrans.GetComponent<UIGrid>();
		GameObject elmObject = null;
		for( int i = 0; i < INFO_NUM; ++i ) {
			elmObject = bannerGridTrans.FindChild("banner_" + i.ToString("D2")).gameObject;

			// Banners past the list are hidden; a list longer than INFO_NUM shows only its first
			// five.
			if( i < bannerList.Count ) {
				elmObject.SetActive( true );
				posY -= grid.cellHeight;
			}
			else {
				elmObject.SetActive( false );
			}
		}

		// スプライト画像を設定
		SetBannerImage( pageObject, smallBanner, topBanner, bannerList );

		// レジェンドパネルのYを設定
		Transform legendGridTrans = pageObject.transform.FindChild("scroll_panel/legend_grid");
		// The legend grid is placed one LEGEND_PANEL_HEIGHT below the last banner, with x and z
		// reset to 0.
		posY -= LEGEND_PANEL_HEIGHT;
		legendGridTrans.localPosition = new Vector3(0, posY, 0);

		grid = legendGridTrans.GetComponent<UIGrid>();
		Transform eleTrans = null;
		for( int i = 0; i < PANEL_NUM; ++i ) {
			eleTrans = legendGridTrans.FindChild("panel_" + i.ToString("D2"));

			if( i < panelBtn.Count ) {
				posY -= grid.cellHeight;
				eleTrans.gameObject.SetActive( true );
				LegendPanelView.SetPanelButton( eleTrans, panelBtn[i] );
			}
			else {
				eleTrans.gameObject.SetActive( false );
			}
		}

		// Newインフォのテーブルの更新
		Transform newInfoFukidashiTrans = pageObject.transform.FindChild("scroll_panel/new_info_table/fukidashi");
		NewInfoData[] infoData = DataManager.Instance().infoDataManager.GetNewInfoData();
		// The loop below expects infoNum to be at most INFO_NUM, the number of info rows
		// InitMypage built.
		int infoNum = DataManager.Instance().infoDataManager.GetInfoNum( infoData );

		// Newインフォの吹き出しの件数を設定
		_SetBalloonNum( newInfoFukidashiTrans, infoNum );

		// Newインフォの吹き出しテーブル
		GameObject tableObject = pageObject.transform.FindChild("scroll_panel/new_info_table").gameObject;
		// The new-info table is placed 60 above the current cursor.
		posY += 60;

		// Newインフォの吹き出しテーブルの高さを設定
		_SetTableActive( tableObject, infoNum, posY );

		string idStr = null;
		for( int i = 0; i < infoNum; ++i ) {
			idStr = "table_grid/info_" + i.ToString("D2");
			// Each new-info row takes 34, and a non-empty table adds 174 more; e.g. 3 rows move
			// the cursor down 3 × 34 + 174 = 276.
			posY -= TABLE_SMALL_HEIGHT;

			// 文字列情報の取得
			string mesStr = infoData[i].title;

			// メッセージの文字幅で置換リミットを設定する
			var mesLbl = tableObject.transform.FindChild( idStr + "/message" ).GetComponent<UILabel>();
			// ConvertText is given the row's label so the title can be fitted to its width.
			mesStr = DataManager.Instance().infoDataManager.ConvertText( mesStr, mesLbl, false );

			MenuUtility.SetText( idStr + "/message", mesStr, tableObject );
		}

		if( infoNum > 0 ) {
			posY -= TABLE_BASE_HEIGHT;
		}

		// お知らせのテーブルの更新
		ManageInfoData[] manageInfo = DataManager.Instance().infoDataManager.GetManageInfoData();
		int manageIndo = DataManager.Instance().infoDataManager.GetInfoNum( manageInfo );
		tableObject = pageObject.transform.FindChild("scroll_panel/manage_info_table").gameObject;

		// The manage table starts at the cursor; its rows carry a date, so each takes 64, e.g. 2
		// rows plus the base use 128 + 174 = 302.
		_SetTableActive( tableObject, manageIndo, posY );

		idStr = null;
		for( int i = 0; i < manageIndo; ++i ) {
			// The "00" format gives the same names as D2 for indices 0 to 4.
			idStr = "table_grid/info_" + i.ToString("00");
			posY -= TABLE_MIDDLE_HEIGHT;
			string dateStr = manageInfo[i].GetPublishTime();
			string mesStr = manageInfo[i].title;

			// 配信日時と内容を設定
			MenuUtility.SetText( idStr + "/datetime", dateStr, tableObject );

			// メッセージの文字幅で置換リミットを設定する
			var mesLbl = tableObject.transform.FindChild( idStr + "/message" ).GetComponent<UILabel>();
			mesStr = DataManager.Instance().infoDataManager.ConvertText( mesStr, mesLbl, false );

			MenuUtility.SetText( idStr + "/message", mesStr, tableObject );
		}

		if( manageIndo > 0 ) {
			posY -= TABLE_BASE_HEIGHT;
		}

		// My　FRIENDSテーブルのほうに移動
		posY -= TABLE_SMALL_HEIGHT;
		Transform friendTrans = pageObject.transform.FindChild("scroll_panel/friend_table");

		friendTrans.localPosition = new Vector3( 0, posY, 0 );

		posY -= FRIEND_TABLE_DISTANCE;

		// フレンドご招待インフォのテーブルの更新
		FriendInfoData[] friendInfo = DataManager.Instance().infoDataManager.GetFriendInfoData();
		int friendIndo = DataManager.Instance().infoDataManager.GetInfoNum( friendInfo );
		tableObject = pageObject.transform.FindChild("scroll_panel/friend_info_table").gameObject;

		// フレンド招待情報のテーブルの高さを設定
		_SetTableActive( tableObject, friendIndo, posY );

		idStr = null;
		for( int i = 0; i < friendIndo; ++i ) {
			idStr = "table_grid/info_" + i.ToString("00");
			posY -= TABLE_MIDDLE_HEIGHT;
			string dateStr = friendInfo[i].GetPublishTime();
			string mesStr = friendInfo[i].title;
			
			// 配信日時と内容を設定
			MenuUtility.SetText( idStr + "/datetime", dateStr, tableObject );

			// メッセージの文字幅で置換リミットを設定する
			var mesLbl = tableObject.transform.FindChild( idStr + "/message" ).GetComponent<UILabel>();
			// isRegist ends up true, so friend titles go to ConvertText with true, unlike the
			// other two tables.
			bool isRegist = false;
			{
				isRegist = true;
			}
			mesStr = DataManager.Instance().infoDataManager.ConvertText( mesStr, mesLbl, isRegist );

			// The friend rows use the system-font setter rather than SetText.
			MenuUtility.SetTextSysFont( idStr + "/message", mesStr, tableObject );
		}

		if( friendIndo > 0 ) {
			posY -= TABLE_BASE_HEIGHT;
		}

		// フレンド招待とスターポイントと通知施行ボタンのテーブルの移動
		posY -= TABLE_SMALL_HEIGHT;
		Transform starTrans = pageObject.transform.FindChild("scroll_panel/star_table");

		starTrans.localPosition = new Vector3( 0, posY, 0 );
	}

	/// <summary>
	/// 各神話情報用テーブルの生成と設定.</summary>
	/// <param name="tableObject">テーブルオブジェクト.</param>
	/// <param name="num">カード情報数.</param>
	/// <param name="tablePos">テーブルのY座標.</param>
	private static void _SetTableActive( GameObject tableObject, int num, float tablePos ) {
		// A non-empty table is moved to tablePos and shows rows below num; an empty table is
		// hidden with its rows left as they are. Missing rows are skipped.
		if( num > 0 ) {
			tableObject.transform.localPosition = new Vector3( 0, tablePos, 0 );
			tableObject.SetActive(true);

			Transform elmTrans = null;
			for( int i = 0; i < INFO_NUM; ++i ) {
				elmTrans = tableObject.transform.FindChild( "table_grid/info_" + i.ToString("D2") );
				if( elmTrans == null ) {
					continue;
				}

				if( i < num ) {
					elmTrans.gameObject.SetActive( true );
				}
				else {
					elmTrans.gameObject.SetActive( false );
				}
			}
		}
		else {
			// 未設定の場合は表示しない
			tableObject.SetActive(false);
		}
	}

	/// <summary>
	/// バナー画像の設定.</summary>
	public static void SetBannerImage( GameObject pageObject, BannerData smallBanner, BannerData topBanner, List<BannerData> bannerList ) {
		// バナー情報の状態によって処理を分岐する
		switch( smallBanner.state ) {
		// With no texture yet, default images are shown and a load is requested; a later call
		// after the load finishes applies the real sprites.
		case BannerData.EBannerState.eSTATE_NONE:
			// リストにバナーのアセットが無い場合はデフォルトのバナー画像を設定
			_SetDefaultBanner( pageObject );

			// テクスチャの作成要求
			smallBanner.LoadTexture();
			return;
		case BannerData.EBannerState.eSTATE_COMPLETE:
			// 画像作成後の処理を行う
			break;
		// Any other state, including eSTATE_SHOW set at the end, returns without change, so
		// sprites are applied once per completed load.
		default:
			return;
		}

		// バナー画像の設定
		Transform bannerTrans = pageObject.transform.FindChild("scroll_panel/banner_table/banner_image");
		// The top banner image is set only if the banner is still active (_MovePos may hide it)
		// and topBanner is not null.
		if( bannerTrans.gameObject.activeSelf && topBanner != null ) {
			BannerData.SetBannerImage( bannerTrans, smallBanner, topBanner.spriteName );
		}

		// お知らせバナー画像の設定
		Transform bannerGridTrans = pageObject.transform.FindChild("scroll_panel/banner_grid");
		for( int i = 0; i < INFO_NUM; i++ ) {
			// バナー情報の位置を取得
			bannerTrans = bannerGridTrans.FindChild("banner_" + i.ToString("D2") + "/banner_image");

			// 非表示の場合は処理しない
			if( !bannerTrans.gameObject.activeSelf ) {
				continue;
			}

			if( i < bannerList.Count ) {
				BannerData.SetBannerImage( bannerTrans, smallBanner, bannerList[i].spriteName );
			}
		}

		// バナー情報の状態を「表示済み」に設定
		smallBanner.state = BannerData.EBannerState.eSTATE_SHOW;
	}

	/// <summary>
	/// デフォルトのバナー画像を設定.</summary>
	private static void _SetDefaultBanner( GameObject pageObject ) {
		// バナー画像の設定
		Transform bannerTrans = pageObject.transform.FindChild("scroll_panel/banner_table/banner_image");
		// The same active checks as SetBannerImage apply, so hidden banners keep their current
		// image.
		if( bannerTrans.gameObject.activeSelf ) {
			BannerData.SetDefaultBannerImage( bannerTrans, false );
		}

		// お知らせバナー画像の設定
		Transform bannerGridTrans = pageObject.transform.FindChild("scroll_panel/banner_grid");
		for( int i = 0; i < INFO_NUM; i++ ) {
			// バナー情報の位置を取得
			bannerTrans = bannerGridTrans.FindChild("banner_" + i.ToString("D2") + "/banner_image");

			// 非表示の場合は処理しない
			if( !bannerTrans.gameObject.activeSelf ) {
				continue;
			}

			BannerData.SetDefaultBannerImage( bannerTrans, false );
		}
	}
}
