using System.Security.Cryptography;
using System.Text;

namespace MailClient.Security;

/// <summary>
/// AES-256 (CBC) encryption of strings with a key derived from a password (PBKDF2, random salt).
/// The result is Base64 of salt, IV and cipher text.
/// </summary>
public static class AESEncryptor
{
	private const int SaltSize = 16;
	private const int Iterations = 10000;

	public static string EncryptStringAES(string plainText, string sharedSecret)
	{
		byte[] salt = new byte[SaltSize];
		using (var random = RandomNumberGenerator.Create())
			random.GetBytes(salt);
		using var aes = Aes.Create();
		using (var derive = new Rfc2898DeriveBytes(sharedSecret, salt, Iterations))
			aes.Key = derive.GetBytes(32);
		aes.GenerateIV();
		using var output = new MemoryStream();
		output.Write(salt, 0, salt.Length);
		output.Write(aes.IV, 0, aes.IV.Length);
		using (var encryptor = aes.CreateEncryptor())
		using (var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
		{
			byte[] data = Encoding.UTF8.GetBytes(plainText);
			crypto.Write(data, 0, data.Length);
			crypto.FlushFinalBlock();
			return Convert.ToBase64String(output.ToArray());
		}
	}

	/// <exception cref="CryptographicException">The key is wrong or the text was not made by <see cref="EncryptStringAES"/>.</exception>
	public static string DecryptStringAES(string cipherText, string sharedSecret)
	{
		byte[] data;
		try
		{
			data = Convert.FromBase64String(cipherText);
		}
		catch (FormatException ex)
		{
			throw new CryptographicException(ex.Message, ex);
		}
		using var aes = Aes.Create();
		int ivSize = aes.BlockSize / 8;
		if (data.Length < SaltSize + ivSize)
			throw new CryptographicException("Cipher text too short.");
		byte[] salt = new byte[SaltSize];
		byte[] iv = new byte[ivSize];
		Buffer.BlockCopy(data, 0, salt, 0, SaltSize);
		Buffer.BlockCopy(data, SaltSize, iv, 0, ivSize);
		using (var derive = new Rfc2898DeriveBytes(sharedSecret, salt, Iterations))
			aes.Key = derive.GetBytes(32);
		aes.IV = iv;
		using var decryptor = aes.CreateDecryptor();
		byte[] plain = decryptor.TransformFinalBlock(data, SaltSize + ivSize, data.Length - SaltSize - ivSize);
		return Encoding.UTF8.GetString(plain);
	}
}
