/*
 * Serializable holder of a type number, a name and a count, set once by the constructor and read
 * through getters only.
 */
using UnityEngine;

[System.Serializable]
public class coinData
{

	private int m_coinType;

	private string m_coinName;

	private int m_coinDetail;

	public coinData(int type, string name, int num)
	{
		m_coinType = type;
		m_coinName = name;
		m_coinDetail = num;
	}

	public int coinType
	{
		get
		{
			return m_coinType;
		}
	}

	public string coinName
	{
		get
		{
			return m_coinName;
		}
	}

	public int coinDetail
	{
		get
		{
			return m_coinDetail;
		}
	}

}
