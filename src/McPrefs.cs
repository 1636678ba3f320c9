using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;

/// <summary>
/// The game's save store. It works as TextPrefs does, with its own dictionary and file: when
/// m_McFlag is set, values live in m_Data and the file; otherwise calls pass straight to
/// PlayerPrefs. Values and the file use TextPrefs' scrambles. InitMcPrefs must run first, or
/// m_Data is null.
/// </summary>
public class McPrefs : MonoBehaviour
{
	private const string			FILENAME	= "/McPrefsData";
	private const float				WAITTIME	= 0.2f;
	
	/// <summary>
	/// Switches both McPrefs and TextPrefs between the file store and PlayerPrefs.
	/// </summary>
	public static bool									m_McFlag	= true;
	
	private static Dictionary<string, byte[]>		m_Data;
	private static bool								m_Changed;
	private static float							m_Wtime;
	private static string							m_Path;
	
	public static void SetInt(string key,int val)
	{
		if(m_McFlag)
		{
			_SetBytes(key, BitConverter.GetBytes(val));
		}
		else
		{
			PlayerPrefs.SetInt(key,val);
		}
	}
	
	public static int GetInt(string key,int defval=0)
	{
		if(m_McFlag)
		{
			try
			{
				// A missing key, or fewer than 4 bytes, throws and gives defval.
				return BitConverter.ToInt32(_GetBytes(key),0);
			}
			catch
			{
				return defval;
			}
		}
		else
		{
			return PlayerPrefs.GetInt(key,defval);
		}
	}
	
	public static void SetFloat(string key,float val)
	{
		if(m_McFlag)
		{
			_SetBytes(key, BitConverter.GetBytes(val));
		}
		else
		{
			PlayerPrefs.SetFloat(key,val);
		}
	}
	
	public static float GetFloat(string key,float defval=0f)
	{
		if(m_McFlag)
		{
			try
			{
				return BitConverter.ToSingle(_GetBytes(key),0);
			}
			catch
			{
				return defval;
			}
		}
		else
		{
			return PlayerPrefs.GetFloat(key,defval);
		}
	}
	
	public static void SetString(string key,string val)
	{
		if(m_McFlag)
		{
			// As in TextPrefs, null or empty strings are not stored in this mode, so an earlier
			// value for the key stays.
			if(string.IsNullOrEmpty(val)==false)
			{
				_SetBytes(key, Encoding.UTF8.GetBytes(val));
			}
		}
		else
			PlayerPrefs.SetString(key,val);
	}
	
	public static string GetString(string key,string defval="")
	{
		if(m_McFlag)
		{
			try
			{
				return Encoding.UTF8.GetString(_GetBytes(key));
			}
			catch
			{
				return defval;
			}
		}
		else
		{
			return PlayerPrefs.GetString(key,defval);
		}
	}
	
	public static void DeleteKey(string key)
	{
		if(m_McFlag)
		{
			try
			{
				m_Data.Remove(key);
				_Changed();
			}
			catch
			{
				Debug.LogError("DeleteKey Error : " + key);
			}
		}
		else
		{
			PlayerPrefs.DeleteKey(key);
		}
	}
	
	public static bool HasKey(string key)
	{
		if(m_McFlag)
		{
			try
			{
				return m_Data.ContainsKey(key);
			}
			catch
			{
				return false;
			}
		}
		else
		{
			return PlayerPrefs.HasKey(key);
		}
	}
	
	public static void DeleteAll()
	{
		if(m_McFlag)
		{
			m_Data.Clear();
			_Changed();
		}
		else
		{
			PlayerPrefs.DeleteAll();
		}
	}
	
	public static void Save()
	{
		if(m_McFlag)
		{
			try
			{
				TextPrefs.WriteFile(m_Path, m_Data);
			}
			catch
			{
				Debug.LogError("SaveFile Write Error");
			}
			finally
			{
				// Cleared even if the write failed, so a failed save is not retried until the
				// next change.
				m_Changed = false;
				m_Wtime = 0.0f;
			}
		}
	}
	
	public static void InitMcPrefs()
	{
		if(m_McFlag)
		{
			m_Data			= new Dictionary<string, byte[]>();
			m_Changed		= false;
			m_Wtime			= 0;
			m_Path			= Application.persistentDataPath + FILENAME;
			
			if(File.Exists(m_Path))
			{
				try
				{
					m_Data				= TextPrefs.ReadFile(m_Path);
				}
				catch
				{
					// An unreadable file is dropped, leaving an empty store that is saved again on
					// a later frame.
					DeleteAll();
					Debug.LogError("SaveFile Read Error");
				}
			}
		}
	}
	
	/// <summary>
	/// Each stored value is kept scrambled; a copy is unscrambled for reading.
	/// </summary>
	private static void _SetBytes(string key, byte[] val)
	{
		TextPrefs.Scramble(val);
		m_Data[key] = val;
		_Changed();
	}
	
	private static byte[] _GetBytes(string key)
	{
		byte[] b = (byte[])m_Data[key].Clone();
		TextPrefs.Scramble(b);
		return b;
	}
	
	private static void _Changed()
	{
		m_Changed = true;
		// Resetting the timer pushes the save back, so a burst of changes ends in one write.
		m_Wtime = 0.0f;
	}
	
	void Update () 
	{
		if(m_McFlag)
		{
			if(m_Changed)
			{
				// The save runs once more than WAITTIME (0.2 s) has passed since the last change.
				if(m_Wtime > WAITTIME)
				{
					Save();
				}
				m_Wtime += Time.deltaTime;
			}
		}
	}
}
