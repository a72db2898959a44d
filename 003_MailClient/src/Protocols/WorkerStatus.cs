using MailClient.Accounts;

namespace MailClient.Protocols;

/// <summary>The progress of one operation of an account (connecting, fetching, sending...).</summary>
public class WorkerStatus : IDisposable
{
	private string text = string.Empty;
	private int progress;

	public WorkerStatus(IAccount account)
	{
		Account = account;
	}

	public IAccount Account { get; }

	/// <summary>Raised when the text or progress changes and when the operation ends.</summary>
	public event EventHandler? Changed;

	public string Text
	{
		get => text;
		set
		{
			text = value ?? string.Empty;
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>Progress in percent, or -1 when unknown.</summary>
	public int Progress
	{
		get => progress;
		set
		{
			progress = value;
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	public bool Finished { get; private set; }

	public void Dispose()
	{
		if (Finished)
			return;
		Finished = true;
		Changed?.Invoke(this, EventArgs.Empty);
	}
}
