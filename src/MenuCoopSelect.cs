/*
 * Builds the co-op helper picker. Callers reset the lists with CreateQuestCoopInfo and fill them
 * through SetQuestCoopInfo. MakeCoopList then clones one row per friend and per traveller from the
 * "friend_table_00" template under the scroll grid and fills each row. The caller polls
 * IsSelectedCoop or IsSelectedCoopCard, which record the tapped helper and its card, and
 * SetCoopData then writes that helper's card into the selected deck's co-op slot. The info and
 * card lists are kept parallel, so index i in one matches index i in the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuCoopSelect{

	// パブリック変数
	public QuestCoopInfo coopInfoSelect{get{return m_CoopInfoSelect;}}	// 選択したプレイヤー情報を返す
	public CardData selectedCardData{get{return m_SelectedCardData;}}	// 選択したプレイヤーのカード情報を返す
	public bool isCoopFriend{get{return m_IsCoopFriend;}}				// 友達かどうかを返す

	// 定数
	private const int FRIEND_POINT_NUM = 10;	// 友達ポイントの最高値
	/// <summary>
	/// SetCoopData treats a helper whose friend_point is above this value as a friend, so a value
	/// of 10 gives true and 5 gives false.
	/// </summary>
	private const int TRAVELLER_POINT_NUM = 5;	// 旅人ポイントの最高値

	private const int QUEST_FRIEND_MAX = 20;	// 協力ポイントコインの最高値
	private const int QUEST_TRAVEL_MAX = 5;		// 協力ポイントジェムの最高値
	private const int QUEST_COOP_MAX = 25;		// 協力者の配置される枠の最高値

	private const int HOUR_TEXT = 120007;		// 時間のテキストID
	private const int MINUTE_TEXT = 120008;		// 分のテキストID
	private const int REMAINING_TIME_TEXT = 120009;	// 残り時間のテキストID
	private const int FRIEND_POINT_TEXT = 120011;	// 協力ポイントのテキストID

	// システムフォント
	protected const int SYS_FONT_SIZE	= 22;
	protected static readonly Color SYS_FONT_COLOR	= new Color( 0f, 0f, 0f, 1f );

	// プライベート変数
	List<QuestCoopInfo> m_CoopInfoFriend;	// 友達情報を格納する
	List<QuestCoopInfo> m_CoopInfoTravel;	// 旅人情報を格納する
	QuestCoopInfo m_CoopInfoSelect;			// 選択した協力者情報を格納する
	List<CardData> m_CoopCardFriend;		// 友達のカード情報を格納する
	List<CardData> m_CoopCardTravel;		// 旅人のカード情報を格納する
	bool m_IsCoopFriend;					// 選択した協力者が友人ならtrue
	CardData m_SelectedCardData;			// 選択したカード情報を格納する

	// プロテクト変数
	protected Transform m_PanelTrans;			// パネルTransform
	protected Transform m_GridTrans;			// グリッドTransform
	protected BoxCollider m_Collider;			// ボックスコライダー
	protected Vector3 m_BasicPosition;			// コライダーの基本座標

	// プライベート変数
	PlayerData m_PlayerData;			// プレイヤーデータクラス

	/*
	===========================================================================
	│
	│	コンストラクタ
	│
	===========================================================================
	*/
	public MenuCoopSelect(){

		m_PlayerData = DataManager.Instance().playerData;					// プレイヤーデータの取得
	}
	/*
	===========================================================================
	│
	│	パブリック関数
	│
	===========================================================================
	*/
	// 協力者一覧リストを作る
	public void MakeCoopList( GameObject pageObject ){

		// パネルのトランスフォームを取得
		m_PanelTrans = pageObject.transform.FindChild( "scroll_panel" );
		m_GridTrans = m_PanelTrans.transform.FindChild( "scroll_grid" );
		m_Collider = m_GridTrans.GetComponent<BoxCollider>();
		// コライダーの座標を取得
		m_BasicPosition = m_Collider.center;

		// Both lists must already exist from CreateQuestCoopInfo, and their counts decide how many
		// rows are cloned.
		int friendNum = m_CoopInfoFriend.Count;
		int travelNum = m_CoopInfoTravel.Count;

		// 協力者オブジェクトを作る
		// オブジェクト数が0の場合1Fだけ見せてfalseにする
		GameObject[] friendObject = new GameObject[friendNum];
		// Row 0 reuses the template already in the grid, and rows 1 onward are copies named
		// friend_table_01, friend_table_02 and so on; the later Find calls and the tap checks
		// depend on this naming.
		for( int i=0 ; i<friendNum ; ++i ){
			if( i == 0 ){
				friendObject[i] = m_GridTrans.FindChild("friend_table_00").gameObject;
			}else{
				friendObject[i] = GameLoader.Instance().LoadObject( friendObject[0], 
																	friendObject[0].transform.parent, 
																	"friend_table_" + i.ToString("00") );
			}
		}
		// With no friends, the template is still kept in slot 0 so travellers can be cloned from
		// it, and it is hidden only after that cloning.
		if( friendNum == 0 ){
			friendObject = new GameObject[1];
			friendObject[0] = m_GridTrans.FindChild("friend_table_00").gameObject;
		}
		// 旅人オブジェクトを作る
		GameObject[] travellerObject = new GameObject[travelNum];
		// Travellers are also cloned from the friend template, and their names restart at
		// traveller_table_00.
		for( int i=0 ; i<travelNum ; ++i ){
			if( m_CoopInfoTravel[i] == null ){
				continue;
			}
			travellerObject[i] = GameLoader.Instance().LoadObject( friendObject[0], 
																   friendObject[0].transform.parent, 
																   "traveller_table_" + i.ToString("00") );
		}
		if( friendNum == 0 ){
			friendObject[0].SetActive( false );
		}

		// 協力者情報をセット
		for( int i=0 ; i<friendNum ; ++i ){
			SetCoopInfo( friendObject[i], m_CoopInfoFriend[i], true );
			// Writing by index works because SetQuestCoopInfo added a placeholder CardData for
			// every info entry; the placeholder is replaced here by a card built from the helper's
			// id and levels.
			m_CoopCardFriend[i] = GetCoopCardData( m_CoopInfoFriend[i], m_PlayerData.databaseCardAll );
			GameObject charaObj = m_GridTrans.Find( "friend_table_" + i.ToString("00") ).gameObject;
			m_CoopCardFriend[i].SetSmallCardImage( charaObj, false );
		}
		// 旅人情報をセット
		for( int i=0 ; i<travelNum ; ++i ){
			SetCoopInfo( travellerObject[i], m_CoopInfoTravel[i], false );
			m_CoopCardTravel[i] = GetCoopCardData( m_CoopInfoTravel[i], m_PlayerData.databaseCardAll );
			GameObject charaObj = m_GridTrans.Find( "traveller_table_" + i.ToString("00") ).gameObject;
			m_CoopCardTravel[i].SetSmallCardImage( charaObj, false );
		}
	}
	// 協力者情報のセット
	public void SetCoopInfo( GameObject coopTable, QuestCoopInfo coopInfo, bool isFriend ){

		// The row must contain children named user_name, skill_name, time, friend_point and
		// font_cooperator, each with the component read here.
		UILabel nameLabel = coopTable.transform.Find("user_name").GetComponent<UILabel>();
		UILabel skillLabel = coopTable.transform.Find("skill_name").GetComponent<UILabel>();
		UILabel timeLabel = coopTable.transform.Find("time").GetComponent<UILabel>();
		UILabel pointLabel = coopTable.transform.Find("friend_point").GetComponent<UILabel>();
		UISprite fontSprite = coopTable.transform.Find("font_cooperator").GetComponent<UISprite>();

		UISysFontLabel sysLabel = nameLabel.GetComponent<UISysFontLabel>();
		// The system-font label is added once and reused on later calls, while the original
		// UILabel on the same object is disabled.
		if( sysLabel == null ){
			nameLabel.gameObject.AddComponent<UISysFontLabel>();
			sysLabel = nameLabel.GetComponent<UISysFontLabel>();
		}
		nameLabel.enabled = false;
		
		// システムフォントの設定
		sysLabel.AppleFontName = string.Empty;
		sysLabel.Text = coopInfo.coop_name;
		sysLabel.color = SYS_FONT_COLOR;
		sysLabel.FontSize = SYS_FONT_SIZE;
		sysLabel.pivot = UIWidget.Pivot.TopLeft;
		sysLabel.IsMultiLine = false;
		sysLabel.IsBold = true;

		// Each call shifts the name label by 15 right, 15 down and 1 lower on z, so calling it
		// twice on the same row moves the label twice.
		Vector3 pos = nameLabel.transform.localPosition;
		pos.x += 15;
		pos.y -= 15;
		pos.z -= 1;			 
		nameLabel.transform.localPosition = pos;

		// 名前が2重表記にならないように関数を呼び出したあと空にしておく
		nameLabel.text = string.Empty;
		// The card is built again here only to read the active skill name; MakeCoopList builds its
		// own copy for the stored list.
		CardData cardData = GetCoopCardData( coopInfo, m_PlayerData.databaseCardAll );
		skillLabel.text = cardData.GetActiveSkill().skillName;
		// 時間が60分以上かの判定
		int hour = coopInfo.rest_time/60;
		if( hour > 0 ){
			timeLabel.text = TextData.GetTextByID( REMAINING_TIME_TEXT ) + hour + TextData.GetTextByID( HOUR_TEXT );
		}else{
			timeLabel.text = TextData.GetTextByID( REMAINING_TIME_TEXT ) + coopInfo.rest_time + TextData.GetTextByID( MINUTE_TEXT );
		}
		pointLabel.text = coopInfo.friend_point + TextData.GetTextByID( FRIEND_POINT_TEXT );
		// 友達か旅人かを画像で判別させる
		if( isFriend ){
			fontSprite.spriteName = "font_friend";
		}else{
			fontSprite.spriteName = "font_tourist";
		}
	}
	// 協力者の名前、カードアイコンを
	// 選んだ場合込みか
	// カードアイコンを選んだら込みか
	// を調べる

	// 自分の名前ボタンを選んだか
	public bool IsSelectedCoop(){
		// 友達
		for( int i=0 ; i<m_CoopInfoFriend.Count ; ++i ){
			// The "D2" format gives the same two digits as the "00" format used when cloning, so 3
			// becomes "03". Friends are scanned first, so the friend wins if both kinds report a
			// tap. ResetTap clears the tap so the same press is not reported on the next poll.
			CommonButton button = m_GridTrans.Find( "friend_table_" + i.ToString("D2") + "/call_btn" ).GetComponent<CommonButton>();
			if( button.isTap ){
				button.ResetTap();
				m_CoopInfoSelect = m_CoopInfoFriend[i];
				m_SelectedCardData = m_CoopCardFriend[i];
				return true;
			}
		}
		// 旅人
		for( int i=0 ; i<m_CoopInfoTravel.Count ; ++i ){
			CommonButton button = m_GridTrans.Find( "traveller_table_" + i.ToString("D2") + "/call_btn" ).GetComponent<CommonButton>();
			if( button.isTap ){
				button.ResetTap();
				m_CoopInfoSelect = m_CoopInfoTravel[i];
				m_SelectedCardData = m_CoopCardTravel[i];
				return true;
			}
		}
		return false;
	}

	// 協力者のカードアイコンボタンを選んだか
	public bool IsSelectedCoopCard(){
		// 友達
		for( int i=0 ; i<m_CoopInfoFriend.Count ; ++i ){
			// This is the same scan as IsSelectedCoop but over each row's card_image button. Both
			// methods set the same selection fields.
			CommonButton button = m_GridTrans.FindChild( "friend_table_" + i.ToString("D2") + "/card_image" ).GetComponent<CommonButton>();
			if( button.isTap ){
				button.ResetTap();
				m_CoopInfoSelect = m_CoopInfoFriend[i];
				m_SelectedCardData = m_CoopCardFriend[i];
				return true;
			}
		}
		// 旅人
		for( int i=0 ; i<m_CoopInfoTravel.Count ; ++i ){
			CommonButton button = m_GridTrans.FindChild( "traveller_table_" + i.ToString("D2") + "/card_image" ).GetComponent<CommonButton>();
			if( button.isTap ){
				button.ResetTap();
				m_CoopInfoSelect = m_CoopInfoTravel[i];
				m_SelectedCardData = m_CoopCardTravel[i];
				return true;
			}
		}
		return false;
	}
	// プレイヤーデータの橋包みカードを消して協力者カードを差し込む
	public void SetCoopData(){

		// NEWマークのデータをクリアする
		for( int i=0 ; i<m_PlayerData.GetCardNum() ; ++i ){
			// Every owned card loses its new mark before the co-op card is inserted.
			m_PlayerData.cardData[i].isNew = 0;
		}

		// 選択デッキの取得
		DeckData	deckData	= DataManager.Instance().deckDataManager.GetSelectedDeckData();
		// 協力者のステータスボーナス度で使用
		int			deck_count	= -1;
		// The first slot typed as co-op is used; deck_count stays -1 when there is none.
		for( int i=0 ; i<deckData.cardType.Length ; ++i ){
			if( deckData.cardType[i] == DeckData.ECardType.eTYPE_COOP ){
				deck_count = i;
				break;
			}
		}

		// m_CoopInfoSelect must already be set by IsSelectedCoop or IsSelectedCoopCard, and a
		// fresh CardData is built from it rather than reusing m_SelectedCardData.
		m_PlayerData.cardDataActive[deck_count] = GetCoopCardData( m_CoopInfoSelect, m_PlayerData.databaseCardAll );
		m_IsCoopFriend = m_CoopInfoSelect.friend_point>TRAVELLER_POINT_NUM? true : false;
	}
	// CoopInfoからCardDataを取得する
	public CardData GetCoopCardData( QuestCoopInfo coopInfo, DatabaseCard[] databaseCardAll ){

		// Only the first card whose cardId equals card_id is used; if none matches, databaseCard
		// keeps whatever a new CardData starts with. CalcParam runs after level, skill level and
		// skill exp are copied, so derived values use them.
		CardData cardData = new CardData();

		for( int i=0 ; i<databaseCardAll.Length ; ++i ){
			if( coopInfo.card_id == databaseCardAll[i].cardId ){
				cardData.databaseCard = databaseCardAll[i];
				break;
			}
		}

		cardData.level					= coopInfo.card_level;
		cardData.skillLevel				= coopInfo.skill_level;
		cardData.skillExp				= coopInfo.skill_exp;
		cardData.CalcParam();

		return cardData;
	}
	// 協力者プレイヤー情報のボタンを配列に格納して送ることで
	// ボタンに貼り付けたAssetDownLoaderから
	// ダウンロで格好したBundleを取得できるようにする関数
	public CommonButton[] GetCoopCardButton( GameObject[] friendObject, GameObject[] travellerObject ){

		int friendNum = m_CoopInfoFriend.Count;
		int travelNum = m_CoopInfoTravel.Count;
		int coopNum = friendNum + travelNum;

		// Friends take indices 0 to friendNum-1 and travellers follow. With 3 friends and 2
		// travellers, slots 3 and 4 come from travellerObject[0] and [1]. Both arrays must hold at
		// least as many rows as their lists.
		CommonButton[] buttonArray = new CommonButton[coopNum];
		for( int i=0 ; i<coopNum ; ++i ){
			if( i<friendNum ){
				buttonArray[i] = friendObject[i].transform.FindChild( "card_image" ).GetComponent<CommonButton>();
			}else{
				buttonArray[i] = travellerObject[i-friendNum].transform.FindChild( "card_image" ).GetComponent<CommonButton>();
			}
		}
		return buttonArray;
	}
	// パネルが移動したらコライダーオブジェクトも連動して動かす
	public void UpdateColliderPos(){

		// コライダーの座標を計算する
		float colaPosY = m_BasicPosition.y - m_PanelTrans.localPosition.y/m_GridTrans.localScale.y;
		m_Collider.center = new Vector3( m_BasicPosition.x, colaPosY, m_BasicPosition.z );
	}

	//===============================================
	// ※協力者の情報を作る
	//===============================================

	// 協力者一覧を空で作る関数
	public void CreateQuestCoopInfo(){
		// This discards any previous helpers and must run before SetQuestCoopInfo, which adds to
		// these lists.
		m_CoopInfoFriend = new List<QuestCoopInfo>();
		m_CoopInfoTravel = new List<QuestCoopInfo>();
		m_CoopCardFriend = new List<CardData>();
		m_CoopCardTravel = new List<CardData>();
	}
	// 協力者一覧を作る関数
	public void SetQuestCoopInfo( QuestCoopInfo infoData, bool friend = false ){
		// A blank CardData is added with each info so the card list stays the same length as the
		// info list; MakeCoopList later overwrites it by index.
		if( friend ){
			m_CoopInfoFriend.Add( infoData );
			m_CoopCardFriend.Add( new CardData() );
		}else{
			m_CoopInfoTravel.Add( infoData );
			m_CoopCardTravel.Add( new CardData() );
		}
	}
}
