/*
 * Shows the player's coin count with five digit sprites and a comma sprite, all found by name in
 * Start. Each frame it clamps the count to 0..99999, hides the places above the highest one the
 * count reaches, and shows the comma from 1000 up.
 */
using UnityEngine;

/*==========================================================================================
UI描画処理 コイン量
@date	2012/11/05
============================================================================================*/
public class UIRestCoin : MonoBehaviour
{
    private const int COIN_DISP_MAX = 99999;
    private const int MAX_DIGIT = 5;
    private const string SPRITE_COMMON_NAME = "num_";
    private const string OBJ_NUM_NAME_COMMON = "pusher_num_count";
    private const string OBJ_NUM_COMMA = "num_count_comma";

    // 各桁表示用のUISprite
    private UISprite[] m_UISprite;

    private UISprite m_UISpriteComma;

    private DataManager m_DataManager;

    /*==========================================================================================
    初期化 インスペクタの設定値読み込み
    @date	2012/11/05
    @param	void
    @return	void
    ============================================================================================*/
    private void
    Awake()
    {
        m_UISprite = new UISprite[MAX_DIGIT];
        // These references stay null until Start fills them, and Unity runs Start before the first
        // Update.
        m_UISpriteComma = null;
        m_DataManager = null;
    }

    /*==========================================================================================
    初期化 ゲーム系の初期化
    @date	2012/11/05
    @param	void
    @return	void
    ============================================================================================*/
    void
    Start()
    {
        // m_UISprite検索登録
        for (int i = 0; i < MAX_DIGIT; i++)
        {
            // The objects are named pusher_num_count1 to pusher_num_count5, and index i holds the
            // 10^i place.
            string strNumObjName = OBJ_NUM_NAME_COMMON + (i + 1).ToString();
            m_UISprite[i] = GameObject.Find(strNumObjName).GetComponent<UISprite>();
        }

        // UISpriteComma検索登録
        m_UISpriteComma = GameObject.Find(OBJ_NUM_COMMA).GetComponent<UISprite>();

        // データマネージャー取得
        m_DataManager = DataManager.Instance();
    }

    /*==========================================================================================
    更新
    @date	2012/11/05
    @param	void
    @return	void
    ============================================================================================*/
    void
    Update()
    {
        int coin = m_DataManager.playerData.coin;

        // 現在個数が描画最大個数をオーバーするとき
        if (coin > COIN_DISP_MAX)
        {
            // Counts above 99999 show as 99999, and negative counts show as 0.
            coin = COIN_DISP_MAX;
        }
        else if (coin < 0)
        {
            coin = 0;
        }

        // UISprite更新
        for (int i = 0; i < MAX_DIGIT; i++)
        {
            // 桁値取得
            int num = 1;
            for (int j = 0; j < i; j++)
            {
                num *= 10;
            }

            // A place is shown when the count reaches its value, and the ones place is always
            // shown: 4321 shows four places, and 0 shows a single place.
            if (coin >= num || i == 0)
            {
                int digitNum = Utility.GetDigitValue(coin, i);
                string o_spriteName = SPRITE_COMMON_NAME + digitNum.ToString();

                m_UISprite[i].gameObject.SetActive(true);
                m_UISprite[i].spriteName = o_spriteName;
            }
            else
            {
                m_UISprite[i].gameObject.SetActive(false);
            }
        }

        // Comma更新
        if (coin >= 1000)
        {
            // Shown for counts of 1000 and above, so 4321 appears with its comma.
            m_UISpriteComma.gameObject.SetActive(true);
        }
        else
        {
            m_UISpriteComma.gameObject.SetActive(false);
        }
    }
}
