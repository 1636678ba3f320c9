/*
 * A serializable holder of VIP values whose private fields are exposed only through getters, so
 * they cannot change after construction.
 */
using System;

[Serializable]
public class VIPDdata {
	private int m_strengthGain;
	private int m_attackDefenceGainPercentage;
	private int m_dailyCardPickTime;
	private int m_dailySpecialCardPickTime;
	private int m_coinPackID;
	private int m_coinPackNum;
	private int m_STHRevocerPackID;
	private int m_STHRevocerPackNum;
	
	/// <summary>
	/// Sets only the coin pack and STH recover pack IDs and counts, in that argument order; the
	/// strength, attack/defence and daily pick fields keep int's default of 0.
	/// </summary>
	public VIPDdata(int itemID, int itemIDNum, int itemID1, int itemIDNum1) {
		m_coinPackID = itemID;
		m_coinPackNum = itemIDNum;
		
		m_STHRevocerPackID = itemID1;
		m_STHRevocerPackNum = itemIDNum1;
	}
	
	// Accessors
	public int strengthGain {
		get { return m_strengthGain; }
	}
	public int attackDefenceGainPercentage {
		get { return m_attackDefenceGainPercentage; }
	}
	public int dailyCardPickTime {
		get { return m_dailyCardPickTime; }
	}
	public int dailySpecialCardPickTime {
		get { return m_dailySpecialCardPickTime; }
	}
	public int coinPackID {
		get { return m_coinPackID; }
	}
	public int coinPackNum {
		get { return m_coinPackNum; }
	}
	public int STHRevocerPackID {
		get { return m_STHRevocerPackID; }
	}
	public int STHRevocerPackNum {
		get { return m_STHRevocerPackNum; }
	}

	~VIPDdata() {
	}
}
