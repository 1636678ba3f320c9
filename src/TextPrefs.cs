/*
 * Works as a key-value preference store with two modes. When McPrefs.m_McFlag is set, values live
 * XOR-scrambled in a static dictionary that is MessagePack-packed, chain-scrambled and written to
 * a file under the persistent data path; otherwise each call goes straight to Unity's PlayerPrefs.
 * In flag mode InitMcPrefs must run first, since it creates the dictionary and the path. Each
 * change sets a flag and resets a timer, and Update saves once changes have been idle for over
 * WAITTIME, so a burst of writes becomes one file write.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using MsgPack;
using UnityEngine;
using System;

public class TextPrefs : MonoBehaviour
{
	private const string			FILENAME	= "/CoinSagaText";
	private const int				MAGICN		= 90;
	private const float				WAITTIME	= 0.2f;
	
	private static Dictionary<string, byte[]>		m_Data;
	private static bool								m_Changed;
	private static float							m_Wtime;
	private static string							m_Path;
	
	public static void SetInt(string key,int val)
	{
		if(McPrefs.m_McFlag)
		{
			m_Data[key] = BitConverter.GetBytes(val);
			Scramble(m_Data[key]);
			Changed();
		}
		else
		{
			PlayerPrefs.SetInt(key,val);
		}
	}
	
	public static int GetInt(string key,int defval=0)
	{
		if(McPrefs.m_McFlag)
		{
			try
			{
				// A missing key, a store not yet created, or a value shorter than four bytes (e.g.
				// one written by SetString) throws inside the try and returns defval. Cloning
				// keeps the stored bytes scrambled.
				byte[]	b = (byte[])m_Data[key].Clone();
				Scramble(b);
				int	ret = BitConverter.ToInt32(b,0);
				b = null;
				return ret;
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
	
	public static void SetString(string key,string val)
	{
		if(McPrefs.m_McFlag)
		{
			// In flag mode null or empty values are ignored and any previous value stays, while
			// PlayerPrefs receives them as given.
			if(string.IsNullOrEmpty(val)==false)
			{
				m_Data[key] = Encoding.UTF8.GetBytes(val);
				Scramble(m_Data[key]);
				Changed();
			}
		}
		else
			PlayerPrefs.SetString(key,val);
	}
	
	public static string GetString(string key,string defval="")
	{
		if(McPrefs.m_McFlag)
		{
			try
			{
				byte[]	b = (byte[])m_Data[key].Clone();
				Scramble(b);
				string	ret = Encoding.UTF8.GetString(b);
				b = null;
				return ret;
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
		if(McPrefs.m_McFlag)
		{
			try
			{
				m_Data.Remove(key);
				Changed();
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
		if(McPrefs.m_McFlag)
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
		if(McPrefs.m_McFlag)
		{
			m_Data.Clear();
			Changed();
		}
		else
		{
			PlayerPrefs.DeleteAll();
		}
	}
	
	public static void Save()
	{
		if(McPrefs.m_McFlag)
		{
			Debug.Log("=========================== TEXT SAVE ===================================");
			try
			{
				// The finally block clears the changed flag even when writing fails, so a failed
				// save is not retried until the next change.
				WriteFile(m_Path, m_Data);
			}
			catch
			{
				Debug.LogError("TextFile Write Error");
			}
			finally
			{
				m_Changed = false;
				m_Wtime = 0.0f;
			}
			Debug.Log("=========================== TEXT SAVE END ===============================");
		}
	}
	
	/// <summary>
	/// Writes a store to its file, packed and scrambled; McPrefs keeps its file the same way.
	/// </summary>
	internal static void WriteFile(string path, Dictionary<string, byte[]> store)
	{
		ObjectPacker objptk = new ObjectPacker();
		byte[] data = objptk.Pack(store);
		SaveScramble(data);
		File.WriteAllBytes(path, data);
	}
	
	internal static Dictionary<string, byte[]> ReadFile(string path)
	{
		ObjectPacker objptk = new ObjectPacker();
		byte[] data = File.ReadAllBytes(path);
		LoadScramble(data);
		return objptk.Unpack<Dictionary<string, byte[]>>(data);
	}
	
	internal static void Scramble(byte[] data)
	{
		for(int i=0 ; i<data.Length ; ++i)
		{
			data[i] = (byte)(data[i] ^ MAGICN);
		}
	}
	
	/// <summary>
	/// Each byte is XORed with a key taken from the previous scrambled byte minus one, starting
	/// from MAGICN. E.g. plain bytes 0, 0 become 90 and then 0 ^ 89 = 89. LoadScramble can
	/// therefore rebuild each key from the scrambled data.
	/// </summary>
	private static void SaveScramble(byte[] data)
	{
		byte prev = MAGICN;
		for(int i=0 ; i<data.Length ; ++i)
		{
			data[i] = (byte)(data[i] ^ prev);
			prev = (byte)((data[i] - 1) & 0xFF);
		}
	}
	
	private static void LoadScramble(byte[] data)
	{
		byte prev = MAGICN;
		for(int i=0 ; i<data.Length ; ++i)
		{
			byte cur = (byte)((data[i] - 1) & 0xFF);
			data[i] = (byte)(data[i] ^ prev);
			prev = cur;
		}
	}
	
	private static void Changed()
	{
		m_Changed = true;
		m_Wtime = 0.0f;
	}
	
	public static void InitMcPrefs()
	{
		if(McPrefs.m_McFlag)
		{
			m_Data			= new Dictionary<string, byte[]>();
			m_Changed		= false;
			m_Wtime			= 0;
			m_Path			= Application.persistentDataPath + FILENAME;
			
			if(File.Exists(m_Path))
			{
				Debug.Log("=========================== TEXT LOAD ===================================");
				try
				{
					// On a read failure DeleteAll empties the store and marks it changed, so
					// Update soon overwrites the unreadable file with an empty store.
					m_Data				= ReadFile(m_Path);
				}
				catch
				{
					DeleteAll();
					Debug.LogError("TextFile Read Error");
				}
				Debug.Log("=========================== TEXT LOAD END ===============================");
			}
		}
	}
	
	void Update () 
	{
		if(McPrefs.m_McFlag)
		{
			if(m_Changed)
			{
				// Save runs on the first frame whose accumulated time exceeds WAITTIME, e.g. about
				// 14 frames after the last change at 60 fps.
				if(m_Wtime > WAITTIME)
				{
					Save();
				}
				m_Wtime += Time.deltaTime;
			}
		}
	}
}
