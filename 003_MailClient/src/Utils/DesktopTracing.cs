
/*
 * Builds paths for per-account protocol log files under a logging directory taken from settings,
 * which defaults to a Logs folder in the data store location.
 */
namespace MailClient.Utils;

class DesktopTracing
{
	public static string DefaultLogPath => Path.Combine(Program.DataStore.Location, "Logs");
	public static string LogPath => Program.Settings.GetLoggingDirectory(DefaultLogPath);

	public static string? GetProtocolFilename(string accountName, string protocolName)
	{
		var logDirectory = GetLogDirectory();
		return GetProtocolFilename(accountName, protocolName, logDirectory, false);
	}

	public static string? GetLogDirectory()
	{
		if (Program.DataStore == null)
		{
			return null;
		}
		var defaultLogDirectory = Path.Combine(Program.DataStore.Location, "Logs");
		return Program.Settings.GetLoggingDirectory(defaultLogDirectory);
	}

	static object protocolFilenameLock = new();

	public static string? GetProtocolFilename(string accountName, string protocolName, string? logDirectory, bool createDirectory)
	{
		// Auth protocol logs are produced only when the LogAuth setting is on; otherwise null
		// tells the caller not to log.
		if (protocolName.Equals("Auth", StringComparison.OrdinalIgnoreCase) &&
			!Program.Settings.GetDynamicKeyBoolValue("LogAuth", false))
		{
			return null;
		}

		if (Path.GetDirectoryName(logDirectory) != null && createDirectory)
		{
			Directory.CreateDirectory(logDirectory!);
		}

		var number = string.Empty;
		var index = 1;
		// Tries names until one does not exist. The first has no suffix, then the account name is
		// followed by (2), (3) and so on, each stamped with the current second.
		while(true)
		{
			var fileName = PathUtils.CreateValidFilename
				($"{DateTime.Now:yyyy-MM-dd_HH-mm-ss} {accountName}{number} {protocolName}.log")
					.Replace("  ", " ");
			var filePath = Path.Combine(logDirectory!, fileName);

			lock(protocolFilenameLock)
			{ 
				if(!File.Exists(filePath))
				{
					return filePath;
				}
			}

			index++;
			number = $"({index})";
		}
	}
}
