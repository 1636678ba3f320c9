using UnityEngine;

public class JackpotLampManager : MonoBehaviour {
	public  const string 	OBJECT_NAME				= "jackpot_lamp_manager";
	
	public	const int	 	JACK_POT_LAMP_NUM		= 7;
	
	private const string	SE_JACKPOT_LAMP_ON		= "sound_se_sound_jackpot_on";
	
	/// <summary>
	/// The order must match the jackpot drop types from eDROP_TYPE_JP_J onward and the saved jackpotLamp
	/// flags, which share this index.
	/// </summary>
	private static readonly string[]	JACKPOT_LAMP_NAME = {
		"ship_lamp_J_prefab",
		"ship_lamp_A_prefab",
		"ship_lamp_C_prefab",
		"ship_lamp_K_prefab",
		"ship_lamp_P_prefab",
		"ship_lamp_O_prefab",
		"ship_lamp_T_prefab",
	};
	
	private static	JackpotLampManager	m_Instance			= null;
	
	private			GameObject[]		m_JackpotLamp;
	
	#region Init
	/// <summary>
	/// Cached after the first successful lookup; returns null while no object named OBJECT_NAME
	/// exists.
	/// </summary>
	public static JackpotLampManager Instance() {
		if ( m_Instance == null ) {
			GameObject jackpotLampManager = GameObject.Find(OBJECT_NAME);
			
			if ( jackpotLampManager != null ) {
				m_Instance		= jackpotLampManager.GetComponent<JackpotLampManager>();
			}
		}
		
		return m_Instance;
	}
	
	void Awake () {
		m_JackpotLamp		= new GameObject[JACK_POT_LAMP_NUM];
	}
	#endregion
	
	#region Methode
	void Start () {
		for( int i=0 ; i<m_JackpotLamp.Length ; i++ ) {
			// Every lamp name must exist in the scene, or SetActive throws for a lamp that is off.
			m_JackpotLamp[i] = GameObject.Find (JACKPOT_LAMP_NAME[i]);
			
			if ( DataManager.Instance().playerData.jackpotLamp[i] == false ) {
				m_JackpotLamp[i].SetActive(false);
			}
		}
	}
	
	public	void SetLamp(DropObjectData.EDropType type) {
		// Drop types below eDROP_TYPE_JP_J or past the lamp count fall outside the range and are
		// ignored.
		int		objectNum		= ((int)type) - ((int)DropObjectData.EDropType.eDROP_TYPE_JP_J);
		
		if( 0 <= objectNum && objectNum < m_JackpotLamp.Length ){
			SoundCommon.PlaySound(SE_JACKPOT_LAMP_ON, false);
			m_JackpotLamp[objectNum].SetActive(true);
			DataManager.Instance().playerData.jackpotLamp[objectNum] = true;
		}
	}
	#endregion
}
