using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// The mails exchanged with a contact (sent by or to one of its addresses), the newest first;
/// a double click opens one.
/// </summary>
public class formCommunicationHistory : System.Windows.Forms.Form
{
	public formCommunicationHistory(ContactItem contact)
		: this(contact.Caption, contact.Emails.Select(e => e.Email.Address))
	{
	}

	/// <summary>The mails exchanged with an address that belongs to no contact.</summary>
	public formCommunicationHistory(MailClient.Mail.MailAddress address)
		: this(address.ToString(), new[] { address.Address })
	{
	}

	private formCommunicationHistory(string caption, IEnumerable<string> addresses)
	{
		Text = caption;
		StartPosition = FormStartPosition.CenterScreen;
		ClientSize = new System.Drawing.Size(760, 480);
		var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		list.Columns.Add(Resources.UI_base.Received, 140);
		list.Columns.Add(Resources.UI_base.From, 180);
		list.Columns.Add(Resources.UI_base.Subject, 280);
		list.Columns.Add(Resources.UI_base.Folder, 140);
		foreach (MailItem mail in FindMails(addresses))
		{
			list.Items.Add(new ListViewItem(new[]
			{
				mail.ReceivedDate.ToLocalTime().ToString("g"),
				mail.Envelope.From?.ToString() ?? string.Empty,
				mail.Subject,
				mail.DisplayFolderName,
			}) { Tag = mail });
		}
		list.ItemActivate += (s, e) =>
		{
			List<MailItem> mails = list.SelectedItems.Cast<ListViewItem>().Select(i => (MailItem)i.Tag).ToList();
			MailClient.UI.Mail.CommonOperations.OpenMultiple(mails, this, null, null);
		};
		Controls.Add(list);
	}

	/// <summary>
	/// The mails of all accounts sent by or to an address of the contact, the newest first.
	/// </summary>
	internal static List<MailItem> FindMails(ContactItem contact) => FindMails(contact.Emails.Select(e => e.Email.Address));

	/// <summary>
	/// The mails of all accounts sent by or to one of the addresses, the newest first.
	/// </summary>
	internal static List<MailItem> FindMails(IEnumerable<string> mailAddresses)
	{
		var addresses = new HashSet<string>(mailAddresses, StringComparer.OrdinalIgnoreCase);
		if (addresses.Count == 0)
			return new List<MailItem>();
		return Program.AccountManager.AccountsWithFolders
			.SelectMany(a => a.FolderCache.Folders)
			.Where(f => (f.Type & FolderType.Mail) != 0 && f.IsPhysical)
			.SelectMany(f => f.MailItems)
			.Where(m => addresses.Contains(m.Envelope.From?.Address ?? string.Empty) || m.Envelope.To.Any(t => addresses.Contains(t.Address)))
			.OrderByDescending(m => m.ReceivedDate)
			.ToList();
	}
}
