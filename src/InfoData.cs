/*
 * Holds list entries and the manager that stores, sorts and hands them out. InfoData keeps a
 * title, a timestamp split from year to second, a priority and a link target. It formats its
 * publish time and routes its link to a menu state, page, URL or invite list through MenuManager.
 * InfoDataManager.Load allocates fixed-size arrays of new, managed and friend entries, and the
 * getters copy at most SHOW_DATA_MAX of them out. Friend entries are saved per slot index and
 * merged by uniqueId. They are kept newest first by SortInfoDataBy, with Kerning moving null-title
 * entries toward the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// お知らせ情報保持
/// </summary>
public class InfoData
{
	#region TYPE DEFINITION

	/// <summary>
	/// リンクタイプ
	/// </summary>
	public enum EInfoLinkType
	{
		/// <summary>
		/// eTYPE_ERROR and eTYPE_NONE sit below the usable link types, and eTYPE_NUM sits above
		/// them. IsAbleChangePage rejects all three by ordinal range.
		/// </summary>
		eTYPE_ERROR = 0,
		eTYPE_NONE,			// なし
		eTYPE_GACHA,		// ガチャ
		eTYPE_SHOP,			// ショップ
		eTYPE_QUEST,		// クエスト
		eTYPE_RANKING,		// ランキング
		eTYPE_GET_BOX,		// 受取BOX
		eTYPE_FRIEND,		// 募集依頼掲示板
		eTYPE_INFO_DIALOG,	// お知らせ詳細ダイアログ
		eTYPE_EVENT_QUEST,	// イベントクエスト
		eTYPE_INVITE, 		// シリアルコード
		eTYPE_REWARD,		// 公式缶バッジ情報
		eTYPE_URL1,
		eTYPE_URL2,
		eTYPE_URL3,
		eTYPE_NUM			// タイプ数
	};

    /// <summary>
	/// ウェブリンクタイプ
	/// </summary>
	public enum EOutsideLink
    {
		eTYPE_NONE = 0,
		eTYPE_SAFARI,		// Safari
		eTYPE_BROWSER,		// ブラウザ
		eTYPE_TWITTER,		// Twitter
        eTYPE_FACE_BOOK,	// Facebook
        eTYPE_LINE,         // Line
    };

    /// <summary>
    /// Text IDs looked up through TextData.GetTextByID for the three URL link types.
    /// </summary>
    public const int URL1 = 500000012;
    public const int URL2 = 500000013;
    public const int URL3 = 500000014;
	#endregion MEMBER VALUE

	/// <summary>
	/// A null or empty title marks a free slot for GetInfoNum. Kerning moves only null titles.
	/// </summary>
	protected string			m_Title;			// 表示名
	/// <summary>
	/// The timestamp is kept in separate fields. GetPublishTime rebuilds a DateTime from them, and
	/// SortInfoDataBy compares them field by field.
	/// </summary>
	protected int				m_Year;				// 年
	protected int				m_Month;			// 月
	protected int				m_Day;				// 日
	protected int				m_Hour;				// 時
	protected int				m_Minute;			// 分
	protected int				m_Second;			// 秒
	protected int				m_Priority;			// 優先度
	protected EInfoLinkType	    m_LinkType;			// リンクタイプ
	/// <summary>
	/// For eTYPE_INFO_DIALOG this holds the uniqueId of a managed entry. IsAbleChangePage checks
	/// it, and OpenManageInfo receives it.
	/// </summary>
	protected int				m_LinkInfoID;		// リンク先ID

	/// <summary>
	/// The defaults are an empty title, no link and priority 10. The default timestamp is early
	/// enough that GetPublishTime shows it in date form.
	/// </summary>
	public InfoData()
	{
		m_Title			= string.Empty;
		m_Year			= 1970;
		m_Month			= 1;
		m_Day			= 1;
		m_Hour			= 0;
		m_Minute		= 0;
		m_Second		= 0;
		m_Priority		= 10;
		m_LinkType		= EInfoLinkType.eTYPE_NONE;
		m_LinkInfoID	= 0;
	}

	#region PROPERTY

	public string title{
		get{ return m_Title; }
		set{ m_Title = value; }
	}

	public int year{
		get{ return m_Year; }
		set{ m_Year = value; }
	}

	public int month{
		get{ return m_Month; }
		set{ m_Month = value; }
	}

	public int day{
		get{ return m_Day; }
		set{ m_Day = value; }
	}

	public int hour{
		get{ return m_Hour; }
		set{ m_Hour = value; }
	}

	public int minute{
		get{ return m_Minute; }
		set{ m_Minute = value; }
	}

	public int second{
		get{ return m_Second; }
		set{ m_Second = value; }
	}

	public int priority{
		get{ return m_Priority; }
		set{ m_Priority = value; }
	}

	public EInfoLinkType linkType{
		get{ return m_LinkType; }
		set{ m_LinkType = value; }
	}

	public int linkInfoID{
		get{ return m_LinkInfoID; }
		set{ m_LinkInfoID = value; }
	}

	#endregion

	/// <summary>
	/// デストラクタ
	/// </summary>
	~InfoData()
	{

	}

	#region PUBLIC METHOD

	/// <summary>
	/// 公開日のテキストを返す
	/// </summary>
	/// <returns></returns>
	public string GetPublishTime()
	{
		string publishTime;
		DateTime dateBase	= DateTime.Today;										// 基準日
		// DateTime.Today is midnight at the start of the current day, so the comparison below
		// splits entries by day.
		DateTime dateSelf   = DateTime.Parse(m_Year + "/" + m_Month + "/" + m_Day + " " + m_Hour + ":" + m_Minute + ":" + m_Second);
		// 基準日と同日か過去かで形式を変更
		if( dateSelf <= dateBase )
		{					
			// An entry at or before today's midnight shows as a zero-padded year/month/day date.
			publishTime = m_Year.ToString("D4") + "/" + m_Month.ToString("D2") + "/" + m_Day.ToString("D2");
		}
		else
		{
			// A later entry, including any time today, shows hour and minute: hour 9 and minute 5
			// give "09:05".
			publishTime = m_Hour.ToString("D2") + ":" + m_Minute.ToString("D2");
		}
		return publishTime;
	}

	/// <summary>
	/// リンク先画面を開く
	/// </summary>
	public void GoLinkPage()
	{
		// Delegates to the static version so that a link can also be followed without an InfoData
		// instance.
		GoLinkPageStatic( m_LinkType, m_LinkInfoID );
	}

    /// <summary>
    /// Link types without a case, such as eTYPE_NONE or eTYPE_ERROR, do nothing. Only
    /// eTYPE_INFO_DIALOG reads linkInfoID.
    /// </summary>
    public static void GoLinkPageStatic(EInfoLinkType linkType, int linkInfoID = 0)
	{
		switch( linkType )
		{
		case EInfoLinkType.eTYPE_REWARD:     MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_REWARD, 3 );				break;
		case EInfoLinkType.eTYPE_GACHA:      MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_GACHA, 0 );				break;
		case EInfoLinkType.eTYPE_SHOP:       MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_SHOP, 0 );					break;
		case EInfoLinkType.eTYPE_QUEST:      MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_QUEST, 0 );					break;
		case EInfoLinkType.eTYPE_RANKING:    MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_RANKING, 0 );				break;
		case EInfoLinkType.eTYPE_GET_BOX:    MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_ITEM, (int)MenuPageItem.EMenuItemState.eSTATE_ITEM_RECEIVE_IN ); break;
		case EInfoLinkType.eTYPE_FRIEND:     MenuManager.Instance().friendPage.GoAdminFirst();													break;
		case EInfoLinkType.eTYPE_INFO_DIALOG:MenuManager.Instance().infoPage.OpenManageInfo( linkInfoID );										break;
		case EInfoLinkType.eTYPE_EVENT_QUEST:MenuManager.Instance().RequestNextState( MenuManager.EMenuState.eSTATE_EVENT_QUEST, 0 );					break;
		// 各種URLからリンク先へ
		case EInfoLinkType.eTYPE_URL1:
            // The looked-up text is compared with the "?????(TextID:" form built from the same ID.
            // On a match, a fixed fallback address opens instead of the looked-up text.
            if( TextData.GetTextByID(URL1) != "?????(TextID:" + URL1+ ")" )
				Application.OpenURL( TextData.GetTextByID(URL1) );
			else
				Application.OpenURL( "http://www.game-portal.example" );
			break;
		case EInfoLinkType.eTYPE_URL2:
			if( TextData.GetTextByID(URL2) != "?????(TextID:" + URL2+ ")" )
				Application.OpenURL( TextData.GetTextByID(URL2) );
			else
				Application.OpenURL( "http://www.game-portal.example" );
			break;
		case EInfoLinkType.eTYPE_URL3:
			if( TextData.GetTextByID(URL3) != "?????(TextID:" + URL3+ ")" )
				Application.OpenURL( TextData.GetTextByID(URL3) );
			else
				Application.OpenURL( "http://www.game-portal.example" );
			break;
		case EInfoLinkType.eTYPE_INVITE:
			// Acts only while the player's invite flag is set. A new GameObject receives a
			// MenuPageFriendMono, and SendMessage calls its GetInviteList method by name.
			if( DataManager.Instance().playerData.isInviteOpen == true )
				(new GameObject()).AddComponent<MenuPageFriendMono>().SendMessage("GetInviteList");
			break;
		}
	}

    /// <summary>
    /// 外部ブラウザを開く
    /// </summary>
    public static void GoLinkOutside(EOutsideLink link, string text = null)
    {
        // The browser and LINE cases open the link externally, then destroy the info page's web
        // view and show the info list. Twitter, Facebook and eTYPE_NONE do nothing.
        switch( link )
        {
        case EOutsideLink.eTYPE_SAFARI:
        case EOutsideLink.eTYPE_BROWSER:
            {
                Application.OpenURL(text);
				MenuManager.Instance().infoPage.DestroyWebView();
				MenuManager.Instance().infoPage.GoManageInfoList();
            }
            break;
        case EOutsideLink.eTYPE_LINE:
            {
                // text is appended unchanged after the LINE message scheme prefix.
                Application.OpenURL("line://msg/text/" + text);
				MenuManager.Instance().infoPage.DestroyWebView();
				MenuManager.Instance().infoPage.GoManageInfoList();
            }
            break;
        case EOutsideLink.eTYPE_TWITTER:
            break;
        case EOutsideLink.eTYPE_FACE_BOOK:
            break;
        }
    }

    /// <summary>
	/// 指定された遷移先に遷移可能かどうか
	/// </summary>
	/// <returns>true:可</returns>
	public bool IsAbleChangePage()
	{
		// 遷移先が無効ならfalseを返す
		if( m_LinkType <= EInfoLinkType.eTYPE_NONE || m_LinkType >= EInfoLinkType.eTYPE_NUM )
		{
			// Rejects eTYPE_ERROR, eTYPE_NONE and any value from eTYPE_NUM up.
			return false;
		}
		// 行き先が無効ならfalseを返す
		if( m_LinkType == EInfoLinkType.eTYPE_INFO_DIALOG )
		{
			// A manage-info link is followable only when its id is among the stored managed
			// entries. GetManageInfoIndexById returns -1 otherwise.
			int index = DataManager.Instance().infoDataManager.GetManageInfoIndexById( m_LinkInfoID );
			if( index < 0 ) return false;
		}
		// シリアルコード表示時間外ならfalseを返す
		if( m_LinkType == EInfoLinkType.eTYPE_INVITE && DataManager.Instance().playerData.isInviteOpen == false )
		{
			return false;
		}
		return true;
	}

	#endregion
}

/// <summary>
/// Reached in the shown code through DataManager.Instance().infoDataManager. Load must run before
/// the getters, Save, AddBannerData or SetFriendInfoData, because the arrays and banner list are
/// null until it does.
/// </summary>
public class InfoDataManager
{
    //----------------------
    // 定数
    //----------------------
    private const int BANNER_MAX        = 5;
    private const int NEW_INFO_MAX      = 6;
    private const int MANAGE_INFO_MAX   = 10;
    private const int FRIEND_INFO_MAX   = 45;
	/// <summary>
	/// Upper bound on the entries the getters return. GetFriendInfoData always returns exactly this
	/// many.
	/// </summary>
	public  const int SHOW_DATA_MAX     = 5;
	/// <summary>
	/// Text ID whose first character ConvertText writes over the last visible character.
	/// </summary>
	private const int ELLIPSIS_TEXT		= 112044;

    //----------------------
    // ソートオプション
    //----------------------
    public enum ESortOpiton
    {
        /// <summary>
        /// eSORT_NONE and eSORT_NUM make SortInfoDataBy return 0 for every pair, so no pair gets an
        /// order.
        /// </summary>
        eSORT_NONE              = -1,//何もしない
        eSORT_MANAGE_TIME_DESC  =  0,//時間順(降順)
        eSORT_FRIEND_TIME_DESC  =  1,//時間順(降順)
        eSORT_NUM				=  2
    }

    //----------------------
    // メンバー変数
    //----------------------
    private List<BannerData>  m_BannerData;
    private NewInfoData[]     m_NewInfoData;
    private ManageInfoData[]  m_ManageInfoData;
    private FriendInfoData[]  m_FriendInfoData;
    private BannerData        m_SmallBannerData;
	private BannerData		  m_LargeBannerData;
    // フレンドデータ
    private int     m_ReceiveApplyFriend;
    private string  m_HeaderMessage;

    public NewInfoData[] newInfoData
    {
        get { return m_NewInfoData; }
        set { m_NewInfoData = value; }
    }

    public ManageInfoData[] manageInfoData
    {
        get { return m_ManageInfoData; }
        set { m_ManageInfoData = value; }
    }

    public FriendInfoData[] friendInfoData
    {
        get { return m_FriendInfoData; }
        set { m_FriendInfoData = value; }
    }

    public BannerData smallBannerData
    {
        get { return m_SmallBannerData; }
        set { m_SmallBannerData = value; }
    }

    public BannerData largeBannerData
	{
		get { return m_LargeBannerData; }
		set { m_LargeBannerData = value; }
	}

    public int receiveApplyFriend
    {
        get { return m_ReceiveApplyFriend; }
        set { m_ReceiveApplyFriend = value; }
    }

    public string headerMessage
    {
        get { return m_HeaderMessage; }
        set { m_HeaderMessage = value; }
    }

    //----------------------
    // 構築・破棄
    //----------------------
    //コンストラクタ
    public InfoDataManager()
    {   
        m_ReceiveApplyFriend    = 0;
        m_HeaderMessage         = string.Empty;
    }
    //デストラクタ
    ~InfoDataManager()
    {
    }

    //----------------------
    // 初期化
    //----------------------
    public void Load()
    {
        // The banner list restarts empty here. AddBannerData needs this to have run first.
        InitBannerData();

        m_NewInfoData = new NewInfoData[ NEW_INFO_MAX ];
        for( int i = 0; i < this.m_NewInfoData.Length; i++ )
        {
            m_NewInfoData[ i ] = new NewInfoData();
        }

        m_ManageInfoData = new ManageInfoData[ MANAGE_INFO_MAX ];
        for( int i = 0; i < this.m_ManageInfoData.Length; i++ )
        {
            m_ManageInfoData[ i ] = new ManageInfoData();
        }

        // Each friend slot is restored from storage by its index. A slot that comes back with
        // category eTYPE_NONE is replaced by a fresh instance.
        m_FriendInfoData = new FriendInfoData[ FRIEND_INFO_MAX ];
        for( int i = 0; i < this.m_FriendInfoData.Length; i++ )
        {
            m_FriendInfoData[ i ] = new FriendInfoData();
            m_FriendInfoData[ i ].Load(i);
            if( m_FriendInfoData[ i ].categoryType == FriendInfoData.ECategoryType.eTYPE_NONE )
            {
                m_FriendInfoData[ i ] = new FriendInfoData();
            }
        }

        Kerning( this.m_FriendInfoData );

        m_HeaderMessage = McPrefs.GetString("HeaderMessage", string.Empty );
        // The small and large banners start empty on each Load and are not read from storage.
        m_SmallBannerData = new BannerData();
		m_LargeBannerData = new BannerData();
    }

    //----------------------
    // データ保存
    //----------------------
    public void Save()
    {
        // Writes each slot under its current index. The order left by the last sort is therefore
        // the order the next Load restores.
        for( int i = 0; i < FRIEND_INFO_MAX; i++ )
        {
            this.m_FriendInfoData[ i ].Save(i);
        }
        McPrefs.SetString( "HeaderMessage", this.m_HeaderMessage );
    }

    //----------------------
    // データリセット
    //----------------------
    public void Reset()
    {
        //FriendInfoDataの初期化
        this.m_FriendInfoData = new FriendInfoData[FRIEND_INFO_MAX];
        // Clears only friend data, the apply count and the header message; banners, new and
        // managed entries stay. Storage changes only when Save runs.
        for( int i = 0; i < FRIEND_INFO_MAX; i++ )
        {
            this.m_FriendInfoData[ i ] = new FriendInfoData();
        }
        //届いた募集依頼件数の初期化
        this.m_ReceiveApplyFriend = 0;
        //フレンドメッセージの初期化
        this.m_HeaderMessage = string.Empty;
    }

    //----------------------
    // データ取得
    //----------------------
	public List<BannerData> GetBannerData()
	{
		return m_BannerData;
	}

    public NewInfoData[] GetNewInfoData()
    {
        // Copies the first min(length, 5) entries in stored order, without sorting; six stored
        // entries give the first five. An empty array gives null.
        int length = Mathf.Min( m_NewInfoData.Length, SHOW_DATA_MAX );
        if( length < 1 ) return null;
        NewInfoData[] infoData = new NewInfoData[ length ];
        for( int i = 0; i < length; i++ )
        {
			infoData[ i ] = m_NewInfoData[i].Copy();
        }
        return infoData;
    }

    public ManageInfoData[] GetManageInfoData()
    {
        int length = Mathf.Min( m_ManageInfoData.Length, SHOW_DATA_MAX );
        if( length < 1 ) return null;
        // Sorts the stored array itself, so afterwards m_ManageInfoData is newest first. This also
        // changes the order GetPopupInfo searches.
        SortInfoData( this.m_ManageInfoData, ESortOpiton.eSORT_MANAGE_TIME_DESC );
        ManageInfoData[] infoData = new ManageInfoData[ length ];
        for( int i = 0; i < length; i++ )
        {
            infoData[ i ] = m_ManageInfoData[i].Copy();
        }
        return infoData;
    }

    public FriendInfoData[] GetFriendInfoData()
    {
        // Fills five slots with distinct categories. Slot 0 takes the newest entry. Each later
        // slot takes the next entry in time order whose category no chosen entry has. A slot with
        // no such entry stays a fresh FriendInfoData.
        int length = SHOW_DATA_MAX;
        // 日付順に残りのデータを入れる(カテゴリタイプが4種かぶらないように)
        SortInfoData( this.m_FriendInfoData, ESortOpiton.eSORT_FRIEND_TIME_DESC );
        FriendInfoData[] infoData = new FriendInfoData[ length ];
        infoData[ 0 ] = m_FriendInfoData[ 0 ].Copy();
        int nextGet = 1;
        for( int j = 1; j < length; j++ )
        {
            bool isBreak = false;
            infoData[ j ] = new FriendInfoData();
            // Scanning resumes after the last pick. Example: sorted categories A, A, B, A, C. Slot
            // 1 skips index 1 (A) and takes B at index 2. Slot 2 skips index 3 (A) and takes C at
            // index 4.
            for( int k = nextGet; k < m_FriendInfoData.Length; k++ )
            {
                if( !isBreak )
                {
                    bool judge = false;
                    for( int l = 0; l < j; l++ )
                    {
                        if( m_FriendInfoData[ k ].categoryType == infoData[ l ].categoryType )
                        {
                            judge = true;
                            break;
                        }
                    }

                    if( !judge )
                    {
                        infoData[ j ] = m_FriendInfoData[ k ].Copy();
                        nextGet = k + 1;
                        isBreak = true;
                        break;
                    }
                }
            }
        }
        // 時間順で並び直す
        SortInfoData( infoData, ESortOpiton.eSORT_FRIEND_TIME_DESC );
        // The picks are re-sorted newest first, with ties ordered by category.
        return infoData;
    }

	/// <summary>
	///　指定ラベルの表示幅に収まらない場合は末尾を省略記号にしたテキストを返す
	/// </summary>
	/// <param name="textString">指定text</param>
	/// <param name="labelObject">指定Label</param>
	/// <returns>表示用テキスト</returns>
	public string ConvertText( string textString, UILabel labelObject, bool isUseSysFont = false)
	{
		// The label keeps the full input text, not the returned string.
		labelObject.text = textString;
		// processedText is NGUI's text after fitting to the label, so it comes back shorter when
		// the input does not fit.
		string changeText = labelObject.processedText;
		if( textString.Length > changeText.Length )
		{
			char[] textArray = null;
			if( !isUseSysFont )
			{
				textArray = changeText.ToCharArray( 0, changeText.Length );
			}
			else
			{
				// Example with 12 processed characters: without the system font, 11 are kept plus
				// the mark, 12 in all. With it, 9 plus the mark, 10 in all.
				textArray = changeText.ToCharArray( 0, changeText.Length - 2 );    // なぜか正しく処理されないので調整
			}
			// The mark overwrites the last kept character instead of being appended, so the length
			// does not grow.
			textArray[ textArray.Length - 1 ] = TextData.GetTextByID(ELLIPSIS_TEXT)[0];
			changeText = new String( textArray );
		}
		return changeText;
	}

    //------------------------
    // タグに対するデータ設定
    //------------------------
	public void InitBannerData()
	{
		m_BannerData = new List<BannerData>();
	}

	public void AddBannerData(BannerData banner)
	{
		m_BannerData.Add( banner );
	}

    public void SetNewInfoData( NewInfoData[] newInfoData )
    {
        // Replaces the whole array with the caller's, without merging.
        m_NewInfoData = newInfoData;
    }

    public void SetManageInfoData( ManageInfoData[] manageInfoData )
    {
        // Stores the caller's array itself, so GetManageInfoData later sorts that same array in
        // place.
        m_ManageInfoData = manageInfoData;
    }

    public void SetFriendInfoData( FriendInfoData[] friendInfoData )
    {
        // Unlike the other setters, this merges each incoming entry into the existing friend array
        // one at a time.
        for( int i = 0; i < friendInfoData.Length; i++ )
        {
            _AddFriendInfoData( friendInfoData[ i ] );
        }
    }

    //------------------------
    // ユーティリティ
    //------------------------
    private void _AddFriendInfoData( FriendInfoData friendInfoData )
    {
        //uniqueIdが同じのがあったのでそれを差し替え
        for( int i = 0; i < m_FriendInfoData.Length - 1; i++ )
        {
            // An entry with a matching uniqueId is replaced in place. The method then returns
            // without sorting or category trimming.
            if( m_FriendInfoData[ i ].uniqueId == friendInfoData.uniqueId )
            {
                m_FriendInfoData[ i ] = friendInfoData;
                return;
            }
        }

        // 同じカテゴリが5つ以上ならデータを空にする
        // 先に空データがいっぱいある状態にしておく
        SortInfoData( this.m_FriendInfoData, ESortOpiton.eSORT_FRIEND_TIME_DESC );
        // After the newest-first sort, every entry of the incoming category past the fourth is
        // blanked. At most four of that category remain before the new one is added.
        int count = 0;
        for( int i = 0; i < m_FriendInfoData.Length; i++ )
        {
            if( m_FriendInfoData[ i ].categoryType == friendInfoData.categoryType )
            {
                count += 1;
                if( count > 4 )
                {
                    m_FriendInfoData[ i ] = new FriendInfoData();
                }
            }
        }

        Kerning( this.m_FriendInfoData );

        //受け取ったアイテムにIDを取得だけして上書き
        int num = GetInfoNum( m_FriendInfoData );
        // The new entry goes into the first slot with a null or empty title. GetInfoNum returns
        // the array length when no slot is free.
        m_FriendInfoData[ num ] = friendInfoData;
        // The final sort moves the new entry to its place by time.
        SortInfoData( this.m_FriendInfoData, ESortOpiton.eSORT_FRIEND_TIME_DESC );
    }

    /// <summary>
    /// Example: titles "a", "" and "b" give 1; all titles set gives Length. Array covariance lets
    /// friend, new or managed arrays be passed here.
    /// </summary>
    public int GetInfoNum( InfoData[] infoData )
    {
        for( int i = 0; i < infoData.Length; i++ )
        {
            if( ( infoData[ i ].title == null ) || ( infoData[ i ].title == String.Empty ) )
            {
                return i;
            }
        }
        return infoData.Length;
    }

	public static void SortInfoData( InfoData[] infoData, ESortOpiton option )
    {
        // Array.Sort is not stable, so entries that compare as 0 may end in any relative order.
        IComparer sortInfoDataBy = new SortInfoDataBy( option );
        Array.Sort( infoData, sortInfoDataBy );
        Kerning( infoData );
    }

    /// <summary>
    /// Example: titles null, A, null, B become A, B, null, null, keeping the filled entries in
    /// order. Empty-string titles count as filled here and stay in place.
    /// </summary>
    public static void Kerning( InfoData[] infoData )
    {
        for( int i = 0; i < infoData.Length - 1; i++ )
        {
            if( infoData[ i ].title == null )
            {
                for( int j = i + 1; j < infoData.Length; j++ )
                {
                    if( infoData[ j ].title != null )
                    {
                        InfoData info = infoData[ i ];
                        infoData[ i ] = infoData[ j ];
                        infoData[ j ] = info;
                        break;
                    }
                }
            }
        }
    }

    public int GetManageInfoIndexById( int uniqueId )
	{
		// Linear search in the array's current order. -1 means the id is absent.
		for( int i = 0; i < m_ManageInfoData.Length; i++ )
		{
			if( m_ManageInfoData[ i ].uniqueId == uniqueId )
			{
				return i;
			}
		}
		return -1;
	}

    public ManageInfoData GetPopupInfo()
    {
        // Returns the stored object itself, not a copy: the first flagged entry in the array's
        // current order.
        for( int i = 0; i < m_ManageInfoData.Length; i++ )
        {
            if( m_ManageInfoData[ i ].popupFlag )
            {
                return m_ManageInfoData[ i ];
            }
        }
        return null;
    }
}

/// <summary>
/// Elements must be InfoData. For the friend option they must also be FriendInfoData, because ties
/// cast them.
/// </summary>
public class SortInfoDataBy : IComparer
{
	private InfoDataManager.ESortOpiton m_Option;

	public SortInfoDataBy( InfoDataManager.ESortOpiton option )
	{
		m_Option = option;
	}

	public int Compare( object a, object b )
	{
		switch( m_Option )
		{
		// Negating the time comparison sorts later timestamps first.
		case InfoDataManager.ESortOpiton.eSORT_MANAGE_TIME_DESC:	return -( _CompareTime( (InfoData)a, (InfoData)b ) );
		case InfoDataManager.ESortOpiton.eSORT_FRIEND_TIME_DESC: 	return -( _CompareTime( (InfoData)a, (InfoData)b ) );
		}
		return 0;
	}

	private int _CompareFriendInfoCatefory( InfoData info_a, InfoData info_b )
	{
		FriendInfoData data_a = ( FriendInfoData )info_a;
		FriendInfoData data_b = ( FriendInfoData )info_b;
		// Returned as b − a and negated by Compare, so among equal timestamps the lower category
		// value comes first.
		return ( int )data_b.categoryType - ( int )data_a.categoryType;
	}

	private int _CompareTime( InfoData info_a, InfoData info_b )
	{
		// Returns the first differing field, from year down to second. Example: equal through the
		// day, hours 9 and 14 give −5. Compare turns that into 5, placing the 9 o'clock entry
		// after the 14 o'clock one.
		if( info_a.year != info_b.year )
		{
			return info_a.year - info_b.year;
		}
		if( info_a.month != info_b.month )
		{
			return info_a.month - info_b.month;
		}
		if( info_a.day != info_b.day )
		{
			return info_a.day - info_b.day;
		}
		if( info_a.hour != info_b.hour )
		{
			return info_a.hour - info_b.hour;
		}
		if( info_a.minute != info_b.minute )
		{
			return info_a.minute - info_b.minute;
		}
		if( info_a.second != info_b.second )
		{
			return info_a.second - info_b.second;
		}
		// Only the friend option breaks exact time ties. Managed entries with equal times compare
		// as 0.
		if( m_Option == InfoDataManager.ESortOpiton.eSORT_FRIEND_TIME_DESC )
		{
			return _CompareFriendInfoCatefory( info_a, info_b );
		}
		return 0;
	}
}
