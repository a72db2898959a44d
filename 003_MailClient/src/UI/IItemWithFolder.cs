using MailClient.Storage.Application;

namespace MailClient.UI;

/// <summary>
/// An item that is kept in a folder.
/// </summary>
public interface IItemWithFolder
{
	Folder? Folder { get; }
}
