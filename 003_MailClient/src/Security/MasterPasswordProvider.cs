using System.Security.Cryptography;
using System.Text;

namespace MailClient.Security;

/// <summary>The hashes under which the startup password is kept (the current and the version 7 one).</summary>
public static class MasterPasswordProvider
{
	private const string Salt = "MailClient.StartupPassword";

	/// <summary>PBKDF2-SHA1 of the password with a fixed salt, as Base64.</summary>
	public static string GetPasswordHash(string password)
	{
		using var derive = new Rfc2898DeriveBytes(password ?? string.Empty, Encoding.UTF8.GetBytes(Salt), 10000);
		return Convert.ToBase64String(derive.GetBytes(32));
	}

	/// <summary>The hash of version 7: SHA-1 of the UTF-16 password as Base64.</summary>
	public static string GetV7PasswordHash(string password)
	{
		using var sha = SHA1.Create();
		return Convert.ToBase64String(sha.ComputeHash(Encoding.Unicode.GetBytes(password ?? string.Empty)));
	}
}
