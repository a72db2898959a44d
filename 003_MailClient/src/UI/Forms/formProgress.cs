using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Runs work in the background while showing its title, a status text and a progress bar; the
/// dialog closes when the work ends. The work reports progress through the BackgroundWorker
/// (percentage, and a text as user state).
/// </summary>
public class formProgress : Form
{
	/// <summary>
	/// The work to run: the dialog as owner for messages, the worker to report progress through,
	/// the worker's arguments and a token that is cancelled when the user cancels.
	/// </summary>
	public delegate void DoWorkHandler(IWin32Window owner, BackgroundWorker worker, DoWorkEventArgs args, CancellationToken cancellationToken);

	private readonly DoWorkHandler handler;
	private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
	private readonly Label labelStatus;
	private readonly ProgressBar progressBar;
	private readonly Button buttonCancel;
	private bool started;

	public formProgress(string title, DoWorkHandler handler, bool cancellable)
		: this(title, string.Empty, handler, true, true, cancellable)
	{
	}

	public formProgress(string title, DoWorkHandler handler)
		: this(title, handler, true)
	{
	}

	public formProgress(string title, string description, DoWorkHandler handler, bool showProgress, bool subscribeProgressChanged, bool showCloseButton)
	{
		this.handler = handler;

		Text = title;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		ControlBox = false;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(400, 110);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3, Padding = new Padding(12) };
		labelStatus = new Label { Text = string.IsNullOrEmpty(description) ? title : description, AutoSize = false, Dock = DockStyle.Fill, AutoEllipsis = true };
		progressBar = new ProgressBar { Dock = DockStyle.Fill, Style = showProgress ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee, Height = 20 };
		buttonCancel = new Button { Text = "Cancel", AutoSize = true, Anchor = AnchorStyles.Right, Visible = showCloseButton };
		buttonCancel.Click += (s, e) => Cancel();
		layout.Controls.Add(labelStatus, 0, 0);
		layout.Controls.Add(progressBar, 0, 1);
		layout.Controls.Add(buttonCancel, 0, 2);
		Controls.Add(layout);

		worker.DoWork += (s, e) => this.handler(this, worker, e, cancellation.Token);
		if (subscribeProgressChanged)
			worker.ProgressChanged += Worker_ProgressChanged;
		worker.RunWorkerCompleted += (s, e) =>
		{
			if (e.Error != null && !(e.Error is OperationCanceledException))
				MessageBox.Show(this, e.Error.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			DialogResult = cancellation.IsCancellationRequested ? DialogResult.Cancel : DialogResult.OK;
			Close();
		};
	}

	/// <summary>Shows a percentage (true) or a running bar without end (false).</summary>
	public void SetDeterministicProgress(bool deterministic)
	{
		progressBar.Style = deterministic ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
	}

	/// <summary>
	/// Runs the work and shows the dialog only when the work takes longer than
	/// <paramref name="delayMilliseconds"/>; returns when the work has ended.
	/// </summary>
	public DialogResult ShowDialogWithDelay(IWin32Window? owner, int delayMilliseconds)
	{
		StartWork();
		var waitUntil = DateTime.UtcNow.AddMilliseconds(delayMilliseconds);
		while (worker.IsBusy && DateTime.UtcNow < waitUntil)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
		if (!worker.IsBusy)
			return cancellation.IsCancellationRequested ? DialogResult.Cancel : DialogResult.OK;
		return ShowDialog(owner);
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		StartWork();
		// The work may have ended while the dialog was opening.
		if (!worker.IsBusy && started)
			BeginInvoke(new Action(Close));
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		// The dialog stays until the work has stopped; closing it asks the work to stop.
		if (worker.IsBusy)
		{
			e.Cancel = true;
			Cancel();
		}
		base.OnFormClosing(e);
	}

	private void StartWork()
	{
		if (started)
			return;
		started = true;
		worker.RunWorkerAsync();
	}

	private void Cancel()
	{
		buttonCancel.Enabled = false;
		cancellation.Cancel();
		worker.CancelAsync();
	}

	private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		if (progressBar.Style == ProgressBarStyle.Continuous)
			progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
		if (e.UserState is string text && text.Length > 0)
			labelStatus.Text = text;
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
}
