/*
 * Builds a modal picker of chat identities. The constructor collects one entry per chat identity
 * of each contact in the physical contact folders of the given account, or of every local chat
 * account when none is given. FillList then shows the entries that match the search box. Each row
 * keeps its entry in Tag, and Confirm copies it into SelectedAccount and SelectedContactIM. OK is
 * enabled only while exactly one row is selected.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.Contact;

/// <summary>
/// Picks a chat identity from the contacts of a chat account (of every chat account when none is
/// given): the contacts' names with their chat addresses, narrowed by what is typed.
/// </summary>
public class FormSelectIMContact : Form
{
	private readonly TextBox textSearch;
	private readonly ListView listContacts;
	private readonly Button buttonOk;
	/// <summary>
	/// Filled once in the constructor and only filtered afterwards, so typing never rereads the
	/// folders.
	/// </summary>
	private readonly List<(IIMAccount Account, ContactIM IM, string Name)> entries = new();

	public FormSelectIMContact(IIMAccount? account)
	{
		Text = MailClient.Resources.UI.Forms.FormSelectIMContactTitle;
		StartPosition = FormStartPosition.CenterParent;
		MinimizeBox = MaximizeBox = false;
		ShowInTaskbar = false;
		ClientSize = new Size(420, 420);
		Padding = new Padding(8);

		textSearch = new TextBox { Dock = DockStyle.Top };
		textSearch.TextChanged += (_, _) => FillList();

		listContacts = new ListView
		{
			Dock = DockStyle.Fill,
			View = View.Details,
			FullRowSelect = true,
			MultiSelect = false,
			HideSelection = false,
			HeaderStyle = ColumnHeaderStyle.None,
		};
		listContacts.Columns.Add(string.Empty, 200);
		listContacts.Columns.Add(string.Empty, 190);
		// The lambda reads buttonOk only when the event fires, and by then the constructor has
		// assigned it.
		listContacts.SelectedIndexChanged += (_, _) => buttonOk.Enabled = listContacts.SelectedItems.Count == 1;
		listContacts.ItemActivate += (_, _) => Confirm();

		// DialogResult.None keeps a click, or Enter through AcceptButton, from closing the form by
		// itself; Confirm sets OK only after it has read a valid row.
		buttonOk = new Button { Text = MailClient.Resources.UI.Controls_base.Ok, DialogResult = DialogResult.None, Enabled = false, AutoSize = true };
		buttonOk.Click += (_, _) => Confirm();
		var buttonCancel = new Button { Text = MailClient.Resources.UI.Forms.Cancel, DialogResult = DialogResult.Cancel, AutoSize = true };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(buttonCancel);
		buttons.Controls.Add(buttonOk);

		// Docked controls are laid out in reverse order of adding, so the list, added first, fills
		// the space the search box and buttons leave.
		Controls.Add(listContacts);
		Controls.Add(textSearch);
		Controls.Add(buttons);
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;

		IEnumerable<IIMAccount> accounts = account != null ? new[] { account } : Program.AccountManager.LocalIMAccounts;
		foreach (var imAccount in accounts)
		{
			foreach (var folder in imAccount.FolderCache.Folders.Where(f => (f.Type & FolderType.Contact) != 0 && f.IsPhysical))
			{
				foreach (var contact in folder.ContactItems)
				{
					foreach (var im in contact.InstantMessengers)
						entries.Add((imAccount, im, contact.Caption));
				}
			}
		}
		FillList();
	}

	/// <summary>The chat identity picked.</summary>
	public ContactIM? SelectedContactIM { get; private set; }

	/// <summary>The account of the chat identity picked.</summary>
	public IIMAccount? SelectedAccount { get; private set; }

	private void FillList()
	{
		string filter = textSearch.Text.Trim();
		listContacts.BeginUpdate();
		listContacts.Items.Clear();
		foreach (var entry in entries)
		{
			// A blank filter keeps every entry; otherwise an entry is kept when its name or chat
			// address contains the filter, ignoring case, e.g. "ann" matches "Anna".
			if (filter.Length > 0
				&& entry.Name.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0
				&& entry.IM.SpecificUin.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0)
				continue;
			var item = new ListViewItem(new[] { entry.Name, entry.IM.SpecificUin }) { Tag = entry };
			listContacts.Items.Add(item);
		}
		listContacts.EndUpdate();
		// Clearing the items drops the selection, so the OK state is refreshed here too.
		buttonOk.Enabled = listContacts.SelectedItems.Count == 1;
	}

	private void Confirm()
	{
		// Tuple element names exist only at compile time, so the Tag is matched by its types and
		// read as Item1 and Item2.
		if (listContacts.SelectedItems.Count != 1 || listContacts.SelectedItems[0].Tag is not ValueTuple<IIMAccount, ContactIM, string> entry)
			return;
		SelectedAccount = entry.Item1;
		SelectedContactIM = entry.Item2;
		DialogResult = DialogResult.OK;
		Close();
	}
}
