using Microsoft.Data.Sqlite;

namespace MailClient.Storage.Data;

/// <summary>
/// The profile's data: SQLite files in one folder. The main file (main.dat) holds the folders and their items;
/// other files (key-value stores, ...) are opened by name. The schema is created on first use.
/// </summary>
public class DataStore : IDisposable
{
	public const string MainFileName = "main.dat";

	static readonly object logLock = new object();

	static DataStore()
	{
		SQLitePCL.Batteries_V2.Init();
	}

	public DataStore(string location, DataStoreOptions options)
	{
		if (!Directory.Exists(location))
		{
			if (!options.HasFlag(DataStoreOptions.CreateIfNotExists))
				throw new DirectoryNotFoundException("The data store folder does not exist: " + location);
			Directory.CreateDirectory(location);
		}
		Location = Path.GetFullPath(location);
		lock (logLock)
			Default ??= this;
		Options = options;
		using var connection = OpenConnection();
		Execute(connection, @"
CREATE TABLE IF NOT EXISTS folders (
	id INTEGER PRIMARY KEY AUTOINCREMENT,
	parent INTEGER NOT NULL DEFAULT 0,
	account TEXT NOT NULL DEFAULT '',
	path TEXT NOT NULL,
	type INTEGER NOT NULL,
	flags INTEGER NOT NULL DEFAULT 0,
	properties TEXT);
CREATE TABLE IF NOT EXISTS items (
	id INTEGER PRIMARY KEY AUTOINCREMENT,
	folder INTEGER NOT NULL,
	kind INTEGER NOT NULL,
	payload TEXT NOT NULL);
CREATE INDEX IF NOT EXISTS items_folder ON items(folder, kind);");
	}

	/// <summary>The profile's store: the first one opened and not yet disposed. Folders without a store of their own use it.</summary>
	public static DataStore? Default { get; private set; }

	/// <summary>The folder that holds the data files.</summary>
	public string Location { get; }

	public DataStoreOptions Options { get; }

	/// <summary>The folder that storage errors are logged to (set by InitializeLog), or null.</summary>
	public static string? LogFolder { get; private set; }

	/// <summary>Sets up the log folder of the storage layer, creating it.</summary>
	public static void InitializeLog(string logFolder)
	{
		Directory.CreateDirectory(logFolder);
		LogFolder = logFolder;
	}

	/// <summary>Appends a line to the storage log, if there is one.</summary>
	public static void Log(string message)
	{
		if (LogFolder == null)
			return;
		lock (logLock)
		{
			try { File.AppendAllText(Path.Combine(LogFolder, "storage.log"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}{Environment.NewLine}"); }
			catch (IOException) { }
		}
	}

	/// <summary>Opens a connection to one of the store's files (the main file when none is named).</summary>
	public SqliteConnection OpenConnection(string fileName = MainFileName)
	{
		var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Path.Combine(Location, fileName), Mode = SqliteOpenMode.ReadWriteCreate }.ToString());
		connection.Open();
		if (Options.HasFlag(DataStoreOptions.WriteAheadLog))
			Execute(connection, "PRAGMA journal_mode=WAL;");
		return connection;
	}

	/// <summary>Runs a statement whose values are given as @p0, @p1, ... parameters.</summary>
	public static int Execute(SqliteConnection connection, string sql, params object?[] values)
	{
		using var command = CreateCommand(connection, sql, values);
		return command.ExecuteNonQuery();
	}

	public static SqliteCommand CreateCommand(SqliteConnection connection, string sql, params object?[] values)
	{
		var command = connection.CreateCommand();
		command.CommandText = sql;
		for (int i = 0; i < values.Length; i++)
			command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
		return command;
	}

	public void Dispose()
	{
		lock (logLock)
			if (Default == this)
				Default = null;
		SqliteConnection.ClearAllPools();
	}

	public override string ToString() => Location;
}
