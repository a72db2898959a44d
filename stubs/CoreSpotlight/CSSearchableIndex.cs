// Stand-in for macOS CoreSpotlight's CSSearchableIndex: the search index of the application's
// items. The host has no system search, so the index keeps its items in memory; completion
// handlers run on the thread pool, as the system's do.
using Foundation;

namespace CoreSpotlight;

public class CSSearchableIndex : NSObject
{
	private readonly Dictionary<string, CSSearchableItem> items = new Dictionary<string, CSSearchableItem>();

	private CSSearchableIndex()
	{
	}

	public static CSSearchableIndex DefaultSearchableIndex { get; } = new CSSearchableIndex();

	/// <summary>
	/// Adds the items, replacing those with the same identifier.
	/// </summary>
	public void Index(CSSearchableItem[] items, Action<NSError?> completionHandler)
	{
		lock (this.items)
		{
			foreach (var item in items)
			{
				this.items[item.UniqueIdentifier] = item;
			}
		}
		Complete(completionHandler);
	}

	public void Delete(string[] identifiers, Action<NSError?> completionHandler)
	{
		lock (items)
		{
			foreach (var identifier in identifiers)
			{
				items.Remove(identifier);
			}
		}
		Complete(completionHandler);
	}

	public void DeleteAll(Action<NSError?> completionHandler)
	{
		lock (items)
		{
			items.Clear();
		}
		Complete(completionHandler);
	}

	/// <summary>
	/// Removes the items of the domains (and of their subdomains, whose identifiers begin with the
	/// domain and a dot).
	/// </summary>
	public Task DeleteWithDomainAsync(string[] domainIdentifiers)
	{
		lock (items)
		{
			foreach (var key in items.Where(p => domainIdentifiers.Any(d => p.Value.DomainIdentifier == d || p.Value.DomainIdentifier.StartsWith(d + ".", StringComparison.Ordinal))).Select(p => p.Key).ToList())
			{
				items.Remove(key);
			}
		}
		return Task.Run(() => { });
	}

	private static void Complete(Action<NSError?> completionHandler) => ThreadPool.QueueUserWorkItem(_ => completionHandler(null));
}
