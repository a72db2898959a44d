using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// The mails of a folder (or of a filtered folder) with the changes the mail lists make on
/// several of them at once.
/// </summary>
public class MailItemCollection : IEnumerable<MailItem>
{
	private readonly FolderItems<MailItem> items;

	public MailItemCollection(FolderItems<MailItem> items)
	{
		this.items = items;
	}

	public static implicit operator MailItemCollection(FolderItems<MailItem> items) => new MailItemCollection(items);

	/// <summary>
	/// The mails, as a list.
	/// </summary>
	public List<MailItem> ToList() => items.ToList();

	/// <summary>
	/// Gives each of the mails exactly these categories.
	/// </summary>
	public void SetItemsCategories(IEnumerable<MailItem> mails, ICollection<string> categoryNames)
	{
		foreach (MailItem mail in mails.ToList())
		{
			if (mail.CategoryNames.SetEquals(categoryNames))
				continue;
			mail.CategoryNames.Clear();
			mail.CategoryNames.UnionWith(categoryNames);
			mail.Save();
		}
	}

	public IEnumerator<MailItem> GetEnumerator() => items.GetEnumerator();

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
