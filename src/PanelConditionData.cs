/*
 * Holds one panel condition row: its title with optional progress, its reward, and its clear
 * state. SetTitle and SetRewardData build the finished display strings from TextData templates
 * when they are called. LegendPanelView only reads those strings and the reward fields. Reset is
 * run by the constructor, so an unset row has index -1, null texts and no reward.
 */
using UnityEngine;


// パネル画面の条件データ
public class PanelConditionData {

	// 定数
	private const string CLEAR_SPRITE = "status_clear!";	// クリアしていない。クリアできる状態
	private const string CLEARED_SPRITE = "status_cleared";	// クリア済み
	private const int PROGRESS_TEXT = 189001;				// 条件テキストの進行度テキスト
	private const int REWARD_TEXT = 189002;					// 条件テキストの報酬テキスト
	private const int CROSS_TEXT = 189005;					// #のアルファベットは交換した数を表します。
	private const int BARCKET_TEXT = 189006;				// カードの名前の周りを囲む文字
	/// <summary>
	/// Text IDs for attribute colors are found by adding a card's attribute value to this base. The
	/// base ID itself closes the colored span.
	/// </summary>
	private const int COLOR_BLACK = 470000;					// 色を変えたいから黒を端で記入しておく
	
	#region メンバ関数
	
	// プロパティ
	private int m_PanelIndex;					// パネルの場所番号
	public int panelIndex {						get { return m_PanelIndex; } set { m_PanelIndex = value; } }
	
	private string m_Title;						// 条件のタイトル
	public string title {						get { return m_Title; } }
	
	private string m_RewardText;				// 報酬のテキスト
	public string rewardText {					get { return m_RewardText; } }
	
	private EClearType m_ClearType;				// クリアしたかどうかのステート
	public EClearType clearType {				get { return m_ClearType; } set { m_ClearType = value; } }
	
	private CommonDefine.ERewardType m_RewardType;	// 報酬のタイプ
	public CommonDefine.ERewardType rewardType {	get { return m_RewardType; } }
	
	private int m_RewardID;						// 報酬のID
	public int rewardID {						get { return m_RewardID; } }
	
	private int m_RewardNum;					// 報酬の数
	public int rewardNum {						get { return m_RewardNum; } }
	
	// 初期化
	public void Reset() {
		// -1 marks a row that has not been placed; LegendPanelView shows the stamp number as
		// panelIndex + 1.
		m_PanelIndex = -1;
		m_Title = null;
		m_RewardText = null;
		m_ClearType = EClearType.eTYPE_NONE;
		m_RewardType = CommonDefine.ERewardType.eTYPE_NONE;
		m_RewardID = 0;
		m_RewardNum = 0;
	}
	
	// コンストラクタ
	public PanelConditionData() {
		Reset();
	}
	
	// 条件を設定
	public void SetTitle( int textID, bool isNeedProgress, int progressNum, int maxNum ) {
		
		// 進行度を超えた場合は最大値と同じにする
		if ( progressNum > maxNum ) { progressNum = maxNum; }
		
		// 条件タイトルをセット
		// 進行度が必要な場合は数字を付ける
		m_Title = TextData.GetTextByID( textID );
		// progressNum has already been capped, so progress 12 with max 10 is shown as 10 of 10.
		// The template is filled first with the progress and then with the maximum.
		if ( isNeedProgress == true ) {
			string progressText = TextData.GetTextByID( PROGRESS_TEXT );
			progressText = Utility.ConvertTagToString( progressText, progressNum.ToString(), ETagType.eTAG_STRING, 0 );
			progressText = Utility.ConvertTagToString( progressText, maxNum.ToString(), ETagType.eTAG_STRING, 0 );
			m_Title += progressText;
		}
	}
	
	// 報酬データを設定
	public void SetRewardData( CommonDefine.ERewardType rewardType, int rewardID, int rewardNum ) {
		
		m_RewardType = rewardType;			// タイプ
		m_RewardID = rewardID;				// ID
		m_RewardNum = rewardNum;			// 枚数
		
		// 報酬文言をセット
		m_RewardText = TextData.GetTextByID( REWARD_TEXT ) + "\n";
		
		// A card reward is shown as its rarity string plus the card name in brackets, colored by
		// the card's attribute and closed with the black color text.
		if ( rewardType == CommonDefine.ERewardType.eTYPE_CARD ) {
			
			CardData cardData = new CardData();
			// A one-card CardData is made only to read the name, attribute and rarity; the real
			// count comes from m_RewardNum.
			cardData.SetCardData( m_RewardID, 0, 1 );
			
			// カード系
			string nameText = TextData.GetTextByID( BARCKET_TEXT );						// 括弧内も置き換え対応
			int textID = COLOR_BLACK + (int)cardData.databaseCard.attribute;			// 属性の色に変化させる
			string colorText = TextData.GetTextByID( textID ) + cardData.databaseCard.cardName + TextData.GetTextByID( COLOR_BLACK );
			nameText = Utility.ConvertTagToString( nameText, colorText, ETagType.eTAG_STRING, 0 );
			string resultStr = cardData.GetRarityString() + nameText;
			
			// 2枚以上
			if ( m_RewardNum > 1 ) {
				// The count suffix is added to card rewards only when there is more than one card.
				// Item rewards below always show the count.
				resultStr += TextData.GetTextByID(CROSS_TEXT) + m_RewardNum;
			}
			m_RewardText += resultStr;
		}
		else {
			
			// アイテムの名前称号を取得
			int itemID = ItemData.GetItemIdByServerId( m_RewardID );
			// rewardID is a server ID and is converted to a local item index before the name is
			// looked up.
			string itemName = ItemData.GetItemName( itemID );
			
			// アイテム番号
			string resultStr = itemName + TextData.GetTextByID(CROSS_TEXT) + m_RewardNum;
			m_RewardText += resultStr;
		}
		
	}
	
	// アイコンのスプライトファイル名を取得する
	public string GetSpriteName() {
		switch ( m_ClearType ) {
		case EClearType.eTYPE_CLEAR:
			return CLEAR_SPRITE;
		case EClearType.eTYPE_CLEARED:
			return CLEARED_SPRITE;
		}
		// eTYPE_NONE returns null, which is also the state of a row that has been Reset.
		return null;
	}
	
	#endregion
	
	public enum EClearType {
		eTYPE_NONE = 0,
		eTYPE_CLEAR,		// クリア出来る状態
		eTYPE_CLEARED,		// クリア済み
		eTYPE_NUM,
	}

}
