/*
 * Handles the jackpot ball striking the hole collider this component sits on. A hit only counts
 * when the colliding object's name equals JackPotManager's ballName. It plays the fall sound on
 * this component's first such hit. Then, only while JackPotManager has no hole recorded, it
 * records this hole, counts it with JpcLogger when one exists, and writes either the jackpot type
 * or a coin award into the shared jackpotData. Because isHoleIn is set here, the first hole to
 * register wins while that flag stays set.
 */
using UnityEngine;

public class JackPotHoleTrigger : MonoBehaviour
{
    //穴落とし音
    private const string SE_BALL_FALL = "sound_se_planet_fall02";

    /// <summary>
    /// A hole's position in this array is used both as its JpcLogger counter index and as its index
    /// into GameParam.JACKPOT_BONUS_COIN_NUM, so reordering it changes both.
    /// </summary>
    private static readonly string[] HOLE_NAME =
    {
        "jackpot_nomalflag01_col",
        "jackpot_nomalflag02_col",
        "jackpot_nomalflag03_col",
        "jackpot_nomalflag04_col",
        "jackpot_nomalflag05_col",
        "jackpot_nomalflag06_col",
        "jackpot_nomalflag07_col",
        "jackpot_nomalflag08_col",
        "jackpot_nomalflag09_col",
        "jackpot_nomalflag10_col",
        "jackpot_nomalflag11_col",
    };
    /// <summary>
    /// Equals HOLE_NAME[8]; landing in this hole sets the jackpot type instead of a coin count.
    /// </summary>
    private static string JACKPOT_HOLE_NAME = "jackpot_nomalflag09_col";

    //最初
    private bool m_IsFirst;
	
	void Awake()
    {
        // Set in Awake so that only the first qualifying hit on this hole plays the fall sound.
        m_IsFirst = true;
	}

	void Start ()
    {
        // Expects the first child to carry a ParticleSystem; it starts stopped.
        ParticleSystem particle = transform.GetChild(0).GetComponent<ParticleSystem>();
        particle.Stop();
	}

	void Update ()
    {
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.name == JackPotManager.Instance().ballName)
        {
            //最初
            if (m_IsFirst == true)
            {
                //穴に落とす音
                m_IsFirst = false;
                SoundCommon.PlaySound(SE_BALL_FALL);
            }

            // Later contacts, from this hole or any other, cannot overwrite the hole already
            // recorded.
            if (JackPotManager.Instance().isHoleIn == false)
            {
                JackPotManager.Instance().isHoleIn = true;
                JackPotManager.Instance().droppedHoleObject = gameObject;
                JackPotManager.Instance().droppedHoleName = name;

                if (JpcLogger.Instance())
                {
                    // A hole name not found in HOLE_NAME adds no count.
                    for (int i = 0; i < HOLE_NAME.Length; ++i)
                    {
                        if (gameObject.name == HOLE_NAME[i])
                        {
                            JpcLogger.Instance().CountUp(i);
                            break;
                        }
                    }
                }
                //穴がジャックポットかどうかを判別する
                if (gameObject.name == JACKPOT_HOLE_NAME)
                {
                    DataManager.Instance().jackpotData.getJackpotType = JackpotData.EGetJackpotType.eTYPE_JACKPOT;
                }
                else
                {
                    //ジャックポットでないので穴とコイン数のデータをJackpotDataにセットする
                    int coinNum = 0;
                    // A name not in HOLE_NAME leaves coinNum at 0, and 0 is still passed to
                    // SetGetCoinNum. For example, jackpot_nomalflag03_col is at index 2 and gives
                    // JACKPOT_BONUS_COIN_NUM[2].
                    for (int i = 0; i < HOLE_NAME.Length; ++i)
                    {
                        if (gameObject.name == HOLE_NAME[i])
                        {
                            coinNum = GameParam.JACKPOT_BONUS_COIN_NUM[i];
                            break;
                        }
                    }
                    DataManager.Instance().jackpotData.SetGetCoinNum(coinNum);
                }
            }
        }
    }
}
