using MailClient.UI.Notifications;

namespace MailClient;

/// <summary>Someone offers a file over chat.</summary>
public class FileTransferRequestEventArgs : EventArgs
{
	public FileTransferRequestEventArgs(FileTransferInfo info)
	{
		Info = info;
	}

	public FileTransferInfo Info { get; }
}
