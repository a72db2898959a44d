using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Runs a piece of work on a background worker while showing its title, a line of text (a string
/// the work reports as user state) and a progress bar; closes itself when the work ends. Cancel
/// (when allowed) cancels the token the work was given.
/// </summary>
public class formProgress : System.Windows.Forms.Form
{
	public delegate void DoWorkHandler(IWin32Window owner, BackgroundWorker worker, DoWorkEventArgs e, CancellationToken cancellationToken);

	private readonly DoWorkHandler handler;
	private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
	private readonly Label labelText = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 36, TextAlign = ContentAlignment.MiddleLeft };
	private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 18, Minimum = 0, Maximum = 100 };
	private readonly Button buttonCancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
	private readonly bool subscribeProgressChanged;
	private IWin32Window? owner;

	public formProgress(string title, DoWorkHandler handler, bool cancellable = true)
		: this(title, string.Empty, handler, true, true, cancellable)
	{
	}

	public formProgress(string title, string description, DoWorkHandler handler, bool showProgress, bool subscribeProgressChanged, bool showCloseButton)
	{
		this.handler = handler;
		this.subscribeProgressChanged = subscribeProgressChanged;
		Text = title;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(400, showCloseButton ? 110 : 76);
		Padding = new Padding(12);
		labelText.Text = description;
		progressBar.Visible = showProgress;
		progressBar.Style = showProgress ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
		Controls.Add(progressBar);
		Controls.Add(labelText);
		buttonCancel.Visible = showCloseButton;
		buttonCancel.Location = new Point(ClientSize.Width - buttonCancel.Width - 12, ClientSize.Height - buttonCancel.Height - 12);
		buttonCancel.Click += (s, e) => CancelWork();
		Controls.Add(buttonCancel);
		ControlBox = showCloseButton;

		worker.DoWork += (s, e) => this.handler(this.owner ?? this, worker, e, cancellation.Token);
		if (subscribeProgressChanged)
			worker.ProgressChanged += Worker_ProgressChanged;
		worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
	}

	/// <summary>True when the work was cancelled by the user.</summary>
	public bool Cancelled => cancellation.IsCancellationRequested;

	/// <summary>The error the work ended with, if any.</summary>
	public Exception? Error { get; private set; }

	/// <summary>Switches the bar between showing the reported percentage and a running marquee.</summary>
	public void SetDeterministicProgress(bool deterministic)
	{
		progressBar.Style = deterministic ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
	}

	/// <summary>Starts the work and shows the dialog only when the work still runs after the delay.</summary>
	public DialogResult ShowDialogWithDelay(IWin32Window? owner, int delayMilliseconds)
	{
		this.owner = owner;
		StartWork();
		var watch = Stopwatch.StartNew();
		while (worker.IsBusy && watch.ElapsedMilliseconds < delayMilliseconds)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
		if (!worker.IsBusy)
		{
			Application.DoEvents();
			return Cancelled ? DialogResult.Cancel : DialogResult.OK;
		}
		return owner != null ? ShowDialog(owner) : ShowDialog();
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		if (owner == null)
			owner = Owner;
		StartWork();
		if (!worker.IsBusy && workStarted)
			Close();
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		if (worker.IsBusy)
		{
			// The dialog stays until the work has seen the cancellation and ended.
			CancelWork();
			e.Cancel = true;
		}
		base.OnFormClosing(e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			worker.Dispose();
			cancellation.Dispose();
		}
		base.Dispose(disposing);
	}

	private bool workStarted;

	private void StartWork()
	{
		if (workStarted)
			return;
		workStarted = true;
		worker.RunWorkerAsync();
	}

	private void CancelWork()
	{
		if (!cancellation.IsCancellationRequested)
			cancellation.Cancel();
		worker.CancelAsync();
	}

	private void Worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
	{
		if (e.UserState is string text)
			labelText.Text = text;
		if (progressBar.Style != ProgressBarStyle.Marquee)
			progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
	}

	private void Worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
	{
		Error = e.Error;
		DialogResult = e.Cancelled || Cancelled ? DialogResult.Cancel : DialogResult.OK;
		if (Visible)
			Close();
	}
}
