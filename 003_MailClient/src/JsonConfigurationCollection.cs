/*
 * Keeps an observable list of account configurations in step with a SQLite table. Every insert,
 * replacement, removal or clear of the list, every property change of an attached configuration,
 * and every change to a binding configuration's sub-account list writes or deletes rows at once.
 * Load reads all rows, decrypts them and deserializes each by its stored type name. It then puts
 * each sub-account under its binding configuration and adds the rest to the list, with the loading
 * flag holding back the writes those additions would cause. Attach and Detach add and remove the
 * event handlers and the Store back-reference, and a master password change writes every row
 * again.
 */
using System.ComponentModel;
using System.Text.Json;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Security;
using MailClient.Storage.Data;
using Microsoft.Data.Sqlite;

namespace MailClient;

/// <summary>
/// Account configurations kept as JSON in a table of the data store's accounts file, one row per
/// configuration under its unique id, encrypted with the master password. The list holds the
/// top-level configurations; those of sub-accounts are rows of their own that are put into their
/// binding configuration when loaded. Adding, removing or changing a configuration writes it.
/// </summary>
public class JsonConfigurationCollection<T> : BindableList<T>, IConfigurationStore
	where T : class, IAccountConfiguration
{
	public const string FileName = "accounts.dat";

	private readonly string connectionString;
	private readonly IMasterPasswordManager masterPasswordManager;
	private readonly string table;
	private readonly IAccountJsonSerializerContext? context;
	/// <summary>
	/// Lets only one write or delete run at a time; each statement still opens its own connection.
	/// </summary>
	private readonly object sync = new object();
	/// <summary>
	/// True while Load fills the list, so InsertItem, Save and the change handlers do not write
	/// back rows that were just read.
	/// </summary>
	private bool loading;

	static JsonConfigurationCollection()
	{
		// A static constructor runs once for each closed generic type, before any connection is
		// opened.
		SQLitePCL.Batteries_V2.Init();
	}

	public JsonConfigurationCollection(DataStore dataStore, IMasterPasswordManager masterPasswordManager, string tableName, IAccountJsonSerializerContext? context, KeyValuePair<Guid, T>[]? configurations = null)
	{
		this.masterPasswordManager = masterPasswordManager;
		this.context = context;
		// The table name is put into the SQL text because it cannot be a parameter, so it is
		// quoted as an identifier with each embedded quote doubled: my"t becomes "my""t".
		table = "\"" + tableName.Replace("\"", "\"\"") + "\"";
		connectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(dataStore.Location, FileName) }.ToString();
		Execute($"CREATE TABLE IF NOT EXISTS {table} (key TEXT PRIMARY KEY, type TEXT NOT NULL, value TEXT NOT NULL)");

		if (configurations != null)
		{
			foreach (var pair in configurations)
			{
				// A seed configuration takes its dictionary key as ConfigurationUID, and INSERT OR
				// REPLACE overwrites any existing row with that key.
				pair.Value.ConfigurationUID = pair.Key.ToString();
				Write(pair.Value);
			}
		}
		// Runs after seeding, so seeded rows come back as list items and sub-accounts.
		Load();
		masterPasswordManager.MasterPasswordChanged += MasterPasswordManager_MasterPasswordChanged;
	}

	/// <summary>Writes every configuration again, encrypted with the new key.</summary>
	private void MasterPasswordManager_MasterPasswordChanged(MasterPasswordChangedEventArgs e)
	{
		foreach (var configuration in this.ToList())
			Write(configuration);
	}

	/// <summary>All configurations, the sub-accounts' included.</summary>
	public IEnumerable<IAccountConfiguration> AllConfigurations
	{
		get
		{
			foreach (var configuration in this.ToList())
			{
				yield return configuration;
				if (configuration is IBindingAccountConfiguration binding)
				{
					foreach (var sub in binding.AccountConfigurations.ToList())
						yield return sub;
				}
			}
		}
	}

	public void Save(IAccountConfiguration configuration)
	{
		// Calls that come through a configuration's Store while Load runs are ignored.
		if (!loading)
			Write(configuration);
	}

	private void Load()
	{
		var loaded = new List<IAccountConfiguration>();
		using (var connection = Open())
		using (var command = connection.CreateCommand())
		{
			command.CommandText = $"SELECT key, type, value FROM {table}";
			using var reader = command.ExecuteReader();
			while (reader.Read())
			{
				// A row whose type cannot be resolved or whose JSON does not parse is skipped but
				// stays in the table.
				var configuration = Deserialize(reader.GetString(1), reader.GetString(2));
				if (configuration == null)
					continue;
				// The key column wins over any UID held in the JSON.
				configuration.ConfigurationUID = reader.GetString(0);
				loaded.Add(configuration);
			}
		}

		loading = true;
		try
		{
			// Binding UIDs are matched without regard to case; two keys that differ only in case
			// make ToDictionary throw.
			var byUid = loaded.ToDictionary(c => c.ConfigurationUID, StringComparer.OrdinalIgnoreCase);
			// OrderBy is stable, so Priority sets the order of the list and of each binding's
			// sub-accounts, and equal priorities keep table order.
			foreach (var configuration in loaded.OrderBy(c => c.Priority))
			{
				// A configuration whose binding UID names no loaded binding configuration falls
				// through to the list if it is a T; otherwise it is dropped.
				if (configuration is IBindableAccountConfiguration bindable
					&& !string.IsNullOrEmpty(bindable.BindingConfigurationUID)
					&& byUid.TryGetValue(bindable.BindingConfigurationUID!, out var parent)
					&& parent is IBindingAccountConfiguration binding)
				{
					binding.AccountConfigurations.Add(configuration);
				}
				else if (configuration is T item)
				{
					Add(item);
				}
			}
		}
		finally
		{
			loading = false;
		}
	}

	private IAccountConfiguration? Deserialize(string typeName, string value)
	{
		// Only types from this assembly are resolved, by the full name that Write stored.
		Type? type = typeof(JsonConfigurationCollection<>).Assembly.GetType(typeName);
		if (type == null || !typeof(IAccountConfiguration).IsAssignableFrom(type))
			return null;
		// Decrypt runs outside the try, so its failures leave Load and the constructor; only
		// JsonException is caught.
		string json = masterPasswordManager.Decrypt(value);
		try
		{
			// Uses the context's metadata when it knows the type, and reflection-based
			// serialization otherwise.
			var typeInfo = context?.GetTypeInfo(type);
			object? result = typeInfo != null ? JsonSerializer.Deserialize(json, typeInfo) : JsonSerializer.Deserialize(json, type);
			return result as IAccountConfiguration;
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private void Write(IAccountConfiguration configuration)
	{
		Type type = configuration.GetType();
		var typeInfo = context?.GetTypeInfo(type);
		string json = typeInfo != null ? JsonSerializer.Serialize(configuration, typeInfo) : JsonSerializer.Serialize(configuration, type);
		lock (sync)
		{
			Execute($"INSERT OR REPLACE INTO {table} (key, type, value) VALUES (@p0, @p1, @p2)",
				configuration.ConfigurationUID, type.FullName!, masterPasswordManager.Encrypt(json));
		}
		// Sub-accounts are written recursively as rows of their own.
		if (configuration is IBindingAccountConfiguration binding)
		{
			foreach (var sub in binding.AccountConfigurations.ToList())
				Write(sub);
		}
	}

	private void Delete(IAccountConfiguration configuration)
	{
		lock (sync)
			Execute($"DELETE FROM {table} WHERE key = @p0", configuration.ConfigurationUID);
		if (configuration is IBindingAccountConfiguration binding)
		{
			foreach (var sub in binding.AccountConfigurations.ToList())
				Delete(sub);
		}
	}

	protected override void InsertItem(int index, T item)
	{
		// Attach comes first so that the Store and handlers are set before the write; during Load
		// the write is skipped because the row already exists.
		Attach(item);
		if (!loading)
			Write(item);
		base.InsertItem(index, item);
	}

	protected override void RemoveItem(int index)
	{
		T item = this[index];
		Detach(item);
		Delete(item);
		base.RemoveItem(index);
	}

	protected override void SetItem(int index, T item)
	{
		T old = this[index];
		Detach(old);
		// The old rows are deleted before the new ones are written, so a replacement with the same
		// UID still leaves a row in the table.
		Delete(old);
		Attach(item);
		Write(item);
		base.SetItem(index, item);
	}

	protected override void ClearItems()
	{
		foreach (var item in this.ToList())
		{
			Detach(item);
			Delete(item);
		}
		base.ClearItems();
	}

	private void Attach(IAccountConfiguration configuration)
	{
		configuration.PropertyChanged += Configuration_PropertyChanged;
		if (configuration is AccountConfiguration accountConfiguration)
			accountConfiguration.Store = this;
		if (configuration is IBindingAccountConfiguration binding)
		{
			binding.AccountConfigurations.CollectionChanged += SubConfigurations_CollectionChanged;
			foreach (var sub in binding.AccountConfigurations)
				AttachSub(sub);
		}
	}

	private void Detach(IAccountConfiguration configuration)
	{
		configuration.PropertyChanged -= Configuration_PropertyChanged;
		if (configuration is AccountConfiguration accountConfiguration)
			accountConfiguration.Store = null;
		if (configuration is IBindingAccountConfiguration binding)
		{
			binding.AccountConfigurations.CollectionChanged -= SubConfigurations_CollectionChanged;
			foreach (var sub in binding.AccountConfigurations)
			{
				sub.PropertyChanged -= Configuration_PropertyChanged;
				if (sub is AccountConfiguration accountSub)
					accountSub.Store = null;
			}
		}
	}

	private void AttachSub(IAccountConfiguration sub)
	{
		// Removing before adding keeps a sub-account that is attached a second time from getting
		// the handler twice.
		sub.PropertyChanged -= Configuration_PropertyChanged;
		sub.PropertyChanged += Configuration_PropertyChanged;
		if (sub is AccountConfiguration accountSub)
			accountSub.Store = this;
	}

	private void SubConfigurations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccountConfiguration> e)
	{
		if (e.OldItems != null)
		{
			foreach (var sub in e.OldItems)
			{
				sub.PropertyChanged -= Configuration_PropertyChanged;
				// Sub-accounts removed from a binding lose their rows at once, and new ones are
				// written straight away.
				if (!loading)
					Delete(sub);
			}
		}
		if (e.NewItems != null)
		{
			foreach (var sub in e.NewItems)
			{
				AttachSub(sub);
				if (!loading)
					Write(sub);
			}
		}
	}

	private void Configuration_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (!loading && sender is IAccountConfiguration configuration)
			Write(configuration);
	}

	private SqliteConnection Open()
	{
		var connection = new SqliteConnection(connectionString);
		connection.Open();
		return connection;
	}

	private void Execute(string sql, params object[] values)
	{
		using var connection = Open();
		using var command = connection.CreateCommand();
		command.CommandText = sql;
		for (int i = 0; i < values.Length; i++)
			command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
		command.ExecuteNonQuery();
	}
}
