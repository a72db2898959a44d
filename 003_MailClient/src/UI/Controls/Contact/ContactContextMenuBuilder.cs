using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls;
using MailClient.Contact;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Contact;

/// <summary>
/// Builds the chat entries of a contact's context menu: the group the contact is in, and the
/// authorization of the contact on its chat account.
/// </summary>
public class ContactContextMenuBuilder
{
	/// <summary>
	/// What a chat entry of the menu acts on: a contact of a chat account.
	/// </summary>
	public class ContactIMTag
	{
		public ContactIMTag(IIMAccount account, ContactItem contact)
		{
			Account = account;
			Contact = contact;
		}

		public IIMAccount Account { get; }

		public ContactItem Contact { get; }
	}

	private readonly Control owner;

	public ContactContextMenuBuilder(Control owner)
	{
		this.owner = owner;
	}

	/// <summary>
	/// The contact the menu is shown for.
	/// </summary>
	public ContactItem? FocusedContact { get; set; }

	/// <summary>
	/// Fills the item with the chat groups of the folder's contacts (and "no group"); the group of
	/// the contact is checked, and choosing another moves the contact into it.
	/// </summary>
	public void CreateGroupsMenu(ToolStripMenuItem menuItem, ContactIMTag tag, Folder folder)
	{
		menuItem.DropDownItems.Clear();
		string current = tag.Contact.PrimaryIM?.Group ?? string.Empty;
		var groups = folder.GetViewItems<ContactItem>()
			.Select(c => c.PrimaryIM?.Group)
			.Where(g => !string.IsNullOrEmpty(g))
			.Distinct(StringComparer.CurrentCulture)
			.OrderBy(g => g, StringComparer.CurrentCultureIgnoreCase)
			.ToList();
		groups.Insert(0, string.Empty);
		foreach (string? group in groups)
		{
			string name = group ?? string.Empty;
			var item = new ToolStripMenuItemEx(name.Length == 0 ? MailClient.Resources.UI.Controls_base.NoGroup : name)
			{
				Checked = string.Equals(name, current, StringComparison.CurrentCulture),
				Tag = tag,
			};
			item.Click += (sender, e) => MoveToGroup(tag, name);
			menuItem.DropDownItems.Add(item);
		}
	}

	/// <summary>
	/// Inserts at the position the entries that add the contact to the account's roster (asking for
	/// its authorization) and remove its authorization; the position moves past them.
	/// </summary>
	public void addIMAuthorizationContextMenu(ContactIMTag tag, ToolStripItemCollection items, ref int position)
	{
		if (tag.Contact.PrimaryIM is not ContactIM im)
		{
			return;
		}
		var addItem = new ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.IMRequestAuthorization) { Tag = tag };
		addItem.Click += (sender, e) => tag.Account.AddContact(im);
		items.Insert(position++, addItem);
		var removeItem = new ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.IMRemoveAuthorization) { Tag = tag };
		removeItem.Click += (sender, e) => tag.Account.RemoveAuthorization(im);
		items.Insert(position++, removeItem);
	}

	/// <summary>
	/// Inserts at the position the chat entries of the contact for the given chat account, or, when
	/// none is given, for the account of the contact's folder if it is a chat account, else for every
	/// connected chat account; the position moves past them.
	/// </summary>
	public void CreateIMContextMenu(ContactItem contact, ToolStripItemCollection items, IIMAccount? account, ref int position)
	{
		if (contact.PrimaryIM == null)
		{
			return;
		}
		var accounts = account != null ? new List<IIMAccount> { account }
			: contact.Folder?.Account is IIMAccount folderAccount ? new List<IIMAccount> { folderAccount }
			: Program.AccountManager.Accounts.OfType<IIMAccount>().Where(a => a.IsConnected()).ToList();
		foreach (var imAccount in accounts)
		{
			addIMAuthorizationContextMenu(new ContactIMTag(imAccount, contact), items, ref position);
		}
	}

	private void MoveToGroup(ContactIMTag tag, string group)
	{
		if (tag.Contact.PrimaryIM is ContactIM im && !string.Equals(im.Group, group, StringComparison.CurrentCulture))
		{
			tag.Contact.UpdatePrimaryIM(im.WithGroup(group));
			owner.Invalidate();
		}
	}
}
