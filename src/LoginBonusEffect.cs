/**
 * @file LoginBonusEffect.cs
 * ログインボーナスエフェクトクラス/
 */

using UnityEngine;

/**
 * @brief ログインボーナスエフェクトクラス.
 */
public class LoginBonusEffect
{
	/**
	 * @brief エフェクト状態種類.
	 */
	public enum ELoginBonusState
	{
		eSTATE_NONE = -1,
		/// <summary>
		/// The order of play comes from GoNextState, not from these values. Stamped days run
		/// PUSH_STAMP, FADE_OUT_STAMP, OPEN_WINDOW, MESSAGE_LOGIN, MESSAGE_DAY, FADE_IN_ICON,
		/// MESSAGE_ITEM, then loop through FADE_OUT_ICON for each further gift. After that come
		/// MESSAGE_NEXT (only if a next bonus exists), MESSAGE_END and FADE_OUT. Unstamped days
		/// start at OPEN_WINDOW.
		/// </summary>
		eSTATE_PUSH_STAMP,		//スタンプ押す
		eSTATE_FADE_OUT_STAMP,	//スタンプ減退
		eSTATE_OPEN_WINDOW,		//ウィンドウオープン
		
		eSTATE_MESSAGE_LOGIN,	//メッセージ表示（ログインボーナス）
		eSTATE_MESSAGE_DAY,		//メッセージ表示（〇〇回目）
		eSTATE_MESSAGE_ITEM,	//メッセージ表示（アイテム）
		
		eSTATE_FADE_OUT_ICON,	//アイコン減退
		eSTATE_FADE_IN_ICON,	//アイコン表示
		
		eSTATE_MESSAGE_NEXT,	//次回メッセージ表示
		eSTATE_MESSAGE_END,		//メッセージ表示（ログインしてね）

		eSTATE_FADE_OUT,

		eSTATE_NUM
	}
	
	/**
	 * @brief メッセージ種類.
	 */
	public enum EMessageType
	{
		eTYPE_NONE = -1,
		/// <summary>
		/// Chooses which suffix _MakeText appends to an item name.
		/// </summary>
		eTYPE_TODAY_AND,	//本日分を表示（続きあり）
		eTYPE_TODAY_END,	//本日分を表示（続き無し）
		eTYPE_NEXT_DAY,		//次回分を表示
		
		eTYPE_NUM
	}

	//演出名.
	private const string EFFECT_OBJECT_NAME = "e_login_bonus";
	private const string POPUP_PANEL_NAME = "Panel(POPUP)";
	
	/// <summary>
	/// These are compared with m_Time, which only the caller sets; BonusManager also jumps the time
	/// to these values when a tap skips a stamp state.
	/// </summary>
	public const float PUSH_STAMP_TIME = 3.0f;		//スタンプ押す時間
	public const float FADE_OUT_STAMP_TIME = 4.0f;	//スタンプ減退時間
	
	//ログインボーナスの標準日数.
	private const int LOGIN_BONUS_NUM = 15;

	//メッセージ一覧.
	private const int MESSAGE_LOGIN_BONUS = 160000;			//ログインボーナス
	private const int MESSAGE_CONGRATULATION = 160001;		//おめでとう、
	private const int MESSAGE_DAY_COUNT = 160002;			//回目のログインだからね！
	
	private const int MESSAGE_TEXT_AND = 160003;			//と、
	private const int MESSAGE_TEXT_NEXT = 160005;			//明日は、
	private const int MESSAGE_TEXT_LOGIN = 160007;			//明日もログインしてきてね！
	
	private const int MESSAGE_TEXT_WO = 160008;				//を
	private const int MESSAGE_PRESENT = 160009;				//プレゼントするからね！
	
	private const int MESSAGE_TEXT_KO = 140007;				//を	韓国語

	private const int MESSAGE_TEXT_GA = 160006;				//が
	private const int MESSAGE_TEXT_GET = 160010;			//プレゼントするからね！
	
	//サウンド.
	private const string SE_LOGINBONUS = "sound_se_loginbonus";

	/////////////////////////////////////////////////////////////////////////
	// private.
	/////////////////////////////////////////////////////////////////////////

	private GameObject m_EffectObject;
	private ELoginBonusState m_State;
	/// <summary>
	/// This class never advances the value itself; it changes only through the time property.
	/// </summary>
	private float m_Time;
	
	/// <summary>
	/// A 0-based slot index from 0 to 14, used for the stamp position and the stamp_print slot
	/// names.
	/// </summary>
	private int m_PositionIndex;
	private bool m_IsStamp;
	/// <summary>
	/// Index into todayBonusData for the gift currently shown.
	/// </summary>
	private int m_GiftIndex;
	
	private GameObject m_GetObject;

	private LoginBonusData m_LoginBonusData;
	
	/**
	 * @brief コンストラクタ.
	 * @param loginBonusData ログインボーナスデータ.
	 */
	public LoginBonusEffect(LoginBonusData loginBonusData)
	{
		// A new instance always has a null field here, so every construction reuses the object
		// found by name, or else loads it under the popup panel.
		if (m_EffectObject == null)
		{
			m_EffectObject = GameObject.Find(EFFECT_OBJECT_NAME);
			GameObject popupPanel = GameObject.Find(POPUP_PANEL_NAME);
			if (m_EffectObject == null)
			{
				m_EffectObject = GameLoader.Instance().AssetLoadObject("event/prefab/e_login_bonus", popupPanel.transform, EFFECT_OBJECT_NAME);
			}
		}
		
		//初期化.
		m_State = ELoginBonusState.eSTATE_NONE;
		m_Time = 0.0f;
		
		//インポートデータ設定.
		m_LoginBonusData = loginBonusData;
		m_GiftIndex = 0;
		
		//ポジション設定.
		if (m_LoginBonusData.day > m_LoginBonusData.maxDay)
		{
			m_PositionIndex = m_LoginBonusData.bonusDataList.Count - 1;
			m_IsStamp = false;
		}
		else
		{
			m_PositionIndex = (m_LoginBonusData.day - 1) % LOGIN_BONUS_NUM;
			m_IsStamp = true;
		}
		
		// _Init relies on m_PositionIndex and m_IsStamp, so they must be set first.
		_Init();
	}
	
	/**
	 * @brief エフェクトオブジェクトを取得.
	 * 
	 * @return エフェクトオブジェクト
	 */
	public GameObject effectObject
	{
		get { return m_EffectObject; }
	}
	
	/**
	 * @brief エフェクト状態を取得.
	 * 
	 * @return エフェクト状態
	 */
	public ELoginBonusState state
	{
		get { return m_State; }
	}
	
	/**
	 * @brief エフェクト時間情報を取得.
	 * 
	 * @return エフェクト時間情報
	 */
	public float time
	{
		get { return m_Time; }
		set { m_Time = value; }
	}

	/**
	 * @brief デストラクタ.
	 */
	~LoginBonusEffect()
	{
		
	}
	
	/**
	 * @brief 初期化.
	 */
	private void _Init()
	{
		//くちばし非表示.
		MenuUtility.SetActive("origa_top/origa_smile", false, m_EffectObject);
		
		//ログインボーナス画像をセットして有効化.
		int bonusDataCount = m_LoginBonusData.bonusDataList.Count;
		for (int i = 0; i < LOGIN_BONUS_NUM; ++i)
		{
			// Slots beyond the bonusDataList count are hidden; only the first 15 entries can ever
			// be shown.
			GameObject baseObject = m_EffectObject.transform.Find(string.Format("stamp_base/base{0:00}", i + 1)).gameObject;
			if (i < bonusDataCount)
			{
				baseObject.SetActive(true);
				_SetImage(baseObject, m_LoginBonusData.bonusDataList[i]);
			}
			else
			{
				baseObject.SetActive(false);
			}
		}
		
		//スタンプ印用.
		if (m_IsStamp)
		{
			//スタンプ位置の先を非表示にする.
			for (int i = m_PositionIndex; i < LOGIN_BONUS_NUM; ++i)
			{
				GameObject baseObject = m_EffectObject.transform.Find(string.Format("stamp_print/base{0:00}", i + 1)).gameObject;
				baseObject.SetActive(false);
			}
			GameObject stampObject = m_EffectObject.transform.Find("stamp").gameObject;
			stampObject.transform.localPosition = _GetStampPos(m_PositionIndex);
		}
		else
		{
			//スタンプ位置を非表示にする.
			for (int i = m_PositionIndex + 1; i < LOGIN_BONUS_NUM; ++i)
			{
				GameObject baseObject = m_EffectObject.transform.Find(string.Format("stamp_print/base{0:00}", i + 1)).gameObject;
				baseObject.SetActive(false);
			}
			GameObject stampObject = m_EffectObject.transform.Find("stamp").gameObject;
			stampObject.SetActive(false);
		}
		
		//中央画像非表示.
		m_GetObject = m_EffectObject.transform.FindChild("serif_table/get_obj").gameObject;
		m_GetObject.SetActive(false);
		
		//テキスト設定.
		_SetText();

		//状態初期化.
		if (m_IsStamp)
		{
			m_State = ELoginBonusState.eSTATE_PUSH_STAMP;
		}
		else
		{
			m_State = ELoginBonusState.eSTATE_OPEN_WINDOW;
		}
	}
	
	/**
	 * @brief エフェクト更新.
	 */
	public void Update()
	{
		switch (m_State)
		{
			//スタンプを押す.
		case ELoginBonusState.eSTATE_PUSH_STAMP:
			// Once m_Time passes 3.0, the print for this slot appears, the sound plays and the
			// state moves on.
			if (m_Time > PUSH_STAMP_TIME)
			{
				GameObject baseObject = m_EffectObject.transform.Find(string.Format("stamp_print/base{0:00}", m_PositionIndex + 1)).gameObject;
				baseObject.SetActive(true);

				SoundCommon.PlaySoundAsyncOnce(SE_LOGINBONUS, false);

				GoNextState();
			}
			break;
			
			//スタンプを減退.
		case ELoginBonusState.eSTATE_FADE_OUT_STAMP:
			if (m_Time > FADE_OUT_STAMP_TIME)
			{
				GoNextState();
			}
			break;

		//ウィンドウのオープン演出.
		case ELoginBonusState.eSTATE_OPEN_WINDOW:
			// Advances once IsPlayColorObneren reports false for the stamp. The FADE_OUT_STAMP
			// case of GoNextState started that animation.
			GameObject stampObject = m_EffectObject.transform.FindChild("stamp").gameObject;
			if (!MenuUtility.IsPlayColorObneren(stampObject, false))
			{
				GoNextState();
			}
			break;

		//アイコンの表示.
		case ELoginBonusState.eSTATE_FADE_IN_ICON:
			// Same wait for the icon, with the flag that GoNextState passed when it started the
			// fade in.
			if (!MenuUtility.IsPlayColorObneren(m_GetObject, true))
			{
				GoNextState();
			}
			break;	

		//アイコンの減退.
		case ELoginBonusState.eSTATE_FADE_OUT_ICON:
			if (!MenuUtility.IsPlayColorObneren(m_GetObject, false))
			{
				GoNextState();
			}
			break;	
		}
	}
	
	/**
	 * @brief スタンプ押す位置情報取得.
	 * @param posIndex インデックス情報.
	 * @return 押す位置.
	 */
	private Vector3 _GetStampPos(int posIndex)
	{
		// Lays out a 3-column grid with 90-unit spacing. Example: index 4 gives (90, -90, 0), and
		// index 14 gives (180, -360, 0).
		int PosX = posIndex % 3;
		int PosY = posIndex / 3;
		int TrushPosX = PosX * 90;
		int TrushPosY = PosY * -90;

		Vector3 pos = new Vector3(TrushPosX, TrushPosY,0);
		
		return pos;
	}
	
	/**
	 * @brief 画像をセットする.
	 * @param baseObject ベースオブジェクト.
	 * @param bonusData ボーナスデータ.
	 * @param isLarge 大きいカードかどうか.
	 */
	private void _SetImage(GameObject baseObject, LoginBonusData.BonusData bonusData, bool isLarge = false)
	{
		UISprite icon = baseObject.transform.FindChild("item_icon").GetComponent<UISprite>();
		Transform card = baseObject.transform.FindChild("card");
		
		//タイプごとの画像表示.
		switch (bonusData.itemType)
		{
		//アイテムの場合.
		case LoginBonusData.EBonusItemType.eTYPE_ITEM:
			icon.gameObject.SetActive(true);
			card.gameObject.SetActive(false);
			
			icon.spriteName = DataManager.Instance().playerData.itemData.databaseItem[bonusData.itemID].bonusSpriteName;
			break;
			
		//カードの場合.
		case LoginBonusData.EBonusItemType.eTYPE_CARD:
			icon.gameObject.SetActive(false);
			card.gameObject.SetActive(true);
			
			CardData cardData = new CardData();
			cardData.SetCardData(bonusData.itemID, 0, bonusData.num);
			if (isLarge)
			{
				cardData.SetLargeCardImage(card.gameObject);	//カード画像情報格納.
			}
			else
			{
				cardData.SetSmallCardImage(card.gameObject, false);	//カード画像情報格納.
			}
			break;
		}
	}
	
	/**
	 * @brief 次の状態へ遷移.
	 * 状態によって呼ばれ方を変えることで対応する.
	 */
	public void GoNextState()
	{
		// Called both from Update, for timed or animated states, and by the caller on taps. Each
		// case does its closing work and stores the next state. NONE and FADE_OUT match no case
		// and stay unchanged.
		switch (m_State)
		{
		case ELoginBonusState.eSTATE_PUSH_STAMP:
			//スタンプ2画像へ変更.
			UISprite stamp1 = m_EffectObject.transform.FindChild("stamp/stamp1").GetComponent<UISprite>();
			stamp1.spriteName = "stamp2";
			
			m_State = ELoginBonusState.eSTATE_FADE_OUT_STAMP;
			break;

		case ELoginBonusState.eSTATE_FADE_OUT_STAMP:
			//数字追加.
			GameObject baseObject = m_EffectObject.transform.Find(string.Format("stamp_print/base{0:00}", m_PositionIndex + 1)).gameObject;
			baseObject.SetActive(true);
			
			//ウィンドウオープン演出.
			GameObject stampObject = m_EffectObject.transform.FindChild("stamp").gameObject;
			MenuUtility.PlayColorObneren(stampObject, false);
			
			m_State = ELoginBonusState.eSTATE_OPEN_WINDOW;
			break;

		//ウィンドウオープン時.
		case ELoginBonusState.eSTATE_OPEN_WINDOW:
			//スタンプ非表示.
			GameObject stampObject2 = m_EffectObject.transform.FindChild("stamp").gameObject;
			stampObject2.SetActive(false);
			
			m_State = ELoginBonusState.eSTATE_MESSAGE_LOGIN;
			break;

		//ログインボーナス表示時.
		case ELoginBonusState.eSTATE_MESSAGE_LOGIN:
			// The state is stored before _SetText because _SetText picks its message from m_State.
			m_State = ELoginBonusState.eSTATE_MESSAGE_DAY;
			_SetText();
			break;

		//〇〇回目表示時.
		case ELoginBonusState.eSTATE_MESSAGE_DAY:
			// _SetText for FADE_IN_ICON also loads the large image of todayBonusData[m_GiftIndex]
			// into m_GetObject before it is shown.
			m_State = ELoginBonusState.eSTATE_FADE_IN_ICON;
			_SetText();
			
			//アイコン表示.
			m_GetObject.SetActive(true);
			MenuUtility.PlayColorObneren(m_GetObject, true);
			break;

		//アイテム表示時.
		case ELoginBonusState.eSTATE_MESSAGE_ITEM:
			//他にもプレゼントがあるかどうか.
			if (m_GiftIndex < m_LoginBonusData.todayBonusData.Count - 1)
			{
				m_State = ELoginBonusState.eSTATE_FADE_OUT_ICON;
				MenuUtility.PlayColorObneren(m_GetObject, false);
			}
			else
			{
				// Reset so the index starts from the first gift again.
				m_GiftIndex = 0;
				//次のログインボーナスがあるかどうか.
				if (m_LoginBonusData.IsExistNextBonus())
				{
					m_State = ELoginBonusState.eSTATE_MESSAGE_NEXT;
				}
				else
				{
					m_State = ELoginBonusState.eSTATE_MESSAGE_END;
					
					//クチバシをつける.
					GameObject origaObject = m_EffectObject.transform.FindChild("origa_top/origa_smile").gameObject;
					origaObject.SetActive(true);
				}
				_SetText();
			}
			break;
			
		//アイコン減退終了後.
		case ELoginBonusState.eSTATE_FADE_OUT_ICON:
			// The index is incremented before _SetText so that the next gift's image and text are
			// shown.
			m_GiftIndex++;
			m_State = ELoginBonusState.eSTATE_FADE_IN_ICON;
			_SetText();
			MenuUtility.PlayColorObneren(m_GetObject, true);
			break;
			
		//次回報酬後.
		case ELoginBonusState.eSTATE_MESSAGE_NEXT:
			m_State = ELoginBonusState.eSTATE_MESSAGE_END;
			//クチバシをつける.
			GameObject origaObject2 = m_EffectObject.transform.FindChild("origa_top/origa_smile").gameObject;
			origaObject2.SetActive(true);
			_SetText();
			break;

		//ログインボーナス終了後.
		case ELoginBonusState.eSTATE_MESSAGE_END:
			m_State = ELoginBonusState.eSTATE_FADE_OUT;
			break;

		//アイコン表示後.
		case ELoginBonusState.eSTATE_FADE_IN_ICON:
			m_State = ELoginBonusState.eSTATE_MESSAGE_ITEM;
			break;
		}
	}
	
	/**
	 * @brief 台詞をセットする.
	 */
	private void _SetText()
	{
		// States not listed leave text null, and it is passed on as null.
		string text = null;
		switch (m_State)
		{
		case ELoginBonusState.eSTATE_NONE:
			text = m_LoginBonusData.titleText;
			break;

		//〇〇日目.
		case ELoginBonusState.eSTATE_MESSAGE_DAY:
			// Example: on day 7 this is the congratulation text, then "7", then the day-count
			// text.
			text = TextData.GetTextByID(MESSAGE_CONGRATULATION) + m_LoginBonusData.day.ToString("D") + TextData.GetTextByID(MESSAGE_DAY_COUNT);
			break;
		
		//プレゼント毎表示.
		case ELoginBonusState.eSTATE_FADE_IN_ICON:
			LoginBonusData.BonusData bonusData = m_LoginBonusData.todayBonusData[m_GiftIndex];
			_SetImage(m_GetObject, bonusData, true);	//大きいスプライト設定.
			
			//続きがあるかどうか.
			if (m_GiftIndex < m_LoginBonusData.todayBonusData.Count - 1)
			{
				text = _MakeText(bonusData, EMessageType.eTYPE_TODAY_AND);	
			}
			else
			{
				text = _MakeText(bonusData, EMessageType.eTYPE_TODAY_END);	
			}
			break;

		//次回ログインボーナス.
		case ELoginBonusState.eSTATE_MESSAGE_NEXT:
			// Only the first entry of nextBonusData is shown.
			LoginBonusData.BonusData nextBonusData = m_LoginBonusData.nextBonusData[0];
			text = TextData.GetTextByID(MESSAGE_TEXT_NEXT) + _MakeText(nextBonusData, EMessageType.eTYPE_NEXT_DAY);
			break;

		//ログイン促し.
		case ELoginBonusState.eSTATE_MESSAGE_END:
			text = TextData.GetTextByID(MESSAGE_TEXT_LOGIN);
			break;
		}
		
		MenuUtility.SetText("serif_table/serif_text", text, null);
	}
	
	/**
	 * @brief メッセージを作る.
	 * @param bonusData ボーナスデータ.
	 * @param type メッセージ種類.
	 * @return メッセージ.
	 */
	private string _MakeText(LoginBonusData.BonusData bonusData, EMessageType type)
	{
		string text = null;
		switch (type)
		{
		//アイテム報酬をしめす.
		case EMessageType.eTYPE_TODAY_AND:
			text = _GetItemName(bonusData);
			break;
		
		case EMessageType.eTYPE_TODAY_END:
			// Items end with their count only; cards get MESSAGE_TEXT_WO appended for today's
			// gifts, or MESSAGE_TEXT_GET for the next day.
			if (bonusData.itemType == LoginBonusData.EBonusItemType.eTYPE_ITEM)
			{
				text = _GetItemName(bonusData);
			}
			else
			{
				text = _GetItemName(bonusData) + TextData.GetTextByID(MESSAGE_TEXT_WO);
			}
			break;
		
		case EMessageType.eTYPE_NEXT_DAY:
			if (bonusData.itemType == LoginBonusData.EBonusItemType.eTYPE_ITEM)
			{
				text = _GetItemName(bonusData);
			}
			else
			{
				text = _GetItemName(bonusData) + TextData.GetTextByID(MESSAGE_TEXT_GET);
			}
			break;
		}
		
		return text;
	}
	
	/**
	 * @brief アイテムの名前を取得する.
	 * @param bonusData ボーナスデータ.
	 * @return アイテムの名前.
	 */
	private string _GetItemName(LoginBonusData.BonusData bonusData)
	{
		string text = null;
		switch (bonusData.itemType)
		{
		case LoginBonusData.EBonusItemType.eTYPE_ITEM:
			// The item name, then MESSAGE_TEXT_WO, then the count, e.g. "3" for num 3.
			text = DataManager.Instance().playerData.itemData.databaseItem[bonusData.itemID].name + TextData.GetTextByID(MESSAGE_TEXT_WO) + bonusData.num.ToString("D");
			break;
			
		case LoginBonusData.EBonusItemType.eTYPE_CARD:
			CardData cardData = new CardData();
			// The card is built only to read its rarity and name.
			cardData.SetCardData(bonusData.itemID, -1, 1);
			
			text = cardData.GetRarityString() + " " + cardData.databaseCard.cardName;
			break;
		}
		
		return text;
	}

	/**
	 * @brief 再生中かどうか.
	 * @return 再生中なら true が返る.
	 */
	public bool IsPlaying()
	{
		// Reports playing while the ObnerenAnimation on the effect object does not report stopped.
		return !m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn(true, true);
	}

	/**
	 * @brief アニメーション再生.
	 */
	public void Play()
	{
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true, 0f); 
		
		ObnerenAnimation obnerenAnimation = m_EffectObject.GetComponent<ObnerenAnimation>(); 
		// The stop type is set after PlayOwn is called.
		obnerenAnimation.SetStopType(ObnerenAnimation.EStopType.eTYPE_NONE);
	}

	/**
	 * @brief アニメーション停止.
	 */
	public void Stop()
	{
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn (true); 
	}

	/**
	 * @brief エフェクト削除.
	 */
	public void Delete()
	{
		// Unity destroys the object at the end of the frame. The field is cleared, so any later
		// Update or Play on this instance has no object to use.
		GameObject.Destroy(m_EffectObject); 
		m_EffectObject = null;
	}
}
