/*
 * Singleton component that adds up a consumption total and maps it to a tier through a threshold
 * table. Awake publishes the instance, so Instance() returns null until it has run. A second,
 * string-valued level is read from McPrefs at Start and used only for the button label; it is
 * separate from the computed tier. The two methods that take a tip string store it for GetVIPTips,
 * then one opens a dialog with it and the other requests the VIP menu state.
 */
using System.Collections.Generic;
using UnityEngine;

public class VIPManager : MonoBehaviour
{
	public enum VIPLevel
	{
		NONE,
		VIPLV1,
		VIPLV2,
		VIPLV3,
		VIPLV4,
		VIPLV5,
		VIPLV6,
		VIPLV7,
		VIPLV8,
		VIPLV9,
		VIPLV10
	}

	private const float vipDialogsOpenFrequence = 0.252f;

	private static VIPManager m_instance;

	private VIPDdata[] m_vipBounsDatas;

	private coinData[] m_coins;

	private STHRecoverData[] m_STHRecovers;

	private VIPLevel currentVIPLevel;

	private VIPLevel lastVIPLevel;

	/// <summary>
	/// Eleven ascending thresholds, one per VIPLevel; each entry is the minimum total for the tier
	/// at the same index.
	/// </summary>
	private int[] VIPLevelTotalConsumption = new int[11]
	{
		0, 6, 30, 60, 120, 240, 480, 600, 1200, 2400,
		5000
	};

	/// <summary>
	/// Compared only against "0"; nothing here writes currentVIPLevel back into it.
	/// </summary>
	public string VIPLV = "0";

	private int m_totalConsumption;

	public string vipBonusContent;

	public string viptipsContent;

	public string viptipsContentNextLevel;

	public string STHRecoverName;

	public string miniSTHRecoverName;

	public string bigSTHRecoverkName;

	public string CoinPackName;

	public string miniCoinPackName;

	public string medCoinPackName;

	public string bigCoinPackName;

	public string megaCoinPackName;

	public string VIPRequest_userID;

	public string VIPRequest_userCode;

	private int m_index;

	private bool m_isIndexingFinished;

	private string m_VIPtips;

	private string initLVtext;

	private List<GameObject> m_vipDialogs = new List<GameObject>();

	public static VIPManager Instance()
	{
		return m_instance;
	}

	public VIPDdata[] vipBounsDatas
	{
		get
		{
			return m_vipBounsDatas;
		}
	}

	public coinData[] coins
	{
		get
		{
			return m_coins;
		}
	}

	public STHRecoverData[] STHRecovers
	{
		get
		{
			return m_STHRecovers;
		}
	}

	public bool isIndexingFinished
	{
		get
		{
			return m_isIndexingFinished;
		}
	}

	private void Awake()
	{
		m_instance = this;
	}

	private void Start()
	{
		// Only a non-empty stored value replaces the default "0".
		if (McPrefs.GetString("VIPLevel", string.Empty) != string.Empty)
		{
			VIPLV = McPrefs.GetString("VIPLevel", string.Empty);
		}
	}

	private void Update()
	{
	}

	private int totalConsumption()
	{
		return m_totalConsumption;
	}

	/// <summary>
	/// No bounds check, so a negative value lowers the total; the tier changes only when
	/// CheckVIPLevel runs again.
	/// </summary>
	public void AddTotalConsumption(int value)
	{
		m_totalConsumption += value;
	}

	public void CheckVIPLevel()
	{
		// The request goes out on every call, before the tier is computed and whether or not it
		// changes.
		AppNetworkManager.Instance().RequestXmlVIPNotify();
		int num = totalConsumption();
		// Each tier starts at its threshold; e.g. 0 to 5 gives NONE, 30 to 59 gives VIPLV2, and
		// 5000 or more VIPLV10.
		if (num < VIPLevelTotalConsumption[1])
		{
			currentVIPLevel = VIPLevel.NONE;
		}
		else if (num < VIPLevelTotalConsumption[2])
		{
			currentVIPLevel = VIPLevel.VIPLV1;
		}
		else if (num < VIPLevelTotalConsumption[3])
		{
			currentVIPLevel = VIPLevel.VIPLV2;
		}
		else if (num < VIPLevelTotalConsumption[4])
		{
			currentVIPLevel = VIPLevel.VIPLV3;
		}
		else if (num < VIPLevelTotalConsumption[5])
		{
			currentVIPLevel = VIPLevel.VIPLV4;
		}
		else if (num < VIPLevelTotalConsumption[6])
		{
			currentVIPLevel = VIPLevel.VIPLV5;
		}
		else if (num < VIPLevelTotalConsumption[7])
		{
			currentVIPLevel = VIPLevel.VIPLV6;
		}
		else if (num < VIPLevelTotalConsumption[8])
		{
			currentVIPLevel = VIPLevel.VIPLV7;
		}
		else if (num < VIPLevelTotalConsumption[9])
		{
			currentVIPLevel = VIPLevel.VIPLV8;
		}
		else if (num < VIPLevelTotalConsumption[10])
		{
			currentVIPLevel = VIPLevel.VIPLV9;
		}
		else
		{
			currentVIPLevel = VIPLevel.VIPLV10;
		}
	}

	public void SetVIPButtonLabelText(UILabel label)
	{
		// At "0" the label keeps its current text; "3" would give "VIP 3".
		if (VIPLV == "0")
		{
			return;
		}
		if (VIPLV != "0")
		{
			label.text = "VIP " + VIPLV;
		}
	}

	public string GetVIPTips()
	{
		return m_VIPtips;
	}

	public void ShowVIPNotifyFromServer(string value)
	{
		m_VIPtips = value;
		// The new dialog replaces the page's dialogObject reference.
		MenuManager.Instance().myPage.dialogObject = MenuUtility.OpenDialog("vip/vip_bounsTips", string.Empty, m_VIPtips, string.Empty);
	}

	public void SetVIPTipsFromServer(string value)
	{
		m_VIPtips = value;
		MenuManager.Instance().RequestNextState(MenuManager.EMenuState.eSTATE_VIP, 0);
	}
}
