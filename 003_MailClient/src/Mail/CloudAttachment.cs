using MailClient.Attachments.CloudAttachment;

namespace MailClient.Mail;

/// <summary>A file the user put on a cloud storage, sent as a shared link.</summary>
public class CloudAttachment : Attachment
{
	public CloudAttachment(SharedLink sharedLink)
	{
		SharedLink = sharedLink;
	}

	public SharedLink SharedLink { get; set; }

	public override string? FileName => ToValidFileName(SharedLink.Filename);

	public override string? DisplayName => SharedLink.Filename;

	/// <summary>Downloads the file through its link.</summary>
	public override Stream ContentStream
	{
		get
		{
			using var client = new HttpClient();
			return new MemoryStream(client.GetByteArrayAsync(SharedLink.Link).GetAwaiter().GetResult());
		}
	}
}
