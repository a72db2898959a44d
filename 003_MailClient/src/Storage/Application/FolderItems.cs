using System.Collections;
using MailClient.Accounts;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;

namespace MailClient.Storage.Application;

/// <summary>
/// The items of one kind in a folder: read from the store on first use, kept in memory, and written back as they
/// are added, changed, moved or removed. The items of a virtual (filtered or aggregated) folder come from the
/// folders it stands for and are read again on every use.
/// </summary>
public class FolderItems<T> : IEnumerable<T> where T : StoredItem
{
	List<T>? items;
	int activations;

	internal FolderItems(Folder folder)
	{
		Folder = folder;
	}

	public Folder Folder { get; }

	public event EventHandler<ItemEventArgs<T>>? NewItems;

	public event EventHandler<ItemEventArgs<T>>? RemoveItems;

	public event EventHandler<ItemPropertyChangedEventArgs<T>>? RefreshItems;

	/// <summary>Whether something listens to this folder's changes (Activate/Deactivate are counted).</summary>
	public bool IsActive => activations > 0;

	public int Count => Items.Count;

	public int GetCount() => Count;

	public bool HasAny() => Count > 0;

	/// <summary>How many of the folder's items satisfy the condition.</summary>
	public int GetCount(MailClient.Storage.Query.QueryCondition condition) => condition == null ? Count : Items.Count(item => condition.Matches(item));

	/// <summary>Whether any of the folder's items satisfies the condition.</summary>
	public bool HasAny(MailClient.Storage.Query.QueryCondition condition) => condition == null ? HasAny() : Items.Any(item => condition.Matches(item));

	List<T> Items
	{
		get
		{
			if (!Folder.IsPhysical)
				return Folder.GetViewItems<T>().ToList();
			return items ??= Folder.LoadItems<T>();
		}
	}

	/// <summary>Starts listening to this folder (loads its items).</summary>
	public void Activate(bool load = true)
	{
		activations++;
		if (load)
			_ = Items;
	}

	public void Deactivate(bool unload = true)
	{
		if (activations > 0)
			activations--;
		if (unload && activations == 0)
			items = null;
	}

	internal void Unload() => items = null;

	/// <summary>Loads the items now, so that the first use does not wait.</summary>
	public void Prefetch() => _ = Items;

	public System.Threading.Tasks.Task PrefetchAsync() => System.Threading.Tasks.Task.Run(Prefetch);

	/// <summary>
	/// Loads the folder's items with everything of the given ones (their links, attachments) before
	/// they are shown; the items of this store are complete once read, so reading them is enough at
	/// any priority.
	/// </summary>
	public System.Threading.Tasks.Task PrefetchAsync(IEnumerable<T> itemsToLoad, MailClient.Common.UI.PrefetchType type, MailClient.Storage.Synchronization.SynchronizationPriority priority, CancellationToken cancellationToken)
		=> System.Threading.Tasks.Task.Run(() =>
		{
			cancellationToken.ThrowIfCancellationRequested();
			Prefetch();
		}, cancellationToken);

	public void Add(T item) => AddRange(new[] { item }, CancellationToken.None);

	public void Add(T item, CancellationToken cancellationToken) => AddRange(new[] { item }, cancellationToken);

	/// <summary>Stores the items in this folder.</summary>
	public void AddRange(IEnumerable<T> newItems, CancellationToken cancellationToken = default)
	{
		var target = Folder.PhysicalTarget;
		var added = new List<T>();
		foreach (var item in newItems)
		{
			cancellationToken.ThrowIfCancellationRequested();
			item.Folder = target;
			item.Oid = 0;
			target.SaveItem(item);
			target.GetItems<T>().items?.Add(item);
			added.Add(item);
		}
		if (added.Count > 0)
			target.GetItems<T>().OnNewItems(added);
	}

	public void Remove(T item) => RemoveRange(new[] { item });

	public void Remove(T item, CancellationToken cancellationToken) => RemoveRange(new[] { item }, cancellationToken);

	/// <summary>Deletes the items from the store.</summary>
	public void RemoveRange(IEnumerable<T> oldItems, CancellationToken cancellationToken = default)
	{
		foreach (var group in oldItems.ToList().GroupBy(i => i.Folder))
		{
			if (group.Key == null)
				continue;
			foreach (var item in group)
			{
				cancellationToken.ThrowIfCancellationRequested();
				group.Key.DeleteItem(item);
			}
			var owner = group.Key.GetItems<T>();
			owner.items?.RemoveAll(i => group.Contains(i));
			owner.OnRemoveItems(group.ToList());
		}
	}

	/// <summary>Deletes every item of this folder.</summary>
	public void Clear(CancellationToken cancellationToken = default)
	{
		cancellationToken.ThrowIfCancellationRequested();
		RemoveRange(Items);
	}

	public void Move(T item, Folder target) => MoveRange(new[] { item }, target);

	public void Move(T item, Folder target, CancellationToken cancellationToken) => MoveRange(new[] { item }, target, cancellationToken);

	/// <summary>Moves the items into another folder.</summary>
	public void MoveRange(IEnumerable<T> moved, Folder target, CancellationToken cancellationToken = default)
	{
		var list = moved.ToList();
		RemoveRange(list);
		target.GetItems<T>().AddRange(list, cancellationToken);
	}

	public T Copy(T item, Folder target) => CopyRange(new[] { item }, target).First();

	public T Copy(T item, Folder target, CancellationToken cancellationToken) => CopyRange(new[] { item }, target, cancellationToken).First();

	/// <summary>Stores copies of the items in another folder and returns them.</summary>
	public IList<T> CopyRange(IEnumerable<T> copied, Folder target, CancellationToken cancellationToken = default)
	{
		var copies = copied.Select(i => (T)i.CloneItem()).ToList();
		target.GetItems<T>().AddRange(copies, cancellationToken);
		return copies;
	}

	/// <summary>Moves the items into another folder; <paramref name="progress"/> (when given) learns how many were moved.</summary>
	public void MoveRange(IEnumerable<T> moved, Folder target, CancellationToken cancellationToken, IProgress<int>? progress)
	{
		var list = moved.ToList();
		MoveRange(list, target, cancellationToken);
		progress?.Report(list.Count);
	}

	/// <summary>Stores copies of the items in another folder and returns them; <paramref name="progress"/> (when given) learns how many were copied.</summary>
	public IList<T> CopyRange(IEnumerable<T> copied, Folder target, CancellationToken cancellationToken, IProgress<int>? progress)
	{
		var copies = CopyRange(copied, target, cancellationToken);
		progress?.Report(copies.Count);
		return copies;
	}

	public IEnumerable<T> OrderBy(OrderModifier order) => order.Apply(Items);

	public IEnumerable<T> OrderByAndLimit(OrderModifier order, int limit) => order.Apply(Items).Take(limit);

	/// <summary>Finds an item by a named field's value ("UniqueId", "ComponentUid", ...).</summary>
	public T? FindItemBy(string field, object? value) => Items.FirstOrDefault(i => Equals(QueryCondition.GetFieldValue(i, field), value));

	public T? FindItemByUniqueId(string uniqueId) => FindItemBy("UniqueId", uniqueId);

	public T? FindItemByComponentUid(string componentUid) => FindItemBy("ComponentUid", componentUid);

	/// <summary>The item with the given key, or null.</summary>
	public T? FindItemByOid(ulong oid) => Items.FirstOrDefault(i => i.Oid == oid);

	#region changes of several mails at once

	static void ChangeMails(IEnumerable<MailItem> mails, Action<MailItem> change)
	{
		foreach (var mail in mails.ToList())
		{
			mail.BeginUpdate();
			change(mail);
			mail.EndUpdate();
		}
	}

	public void MarkAsRead(IEnumerable<MailItem> mails) => ChangeMails(mails, m => m.IsUnread = false);

	public void MarkAsUnread(IEnumerable<MailItem> mails) => ChangeMails(mails, m => m.IsUnread = true);

	public void Flag(IEnumerable<MailItem> mails) => ChangeMails(mails, m => m.Flagged = true);

	public void UnFlag(IEnumerable<MailItem> mails) => ChangeMails(mails, m => m.Flagged = false);

	public void Snooze(IEnumerable<MailItem> mails, DateTime until) => ChangeMails(mails, m => m.Snooze(until));

	/// <summary>Snoozes the mails until the time; null brings snoozed mails back.</summary>
	public void Snooze(IEnumerable<MailItem> mails, DateTime? until) => ChangeMails(mails, m =>
	{
		if (until.HasValue)
			m.Snooze(until.Value);
		else
			m.ShowAfterDate = m.ReceivedDate;
	});

	/// <summary>
	/// Reads the content of the mails in the background (their structure, and their attachments
	/// for the fuller kinds of prefetch), so that they show at once; the callback (on a worker
	/// thread) tells how it ended.
	/// </summary>
	public void Prefetch(IEnumerable<MailItem> mails, MailClient.Common.UI.PrefetchType type, MailClient.Storage.Synchronization.SynchronizationPriority priority, Action<MailClient.Storage.Synchronization.PrefetchCompletedEventArgs> completed)
	{
		var list = mails.ToList();
		System.Threading.Tasks.Task.Run(() =>
		{
			try
			{
				foreach (var mail in list)
				{
					_ = mail.MimeStructure;
					if (type != MailClient.Common.UI.PrefetchType.Highest)
						_ = mail.Attachments.ToList();
					mail.DownloadState = MailClient.Storage.Mail.MailDownloadState.Full;
				}
				completed(new MailClient.Storage.Synchronization.PrefetchCompletedEventArgs(CompletionStatus.Complete, null));
			}
			catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is FormatException || ex is InvalidOperationException)
			{
				completed(new MailClient.Storage.Synchronization.PrefetchCompletedEventArgs(CompletionStatus.Failed, ex));
			}
		});
	}

	/// <summary>Marks the mails as no longer new.</summary>
	public void RemoveRecentFlag(IEnumerable<MailItem> mails) => ChangeMails(mails, m => m.IsRecent = false);

	#endregion

	internal void OnNewItems(IList<T> added)
	{
		Folder.OnItemsChanged();
		NewItems?.Invoke(this, new ItemEventArgs<T>(added));
	}

	internal void OnRemoveItems(IList<T> removed)
	{
		Folder.OnItemsChanged();
		RemoveItems?.Invoke(this, new ItemEventArgs<T>(removed));
	}

	internal void OnItemChanged(T item)
	{
		Folder.OnItemsChanged();
		RefreshItems?.Invoke(this, new ItemPropertyChangedEventArgs<T>());
	}

	public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	/// <summary>The folder's items as a store that can be searched by query.</summary>
	public FolderItems<T> ItemRepository => this;

	/// <summary>The folder's items that satisfy the condition.</summary>
	public IEnumerable<T> Find(QueryCondition condition) => Items.Where(item => condition.Matches(item)).ToList();
}
