using System;
using System.Security.Cryptography;
using System.Text;

namespace GameSecurity
{
	/// <summary>
	/// AES text cipher for the save and the logs: Base64 of a random IV and the encrypted UTF-8 text.
	/// Decrypt throws on text that this cipher did not make: bad Base64, bad padding, or bytes that are not
	/// strict UTF-8, which catches most tampered blocks.
	/// </summary>
	public static class StringCipher
	{
		static readonly byte[] key = SHA256.HashData (Encoding.UTF8.GetBytes ("P6Save.StringCipher"));

		public static string Encrypt (string plainText)
		{
			using (Aes aes = Aes.Create ()) {
				aes.Key = key;
				aes.GenerateIV ();
				byte[] data = aes.EncryptCbc (Encoding.UTF8.GetBytes (plainText), aes.IV);
				byte[] all = new byte[aes.IV.Length + data.Length];
				aes.IV.CopyTo (all, 0);
				data.CopyTo (all, aes.IV.Length);
				return Convert.ToBase64String (all);
			}
		}

		public static string Decrypt (string cipherText)
		{
			byte[] all = Convert.FromBase64String (cipherText);
			using (Aes aes = Aes.Create ()) {
				aes.Key = key;
				byte[] iv = new byte[16];
				Array.Copy (all, iv, 16);
				byte[] data = new byte[all.Length - 16];
				Array.Copy (all, 16, data, 0, data.Length);
				return new UTF8Encoding (false, true).GetString (aes.DecryptCbc (data, iv));
			}
		}
	}
}
