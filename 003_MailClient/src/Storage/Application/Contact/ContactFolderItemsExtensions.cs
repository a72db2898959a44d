namespace MailClient.Storage.Application.Contact;

/// <summary>
/// Look-ups of contacts among the items of a folder.
/// </summary>
public static class ContactFolderItemsExtensions
{
	/// <summary>
	/// The contacts that have the chat id (as their id on a service or their account-specific id),
	/// compared ignoring case.
	/// </summary>
	public static IEnumerable<ContactItem> FindItemsByUin(this FolderItems<ContactItem> items, string uin)
	{
		return items.Where(c => c.InstantMessengers.Any(im =>
			string.Equals(im.Uin, uin, StringComparison.OrdinalIgnoreCase) ||
			string.Equals(im.SpecificUin, uin, StringComparison.OrdinalIgnoreCase)));
	}
}
