using UnityEngine;

public class EnemyBonus : MonoBehaviour {
	static readonly string		OBJ_PREFAB_PATH		= "model/prefab/drop_obj/";
	static readonly string		OBJECT_NAME			= "enem_bonus";
	static readonly int			PAUSE_TYPE			= 510;
	
	private GameObject			m_Coin;
	
	private float				m_DropTime;
	private int					m_ListNum;
	
	private bool m_next;
	
	// Use this for initialization
	void Awake () {
		m_Coin = LoadAssetBundle.Load(OBJ_PREFAB_PATH+DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_COIN]) as GameObject;
		m_next = false;
	}
	
	// Update is called once per frame
	void Update () {
		if ( PauseManager.IsPause(PAUSE_TYPE) ) {
			return;
		}
		
		_DropCoin();
	}
	
	private void _DropCoin() {
		m_ListNum = 0;
		QuestManager	qm		= DataManager.Instance().questManager;
		
		// At most one coin drops every 0.05 seconds, and only from the first list entry.
		if ( m_DropTime >= 0.05f ) {
			if ( qm.GetEnemyBonusNum(m_ListNum) > 0 ) {
				Vector3		dropPos		= qm.GetEnemyBonusPos(m_ListNum);
				GameObject	coin		= null;
				float dx = UnityEngine.Random.Range (-1.0f, 1.0f);
				// The same offset is added to x and z, so coins scatter along a diagonal.
				dropPos.x = dropPos.x + dx;
				
				dropPos.z = dropPos.z + dx;
				
				
				coin								= Instantiate(m_Coin, dropPos, transform.rotation) as GameObject;
				coin.name							= DropObjectData.OBJECT_NAME[(int)DropObjectData.EDropType.eDROP_TYPE_COIN];
				coin.transform.parent				= DataManager.Instance().coins.transform;
				
				bool isLastCoin = ( qm.GetEnemyBonusNum(m_ListNum) == 1 );
				qm.SubEnemyBonusCoinNum(m_ListNum);
				
				// Once the entry's last coin drops (the entry is then removed, and the next one
				// moves up), the box drop below runs and removes its object from the list.
				if ( isLastCoin ) {
					m_next = true;
				}
			}
			
			if ( m_next ) {
				int	odds = qm.GetEnemyBonusObjectOdds(m_ListNum);
				DropBoxObject.Instance().BonusDrop (m_ListNum, odds);
				qm.RemoveList(m_ListNum);
				
				m_next = false;
			}
			
			m_DropTime = 0.0f;
		}
		
		m_DropTime += Time.deltaTime;
	}
}
