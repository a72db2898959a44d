using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.UI;
using MailClient.UI.Controls;

namespace MailClient.IM;

/// <summary>
/// The chat file transfers of all accounts: the accounts add their transfers here, and the chat
/// windows and the transfers window follow them through the manager's events (raised on the
/// thread the account reports on). Offers of files from others are passed on to the notifications.
/// </summary>
public class IMFileTransferManager
{
	private readonly object sync = new object();
	private readonly List<IMFileTransfer> transfers = new List<IMFileTransfer>();

	/// <summary>A transfer was added (started by the user or offered and accepted).</summary>
	public event EventHandler<FileTransferEventArgs>? TransferAdded;

	public event EventHandler<FileTransferProgressEventArgs>? TransferProgressChanged;

	public event EventHandler<FileTransferEventArgs>? TransferCompleted;

	public event EventHandler<FileTransferEventArgs>? TransferDeclined;

	public event EventHandler<FileTransferEventArgs>? TransferError;

	public event EventHandler<FileTransferEventArgs>? TransferCanceled;

	/// <summary>Someone offers a file; the notifications ask the user.</summary>
	public event EventHandler<FileTransferRequestEventArgs>? IncomingTransferRequested;

	/// <summary>The window answering an offer was shown (the sender is the window).</summary>
	public event EventHandler? IncomingFileFormShown;

	/// <summary>The transfers so far, oldest first.</summary>
	public IReadOnlyList<IMFileTransfer> GetFileTransfers()
	{
		lock (sync)
			return transfers.ToArray();
	}

	/// <summary>The transfer with the id, or null.</summary>
	public IMFileTransfer? GetFileTransfer(string id)
	{
		lock (sync)
			return transfers.FirstOrDefault(t => t.Id == id);
	}

	/// <summary>Records a new transfer of an account and tells the listeners.</summary>
	public IMFileTransfer AddTransfer(IIMAccount account, string name, string? fileName, long size, FileTransferDirection direction, string id, string description, string to, string? thread)
	{
		var transfer = new IMFileTransfer(account, name, fileName, size, direction, id, description, to, thread);
		transfer.ProgressChanged += (s, e) => TransferProgressChanged?.Invoke(this, e);
		transfer.Completed += (s, e) => TransferCompleted?.Invoke(this, new FileTransferEventArgs(transfer));
		transfer.Declined += (s, e) => TransferDeclined?.Invoke(this, new FileTransferEventArgs(transfer));
		transfer.ErrorOccurred += (s, e) => TransferError?.Invoke(this, new FileTransferEventArgs(transfer));
		transfer.Canceled += (s, e) => TransferCanceled?.Invoke(this, new FileTransferEventArgs(transfer));
		lock (sync)
			transfers.Add(transfer);
		TransferAdded?.Invoke(this, new FileTransferEventArgs(transfer));
		return transfer;
	}

	/// <summary>An account received an offer of a file.</summary>
	public void OnIncomingTransferRequested(FileTransferRequestEventArgs e) => IncomingTransferRequested?.Invoke(this, e);

	/// <summary>The window answering an offer was shown, so its tray notice is answered as well.</summary>
	public void OnIncomingFileFormShown(object form) => IncomingFileFormShown?.Invoke(form, EventArgs.Empty);

	/// <summary>The user accepted an offered file: the account that received the offer receives it into the path.</summary>
	public event EventHandler<IncomingFileAcceptedEventArgs>? IncomingFileAcceptedByUser;

	/// <summary>
	/// The user accepted an offered file (the offer's data as the account gave it) to be saved at
	/// the path; the account that received the offer is told to receive it.
	/// </summary>
	public void IncomingFileAccepted(IIMAccount account, string path, object data) => IncomingFileAcceptedByUser?.Invoke(this, new IncomingFileAcceptedEventArgs(account, path, data));
}
