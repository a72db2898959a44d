using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Streams;

namespace MailClient.UI.Mail;

/// <summary>
/// Keeps, by Message-ID, what is known about translating a message across sessions: the language
/// detected in it (and whether it is too long to translate at once) and the translations made.
/// The entries are kept in a folder (<see cref="Initialize"/>), one file per message, encrypted
/// with the key of the master password manager because they hold message content; they are also
/// kept in memory once read.
/// </summary>
public static class MailTranslationsCache
{
	/// <summary>A translation of a message as the cache keeps it; switching it off or on is kept too.</summary>
	private sealed class CachedTranslation : ITranslation
	{
		private bool show = true;

		public string MailId { get; init; } = string.Empty;

		public string From { get; init; } = string.Empty;

		public string To { get; init; } = string.Empty;

		public bool IsPlain { get; init; }

		public string? TranslatedContent { get; set; }

		public bool Show
		{
			get => show;
			set
			{
				if (show == value)
					return;
				show = value;
				Save(this);
			}
		}

		internal bool ShowWithoutSaving { set => show = value; }
	}

	/// <summary>The stored form of an entry.</summary>
	private sealed class EntryData
	{
		public string? Language { get; set; }

		public bool TooLong { get; set; }

		public bool HasBasicInfo { get; set; }

		public string? From { get; set; }

		public string? To { get; set; }

		public bool IsPlain { get; set; }

		public bool Show { get; set; }

		public string? Content { get; set; }
	}

	private const string FileExtension = ".translation";

	private static readonly object sync = new object();
	private static readonly Dictionary<string, EntryData> entries = new Dictionary<string, EntryData>(StringComparer.Ordinal);
	private static readonly Dictionary<string, CachedTranslation> translations = new Dictionary<string, CachedTranslation>(StringComparer.Ordinal);

	private static string? directory;
	private static MasterPasswordManager? passwordManager;

	/// <summary>
	/// Sets where the entries are kept and how they are protected; until this is called the cache
	/// only keeps entries in memory.
	/// </summary>
	/// <param name="cacheDirectory">The folder of the entries (made when missing).</param>
	/// <param name="masterPasswordManager">Encrypts the entries with the key of the master password.</param>
	/// <param name="programSettings">The settings of the program; the cache keeps entries whatever they say.</param>
	public static void Initialize(string cacheDirectory, MasterPasswordManager masterPasswordManager, MailClient.Settings.Settings programSettings)
	{
		lock (sync)
		{
			directory = cacheDirectory;
			passwordManager = masterPasswordManager;
			entries.Clear();
			translations.Clear();
			try
			{
				if (!string.IsNullOrEmpty(directory))
					Directory.CreateDirectory(directory);
			}
			catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
			{
				// Without the folder the cache works in memory only.
				directory = null;
			}
		}
	}

	/// <summary>The MD5 hash of the text (UTF-8) as 32 lower-case hexadecimal digits, usable as a file name.</summary>
	public static string HashMD5(string text)
	{
		using var md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
		var hex = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
			hex.Append(b.ToString("x2"));
		return hex.ToString();
	}

	/// <summary>
	/// Forgets everything: the entries in memory and the files (the language the user reads and
	/// translates into may have changed).
	/// </summary>
	public static void ResetCache()
	{
		lock (sync)
		{
			entries.Clear();
			translations.Clear();
			if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
				return;
			foreach (string file in Directory.EnumerateFiles(directory, "*" + FileExtension))
			{
				try
				{
					File.Delete(file);
				}
				catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
				{
					// A file in use is left; it is overwritten when the message is translated again.
				}
			}
		}
	}

	/// <summary>
	/// Keeps the translation of a message (its content read from <paramref name="content"/>) and
	/// returns it, shown.
	/// </summary>
	public static ITranslation Set(string mailId, bool isPlain, string fromLanguage, string toLanguage, ScatteredMemoryStream content)
	{
		if (string.IsNullOrEmpty(mailId))
			throw new ArgumentException("The message has no id.", nameof(mailId));
		string text;
		if (content == null)
		{
			text = string.Empty;
		}
		else
		{
			content.Position = 0;
			using var reader = new StreamReader(content, Encoding.UTF8, true, 4096, leaveOpen: true);
			text = reader.ReadToEnd();
		}

		var translation = new CachedTranslation
		{
			MailId = mailId,
			From = fromLanguage ?? string.Empty,
			To = toLanguage ?? string.Empty,
			IsPlain = isPlain,
			TranslatedContent = text,
		};
		lock (sync)
			translations[mailId] = translation;
		Save(translation);
		return translation;
	}

	/// <summary>The translation kept for the message, if any.</summary>
	public static bool TryGetTranslation(string mailId, out ITranslation translation)
	{
		translation = null!;
		if (string.IsNullOrEmpty(mailId))
			return false;
		lock (sync)
		{
			if (translations.TryGetValue(mailId, out var cached))
			{
				translation = cached;
				return true;
			}
			EntryData? entry = GetEntry(mailId);
			if (entry?.Content == null || string.IsNullOrEmpty(entry.To))
				return false;
			cached = new CachedTranslation
			{
				MailId = mailId,
				From = entry.From ?? string.Empty,
				To = entry.To!,
				IsPlain = entry.IsPlain,
				TranslatedContent = entry.Content,
			};
			cached.ShowWithoutSaving = entry.Show;
			translations[mailId] = cached;
			translation = cached;
			return true;
		}
	}

	/// <summary>Keeps the language detected in the message and whether it is too long to translate at once.</summary>
	public static void SetBasicInfo(string mailId, string language, bool tooLong)
	{
		if (string.IsNullOrEmpty(mailId))
			return;
		EntryData entry;
		lock (sync)
		{
			entry = GetEntry(mailId) ?? new EntryData();
			entry.Language = language;
			entry.TooLong = tooLong;
			entry.HasBasicInfo = true;
			entries[mailId] = entry;
		}
		Write(mailId, entry);
	}

	/// <summary>The language detected in the message and whether it is too long, when they are kept.</summary>
	public static bool TryGetBasicInfo(MessageId messageId, out string language, out bool tooLong)
	{
		language = null!;
		tooLong = false;
		string? mailId = messageId?.Id;
		if (string.IsNullOrEmpty(mailId))
			return false;
		lock (sync)
		{
			EntryData? entry = GetEntry(mailId!);
			if (entry == null || !entry.HasBasicInfo)
				return false;
			language = entry.Language!;
			tooLong = entry.TooLong;
			return true;
		}
	}

	private static void Save(CachedTranslation translation)
	{
		EntryData entry;
		lock (sync)
		{
			entry = GetEntry(translation.MailId) ?? new EntryData();
			entry.From = translation.From;
			entry.To = translation.To;
			entry.IsPlain = translation.IsPlain;
			entry.Show = translation.Show;
			entry.Content = translation.TranslatedContent;
			entries[translation.MailId] = entry;
		}
		Write(translation.MailId, entry);
	}

	/// <summary>The entry of the message, from memory or its file; null when there is none. Call under the lock.</summary>
	private static EntryData? GetEntry(string mailId)
	{
		if (entries.TryGetValue(mailId, out var entry))
			return entry;
		string? path = PathOf(mailId);
		if (path == null || !File.Exists(path))
			return null;
		try
		{
			string stored = File.ReadAllText(path, Encoding.UTF8);
			string json = passwordManager != null ? passwordManager.Decrypt(stored) : stored;
			entry = string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize<EntryData>(json);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException or CryptographicException or FormatException or InvalidOperationException)
		{
			// An unreadable entry (another master password, a damaged file) counts as none.
			entry = null;
		}
		if (entry != null)
			entries[mailId] = entry;
		return entry;
	}

	private static void Write(string mailId, EntryData entry)
	{
		string? path;
		string json;
		lock (sync)
		{
			path = PathOf(mailId);
			if (path == null)
				return;
			json = JsonSerializer.Serialize(entry);
		}
		try
		{
			string stored = passwordManager != null ? passwordManager.Encrypt(json) ?? string.Empty : json;
			File.WriteAllText(path, stored, Encoding.UTF8);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or CryptographicException or InvalidOperationException)
		{
			// The entry stays in memory for this session.
		}
	}

	private static string? PathOf(string mailId)
		=> string.IsNullOrEmpty(directory) ? null : Path.Combine(directory, HashMD5(mailId) + FileExtension);
}
