/*
 * Downloads a list of update files one at a time, each into its own temporary file, through a
 * single WebClient, and shows combined progress in a modal dialog. OnShown creates the client and
 * calls StartNext. Each completion event either moves on to the next file, or, on cancel or error,
 * deletes the files reached so far and closes with Cancel or Abort. The result is OK once the
 * index passes the last file, or at once when the list is empty.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using MailClient.Updates;

namespace MailClient.UI.Forms;

/// <summary>
/// Downloads the files of an update, one after the other, each to its temporary file, showing the
/// progress. Closes with <see cref="DialogResult.OK"/> when every file was downloaded; Cancel stops
/// the download and removes what was downloaded so far.
/// </summary>
public class formDownloadVersion : Form
{
	private readonly List<UpdateFileItem> files;
	private readonly Label labelStatus;
	private readonly ProgressBar progressBar;
	private readonly Button buttonCancel;
	private readonly long totalSize;
	private WebClient? client;
	/// <summary>
	/// Starts before the first file so the first StartNext call moves it to index 0.
	/// DeleteDownloaded also uses it as the last index touched.
	/// </summary>
	private int current = -1;
	private long completedBytes;
	/// <summary>
	/// Set by CancelDownload so the completion handler treats the download as cancelled even when
	/// its event does not report it.
	/// </summary>
	private bool cancelled;

	public formDownloadVersion(IEnumerable<UpdateFileItem> files)
	{
		// Null input gives an empty list. Null items and items without a URL are dropped, so every
		// index used later has a URL.
		this.files = (files ?? Enumerable.Empty<UpdateFileItem>()).Where(f => f != null && !string.IsNullOrWhiteSpace(f.Url)).ToList();
		// Negative declared sizes count as zero, so sizes 100, -1 and 300 give 400. A total of
		// zero means no overall bar can be computed.
		totalSize = this.files.Sum(f => (long)Math.Max(0, f.Size));

		Text = "Downloading the update";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = true;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(420, 120);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(12) };
		labelStatus = new Label { AutoSize = true, Text = "Connecting…", MaximumSize = new Size(396, 0) };
		progressBar = new ProgressBar { Dock = DockStyle.Fill, Height = 18, Minimum = 0, Maximum = 1000 };
		buttonCancel = new Button { Text = "Cancel", AutoSize = true, MinimumSize = new Size(90, 0), Anchor = AnchorStyles.Right };
		buttonCancel.Click += (s, e) => CancelDownload();
		layout.Controls.Add(labelStatus);
		layout.Controls.Add(progressBar);
		layout.Controls.Add(buttonCancel);
		Controls.Add(layout);
		CancelButton = buttonCancel;
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Nothing to download counts as success; setting DialogResult on a modal form closes it.
		if (files.Count == 0)
		{
			DialogResult = DialogResult.OK;
			return;
		}
		// One client serves every file. The handlers are attached before StartNext so that the
		// first file's events are caught.
		client = new WebClient();
		client.Headers[HttpRequestHeader.UserAgent] = BrandingUtils.UserAgent;
		client.DownloadProgressChanged += Client_DownloadProgressChanged;
		client.DownloadFileCompleted += Client_DownloadFileCompleted;
		StartNext();
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		if (DialogResult != DialogResult.OK && client != null && client.IsBusy)
		{
			// Closing the window stops the download first; the completion handler closes it then.
			e.Cancel = true;
			CancelDownload();
		}
		base.OnFormClosing(e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			client?.Dispose();
		base.Dispose(disposing);
	}

	private void StartNext()
	{
		current++;
		if (current >= files.Count)
		{
			DialogResult = DialogResult.OK;
			Close();
			return;
		}
		var file = files[current];
		labelStatus.Text = files.Count > 1
			? string.Format("Downloading {0} ({1} of {2})…", Path.GetFileName(file.FileName), current + 1, files.Count)
			: string.Format("Downloading {0}…", Path.GetFileName(file.FileName));
		try
		{
			string directory = Path.GetDirectoryName(file.TemporaryFileName);
			if (!string.IsNullOrEmpty(directory))
				Directory.CreateDirectory(directory);
			// Passes the item as user state. Exceptions thrown here, before the transfer starts,
			// such as a malformed URL or a bad path, end the dialog through Fail.
			client!.DownloadFileAsync(new Uri(file.Url), file.TemporaryFileName, file);
		}
		catch (Exception ex) when (ex is UriFormatException or IOException or UnauthorizedAccessException or WebException or ArgumentException)
		{
			Fail(ex);
		}
	}

	private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{
		long fileSize = e.TotalBytesToReceive > 0 ? e.TotalBytesToReceive : Math.Max(0, files[current].Size);
		// The total grows when real sizes exceed the declared ones. With totalSize 1000, 600 bytes
		// done and a 700-byte current file, the total becomes 1300, and 350 bytes received gives
		// 950 * 1000 / 1300 = 730.
		long total = totalSize > 0 ? Math.Max(totalSize, completedBytes + fileSize) : 0;
		if (total > 0)
		{
			progressBar.Style = ProgressBarStyle.Continuous;
			progressBar.Value = (int)Math.Min(progressBar.Maximum, (completedBytes + e.BytesReceived) * progressBar.Maximum / total);
		}
		else if (fileSize > 0)
		{
			progressBar.Value = (int)Math.Min(progressBar.Maximum, e.BytesReceived * progressBar.Maximum / fileSize);
		}
		else
		{
			progressBar.Style = ProgressBarStyle.Marquee;
		}
	}

	private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
	{
		if (IsDisposed)
			return;
		if (e.Cancelled || cancelled)
		{
			DeleteDownloaded();
			DialogResult = DialogResult.Cancel;
			Close();
			return;
		}
		if (e.Error != null)
		{
			Fail(e.Error);
			return;
		}
		var file = files[current];
		try
		{
			// Counts what actually arrived on disk. If the file cannot be read, the declared size
			// is used instead.
			completedBytes += new FileInfo(file.TemporaryFileName).Length;
		}
		catch (IOException)
		{
			completedBytes += Math.Max(0, file.Size);
		}
		StartNext();
	}

	private void CancelDownload()
	{
		cancelled = true;
		buttonCancel.Enabled = false;
		labelStatus.Text = "Cancelling…";
		// A running transfer is cancelled asynchronously and the completion handler does the
		// cleanup; otherwise cleanup and closing happen here.
		if (client != null && client.IsBusy)
		{
			client.CancelAsync();
		}
		else
		{
			DeleteDownloaded();
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}

	private void Fail(Exception error)
	{
		DeleteDownloaded();
		MailClient.Common.UI.MessageBox.Show(this, "The update could not be downloaded: " + error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		DialogResult = DialogResult.Abort;
		Close();
	}

	private void DeleteDownloaded()
	{
		// Covers every file up to the current one, including a partly written one. The second
		// bound keeps the index inside the list once current has run past the end.
		for (int i = 0; i <= current && i < files.Count; i++)
		{
			try
			{
				if (File.Exists(files[i].TemporaryFileName))
					File.Delete(files[i].TemporaryFileName);
			}
			catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
			{
				// A file still in use stays in the temporary folder.
			}
		}
	}
}
