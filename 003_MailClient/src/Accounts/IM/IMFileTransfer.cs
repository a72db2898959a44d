using MailClient.UI.Controls;

namespace MailClient.Accounts.IM;

/// <summary>
/// A file sent or received over a chat account: what it is, how far it got, and how it ended
/// (completed, canceled, declined, failed). The account reports the progress; the user may stop it.
/// </summary>
public class IMFileTransfer
{
	/// <summary>How far a transfer got. Several names stand for one state (older and newer names).</summary>
	public enum FileTransferState
	{
		Preparing,
		Performing,
		Completed,
		Downloaded,
		Canceled,
		Declined,
		Error,
		/// <summary>The connection to the other side or the service could not be made.</summary>
		CouldNotConnect,
		NotStarted = Preparing,
		Started = Performing,
		Transfering = Performing,
		Complete = Completed,
		Halted = Canceled,
		ErrorOccurred = Error,
		GeneralError = Error,
		CanNotConnect = CouldNotConnect,
	}

	public IMFileTransfer(IIMAccount account, string name, string? fileName, long size, FileTransferDirection direction, string id, string description, string to, string? thread)
	{
		Account = account;
		Name = name;
		FileName = fileName;
		Size = size;
		Direction = direction;
		Id = id;
		Description = description;
		To = to;
		Thread = thread;
	}

	public IIMAccount Account { get; }

	/// <summary>The name of the file as the other side knows it.</summary>
	public string Name { get; }

	/// <summary>Where the file is on this computer.</summary>
	public string? FileName { get; set; }

	public long Size { get; }

	public long BytesReceived { get; private set; }

	public FileTransferDirection Direction { get; }

	public string Id { get; }

	public string Description { get; }

	/// <summary>The other side (its id on the service).</summary>
	public string To { get; }

	/// <summary>The thread of the conversation the file belongs to, or null.</summary>
	public string? Thread { get; }

	public FileTransferState State { get; private set; } = FileTransferState.Preparing;

	public Exception? Error { get; private set; }

	public int PercentCompleted => Size <= 0 ? 0 : (int)Math.Min(100, BytesReceived * 100 / Size);

	public event EventHandler<FileTransferProgressEventArgs>? ProgressChanged;

	public event EventHandler? Completed;

	public event EventHandler? Canceled;

	public event EventHandler? Declined;

	public event EventHandler? ErrorOccurred;

	/// <summary>Raised when the user stops the transfer; the account ends it then.</summary>
	public event EventHandler? StopRequested;

	public bool IsFinished => State is FileTransferState.Completed or FileTransferState.Downloaded or FileTransferState.Canceled or FileTransferState.Declined or FileTransferState.Error or FileTransferState.CouldNotConnect;

	/// <summary>Records how many bytes went through.</summary>
	public void ReportProgress(long bytes)
	{
		if (IsFinished)
			return;
		State = FileTransferState.Performing;
		BytesReceived = bytes;
		ProgressChanged?.Invoke(this, new FileTransferProgressEventArgs(this));
	}

	public void Complete(bool downloaded = false)
	{
		if (IsFinished)
			return;
		BytesReceived = Size;
		State = downloaded ? FileTransferState.Downloaded : FileTransferState.Completed;
		Completed?.Invoke(this, EventArgs.Empty);
	}

	public void Decline()
	{
		if (IsFinished)
			return;
		State = FileTransferState.Declined;
		Declined?.Invoke(this, EventArgs.Empty);
	}

	public void Fail(Exception error)
	{
		if (IsFinished)
			return;
		Error = error;
		State = error is System.Net.Sockets.SocketException || error.InnerException is System.Net.Sockets.SocketException ? FileTransferState.CouldNotConnect : FileTransferState.Error;
		ErrorOccurred?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>Stops the transfer (at the user's request).</summary>
	public void Stop()
	{
		if (IsFinished)
			return;
		StopRequested?.Invoke(this, EventArgs.Empty);
		State = FileTransferState.Canceled;
		Canceled?.Invoke(this, EventArgs.Empty);
	}
}
