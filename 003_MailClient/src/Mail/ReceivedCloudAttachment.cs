using MailClient.Attachments.CloudAttachment;

namespace MailClient.Mail;

/// <summary>A cloud link that came with a received message.</summary>
public class ReceivedCloudAttachment : Attachment
{
	public ReceivedCloudAttachment(SentSharedLink sharedLink)
	{
		SharedLink = sharedLink;
	}

	public SentSharedLink SharedLink { get; }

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
