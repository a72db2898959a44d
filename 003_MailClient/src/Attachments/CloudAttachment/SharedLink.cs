namespace MailClient.Attachments.CloudAttachment;

/// <summary>A file shared from a cloud storage account through a link, as the provider reports it.</summary>
public class SharedLink
{
	public SharedLink(string configurationUid, string filename, Uri link, string? fullFilePath = null,
		DateTime? expirationDate = null, bool passwordProtected = false, bool canEdit = false)
	{
		ConfigurationUid = configurationUid;
		Filename = filename;
		Link = link;
		FullFilePath = fullFilePath;
		ExpirationDate = expirationDate;
		PasswordProtected = passwordProtected;
		CanEdit = canEdit;
	}

	/// <summary>The cloud storage account the file is in.</summary>
	public string ConfigurationUid { get; }

	public string Filename { get; }

	public Uri Link { get; }

	/// <summary>The path of the file within the cloud storage.</summary>
	public string? FullFilePath { get; }

	public DateTime? ExpirationDate { get; set; }

	public bool PasswordProtected { get; set; }

	/// <summary>Whether people with the link may change the file.</summary>
	public bool CanEdit { get; set; }

	/// <summary>Why the provider's last operation on the link failed; null or empty when it did not.</summary>
	public string? LastErrorMessage { get; set; }
}
