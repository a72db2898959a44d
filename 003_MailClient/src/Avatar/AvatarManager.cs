namespace MailClient.Avatar;

public class AvatarManager
{
	/// <summary>
	/// Raised when the picture of addresses was found or changed (the update carries it).
	/// </summary>
	public event EventHandler<AvatarUpdatedEventArgs>? AvatarUpdated;
}
