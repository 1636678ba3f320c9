/*
 * Static helpers for platform requests. They cover a fixed platform name, argument packing into a
 * JSON array encoded as UTF-8 Base64, short random strings from a cryptographic generator,
 * DES-encrypted signatures of pipe-joined fields, and a compact local timestamp. Both signature
 * methods share the pipe separator and DESKey, and both hand the joined text to DESTool.MYDES.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class PlatformsUlti 
{
	public static string PlatformName {
		get {
			return "DJOY";
		}
	}
	
	public const string DESKey="CHANGEME";
	
	private const string patten="|";

	/// <summary>
	/// One generator is shared by all callers; SecureRange locks on it while filling its buffer.
	/// </summary>
	private static readonly RandomNumberGenerator secureRandom = new RNGCryptoServiceProvider();

	private static int SecureRange(int max) {
		byte[] buffer = new byte[4];
		lock (secureRandom) {
			secureRandom.GetBytes(buffer);
		}
		// Four random bytes are read as an unsigned int and reduced modulo max, which gives 0 to
		// max-1. max must be positive, because 0 throws DivideByZeroException.
		return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)max);
	}

	public static string ToTransData(params object[] args) {
		ArrayList list = new ArrayList();
		foreach (object var in args) {
			list.Add(var);
		}
		
		string trans = MiniJSON.jsonEncode(list);
		byte[] _temp = Encoding.UTF8.GetBytes(trans);
		// The arguments keep their call order in the JSON array, and the result is the Base64 of
		// its UTF-8 bytes.
		string _ret = Convert.ToBase64String(_temp);
		return _ret;
	}
	
	public static string Str4Random() {
		int msgLen = 4;
		string letter="abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
		string digit = "0123456789";
		string allTxt=letter+digit;
		System.Text.StringBuilder sb = new System.Text.StringBuilder(msgLen);
		for (int j = 0; j < msgLen; j++) {
			// Each of the four picks comes from the 62 letters and digits; only the first four
			// characters are returned.
			int i = SecureRange(allTxt.Length);
			char m = allTxt [i];
			sb.Append(m);
		}
		sb.Append(letter[SecureRange(letter.Length)]);
		sb.Append(digit[SecureRange(digit.Length)]);
		string str = sb.ToString().Substring(0, 4);
		return	str;
	}
	
	public static string DESSgin(string time) {
		
		string result;
		// Joined as prefix|PlatformName|time with the patten separator; the same key encrypts
		// every signature.
		string before="COINSAGA"+patten+PlatformName.ToString()+patten+time;
		
		DESTool.MYDES des=new DESTool.MYDES();
		result = des.Encrypt(before, DESKey);
		return result;
	}	
	
	public static string DESSginRegister(string username, string login_id, string platformid, string time) {
		
		string result;
		// The field order is username, login_id, platformid, time, separated by pipes.
		string before = username + patten + login_id
			+ patten + platformid.ToString() + patten + time;
		
		DESTool.MYDES des=new DESTool.MYDES();
		result=des.Encrypt(before, DESKey);
		return result;
	}
	
	public static string CurrentTime() {
		DateTime _date = DateTime.Now;
		string year = _date.Year.ToString();
		string month = _date.Month.ToString("00");
		string day = _date.Day.ToString("00");
		string hour = _date.Hour.ToString("00");
		string min = _date.Minute.ToString("00");
		// Has no separators: the year, then two-digit month, day, hour and minute of local time,
		// which is 12 characters for a four-digit year.
		string result = year + month + day + hour + min;
		return result;
	}
	
}
