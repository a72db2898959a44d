/*
 * Stores scratch-pad items in the Scratchpad SQLite table through the DbRepository base. The
 * constructor prepares a reusable insert command and a delete-all command. It also reads the
 * column ordinals once from a SELECT *, so Load can read rows by position. Store inserts an item
 * and returns a copy carrying its assigned id. Update rewrites only the two value columns, and
 * GetItems builds a filtered SELECT from whichever keys are given.
 */
using System.Data;
using System.Text;
using MailClient.Storage.Data;
using Microsoft.Data.Sqlite;

namespace MailClient.Mac.Spotlight;

public class ScratchPadRepository : DbRepository<IScratchPadItem>
{
	const string mainFilename  = "scratchpad";
	const string mainTableName = "Scratchpad";

	IDbCommand addCommand;
	IDbCommand deleteAllCommand;

	readonly int ordinalId;
	readonly int ordinalScratchType;
	readonly int ordinalSubType;
	readonly int ordinalAccountId;
	readonly int ordinalItemType;
	readonly int ordinalUlongValue;
	readonly int ordinalStringValue;

	public ScratchPadRepository(
		DataStore              dataStore,
		string                 dbLocation,
		SingleFileDatabaseContext? singleFileDatabaseContext
	) : base(dataStore, dbLocation, mainTableName, singleFileDatabaseContext, [mainFilename], [], false)
	{
		// Prepared once and reused by every Clear call; OnDisposing releases it along with the
		// insert command.
		deleteAllCommand             = databaseConnection.CreateCommand();
		deleteAllCommand.CommandText = @"DELETE FROM Scratchpad;";
		deleteAllCommand.Prepare();

		addCommand             = databaseConnection.CreateCommand();
		addCommand.CommandText = @"INSERT INTO Scratchpad (id, scratchType, subType, accountId, itemType, ulongValue, stringValue)
				VALUES (@id, @scratchType, @subType, @accountId, @itemType, @ulongValue, @stringValue);
				SELECT @id;";
		addCommand.Prepare();

		// The query runs only to learn column positions from the result schema, so no rows need to
		// be read and an empty table works too.
		using (var cmd = databaseConnection.CreateCommand()) {
			cmd.CommandText = @"SELECT * FROM Scratchpad;";
			using (var reader = cmd.ExecuteReader()) {
				ordinalId          = reader.GetOrdinal("id");
				ordinalScratchType = reader.GetOrdinal("scratchType");
				ordinalSubType     = reader.GetOrdinal("subType");
				ordinalAccountId   = reader.GetOrdinal("accountId");
				ordinalItemType    = reader.GetOrdinal("itemType");
				ordinalUlongValue  = reader.GetOrdinal("ulongValue");
				ordinalStringValue = reader.GetOrdinal("stringValue");
			}
		}
	}

	public void Clear()
	{
		// The delete runs in its own transaction, and the shared command has to be bound to that
		// transaction before it executes.
		using var t = databaseConnection.BeginTransaction();
		deleteAllCommand.Transaction = t;
		deleteAllCommand.ExecuteNonQuery();
		t.Commit();
	}

	protected override void OnDisposing()
	{
		addCommand.Dispose();
		deleteAllCommand.Dispose();
		base.OnDisposing();
	}

	public override int HighestSupportedVersion => 1;

	protected override IScratchPadItem Load(IDataReader reader)
	{
		// Ids and enums are stored as integers and cast back; the int64 to ulong cast reinterprets
		// the bits, so large ulong ids round-trip.
		var result = new ScratchPadItem((ulong)reader.GetInt64(ordinalId))
		{
			ScratchType = (ScratchType)reader.GetInt32(ordinalScratchType),
			SubType     = (SubType)reader.GetInt32(ordinalSubType),
			AccountId   = reader.IsDBNull(ordinalAccountId) ? null : reader.GetString(ordinalAccountId),
			ItemType    = (ItemType)reader.GetInt32(ordinalItemType),
			UlongValue  = (ulong)reader.GetInt64(ordinalUlongValue),
			StringValue = reader.IsDBNull(ordinalStringValue) ? null : reader.GetString(ordinalStringValue)
		};

		return result;
	}

	protected override IScratchPadItem Store(IScratchPadItem item)
	{
		// Oid 0 means a new item and takes a key from GetPrimaryKey; any other oid is written as
		// given.
		AddParameter(addCommand, "@id", item.Oid == 0 ? GetPrimaryKey() : item.Oid);
		AddParameter(addCommand, "@scratchType", item.ScratchType);
		AddParameter(addCommand, "@subType", item.SubType);
		AddParameter(addCommand, "@accountId", item.AccountId);
		AddParameter(addCommand, "@itemType", item.ItemType);
		AddParameter(addCommand, "@ulongValue", item.UlongValue);
		AddParameter(addCommand, "@stringValue", item.StringValue);

		// The trailing SELECT @id makes the scalar result the id just inserted, and that id
		// becomes the returned item's Oid.
		var rowid = (ulong)(long)addCommand.ExecuteScalarClearParams()!;
		var result = new ScratchPadItem(rowid)
		{
			ScratchType = item.ScratchType,
			SubType     = item.SubType,
			AccountId   = item.AccountId,
			ItemType    = item.ItemType,
			UlongValue  = item.UlongValue,
			StringValue = item.StringValue
		};
		return result;
	}

	/// <summary>
	/// Only ulongValue and stringValue are rewritten, matched by Oid; the key columns keep their
	/// stored values.
	/// </summary>
	protected override void Update(IEnumerable<IScratchPadItem> items, IEnumerable<string>? propertyNames)
	{
		foreach (var item in items) {
			using var cmd = databaseConnection.CreateCommand();
			cmd.CommandText = "UPDATE Scratchpad SET ulongValue = @ulongValue, stringValue = @stringValue WHERE id = @oid";
			AddParameter(cmd, "@oid", item.Oid);
			AddParameter(cmd, "@ulongValue", item.UlongValue);
			AddParameter(cmd, "@stringValue", item.StringValue);
			cmd.ExecuteNonQuery();
		}
	}

	public List<IScratchPadItem> GetItems(
		ScratchType scratchType,
		string? accountId   = null,
		ItemType?  itemType = null,
		SubType?   subType  = null,
		int        maxCount = 50
	)
	{
		using var dbCmd = GetItemsCommand(scratchType, accountId, itemType, subType, maxCount);
		var       list  = new List<IScratchPadItem>();
		using var dr    = dbCmd.ExecuteReader();
		
		while (dr.Read()) {
			list.Add(Load(dr));
		}
		return list;
	}

	protected IDbCommand GetItemsCommand(
		ScratchType? scratchType,
		string? accountId,
		ItemType?  itemType = null,
		SubType?   subType  = null,
		int        maxCount = 50
	)
	{
		// Counts the conditions added so far, so the first uses WHERE and the rest use AND. With
		// scratchType and accountId set, the text becomes "SELECT * FROM Scratchpad WHERE
		// scratchType = @scratchType AND accountId = @accountId;".
		var     where = 0;
		var     text  = new StringBuilder("SELECT * FROM Scratchpad");
		var     cmd   = databaseConnection.CreateCommand();
		AddWhere(cmd, ref where, text, "scratchType", scratchType);
		AddWhere(cmd, ref where, text, "subType", subType);
		AddWhere(cmd, ref where, text, "accountId", accountId);
		AddWhere(cmd, ref where, text, "itemType", itemType);
		text.Append(";");

		cmd.CommandText = text.ToString();
		cmd.Prepare();
		return cmd;
	}

	/// <summary>
	/// A null string adds no condition, so a null accountId matches rows for every account.
	/// </summary>
	static void AddWhere(IDbCommand cmd, ref int where, StringBuilder text, string fieldName, string? value)
	{
		if (value != null) {
			var keyword = where++ == 0 ? "WHERE" : "AND";
			text.Append($" {keyword} {fieldName} = @{fieldName}");
			AddParameter(cmd, "@" + fieldName, value);
		}
	}

	/// <summary>
	/// Overload for nullable enum keys; values are bound as parameters and never placed in the SQL
	/// text.
	/// </summary>
	static void AddWhere<T>(IDbCommand cmd, ref int where, StringBuilder text, string fieldName, T? nullable) where T : struct
	{
		if (nullable.HasValue) {
			var keyword = where++ == 0 ? "WHERE" : "AND";
			text.Append($" {keyword} {fieldName} = @{fieldName}");
			AddParameter(cmd, "@" + fieldName, nullable.Value);
		}
	}
}
