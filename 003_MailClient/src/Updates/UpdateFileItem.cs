namespace MailClient.Updates;

/// <summary>One file of an update: where to download it, where it goes and what changed.</summary>
public class UpdateFileItem
{
	public UpdateFileItem(int showOrder, Version version, int size, string url, string fileName, List<VersionHistoryItem> versionHistory, Version currentVersion, string temporaryFileName)
	{
		ShowOrder = showOrder;
		Version = version;
		Size = size;
		Url = url;
		FileName = fileName;
		VersionHistory = versionHistory;
		CurrentVersion = currentVersion;
		TemporaryFileName = temporaryFileName;
	}

	public int ShowOrder { get; }

	/// <summary>The version offered.</summary>
	public Version Version { get; }

	public int Size { get; }

	public string Url { get; }

	/// <summary>Where the file is installed.</summary>
	public string FileName { get; }

	public List<VersionHistoryItem> VersionHistory { get; }

	/// <summary>The version installed now.</summary>
	public Version CurrentVersion { get; }

	/// <summary>Where the download is kept until it is installed.</summary>
	public string TemporaryFileName { get; }
}
