using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Runs a piece of work in the background while it shows its progress; the user can cancel it
/// when it allows that. The window closes when the work ends.
/// </summary>
public class formProgress : System.Windows.Forms.Form
{
	/// <summary>
	/// The work: the window that shows it, the worker (it reports the progress in percent and
	/// tells whether it was cancelled), its arguments and the token of the cancellation.
	/// </summary>
	public delegate void DoWorkHandler(IWin32Window owner, BackgroundWorker worker, DoWorkEventArgs e, CancellationToken cancellationToken);

	private readonly DoWorkHandler work;
	private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
	private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee, Height = 18 };

	public formProgress(string title, DoWorkHandler work, bool canCancel)
	{
		this.work = work;
		Text = title;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterParent;
		MinimizeBox = MaximizeBox = false;
		ShowInTaskbar = false;
		ClientSize = new System.Drawing.Size(360, canCancel ? 80 : 46);
		Padding = new Padding(12);
		Controls.Add(progressBar);
		if (canCancel)
		{
			var buttonCancel = new Button { Text = Resources.UI.Forms.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, AutoSize = true };
			buttonCancel.Location = new System.Drawing.Point(ClientSize.Width - 12 - 90, ClientSize.Height - 12 - 26);
			buttonCancel.Click += (s, e) =>
			{
				buttonCancel.Enabled = false;
				cancellation.Cancel();
				worker.CancelAsync();
			};
			Controls.Add(buttonCancel);
			CancelButton = buttonCancel;
		}
		worker.DoWork += (s, e) => this.work(this, worker, e, cancellation.Token);
		worker.ProgressChanged += (s, e) =>
		{
			progressBar.Style = ProgressBarStyle.Continuous;
			progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
		};
		worker.RunWorkerCompleted += (s, e) =>
		{
			DialogResult = e.Cancelled || cancellation.IsCancellationRequested ? DialogResult.Cancel : DialogResult.OK;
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
		// The window stays until the work has ended.
		if (worker.IsBusy)
		{
			e.Cancel = true;
			cancellation.Cancel();
			worker.CancelAsync();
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
