using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Forms;

/// <summary>
/// Picks the people of a chat account to invite into a channel: the account's chat contacts
/// (not its channels or rooms) in a list with check boxes, filtered by the text typed.
/// <see cref="SaveClicked"/> says whether the user confirmed, <see cref="SelectedContacts"/>
/// holds the people checked.
/// </summary>
public class FormChatInviteMember : Form
{
	/// <summary>
	/// Kinds of chat contacts that are conversations (or the service itself) rather than people,
	/// by name, so the test holds for the kind enumerations of the contact model and of the UI.
	/// </summary>
	private static readonly HashSet<string> RoomTypeNames = new HashSet<string>(StringComparer.Ordinal)
	{
		"Channel", "Thread", "Conference", "MultiChat", "Team", "TeamChannel", "SlackChannel", "ZALTAVEX_ROOM", "MATRIX_ROOM",
		"TEAMS_CHANNEL", "IMContactType_Chanell", "IMContactType_Group", "System",
	};

	private sealed class ContactEntry
	{
		public ContactEntry(ContactItem contact) => Contact = contact;

		public ContactItem Contact { get; }

		public override string ToString() => Contact.Caption ?? string.Empty;
	}

	private readonly List<ContactEntry> allContacts;
	private readonly HashSet<ContactEntry> checkedContacts = new HashSet<ContactEntry>();
	private readonly TextBox textFilter;
	private readonly CheckedListBox listContacts;
	private readonly Button buttonInvite;
	private bool refilling;

	public FormChatInviteMember(IEnumerable<ContactItem> candidates)
	{
		allContacts = (candidates ?? Enumerable.Empty<ContactItem>())
			.Where(c => c != null)
			.OrderBy(c => c.Caption, StringComparer.CurrentCultureIgnoreCase)
			.Select(c => new ContactEntry(c))
			.ToList();

		Text = "Invite members";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		MinimumSize = new Size(320, 360);
		Size = new Size(380, 460);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, Padding = new Padding(10) };
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.Controls.Add(new Label { Text = "Choose the people to invite (type to search):", AutoSize = true }, 0, 0);
		textFilter = new TextBox { Dock = DockStyle.Fill };
		textFilter.TextChanged += (s, e) => FillList();
		layout.Controls.Add(textFilter, 0, 1);
		listContacts = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
		listContacts.ItemCheck += ListContacts_ItemCheck;
		layout.Controls.Add(listContacts, 0, 2);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(80, 0) };
		buttonInvite = new Button { Text = "Invite", AutoSize = true, MinimumSize = new Size(80, 0), Enabled = false };
		buttonInvite.Click += (s, e) =>
		{
			SaveClicked = true;
			SelectedContacts = allContacts.Where(checkedContacts.Contains).Select(c => c.Contact).ToList();
			DialogResult = DialogResult.OK;
		};
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonInvite);
		layout.Controls.Add(buttons, 0, 3);

		Controls.Add(layout);
		AcceptButton = buttonInvite;
		CancelButton = cancel;
		FillList();
	}

	/// <summary>Whether the user confirmed the invitation.</summary>
	public bool SaveClicked { get; private set; }

	/// <summary>The people chosen (empty unless <see cref="SaveClicked"/>).</summary>
	public IList<ContactItem> SelectedContacts { get; private set; } = new List<ContactItem>();

	/// <summary>
	/// Lets the user choose people of <paramref name="account"/> to invite and returns the
	/// closed dialog with the choice.
	/// </summary>
	public static FormChatInviteMember ShowInviteMember(IWin32Window owner, IIMAccount account)
	{
		var form = new FormChatInviteMember(GetInvitableContacts(account));
		// The window is released at once; the choice stays readable on the returned object.
		using (form)
		{
			form.ShowDialog(owner);
		}
		return form;
	}

	/// <summary>The people among the chat contacts of the account (channels and rooms left out).</summary>
	public static IEnumerable<ContactItem> GetInvitableContacts(IIMAccount account)
	{
		if (account == null)
			return Enumerable.Empty<ContactItem>();
		var seen = new HashSet<string>(StringComparer.Ordinal);
		var result = new List<ContactItem>();
		foreach (Folder folder in account.GetHomeSet(FolderType.Contact))
		{
			foreach (ContactItem contact in folder.GetViewItems<ContactItem>())
			{
				var im = contact.PrimaryIM;
				if (im == null || RoomTypeNames.Overlaps(im.ContactType.ToString().Split(new[] { ", " }, StringSplitOptions.None)))
					continue;
				if (seen.Add(contact.ComponentUid ?? contact.Caption ?? string.Empty))
					result.Add(contact);
			}
		}
		return result;
	}

	private void FillList()
	{
		string filter = textFilter.Text.Trim();
		refilling = true;
		listContacts.BeginUpdate();
		listContacts.Items.Clear();
		foreach (var entry in allContacts)
		{
			if (filter.Length == 0 || entry.ToString().IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0)
				listContacts.Items.Add(entry, checkedContacts.Contains(entry));
		}
		listContacts.EndUpdate();
		refilling = false;
	}

	private void ListContacts_ItemCheck(object? sender, ItemCheckEventArgs e)
	{
		if (refilling || listContacts.Items[e.Index] is not ContactEntry entry)
			return;
		if (e.NewValue == CheckState.Checked)
			checkedContacts.Add(entry);
		else
			checkedContacts.Remove(entry);
		buttonInvite.Enabled = checkedContacts.Count > 0;
	}
}
