using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PlayLauncher.Utilities
{
	public static class Security
	{
		/// <summary>
		/// This static readonly byte array serves as the password for the key derivation used by the encryption utilities found in this class.
		/// </summary>
		static readonly byte[] IVa = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
		private static int byteKey = 16;

		/// <summary>
		/// Number of key bytes derived for the encryption.
		/// </summary>
		public static int ByteKey { get { return byteKey; }	set { byteKey = value; } }

		/// <summary>
		/// This extension method encrypts a standard string based on both the salt and the string that is passed to the method.
		/// </summary>
		/// <param name="text">This is the string to be encrypted.</param>
		/// <param name="salt">This is a salt string used as additional encryption keys.</param>
		/// <returns></returns>
		public static string Encrypt(this string text, string salt)
		{
			try
			{
				using (var aes = new AesManaged())
				{
					string _vector = Encoding.UTF8.GetString(IVa, 0, IVa.Length);
					byte[] _salt = Encoding.UTF8.GetBytes(salt);
					Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(_vector, _salt);
					aes.Key = rfc.GetBytes(ByteKey);
					aes.IV = aes.Key;

					using (var ms = new MemoryStream())
					{
						var cs = new CryptoStreamMode();
						cs = CryptoStreamMode.Write;
						using (var cryptoStream = new CryptoStream(ms, aes.CreateEncryptor(), cs))
						{
							var data = Encoding.UTF8.GetBytes(text);
							cryptoStream.Write(data, 0, data.Length);
							cryptoStream.FlushFinalBlock();
						}
						var bytes = ms.ToArray();

						var str = Convert.ToBase64String(bytes);
						return str;
					}
				}
			}
			catch { return string.Empty; }
		}

		/// <summary>
		/// This extension method decrypts a standard string based on both the salt and the string that is passed to the method.
		/// </summary>
		/// <param name="text">This is the encrypted string to be decrypted.</param>
		/// <param name="salt">This is salt used as additional encryption keys.</param>
		/// <returns></returns>
		public static string Decrypt(this string text, string salt)
		{
			try
			{
				using (var aes = new AesManaged())
				{
					string _vector = Encoding.UTF8.GetString(IVa, 0, IVa.Length);
					byte[] _salt = Encoding.UTF8.GetBytes(salt);
					Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(_vector, _salt);
					aes.Key = rfc.GetBytes(ByteKey);
					aes.IV = aes.Key;

					using (var ms = new MemoryStream())
					{
						var cs = new CryptoStreamMode();
						cs = CryptoStreamMode.Write;
						using (var cryptoStream = new CryptoStream(ms, aes.CreateDecryptor(), cs))
						{
							byte[] data = Convert.FromBase64String(text);
							cryptoStream.Write(data, 0, data.Length);
							cryptoStream.Flush();
						}
						var bytes = ms.ToArray();
						var str = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
						return str;
					}
				}
			}
			catch { return string.Empty; }
		}
	}
}
