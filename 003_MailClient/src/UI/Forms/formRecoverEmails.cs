/*
 * Lists the folder's messages whose Flags carry the IsMarkedForDeletion bit, newest first, in a
 * CheckedListBox. Recover clears that bit on each checked message and closes the dialog with OK.
 * The Recover button starts disabled and is enabled only while at least one message is checked.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Lists the messages of a folder that are marked for deletion but not removed yet; the checked
/// ones are recovered (the mark is taken off).
/// </summary>
public class formRecoverEmails : Form
{
	private readonly Folder folder;
	private readonly CheckedListBox listMessages;
	private readonly Button buttonRecover;

	public formRecoverEmails(Folder folder)
	{
		this.folder = folder ?? throw new ArgumentNullException(nameof(folder));

		Text = "Recover Messages - " + folder.Name;
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(520, 360);

		listMessages = new CheckedListBox { Dock = DockStyle.Fill, IntegralHeight = false, CheckOnClick = true };
		listMessages.Format += (sender, e) =>
		{
			if (e.ListItem is MailItem mail)
				e.Value = mail.ReceivedDate.ToLocalTime().ToString("g") + "  " + mail.Subject;
		};
		// ItemCheck fires before CheckedItems changes, so the count is corrected by the new state:
		// one checked message being unchecked gives 1 + (-1) = 0 and disables Recover.
		listMessages.ItemCheck += (sender, e) =>
			buttonRecover.Enabled = listMessages.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1) > 0;

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		buttonRecover = new Button { Text = "Recover", AutoSize = true, Enabled = false };
		buttonRecover.Click += (sender, e) => RecoverChecked();
		var selectAll = new Button { Text = "Select All", AutoSize = true };
		selectAll.Click += (sender, e) =>
		{
			for (int i = 0; i < listMessages.Items.Count; i++)
				listMessages.SetItemChecked(i, true);
		};
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonRecover);
		buttons.Controls.Add(selectAll);
		Controls.Add(listMessages);
		Controls.Add(buttons);
		CancelButton = cancel;

		foreach (var mail in folder.MailItems.Where(m => (m.Flags & MailItem.IsMarkedForDeletion) != 0).OrderByDescending(m => m.ReceivedDate))
			listMessages.Items.Add(mail);
	}

	private void RecoverChecked()
	{
		// The checked items are copied to a list first, so changing the flags cannot disturb the
		// collection being read.
		var mails = listMessages.CheckedItems.OfType<MailItem>().ToList();
		foreach (var mail in mails)
			mail.Flags &= ~MailItem.IsMarkedForDeletion;
		DialogResult = DialogResult.OK;
		Close();
	}
}
