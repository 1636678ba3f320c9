/*
 * Runs the 21-sided social jackpot reel. Update advances a tracked angle m_EulerX by speed times
 * deltaTime, wraps it past 360, turns it into an x rotation and multiplies the speed by the
 * attenuation every frame. The phase methods are meant to run in order: InitSpeedUp and
 * UpdateSpeedUp until IsMaxSpeed, then InitSlowDown, which picks the stop side from weighted
 * rates, and UpdateSlowDown until IsStopSlot returns true. IsStopSlot snaps the reel to the chosen
 * side, stops the roll sound and writes the coin award and jackpot type into jackpotData. Load and
 * Save persist the same fields.
 */
using UnityEngine;
using System;

public class JackPotSuperRoll : MonoBehaviour
{
    //サイド枚数
    public const int SIDE_NUM = 21;


    //ソーシャルジャックポットの配当番号
    private const int SOCIAL_JACKPOT_NUM = 0;

    //ジャックポットの配当番号
    private const int JACKPOT_NUM = 14;



    //サウンド名（ソーシャルジャックポットロール中）
    private const string SE_SJP_ROLL = "sound_se_SJP_role";



    //ソーシャルジャックポットの速度
    public float m_RotationSpeed;

    //ソーシャルジャックポットの減衰率
    public float m_Attenuation;


    //回転角度（X軸状態）
    private float m_EulerX;


    //停止するサイド番号
    private int m_StopSideNum;


    //ソーシャルジャックポットデータベース
    private DatabaseSocialJackpot[] m_DatabaseSocialJackpot;

    //サウンドオブジェクト（ソーシャルジャックポットロール中）
    private GameObject m_SoundSjpRoll;



    //ソーシャルジャックポットの速度
    public float rotationSpeed
    {
        get { return m_RotationSpeed; }
        set { m_RotationSpeed = value; }
    }

    //ソーシャルジャックポットの減衰率
    public float attenuation
    {
        get { return m_Attenuation; }
        set { m_Attenuation = value; }
    }


    //回転角度（X軸状態）
    public float eulerX
    {
        // The stop checks use this tracked angle rather than the transform's Euler angles, which
        // Unity may express in a different form.
        get { return m_EulerX; }
    }


    //停止するサイド番号
    public int stopSideNum
    {
        get { return m_StopSideNum; }
        set { m_StopSideNum = value; }
    }


    //ソーシャルジャックポットデータベース
    public DatabaseSocialJackpot[] databaseSocialJackpot
    {
        get { return m_DatabaseSocialJackpot; }
    }
	



    //ロード
    public void Load()
    {
        //ストップサイド番号のロード
        m_StopSideNum = McPrefs.GetInt("SjpStopSideNum", 0);

        //速度のロード
        m_RotationSpeed = McPrefs.GetFloat("SjpReelSpeed", 0.0f);

        //減衰率のロード
        m_Attenuation = McPrefs.GetFloat("SjpReelAtenuation", 0.0f);

        //回転角度（X軸状態）のロード
        m_EulerX = McPrefs.GetFloat("SjpReelEulerX", 0.0f);

        //回転角度（Quaternion状態）のロード
        float[] rotation = new float[4];
        for (int i = 0; i < 4; i++)
        {
            // A missing w reads as 1, so the fallback is the identity rotation.
            rotation[i] = McPrefs.GetFloat("SjpReelRotation" + i, i == 3 ? 1.0f : 0.0f);
        }
        // The next Update overwrites this rotation from m_EulerX, so the two loaded values should
        // agree.
        transform.localRotation = new Quaternion(rotation[0], rotation[1], rotation[2], rotation[3]);
    }

    //セーブ
    public void Save()
    {
        //ストップサイド番号のセーブ
        McPrefs.SetInt("SjpStopSideNum", m_StopSideNum);

        //速度のセーブ
        McPrefs.SetFloat("SjpReelSpeed", m_RotationSpeed);

        //減衰率のセーブ
        McPrefs.SetFloat("SjpReelAtenuation", m_Attenuation);

        //回転角度（X軸状態）のセーブ
        McPrefs.SetFloat("SjpReelEulerX", m_EulerX);

        //回転角度（Quaternion状態）のセーブ
        McPrefs.SetFloat("SjpReelRotation" + 0, transform.localRotation.x);
        McPrefs.SetFloat("SjpReelRotation" + 1, transform.localRotation.y);
        McPrefs.SetFloat("SjpReelRotation" + 2, transform.localRotation.z);
        McPrefs.SetFloat("SjpReelRotation" + 3, transform.localRotation.w);
    }

    //リセット
    public void Reset()
    {
        //穴部の初期化
        m_StopSideNum = -1;
        // -1 means no stop side has been chosen. Reset sets the same values as Awake and also
        // clears the rotation, but it does not reload the rate table.
        m_RotationSpeed = 0f;
        m_Attenuation = 0f;
        m_EulerX = 0f;
        transform.localRotation = Quaternion.identity;
    }

	/// <summary>
	/// Sets the idle state and loads the rate table that DecideStopSide reads; a later Load can
	/// overwrite the state.
	/// </summary>
	void Awake ()
    {
        //穴部の初期化
        m_StopSideNum = -1;
        m_RotationSpeed = 0f;
        m_Attenuation = 0f;
        m_EulerX = 0f;

        //ソーシャルジャックポットのデータベースをロード
        m_DatabaseSocialJackpot = DatabaseSocialJackpot.Load("database/social_jackpot");
	}

	// Use this for initialization
	void Start ()
    {
	}
	
	void Update ()
    {
        //回転角度の更新
        m_EulerX += m_RotationSpeed * Time.deltaTime;
        // Keeps the angle within 0 to 360 for the window checks; for example 355 plus 10 becomes
        // 5.
        if (m_EulerX > 360.0f)
        {
            m_EulerX -= 360.0f;
        }

        // Both branches give the same orientation, because Euler angles (180−a, −180, −180) equal
        // (a, 0, 0). Between 90 and 270 the second form is used, so the x value stays between −90
        // and 90.
        if (m_EulerX < 90f || m_EulerX > 270f)
        {
            Vector3 euler = transform.rotation.eulerAngles;
            euler.x = m_EulerX;
            euler.y = 0f;
            euler.z = 0f;
            //ラウンド部の表側を回転
            transform.rotation = Quaternion.Euler(euler);
        }
        else
        {
            Vector3 euler = transform.rotation.eulerAngles;
            euler.x = 180f - m_EulerX;
            euler.y = -180f;
            euler.z = -180f;
            //ラウンド部の裏側を回転
            transform.rotation = Quaternion.Euler(euler);
        }

        //減衰
        m_RotationSpeed *= m_Attenuation;
	}



    //速度設定
    public void SetSpeed(float speed, float attenuation)
    {
        // Speed is in degrees per second. Attenuation multiplies the speed once per frame in
        // Update: 1 holds it, values above 1 grow it and 0 stops it.
        m_RotationSpeed = speed;
        m_Attenuation = attenuation;

    }

    //スピードアップ初期化
    public void InitSpeedUp()
    {
        //ソーシャルジャックポットロール中音の再生チェック
        if (m_SoundSjpRoll == null)
        {
            //ソーシャルジャックポットロール中音の再生
            m_SoundSjpRoll = SoundCommon.PlaySound(SE_SJP_ROLL);
        }

        // Starts at 5 and grows 5% per frame, giving 5·1.05^n after n frames, so it passes 200
        // after about 76 frames.
        SetSpeed(5f, 1.05f);
    }


    //スピードアップ更新
    public void UpdateSpeedUp()
    {
        //ソーシャルジャックポットロール中音の再生チェック
        if (m_SoundSjpRoll == null)
        {
            //ソーシャルジャックポットロール中音の再生
            m_SoundSjpRoll = SoundCommon.PlaySound(SE_SJP_ROLL);
        }

        //200を超えたら200にする
        if (rotationSpeed > 200f)
        {
            // An attenuation of 1 holds the reel at exactly 200 once it has overshot.
            SetSpeed(200f, 1f);
        }
    }


    //最大速度になったかどうか
    public bool IsMaxSpeed()
    {
        //200に達したらスルー
        if (rotationSpeed < 200f)
        {
            // At 200 or above the speed-up phase counts as finished.
            return false;
        }
        return true;
    }


    //スピードダウンの初期化
    public void InitSlowDown()
    {
        //ソーシャルジャックポットロール中音の再生チェック
        if (m_SoundSjpRoll == null )
        {
            //ソーシャルジャックポットロール中音の再生
            m_SoundSjpRoll = SoundCommon.PlaySound(SE_SJP_ROLL);
        }

        //停止するサイドを決める
        DecideStopSide();

    }

    //スピードダウン更新
    public void UpdateSlowDown()
    {
        //ソーシャルジャックポットロール中音の再生チェック
        if (m_SoundSjpRoll == null)
        {
            //ソーシャルジャックポットロール中音の再生
            m_SoundSjpRoll = SoundCommon.PlaySound(SE_SJP_ROLL);
        }


        //現在のスピードが5より大きかったら
        if (rotationSpeed > 5f && attenuation > 0.87f)
        {
            //ストップスロットの動きを変える
            float eulerXOneSide = 360f / SIDE_NUM;
            // One side spans 360/21, about 17.14 degrees, and the kick window is offset by 17.5·16
            // = 280. For side 3 the window runs from about 331.4 to 348.6. This branch waits at
            // full speed until the reel enters the window, then sets attenuation to 0.87. That
            // fails the attenuation test, so the kick happens only once.
            float eulerXStopStart = eulerXOneSide * m_StopSideNum + 17.5f * 16f;
            float eulerXStopEnd = eulerXOneSide * (m_StopSideNum + 1) + 17.5f * 16f;

            //回転角度を変数に含む
            float nowEulerX = eulerX;


            // Windows past 360 shift down together; for side 5, 365.7 to 382.9 becomes 5.7 to
            // 22.9.
            if (eulerXStopStart > 360f)
            {
                eulerXStopStart -= 360f;
                eulerXStopEnd -= 360f;
            }


            //ストップポイントを通過しているかチェック

            //通過しているので最高速度に戻す
            if (nowEulerX >= eulerXStopStart && nowEulerX < eulerXStopEnd)
            {
                //減速がピタリと止まるように微妙な変化
                SetSpeed(200f, 0.87f);
            }
        }

        //5未満だったら5にする
        if (rotationSpeed < 5f)
        {
            // Once the speed falls below 5, the reel crawls at a steady 5 degrees per second until
            // IsStopSlot sees the target. Decaying from 200 at 0.87 per frame takes about 27
            // frames.
            SetSpeed(5f, 1f);
        }
    }


    //ストップスロットを終了するかどうか
    public bool IsStopSlot()
    {
        //スピードが5より大きいうちは終了しない
        if (rotationSpeed > 5f)
        {
            // Only the steady crawl at exactly 5 can end the stop.
            return false;
        }


        //正面かどうか
        float eulerXOneSide = 360f / SIDE_NUM;
        // The front window is half a side wide, starting at the side's own angle; for side 3 it
        // runs from about 51.4 to 60.0.
        float minEulerX = eulerXOneSide * m_StopSideNum;
        float maxEulerX = eulerXOneSide * (m_StopSideNum + 0.5f);
        if (eulerX >= minEulerX && eulerX < maxEulerX)
        {
            // Logging happens only when an SjpLogger exists.
            if (SjpLogger.Instance())
            {
                SjpLogger.Instance().CountUp(m_StopSideNum);
            }
            //正面見たら終了
            SetSpeed(0f, 0f);
            //ちょっとそれっぽくなるように回転を調整しておく
            m_EulerX = eulerXOneSide * m_StopSideNum;

            //サウンドを止める
            SoundBase sound = m_SoundSjpRoll.GetComponent<SoundBase>();
            // Stops the roll sound that the phase methods started.
            sound.Stop();
            //停止地点のコインデータをセットしておく
            DataManager.Instance().jackpotData.SetGetCoinNum(GameParam.SOCIAL_JACKPOT_BONUS_COIN_NUM[m_StopSideNum]);

            // Every stop sets a coin award. Side 0 also sets the social jackpot type and side 14
            // the jackpot type; other sides leave getJackpotType as it was.
            if (m_StopSideNum == SOCIAL_JACKPOT_NUM)
            {
                DataManager.Instance().jackpotData.getJackpotType = 
                    JackpotData.EGetJackpotType.eTYPE_SOCIAL_JACKPOT;
            }
            if (m_StopSideNum == JACKPOT_NUM)
            {
                DataManager.Instance().jackpotData.getJackpotType =
                    JackpotData.EGetJackpotType.eTYPE_JACKPOT;
            }
            return true;
        }

        return false;
    }


    //停止するサイドを決める
    public void DecideStopSide()
    {
        // idx stays 0 when questManager is null or no entry's id matches sjpHitType; with
        // duplicate ids the last match wins.
        int idx = 0;
        //当たり種類に合うデータを探す
        if (DataManager.Instance().questManager != null)
        {
            for (int i = 0; i < m_DatabaseSocialJackpot.Length; ++i)
            {
                if (m_DatabaseSocialJackpot[i].id == DataManager.Instance().questManager.sjpHitType)
                {
                    idx = i;
                }
            }
        }
        
        //全要素数を足す
        int allRateNum = 0;
        // Total weight of the chosen entry; each rate is the relative chance of stopping on that
        // side.
        for (int i = 0; i < m_DatabaseSocialJackpot[idx].rate.Length; ++i)
        {
            allRateNum += m_DatabaseSocialJackpot[idx].rate[i];
        }

        // The random value is drawn from 0 to allRateNum−1. With a total weight of 0 it is 0, no
        // range below matches, and m_StopSideNum keeps its previous value.
        System.Random rnd = new System.Random();
        //乱数を作る
        int random = rnd.Next(allRateNum);

        //乱数からストップポイントを決める
        int minRate = 0, maxRate = 0;
        // Walks the cumulative ranges. For rates {5,3,2} the total is 10: side 0 covers 0–4, side
        // 1 covers 5–7 and side 2 covers 8–9, so a draw of 6 stops on side 1. A side with weight 0
        // has an empty range.
        for (int i = 0; i < m_DatabaseSocialJackpot[idx].rate.Length; ++i)
        {
            minRate = maxRate;
            maxRate += m_DatabaseSocialJackpot[idx].rate[i];

            if (random >= minRate && random < maxRate)
            {
                m_StopSideNum = i;
            }
        }

    }
}
