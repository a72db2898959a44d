/*
 * A single shared object that the status bar reads: the online flag, the running account
 * operations, the reported errors with their account, and a log of timestamped lines. Operations
 * enter through CreateWorkerStatus and leave when their WorkerStatus reports Finished. Going from
 * no operation to some raises SendingReceiving, and going back to none raises
 * SendingReceivingFinished, but only between Initialize and Deactivate. ReportException adds
 * errors and HideErrors removes them, and each change raises ErrorsChanged. One lock guards the
 * three lists, and the readers hand out copies.
 */
using System.Windows.Forms;
using MailClient.Protocols;
using MailClient.UI.Forms;

namespace MailClient.Accounts;

/// <summary>
/// What the status bar shows: the online state, the account operations running, the errors
/// reported and a log of actions.
/// </summary>
public sealed class GUIStatus
{
	/// <summary>
	/// Guards errors, operations and log; every event is raised after the lock is released.
	/// </summary>
	private readonly object sync = new object();
	/// <summary>
	/// Account stays null unless the exception is an AuthorizationRequiredException, so HideErrors
	/// for an account never removes errors reported without one.
	/// </summary>
	private readonly List<(IAccount? Account, Exception Error)> errors = new List<(IAccount?, Exception)>();
	private readonly List<WorkerStatus> operations = new List<WorkerStatus>();
	private readonly List<string> log = new List<string>();
	/// <summary>
	/// Gates only the two sending/receiving events; operations are tracked whatever its value.
	/// </summary>
	private bool active;

	private GUIStatus()
	{
	}

	/// <summary>
	/// The constructor is private, so every caller shares this one instance.
	/// </summary>
	public static GUIStatus Instance { get; } = new GUIStatus();

	public event EventHandler<ErrorsChangedEventArgs>? ErrorsChanged;

	/// <summary>Raised when the first operation starts.</summary>
	public event EventHandler? SendingReceiving;

	/// <summary>Raised when the last operation ends.</summary>
	public event EventHandler? SendingReceivingFinished;

	public bool Online { get; private set; } = true;

	/// <summary>The lines of the action log, oldest first.</summary>
	public IReadOnlyList<string> Log
	{
		get
		{
			lock (sync)
				return log.ToList();
		}
	}

	public IReadOnlyList<(IAccount? Account, Exception Error)> Errors
	{
		get
		{
			lock (sync)
				return errors.ToList();
		}
	}

	public void Initialize()
	{
		active = true;
	}

	public void Deactivate()
	{
		active = false;
		lock (sync)
			operations.Clear();
	}

	public void SetOnlineState(bool online)
	{
		Online = online;
	}

	public void AddLogAction(string action, string detail)
	{
		lock (sync)
		{
			log.Add(string.Format("{0:G} {1}: {2}", DateTime.Now, action, detail));
			// Keeps at most 1000 lines here: adding the 1001st drops the oldest.
			if (log.Count > 1000)
				log.RemoveAt(0);
		}
	}

	public WorkerStatus CreateWorkerStatus(IAccount account)
	{
		var status = new WorkerStatus(account);
		bool first;
		lock (sync)
		{
			// Read in the same lock as the Add, so of calls racing on an empty list only one sees
			// Count 0 and raises SendingReceiving.
			first = operations.Count == 0;
			operations.Add(status);
		}
		// WorkerStatus_Changed removes this handler again once the status reports Finished.
		status.Changed += WorkerStatus_Changed;
		if (first && active)
			SendingReceiving?.Invoke(this, EventArgs.Empty);
		return status;
	}

	private void WorkerStatus_Changed(object? sender, EventArgs e)
	{
		if (sender is not WorkerStatus { Finished: true } status)
			return;
		status.Changed -= WorkerStatus_Changed;
		bool last;
		lock (sync)
			last = operations.Remove(status) && operations.Count == 0;
		if (last && active)
			SendingReceivingFinished?.Invoke(this, EventArgs.Empty);
	}

	public void ReportException(Exception exception)
	{
		IAccount? account = (exception as AuthorizationRequiredException)?.Account;
		int oldCount, newCount;
		lock (sync)
		{
			oldCount = errors.Count;
			errors.Add((account, exception));
			newCount = errors.Count;
			log.Add(string.Format("{0:G} {1}", DateTime.Now, exception.Message));
		}
		RaiseErrorsChanged(oldCount, newCount);
	}

	/// <summary>Forgets the errors of the account (of one type only when given).</summary>
	public void HideErrors(IAccount account, Type? errorType = null, object? notification = null)
	{
		int oldCount, newCount;
		lock (sync)
		{
			oldCount = errors.Count;
			// With errorType null every error of the account goes; otherwise only those whose
			// exception is of that type or derives from it.
			errors.RemoveAll(e => e.Account == account && (errorType == null || errorType.IsInstanceOfType(e.Error)));
			newCount = errors.Count;
		}
		if (oldCount != newCount)
			RaiseErrorsChanged(oldCount, newCount);
	}

	public void ShowErrors()
	{
		// Errors returns a copy, so the message box is built and shown without holding the lock.
		var current = Errors;
		string text = current.Count == 0
			? "No errors."
			: string.Join(Environment.NewLine, current.Select(e => (e.Account != null ? e.Account.Configuration.AccountName + ": " : string.Empty) + e.Error.Message));
		MessageBox.Show(text, Application.ProductName);
	}

	public void ShowOperations()
	{
		List<WorkerStatus> running;
		lock (sync)
			running = operations.ToList();
		string text = running.Count == 0
			? "No operations are running."
			: string.Join(Environment.NewLine, running.Select(o => o.Account.Configuration.AccountName + ": " + o.Text));
		MessageBox.Show(text, Application.ProductName);
	}

	/// <summary>Shows the operations when some run for longer than a moment.</summary>
	public void ShowOperationsWithTimeout()
	{
		// A WinForms timer ticks on the UI thread; it fires once after 2 seconds, then stops and
		// disposes itself. If the operations finished within those 2 seconds, nothing is shown.
		var timer = new System.Windows.Forms.Timer { Interval = 2000 };
		timer.Tick += (sender, e) =>
		{
			timer.Stop();
			timer.Dispose();
			bool any;
			lock (sync)
				any = operations.Count > 0;
			if (any)
				ShowOperations();
		};
		timer.Start();
	}

	private void RaiseErrorsChanged(int oldCount, int newCount)
	{
		// ErrorsChangedEventArgs (MailClient.UI.Forms) has no way yet to carry the counts; the
		// handlers read Errors.
		ErrorsChanged?.Invoke(this, new ErrorsChangedEventArgs());
	}
}
