using MailClient.Accounts.IM;

namespace MailClient.UI;

/// <summary>
/// A chat file transfer was added, failed, was cancelled or declined.
/// </summary>
public class FileTransferEventArgs : EventArgs
{
	public FileTransferEventArgs(IMFileTransfer fileTransfer)
	{
		FileTransfer = fileTransfer;
	}

	public IMFileTransfer FileTransfer { get; }
}
