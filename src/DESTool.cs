using System.Security.Cryptography;
using System.Text;

namespace DESTool
{
	/// <summary>
	/// DES signing of the platform login strings. The caller gives the 8 character key, which is
	/// also the IV (CBC, PKCS7); the result is the cipher text as upper-case hex.
	/// </summary>
	public class MYDES
	{
		public string Encrypt(string text, string key)
		{
			byte[] keyBytes = Encoding.ASCII.GetBytes(key);
			byte[] input = Encoding.UTF8.GetBytes(text);
			using(DESCryptoServiceProvider des = new DESCryptoServiceProvider())
			{
				des.Key = keyBytes;
				des.IV = keyBytes;
				using(ICryptoTransform enc = des.CreateEncryptor())
				{
					byte[] output = enc.TransformFinalBlock(input, 0, input.Length);
					StringBuilder sb = new StringBuilder(output.Length * 2);
					for(int i = 0; i < output.Length; ++i)
					{
						sb.Append(output[i].ToString("X2"));
					}
					return sb.ToString();
				}
			}
		}
	}
}
