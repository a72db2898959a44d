using System.Linq;
using MailClient.Storage.Application;

namespace MailClient.UI.UndoManager.ItemTransfers;

/// <summary>
/// Items that went from one folder to another: what an undo of a move needs to bring them back.
/// </summary>
public sealed class ItemTransfer
{
	public ItemTransfer(Folder source, Folder target, IEnumerable<StoredItem> items)
	{
		Source = source ?? throw new ArgumentNullException(nameof(source));
		Target = target ?? throw new ArgumentNullException(nameof(target));
		Items = (items ?? Enumerable.Empty<StoredItem>()).ToList();
	}

	/// <summary>The folder the items came from.</summary>
	public Folder Source { get; }

	/// <summary>The folder the items went to.</summary>
	public Folder Target { get; }

	public IReadOnlyList<StoredItem> Items { get; }

	/// <summary>The same items going the other way.</summary>
	public ItemTransfer Reverse() => new ItemTransfer(Target, Source, Items);

	/// <summary>One transfer per source folder of the items (items without a folder are left out).</summary>
	public static IEnumerable<ItemTransfer> FromItems(IEnumerable<StoredItem> items, Folder target)
		=> items.Where(i => i.Folder != null && !ReferenceEquals(i.Folder, target))
			.GroupBy(i => i.Folder)
			.Select(g => new ItemTransfer(g.Key, target, g));
}
