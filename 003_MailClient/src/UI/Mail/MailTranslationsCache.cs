using System.Security.Cryptography;
using System.Text;

namespace MailClient.UI.Mail;

public static class MailTranslationsCache
{
	/// <summary>The MD5 hash of the text (UTF-8) in hexadecimal, as cache entries are named by it.</summary>
	public static string HashMD5(string text)
	{
		using var md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		var sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
