/*
 * Holds the profile's options in memory and mirrors them to a key–value SQLite table. The
 * constructor loads every row into a dictionary. Typed getters parse the stored text and fall back
 * to a default when a value is missing or unparsable, and setters turn values into invariant text.
 * Each real change is recorded in a pending map, raises ValueStored and restarts a one-second
 * one-shot timer, so a burst of changes is written together by ForceSave in one transaction. A
 * null value stands for removal and becomes a DELETE of the row; Dispose stops the timer and
 * writes whatever is still pending. MostRecentList keeps a short text list inside one value,
 * rereading it from the settings on every use.
 */
using System.Globalization;
using MailClient.Import.Settings;
using MailClient.Storage.Data;
using Microsoft.Data.Sqlite;

namespace MailClient.Settings;

/// <summary>
/// The user's options, kept in the settings file of the profile (settings.dat, table Settings).
/// Every option has a default that is used until it is set; values are read once at start, kept in
/// memory and written to the file shortly after they change (at once with <see cref="ForceSave"/>).
/// Options without a property of their own are kept under a key with the dynamic-key methods.
/// </summary>
public class Settings : ISecuritySettingsReader, ICertificateLookupServiceSettings, ILanguageSettings, IDisposable
{
	/// <summary>
	/// Name of the file DataStore opens for every load and save; both the constructor and ForceSave
	/// pass it to OpenConnection.
	/// </summary>
	public const string FileName = "settings.dat";
	/// <summary>
	/// Interpolated straight into each SQL statement, so it must stay a plain identifier; under a
	/// new name, CREATE TABLE IF NOT EXISTS starts an empty table and the old rows are no longer
	/// read.
	/// </summary>
	private const string TableName = "Settings";

	/// <summary>
	/// Source of connections; no connection is kept open between calls.
	/// </summary>
	private readonly DataStore dataStore;
	/// <summary>
	/// In-memory copy of every stored option, keyed case-sensitively, so "Culture" and "culture"
	/// are different keys. A null value marks an option that was set to null, and every getter
	/// treats it as unset. All getters read from here, never from the file.
	/// </summary>
	private readonly Dictionary<string, string?> values = new Dictionary<string, string?>(StringComparer.Ordinal);
	/// <summary>
	/// Changes not yet written, where the last value per key wins: setting a key twice before a
	/// save writes only the second value. A null entry means the row is to be deleted.
	/// </summary>
	private readonly Dictionary<string, string?> pending = new Dictionary<string, string?>(StringComparer.Ordinal);
	/// <summary>
	/// Guards both dictionaries, which setters, getters and the save timer's thread may touch at
	/// the same time.
	/// </summary>
	private readonly object sync = new object();
	/// <summary>
	/// One-shot debounce timer: every change pushes its due time back to one second, so it fires
	/// once after the last change of a burst.
	/// </summary>
	private readonly Timer saveTimer;
	/// <summary>
	/// Set by Dispose; once true, changes no longer arm the timer.
	/// </summary>
	private bool disposed;

	/// <summary>
	/// Loads the whole table up front, so every later getter is a dictionary lookup. The table is
	/// created first, so a new profile's empty file reads as having no values.
	/// </summary>
	public Settings(DataStore dataStore)
	{
		this.dataStore = dataStore;
		// Created without a due time, so it stays idle until the first change calls Change on it.
		saveTimer = new Timer(_ => ForceSave());
		// This connection lives only for the load; each ForceSave opens its own.
		using var connection = dataStore.OpenConnection(FileName);
		// The key column is the primary key, which lets INSERT OR REPLACE in ForceSave overwrite a
		// row instead of adding a second one for the same key.
		DataStore.Execute(connection, $"CREATE TABLE IF NOT EXISTS {TableName} (key TEXT PRIMARY KEY, value TEXT)");
		using var command = DataStore.CreateCommand(connection, $"SELECT key, value FROM {TableName}");
		using var reader = command.ExecuteReader();
		// A NULL value column is loaded as a null entry, which getters treat as unset. Because
		// rows are keyed by the primary key, no key can arrive twice.
		while (reader.Read())
			values[reader.GetString(0)] = reader.IsDBNull(1) ? null : reader.GetString(1);
	}

	/// <summary>A value was stored (Key: its name).</summary>
	public event EventHandler<ValueStoredEventArgs>? ValueStored;

	/// <summary><see cref="ChatEndToEndPassphraseRemember"/> changed.</summary>
	public event EventHandler? ChatEndToEndPassphraseRememberChanged;

	/// <summary>The texts of what was used last (translation languages...).</summary>
	public LastUsedValues LastUsed => lastUsed ??= new LastUsedValues(this);

	/// <summary>
	/// Created on the first read of LastUsed and kept for the lifetime of this object.
	/// </summary>
	private LastUsedValues? lastUsed;

	#region storage

	/// <summary>
	/// Returns true for any key present, including one whose value is null, so callers must check
	/// the text for null themselves.
	/// </summary>
	private bool TryGetRaw(string key, out string? value)
	{
		lock (sync)
			return values.TryGetValue(key, out value);
	}

	/// <summary>
	/// Core of every setter: it updates memory, queues the write and notifies listeners. It returns
	/// false when the value equals the stored one; in that case nothing is queued and no event
	/// fires.
	/// </summary>
	private bool SetRaw(string key, string? value)
	{
		lock (sync)
		{
			// Uses ordinal string comparison. A missing key never counts as equal, so setting null
			// on an absent key still stores a null entry and queues a DELETE; a second identical
			// call then returns false.
			if (values.TryGetValue(key, out var old) && old == value)
				return false;
			// Both maps are updated under one lock, so a save running on the timer thread cannot
			// take its snapshot between the two writes.
			values[key] = value;
			pending[key] = value;
		}
		// Restarts the one-second countdown: three changes 200 ms apart lead to one save about a
		// second after the third. After Dispose the change stays in memory and in pending until
		// someone calls ForceSave.
		if (!disposed)
			saveTimer.Change(1000, Timeout.Infinite);
		// Raised after the lock is released, so handlers may read or set other options. The key
		// passed is the option's stored name, for example the property name given by nameof.
		ValueStored?.Invoke(this, new ValueStoredEventArgs(key));
		return true;
	}

	/// <summary>
	/// Converts a value to the text that is stored. Enums become their member name, and numbers use
	/// the invariant culture, so 1.5f becomes "1.5" on any system locale. Bools become "True" or
	/// "False" and strings pass through unchanged. Null stays null and leads to the row being
	/// deleted.
	/// </summary>
	private bool Set(string key, object? value)
	{
		return SetRaw(key, value switch
		{
			null => null,
			Enum e => e.ToString(),
			IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
			_ => value.ToString(),
		});
	}

	/// <summary>
	/// bool.TryParse reads "True" or "false" in any case; any other text is true only when it is
	/// exactly "1". So "0", "yes" and an empty string all read as false rather than the default,
	/// which applies only when the key is missing or null.
	/// </summary>
	private bool GetBool(string key, bool defaultValue)
	{
		return TryGetRaw(key, out var raw) && raw != null
			? (bool.TryParse(raw, out bool result) ? result : raw == "1")
			: defaultValue;
	}

	/// <summary>
	/// Invariant parse that allows surrounding spaces and a sign: " 42" reads 42, while "1,000",
	/// "12abc" or a number past int range fall back to the default. A null value also falls back,
	/// because int.TryParse rejects null.
	/// </summary>
	private int GetInt(string key, int defaultValue)
	{
		return TryGetRaw(key, out var raw) && int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : defaultValue;
	}

	/// <summary>
	/// Follows the same rules as GetInt over a 64-bit range, which tick counts such as
	/// 3,000,000,000 need.
	/// </summary>
	private long GetLong(string key, long defaultValue)
	{
		return TryGetRaw(key, out var raw) && long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out long result) ? result : defaultValue;
	}

	/// <summary>
	/// A stored empty string is returned as is; only a missing key or a null value yields the
	/// default.
	/// </summary>
	private string GetString(string key, string defaultValue)
	{
		return TryGetRaw(key, out var raw) && raw != null ? raw : defaultValue;
	}

	/// <summary>
	/// Enum.TryParse here is case-sensitive and also accepts numeric text. So "blockandnotify"
	/// falls back to the default, while "7" yields the value 7 even if no member has it.
	/// </summary>
	private T GetEnum<T>(string key, T defaultValue) where T : struct
	{
		if (!TryGetRaw(key, out var raw) || raw == null)
			return defaultValue;
		if (Enum.TryParse(raw, out T result))
			return result;
		return defaultValue;
	}

	/// <summary>Writes the changed values to the settings file now.</summary>
	public void ForceSave()
	{
		// Takes a snapshot of the queued changes so the file can be written outside the lock;
		// setters on other threads are then not held up by disk work.
		List<KeyValuePair<string, string?>> changes;
		lock (sync)
		{
			// With nothing queued no connection is opened, so repeated calls, including the timer
			// firing after an explicit save, cost nothing.
			if (pending.Count == 0)
				return;
			changes = pending.ToList();
			// Cleared before writing, so changes made during the write land in the now-empty map
			// and go out with the next save. If the write throws, this snapshot has already left
			// pending and no later save writes it again.
			pending.Clear();
		}
		using var connection = dataStore.OpenConnection(FileName);
		// One transaction covers the whole batch. Either every change of this save reaches the
		// file, or, if a command throws before Commit, disposing the transaction rolls them all
		// back.
		using var transaction = connection.BeginTransaction();
		foreach (var change in changes)
		{
			// A null value removes the row, so the default applies after a restart. Any other
			// value inserts the row for its key or overwrites it through the primary key.
			using var command = change.Value == null
				? DataStore.CreateCommand(connection, $"DELETE FROM {TableName} WHERE key = @p0", change.Key)
				: DataStore.CreateCommand(connection, $"INSERT OR REPLACE INTO {TableName} (key, value) VALUES (@p0, @p1)", change.Key, change.Value);
			// Microsoft.Data.Sqlite refuses to run a command on a connection with an open
			// transaction unless the command is attached to that transaction.
			command.Transaction = transaction;
			command.ExecuteNonQuery();
		}
		// Until this line, none of the batch is visible in the file.
		transaction.Commit();
	}

	/// <summary>Forgets a value, so that its default applies again.</summary>
	public void DeleteValue(string key)
	{
		// Removal from memory comes first; a key that is not there returns at once, with no write
		// and no event.
		lock (sync)
		{
			if (!values.Remove(key))
				return;
			// A null pending entry makes the next save delete the row, just as setting null does.
			// Unlike setting null, the key also leaves values, so GetAllValues and TryGetRaw no
			// longer see it.
			pending[key] = null;
		}
		// Uses the same one-second debounce as SetRaw.
		if (!disposed)
			saveTimer.Change(1000, Timeout.Infinite);
		// Listeners get the same event as for a set and must read the option again to see its
		// default.
		ValueStored?.Invoke(this, new ValueStoredEventArgs(key));
	}

	/// <summary>Every stored value by its name (the empty ones left out when asked).</summary>
	public IEnumerable<KeyValuePair<string, object>> GetAllValues(bool skipEmpty)
	{
		// The values are always strings boxed as object; null entries are never returned.
		lock (sync)
		{
			// ToList runs inside the lock so the dictionary is read while it is guarded; a lazy
			// query would enumerate after the lock is released. With skipEmpty, keys holding ""
			// are dropped as well.
			return values.Where(p => p.Value != null && (!skipEmpty || p.Value.Length > 0))
				.Select(p => new KeyValuePair<string, object>(p.Key, p.Value!))
				.ToList();
		}
	}

	/// <summary>The stored values whose names begin with the prefix.</summary>
	public Dictionary<string, object> GetValuesWithPrefix(string prefix)
	{
		lock (sync)
		{
			// Uses an ordinal, case-sensitive prefix match, and ToDictionary builds the result
			// inside the lock. An empty prefix returns every non-null value.
			return values.Where(p => p.Value != null && p.Key.StartsWith(prefix, StringComparison.Ordinal))
				.ToDictionary(p => p.Key, p => (object)p.Value!);
		}
	}

	/// <summary>
	/// The dynamic-key methods reach the same store as the named properties. A key equal to a
	/// property's name reads and writes that property's value, but with the caller's default.
	/// </summary>
	public bool GetDynamicKeyBoolValue(string key, bool defaultValue) => GetBool(key, defaultValue);

	public void SetDynamicKeyBoolValue(string key, bool value) => Set(key, value);

	public int GetDynamicKeyIntValue(string key, int defaultValue) => GetInt(key, defaultValue);

	public void SetDynamicKeyIntValue(string key, int value) => Set(key, value);

	public bool TryGetDynamicKeyIntValue(string key, out int value)
	{
		// Needed because the && below skips TryParse when the key is missing, and an out parameter
		// must be assigned on every path. A missing, null or unparsable value leaves 0 and returns
		// false.
		value = 0;
		return TryGetRaw(key, out var raw) && int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// Stored with the invariant culture, so 0.75f is written as "0.75" and is read back by
	/// TryGetDynamicKeyFloatValue on any locale.
	/// </summary>
	public void SetDynamicKeyFloatValue(string key, float value) => Set(key, value);

	public bool TryGetDynamicKeyFloatValue(string key, out float value)
	{
		value = 0;
		// NumberStyles.Float allows a sign, a decimal point and an exponent but no group
		// separators, so "1,5" fails and "1.5e2" reads as 150.
		return TryGetRaw(key, out var raw) && float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	public string GetDynamicKeyStringValue(string key, string defaultValue) => GetString(key, defaultValue);

	public void SetDynamicKeyStringValue(string key, string value) => Set(key, value);

	/// <summary>Stores a value of any kind under a name (it is kept as text).</summary>
	public void SetDynamicKeyValueUnsafe(string key, object? value) => Set(key, value);

	#endregion

	#region options with a default handed in

	/// <summary>
	/// From here on the caller supplies the default, so two callers of the same getter may see
	/// different values for an unset option.
	/// </summary>
	public string GetCalendarSourceOfColor(string defaultValue) => GetString("CalendarSourceOfColor", defaultValue);

	/// <summary>
	/// The key is "CalendarWorkDay" followed by the number. Day 6, for example, reads
	/// "CalendarWorkDay6", the same key as the CalendarWorkDay6 property, but with the default
	/// handed in instead of the property's own false.
	/// </summary>
	public bool GetCalendarWorkDay(int day, bool defaultValue) => GetBool("CalendarWorkDay" + day, defaultValue);

	public bool GetContactListShowOnlyOnline(bool defaultValue) => GetBool("ContactListShowOnlyOnline", defaultValue);

	public void SetContactListShowOnlyOnline(bool value) => Set("ContactListShowOnlyOnline", value);

	public string GetCulture(string defaultValue) => GetString("Culture", defaultValue);

	public void SetCulture(string value) => Set("Culture", value);

	public bool GetEnableWeather(bool defaultValue) => GetBool("EnableWeather", defaultValue);

	public bool TryGetUseCelsiusWeatherFormat(out bool value)
	{
		// Assigned first because the && skips the parse when the key is missing.
		value = false;
		// Only "True" or "False" text counts here, so unlike GetBool, a stored "1" makes this
		// return false. A null value also returns false, which tells callers that no usable value
		// was ever set.
		return TryGetRaw("UseCelsiusWeatherFormat", out var raw) && bool.TryParse(raw, out value);
	}

	public string GetIncomingFilesDir(string defaultValue) => GetString("IncomingFilesDir", defaultValue);

	public string GetLastContactListView(string defaultValue) => GetString("LastContactListView", defaultValue);

	public void SetLastContactListView(string value) => Set("LastContactListView", value);

	/// <summary>
	/// Nullable variant: both the stored value and the default may be null, and a null stored value
	/// yields the default.
	/// </summary>
	public string? GetLastSelectedFolder(string? defaultValue) => TryGetRaw("LastSelectedFolder", out var raw) && raw != null ? raw : defaultValue;

	public void SetLastSelectedFolder(string? value) => Set("LastSelectedFolder", value);

	/// <summary>
	/// Read-only here; within this class only the dynamic-key setters can write the "StartupFolder"
	/// key.
	/// </summary>
	public string? GetStartupFolder(string? defaultValue) => TryGetRaw("StartupFolder", out var raw) && raw != null ? raw : defaultValue;

	public long GetLastUpdateCheck(long defaultValue) => GetLong("LastUpdateCheck", defaultValue);

	public void SetLastUpdateCheck(long value) => Set("LastUpdateCheck", value);

	public int GetLeftSpineWidth(int defaultValue) => GetInt("LeftSpineWidth", defaultValue);

	public void SetLeftSpineWidth(int value) => Set("LeftSpineWidth", value);

	public int GetSidebarWidth(int defaultValue) => GetInt("SidebarWidth", defaultValue);

	public void SetSidebarWidth(int value) => Set("SidebarWidth", value);

	public int GetMailSplitterPosition(int defaultValue) => GetInt("MailSplitterPosition", defaultValue);

	public void SetMailSplitterPosition(int value) => Set("MailSplitterPosition", value);

	/// <summary>The legacy form of the startup protection flag ("1", "true", "0", "false" or empty).</summary>
	public string GetLegacyUsePasswordProtectedStartupKey() => GetString("UsePasswordProtectedStartup", string.Empty);

	/// <summary>The folder the logs are written to (the default one when not set).</summary>
	public string GetLoggingDirectory(string defaultValue)
	{
		string value = GetString("LoggingDirectory", string.Empty);
		// An empty stored path counts as unset, unlike GetString, which returns "" as stored;
		// storing "" therefore brings back the default folder.
		return string.IsNullOrEmpty(value) ? defaultValue : value;
	}

	public void SetLoggingDirectory(string value) => Set("LoggingDirectory", value);

	public string GetMailPrintMargin(string defaultValue) => GetString("MailPrintMargin", defaultValue);

	public void SetMailPrintMargin(string value) => Set("MailPrintMargin", value);

	/// <summary>
	/// This key is separate from the CalendarGranularity property, and its default comes from the
	/// caller rather than the property's 30.
	/// </summary>
	public int GetPrintDayCalendarGranularity(int defaultValue) => GetInt("PrintDayCalendarGranularity", defaultValue);

	public int GetPrintWeekCalendarGranularity(int defaultValue) => GetInt("PrintWeekCalendarGranularity", defaultValue);

	public string GetPrintDayPrintFrom(string defaultValue) => GetString("PrintDayPrintFrom", defaultValue);

	public string GetPrintDayPrintTo(string defaultValue) => GetString("PrintDayPrintTo", defaultValue);

	public string GetPrintWeekPrintFrom(string defaultValue) => GetString("PrintWeekPrintFrom", defaultValue);

	public string GetPrintWeekPrintTo(string defaultValue) => GetString("PrintWeekPrintTo", defaultValue);

	public bool GetShowFileSyncInLeftSpine(bool defaultValue) => GetBool("ShowFileSyncInLeftSpine", defaultValue);

	public bool GetShowTeamChatInLeftSpine(bool defaultValue) => GetBool("ShowTeamChatInLeftSpine", defaultValue);

	public int GetSidebarToDoBirthdayWindow(int defaultValue) => GetInt("SidebarToDoBirthdayWindow", defaultValue);

	public void SetSidebarToDoBirthdayWindow(int value) => Set("SidebarToDoBirthdayWindow", value);

	public int GetSidebarToDoEventWindow(int defaultValue) => GetInt("SidebarToDoEventWindow", defaultValue);

	public void SetSidebarToDoEventWindow(int value) => Set("SidebarToDoEventWindow", value);

	public int GetSidebarToDoTaskWindow(int defaultValue) => GetInt("SidebarToDoTaskWindow", defaultValue);

	public void SetSidebarToDoTaskWindow(int value) => Set("SidebarToDoTaskWindow", value);

	public int GetTelemetrySessionUserConsent2(int defaultValue) => GetInt("TelemetrySessionUserConsent2", defaultValue);

	public void SetTelemetrySessionUserConsent2(int value) => Set("TelemetrySessionUserConsent2", value);

	/// <summary>
	/// Reads through TryGetDynamicKeyIntValue, so a missing or non-numeric value returns false with
	/// 0.
	/// </summary>
	public bool TryGetRemoteSettingsTelemetryDuration2(out int value) => TryGetDynamicKeyIntValue("RemoteSettingsTelemetryDuration2", out value);

	public void SetRemoteSettingsTelemetryDuration2(int value) => Set("RemoteSettingsTelemetryDuration2", value);

	public string GetThemesDirectory(string defaultValue) => GetString("ThemesDirectory", defaultValue);

	public void SetThemesDirectory(string value) => Set("ThemesDirectory", value);

	public string GetTranslateToLanguage(string defaultValue) => GetString("TranslateToLanguage", defaultValue);

	public void SetTranslateToLanguage(string value) => Set("TranslateToLanguage", value);

	#endregion

	/// <summary>
	/// The order matters. disposed is set first, so a change arriving now no longer calls Change on
	/// the timer being disposed. The timer is then stopped so it is not started again, and the
	/// final ForceSave writes what is still queued on the calling thread. A second call returns at
	/// once.
	/// </summary>
	public void Dispose()
	{
		if (disposed)
			return;
		disposed = true;
		saveTimer.Dispose();
		// From here on, changes still update memory and pending but reach the file only through an
		// explicit ForceSave.
		ForceSave();
	}

	/// <summary>A stored value changed.</summary>
	public class ValueStoredEventArgs : MailClient.UI.ValueStoredEventArgs
	{
		/// <summary>
		/// Passes the stored key, for example "Culture", to the base event-args type.
		/// </summary>
		public ValueStoredEventArgs(string key)
			: base(key)
		{
		}
	}

	/// <summary>What was used last, kept with the settings.</summary>
	public class LastUsedValues
	{
		private readonly Settings settings;

		internal LastUsedValues(Settings settings)
		{
			this.settings = settings;
			// Translation languages keep at most five codes, all under the single key
			// "LastUsedTranslationLanguageCodes".
			UsedTranslationLanguageCodes = new MostRecentList(settings, "LastUsedTranslationLanguageCodes", 5);
		}

		/// <summary>The languages translated to, most recent first.</summary>
		public MostRecentList UsedTranslationLanguageCodes { get; }
	}

	/// <summary>A short list of texts, most recent first, stored as one value.</summary>
	public class MostRecentList : IEnumerable<string>
	{
		/// <summary>
		/// Owner of the stored text; the list keeps no copy of its own.
		/// </summary>
		private readonly Settings settings;
		private readonly string key;
		/// <summary>
		/// Maximum number of entries kept. AddFirst trims to it, but reading does not, so text
		/// stored by other means may yield more entries.
		/// </summary>
		private readonly int capacity;

		internal MostRecentList(Settings settings, string key, int capacity)
		{
			this.settings = settings;
			this.key = key;
			this.capacity = capacity;
		}

		/// <summary>
		/// Rebuilt from the stored text on every access. The text is split at line feeds and empty
		/// pieces are dropped, so an unset key or "" gives an empty list and two adjacent line
		/// feeds add no blank entry. A text that itself contains a line feed comes back as two
		/// entries.
		/// </summary>
		private List<string> Items => settings.GetString(key, string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();

		/// <summary>Puts the text first (removing it from further down) and drops the oldest beyond the capacity.</summary>
		public void AddFirst(string value)
		{
			// Worked example with capacity 5: the stored list is de, fr, es; AddFirst("fr")
			// removes fr, inserts it first and stores fr, de, es. Adding a sixth distinct code
			// stores only the first five, dropping the oldest.
			var items = Items;
			// List.Remove drops only the first match, and does nothing for a value that is not in
			// the list.
			items.Remove(value);
			items.Insert(0, value);
			// Goes through Set, so adding the code that is already first stores identical text;
			// Set then returns false and no event is raised.
			settings.Set(key, string.Join("\n", items.Take(capacity)));
		}

		/// <summary>
		/// Each enumeration uses a fresh list, so changes made while enumerating do not affect the
		/// loop.
		/// </summary>
		public IEnumerator<string> GetEnumerator() => Items.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	#region options
	/// <summary>
	/// Every option below follows one pattern. The key is the property's name via nameof. The
	/// getter parses the in-memory text and uses a fixed default for a missing, null or unparsable
	/// value, and the setter stores the text through Set. Renaming a property therefore changes its
	/// key, and a value saved under the old name is no longer read.
	/// </summary>
	public bool AfterDeletingMessageSelectPrevious
	{
		get => GetBool(nameof(AfterDeletingMessageSelectPrevious), false);
		set => Set(nameof(AfterDeletingMessageSelectPrevious), value);
	}

	/// <summary>
	/// default(T) is the enum member whose value is 0, and an unset or misspelled stored name also
	/// reads as that member. Values are stored by member name, so renaming a member leaves stored
	/// text that no longer parses.
	/// </summary>
	public MailClient.Storage.Application.Task.AgendaDefaultTaskDueDateOption AgendaDefaultTaskDueDateOption
	{
		get => GetEnum<MailClient.Storage.Application.Task.AgendaDefaultTaskDueDateOption>(nameof(AgendaDefaultTaskDueDateOption), default(MailClient.Storage.Application.Task.AgendaDefaultTaskDueDateOption));
		set => Set(nameof(AgendaDefaultTaskDueDateOption), value);
	}

	public bool AllowInCellEditing
	{
		get => GetBool(nameof(AllowInCellEditing), false);
		set => Set(nameof(AllowInCellEditing), value);
	}

	public bool AlwaysRequestDeliveryReceipt
	{
		get => GetBool(nameof(AlwaysRequestDeliveryReceipt), false);
		set => Set(nameof(AlwaysRequestDeliveryReceipt), value);
	}

	public bool AlwaysRequestReceipt
	{
		get => GetBool(nameof(AlwaysRequestReceipt), false);
		set => Set(nameof(AlwaysRequestReceipt), value);
	}

	/// <summary>
	/// The default is an empty string, and a stored empty string reads the same, so callers cannot
	/// tell an option set to empty from one never set.
	/// </summary>
	public string ApplicationGUID
	{
		get => GetString(nameof(ApplicationGUID), "");
		set => Set(nameof(ApplicationGUID), value);
	}

	public int ArchiveOlderThan
	{
		// 180 when unset; the setter accepts any int without range checks, and the same holds for
		// every numeric option here.
		get => GetInt(nameof(ArchiveOlderThan), 180);
		set => Set(nameof(ArchiveOlderThan), value);
	}

	public int ArchivingInterval
	{
		get => GetInt(nameof(ArchivingInterval), 7);
		set => Set(nameof(ArchivingInterval), value);
	}

	public bool AskBeforeApplyingRule
	{
		get => GetBool(nameof(AskBeforeApplyingRule), true);
		set => Set(nameof(AskBeforeApplyingRule), value);
	}

	public bool AskBeforeArchiving
	{
		get => GetBool(nameof(AskBeforeArchiving), true);
		set => Set(nameof(AskBeforeArchiving), value);
	}

	public bool AskBeforeClearingLog
	{
		get => GetBool(nameof(AskBeforeClearingLog), true);
		set => Set(nameof(AskBeforeClearingLog), value);
	}

	public bool AskBeforeDeletingRule
	{
		get => GetBool(nameof(AskBeforeDeletingRule), true);
		set => Set(nameof(AskBeforeDeletingRule), value);
	}

	public bool AskBeforeMailModification
	{
		get => GetBool(nameof(AskBeforeMailModification), true);
		set => Set(nameof(AskBeforeMailModification), value);
	}

	public bool AskComposeBeforeDownloadingExternalContent
	{
		get => GetBool(nameof(AskComposeBeforeDownloadingExternalContent), true);
		set => Set(nameof(AskComposeBeforeDownloadingExternalContent), value);
	}

	public bool AskEnableLocalFoldersForNotes
	{
		get => GetBool(nameof(AskEnableLocalFoldersForNotes), true);
		set => Set(nameof(AskEnableLocalFoldersForNotes), value);
	}

	public bool AttachEmSignature
	{
		get => GetBool(nameof(AttachEmSignature), false);
		set => Set(nameof(AttachEmSignature), value);
	}

	public bool AutoAcceptIncomingFiles
	{
		get => GetBool(nameof(AutoAcceptIncomingFiles), false);
		set => Set(nameof(AutoAcceptIncomingFiles), value);
	}

	public int AutoAwayInterval
	{
		get => GetInt(nameof(AutoAwayInterval), 5);
		set => Set(nameof(AutoAwayInterval), value);
	}

	public bool AutomaticArchivingEnabled
	{
		get => GetBool(nameof(AutomaticArchivingEnabled), false);
		set => Set(nameof(AutomaticArchivingEnabled), value);
	}

	public int AutoNAInterval
	{
		get => GetInt(nameof(AutoNAInterval), 20);
		set => Set(nameof(AutoNAInterval), value);
	}

	public bool AutoSaveToDrafts
	{
		get => GetBool(nameof(AutoSaveToDrafts), true);
		set => Set(nameof(AutoSaveToDrafts), value);
	}

	public int AutoSaveToDraftsInterval
	{
		get => GetInt(nameof(AutoSaveToDraftsInterval), 3);
		set => Set(nameof(AutoSaveToDraftsInterval), value);
	}

	public bool AutoStatusChanging
	{
		get => GetBool(nameof(AutoStatusChanging), true);
		set => Set(nameof(AutoStatusChanging), value);
	}

	public string BannerHash
	{
		get => GetString(nameof(BannerHash), "");
		set => Set(nameof(BannerHash), value);
	}

	public string CalendarDefaultView
	{
		// The default is the display text "Week View". The option is plain text, so any other
		// spelling is stored and returned unchanged.
		get => GetString(nameof(CalendarDefaultView), "Week View");
		set => Set(nameof(CalendarDefaultView), value);
	}

	public int CalendarFirstDayOfWeek
	{
		// The default is computed on every read from CultureInfo.CurrentCulture: (int)DayOfWeek
		// gives 0 for Sunday under en-US and 1 for Monday under de-DE. An unset option therefore
		// follows culture changes, while a stored one stays fixed.
		get => GetInt(nameof(CalendarFirstDayOfWeek), (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
		set => Set(nameof(CalendarFirstDayOfWeek), value);
	}

	public int CalendarGranularity
	{
		get => GetInt(nameof(CalendarGranularity), 30);
		set => Set(nameof(CalendarGranularity), value);
	}

	public int CalendarMonthViewWeeks
	{
		get => GetInt(nameof(CalendarMonthViewWeeks), 5);
		set => Set(nameof(CalendarMonthViewWeeks), value);
	}

	public int CalendarShowBalloonInterval
	{
		get => GetInt(nameof(CalendarShowBalloonInterval), 1000);
		set => Set(nameof(CalendarShowBalloonInterval), value);
	}

	public bool CalendarShowBalloons
	{
		get => GetBool(nameof(CalendarShowBalloons), true);
		set => Set(nameof(CalendarShowBalloons), value);
	}

	public string CalendarShowRange
	{
		get => GetString(nameof(CalendarShowRange), "Work Day Hours");
		set => Set(nameof(CalendarShowRange), value);
	}

	public MailClient.UI.Controls.Calendar.CalendarsInIMIPPreview CalendarsIMIPPreviewOption
	{
		get => GetEnum<MailClient.UI.Controls.Calendar.CalendarsInIMIPPreview>(nameof(CalendarsIMIPPreviewOption), default(MailClient.UI.Controls.Calendar.CalendarsInIMIPPreview));
		set => Set(nameof(CalendarsIMIPPreviewOption), value);
	}

	/// <summary>
	/// CalendarWorkDay1 to 5 default to true and 6 and 7 to false; GetCalendarWorkDay reads the
	/// same keys with the caller's default.
	/// </summary>
	public bool CalendarWorkDay1
	{
		get => GetBool(nameof(CalendarWorkDay1), true);
		set => Set(nameof(CalendarWorkDay1), value);
	}

	public bool CalendarWorkDay2
	{
		get => GetBool(nameof(CalendarWorkDay2), true);
		set => Set(nameof(CalendarWorkDay2), value);
	}

	public bool CalendarWorkDay3
	{
		get => GetBool(nameof(CalendarWorkDay3), true);
		set => Set(nameof(CalendarWorkDay3), value);
	}

	public bool CalendarWorkDay4
	{
		get => GetBool(nameof(CalendarWorkDay4), true);
		set => Set(nameof(CalendarWorkDay4), value);
	}

	public bool CalendarWorkDay5
	{
		get => GetBool(nameof(CalendarWorkDay5), true);
		set => Set(nameof(CalendarWorkDay5), value);
	}

	public bool CalendarWorkDay6
	{
		get => GetBool(nameof(CalendarWorkDay6), false);
		set => Set(nameof(CalendarWorkDay6), value);
	}

	public bool CalendarWorkDay7
	{
		get => GetBool(nameof(CalendarWorkDay7), false);
		set => Set(nameof(CalendarWorkDay7), value);
	}

	public bool CapitalizeFirstLetters
	{
		get => GetBool(nameof(CapitalizeFirstLetters), false);
		set => Set(nameof(CapitalizeFirstLetters), value);
	}

	public bool CaptureStdErr
	{
		get => GetBool(nameof(CaptureStdErr), false);
		set => Set(nameof(CaptureStdErr), value);
	}

	public bool CaptureStdOut
	{
		get => GetBool(nameof(CaptureStdOut), false);
		set => Set(nameof(CaptureStdOut), value);
	}

	public bool CategoriesTreeNodeDisplayedMail
	{
		get => GetBool(nameof(CategoriesTreeNodeDisplayedMail), false);
		set => Set(nameof(CategoriesTreeNodeDisplayedMail), value);
	}

	public bool CategoriesTreeNodeDisplayedNote
	{
		get => GetBool(nameof(CategoriesTreeNodeDisplayedNote), false);
		set => Set(nameof(CategoriesTreeNodeDisplayedNote), value);
	}

	public bool ChatEmojiSuggestionsRequireTwoCharacters
	{
		get => GetBool(nameof(ChatEmojiSuggestionsRequireTwoCharacters), true);
		set => Set(nameof(ChatEmojiSuggestionsRequireTwoCharacters), value);
	}

	/// <summary>
	/// The default is Always, named explicitly rather than taken from default(T). ValueStored fires
	/// inside Set before the dedicated event below.
	/// </summary>
	public MailClient.Accounts.PassphraseStoragePolicy ChatEndToEndPassphraseRemember
	{
		get => GetEnum<MailClient.Accounts.PassphraseStoragePolicy>(nameof(ChatEndToEndPassphraseRemember), MailClient.Accounts.PassphraseStoragePolicy.Always);
		set
		{
			// Set returns false for an unchanged value, so assigning the current policy raises
			// neither ValueStored nor ChatEndToEndPassphraseRememberChanged.
			if (Set(nameof(ChatEndToEndPassphraseRemember), value))
				ChatEndToEndPassphraseRememberChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public bool CheckForNewMessages
	{
		get => GetBool(nameof(CheckForNewMessages), true);
		set => Set(nameof(CheckForNewMessages), value);
	}

	public int CheckForNewMessagesFrequency
	{
		get => GetInt(nameof(CheckForNewMessagesFrequency), 10);
		set => Set(nameof(CheckForNewMessagesFrequency), value);
	}

	public bool CloseMessageWindowAfterDelete
	{
		get => GetBool(nameof(CloseMessageWindowAfterDelete), true);
		set => Set(nameof(CloseMessageWindowAfterDelete), value);
	}

	public bool CloseOriginalMessageOnReply
	{
		get => GetBool(nameof(CloseOriginalMessageOnReply), false);
		set => Set(nameof(CloseOriginalMessageOnReply), value);
	}

	public MailClient.Protocols.CloudStorage.CloudStorageAttachmentPasteAction CloudStorageAttachmentPasteActionOption
	{
		get => GetEnum<MailClient.Protocols.CloudStorage.CloudStorageAttachmentPasteAction>(nameof(CloudStorageAttachmentPasteActionOption), default(MailClient.Protocols.CloudStorage.CloudStorageAttachmentPasteAction));
		set => Set(nameof(CloudStorageAttachmentPasteActionOption), value);
	}

	public bool CloudStorageProvidersInitialized
	{
		get => GetBool(nameof(CloudStorageProvidersInitialized), false);
		set => Set(nameof(CloudStorageProvidersInitialized), value);
	}

	public bool ComposeDownloadExternalContent
	{
		get => GetBool(nameof(ComposeDownloadExternalContent), false);
		set => Set(nameof(ComposeDownloadExternalContent), value);
	}

	public string ContactsDefaultView
	{
		get => GetString(nameof(ContactsDefaultView), "People");
		set => Set(nameof(ContactsDefaultView), value);
	}

	public bool ConversationsAlwaysExpandSelectedConversation
	{
		get => GetBool(nameof(ConversationsAlwaysExpandSelectedConversation), false);
		set => Set(nameof(ConversationsAlwaysExpandSelectedConversation), value);
	}

	public MailClient.Settings.ConversationsModeOptions ConversationsModeOptions
	{
		// The default is the Conversations member, named explicitly rather than default(T).
		get => GetEnum<MailClient.Settings.ConversationsModeOptions>(nameof(ConversationsModeOptions), MailClient.Settings.ConversationsModeOptions.Conversations);
		set => Set(nameof(ConversationsModeOptions), value);
	}

	public bool ConversationsOrderLatestOnTop
	{
		get => GetBool(nameof(ConversationsOrderLatestOnTop), true);
		set => Set(nameof(ConversationsOrderLatestOnTop), value);
	}

	public bool ConversationsParticipantsFromOldestToNewest
	{
		get => GetBool(nameof(ConversationsParticipantsFromOldestToNewest), false);
		set => Set(nameof(ConversationsParticipantsFromOldestToNewest), value);
	}

	public bool ConversationsParticipantsIncludeMe
	{
		get => GetBool(nameof(ConversationsParticipantsIncludeMe), true);
		set => Set(nameof(ConversationsParticipantsIncludeMe), value);
	}

	public bool ConversationsShowMessagesFromOtherFolders
	{
		get => GetBool(nameof(ConversationsShowMessagesFromOtherFolders), true);
		set => Set(nameof(ConversationsShowMessagesFromOtherFolders), value);
	}

	public bool CreateRecipientsHistory
	{
		get => GetBool(nameof(CreateRecipientsHistory), true);
		set => Set(nameof(CreateRecipientsHistory), value);
	}

	public bool CustomerEmail2
	{
		get => GetBool(nameof(CustomerEmail2), false);
		set => Set(nameof(CustomerEmail2), value);
	}

	public string DecodedLicenseInfo
	{
		get => GetString(nameof(DecodedLicenseInfo), "");
		set => Set(nameof(DecodedLicenseInfo), value);
	}

	public int DefaultImageSize
	{
		get => GetInt(nameof(DefaultImageSize), 0);
		set => Set(nameof(DefaultImageSize), value);
	}

	public string DefaultMailClassificationTab
	{
		get => GetString(nameof(DefaultMailClassificationTab), "");
		set => Set(nameof(DefaultMailClassificationTab), value);
	}

	public MailClient.UI.Forms.MailClassificationTabsDefaultOptions DefaultMailClassificationTabsGlobalFoldersOptions
	{
		get => GetEnum<MailClient.UI.Forms.MailClassificationTabsDefaultOptions>(nameof(DefaultMailClassificationTabsGlobalFoldersOptions), default(MailClient.UI.Forms.MailClassificationTabsDefaultOptions));
		set => Set(nameof(DefaultMailClassificationTabsGlobalFoldersOptions), value);
	}

	/// <summary>How the classification tabs show how many unread mails they hold.</summary>
	public MailClient.UI.Mail.Classification.MailClassificationTabsCountStyleOptions MailClassificationTabsCountStyleOptions
	{
		get => GetEnum<MailClient.UI.Mail.Classification.MailClassificationTabsCountStyleOptions>(nameof(MailClassificationTabsCountStyleOptions), default(MailClient.UI.Mail.Classification.MailClassificationTabsCountStyleOptions));
		set => Set(nameof(MailClassificationTabsCountStyleOptions), value);
	}

	public MailClient.UI.Forms.MailClassificationTabsDefaultOptions DefaultMailClassificationTabsGmailOptions
	{
		get => GetEnum<MailClient.UI.Forms.MailClassificationTabsDefaultOptions>(nameof(DefaultMailClassificationTabsGmailOptions), default(MailClient.UI.Forms.MailClassificationTabsDefaultOptions));
		set => Set(nameof(DefaultMailClassificationTabsGmailOptions), value);
	}

	public MailClient.UI.Forms.MailClassificationTabsDefaultOptions DefaultMailClassificationTabsNonGmailOptions
	{
		get => GetEnum<MailClient.UI.Forms.MailClassificationTabsDefaultOptions>(nameof(DefaultMailClassificationTabsNonGmailOptions), default(MailClient.UI.Forms.MailClassificationTabsDefaultOptions));
		set => Set(nameof(DefaultMailClassificationTabsNonGmailOptions), value);
	}

	public int DefaultMeetingType
	{
		get => GetInt(nameof(DefaultMeetingType), 0);
		set => Set(nameof(DefaultMeetingType), value);
	}

	public string DefaultMessageBackgroudColor
	{
		// Colours are kept as hex text such as "#FFFFFF"; nothing here checks the format.
		get => GetString(nameof(DefaultMessageBackgroudColor), "#FFFFFF");
		set => Set(nameof(DefaultMessageBackgroudColor), value);
	}

	public bool DefaultMessageBackgroudColorUseTheme
	{
		get => GetBool(nameof(DefaultMessageBackgroudColorUseTheme), true);
		set => Set(nameof(DefaultMessageBackgroudColorUseTheme), value);
	}

	public string DefaultMessageTextColor
	{
		get => GetString(nameof(DefaultMessageTextColor), "#000000");
		set => Set(nameof(DefaultMessageTextColor), value);
	}

	public bool DefaultMessageTextColorUseTheme
	{
		get => GetBool(nameof(DefaultMessageTextColorUseTheme), true);
		set => Set(nameof(DefaultMessageTextColorUseTheme), value);
	}

	public HtmlEditorControl.PasteFormat DefaultPasteFormat
	{
		get => GetEnum<HtmlEditorControl.PasteFormat>(nameof(DefaultPasteFormat), default(HtmlEditorControl.PasteFormat));
		set => Set(nameof(DefaultPasteFormat), value);
	}

	public int DefaultRuleType
	{
		get => GetInt(nameof(DefaultRuleType), 0);
		set => Set(nameof(DefaultRuleType), value);
	}

	public bool DeleteSpamOnExit
	{
		get => GetBool(nameof(DeleteSpamOnExit), false);
		set => Set(nameof(DeleteSpamOnExit), value);
	}

	public int DeleteSpamOnExitOlderThanDays
	{
		get => GetInt(nameof(DeleteSpamOnExitOlderThanDays), 30);
		set => Set(nameof(DeleteSpamOnExitOlderThanDays), value);
	}

	public bool DeleteSpamOnExitPending
	{
		get => GetBool(nameof(DeleteSpamOnExitPending), false);
		set => Set(nameof(DeleteSpamOnExitPending), value);
	}

	public bool DictionaryNotDownloadedMessageShown
	{
		get => GetBool(nameof(DictionaryNotDownloadedMessageShown), false);
		set => Set(nameof(DictionaryNotDownloadedMessageShown), value);
	}

	public int EmailEditorZoomFactor
	{
		// The zoom factors default to 100 and use separate keys for editor, preview and view.
		get => GetInt(nameof(EmailEditorZoomFactor), 100);
		set => Set(nameof(EmailEditorZoomFactor), value);
	}

	public int EmailPreviewZoomFactor
	{
		get => GetInt(nameof(EmailPreviewZoomFactor), 100);
		set => Set(nameof(EmailPreviewZoomFactor), value);
	}

	public int EmailViewZoomFactor
	{
		get => GetInt(nameof(EmailViewZoomFactor), 100);
		set => Set(nameof(EmailViewZoomFactor), value);
	}

	public bool EmptyTrashOnExit
	{
		get => GetBool(nameof(EmptyTrashOnExit), false);
		set => Set(nameof(EmptyTrashOnExit), value);
	}

	public bool EmptyTrashOnExitPending
	{
		get => GetBool(nameof(EmptyTrashOnExitPending), false);
		set => Set(nameof(EmptyTrashOnExitPending), value);
	}

	public bool EnableArtificialIntelligence
	{
		get => GetBool(nameof(EnableArtificialIntelligence), true);
		set => Set(nameof(EnableArtificialIntelligence), value);
	}

	public bool EnableAtMentions
	{
		get => GetBool(nameof(EnableAtMentions), true);
		set => Set(nameof(EnableAtMentions), value);
	}

	public bool EnableEmailFadeInAnimation
	{
		get => GetBool(nameof(EnableEmailFadeInAnimation), true);
		set => Set(nameof(EnableEmailFadeInAnimation), value);
	}

	public bool EnableMessageTranslating
	{
		get => GetBool(nameof(EnableMessageTranslating), true);
		set => Set(nameof(EnableMessageTranslating), value);
	}

	public bool EncryptByDefault
	{
		get => GetBool(nameof(EncryptByDefault), false);
		set => Set(nameof(EncryptByDefault), value);
	}

	public bool EventDetailShowInAdvancedMode
	{
		get => GetBool(nameof(EventDetailShowInAdvancedMode), false);
		set => Set(nameof(EventDetailShowInAdvancedMode), value);
	}

	public MailClient.Storage.Application.Schedule.ScheduleItemInvitationOptions EventInvitationSendingOption
	{
		get => GetEnum<MailClient.Storage.Application.Schedule.ScheduleItemInvitationOptions>(nameof(EventInvitationSendingOption), default(MailClient.Storage.Application.Schedule.ScheduleItemInvitationOptions));
		set => Set(nameof(EventInvitationSendingOption), value);
	}

	public int ExecutionCount
	{
		get => GetInt(nameof(ExecutionCount), 0);
		set => Set(nameof(ExecutionCount), value);
	}

	public int ExecutionCount1
	{
		get => GetInt(nameof(ExecutionCount1), 0);
		set => Set(nameof(ExecutionCount1), value);
	}

	public bool FirstExecution
	{
		get => GetBool(nameof(FirstExecution), true);
		set => Set(nameof(FirstExecution), value);
	}

	public bool FirstTimeInvitationsDisplayed
	{
		get => GetBool(nameof(FirstTimeInvitationsDisplayed), false);
		set => Set(nameof(FirstTimeInvitationsDisplayed), value);
	}

	public int FolderListsIndent
	{
		get => GetInt(nameof(FolderListsIndent), 19);
		set => Set(nameof(FolderListsIndent), value);
	}

	public int FolderListsRowHeight
	{
		get => GetInt(nameof(FolderListsRowHeight), 24);
		set => Set(nameof(FolderListsRowHeight), value);
	}

	public int FormContactWidth
	{
		get => GetInt(nameof(FormContactWidth), 0);
		set => Set(nameof(FormContactWidth), value);
	}

	public bool FreebusyShowWorkingDays
	{
		get => GetBool(nameof(FreebusyShowWorkingDays), true);
		set => Set(nameof(FreebusyShowWorkingDays), value);
	}

	public bool FreebusyShowWorkingHours
	{
		get => GetBool(nameof(FreebusyShowWorkingHours), true);
		set => Set(nameof(FreebusyShowWorkingHours), value);
	}

	public int GoOnStartup
	{
		get => GetInt(nameof(GoOnStartup), 0);
		set => Set(nameof(GoOnStartup), value);
	}

	public bool HidePastEvents
	{
		get => GetBool(nameof(HidePastEvents), false);
		set => Set(nameof(HidePastEvents), value);
	}

	public bool IgnoreInvalidRecipientFormat
	{
		get => GetBool(nameof(IgnoreInvalidRecipientFormat), false);
		set => Set(nameof(IgnoreInvalidRecipientFormat), value);
	}

	public bool IncludeArchiveInSearch
	{
		get => GetBool(nameof(IncludeArchiveInSearch), true);
		set => Set(nameof(IncludeArchiveInSearch), value);
	}

	public bool IncludeCertificatesByDefault
	{
		get => GetBool(nameof(IncludeCertificatesByDefault), true);
		set => Set(nameof(IncludeCertificatesByDefault), value);
	}

	public MailClient.UI.Tags.ShowTagsOptionsCompact InlinedTagsInCompactOptions
	{
		get => GetEnum<MailClient.UI.Tags.ShowTagsOptionsCompact>(nameof(InlinedTagsInCompactOptions), default(MailClient.UI.Tags.ShowTagsOptionsCompact));
		set => Set(nameof(InlinedTagsInCompactOptions), value);
	}

	public MailClient.UI.Controls.Mail.ShowTagsOptionsSingleline InlinedTagsInSinglelineOptions
	{
		get => GetEnum<MailClient.UI.Controls.Mail.ShowTagsOptionsSingleline>(nameof(InlinedTagsInSinglelineOptions), default(MailClient.UI.Controls.Mail.ShowTagsOptionsSingleline));
		set => Set(nameof(InlinedTagsInSinglelineOptions), value);
	}

	public string InviteFriendsHash
	{
		get => GetString(nameof(InviteFriendsHash), "");
		set => Set(nameof(InviteFriendsHash), value);
	}

	public string? LastActivationKey
	{
		// Passing null as the default means an unset key reads as null rather than an empty
		// string. Setting null queues a DELETE of the row.
		get => GetString(nameof(LastActivationKey), null);
		set => Set(nameof(LastActivationKey), value);
	}

	public long LastArchivingCompleted
	{
		// Long options use GetLong, so a text that does not fit in 64 bits reads as 0.
		get => GetLong(nameof(LastArchivingCompleted), 0L);
		set => Set(nameof(LastArchivingCompleted), value);
	}

	public long LastDisableLoggingAskedTicks
	{
		get => GetLong(nameof(LastDisableLoggingAskedTicks), 0L);
		set => Set(nameof(LastDisableLoggingAskedTicks), value);
	}

	public string LastStoredVersionNumber
	{
		get => GetString(nameof(LastStoredVersionNumber), "");
		set => Set(nameof(LastStoredVersionNumber), value);
	}

	public bool LeftSpineMinimized
	{
		get => GetBool(nameof(LeftSpineMinimized), false);
		set => Set(nameof(LeftSpineMinimized), value);
	}

	public string LicenseClientTag
	{
		get => GetString(nameof(LicenseClientTag), "");
		set => Set(nameof(LicenseClientTag), value);
	}

	public long LicenseDemoStart
	{
		get => GetLong(nameof(LicenseDemoStart), 0L);
		set => Set(nameof(LicenseDemoStart), value);
	}

	public string LicenseInfo
	{
		get => GetString(nameof(LicenseInfo), "");
		set => Set(nameof(LicenseInfo), value);
	}

	public string LicenseInfo1
	{
		get => GetString(nameof(LicenseInfo1), "");
		set => Set(nameof(LicenseInfo1), value);
	}

	public long LicenseLastRetrieval
	{
		get => GetLong(nameof(LicenseLastRetrieval), 0L);
		set => Set(nameof(LicenseLastRetrieval), value);
	}

	public int LicenseUnreachableLicenseCount
	{
		get => GetInt(nameof(LicenseUnreachableLicenseCount), 0);
		set => Set(nameof(LicenseUnreachableLicenseCount), value);
	}

	public bool LicensingExists
	{
		get => GetBool(nameof(LicensingExists), false);
		set => Set(nameof(LicensingExists), value);
	}

	public bool LogAppHang
	{
		get => GetBool(nameof(LogAppHang), false);
		set => Set(nameof(LogAppHang), value);
	}

	public bool LogIndexer
	{
		get => GetBool(nameof(LogIndexer), false);
		set => Set(nameof(LogIndexer), value);
	}

	public bool LogUpdates
	{
		get => GetBool(nameof(LogUpdates), false);
		set => Set(nameof(LogUpdates), value);
	}

	public bool MailEmojiSuggestionsRequireTwoCharacters
	{
		get => GetBool(nameof(MailEmojiSuggestionsRequireTwoCharacters), true);
		set => Set(nameof(MailEmojiSuggestionsRequireTwoCharacters), value);
	}

	public MailClient.UI.Controls.MailPanelPosition MailPanelPositionOptions
	{
		get => GetEnum<MailClient.UI.Controls.MailPanelPosition>(nameof(MailPanelPositionOptions), default(MailClient.UI.Controls.MailPanelPosition));
		set => Set(nameof(MailPanelPositionOptions), value);
	}

	public bool MailPrintHeaderFooter
	{
		get => GetBool(nameof(MailPrintHeaderFooter), true);
		set => Set(nameof(MailPrintHeaderFooter), value);
	}

	public bool MailPrintLandscape
	{
		get => GetBool(nameof(MailPrintLandscape), false);
		set => Set(nameof(MailPrintLandscape), value);
	}

	public MailClient.UI.MailSwipeAction MailSwipeLeftActionOption
	{
		get => GetEnum<MailClient.UI.MailSwipeAction>(nameof(MailSwipeLeftActionOption), default(MailClient.UI.MailSwipeAction));
		set => Set(nameof(MailSwipeLeftActionOption), value);
	}

	public MailClient.UI.MailSwipeAction MailSwipeRightActionOption
	{
		get => GetEnum<MailClient.UI.MailSwipeAction>(nameof(MailSwipeRightActionOption), default(MailClient.UI.MailSwipeAction));
		set => Set(nameof(MailSwipeRightActionOption), value);
	}

	public int MarkInterval
	{
		get => GetInt(nameof(MarkInterval), 0);
		set => Set(nameof(MarkInterval), value);
	}

	public bool MarkMessagesRead
	{
		get => GetBool(nameof(MarkMessagesRead), true);
		set => Set(nameof(MarkMessagesRead), value);
	}

	public bool MarkMessagesReadMovedToTrash
	{
		get => GetBool(nameof(MarkMessagesReadMovedToTrash), true);
		set => Set(nameof(MarkMessagesReadMovedToTrash), value);
	}

	public bool MarkMessagesReadSeparateWindow
	{
		get => GetBool(nameof(MarkMessagesReadSeparateWindow), true);
		set => Set(nameof(MarkMessagesReadSeparateWindow), value);
	}

	public bool MarkMessagesRecent
	{
		get => GetBool(nameof(MarkMessagesRecent), true);
		set => Set(nameof(MarkMessagesRecent), value);
	}

	public int NewMailFormat
	{
		get => GetInt(nameof(NewMailFormat), 0);
		set => Set(nameof(NewMailFormat), value);
	}

	public bool NotificationsDisableFullscreen
	{
		get => GetBool(nameof(NotificationsDisableFullscreen), true);
		set => Set(nameof(NotificationsDisableFullscreen), value);
	}

	public bool NotificationsDisableWhileActivePopup
	{
		get => GetBool(nameof(NotificationsDisableWhileActivePopup), false);
		set => Set(nameof(NotificationsDisableWhileActivePopup), value);
	}

	public bool NotificationsDisableWhileActiveSound
	{
		get => GetBool(nameof(NotificationsDisableWhileActiveSound), false);
		set => Set(nameof(NotificationsDisableWhileActiveSound), value);
	}

	public bool NotificationsHideAfterTimeout
	{
		get => GetBool(nameof(NotificationsHideAfterTimeout), true);
		set => Set(nameof(NotificationsHideAfterTimeout), value);
	}

	public int NotificationsHideTimeout
	{
		get => GetInt(nameof(NotificationsHideTimeout), 7);
		set => Set(nameof(NotificationsHideTimeout), value);
	}

	public bool NotifyDecryptedTextInReply
	{
		get => GetBool(nameof(NotifyDecryptedTextInReply), true);
		set => Set(nameof(NotifyDecryptedTextInReply), value);
	}

	public bool NotifyLargeMessageOnSend
	{
		get => GetBool(nameof(NotifyLargeMessageOnSend), true);
		set => Set(nameof(NotifyLargeMessageOnSend), value);
	}

	public bool NotifyMassMailCcBcc
	{
		get => GetBool(nameof(NotifyMassMailCcBcc), true);
		set => Set(nameof(NotifyMassMailCcBcc), value);
	}

	public bool NotifyMissingAttachment
	{
		get => GetBool(nameof(NotifyMissingAttachment), true);
		set => Set(nameof(NotifyMissingAttachment), value);
	}

	public bool NotifyMultipleRecipientsVariable
	{
		get => GetBool(nameof(NotifyMultipleRecipientsVariable), true);
		set => Set(nameof(NotifyMultipleRecipientsVariable), value);
	}

	public bool NotifySubjectNotSetOnSend
	{
		get => GetBool(nameof(NotifySubjectNotSetOnSend), true);
		set => Set(nameof(NotifySubjectNotSetOnSend), value);
	}

	public bool Online
	{
		get => GetBool(nameof(Online), true);
		set => Set(nameof(Online), value);
	}

	public MailClient.UI.Forms.OriginalMessageOnForwardStyle OriginalMessageOnForwardStyleOptions
	{
		get => GetEnum<MailClient.UI.Forms.OriginalMessageOnForwardStyle>(nameof(OriginalMessageOnForwardStyleOptions), default(MailClient.UI.Forms.OriginalMessageOnForwardStyle));
		set => Set(nameof(OriginalMessageOnForwardStyleOptions), value);
	}

	public MailClient.UI.Forms.OriginalMessageOnReplyStyle OriginalMessageOnReplyStyleOptions
	{
		get => GetEnum<MailClient.UI.Forms.OriginalMessageOnReplyStyle>(nameof(OriginalMessageOnReplyStyleOptions), default(MailClient.UI.Forms.OriginalMessageOnReplyStyle));
		set => Set(nameof(OriginalMessageOnReplyStyleOptions), value);
	}

	public int PGPFormat
	{
		get => GetInt(nameof(PGPFormat), 0);
		set => Set(nameof(PGPFormat), value);
	}

	public bool PlaySoundOnSend
	{
		get => GetBool(nameof(PlaySoundOnSend), false);
		set => Set(nameof(PlaySoundOnSend), value);
	}

	public string PlaySoundOnSendFilename
	{
		get => GetString(nameof(PlaySoundOnSendFilename), "");
		set => Set(nameof(PlaySoundOnSendFilename), value);
	}

	public bool PrintDayUseCalendarRange
	{
		get => GetBool(nameof(PrintDayUseCalendarRange), true);
		set => Set(nameof(PrintDayUseCalendarRange), value);
	}

	public bool PrintExactlyOneMonthPerPage
	{
		get => GetBool(nameof(PrintExactlyOneMonthPerPage), true);
		set => Set(nameof(PrintExactlyOneMonthPerPage), value);
	}

	public bool PrintInGrayscale
	{
		get => GetBool(nameof(PrintInGrayscale), false);
		set => Set(nameof(PrintInGrayscale), value);
	}

	public bool PrintMonthLandscape
	{
		get => GetBool(nameof(PrintMonthLandscape), true);
		set => Set(nameof(PrintMonthLandscape), value);
	}

	public bool PrintMonthPrintOnlyWorkdays
	{
		get => GetBool(nameof(PrintMonthPrintOnlyWorkdays), false);
		set => Set(nameof(PrintMonthPrintOnlyWorkdays), value);
	}

	public bool PrintWeekPrintOnlyWorkdays
	{
		get => GetBool(nameof(PrintWeekPrintOnlyWorkdays), false);
		set => Set(nameof(PrintWeekPrintOnlyWorkdays), value);
	}

	public bool PrintWeekUseCalendarRange
	{
		get => GetBool(nameof(PrintWeekUseCalendarRange), true);
		set => Set(nameof(PrintWeekUseCalendarRange), value);
	}

	public MailClient.UI.Controls.ControlMessageDetail.PrivacyExternalContentBlockExceptionsOptions PrivacyExternalContentBlockExceptionsOptions
	{
		get => GetEnum<MailClient.UI.Controls.ControlMessageDetail.PrivacyExternalContentBlockExceptionsOptions>(nameof(PrivacyExternalContentBlockExceptionsOptions), default(MailClient.UI.Controls.ControlMessageDetail.PrivacyExternalContentBlockExceptionsOptions));
		set => Set(nameof(PrivacyExternalContentBlockExceptionsOptions), value);
	}

	public bool PrivacyExternalContentDisplayWhitelistSenders
	{
		get => GetBool(nameof(PrivacyExternalContentDisplayWhitelistSenders), true);
		set => Set(nameof(PrivacyExternalContentDisplayWhitelistSenders), value);
	}

	public MailClient.UI.Controls.ControlMessageDetail.PrivacyExternalContentOption PrivacyExternalContentOption
	{
		get => GetEnum<MailClient.UI.Controls.ControlMessageDetail.PrivacyExternalContentOption>(nameof(PrivacyExternalContentOption), default(MailClient.UI.Controls.ControlMessageDetail.PrivacyExternalContentOption));
		set => Set(nameof(PrivacyExternalContentOption), value);
	}

	public MailClient.Settings.PrivacyTrackingOptions PrivacyTrackingOption
	{
		// The default is BlockAndNotify, while the zero member of PrivacyTrackingOptions is
		// AllowAll, so an unset option and default(T) differ here.
		get => GetEnum<MailClient.Settings.PrivacyTrackingOptions>(nameof(PrivacyTrackingOption), MailClient.Settings.PrivacyTrackingOptions.BlockAndNotify);
		set => Set(nameof(PrivacyTrackingOption), value);
	}

	public bool PropagatedCultureToRegistry
	{
		get => GetBool(nameof(PropagatedCultureToRegistry), false);
		set => Set(nameof(PropagatedCultureToRegistry), value);
	}

	public bool ReadInPlaintext
	{
		get => GetBool(nameof(ReadInPlaintext), false);
		set => Set(nameof(ReadInPlaintext), value);
	}

	public long ReminderFormDefaultSnoozeInterval
	{
		// The default is TimeSpan.FromMinutes(5).Ticks: 5 × 60 × 10,000,000 = 3,000,000,000. That
		// is past int range, hence a long, and it is stored as "3000000000".
		get => GetLong(nameof(ReminderFormDefaultSnoozeInterval), TimeSpan.FromMinutes(5).Ticks);
		set => Set(nameof(ReminderFormDefaultSnoozeInterval), value);
	}

	public bool ReminderShowReminderWindow
	{
		get => GetBool(nameof(ReminderShowReminderWindow), true);
		set => Set(nameof(ReminderShowReminderWindow), value);
	}

	public bool RemoteSettingsTelemetryForceSubmit
	{
		get => GetBool(nameof(RemoteSettingsTelemetryForceSubmit), false);
		set => Set(nameof(RemoteSettingsTelemetryForceSubmit), value);
	}

	public string RemoteSettingsTelemetrySessionId2
	{
		get => GetString(nameof(RemoteSettingsTelemetrySessionId2), "");
		set => Set(nameof(RemoteSettingsTelemetrySessionId2), value);
	}

	public bool ReplaceEmoticonsOnRead
	{
		get => GetBool(nameof(ReplaceEmoticonsOnRead), true);
		set => Set(nameof(ReplaceEmoticonsOnRead), value);
	}

	public int ReplyMailFormat
	{
		get => GetInt(nameof(ReplyMailFormat), 0);
		set => Set(nameof(ReplyMailFormat), value);
	}

	public bool RequestV9Trial
	{
		get => GetBool(nameof(RequestV9Trial), false);
		set => Set(nameof(RequestV9Trial), value);
	}

	public long RequestV9TrialSuccess
	{
		get => GetLong(nameof(RequestV9TrialSuccess), 0L);
		set => Set(nameof(RequestV9TrialSuccess), value);
	}

	public bool ResizeLargeImages
	{
		get => GetBool(nameof(ResizeLargeImages), true);
		set => Set(nameof(ResizeLargeImages), value);
	}

	public string RestrictionsCustomUserInfo
	{
		get => GetString(nameof(RestrictionsCustomUserInfo), "");
		set => Set(nameof(RestrictionsCustomUserInfo), value);
	}

	public string RestrictionsInfo
	{
		get => GetString(nameof(RestrictionsInfo), "");
		set => Set(nameof(RestrictionsInfo), value);
	}

	public int ReturningRequestMode
	{
		get => GetInt(nameof(ReturningRequestMode), 0);
		set => Set(nameof(ReturningRequestMode), value);
	}

	public string SaveDialogDirectory
	{
		get => GetString(nameof(SaveDialogDirectory), "");
		set => Set(nameof(SaveDialogDirectory), value);
	}

	public bool ScheduleCommonOperationsDeleteDoTheSame
	{
		get => GetBool(nameof(ScheduleCommonOperationsDeleteDoTheSame), false);
		set => Set(nameof(ScheduleCommonOperationsDeleteDoTheSame), value);
	}

	public MailClient.UI.ScrollbarsStyleOptions ScrollbarsStyleOptions
	{
		get => GetEnum<MailClient.UI.ScrollbarsStyleOptions>(nameof(ScrollbarsStyleOptions), default(MailClient.UI.ScrollbarsStyleOptions));
		set => Set(nameof(ScrollbarsStyleOptions), value);
	}

	public bool SearchUseServerSearch
	{
		get => GetBool(nameof(SearchUseServerSearch), true);
		set => Set(nameof(SearchUseServerSearch), value);
	}

	public bool SendAllEmailAddressesInUpdateRequest
	{
		get => GetBool(nameof(SendAllEmailAddressesInUpdateRequest), false);
		set => Set(nameof(SendAllEmailAddressesInUpdateRequest), value);
	}

	public bool SendAndReceiveOnStartup
	{
		get => GetBool(nameof(SendAndReceiveOnStartup), true);
		set => Set(nameof(SendAndReceiveOnStartup), value);
	}

	public bool SendImmediately
	{
		get => GetBool(nameof(SendImmediately), true);
		set => Set(nameof(SendImmediately), value);
	}

	public MailClient.Settings.SendLaterOption SendLaterOptions
	{
		// The default is None, while the zero member of SendLaterOption is Cancel, so the explicit
		// default matters here.
		get => GetEnum<MailClient.Settings.SendLaterOption>(nameof(SendLaterOptions), MailClient.Settings.SendLaterOption.None);
		set => Set(nameof(SendLaterOptions), value);
	}

	public bool SendMessageOnEnter
	{
		get => GetBool(nameof(SendMessageOnEnter), true);
		set => Set(nameof(SendMessageOnEnter), value);
	}

	public string SerializedCustomColors
	{
		get => GetString(nameof(SerializedCustomColors), "");
		set => Set(nameof(SerializedCustomColors), value);
	}

	public bool ShowAllInboxesAfterStartup
	{
		get => GetBool(nameof(ShowAllInboxesAfterStartup), false);
		set => Set(nameof(ShowAllInboxesAfterStartup), value);
	}

	public bool ShowAvatarsInMessageDetail
	{
		get => GetBool(nameof(ShowAvatarsInMessageDetail), true);
		set => Set(nameof(ShowAvatarsInMessageDetail), value);
	}

	public bool ShowAvatarsInMessageList
	{
		get => GetBool(nameof(ShowAvatarsInMessageList), true);
		set => Set(nameof(ShowAvatarsInMessageList), value);
	}

	public bool ShowCategoryFolders
	{
		get => GetBool(nameof(ShowCategoryFolders), true);
		set => Set(nameof(ShowCategoryFolders), value);
	}

	public bool ShowCategoryFoldersNotes
	{
		get => GetBool(nameof(ShowCategoryFoldersNotes), true);
		set => Set(nameof(ShowCategoryFoldersNotes), value);
	}

	public bool ShowCCBCCInEditor
	{
		get => GetBool(nameof(ShowCCBCCInEditor), false);
		set => Set(nameof(ShowCCBCCInEditor), value);
	}

	public bool ShowCompleteDate
	{
		get => GetBool(nameof(ShowCompleteDate), false);
		set => Set(nameof(ShowCompleteDate), value);
	}

	public bool ShowCompletedTasksInAll
	{
		get => GetBool(nameof(ShowCompletedTasksInAll), false);
		set => Set(nameof(ShowCompletedTasksInAll), value);
	}

	public bool ShowContactTagBar
	{
		get => GetBool(nameof(ShowContactTagBar), true);
		set => Set(nameof(ShowContactTagBar), value);
	}

	public bool ShowDeclinedEvents
	{
		get => GetBool(nameof(ShowDeclinedEvents), false);
		set => Set(nameof(ShowDeclinedEvents), value);
	}

	public bool ShowDialogOnCtrlEnter
	{
		get => GetBool(nameof(ShowDialogOnCtrlEnter), true);
		set => Set(nameof(ShowDialogOnCtrlEnter), value);
	}

	public bool ShowEmailAddressInHeader
	{
		get => GetBool(nameof(ShowEmailAddressInHeader), true);
		set => Set(nameof(ShowEmailAddressInHeader), value);
	}

	public bool ShowEmailTrackingBar
	{
		get => GetBool(nameof(ShowEmailTrackingBar), true);
		set => Set(nameof(ShowEmailTrackingBar), value);
	}

	public bool ShowFolderInMessageDetail
	{
		get => GetBool(nameof(ShowFolderInMessageDetail), true);
		set => Set(nameof(ShowFolderInMessageDetail), value);
	}

	public bool ShowGlobalFolders
	{
		get => GetBool(nameof(ShowGlobalFolders), true);
		set => Set(nameof(ShowGlobalFolders), value);
	}

	public bool ShowGridLinesInLists
	{
		get => GetBool(nameof(ShowGridLinesInLists), false);
		set => Set(nameof(ShowGridLinesInLists), value);
	}

	public bool ShowInboxesFolder
	{
		get => GetBool(nameof(ShowInboxesFolder), true);
		set => Set(nameof(ShowInboxesFolder), value);
	}

	public bool ShowIncompleteSearchWarning
	{
		get => GetBool(nameof(ShowIncompleteSearchWarning), true);
		set => Set(nameof(ShowIncompleteSearchWarning), value);
	}

	public bool ShowInitialWizard
	{
		get => GetBool(nameof(ShowInitialWizard), true);
		set => Set(nameof(ShowInitialWizard), value);
	}

	public bool ShowInitialWizardThemeSelect
	{
		get => GetBool(nameof(ShowInitialWizardThemeSelect), true);
		set => Set(nameof(ShowInitialWizardThemeSelect), value);
	}

	public bool ShowInvitationsInRightSpine
	{
		get => GetBool(nameof(ShowInvitationsInRightSpine), false);
		set => Set(nameof(ShowInvitationsInRightSpine), value);
	}

	public bool ShowLocalFolders
	{
		get => GetBool(nameof(ShowLocalFolders), true);
		set => Set(nameof(ShowLocalFolders), value);
	}

	public bool ShowMailClassificationTabs
	{
		get => GetBool(nameof(ShowMailClassificationTabs), true);
		set => Set(nameof(ShowMailClassificationTabs), value);
	}

	public bool ShowMailTagBar
	{
		get => GetBool(nameof(ShowMailTagBar), true);
		set => Set(nameof(ShowMailTagBar), value);
	}

	public bool ShowMonogramAvatars
	{
		get => GetBool(nameof(ShowMonogramAvatars), true);
		set => Set(nameof(ShowMonogramAvatars), value);
	}

	public bool ShowNameFromContact
	{
		get => GetBool(nameof(ShowNameFromContact), true);
		set => Set(nameof(ShowNameFromContact), value);
	}

	public bool ShowNoteTagBar
	{
		get => GetBool(nameof(ShowNoteTagBar), true);
		set => Set(nameof(ShowNoteTagBar), value);
	}

	public bool ShowOperationsOnSendAndReceive
	{
		get => GetBool(nameof(ShowOperationsOnSendAndReceive), false);
		set => Set(nameof(ShowOperationsOnSendAndReceive), value);
	}

	public bool ShowQuickAnswerInNotification
	{
		get => GetBool(nameof(ShowQuickAnswerInNotification), true);
		set => Set(nameof(ShowQuickAnswerInNotification), value);
	}

	public bool ShowSearchFolders
	{
		get => GetBool(nameof(ShowSearchFolders), true);
		set => Set(nameof(ShowSearchFolders), value);
	}

	public bool ShowTaskTagBar
	{
		get => GetBool(nameof(ShowTaskTagBar), true);
		set => Set(nameof(ShowTaskTagBar), value);
	}

	public bool ShowUnsubscribeBar
	{
		get => GetBool(nameof(ShowUnsubscribeBar), true);
		set => Set(nameof(ShowUnsubscribeBar), value);
	}

	public bool ShowWeekNumbers
	{
		get => GetBool(nameof(ShowWeekNumbers), false);
		set => Set(nameof(ShowWeekNumbers), value);
	}

	public MailClient.UI.Controls.SidebarState SidebarStateOptions
	{
		get => GetEnum<MailClient.UI.Controls.SidebarState>(nameof(SidebarStateOptions), default(MailClient.UI.Controls.SidebarState));
		set => Set(nameof(SidebarStateOptions), value);
	}

	public bool SidebarToDoShowMails
	{
		get => GetBool(nameof(SidebarToDoShowMails), true);
		set => Set(nameof(SidebarToDoShowMails), value);
	}

	public bool SignByDefault
	{
		get => GetBool(nameof(SignByDefault), false);
		set => Set(nameof(SignByDefault), value);
	}

	public bool SpellcheckBeforeSend
	{
		get => GetBool(nameof(SpellcheckBeforeSend), false);
		set => Set(nameof(SpellcheckBeforeSend), value);
	}

	public string StartupPasswordHash
	{
		// The hash text is stored and returned unchanged; nothing in this class computes or
		// compares it.
		get => GetString(nameof(StartupPasswordHash), "");
		set => Set(nameof(StartupPasswordHash), value);
	}

	public MailClient.Settings.SubjectStyleOptions SubjectForwardsStyleOptions
	{
		// Replies and forwards both default to Standard but are kept under separate keys.
		get => GetEnum<MailClient.Settings.SubjectStyleOptions>(nameof(SubjectForwardsStyleOptions), MailClient.Settings.SubjectStyleOptions.Standard);
		set => Set(nameof(SubjectForwardsStyleOptions), value);
	}

	public MailClient.Settings.SubjectStyleOptions SubjectRepliesStyleOptions
	{
		get => GetEnum<MailClient.Settings.SubjectStyleOptions>(nameof(SubjectRepliesStyleOptions), MailClient.Settings.SubjectStyleOptions.Standard);
		set => Set(nameof(SubjectRepliesStyleOptions), value);
	}

	public string SubscriptionInfo
	{
		get => GetString(nameof(SubscriptionInfo), "");
		set => Set(nameof(SubscriptionInfo), value);
	}

	public bool TaskDetailShowInAdvancedMode
	{
		get => GetBool(nameof(TaskDetailShowInAdvancedMode), false);
		set => Set(nameof(TaskDetailShowInAdvancedMode), value);
	}

	public MailClient.Storage.Application.Schedule.ScheduleItemInvitationOptions TaskInvitationSendingOption
	{
		get => GetEnum<MailClient.Storage.Application.Schedule.ScheduleItemInvitationOptions>(nameof(TaskInvitationSendingOption), default(MailClient.Storage.Application.Schedule.ScheduleItemInvitationOptions));
		set => Set(nameof(TaskInvitationSendingOption), value);
	}

	public bool TasksAutofillEnd
	{
		get => GetBool(nameof(TasksAutofillEnd), false);
		set => Set(nameof(TasksAutofillEnd), value);
	}

	public bool TasksAutofillStart
	{
		get => GetBool(nameof(TasksAutofillStart), false);
		set => Set(nameof(TasksAutofillStart), value);
	}

	public MailClient.UI.TasksSwipeAction TasksSwipeLeftActionOption
	{
		get => GetEnum<MailClient.UI.TasksSwipeAction>(nameof(TasksSwipeLeftActionOption), default(MailClient.UI.TasksSwipeAction));
		set => Set(nameof(TasksSwipeLeftActionOption), value);
	}

	public MailClient.UI.TasksSwipeAction TasksSwipeRightActionOption
	{
		get => GetEnum<MailClient.UI.TasksSwipeAction>(nameof(TasksSwipeRightActionOption), default(MailClient.UI.TasksSwipeAction));
		set => Set(nameof(TasksSwipeRightActionOption), value);
	}

	public long TelemetrySessionDeadline2
	{
		get => GetLong(nameof(TelemetrySessionDeadline2), 0L);
		set => Set(nameof(TelemetrySessionDeadline2), value);
	}

	public string TelemetrySessionId2
	{
		get => GetString(nameof(TelemetrySessionId2), "");
		set => Set(nameof(TelemetrySessionId2), value);
	}

	public bool TelemetrySessionSubmitted2
	{
		get => GetBool(nameof(TelemetrySessionSubmitted2), false);
		set => Set(nameof(TelemetrySessionSubmitted2), value);
	}

	public MailClient.UI.Controls.Mail.TextAndBackgroundStyleForUnreadOptions TextAndBackgroundStyleForUnreadOptions
	{
		get => GetEnum<MailClient.UI.Controls.Mail.TextAndBackgroundStyleForUnreadOptions>(nameof(TextAndBackgroundStyleForUnreadOptions), default(MailClient.UI.Controls.Mail.TextAndBackgroundStyleForUnreadOptions));
		set => Set(nameof(TextAndBackgroundStyleForUnreadOptions), value);
	}

	public string ThemePath
	{
		get => GetString(nameof(ThemePath), "");
		set => Set(nameof(ThemePath), value);
	}

	public string ThemeStyle
	{
		get => GetString(nameof(ThemeStyle), "");
		set => Set(nameof(ThemeStyle), value);
	}

	public bool ToDoUseGroups
	{
		get => GetBool(nameof(ToDoUseGroups), true);
		set => Set(nameof(ToDoUseGroups), value);
	}

	public string ToolbarAlignmentMain
	{
		// "left" when unset; the value is stored as plain text and not checked against any set of
		// alignments.
		get => GetString(nameof(ToolbarAlignmentMain), "left");
		set => Set(nameof(ToolbarAlignmentMain), value);
	}

	public string ToolbarAlignmentOther
	{
		get => GetString(nameof(ToolbarAlignmentOther), "left");
		set => Set(nameof(ToolbarAlignmentOther), value);
	}

	public bool TouchInputEnabled
	{
		get => GetBool(nameof(TouchInputEnabled), false);
		set => Set(nameof(TouchInputEnabled), value);
	}

	public bool TouchNotificationShown
	{
		get => GetBool(nameof(TouchNotificationShown), false);
		set => Set(nameof(TouchNotificationShown), value);
	}

	public string TranslateFromLanguage
	{
		get => GetString(nameof(TranslateFromLanguage), "");
		set => Set(nameof(TranslateFromLanguage), value);
	}

	public string TranslationClientSecret
	{
		// Stored as text in the settings table like every other option, so GetAllValues returns it
		// too.
		get => GetString(nameof(TranslationClientSecret), "");
		set => Set(nameof(TranslationClientSecret), value);
	}

	public string TranslationProvider
	{
		get => GetString(nameof(TranslationProvider), "");
		set => Set(nameof(TranslationProvider), value);
	}

	public string TranslationProviderUrl
	{
		get => GetString(nameof(TranslationProviderUrl), "");
		set => Set(nameof(TranslationProviderUrl), value);
	}

	public MailClient.UI.Forms.UndoSendOption UndoSendOptions
	{
		// The default is the None member, named explicitly rather than taken from default(T).
		get => GetEnum<MailClient.UI.Forms.UndoSendOption>(nameof(UndoSendOptions), MailClient.UI.Forms.UndoSendOption.None);
		set => Set(nameof(UndoSendOptions), value);
	}

	public long UpdatesPostponedUntil
	{
		get => GetLong(nameof(UpdatesPostponedUntil), 0L);
		set => Set(nameof(UpdatesPostponedUntil), value);
	}

	public bool UseAvatarLookup
	{
		get => GetBool(nameof(UseAvatarLookup), true);
		set => Set(nameof(UseAvatarLookup), value);
	}

	public bool UseCategoryColorsForLists
	{
		get => GetBool(nameof(UseCategoryColorsForLists), true);
		set => Set(nameof(UseCategoryColorsForLists), value);
	}

	public bool UseChatEmojiSuggestions
	{
		get => GetBool(nameof(UseChatEmojiSuggestions), true);
		set => Set(nameof(UseChatEmojiSuggestions), value);
	}

	public bool UseConversations
	{
		get => GetBool(nameof(UseConversations), true);
		set => Set(nameof(UseConversations), value);
	}

	public bool UseCtrlEnterForSend
	{
		// Kept under its own key, independent of SendMessageOnEnter; this class does not keep the
		// two consistent.
		get => GetBool(nameof(UseCtrlEnterForSend), false);
		set => Set(nameof(UseCtrlEnterForSend), value);
	}

	public MailClient.UI.Forms.UseFolderColorFor UseFolderColorForSelectedOption
	{
		get => GetEnum<MailClient.UI.Forms.UseFolderColorFor>(nameof(UseFolderColorForSelectedOption), default(MailClient.UI.Forms.UseFolderColorFor));
		set => Set(nameof(UseFolderColorForSelectedOption), value);
	}

	public bool UseGroupsInCalendarView
	{
		get => GetBool(nameof(UseGroupsInCalendarView), true);
		set => Set(nameof(UseGroupsInCalendarView), value);
	}

	public bool UseGroupsInContactsView
	{
		get => GetBool(nameof(UseGroupsInContactsView), true);
		set => Set(nameof(UseGroupsInContactsView), value);
	}

	public bool UseGroupsInMailView
	{
		get => GetBool(nameof(UseGroupsInMailView), true);
		set => Set(nameof(UseGroupsInMailView), value);
	}

	public bool UseGroupsInTasksView
	{
		get => GetBool(nameof(UseGroupsInTasksView), true);
		set => Set(nameof(UseGroupsInTasksView), value);
	}

	public bool UseMailEmojiSuggestions
	{
		get => GetBool(nameof(UseMailEmojiSuggestions), true);
		set => Set(nameof(UseMailEmojiSuggestions), value);
	}

	public bool UsePasswordProtectedStartup
	{
		// Shares its key with GetLegacyUsePasswordProtectedStartupKey. A stored "1" or "True"
		// reads true here, while "0", "false" or "" read false. Writing through this setter stores
		// "True" or "False".
		get => GetBool(nameof(UsePasswordProtectedStartup), false);
		set => Set(nameof(UsePasswordProtectedStartup), value);
	}

	public bool UsePreferredFontForFixedPlainText
	{
		get => GetBool(nameof(UsePreferredFontForFixedPlainText), false);
		set => Set(nameof(UsePreferredFontForFixedPlainText), value);
	}

	public bool UseSystemNotificationCenter
	{
		get => GetBool(nameof(UseSystemNotificationCenter), true);
		set => Set(nameof(UseSystemNotificationCenter), value);
	}

	public string WorkDayEnd
	{
		// Times are kept as text, "17:00" and "8:00" by default; this class neither parses nor
		// validates them.
		get => GetString(nameof(WorkDayEnd), "17:00");
		set => Set(nameof(WorkDayEnd), value);
	}

	public string WorkDayStart
	{
		get => GetString(nameof(WorkDayStart), "8:00");
		set => Set(nameof(WorkDayStart), value);
	}

	#endregion
}
