using MailClient.Accounts.IM;

namespace MailClient.UI.Controls;

/// <summary>
/// A chat file transfer made progress (or changed state).
/// </summary>
public class FileTransferProgressEventArgs : EventArgs
{
	public FileTransferProgressEventArgs(IMFileTransfer fileTransfer)
	{
		FileTransfer = fileTransfer;
	}

	public IMFileTransfer FileTransfer { get; }
}
