/*
 * Wraps the social jackpot start animation and hides the jackpot footer shortly after it begins.
 * The constructor reuses a scene object named social_jackpot_start or loads its prefab under
 * popup_Panel. Play starts the ObnerenAnimation and resets a timer. Update, called each frame by
 * the owner, advances that timer and hides jackpot_footer once FADE_OUT_TIME has passed. IsPlaying
 * and Stop forward to the animation, and Delete destroys the object and clears the reference.
 */
using UnityEngine;

//ソーシャルジャックポット開始演出
public class SocialJackpotStartEffect
{
	//ソーシャルジャックポット開始演出名
	private const string JACKPOT_EFFECT_NAME = "social_jackpot_start";
    //ポップアップパネル名
    private const string POPUP_PANEL_NAME = "popup_Panel";



    //フェードアウト時間
    private const float FADE_OUT_TIME = 1.5f;


    //ソーシャルジャックポット開始演出オブジェクト
    private GameObject	m_EffectObject;


    //時間
    private float m_Time;

	
	//コンストラクタ
	public SocialJackpotStartEffect()
	{
		//ソーシャルジャックポット開始演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			//ソーシャルジャックポット開始演出オブジェクトを探す
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
		}
		//ソーシャルジャックポット開始演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			// Reached only when no existing object was found; popup_Panel must exist.
			GameObject popupPanelObject = GameObject.Find( POPUP_PANEL_NAME );
			//ソーシャルジャックポット開始演出オブジェクトを生成する
			m_EffectObject = GameLoader.Instance().AssetLoadObject("UI/prefab/parts/jackpot/social_jackpot_start", popupPanelObject.transform, JACKPOT_EFFECT_NAME);
		}
	}

	//演出オブジェクト
	public GameObject effectObject{get{ return m_EffectObject; }}
	
	//デストラクタ
	~SocialJackpotStartEffect()
	{
		//特になし
	}


    //アップデート
    public void Update()
    {
        //フェードアウト中
        if (m_Time < FADE_OUT_TIME)
        {
            // Once m_Time passes 1.5 the outer check fails, so the footer is hidden only once per
            // Play.
            m_Time += Time.deltaTime;

            //フェードアウト時間経過
            if (m_Time > FADE_OUT_TIME)
            {
                //フッダー非表示
                GameObject footerObject = GameObject.Find("jackpot_footer");
                // jackpot_footer must be active and findable at this moment, because
                // GameObject.Find skips inactive objects.
                footerObject.SetActive(false);
            }
        }
    }

    //ソーシャルジャックポット開始演出を再生するかどうか
    public bool IsPlaying()
	{
		//停止中でなければ再生中とみなす
		if( m_EffectObject.GetComponent<ObnerenAnimation>().IsStopOwn(true,true) == false )
		{
			return true; 
		}
		//再生しない
		return false;
	}
	
	//ソーシャルジャックポット開始演出を再生
	public void Play()
	{
		//ソーシャルジャックポット開始演出の再生
		m_EffectObject.GetComponent<ObnerenAnimation>().PlayOwn(true);
        
        ObnerenAnimation player = m_EffectObject.GetComponent<ObnerenAnimation>();
        player.SetStopType( ObnerenAnimation.EStopType.eTYPE_DESTROY );
        //停止方法の設定
        player.pauseType = 0;

        //時間初期化
        m_Time = 0.0f;
	}
	public void Stop()
	{
		//ソーシャルジャックポット開始演出を停止
		m_EffectObject.GetComponent<ObnerenAnimation>().StopOwn(true);
	}
	public void Delete()
	{
		//ソーシャルジャックポット開始演出の削除
		MonoBehaviour.Destroy( m_EffectObject );
		m_EffectObject = null;
	}
}
