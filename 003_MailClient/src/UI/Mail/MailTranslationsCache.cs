using System.Security.Cryptography;
using System.Text;
using MailClient.Security;

namespace MailClient.UI.Mail;

/// <summary>The translations of messages kept between sessions, in a folder of the profile.</summary>
public static class MailTranslationsCache
{
	private static string? location;
	private static IMasterPasswordManager? masterPasswordManager;
	private static MailClient.Settings.Settings? settings;

	/// <summary>Sets the folder the translations are kept in (created when missing), with what protects and configures them.</summary>
	public static void Initialize(string cacheLocation, IMasterPasswordManager passwordManager, MailClient.Settings.Settings cacheSettings)
	{
		location = cacheLocation;
		masterPasswordManager = passwordManager;
		settings = cacheSettings;
		Directory.CreateDirectory(cacheLocation);
	}

	/// <summary>Forgets every kept translation.</summary>
	public static void ResetCache()
	{
		if (location == null || !Directory.Exists(location))
			return;
		foreach (string file in Directory.GetFiles(location))
		{
			try
			{
				File.Delete(file);
			}
			catch (IOException)
			{
			}
		}
	}

	/// <summary>The MD5 hash of the text (UTF-8) as lower-case hex, e.g. to name a profile's folder.</summary>
	public static string HashMD5(string text)
	{
		using var md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		var sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
			sb.Append(b.ToString("x2", System.Globalization.CultureInfo.InvariantCulture));
		return sb.ToString();
	}
}
