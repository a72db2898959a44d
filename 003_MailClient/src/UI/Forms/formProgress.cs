using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// A window that runs a job on a background worker while it shows the job's progress (percent and
/// status text from the worker's reports), with a Cancel button when the job can be cancelled. It
/// closes when the job ends, after telling the job's error, if any.
/// </summary>
public class formProgress : System.Windows.Forms.Form
{
	/// <summary>The job: it gets the window (as owner of its dialogs), the worker to report to, the worker's arguments and a cancellation token.</summary>
	public delegate void DoWorkHandler(IWin32Window owner, BackgroundWorker worker, DoWorkEventArgs e, CancellationToken cancellationToken);

	private readonly DoWorkHandler handler;
	private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
	private readonly Label labelStatus;
	private readonly ProgressBar progressBar;
	private readonly Button buttonCancel;

	public formProgress(string title, DoWorkHandler handler, bool cancellable = true)
	{
		this.handler = handler;
		Text = title;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(420, 110);

		labelStatus = new Label { Left = 12, Top = 12, Width = 396, Height = 20, AutoEllipsis = true, Text = title };
		progressBar = new ProgressBar { Left = 12, Top = 38, Width = 396, Height = 20, Style = ProgressBarStyle.Marquee };
		buttonCancel = new Button { Text = MailClient.Resources.UI.Forms.Cancel, Left = 333, Top = 72, Width = 75, Visible = cancellable };
		buttonCancel.Click += (sender, e) =>
		{
			buttonCancel.Enabled = false;
			cancellation.Cancel();
			worker.CancelAsync();
		};
		Controls.AddRange(new Control[] { labelStatus, progressBar, buttonCancel });
		CancelButton = cancellable ? buttonCancel : null;

		worker.DoWork += (sender, e) => this.handler(this, worker, e, cancellation.Token);
		worker.ProgressChanged += (sender, e) =>
		{
			progressBar.Style = ProgressBarStyle.Continuous;
			progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
			if (e.UserState is string status && status.Length > 0)
				labelStatus.Text = status;
		};
		worker.RunWorkerCompleted += (sender, e) =>
		{
			bool failed = e.Error != null && !(e.Error is OperationCanceledException);
			DialogResult = e.Cancelled || cancellation.IsCancellationRequested ? DialogResult.Cancel : failed ? DialogResult.Abort : DialogResult.OK;
			if (failed)
				MailClient.Common.UI.MessageBox.Show(this, e.Error!.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			Close();
		};
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		worker.RunWorkerAsync();
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		// The window stays until the job has ended; closing it asks the job to stop.
		if (worker.IsBusy)
		{
			e.Cancel = true;
			if (buttonCancel.Visible)
				cancellation.Cancel();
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
}
