/*
 * Keeps a list of purchase receipts for stone products and persists it through McPrefs, loading it
 * in Awake and saving it when the app quits or pauses. Each entry records a product ID, a Base64
 * receipt and optional purchase JSON, and its stone type is set by matching the product ID against
 * CommonDefine.PRODUCT_ID_STONES. Callers add receipts, look one up by product ID or take the
 * first, and delete by receipt string. Instance finds the component on the scene object named by
 * OBJECT_NAME.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class StoneReceipt
{
	private CommonDefine.EProductStoneType m_StoneType;			// ストーンタイプ
	private string m_ProductIdentifier;							// プロダクトID
	private string m_Base64Receipt;								// Base64でエンコードしたレシート
	private string m_PurchaseJson;								// レシート情報のJSON

	//default constructor 
	public StoneReceipt()
	{
		// Stays ePRODUCT_STONE001 when the product ID matches no entry in PRODUCT_ID_STONES,
		// because the lookup loops assign only on a match.
		m_StoneType = CommonDefine.EProductStoneType.ePRODUCT_STONE001;
		m_ProductIdentifier = string.Empty;
		m_Base64Receipt = string.Empty;
		m_PurchaseJson = null;
	}

	// プロパティ
	public CommonDefine.EProductStoneType stoneType
	{
		get{ return m_StoneType; }
		set{ m_StoneType = value; }
	}
	public string productIdentifier
	{
		get{ return m_ProductIdentifier; }
		set{ m_ProductIdentifier = value; }
	}
	public string base64Receipt
	{
		get{ return m_Base64Receipt; }
		set{ m_Base64Receipt = value; }
	}
	public string purchaseJson
	{
		get{ return m_PurchaseJson; }
		set{ m_PurchaseJson = value; }
	}

	//destructor
	~StoneReceipt()
	{
	}
}

public class StoneReceiptManager : MonoBehaviour
{
	private const string OBJECT_NAME = "stone_receipt_manager";
	
	private static StoneReceiptManager m_Instance = null;

	private List<StoneReceipt> m_StoneReceiptList;				// 購入時に取得できるタイミングがあるTransactionReceiptを保存するリスト

	// 処理

	/// 所持数取得
	public int GetReceiptCount()
	{
		return m_StoneReceiptList.Count;
	}

	/// インスタンス取得
	public static StoneReceiptManager Instance()
	{
		if( m_Instance == null )
		{
			// Returns null if no object has this name or it lacks the component; the result is
			// cached only once found, so later calls retry the search.
			GameObject go = GameObject.Find( OBJECT_NAME );
			if( go != null )
			{
				m_Instance = go.GetComponent<StoneReceiptManager>();
			}
		}
		return m_Instance;
	}

	/// アプリ終了時
	void OnApplicationQuit()
	{
		_SaveData();
	}

	/// 中断・再開
	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			_SaveData();
		}
	}

	/// 初期化
	void Awake()
	{
		m_StoneReceiptList = new List<StoneReceipt>();

		// 1回初期化する
		ResetData();
		_LoadData ();
	}

	/// インスタンス監視
	void Start ()
	{
		Instance ();
	}

	void Update()
	{
	}


	/// 1回初期化する
	public void ResetData()
	{
		m_StoneReceiptList.Clear();
	}

	/// ローカルセーブファイルから読み込む
	private void _LoadData()
	{
		// サイズ
		int moneyNum = McPrefs.GetInt("MoneyNum", 0);

		// Entries are keyed by index: with MoneyNum 2 this reads MoneyObjName0, MoneyInfo0 and
		// MoneyJson0, then the same keys ending in 1.
		for (int i = 0; i < moneyNum; i++) 
		{
			string objName = "MoneyObjName" + i;
			string info = "MoneyInfo" + i;
			string json = "MoneyJson" + i;

			StoneReceipt sr = new StoneReceipt();
			sr.productIdentifier = McPrefs.GetString(objName, string.Empty);
			sr.base64Receipt = McPrefs.GetString(info, string.Empty);
			sr.purchaseJson = McPrefs.GetString(json, string.Empty);
			for (int l = 0; l < CommonDefine.PRODUCT_ID_STONES.Length; ++l) {
				if (sr.productIdentifier.CompareTo(CommonDefine.PRODUCT_ID_STONES[l]) == 0) {
					// The cast relies on enum values following the array order; if an ID appears
					// twice, the last match wins.
					sr.stoneType = (CommonDefine.EProductStoneType)l;
				}
			}
			m_StoneReceiptList.Add(sr);
		}
	}

	/// ローカルセーブファイルに保存する
	private void _SaveData()
	{
		// サイズ
		int moneyNum = m_StoneReceiptList.Count;
		// Keys left from an earlier, longer save are not removed, but _LoadData reads only
		// MoneyNum entries, so they are ignored.
		McPrefs.SetInt("MoneyNum", moneyNum);

		for( int i = 0; i < moneyNum; ++i )
		{
			string objName = "MoneyObjName" + i;
			string info = "MoneyInfo" + i;
			string json = "MoneyJson" + i;
			
			McPrefs.SetString( objName, m_StoneReceiptList[i].productIdentifier );
			McPrefs.SetString( info, m_StoneReceiptList[i].base64Receipt );
			McPrefs.SetString( json, m_StoneReceiptList[i].purchaseJson );
		}
	}

	/// リストに文字列を追加
	public void AddStoneReceipt(string product, string receipt, string json = null)
	{
		StoneReceipt sr = new StoneReceipt();
		sr.productIdentifier = product;
		sr.base64Receipt = receipt;
		sr.purchaseJson = json;
		for (int l = 0; l < CommonDefine.PRODUCT_ID_STONES.Length; ++l) {
			if( product.CompareTo( CommonDefine.PRODUCT_ID_STONES[l] ) == 0 ) {
				sr.stoneType = (CommonDefine.EProductStoneType)l;
			}
		}
		m_StoneReceiptList.Add(sr);
	}
	
	/// リストから文字列を削除(渡された文字列になる間削除)
	public void DeleteStoneReceipt(string receipt)
	{
		if (m_StoneReceiptList.Count > 0)
		{
			for (int i = 0; i < m_StoneReceiptList.Count; ++i)
			{
				string strBase64Receipt = m_StoneReceiptList[i].base64Receipt;
				if (receipt.CompareTo(strBase64Receipt) == 0)
				{
					// Only the first entry with an equal receipt is removed; breaking here also
					// avoids skipping an element after RemoveAt shifts the list.
					m_StoneReceiptList.RemoveAt(i);
					break;
				}
			}
		}
	}
	
	/// リストの中に文字列はあるか
	public bool IsStockStoneReceipt()
	{
		return false;
	}

	/// リストから文字列を取得(productIDを指定することで対象の文字列を返す。null指定はリスト先頭)
	public StoneReceipt GetStockStoneReceipt(string productID = null)
	{
		if (m_StoneReceiptList.Count > 0)
		{
			//productID指定
			if(productID != null)
			{
				for (int i = 0; i < m_StoneReceiptList.Count; ++i)
				{
					string _productIdentifier = m_StoneReceiptList[i].productIdentifier;
					// Returns the first entry with an equal product ID, or falls through to null
					// when none matches.
					if (productID.CompareTo(_productIdentifier) == 0)
					{
						return m_StoneReceiptList[i];
					}
				}
			}
			//未指定
			else
			{
				return m_StoneReceiptList[0];
			}
		}
		
		return null;
	}
}
