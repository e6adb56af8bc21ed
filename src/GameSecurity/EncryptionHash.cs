using System.Security.Cryptography;
using System.Text;

namespace GameSecurity
{
	public static class EncryptionHash
	{
		/// <summary>
		/// The MD5 digest of the UTF-8 text, as lower-case hex.
		/// </summary>
		public static string Md5Sum (string text)
		{
			return System.Convert.ToHexString (MD5.HashData (Encoding.UTF8.GetBytes (text))).ToLowerInvariant ();
		}
	}
}
