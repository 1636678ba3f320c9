/*
 * Refills the player's coins and stamina over time while each is below its maximum: one coin per
 * 60 seconds and one stamina per 600 seconds of accumulated frame time. When a value is full its
 * timer is reset. During a started quest, each recovered coin also spawns an effect that destroys
 * itself.
 */
using UnityEngine;

public class RestCoin : MonoBehaviour 
{
	private const string UP_COIN_QUEST = "UI/prefab/parts/pusher/VFX/watch_get_1coin";
	private PlayerData m_PlayerData;

	void Awake()
	{
		m_PlayerData = null;
	}
	// Use this for initialization
	void Start () 
	{
		m_PlayerData = DataManager.Instance().playerData;
        DebugCommon.Assert(m_PlayerData != null);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Player data is re-read every frame, so this follows whatever object DataManager
		// currently holds.
		m_PlayerData = DataManager.Instance().playerData;
		if( m_PlayerData.coin < m_PlayerData.coinMax )
		{
			if( m_PlayerData.coinRecoverTime >= 60f )
			{
				// Subtracting keeps the overshoot: a timer at 60.02 leaves 0.02 toward the next
				// coin.
				m_PlayerData.coinRecoverTime -= 60;
				m_PlayerData.AddCoin( 1 );
				
				if( DataManager.Instance().questManager != null && DataManager.Instance().questManager.isStart == true )
				{
					GameObject obj = GameLoader.Instance().AssetLoadObject( UP_COIN_QUEST, PusherManager.Instance().panelVfx, null );
					ObnerenAnimation anim = obj.GetComponent<ObnerenAnimation>();
					anim.SetOwnDestroy();
				}
			}
			m_PlayerData.coinRecoverTime += Time.deltaTime;
		}
		else
		{
			// While full, the timer stays at zero, so refilling starts fresh once a coin is spent.
			m_PlayerData.coinRecoverTime = 0f;
		}
		
		if( m_PlayerData.stamina < m_PlayerData.staminaMax )
		{
			if( m_PlayerData.staminaRecoverTime >= 600f )
			{
				m_PlayerData.staminaRecoverTime -= 600;
				m_PlayerData.stamina += 1;
			}
			m_PlayerData.staminaRecoverTime += Time.deltaTime;
		}
		else
		{
			m_PlayerData.staminaRecoverTime = 0f;
		}
	}
	
	public float GetRecoverTimeRatio()
	{
		// Clamped to 0..1; for example, 30 seconds gives 0.5.
		float ratio = m_PlayerData.coinRecoverTime / 60;
		ratio = Mathf.Max(Mathf.Min(ratio, 1f), 0f);
		return ratio;
	}

}
