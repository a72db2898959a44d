/*
 * A fixed-size dialog collects an address, a display name and a group, then adds a chat contact to
 * the given account. The OK handler checks the address, picks the network from the account's
 * protocol name and hands the new contact to the account before closing with OK. Cancel closes
 * without adding anything.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Contact;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// Adds a contact to the roster of a chat account: its address on the service, the name it is
/// shown by and its group.
/// </summary>
public class FormAddContactToRoster : System.Windows.Forms.Form
{
	private readonly IIMAccount account;
	private readonly System.Windows.Forms.TextBox textAddress;
	private readonly System.Windows.Forms.TextBox textName;
	private readonly System.Windows.Forms.TextBox textGroup;

	public FormAddContactToRoster(IIMAccount account, string group)
	{
		this.account = account;
		Text = account.Configuration.AccountName;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		ClientSize = new Size(340, 140);

		// Rows sit 30 pixels apart, and AddRow sets each label 3 pixels lower than its box so the
		// text lines up.
		textAddress = AddRow("ID:", 12);
		textName = AddRow(MailClient.Resources.UI.Forms.Name + ":", 42);
		textGroup = AddRow("Group:", 72);
		textGroup.Text = group ?? string.Empty;

		// OK has no DialogResult of its own, so the form stays open until the click handler sets
		// one after a valid address.
		var buttonOk = new Button { Text = "OK", Location = new Point(172, 106), Width = 75 };
		buttonOk.Click += buttonOk_Click;
		var buttonCancel = new Button { Text = MailClient.Resources.UI.Forms.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(253, 106), Width = 75 };
		Controls.Add(buttonOk);
		Controls.Add(buttonCancel);
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;
	}

	private System.Windows.Forms.TextBox AddRow(string caption, int top)
	{
		Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(12, top + 3) });
		var textBox = new System.Windows.Forms.TextBox { Location = new Point(100, top), Width = 228 };
		Controls.Add(textBox);
		return textBox;
	}

	/// <summary>
	/// The network of the account's addresses, from its protocol.
	/// </summary>
	private IMType AccountIMType
	{
		get
		{
			string protocol = account.Configuration.ProtocolName ?? string.Empty;
			// Matching is by substring, ignoring case, and Jabber or XMPP is checked first, so a
			// protocol name containing both "XMPP" and "Slack" gives JABBER.
			if (protocol.IndexOf("Jabber", StringComparison.OrdinalIgnoreCase) >= 0 || protocol.IndexOf("XMPP", StringComparison.OrdinalIgnoreCase) >= 0)
				return IMType.JABBER;
			if (protocol.IndexOf("Slack", StringComparison.OrdinalIgnoreCase) >= 0)
				return IMType.SLACK;
			if (protocol.IndexOf("ZaltaVex", StringComparison.OrdinalIgnoreCase) >= 0)
				return IMType.ZALTAVEX_IQ;
			return IMType.unknown;
		}
	}

	private void buttonOk_Click(object? sender, EventArgs e)
	{
		string uin = textAddress.Text.Trim();
		// An empty or all-space address keeps the dialog open and puts focus back on the address
		// box.
		if (uin.Length == 0)
		{
			textAddress.Focus();
			return;
		}
		string name = textName.Text.Trim();
		// A blank name falls back to the trimmed address, which also fills the three following
		// arguments; for example, address "a1" with no name gives the name "a1".
		account.AddContact(new ContactIM(name.Length == 0 ? uin : name, AccountIMType, uin, uin, uin, string.Empty, string.Empty, textGroup.Text.Trim(),
			null, null, 0, IMContactType.Contact, ChatNotificationsType.Default));
		DialogResult = DialogResult.OK;
	}
}
