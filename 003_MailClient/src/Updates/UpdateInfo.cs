namespace MailClient.Updates;

/// <summary>The version offered by the update server and the files that make it up.</summary>
public class UpdateInfo
{
	public UpdateInfo(string version, List<UpdateFileItem> files)
	{
		Version = version;
		Files = files;
	}

	public string Version { get; }

	public List<UpdateFileItem> Files { get; }
}
