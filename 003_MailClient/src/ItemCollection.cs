using MailClient.Storage.Application;

namespace MailClient;

/// <summary>The items of one kind in a folder, whose stored records are of type <typeparamref name="T2"/>.</summary>
public class ItemCollection<T1, T2> : FolderItems<T1> where T1 : StoredItem
{
	internal ItemCollection(Folder folder)
		: base(folder)
	{
	}
}
