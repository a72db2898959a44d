/*
 * Scratch subclasses hold small values kept in a scratch pad. Load reads matching rows from the
 * IScratchPad's repository, and Save writes changes back. ItemsScratch exposes the matching rows'
 * values as IDs and, once marked processed, removes exactly those rows on Save. SimpleScratch
 * keeps one ulong: Save inserts a row if none was loaded, updates the first row when the value
 * changed, and deletes any extra rows. Load has to run before Save for existing rows to be reused
 * rather than duplicated.
 */
using System.Collections.Generic;
using System.Linq;

namespace MailClient.Mac.Spotlight;

public class Scratch
{
	public virtual void Load(IScratchPad scratchPad) { }
	public virtual void Save(IScratchPad scratchPad) { }
}

public class DeleteDomainsScratch : Scratch
{
	public string[] IDs;
}

public class ItemsScratch : Scratch
{
	public ulong[] IDs = [];

	public SubType       subType;
	public string?       accountId;
	public ItemType      itemType;
	public bool          processed;

	List<IScratchPadItem>? items;

	public override void Load(IScratchPad scratchPad)
	{
		items = scratchPad.Repository?.GetItems(ScratchType.Items, accountId, itemType, subType);
		IDs = items!.Select(x => x.UlongValue).ToArray();
	}

	public override void Save(IScratchPad scratchPad)
	{
		// Only the rows read by the last Load are removed, so rows stored after that Load survive.
		if (processed && items != null)
			scratchPad.Repository?.Remove(this, items);
	}
}

public class SimpleScratch : Scratch
{
	public ScratchType scratchType;
	public string?     accountId;
	public ItemType?   itemType;
	public SubType?    subType;
	public ulong       value;

	List<IScratchPadItem>? items;

	public override void Load(IScratchPad scratchPad)
	{
		items = scratchPad.Repository?.GetItems(scratchType, accountId, itemType, subType);
		if (items.Count != 0) {
			value = items[0].UlongValue;
		}
	}

	public override void Save(IScratchPad scratchPad)
	{
		// Without a prior Load, items is empty here and Save always inserts a new row.
		items ??= [];

		if (items.Count == 0) {
			// Oid 0 marks the entry as new, so the repository's Store assigns it a fresh primary
			// key.
			var entry     = new ScratchPadItem(0UL);
			entry.ScratchType = scratchType;
			entry.UlongValue  = value;
			if (subType   != null) entry.SubType = (SubType)subType;
			if (accountId != null) entry.AccountId = accountId;
			if (itemType  != null) entry.ItemType  = (ItemType)itemType;

			items.Add(entry);
			scratchPad.Repository?.Add(this, items);
			return;
		}

		if (items [0].UlongValue != value) {
			items [0].UlongValue = value;
			scratchPad.Repository?.Modify(this, items, [ScratchPadItem.FieldNames.UlongValue]);
		}

		// Extra rows with the same keys are deleted so later loads see a single value; three
		// loaded rows keep items[0] and remove the other two.
		if (items.Count > 1) {
			var leftovers = items.GetRange(1, items.Count - 1);
			items.RemoveRange(1, items.Count - 1);
			scratchPad.Repository?.Remove(this, leftovers);
		}
	}
}
