/*
 * Encrypts and decrypts byte data with Rijndael at a 256-bit block size, using a key held in a
 * field, and converts between bytes, hex text, ints and strings. EncodeInt and DecodeInt use an IV
 * made once per instance, so they only round-trip within the same Crypt object. The network
 * methods take the IV from the caller instead. Encoding turns ints into decimal ASCII and strings
 * into UTF-16 bytes before encrypting to hex, and decoding reverses each step. GetMd5Hash is a
 * separate lowercase hex digest of UTF-8 text.
 */
using System;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Cryptography;

using System.Runtime.CompilerServices;

public class Crypt
{
  private byte[] _IV;
  private byte[] _key = Encoding.ASCII.GetBytes("YOUR_32_BYTE_AES_KEY_HERE_000000");

  public Crypt()
  {
    this.Initialize();
  }

  /// <summary>
  /// 初期化
  /// </summary>
  private void Initialize()
  {
    RijndaelManaged rijndael = new RijndaelManaged();
    // A 256-bit block makes the generated IV 32 bytes, matching the block size that Encrypt and
    // Decrypt set.
    rijndael.BlockSize = 256;
    rijndael.GenerateIV();
    _IV = rijndael.IV;
  }


  /// <summary>
  /// 暗号化
  /// </summary>
  public byte[] EncodeInt(int num)
  {
    // Encrypts the int's raw four BitConverter bytes, not decimal text as EncodeForNetwork does.
    byte[] encoded = Encrypt(BitConverter.GetBytes(num), _IV);
    return encoded;
  }

  /// <summary>
  /// 復号化
  /// </summary>
  public int DecodeInt(byte[] source)
  {
    int decoded = BitConverter.ToInt32(Decrypt(source, _IV), 0);
    return decoded;
  }

  /// <summary>
  /// 暗号化
  /// </summary>
  private byte[] Encrypt(byte[] source, byte[] IV)
  {
    // RijndaelManagedオブジェクトを作成
    RijndaelManaged rijndael = new RijndaelManaged();
    rijndael.BlockSize = 256;

    byte[] encoded;
    MemoryStream memoryStream = new MemoryStream();
    using (CryptoStream cryptStream = new CryptoStream(memoryStream,
                                                        rijndael.CreateEncryptor(_key, IV),
                                                        CryptoStreamMode.Write))
    {
      //書き込む
      cryptStream.Write(source, 0, source.Length);
      // Flushes the final padded block before the buffer is read; without it the last block is
      // missing from the result.
      cryptStream.FlushFinalBlock();
      encoded = memoryStream.ToArray();
    }
    return encoded;
  }

  /// <summary>
  /// 復号化
  /// </summary>
  private byte[] Decrypt(byte[] source, byte[] IV)
  {
    // RijndaelManagedオブジェクトを作成
    RijndaelManaged rijndael = new RijndaelManaged();
    rijndael.BlockSize = 256;

    byte[] decoded;
    MemoryStream memoryStream = new MemoryStream();
    try
    {
      using (CryptoStream cryptStream = new CryptoStream(memoryStream,
                                                          rijndael.CreateDecryptor(_key, IV),
                                                          CryptoStreamMode.Write))
      {
        //書き込む
        cryptStream.Write(source, 0, source.Length);
        cryptStream.FlushFinalBlock();
        decoded = memoryStream.ToArray();
      }
    }
    catch(Exception)
    {
      // Any decryption failure, such as a wrong key, IV or padding, yields null instead of an
      // exception.
      decoded = null;
    }
    return decoded;
  }

  /// <summary>
  /// 新しいIVを返す
  /// </summary>
  public byte[] GetNewIV()
  {
	RijndaelManaged rijndael = new RijndaelManaged();
	rijndael.BlockSize = 256;
	rijndael.GenerateIV();
	return rijndael.IV;
  }

  /// <summary>
  /// 暗号化
  /// </summary>
  public string EncodeForNetwork(byte[] bSource, byte[] bIV)
  {
	byte[] bEncoded = Encrypt(bSource, bIV);
	return ToHexString(bEncoded);
  }
  public string EncodeForNetwork(int source, byte[] bIV)
  {
	byte[] bSource = FromInt(source);
	return EncodeForNetwork(bSource, bIV);
  }
  public string EncodeForNetwork(string source, byte[] bIV)
  {
	byte[] bSource = Encoding.Unicode.GetBytes(source);
	return EncodeForNetwork(bSource, bIV);
  }

  /// <summary>
  /// 復号化
  /// </summary>
  public byte[] DecodeToByteArrayForNetwork(string source, string IV)
  {
	byte[] bSource = FromHexString(source);
	byte[] bIV = FromHexString(IV);
	byte[] bDecoded = Decrypt(bSource, bIV);
	return bDecoded;
  }

  public int DecodeToIntForNetwork(string source, string IV)
  {
	byte[] bDecoded = DecodeToByteArrayForNetwork(source, IV);
	return ToInt(bDecoded);
  }

  public string DecodeToStringForNetwork(string source, string IV)
  {
	byte[] bDecoded = DecodeToByteArrayForNetwork(source, IV);
	return Encoding.Unicode.GetString(bDecoded);
  }

  /// <summary>
  /// バイト列⇔Int、String変換用
  /// </summary>
  public static string ToHexString(byte[] bytes)
  {
	  StringBuilder sb = new StringBuilder(bytes.Length * 2);
	  foreach (byte b in bytes)
	  {
		  // Pads single-digit bytes so each byte becomes two lowercase hex characters, for example
		  // 10 becomes "0a".
		  if (b < 16)
		  {
			  sb.Append('0');
		  }
		  sb.Append(Convert.ToString(b, 16));
	  }
	  return sb.ToString();
  }

  public static byte[] FromHexString(string str)
  {
	// Reads two characters per byte; an odd trailing character is ignored, so "abc" gives one
	// byte.
	int length = (str.Length / 2);
	byte[] arrayByte = new byte[length];

	int index = 0;
	for (int i = 0; i < length; i++)
	{
	  arrayByte[i] = Convert.ToByte(str.Substring(index, 2), 16);
	  index += 2;
	}
	return arrayByte;
  }

  public static int ToInt(byte[] bytes)
  {
	string num_string = Encoding.ASCII.GetString(bytes);
	int num = 0;
	// If the text is not a valid int, TryParse leaves num at 0, so 0 is returned.
	Int32.TryParse(num_string, out num);
	return num;
  }

  public static byte[] FromInt(int num)
  {
	// For example, 42 becomes the ASCII bytes of "42", the form that ToInt parses back.
	return Encoding.ASCII.GetBytes(num.ToString());
  }

  public static string GetMd5Hash(string input)
  {
	MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
	byte[] equivalent = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
	StringBuilder returnString = new StringBuilder();
	for(int i = 0 ; i < equivalent.Length; i++)
	  returnString.Append(equivalent[i].ToString("x2"));
	return returnString.ToString();
  }
}
