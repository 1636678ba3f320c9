/*
 * Plays the two social jackpot door animations and their opening sound, driven by an elapsed time
 * the caller supplies. The constructor finds jackpot_door_top and, only if it exists, the right
 * and left door objects. Play starts both door clips at a given time offset. Update plays the
 * door-open sound once the time passes DOOR_OPEN_TIME, moving the sound forward by the overshoot
 * so it stays in step with the doors.
 */
using UnityEngine;

//ソーシャルジャックポット開扉演出
public class SocialJackpotDoorEffect
{
    //ソーシャルジャックポット開扉演出名
    private const string JACKPOT_EFFECT_NAME = "jackpot_door_top";

    //右扉名
    private const string RIGHT_DOOR_NAME = "jackpot_Rdoor_prefab";
    //左扉名
    private const string LEFT_DOOR_NAME = "jackpot_Ldoor_prefab";
    //右扉アニメーション名
    private const string RIGHT_DOOR_ANIM = "jackpot_r_door";
    //左扉アニメーション名
    private const string LEFT_DOOR_ANIM = "jackpot_l_door";


    //扉が開く時間
    private const float DOOR_OPEN_TIME = 5.0f;

    //サウンド名（SE：扉開く）
    private const string SE_DOOR_OPEN = "sound_se_heavensdoor";


    //ソーシャルジャックポット開扉演出オブジェクト
	private GameObject	m_EffectObject;

    //右扉オブジェクト
    private GameObject	m_RightDoorObject;
    //左扉オブジェクト
    private GameObject	m_LeftDoorObject;

    //最初
    private bool m_IsFirst;

	
	//コンストラクタ
	public SocialJackpotDoorEffect()
	{
		//ソーシャルジャックポット開扉演出オブジェクトのチェック
		if( m_EffectObject == null )
		{
			//ソーシャルジャックポット開扉演出オブジェクトを探す
			m_EffectObject = GameObject.Find( JACKPOT_EFFECT_NAME );
            // If the top object is missing, both door references stay null, and Play needs them.
            if (m_EffectObject != null)
            {
                //扉オブジェクトを探す
                m_RightDoorObject = GameObject.Find(RIGHT_DOOR_NAME);
                m_LeftDoorObject = GameObject.Find(LEFT_DOOR_NAME);
            }
        }

        // Ensures the door sound plays only once per instance.
        m_IsFirst = true;
	}
	
	//デストラクタ
	~SocialJackpotDoorEffect()
	{
		//特になし
	}

	//ソーシャルジャックポット開扉演出を再生
    public void Play(float time=0f)
	{
        //扉アニメーションの再生
        m_RightDoorObject.animation.Play();
        // Setting time after Play starts the clip partway in; for example, a time of 2 starts it 2
        // seconds in.
        m_RightDoorObject.animation[RIGHT_DOOR_ANIM].time = time;

        m_LeftDoorObject.animation.Play();
        m_LeftDoorObject.animation[LEFT_DOOR_ANIM].time = time;
    }

    //アップデート
    public void Update(float time)
    {
        //扉開く
        if (m_IsFirst == true && time > DOOR_OPEN_TIME)
        {
            //最初でない
            m_IsFirst = false;

            //SE扉開きを再生する
            GameObject soundObject = SoundCommon.PlaySound(SE_DOOR_OPEN, false);
            // audio.time below moves the sound forward by the overshoot: if the first qualifying
            // Update arrives at 5.3, the sound starts 0.3 seconds in.
            AudioSource audio = soundObject.GetComponent<AudioSource>();
            //遅延させる
            audio.time = time - DOOR_OPEN_TIME;
        }
    }
}
