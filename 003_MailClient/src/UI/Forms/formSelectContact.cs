using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Controls.TextBox;

namespace MailClient.UI.Forms;

/// <summary>
/// The address book as a picker: a searchable list of contacts. Depending on the purpose it
/// returns one contact, fills the To, Cc and Bcc boxes of a message, collects addresses for a
/// contact list, or just lets the user browse (open a contact, write to it).
/// </summary>
public class formSelectContact : Form
{
	/// <summary>What the picker is used for.</summary>
	public enum SelectContactType
	{
		/// <summary>One contact is picked (<see cref="SelectedContact"/>).</summary>
		ChooseContact,
		/// <summary>One contact with a chat identity is picked.</summary>
		ChooseChatContact,
		/// <summary>Recipients are added to the To, Cc and Bcc boxes.</summary>
		SendMail,
		/// <summary>Addresses are collected in one box (<see cref="textUsers"/>).</summary>
		ChooseEmail,
		/// <summary>The address book is browsed (a window of its own).</summary>
		BrowseList,
	}

	/// <summary>The recipient box the chosen contacts go to.</summary>
	public enum ActiveMailField
	{
		To,
		CC,
		Bcc,
	}

	private readonly SelectContactType type;
	private readonly bool allowEdit;
	private readonly TextBox textSearch;
	private readonly ListView listContacts;
	private readonly Button buttonOk;
	private List<ContactItem> allContacts = new();

	/// <summary>The To box (when filling a message).</summary>
	public ControlContactTextBox textTo;

	/// <summary>The Cc box (when filling a message).</summary>
	public ControlContactTextBox textCC;

	/// <summary>The Bcc box (when filling a message).</summary>
	public ControlContactTextBox textBCC;

	/// <summary>The box of collected addresses (when choosing e-mail addresses).</summary>
	public ControlContactTextBox textUsers;

	/// <param name="type">What the picker is used for.</param>
	/// <param name="allowEdit">The user may type into the recipient boxes too, and open contacts.</param>
	public formSelectContact(SelectContactType type, bool allowEdit)
	{
		this.type = type;
		this.allowEdit = allowEdit;

		Text = type switch
		{
			SelectContactType.BrowseList => "Address book",
			SelectContactType.SendMail => "Select recipients",
			SelectContactType.ChooseEmail => "Select addresses",
			_ => "Select contact",
		};
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = type == SelectContactType.BrowseList;
		MaximizeBox = type == SelectContactType.BrowseList;
		ShowInTaskbar = type == SelectContactType.BrowseList;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(560, type is SelectContactType.SendMail or SelectContactType.ChooseEmail ? 520 : 440);
		MinimumSize = new Size(420, 360);

		textSearch = new TextBox { Dock = DockStyle.Top };
		textSearch.TextChanged += (s, e) => FillList();
		textSearch.KeyDown += textSearch_KeyDown;

		listContacts = new ListView
		{
			Dock = DockStyle.Fill,
			View = View.Details,
			FullRowSelect = true,
			HideSelection = false,
			MultiSelect = type is SelectContactType.SendMail or SelectContactType.ChooseEmail or SelectContactType.BrowseList,
		};
		listContacts.Columns.Add("Name", 230);
		listContacts.Columns.Add(type == SelectContactType.ChooseChatContact ? "Chat" : "E-mail", 260);
		listContacts.SelectedIndexChanged += (s, e) => UpdateButtons();
		listContacts.ItemActivate += (s, e) => ActivateSelection();

		var main = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(10) };
		main.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		main.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		var searchRow = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
		searchRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		searchRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		searchRow.Controls.Add(new Label { Text = "Search:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		textSearch.Dock = DockStyle.Fill;
		searchRow.Controls.Add(textSearch, 1, 0);
		main.Controls.Add(searchRow, 0, 0);
		main.Controls.Add(listContacts, 0, 1);

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };

		if (type is SelectContactType.SendMail or SelectContactType.ChooseEmail)
		{
			main.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			var recipients = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2 };
			recipients.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			recipients.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			if (type == SelectContactType.SendMail)
			{
				textTo = AddRecipientRow(recipients, "To ->", ActiveMailField.To);
				textCC = AddRecipientRow(recipients, "Cc ->", ActiveMailField.CC);
				textBCC = AddRecipientRow(recipients, "Bcc ->", ActiveMailField.Bcc);
			}
			else
			{
				textUsers = AddRecipientRow(recipients, "Add ->", ActiveMailField.To);
			}
			main.Controls.Add(recipients, 0, 2);
		}

		if (type == SelectContactType.BrowseList)
		{
			var close = new Button { Text = "Close", AutoSize = true, DialogResult = DialogResult.Cancel };
			close.Click += (s, e) => Close();
			var write = new Button { Text = "New message", AutoSize = true };
			write.Click += (s, e) => WriteToSelection();
			var open = new Button { Text = "Open", AutoSize = true };
			open.Click += (s, e) => OpenSelection();
			buttons.Controls.Add(close);
			buttons.Controls.Add(write);
			buttons.Controls.Add(open);
			buttonOk = open;
			CancelButton = close;
		}
		else
		{
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
			buttonOk = new Button { Text = "OK", AutoSize = true };
			buttonOk.Click += (s, e) => Confirm();
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(buttonOk);
			CancelButton = cancel;
		}

		Controls.Add(main);
		Controls.Add(buttons);
		UpdateButtons();
	}

	/// <summary>The recipient box that a double-click adds to.</summary>
	public ActiveMailField ActiveField { get; set; } = ActiveMailField.To;

	/// <summary>The contact picked, or null.</summary>
	public ContactItem SelectedContact => listContacts.SelectedItems.Count > 0 ? listContacts.SelectedItems[0].Tag as ContactItem : null;

	/// <summary>All contacts selected in the list.</summary>
	public IEnumerable<ContactItem> SelectedContacts => listContacts.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).OfType<ContactItem>().ToList();

	private ControlContactTextBox AddRecipientRow(TableLayoutPanel panel, string caption, ActiveMailField field)
	{
		var box = new ControlContactTextBox { Dock = DockStyle.Fill, ReadOnly = !allowEdit, Multiline = false };
		var button = new Button { Text = caption, AutoSize = true, MinimumSize = new Size(70, 0) };
		button.Click += (s, e) =>
		{
			ActiveField = field;
			AddSelectionTo(box);
		};
		box.Enter += (s, e) => ActiveField = field;
		int row = panel.RowCount++;
		panel.Controls.Add(button, 0, row);
		panel.Controls.Add(box, 1, row);
		return box;
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		LoadContacts();
		FillList();
		textSearch.Focus();
	}

	/// <summary>
	/// The contacts offered: all contacts (those with an e-mail address when addresses are
	/// needed), or the chat contacts of the chat accounts.
	/// </summary>
	private void LoadContacts()
	{
		IEnumerable<ContactItem> contacts;
		var manager = Program.AccountManager;
		if (type == SelectContactType.ChooseChatContact)
		{
			contacts = manager.LocalIMAccounts
				.SelectMany(account => account.GetHomeSet(FolderType.Contact))
				.SelectMany(folder => folder.ContactItems)
				.Where(contact => contact.InstantMessengers.Count > 0);
		}
		else
		{
			contacts = manager.AllContactsFolder.ContactItems;
			if (type is SelectContactType.SendMail or SelectContactType.ChooseEmail)
				contacts = contacts.Where(contact => contact.Emails.Count > 0);
		}
		allContacts = contacts
			.Distinct()
			.OrderBy(contact => contact.Caption, StringComparer.CurrentCultureIgnoreCase)
			.ToList();
	}

	private static string SecondColumn(ContactItem contact, bool chat)
		=> chat ? contact.PrimaryIM?.DisplayName ?? contact.PrimaryIM?.Uin ?? string.Empty : contact.PrimaryEmailAddress ?? string.Empty;

	private void FillList()
	{
		string filter = textSearch.Text.Trim();
		bool chat = type == SelectContactType.ChooseChatContact;
		listContacts.BeginUpdate();
		try
		{
			listContacts.Items.Clear();
			foreach (var contact in allContacts)
			{
				string second = SecondColumn(contact, chat);
				if (filter.Length > 0
					&& contact.Caption.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0
					&& second.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0
					&& !contact.Emails.Any(email => email.Email?.Address?.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0))
					continue;
				var item = new ListViewItem(contact.Caption) { Tag = contact };
				item.SubItems.Add(second);
				listContacts.Items.Add(item);
			}
			if (listContacts.Items.Count > 0 && type is SelectContactType.ChooseContact or SelectContactType.ChooseChatContact)
				listContacts.Items[0].Selected = true;
		}
		finally
		{
			listContacts.EndUpdate();
		}
		UpdateButtons();
	}

	private void textSearch_KeyDown(object sender, KeyEventArgs e)
	{
		// Arrows move from the search box into the list, Enter takes the selection.
		if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && listContacts.Items.Count > 0)
		{
			listContacts.Focus();
			if (listContacts.SelectedItems.Count == 0)
				listContacts.Items[0].Selected = true;
			e.Handled = true;
		}
		else if (e.KeyCode == Keys.Enter)
		{
			ActivateSelection();
			e.SuppressKeyPress = true;
		}
	}

	private void UpdateButtons()
	{
		if (type is SelectContactType.ChooseContact or SelectContactType.ChooseChatContact or SelectContactType.BrowseList)
			buttonOk.Enabled = SelectedContact != null;
		else
			buttonOk.Enabled = true;
	}

	private void ActivateSelection()
	{
		switch (type)
		{
			case SelectContactType.SendMail:
				AddSelectionTo(ActiveField switch { ActiveMailField.CC => textCC, ActiveMailField.Bcc => textBCC, _ => textTo });
				break;
			case SelectContactType.ChooseEmail:
				AddSelectionTo(textUsers);
				break;
			case SelectContactType.BrowseList:
				OpenSelection();
				break;
			default:
				Confirm();
				break;
		}
	}

	/// <summary>Adds the selected contacts to a recipient box, each once.</summary>
	private void AddSelectionTo(ControlContactTextBox box)
	{
		if (box == null)
			return;
		var blocks = new List<TextBlock>(box.TextBlocks);
		foreach (var contact in SelectedContacts)
		{
			if (blocks.OfType<ContactTextBlock>().Any(block => ReferenceEquals(block.Contact, contact)))
				continue;
			blocks.Add(new ContactTextBlock(box, contact));
		}
		box.TextBlocks = blocks;
	}

	private void Confirm()
	{
		if (type is SelectContactType.ChooseContact or SelectContactType.ChooseChatContact && SelectedContact == null)
			return;
		DialogResult = DialogResult.OK;
		Close();
	}

	private void OpenSelection()
	{
		var contacts = SelectedContacts.ToList();
		if (contacts.Count > 0)
			UIUtils.OpenMultipleItems(this, contacts);
	}

	private void WriteToSelection()
	{
		var addresses = SelectedContacts.Select(c => c.PrimaryEmailAddress).Where(a => !string.IsNullOrEmpty(a)).ToList();
		UIUtils.ShowNewMessage(string.Join("; ", addresses));
	}
}
