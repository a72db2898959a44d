using System.Windows.Forms;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// The attachments of the mails exchanged with a contact, the newest first; a double click
/// saves one.
/// </summary>
public class formAttachmentHistory : System.Windows.Forms.Form
{
	public formAttachmentHistory(ContactItem contact)
		: this(contact.Caption, contact.Emails.Select(e => e.Email.Address))
	{
	}

	/// <summary>The attachments exchanged with an address that belongs to no contact.</summary>
	public formAttachmentHistory(MailClient.Mail.MailAddress address)
		: this(address.ToString(), new[] { address.Address })
	{
	}

	private formAttachmentHistory(string caption, IEnumerable<string> addresses)
	{
		Text = caption;
		StartPosition = FormStartPosition.CenterScreen;
		ClientSize = new System.Drawing.Size(760, 480);
		var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		list.Columns.Add(Resources.UI_base.Attachment, 240);
		list.Columns.Add(Resources.UI_base.Subject, 280);
		list.Columns.Add(Resources.UI_base.Received, 140);
		foreach (MailItem mail in formCommunicationHistory.FindMails(addresses).Where(m => m.HasAttachments))
		{
			foreach (MailClient.Mail.Attachment attachment in mail.Attachments)
			{
				list.Items.Add(new ListViewItem(new[]
				{
					attachment.DisplayName ?? string.Empty,
					mail.Subject,
					mail.ReceivedDate.ToLocalTime().ToString("g"),
				}) { Tag = attachment });
			}
		}
		list.ItemActivate += (s, e) =>
		{
			if (list.SelectedItems.Count == 0 || list.SelectedItems[0].Tag is not MailClient.Mail.Attachment attachment)
				return;
			using var dialog = new SaveFileDialog { FileName = attachment.FileName ?? string.Empty };
			if (dialog.ShowDialog(this) == DialogResult.OK)
				attachment.Save(dialog.FileName);
		};
		Controls.Add(list);
	}
}
