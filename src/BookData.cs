/*
 * Keeps each card's collection state for every entry in the player's card database, stored in
 * McPrefs under keys built from the entry's position. The constructor only sizes the array, so
 * Load or Reset must run first; until then every entry reads as book ID 0 at eTYPE_NONE. A card-ID
 * lookup finds the card's book ID in the database list and then searches the params one by one.
 * Counting and navigation depend on the declaration order of EGetType.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class BookData
{
	
	/// <summary>
	/// Entry i describes database card i, because Load and Reset copy bookId by index, so both
	/// arrays must stay in the same order.
	/// </summary>
	private BookParam[]		m_BookParam;
	
	private DatabaseCard[]	m_DatabaseCardAll;
	
	public BookData()
	{
		m_DatabaseCardAll = DataManager.Instance().playerData.databaseCardAll;
		m_BookParam = new BookParam[m_DatabaseCardAll.Length];
	}

	public BookParam[] bookParam
	{
		set
		{
			this.m_BookParam = value;
		}
		get
		{
			return this.m_BookParam;
		}
	}
	
	public void Load()
	{
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			m_BookParam[i].bookId	= m_DatabaseCardAll[i].bookId;
			// Keys use the array position, e.g. entry 3 reads "BookCardGetType3". A missing key
			// gives eTYPE_NOT_FOUND, so cards never saved start as not yet found.
			m_BookParam[i].getType	= (EGetType)McPrefs.GetInt("BookCardGetType" + i.ToString(), (int)EGetType.eTYPE_NOT_FOUND);
			m_BookParam[i].isNew	= McPrefs.GetInt("BookCardNew" + i.ToString(), 0);
		}
	}
	
	public void Save()
	{
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			McPrefs.SetInt("BookCardGetType" + i.ToString(), (int)m_BookParam[i].getType);
			McPrefs.SetInt("BookCardNew" + i.ToString(), m_BookParam[i].isNew);
		}
	}
	
	public void Reset()
	{
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			m_BookParam[i].bookId	= m_DatabaseCardAll[i].bookId;
			m_BookParam[i].getType	= EGetType.eTYPE_NOT_FOUND;
			m_BookParam[i].isNew	= 0;
		}
	}
	
	/// <summary>
	/// The loop does not stop at a match, so the last database card with this cardId wins. With no
	/// match the result is a default struct with bookId 0.
	/// </summary>
	public BookParam GetBookParamByCardId(int cardId)
	{
		int getBookId = -1;
		BookParam bookParam = new BookParam();
		for(int i = 0; i < m_DatabaseCardAll.Length; i++)
		{
			if(m_DatabaseCardAll[i].cardId == cardId)
			{
				getBookId = m_DatabaseCardAll[i].bookId;
				bookParam = this.GetBookParamByBookID(getBookId);
			}
		}
		
		return bookParam;
	}
	
	public BookParam GetBookParamByBookID(int bookID)
	{
		int cnt = _GetParamIndexByBookID(bookID);
		if (cnt > -1)
		{
			return m_BookParam[cnt];
		}
		return new BookParam();
	}

	private int _GetParamIndexByBookID(int bookID)
	{
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			if(m_BookParam[i].bookId == bookID)
			{
				return i;
			}
		}
		return -1;
	}
	
	public int GetFoundCardNum()
	{
		int ret = 0;
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			if(m_BookParam[i].getType >= EGetType.eTYPE_FOUND)
			{
				ret++;
			}
		}
		return ret;
	}
	
	public int GetCardNum()
	{
		int ret = 0;
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			if(m_BookParam[i].getType >= EGetType.eTYPE_GET)
			{
				ret++;
			}
		}
		return ret;
	}
	
	public int GetMaxCardNum()
	{
		int ret = 0;
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			if(m_BookParam[i].getType == EGetType.eTYPE_LEVEL_MAX)
			{
				ret++;
			}
		}
		return ret;
	}
	
	public void SetGetTypeByCardId(int cardId, BookData.EGetType type, bool isSafe=true)
	{
		int bookId = GetBookParamByCardId(cardId).bookId;
		SetGetTypeByBookId(bookId, type, isSafe);
	}
	
	public void SetGetTypeByBookId(int bookId, BookData.EGetType type, bool isSafe=true)
	{
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			if(m_BookParam[i].bookId == bookId)
			{
				if(isSafe)
				{
					// With isSafe the state can only rise in enum order, e.g. a GET card stays GET
					// when FOUND is passed; pass false to lower it.
					if(m_BookParam[i].getType < type)
					{
						m_BookParam[i].getType = type;
					}
				}
				else
				{
					m_BookParam[i].getType = type;
				}
				break;
			}
		}
	}

	// 前の獲得可能カードIDを返す
	public int GetPrevEnableID(int bookID)
	{
		// Searches down from bookID-1 to 1, then wraps from the highest book ID down to bookID
		// itself, and returns the first ID at FOUND or above. E.g. with found IDs 2 and 5 and
		// bookID 2, the first pass checks only 1 and the second returns 5; -1 means none was
		// found.
		int num;

		// CheckCurrent
		for (int i = bookID - 1; i > 0; i--)
		{
			num = _GetParamIndexByBookID(i);
			if(num < 0)
			{
				continue;
			}

			if(m_BookParam[num].getType >= EGetType.eTYPE_FOUND)
			{
				return m_BookParam[num].bookId;
			}
		}

		// GoRoutine
		for (int i = GetMaxBookID(); i > bookID - 1; i--)
		{
			num = _GetParamIndexByBookID(i);
			if(num < 0)
			{
				continue;
			}
			if(m_BookParam[num].getType >= EGetType.eTYPE_FOUND)
			{
				return m_BookParam[num].bookId;
			}
		}
		return -1;
	}

	// 次の獲得可能カードIDを返す
	public int GetNextEnableID(int bookID)
	{
		// Works like GetPrevEnableID but upward: from bookID+1 to the highest ID, then from 1 up
		// to bookID itself. E.g. with found IDs 2 and 5 and bookID 5, it returns 2.
		int num;

		// CheckCurrent
		for (int i = bookID+1; i < GetMaxBookID()+1; i++)
		{
			num = _GetParamIndexByBookID(i);
			if(num < 0)
			{
				continue;
			}
			if(m_BookParam[num].getType >= EGetType.eTYPE_FOUND)
			{
				return m_BookParam[num].bookId;
			}
		}

		// GoRoutine
		for (int i = 1; i < bookID+1; i++)
		{
			num = _GetParamIndexByBookID(i);
			if(num < 0)
			{
				continue;
			}
			if(m_BookParam[num].getType >= EGetType.eTYPE_FOUND)
			{
				return m_BookParam[num].bookId;
			}
		}
		return -1;
	}
	
	public int GetMaxBookID()
	{
		int ret = 0;
		for(int i = 0; i < m_BookParam.Length; i++)
		{
			if(ret < m_BookParam[i].bookId)
			{
				ret = m_BookParam[i].bookId;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Comparisons above treat this order as progress, and Load and Save store these values as
	/// integers, so inserting a member between existing ones shifts both.
	/// </summary>
	public enum EGetType
	{
		eTYPE_NONE,              // 未知
		eTYPE_NOT_FOUND,         // 未発見(発見前)
		eTYPE_FOUND,             // 発見済み
		eTYPE_GET,               // 入手済み
		eTYPE_LEVEL_MAX,         // 入手済み(必要経験値MAX)
		
		eTYPE_NUM
	};
	
	/// <summary>
	/// 各カード情報
	/// </summary>
	public struct BookParam
	{
		/// <summary>
		/// カードID
		/// </summary>
		public int			bookId;
		/// <summary>
		/// カード獲得状態
		/// </summary>
		public EGetType		getType;
		/// <summary>
		/// カード新情報（0で新情報ではない、1以降数で新情報である）
		/// </summary>
		public int			isNew;
	}
	
}
