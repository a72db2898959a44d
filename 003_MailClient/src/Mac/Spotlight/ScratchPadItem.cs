/*
 * One scratch-pad row: a scratch type plus optional account, item type and subtype keys, carrying
 * a ulong value and a string value.
 */
using MailClient.Storage.Data;

namespace MailClient.Mac.Spotlight;

public class ScratchPadItem(ulong oid) : RepositoryItem(oid), IScratchPadItem
{
	public string?     AccountId   { get; set; }
	public ScratchType ScratchType { get; set; }
	public ItemType    ItemType    { get; set; }
	public SubType     SubType     { get; set; }
	public ulong       UlongValue  { get; set; }
	public string?     StringValue { get; set; }

	/// <summary>
	/// The copy gets oid 0, so storing it allocates a new key instead of reusing this row's id.
	/// </summary>
	public override IRepositoryItem Copy() =>
		new ScratchPadItem(0UL)
		{
			AccountId   = AccountId,
			ScratchType = ScratchType,
			ItemType    = ItemType,
			SubType     = SubType,
			UlongValue  = UlongValue,
			StringValue = StringValue
		};

	public override string ToString() => $"Type={ScratchType}, [AccId=\"{AccountId}\", ItemType=\"{ItemType}\", OpType=\"{SubType}\", UlVal={UlongValue}, StrVal={StringValue}]";

	/// <summary>
	/// Column names in the Scratchpad table; SimpleScratch passes UlongValue to Modify when only
	/// the value changed.
	/// </summary>
	public static class FieldNames
	{
		public const string Oid         = "id";
		public const string AccountId   = "accountId";
		public const string ScratchType = "scratchType";
		public const string ItemType    = "itemType";
		public const string SubType     = "subType";
		public const string UlongValue  = "ulongValue";
		public const string StringValue = "stringValue";
	}
}
