namespace MailClient.UI.Forms;

/// <summary>
/// The picture of the "share with friends" window was loaded, or could not be.
/// </summary>
public class ShareWithFriendsLoadedEventArgs : EventArgs
{
	public ShareWithFriendsLoadedEventArgs(bool success)
	{
		Success = success;
	}

	public bool Success { get; }
}
