/*
 * Finds Apple Mail accounts on disk and imports their mailboxes. The newest numbered V folder
 * under the user's Library/Mail is scanned once for account folders that hold .mbox directories.
 * Each such folder becomes an account whose name comes from the folder name, and IMAP and POP
 * folders also get a server configuration. The account's importer builds a lazily filled mailbox
 * tree and flattens it. It then sends each selected mailbox to a special-part or path-named target
 * queue and adds every readable .emlx message with its read and flagged state.
 */
using System.Text.RegularExpressions;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Storage.Application;

namespace MailClient.Import.MailApp;

/// <summary>
/// Takes over the mail of Apple Mail: the newest ~/Library/Mail/V* folder holds one folder per
/// account ("IMAP-user@host", "POP-user@host", a UUID, or "Mailboxes" for On My Mac); each
/// account's mailboxes are "Name.mbox" folders (nested ones inside), their messages .emlx files.
/// </summary>
public class MailAppImporter : AccountImporter, IImporterWithFullDiskAccess
{
	/// <summary>
	/// Matches names such as "V10" and captures the number, so V10 sorts above V9 numerically
	/// rather than as text.
	/// </summary>
	private static readonly Regex VersionFolder = new Regex(@"^V(?<n>\d+)$", RegexOptions.Compiled);
	/// <summary>
	/// The user group is greedy and the host may not contain '@', so in "IMAP-a@b@c" the user is
	/// "a@b" and the host is "c"; case is ignored.
	/// </summary>
	private static readonly Regex ServerFolder = new Regex(@"^(?<type>IMAP|POP)-(?<user>.+)@(?<host>[^@]+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

	/// <summary>
	/// Account list filled on the first read of Accounts and reused afterwards.
	/// </summary>
	private List<IImportAccount>? accounts;

	/// <summary>~/Library/Mail.</summary>
	private static string MailRoot => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Library", "Mail");

	/// <summary>The newest V* folder of Apple Mail, or null when there is none.</summary>
	private static string? MailDirectory
	{
		get
		{
			if (!Directory.Exists(MailRoot))
				return null;
			// Names that don't match V plus digits are ignored, and the highest number wins; a
			// digit run beyond int range makes int.Parse throw.
			return Directory.GetDirectories(MailRoot)
				.Select(d => (Path: d, Match: VersionFolder.Match(Path.GetFileName(d))))
				.Where(d => d.Match.Success)
				.OrderByDescending(d => int.Parse(d.Match.Groups["n"].Value, System.Globalization.CultureInfo.InvariantCulture))
				.Select(d => d.Path)
				.FirstOrDefault();
		}
	}

	/// <summary>
	/// ReadAccounts is a lazy iterator, so ToList runs the directory scan once and later reads
	/// reuse the list.
	/// </summary>
	public override IEnumerable<IImportAccount> Accounts => accounts ??= ReadAccounts().ToList();

	/// <summary>The mail folder, which macOS shows only with full disk access.</summary>
	public string? GetPathForTestingAccessRights() => MailDirectory ?? (Directory.Exists(MailRoot) ? MailRoot : null);

	/// <summary>
	/// Yields nothing when there is no mail folder or its listing is denied; accounts come in
	/// case-insensitive folder-name order.
	/// </summary>
	private static IEnumerable<IImportAccount> ReadAccounts()
	{
		string? mail = MailDirectory;
		if (mail == null)
			yield break;

		IEnumerable<string> folders;
		try
		{
			// ToList inside the try forces the listing here so a denial is caught; C# allows no
			// yield inside a try that has a catch.
			folders = Directory.GetDirectories(mail).OrderBy(d => d, StringComparer.OrdinalIgnoreCase).ToList();
		}
		catch (UnauthorizedAccessException)
		{
			yield break;
		}

		foreach (string folder in folders)
		{
			string name = Path.GetFileName(folder);
			// Hidden entries and the MailData folder are not account folders.
			if (name.StartsWith(".", StringComparison.Ordinal) || name.Equals("MailData", StringComparison.OrdinalIgnoreCase))
				continue;
			// Only direct .mbox children count, so a folder without top-level mailboxes is never
			// offered as an account.
			if (!Directory.EnumerateDirectories(folder, "*.mbox").Any())
				continue;
			yield return new MailAppAccount(folder);
		}
	}

	/// <summary>An account folder of Apple Mail.</summary>
	private sealed class MailAppAccount : IImportAccount
	{
		private readonly string directory;
		private readonly string? type;
		private readonly string? user;
		private readonly string? host;

		public MailAppAccount(string directory)
		{
			this.directory = directory;
			string name = Path.GetFileName(directory);
			var match = ServerFolder.Match(name);
			if (match.Success)
			{
				type = match.Groups["type"].Value.ToUpperInvariant();
				user = match.Groups["user"].Value;
				host = match.Groups["host"].Value;
				// When the captured user already contains '@' it is used as the name; otherwise
				// user and host are joined with '@'.
				AccountName = user.Contains('@') ? user : user + "@" + host;
			}
			else
			{
				// Any other folder name, such as a UUID, is kept as it stands; only Mailboxes is
				// shown as On My Mac.
				AccountName = name.Equals("Mailboxes", StringComparison.OrdinalIgnoreCase) ? "On My Mac" : name;
			}
		}

		public string AccountName { get; }

		public string ProfileName => "Apple Mail";

		/// <summary>
		/// Reports mail only while the folder still exists.
		/// </summary>
		public AccountType SupportedData => Directory.Exists(directory) ? AccountType.Mail : AccountType.None;

		public IAccountConfiguration GetAccountConfiguration()
		{
			// Folders that aren't IMAP or POP leave user null and give an empty address;
			// EmailAddress is set only when the address parses.
			string address = user != null && user.Contains('@') ? user : (user != null ? user + "@" + host : string.Empty);
			var credentials = new CredentialsConfiguration(SecretType.Password, user ?? string.Empty, (string?)null, true);
			var configuration = new MailAccountConfiguration(AccountName, string.Empty, address, AuthenticationSource.None, credentials, true, true);
			if (MailAddress.TryCreate(address, out MailAddress mailAddress))
				configuration.EmailAddress = mailAddress;

			// Only IMAP and POP folders get a server entry, on the implicit-TLS ports 993 and 995.
			// Each entry shares the account credentials and points back to its configuration by
			// UID.
			if (type == "IMAP")
			{
				configuration.AccountConfigurations.Add(new ImapAccountConfiguration
				{
					AccountName = AccountName,
					Credentials = credentials,
					Host = host,
					Port = 993,
					SSL = MailClient.UI.Forms.TlsType.SSL2,
					BindingConfigurationUID = configuration.ConfigurationUID,
				});
			}
			else if (type == "POP")
			{
				configuration.AccountConfigurations.Add(new Pop3AccountConfiguration
				{
					AccountName = AccountName,
					Credentials = credentials,
					Host = host,
					Port = 995,
					SSL = MailClient.UI.Forms.TlsType.SSL2,
					BindingConfigurationUID = configuration.ConfigurationUID,
				});
			}
			return configuration;
		}

		public IEnumerable<Importer> GetImporters(AccountType importData)
		{
			// Yields nothing unless mail is requested and the folder still exists.
			if ((importData & AccountType.Mail) != 0 && Directory.Exists(directory))
				yield return new MailAppMailboxImporter(directory, AccountName);
		}
	}

	/// <summary>The mailboxes of an account folder: every .mbox folder and the .emlx messages in it.</summary>
	private sealed class MailAppMailboxImporter : Importer, IImporterWithFolders
	{
		/// <summary>
		/// Looked up case-insensitively and only for one-element source paths, so a nested mailbox
		/// named Sent stays an ordinary folder.
		/// </summary>
		private static readonly Dictionary<string, SpecialFolderType> SpecialFolders = new Dictionary<string, SpecialFolderType>(StringComparer.OrdinalIgnoreCase)
		{
			["INBOX"] = SpecialFolderType.Inbox,
			["Sent Messages"] = SpecialFolderType.Sent,
			["Sent"] = SpecialFolderType.Sent,
			["Drafts"] = SpecialFolderType.Drafts,
			["Deleted Messages"] = SpecialFolderType.Trash,
			["Trash"] = SpecialFolderType.Trash,
			["Junk"] = SpecialFolderType.Junk,
		};

		private readonly string directory;
		private readonly string displayName;
		/// <summary>
		/// Tree built on the first GetFolders call and reused, so Import sees the Import choices
		/// made on the same instances.
		/// </summary>
		private MailboxFolder? root;

		public MailAppMailboxImporter(string directory, string displayName)
		{
			this.directory = directory;
			this.displayName = displayName;
		}

		public IImportFolder? GetFolders()
		{
			if (root == null && Directory.Exists(directory))
				root = new MailboxFolder(displayName, null, directory, Array.Empty<string>());
			return root;
		}

		public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
		{
			// The root drops out because it has no MailboxPath. Deselected mailboxes drop out too,
			// but Flatten still walks into them, so their selected children are kept.
			var folders = Flatten(GetFolders() as MailboxFolder).Where(f => f.Import && f.MailboxPath != null).ToList();
			for (int i = 0; i < folders.Count; i++)
			{
				cancellationToken.ThrowIfCancellationRequested();
				var folder = folders[i];
				progress.SetStatus(string.Join("/", folder.SourcePath));
				var queue = folder.SourcePath.Length == 1 && SpecialFolders.TryGetValue(folder.SourcePath[0], out var special)
					? target.GetImportQueue(special)
					: target.GetImportQueue(FolderType.Mail, folder.SourcePath);
				// A target may give no queue, in which case that mailbox is skipped.
				if (queue == null)
					continue;

				var messages = MessageFiles(folder.MailboxPath!).ToList();
				for (int m = 0; m < messages.Count; m++)
				{
					cancellationToken.ThrowIfCancellationRequested();
					if (TryReadEmlx(messages[m], out byte[] raw, out bool seen, out bool flagged))
						queue.AddMail(raw, null, seen, flagged);
					// Each mailbox counts as 1000 units. Mailbox 2 of 5 (i = 1) after 3 of 4
					// messages reports 1000 + 3000/4 = 1750 of 5000. An empty mailbox reports
					// nothing.
					progress.Report(i * 1000 + (m + 1) * 1000 / messages.Count, folders.Count * 1000);
				}
			}
		}

		/// <summary>The .emlx files of a mailbox, outside its nested mailboxes.</summary>
		private static IEnumerable<string> MessageFiles(string mailbox)
		{
			// Depth-first walk with a stack that enters every subdirectory except .mbox ones,
			// which are mailboxes in their own right and imported separately.
			var pending = new Stack<string>();
			pending.Push(mailbox);
			while (pending.Count > 0)
			{
				string current = pending.Pop();
				foreach (string file in Directory.EnumerateFiles(current, "*.emlx"))
					yield return file;
				foreach (string sub in Directory.EnumerateDirectories(current))
				{
					if (!sub.EndsWith(".mbox", StringComparison.OrdinalIgnoreCase))
						pending.Push(sub);
				}
			}
		}

		/// <summary>
		/// An .emlx file: the length of the message on the first line, the message, then a property
		/// list whose "flags" hold read (bit 0) and flagged (bit 4).
		/// </summary>
		private static bool TryReadEmlx(string file, out byte[] raw, out bool seen, out bool flagged)
		{
			// Defaults leave a message without a readable flags entry marked read and unflagged.
			raw = Array.Empty<byte>();
			seen = true;
			flagged = false;

			byte[] data = File.ReadAllBytes(file);
			int lineEnd = Array.IndexOf(data, (byte)'\n');
			// No newline, or a newline as the first byte, means there is no length line, so the
			// file is rejected.
			if (lineEnd <= 0)
				return false;
			// A non-numeric, zero or negative length also rejects the file.
			if (!int.TryParse(System.Text.Encoding.ASCII.GetString(data, 0, lineEnd).Trim(), out int length) || length <= 0)
				return false;
			int start = lineEnd + 1;
			// The declared length is clamped to the bytes present. A header of 500 with 300 bytes
			// after it copies 300 and leaves an empty property list.
			length = Math.Min(length, data.Length - start);
			raw = new byte[length];
			Array.Copy(data, start, raw, 0, length);

			// Everything after the message bytes is the property list, searched as plain text
			// rather than parsed as XML.
			string plist = System.Text.Encoding.UTF8.GetString(data, start + length, data.Length - start - length);
			var flags = Regex.Match(plist, @"<key>flags</key>\s*<integer>(?<n>\d+)</integer>");
			if (flags.Success && long.TryParse(flags.Groups["n"].Value, out long value))
			{
				// Value 1 marks read and value 16 marks flagged, so flags 17 gives read and
				// flagged, and 16 gives unread and flagged.
				seen = (value & 0x1) != 0;
				flagged = (value & 0x10) != 0;
			}
			return true;
		}

		/// <summary>
		/// Pre-order walk: each mailbox comes before the mailboxes nested in it.
		/// </summary>
		private static IEnumerable<MailboxFolder> Flatten(MailboxFolder? folder)
		{
			if (folder == null)
				yield break;
			yield return folder;
			foreach (MailboxFolder sub in folder.GetSubfolders())
			{
				foreach (var nested in Flatten(sub))
					yield return nested;
			}
		}

		/// <summary>A mailbox (Name.mbox); the root stands for the account folder and has no messages.</summary>
		private sealed class MailboxFolder : IImportFolder
		{
			private readonly string directory;
			/// <summary>
			/// Filled on first request and cached; a missing directory caches an empty list.
			/// </summary>
			private List<MailboxFolder>? subfolders;

			public MailboxFolder(string displayName, string? mailboxPath, string directory, string[] sourcePath)
			{
				DisplayName = displayName;
				MailboxPath = mailboxPath;
				this.directory = directory;
				SourcePath = sourcePath;
			}

			public string DisplayName { get; }

			public string? MailboxPath { get; }

			public string[] SourcePath { get; }

			public FolderType FolderType => FolderType.Mail;

			public bool Import { get; set; } = true;

			public IEnumerable<IImportFolder> GetSubfolders()
			{
				if (subfolders != null)
					return subfolders;
				subfolders = new List<MailboxFolder>();
				if (!Directory.Exists(directory))
					return subfolders;
				foreach (string mbox in Directory.GetDirectories(directory, "*.mbox").OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
				{
					string name = Path.GetFileNameWithoutExtension(mbox);
					// The .mbox directory holds both its messages and deeper mailboxes, and the
					// source path grows by the name without ".mbox".
					subfolders.Add(new MailboxFolder(name, mbox, mbox, SourcePath.Concat(new[] { name }).ToArray()));
				}
				return subfolders;
			}
		}
	}
}
