/*
 * Window that searches, off the UI thread, for the messages exchanged with a set of addresses and
 * lists each of their attachments as one row. The public constructors turn a contact or a single
 * address into that address set and into the window title. OnShown runs FindAttachments through
 * Task.Run and fills the list when it returns. Each row's Tag holds an Entry, and the three
 * buttons act on the first selected row. A CancellationTokenSource stops the search: it is
 * cancelled when the window closes and disposed with the window.
 */
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Utils;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Lists the attachments of the messages exchanged with a contact or an address, newest first;
/// an attachment can be opened, saved, or its message opened.
/// </summary>
public class formAttachmentHistory : Form
{
	/// <summary>
	/// Pairs an attachment with the message that holds it, so "Open message" can reach the message
	/// from a row.
	/// </summary>
	private sealed class Entry
	{
		public Entry(MailItem mail, Attachment attachment)
		{
			Mail = mail;
			Attachment = attachment;
		}

		public MailItem Mail { get; }

		public Attachment Attachment { get; }
	}

	private readonly IReadOnlyCollection<string> addresses;
	private readonly ListView listAttachments;
	private readonly Label labelStatus;
	private readonly Button buttonOpen;
	private readonly Button buttonSave;
	private readonly Button buttonMessage;
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

	/// <summary>
	/// The title uses FileAs unless it is blank, and then ToString(). A null contact gives a null
	/// name, so the title gets no suffix.
	/// </summary>
	public formAttachmentHistory(ContactItem contact)
		: this(string.IsNullOrWhiteSpace(contact?.FileAs) ? contact?.ToString() : contact.FileAs, MailHistorySearch.AddressesOf(contact))
	{
	}

	/// <summary>
	/// A null address gives an empty list, which OnShown reports as nothing to search for.
	/// </summary>
	public formAttachmentHistory(MailAddress address)
		: this(address?.ToString(), address == null ? new List<string>() : new List<string> { address.Address })
	{
	}

	private formAttachmentHistory(string who, IReadOnlyCollection<string> addresses)
	{
		this.addresses = addresses;
		Text = "Attachment history" + (string.IsNullOrWhiteSpace(who) ? string.Empty : " – " + who);
		StartPosition = FormStartPosition.CenterParent;
		MinimumSize = new Size(480, 300);
		Size = new Size(720, 460);

		listAttachments = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
		listAttachments.Columns.Add("Name", 220);
		listAttachments.Columns.Add("Size", 80, HorizontalAlignment.Right);
		listAttachments.Columns.Add("Received", 130);
		listAttachments.Columns.Add("From", 150);
		listAttachments.Columns.Add("Subject", 180);
		// Double-clicking a row has the same effect as the Open button.
		listAttachments.DoubleClick += (s, e) => OpenSelected();
		// The buttons are enabled whenever a row is selected, and only then.
		listAttachments.SelectedIndexChanged += (s, e) => UpdateButtons();

		var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(6), FlowDirection = FlowDirection.LeftToRight };
		buttonOpen = new Button { Text = "Open", AutoSize = true, Enabled = false };
		buttonOpen.Click += (s, e) => OpenSelected();
		buttonSave = new Button { Text = "Save as…", AutoSize = true, Enabled = false };
		buttonSave.Click += (s, e) => SaveSelected();
		buttonMessage = new Button { Text = "Open message", AutoSize = true, Enabled = false };
		buttonMessage.Click += (s, e) => OpenMessage();
		labelStatus = new Label { AutoSize = true, Text = "Searching…", Padding = new Padding(12, 6, 0, 0) };
		bottom.Controls.AddRange(new Control[] { buttonOpen, buttonSave, buttonMessage, labelStatus });

		// The Fill-docked list is added before the bottom panel, so the panel takes its strip
		// first and the list fills the rest.
		Controls.Add(listAttachments);
		Controls.Add(bottom);
	}

	protected override async void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// With no addresses, no search starts and the status label explains why.
		if (addresses.Count == 0)
		{
			labelStatus.Text = "There is no e-mail address to search for.";
			return;
		}
		try
		{
			var token = cancellation.Token;
			// The token is also passed to Task.Run, so a cancel that comes before the work starts
			// cancels the task without running it.
			var entries = await System.Threading.Tasks.Task.Run(() => FindAttachments(token), token);
			// The search may finish after the window has been closed and disposed; its controls
			// can't be filled then.
			if (IsDisposed)
				return;
			// BeginUpdate and EndUpdate wrap the loop, so the list redraws once after all rows are
			// added.
			listAttachments.BeginUpdate();
			foreach (var entry in entries)
			{
				var row = new ListViewItem(new[]
				{
					entry.Attachment.DisplayName ?? entry.Attachment.FileName ?? string.Empty,
					FormatSize(entry.Attachment.Size),
					entry.Mail.ReceivedDate.ToString("g", CultureInfo.CurrentCulture),
					entry.Mail.Envelope?.From?.ToString() ?? string.Empty,
					entry.Mail.Subject ?? string.Empty,
				})
				{ Tag = entry };
				listAttachments.Items.Add(row);
			}
			listAttachments.EndUpdate();
			// The status shows the count, for example 0 gives "No attachments found.", 1 gives "1
			// attachment" and 7 gives "7 attachments". A cancelled search ends in the empty catch
			// below without changing the status.
			labelStatus.Text = entries.Count == 0 ? "No attachments found." : entries.Count == 1 ? "1 attachment" : entries.Count + " attachments";
		}
		catch (OperationCanceledException)
		{
		}
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		cancellation.Cancel();
		base.OnFormClosed(e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			cancellation.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Runs on a worker thread and touches no controls. It checks the token before each message, so
	/// closing the window stops it between messages.
	/// </summary>
	private List<Entry> FindAttachments(CancellationToken token)
	{
		var result = new List<Entry>();
		foreach (var mail in MailHistorySearch.FindMessages(addresses, token))
		{
			token.ThrowIfCancellationRequested();
			IEnumerable<Attachment> attachments;
			try
			{
				// ToList reads the attachments inside the try, so a failure surfaces here and that
				// message is skipped, instead of failing later in the loop.
				attachments = mail.Attachments.ToList();
			}
			catch (Exception ex) when (ex is NotDownloadedException or IOException or InvalidOperationException)
			{
				// Messages not downloaded have no known attachments.
				continue;
			}
			foreach (var attachment in attachments)
				result.Add(new Entry(mail, attachment));
		}
		return result;
	}

	/// <summary>
	/// The Entry of the first selected row, or null when nothing is selected.
	/// </summary>
	private Entry Selected => listAttachments.SelectedItems.Count > 0 ? listAttachments.SelectedItems[0].Tag as Entry : null;

	private void UpdateButtons()
	{
		bool any = Selected != null;
		buttonOpen.Enabled = buttonSave.Enabled = buttonMessage.Enabled = any;
	}

	private void OpenSelected()
	{
		var entry = Selected;
		if (entry == null)
			return;
		try
		{
			// The temporary name is built from the attachment's file name, or from "attachment"
			// when it has none.
			string path = TemporaryFilesManager.GetTemporaryFileName(entry.Attachment.FileName ?? "attachment");
			entry.Attachment.Save(path);
			// UseShellExecute lets the shell open the saved copy with the program associated with
			// its file type. Failures are shown as a warning instead of being thrown.
			Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.ComponentModel.Win32Exception or InvalidOperationException)
		{
			MailClient.Common.UI.MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}

	private void SaveSelected()
	{
		var entry = Selected;
		if (entry == null)
			return;
		// The dialog suggests the attachment's name and asks before it overwrites an existing
		// file; Cancel returns without saving.
		using var dialog = new SaveFileDialog { FileName = entry.Attachment.FileName ?? "attachment", OverwritePrompt = true };
		if (dialog.ShowDialog(this) != DialogResult.OK)
			return;
		try
		{
			entry.Attachment.Save(dialog.FileName);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or InvalidOperationException)
		{
			MailClient.Common.UI.MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}

	private void OpenMessage()
	{
		var entry = Selected;
		if (entry != null)
			formMail.ShowMailForm(entry.Mail);
	}

	/// <summary>
	/// For example, 0 or less gives an empty cell, 512 gives "512 B", 1536 gives "1.5 KB" and
	/// 3145728 gives "3 MB", because "0.#" drops a zero decimal.
	/// </summary>
	private static string FormatSize(long bytes)
	{
		if (bytes <= 0)
			return string.Empty;
		if (bytes < 1024)
			return bytes.ToString(CultureInfo.CurrentCulture) + " B";
		if (bytes < 1024 * 1024)
			return (bytes / 1024.0).ToString("0.#", CultureInfo.CurrentCulture) + " KB";
		return (bytes / (1024.0 * 1024.0)).ToString("0.#", CultureInfo.CurrentCulture) + " MB";
	}
}
