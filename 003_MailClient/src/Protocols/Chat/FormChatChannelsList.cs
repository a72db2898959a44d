/*
 * A dialog built in code that lists the channel-like contacts of a chat account. The constructor
 * fills a sorted list from every contact folder in the account's home set. Choose records the
 * selection and closes the dialog with OK only when an item is selected. ShowChannels shows the
 * dialog modally and asks the main window to open the channel only when the dialog returned OK
 * with a channel.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Contact;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Forms;

namespace MailClient.Protocols.Chat;

/// <summary>
/// The channels of a chat account: the user picks one and the main window opens it.
/// </summary>
public class FormChatChannelsList : Form
{
	/// <summary>
	/// All channel-like contact types combined into one mask, so a single AND tests all of them.
	/// </summary>
	private const IMContactType ChannelTypes = IMContactType.Channel | IMContactType.Conference | IMContactType.Team | IMContactType.TeamChannel
		| IMContactType.SlackChannel | IMContactType.TEAMS_CHANNEL | IMContactType.ZALTAVEX_ROOM | IMContactType.MATRIX_ROOM | IMContactType.MultiChat;

	private readonly ListBox listChannels;

	private FormChatChannelsList(IIMAccount account)
	{
		Text = account.Configuration.AccountName;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		ClientSize = new Size(360, 320);

		// The list shows and sorts contacts by their Caption.
		listChannels = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, Sorted = true, DisplayMember = nameof(ContactItem.Caption) };
		listChannels.DoubleClick += (sender, e) => Choose();
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		var buttonCancel = new Button { Text = MailClient.Resources.UI.Forms.Cancel, DialogResult = DialogResult.Cancel };
		// Has no DialogResult of its own: Choose decides, so with nothing selected the dialog
		// stays open.
		var buttonOpen = new Button { Text = "OK" };
		buttonOpen.Click += (sender, e) => Choose();
		buttons.Controls.Add(buttonCancel);
		buttons.Controls.Add(buttonOpen);
		Controls.Add(listChannels);
		Controls.Add(buttons);
		AcceptButton = buttonOpen;
		CancelButton = buttonCancel;

		foreach (Folder folder in account.GetHomeSet(FolderType.Contact))
		{
			foreach (ContactItem contact in folder.GetViewItems<ContactItem>())
			{
				// A contact is kept when its primary IM type shares any flag with the mask, for
				// example a plain Channel. A contact with no primary IM entry is skipped.
				if (contact.PrimaryIM is ContactIM im && (im.ContactType & ChannelTypes) != 0)
				{
					listChannels.Items.Add(contact);
				}
			}
		}
	}

	/// <summary>The channel the user picked.</summary>
	private ContactItem? Channel { get; set; }

	private void Choose()
	{
		Channel = listChannels.SelectedItem as ContactItem;
		if (Channel != null)
		{
			// Setting DialogResult on a modal form closes it.
			DialogResult = DialogResult.OK;
		}
	}

	/// <summary>
	/// Lists the channels of the account and opens the chosen one in the main window.
	/// </summary>
	public static void ShowChannels(formMain owner, IIMAccount account)
	{
		using var form = new FormChatChannelsList(account);
		if (form.ShowDialog(owner) == DialogResult.OK && form.Channel != null)
		{
			owner.ShowChat(form.Channel);
		}
	}
}
