using System.Globalization;

namespace MailClient.UI.Folders;

/// <summary>
/// The item count shown for a folder: all its items, and of them the unread ones.
/// </summary>
public readonly struct FolderCount
{
	private FolderCount(int total, int unread)
	{
		Total = total;
		Unread = unread;
	}

	public int Total { get; }

	public int Unread { get; }

	/// <summary>
	/// A count of all items, none of them counted as unread.
	/// </summary>
	public static FolderCount All(int count) => new FolderCount(count, 0);

	public override string ToString() => (Unread > 0 ? Unread : Total).ToString(CultureInfo.CurrentCulture);
}
