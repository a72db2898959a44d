using Microsoft.Data.Sqlite;

namespace MailClient.Storage.Data;

/// <summary>
/// A table of key-value pairs in one file of a data store. Values set are kept in a cache until saved.
/// </summary>
public class KeyValueStore : IDisposable
{
	readonly SqliteConnection connection;
	readonly string table, keyColumn, valueColumn;
	readonly Dictionary<string, object?> cache = new Dictionary<string, object?>();

	public KeyValueStore(DataStore dataStore, string fileName, string tableName, string keyColumn, string valueColumn)
	{
		table = Quote(tableName);
		this.keyColumn = Quote(keyColumn);
		this.valueColumn = Quote(valueColumn);
		connection = dataStore.OpenConnection(fileName);
		DataStore.Execute(connection, $"CREATE TABLE IF NOT EXISTS {table} ({this.keyColumn} TEXT PRIMARY KEY, {this.valueColumn})");
	}

	/// <summary>A value was stored: its key.</summary>
	public class ValueStoredEventArgs : EventArgs
	{
		public ValueStoredEventArgs(string key)
		{
			Key = key ?? string.Empty;
		}

		public string Key { get; }
	}

	static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

	/// <summary>How many values wait in the cache to be saved.</summary>
	public int CacheSize
	{
		get { lock (cache) return cache.Count; }
	}

	public void SetValue(string key, object? value)
	{
		lock (cache)
			cache[key] = value;
	}

	/// <summary>Gets a value, from the cache or else from the table; false when the key is in neither.</summary>
	public bool TryGetCachedValue<T>(string key, ref T value)
	{
		lock (cache)
		{
			if (cache.TryGetValue(key, out var cached))
			{
				value = (T)cached!;
				return true;
			}
		}
		using var command = DataStore.CreateCommand(connection, $"SELECT {valueColumn} FROM {table} WHERE {keyColumn} = @p0", key);
		using var reader = command.ExecuteReader();
		if (!reader.Read())
			return false;
		value = reader.IsDBNull(0) ? default! : (T)Convert.ChangeType(reader.GetValue(0), typeof(T));
		return true;
	}

	/// <summary>Writes the cached values to the table (and checkpoints the file's log when asked).</summary>
	public void ForceSave(bool checkpoint = false)
	{
		lock (cache)
		{
			using (var transaction = connection.BeginTransaction())
			{
				foreach (var pair in cache)
				{
					using var command = DataStore.CreateCommand(connection, $"INSERT OR REPLACE INTO {table} ({keyColumn}, {valueColumn}) VALUES (@p0, @p1)", pair.Key, pair.Value);
					command.Transaction = transaction;
					command.ExecuteNonQuery();
				}
				transaction.Commit();
			}
		}
		if (checkpoint)
			DataStore.Execute(connection, "PRAGMA wal_checkpoint(TRUNCATE)");
	}

	/// <summary>Forgets the cached values (save them first).</summary>
	public void ClearCache()
	{
		lock (cache)
			cache.Clear();
	}

	/// <summary>Deletes every value of the table and of the cache.</summary>
	public void ClearStore()
	{
		ClearCache();
		DataStore.Execute(connection, $"DELETE FROM {table}");
	}

	/// <summary>The entries whose key is a Guid and whose value is binary data.</summary>
	public KeyValuePair<Guid, byte[]>[] FilterBinaryData()
	{
		var result = new List<KeyValuePair<Guid, byte[]>>();
		using var command = DataStore.CreateCommand(connection, $"SELECT {keyColumn}, {valueColumn} FROM {table}");
		using var reader = command.ExecuteReader();
		while (reader.Read())
			if (!reader.IsDBNull(1) && reader.GetValue(1) is byte[] data && Guid.TryParse(reader.GetValue(0)?.ToString(), out var key))
				result.Add(new KeyValuePair<Guid, byte[]>(key, data));
		return result.ToArray();
	}

	/// <summary>The user version recorded in the file.</summary>
	public int GetUserVersion()
	{
		using var command = DataStore.CreateCommand(connection, "PRAGMA user_version");
		return Convert.ToInt32(command.ExecuteScalar());
	}

	/// <summary>Copies the file of this store into the same-named file of another data store.</summary>
	public void Backup(DataStore target, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		ForceSave();
		using var destination = target.OpenConnection(Path.GetFileName(connection.DataSource));
		connection.BackupDatabase(destination);
	}

	public void Dispose()
	{
		connection.Dispose();
	}
}
