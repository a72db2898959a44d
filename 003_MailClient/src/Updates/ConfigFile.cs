using System.Security.Cryptography;

namespace MailClient.Updates;

/// <summary>A configuration file (providers list, classification rules...) that the update server offers.</summary>
public class ConfigFile
{
	public ConfigFile(string name, string url, string checksum, DateTime date, string? version)
	{
		Name = name;
		Url = url;
		Checksum = checksum;
		Date = date;
		Version = version;
	}

	public string Name { get; }

	public string Url { get; }

	/// <summary>SHA-256 of the file as hexadecimal digits.</summary>
	public string Checksum { get; }

	public DateTime Date { get; }

	public string? Version { get; }

	public static string ComputeChecksum(string path)
	{
		using var stream = File.OpenRead(path);
		using var sha = SHA256.Create();
		return string.Concat(sha.ComputeHash(stream).Select(b => b.ToString("x2")));
	}
}
