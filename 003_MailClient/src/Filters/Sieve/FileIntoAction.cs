namespace MailClient.Filters.Sieve;

/// <summary>Files the message into a folder (Sieve fileinto); with Copy it stays where it was too.</summary>
public sealed class FileIntoAction : ISieveAction
{
	public FileIntoAction(string folderPath, bool copy)
	{
		FolderPath = folderPath;
		Copy = copy;
	}

	public string Command => "fileinto";

	public string FolderPath { get; }

	public bool Copy { get; }
}
