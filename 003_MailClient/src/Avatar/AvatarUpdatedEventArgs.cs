namespace MailClient.Avatar;

/// <summary>A new avatar image was found for the addresses given.</summary>
public class AvatarUpdatedEventArgs : EventArgs
{
	private readonly byte[] image;

	public AvatarUpdatedEventArgs(IReadOnlyCollection<string> emails, byte[] image)
	{
		Emails = emails;
		this.image = image;
	}

	/// <summary>The e-mail addresses the avatar belongs to.</summary>
	public IReadOnlyCollection<string> Emails { get; }

	/// <summary>A new stream over the image data.</summary>
	public Stream AvatarImage => new MemoryStream(image, false);
}
