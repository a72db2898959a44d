using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Forms;

/// <summary>
/// Lets the user pick a contact from the contacts of all accounts, found by typing a part of
/// its name, company or address.
/// </summary>
public class formSelectContact : System.Windows.Forms.Form
{
	/// <summary>
	/// What the contact is picked for.
	/// </summary>
	public enum SelectContactType
	{
		ChooseContact,
		ChooseEmail,
		SendMail,
		BrowseList,
	}

	private readonly TextBox textSearch;
	private readonly ListView listContacts;
	private readonly List<ContactItem> contacts;

	public formSelectContact(SelectContactType type, bool allowEdit)
	{
		Type = type;
		Text = Resources.UI.Forms.Contacts;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		ClientSize = new System.Drawing.Size(480, 420);
		textSearch = new TextBox { Dock = DockStyle.Top };
		listContacts = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
		listContacts.Columns.Add(Resources.UI.Forms.Name, 220);
		listContacts.Columns.Add(Resources.UI_base.Email, 220);
		var ok = new Button { Text = Resources.UI.Controls_base.Ok, DialogResult = DialogResult.OK, Enabled = false };
		var cancel = new Button { Text = Resources.UI.Forms.Cancel, DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		Controls.Add(listContacts);
		Controls.Add(textSearch);
		Controls.Add(buttons);
		AcceptButton = ok;
		CancelButton = cancel;

		contacts = Program.AccountManager.AccountsWithFolders
			.SelectMany(a => a.FolderCache.Folders)
			.Where(f => (f.Type & FolderType.Contact) != 0 && f.IsPhysical)
			.SelectMany(f => f.ContactItems)
			.OrderBy(c => c.Caption, StringComparer.CurrentCultureIgnoreCase)
			.ToList();
		textSearch.TextChanged += (s, e) => Fill();
		listContacts.SelectedIndexChanged += (s, e) => ok.Enabled = listContacts.SelectedItems.Count > 0;
		listContacts.ItemActivate += (s, e) =>
		{
			DialogResult = DialogResult.OK;
			Close();
		};
		Fill();
	}

	/// <summary>
	/// What the contact is picked for.
	/// </summary>
	public SelectContactType Type { get; }

	/// <summary>
	/// The contact picked, or null.
	/// </summary>
	public ContactItem? SelectedContact => listContacts.SelectedItems.Count > 0 ? listContacts.SelectedItems[0].Tag as ContactItem : null;

	private void Fill()
	{
		string text = textSearch.Text.Trim();
		listContacts.BeginUpdate();
		listContacts.Items.Clear();
		foreach (ContactItem contact in contacts.Where(c => text.Length == 0
			|| c.Caption.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
			|| c.Organization.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
			|| c.Emails.Any(e => e.Email.Address.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)))
		{
			listContacts.Items.Add(new ListViewItem(new[] { contact.Caption, contact.PrimaryEmailAddress ?? string.Empty }) { Tag = contact });
		}
		listContacts.EndUpdate();
	}
}
