using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES text encoding of the server protocol (request and reply bodies, reply headers) and of the
/// asset list: AES-CBC with PKCS7 padding, carried as Base64 text.
/// </summary>
public static class Encoder
{
	// 暗号化鍵(32byte)
	private const string Key = "AES_KEY_PLACEHOLDER_FOR_PROTOCOL";
	// 初期化ベクトル(16byte)
	private const string IV2 = "AES_IV2_PLACEHLD";

	// 通信用の暗号化
	public static string AesEncrypt2(string text)
	{
		using(Aes aes = Create(IV2)) {
			byte[] plain = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
		}
	}

	// 通信用の復号化(復号できない場合は空文字列)
	public static string AesDecrypt2(string text)
	{
		return AesDecrypt(text, IV2);
	}

	// 指定された初期化ベクトルでの復号化(復号できない場合は空文字列)
	public static string AesDecrypt(string text, string iv)
	{
		try {
			using(Aes aes = Create(iv)) {
				byte[] cipher = Convert.FromBase64String(text);
				return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
			}
		}
		catch(Exception e) when(e is FormatException || e is CryptographicException || e is ArgumentException) {
			return string.Empty;
		}
	}

	private static Aes Create(string iv)
	{
		Aes aes = Aes.Create();
		aes.Key = Encoding.ASCII.GetBytes(Key);
		aes.IV = Encoding.ASCII.GetBytes(iv);
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		return aes;
	}
}
