/*
 * Finds Thunderbird-style profiles, reads each profile's prefs.js into a key/value dictionary, and
 * turns every listed account that names a server into a ThunderbirdImportAccount. Profiles come
 * from profiles.ini or, when that is missing, from a single picked folder holding prefs.js. Each
 * account later builds an IMAP or POP3 configuration, plus SMTP, filling in default ports from the
 * socket type. It also offers an MboxImporter over the server's mail directory when that directory
 * exists. The account list is built lazily on the first read of Accounts and then kept.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Import.Mbox;
using MailClient.Mail;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.Smtp;
using MailClient.UI.Forms;

namespace MailClient.Import.Thunderbird;

/// <summary>
/// Takes over the accounts of Thunderbird (or Postbox, which keeps the same layout): the profiles
/// listed in profiles.ini, the accounts, servers and identities of each profile's prefs.js, and
/// the mail folders of each account (mbox files).
/// </summary>
public class ThunderbirdImporter : AccountImporter, IImporterWithFullDiskAccess
{
	/// <summary>
	/// Matches a whole user_pref("key", value); line. The key may contain backslash escapes, and
	/// the value runs greedily up to the last ')' before the ';'. For example,
	/// user_pref("mail.server.server1.port", 993); gives key mail.server.server1.port and value
	/// 993. Comment lines and other calls do not match and are skipped.
	/// </summary>
	private static readonly Regex PrefLine = new Regex(@"^\s*user_pref\(\s*""(?<key>(?:[^""\\]|\\.)*)""\s*,\s*(?<value>.*)\)\s*;\s*$", RegexOptions.Compiled);

	private readonly string baseDirectory;
	private readonly string programName;
	/// <summary>
	/// Null until Accounts is first read; after that it holds the fixed list.
	/// </summary>
	private List<IImportAccount>? accounts;

	private ThunderbirdImporter(string baseDirectory, string programName)
	{
		this.baseDirectory = baseDirectory;
		this.programName = programName;
	}

	/// <summary>
	/// Reads the Thunderbird data in a folder the user picked: a folder with profiles.ini, or one
	/// profile folder (with prefs.js).
	/// </summary>
	public ThunderbirdImporter(string baseDirectory)
		: this(baseDirectory, "Thunderbird")
	{
	}

	private static string Home => Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

	private static string ThunderbirdDirectory
	{
		get
		{
			// The Library location is checked first; when it does not exist, the home-relative
			// .thunderbird folder is used instead.
			string mac = Path.Combine(Home, "Library", "Thunderbird");
			return Directory.Exists(mac) ? mac : Path.Combine(Home, ".thunderbird");
		}
	}

	private static string PostboxDirectory => Path.Combine(Home, "Library", "Application Support", "Postbox");

	public static AccountImporter CreateThunderbird() => new ThunderbirdImporter(ThunderbirdDirectory, "Thunderbird");

	public static AccountImporter CreatePostbox() => new ThunderbirdImporter(PostboxDirectory, "Postbox");

	/// <summary>
	/// Only the default location counts here, so a profile folder the user picked elsewhere is not
	/// seen by this check.
	/// </summary>
	public static bool IsThunderbirdInstalled() => File.Exists(Path.Combine(ThunderbirdDirectory, "profiles.ini"));

	public static bool IsPostboxInstalled() => File.Exists(Path.Combine(PostboxDirectory, "profiles.ini"));

	public static bool IsThunderbirdRunning() => IsRunning("thunderbird");

	public static bool IsPostboxRunning() => IsRunning("postbox");

	private static bool IsRunning(string processName)
	{
		// Matches on a name prefix, ignoring case, so a process called thunderbird-bin also
		// counts.
		return Process.GetProcesses().Any(p =>
		{
			try
			{
				// Reading the name of a process that has already exited throws
				// InvalidOperationException; such a process is treated as not matching.
				return p.ProcessName.StartsWith(processName, StringComparison.OrdinalIgnoreCase);
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		});
	}

	/// <summary>
	/// ToList makes the profiles and prefs get read once. Later reads return the same list even if
	/// the files on disk change.
	/// </summary>
	public override IEnumerable<IImportAccount> Accounts => accounts ??= ReadAccounts().ToList();

	/// <summary>The prefs.js of the first profile (it lies where macOS asks for full disk access).</summary>
	public string? GetPathForTestingAccessRights() => Profiles().Select(p => Path.Combine(p.path, "prefs.js")).FirstOrDefault(File.Exists);

	private IEnumerable<(string name, string path)> Profiles()
	{
		string ini = Path.Combine(baseDirectory, "profiles.ini");
		// Without profiles.ini the folder itself is the profile, named after its last path
		// segment, and only if prefs.js is there.
		if (!File.Exists(ini))
		{
			// A profile folder picked by hand is its own only profile.
			if (File.Exists(Path.Combine(baseDirectory, "prefs.js")))
				yield return (Path.GetFileName(baseDirectory.TrimEnd(Path.DirectorySeparatorChar)), baseDirectory);
			yield break;
		}
		// Holds the keys of the current ini section; they are reset at every section header.
		string? name = null;
		string? path = null;
		bool relative = true;
		// A profile is emitted only when the next header is reached, so the appended "[end]" line
		// flushes the last section.
		foreach (string raw in File.ReadAllLines(ini).Concat(new[] { "[end]" }))
		{
			string line = raw.Trim();
			if (line.StartsWith("[", StringComparison.Ordinal))
			{
				// Sections without a Path key, such as a general section, yield nothing. For a
				// relative path like Profiles/abc.default, the forward slashes are converted and
				// the result is joined to the base directory. The name falls back to the path's
				// last segment.
				if (path != null)
					yield return (name ?? Path.GetFileName(path), relative ? Path.Combine(baseDirectory, path.Replace('/', Path.DirectorySeparatorChar)) : path);
				name = null;
				path = null;
				relative = true;
				continue;
			}
			int equals = line.IndexOf('=');
			// Lines without '=' or with an empty key are skipped.
			if (equals <= 0)
				continue;
			string key = line.Substring(0, equals);
			string value = line.Substring(equals + 1);
			// Keys are compared case-sensitively. IsRelative stays true when absent, and every
			// value but "0" keeps it true.
			if (key == "Name")
				name = value;
			else if (key == "Path")
				path = value;
			else if (key == "IsRelative")
				relative = value != "0";
		}
	}

	/// <summary>The preferences of a profile (prefs.js), by name; strings without their quotes.</summary>
	private static Dictionary<string, string> ReadPrefs(string profile)
	{
		// An ordinal dictionary. A missing prefs.js gives an empty one, so every lookup in
		// ReadAccounts falls back to its default.
		var prefs = new Dictionary<string, string>(StringComparer.Ordinal);
		string file = Path.Combine(profile, "prefs.js");
		if (!File.Exists(file))
			return prefs;
		foreach (string line in File.ReadAllLines(file))
		{
			var match = PrefLine.Match(line);
			if (!match.Success)
				continue;
			string value = match.Groups["value"].Value.Trim();
			// Only quoted values are unquoted and unescaped, so "imap" in quotes becomes imap.
			// Numbers and true/false stay as their raw text, such as 993.
			if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
				value = Regex.Unescape(value.Substring(1, value.Length - 2));
			// When a key appears more than once, the later line wins.
			prefs[Regex.Unescape(match.Groups["key"].Value)] = value;
		}
		return prefs;
	}

	private IEnumerable<IImportAccount> ReadAccounts()
	{
		foreach (var (profileName, profilePath) in Profiles())
		{
			var prefs = ReadPrefs(profilePath);
			string Pref(string key, string fallback = "") => prefs.TryGetValue(key, out var value) ? value : fallback;
			// Each comma-separated account id is handled in turn; an absent pref gives no
			// accounts.
			foreach (string account in Pref("mail.accountmanager.accounts").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string server = Pref("mail.account." + account + ".server");
				// Accounts that name no server are skipped.
				if (server.Length == 0)
					continue;
				string prefix = "mail.server." + server + ".";
				string type = Pref(prefix + "type");
				// A [ProfD]-relative directory is preferred over the absolute one.
				string directory = ResolveDirectory(Pref(prefix + "directory-rel"), Pref(prefix + "directory"), profilePath);
				// Only the first identity is used. With no identities pref, Split returns one
				// empty string, so every identity lookup misses and falls back.
				string identity = Pref("mail.account." + account + ".identities").Split(',').FirstOrDefault() ?? string.Empty;
				string identityPrefix = "mail.identity." + identity + ".";
				// The identity's own SMTP server is used, else the profile-wide default.
				string smtp = Pref(identityPrefix + "smtpServer", Pref("mail.smtp.defaultserver"));
				// The account name is the server's name, else the identity's email, else the
				// server id. A missing or non-numeric port becomes 0, which
				// GetAccountConfiguration replaces with a default.
				yield return new ThunderbirdImportAccount(
					profileName,
					Pref(prefix + "name", Pref(identityPrefix + "useremail", server)),
					type,
					Pref(prefix + "hostname"),
					int.TryParse(Pref(prefix + "port"), out int port) ? port : 0,
					Pref(prefix + "socketType"),
					Pref(prefix + "userName"),
					Pref(identityPrefix + "useremail"),
					Pref(identityPrefix + "fullName"),
					Pref("mail.smtpserver." + smtp + ".hostname"),
					int.TryParse(Pref("mail.smtpserver." + smtp + ".port"), out int smtpPort) ? smtpPort : 0,
					Pref("mail.smtpserver." + smtp + ".try_ssl"),
					Pref("mail.smtpserver." + smtp + ".username"),
					directory);
			}
		}
	}

	/// <summary>The mail directory of a server: "[ProfD]ImapMail/host" relative to the profile, or an absolute path.</summary>
	private static string ResolveDirectory(string relative, string absolute, string profile)
	{
		const string ProfileMarker = "[ProfD]";
		if (relative.StartsWith(ProfileMarker, StringComparison.Ordinal))
			return Path.Combine(profile, relative.Substring(ProfileMarker.Length).Replace('/', Path.DirectorySeparatorChar));
		return absolute;
	}

	/// <summary>An account of a Thunderbird profile.</summary>
	private sealed class ThunderbirdImportAccount : IImportAccount
	{
		private readonly string type;
		private readonly string host;
		private readonly int port;
		private readonly string socketType;
		private readonly string userName;
		private readonly string email;
		private readonly string fullName;
		private readonly string smtpHost;
		private readonly int smtpPort;
		private readonly string smtpSocketType;
		private readonly string smtpUserName;
		private readonly string directory;

		public ThunderbirdImportAccount(string profileName, string accountName, string type, string host, int port, string socketType, string userName, string email, string fullName, string smtpHost, int smtpPort, string smtpSocketType, string smtpUserName, string directory)
		{
			ProfileName = profileName;
			AccountName = accountName;
			this.type = type;
			this.host = host;
			this.port = port;
			this.socketType = socketType;
			this.userName = userName;
			this.email = email;
			this.fullName = fullName;
			this.smtpHost = smtpHost;
			this.smtpPort = smtpPort;
			this.smtpSocketType = smtpSocketType;
			this.smtpUserName = smtpUserName;
			this.directory = directory;
		}

		public string AccountName { get; }

		public string ProfileName { get; }

		/// <summary>
		/// An empty directory string does not exist, so such accounts offer no data.
		/// </summary>
		public AccountType SupportedData => Directory.Exists(directory) ? AccountType.Mail : AccountType.None;

		/// <summary>Thunderbird's socketType: 3 is TLS from the start; others use STARTTLS when offered.</summary>
		private static TlsType Tls(string socketType) => socketType == "3" ? TlsType.SSL2 : TlsType.StartTLS;

		public IAccountConfiguration GetAccountConfiguration()
		{
			// With no identity email, the login user name serves as the address.
			string address = email.Length > 0 ? email : userName;
			var credentials = new CredentialsConfiguration(SecretType.Password, userName, (string?)null, true);
			var configuration = new MailAccountConfiguration(AccountName, fullName, address, AuthenticationSource.None, credentials, true, true);
			// The parsed address replaces the plain one only when parsing succeeds.
			if (MailAddress.TryCreate(fullName, address, out MailAddress mailAddress))
				configuration.EmailAddress = mailAddress;
			// Server types other than imap and pop3 get no incoming configuration; the check at
			// the SMTP step also gives them no outgoing one.
			if (type == "imap")
			{
				configuration.AccountConfigurations.Add(new ImapAccountConfiguration
				{
					AccountName = AccountName,
					Credentials = credentials,
					Host = host,
					Port = port > 0 ? port : (socketType == "3" ? 993 : 143),
					SSL = Tls(socketType),
					BindingConfigurationUID = configuration.ConfigurationUID,
				});
			}
			else if (type == "pop3")
			{
				configuration.AccountConfigurations.Add(new Pop3AccountConfiguration
				{
					AccountName = AccountName,
					Credentials = credentials,
					Host = host,
					Port = port > 0 ? port : (socketType == "3" ? 995 : 110),
					SSL = Tls(socketType),
					BindingConfigurationUID = configuration.ConfigurationUID,
				});
			}
			// The && joins the host check with the whole "imap or pop3" pattern, so both must
			// hold.
			if (smtpHost.Length > 0 && type is "imap" or "pop3")
			{
				// The SMTP user name falls back to the incoming one. A missing port becomes 465
				// when the SMTP socket type is "3", else 587.
				configuration.AccountConfigurations.Add(new SmtpAccountConfiguration
				{
					AccountName = AccountName,
					Credentials = new CredentialsConfiguration(SecretType.Password, smtpUserName.Length > 0 ? smtpUserName : userName, (string?)null, true),
					Host = smtpHost,
					Port = smtpPort > 0 ? smtpPort : (smtpSocketType == "3" ? 465 : 587),
					SSL = Tls(smtpSocketType),
					BindingConfigurationUID = configuration.ConfigurationUID,
				});
			}
			return configuration;
		}

		public IEnumerable<Importer> GetImporters(AccountType importData)
		{
			// Mail is offered only when the Mail flag is requested and the directory is present on
			// disk.
			if ((importData & AccountType.Mail) != 0 && Directory.Exists(directory))
				yield return new MboxImporter(directory, AccountName);
		}
	}
}
