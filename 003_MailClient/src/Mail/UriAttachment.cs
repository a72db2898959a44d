namespace MailClient.Mail;

/// <summary>A file the message links to on the web, fetched when opened.</summary>
public class UriAttachment : Attachment
{
	private readonly long size;
	private readonly string name;

	public UriAttachment(string uri, string name, long size)
	{
		Uri = uri;
		this.name = name;
		this.size = size;
	}

	/// <summary>The address of the file.</summary>
	public string Uri { get; }

	public override string? FileName => ToValidFileName(name);

	public override string? DisplayName => name;

	public override long Size => size;

	/// <summary>Downloads the file.</summary>
	public override Stream ContentStream
	{
		get
		{
			using var client = new HttpClient();
			var content = new MemoryStream(client.GetByteArrayAsync(Uri).GetAwaiter().GetResult());
			return content;
		}
	}
}
