using System.ComponentModel;
using System.Runtime.CompilerServices;
using MailClient.Storage.Query;
using Newtonsoft.Json;

namespace MailClient.Storage.Application;

/// <summary>
/// What every stored item has: its id (oid) in the store, its folder, categories, dates and the change notification
/// that the UI binds to. The values marked [JsonProperty] are the item's stored payload.
/// Setting a value saves the item, unless it is between BeginUpdate and EndUpdate.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public abstract class StoredItem : INotifyPropertyChanged, ICategorizableItem, MailClient.UI.IItemWithFolder
{
	int updateLevel;
	bool changedInUpdate;
	string? revertPayload;

	protected StoredItem()
	{
		Created = Updated = DateTime.UtcNow;
	}

	/// <summary>The item's id in its folder's store (0 while not stored).</summary>
	public ulong Oid { get; internal set; }

	/// <summary>The folder that holds the item, or null for an item not (yet) stored.</summary>
	public Folder? Folder { get; internal set; }

	/// <summary>An item that no folder holds (a copy, or one not saved yet).</summary>
	public bool IsGhost => Folder == null || Oid == 0;

	/// <summary>
	/// The account of the item: that of its folder; for an item not stored yet, the one it was given
	/// for the folder it is going to.
	/// </summary>
	public string? AccountId
	{
		get => Folder?.AccountId ?? accountId;
		set => accountId = value;
	}

	[JsonProperty("AccountId")]
	string? accountId;

	public MailClient.Accounts.IAccountWithFolder? Account => Folder?.Account;

	[JsonProperty]
	public DateTime Created { get; set; }

	[JsonProperty]
	public DateTime Updated { get; set; }

	[JsonProperty]
	public CategoryNameSet CategoryNames { get; private set; } = new CategoryNameSet();

	ISet<string> ICategorizableItem.CategoryNames => CategoryNames;

	public bool HasCategory => CategoryNames.Count > 0;

	/// <summary>The bits that ItemFlagsQuery tests.</summary>
	public virtual ItemFlags QueryFlags => ItemFlags.None;

	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>Holds back saving until EndUpdate.</summary>
	public void BeginUpdate()
	{
		if (updateLevel++ == 0)
		{
			changedInUpdate = false;
			revertPayload = ItemSerializer.Serialize(this);
		}
	}

	/// <summary>Ends an update and saves what changed in it.</summary>
	public void EndUpdate()
	{
		if (updateLevel > 0 && --updateLevel == 0 && changedInUpdate)
			Save();
	}

	/// <summary>Ends an update and takes back what changed in it.</summary>
	public void EndUpdateWithRevert()
	{
		if (updateLevel > 0 && --updateLevel == 0 && changedInUpdate && revertPayload != null)
		{
			ItemSerializer.Populate(revertPayload, this);
			OnPropertyChanged(string.Empty);
		}
	}

	/// <summary>Writes the item to its folder's store.</summary>
	public void Save()
	{
		Updated = DateTime.UtcNow;
		Folder?.SaveItem(this);
	}

	protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
	{
		if (EqualityComparer<T>.Default.Equals(field, value))
			return false;
		field = value;
		OnPropertyChanged(propertyName);
		if (updateLevel > 0)
			changedInUpdate = true;
		else
			Save();
		return true;
	}

	protected void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>A copy of the item that no folder holds.</summary>
	public virtual StoredItem CloneItem()
	{
		var copy = (StoredItem)Activator.CreateInstance(GetType(), true)!;
		ItemSerializer.Populate(ItemSerializer.Serialize(this), copy);
		return copy;
	}
}
