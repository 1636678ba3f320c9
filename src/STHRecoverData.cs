/*
 * Holds a recover type number and a name as a serializable, read-only pair, both set once by the
 * constructor and exposed only through getters.
 */
using System;

[Serializable]
public class STHRecoverData {
	private int m_STHRecoverType;
	private string m_STHRecoverName;
	// new
	public STHRecoverData(int type, string name) {
		m_STHRecoverType = type;
		m_STHRecoverName = name;
	}
	//-----------------------------------------------------
	// Accessors
	//-----------------------------------------------------
	public int STHRecoverType {
		get { return m_STHRecoverType; }
	}
	public string STHRecoverName {
		get { return m_STHRecoverName; }
	}
}
