/*
 * Window that runs a background search for the messages exchanged with a set of addresses and
 * lists one row per message: received date, sender, subject and folder. The constructors turn a
 * contact or one address into the address set and the title. OnShown runs
 * MailHistorySearch.FindMessages through Task.Run and fills the list when the result comes back.
 * Each row's Tag holds its MailItem. Closing the window cancels the token, and disposing the
 * window disposes the CancellationTokenSource.
 */
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Lists the messages exchanged with a contact or an address, newest first, found in the mail
/// folders of every account; a message opens with a double click or Enter.
/// </summary>
public class formCommunicationHistory : Form
{
	private readonly IReadOnlyCollection<string> addresses;
	private readonly ListView listMessages;
	private readonly Label labelStatus;
	private readonly CancellationTokenSource cancellation = new CancellationTokenSource();

	public formCommunicationHistory(ContactItem contact)
		: this(string.IsNullOrWhiteSpace(contact?.FileAs) ? contact?.ToString() : contact.FileAs, MailHistorySearch.AddressesOf(contact))
	{
	}

	public formCommunicationHistory(MailAddress address)
		: this(address?.ToString(), address == null ? new List<string>() : new List<string> { address.Address })
	{
	}

	private formCommunicationHistory(string who, IReadOnlyCollection<string> addresses)
	{
		this.addresses = addresses;
		Text = "Communication history" + (string.IsNullOrWhiteSpace(who) ? string.Empty : " – " + who);
		StartPosition = FormStartPosition.CenterParent;
		MinimumSize = new Size(480, 300);
		Size = new Size(720, 460);

		listMessages = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
		listMessages.Columns.Add("Received", 140);
		listMessages.Columns.Add("From", 170);
		listMessages.Columns.Add("Subject", 280);
		listMessages.Columns.Add("Folder", 110);
		listMessages.DoubleClick += (s, e) => OpenSelected();
		// Setting Handled stops any further handling of the Enter key once the selection has been
		// opened.
		listMessages.KeyDown += (s, e) =>
		{
			if (e.KeyCode == Keys.Enter)
			{
				OpenSelected();
				e.Handled = true;
			}
		};

		labelStatus = new Label { Dock = DockStyle.Bottom, Height = 22, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0), Text = "Searching…" };

		Controls.Add(listMessages);
		Controls.Add(labelStatus);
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
			var messages = await System.Threading.Tasks.Task.Run(() => MailHistorySearch.FindMessages(addresses, token), token);
			// The search may finish after the window has been disposed, and then its controls
			// can't be filled.
			if (IsDisposed)
				return;
			listMessages.BeginUpdate();
			foreach (var mail in messages)
			{
				// An empty or null subject is shown as "(No subject)" so the row never looks
				// blank.
				var row = new ListViewItem(new[]
				{
					mail.ReceivedDate.ToString("g", CultureInfo.CurrentCulture),
					mail.Envelope?.From?.ToString() ?? string.Empty,
					string.IsNullOrEmpty(mail.Subject) ? "(No subject)" : mail.Subject,
					mail.Folder?.DisplayName ?? string.Empty,
				})
				{ Tag = mail };
				listMessages.Items.Add(row);
			}
			listMessages.EndUpdate();
			// For example, 0 gives "No messages found.", 1 gives "1 message" and 12 gives "12
			// messages".
			labelStatus.Text = messages.Count == 0 ? "No messages found." : messages.Count == 1 ? "1 message" : messages.Count + " messages";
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

	private void OpenSelected()
	{
		// Opens a mail window for every selected row, not just the first one.
		foreach (ListViewItem row in listMessages.SelectedItems)
		{
			if (row.Tag is MailItem mail)
				formMail.ShowMailForm(mail);
		}
	}
}
