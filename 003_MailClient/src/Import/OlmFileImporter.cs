/*
 * Imports Outlook for Mac .olm archives. GetFolders opens the zip once, keeps only message_*.xml
 * entries below the messages folder, and builds a folder tree from their path parts, recording
 * each entry name. Import reopens the archive and walks the selected folders that hold messages.
 * It parses each entry's email element into a MIME message with addresses, dates, bodies and
 * attachments, then queues it with its received time and read and flagged state. Progress counts
 * messages, not bytes.
 */
using System.IO.Compression;
using System.Xml;
using MailClient.Storage.Application;
using MimeKit;

namespace MailClient.Import;

/// <summary>
/// Imports the mail of an Outlook for Mac archive (.olm): a zip file whose messages are XML files
/// ("email" elements) under "…/com.microsoft.__Messages/Folder/Subfolder/". Each message is
/// rebuilt as MIME from its recorded headers, bodies and attachments (the attachment data lies
/// in the archive under the path its element names).
/// </summary>
public class OlmFileImporter : Importer, IImporterWithFolders
{
	/// <summary>
	/// Archive folder from which message folder paths are measured.
	/// </summary>
	private const string MessagesFolder = "com.microsoft.__Messages";

	private readonly string path;
	/// <summary>
	/// Cached after the first GetFolders call, so Import uses the same instances on which folders
	/// were selected.
	/// </summary>
	private OlmFolder? root;

	public OlmFileImporter(string path)
	{
		this.path = path;
	}

	public IImportFolder? GetFolders()
	{
		if (root != null)
			return root;

		// The root is named after the archive file and never holds messages, because a message's
		// folder path has at least one part.
		root = new OlmFolder(Path.GetFileNameWithoutExtension(path), Array.Empty<string>());
		using (var archive = ZipFile.OpenRead(path))
		{
			foreach (var entry in archive.Entries)
			{
				if (!TryGetFolderPath(entry.FullName, out string[] folderPath))
					continue;
				var folder = root;
				// Walks down and creates missing levels. Each level's source path is the prefix so
				// far, so ["Inbox","Work"] makes Inbox with ["Inbox"] and Work with
				// ["Inbox","Work"].
				for (int i = 0; i < folderPath.Length; i++)
					folder = folder.GetOrAdd(folderPath[i], folderPath.Take(i + 1).ToArray());
				folder.Messages.Add(entry.FullName);
			}
		}
		return root;
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		// Folders with no messages of their own are skipped, but Flatten still reaches their
		// subfolders.
		var folders = Flatten((OlmFolder)GetFolders()!).Where(f => f.Import && f.Messages.Count > 0).ToList();
		int total = folders.Sum(f => f.Messages.Count);
		int done = 0;

		using var archive = ZipFile.OpenRead(path);
		foreach (var folder in folders)
		{
			cancellationToken.ThrowIfCancellationRequested();
			progress.SetStatus(string.Join("/", folder.SourcePath));
			// No folder here maps to a special part; every folder goes to a path-named target.
			var queue = target.GetImportQueue(FolderType.Mail, folder.SourcePath);
			if (queue == null)
				continue;

			foreach (string name in folder.Messages)
			{
				cancellationToken.ThrowIfCancellationRequested();
				var entry = archive.GetEntry(name);
				if (entry != null && TryReadMessage(archive, entry, out byte[] raw, out DateTime? received, out bool seen, out bool flagged))
					queue.AddMail(raw, received, seen, flagged);
				// Counted even when a message can't be read, so progress still reaches the total.
				progress.SetProgress(++done, total);
			}
		}
	}

	/// <summary>The folder path of a message entry (the parts after com.microsoft.__Messages), for message_*.xml files.</summary>
	private static bool TryGetFolderPath(string entryName, out string[] folderPath)
	{
		folderPath = Array.Empty<string>();
		string[] parts = entryName.Split('/');
		int index = Array.IndexOf(parts, MessagesFolder);
		// Requires the messages folder, at least one folder part, and a file name.
		// "x/com.microsoft.__Messages/Inbox/message_1.xml" gives ["Inbox"].
		if (index < 0 || parts.Length < index + 3)
			return false;
		string file = parts[parts.Length - 1];
		if (!file.StartsWith("message_", StringComparison.OrdinalIgnoreCase) || !file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
			return false;
		folderPath = parts.Skip(index + 1).Take(parts.Length - index - 2).ToArray();
		return folderPath.Length > 0;
	}

	private static bool TryReadMessage(ZipArchive archive, ZipArchiveEntry entry, out byte[] raw, out DateTime? received, out bool seen, out bool flagged)
	{
		raw = Array.Empty<byte>();
		received = null;
		seen = true;
		flagged = false;

		// A null XmlResolver stops the parser from fetching external entities or DTDs.
		var document = new XmlDocument { XmlResolver = null };
		try
		{
			using var stream = entry.Open();
			document.Load(stream);
		}
		catch (XmlException)
		{
			// Malformed XML skips this message instead of stopping the import.
			return false;
		}

		// Uses the first email element anywhere in the document.
		var email = document.SelectSingleNode("//email") as XmlElement;
		if (email == null)
			return false;

		// Missing elements read as empty strings, so later checks only test content and length.
		string Text(string name) => email[name]?.InnerText ?? string.Empty;

		var message = new MimeMessage();
		message.Subject = Text("OPFMessageCopySubject");
		AddAddresses(email["OPFMessageCopySenderAddress"], message.From);
		AddAddresses(email["OPFMessageCopyToAddresses"], message.To);
		AddAddresses(email["OPFMessageCopyCCAddresses"], message.Cc);
		AddAddresses(email["OPFMessageCopyBCCAddresses"], message.Bcc);
		AddAddresses(email["OPFMessageCopyReplyToAddresses"], message.ReplyTo);
		// The id is stored without surrounding whitespace or angle brackets, and only when
		// something remains.
		string messageId = Text("OPFMessageCopyMessageID").Trim().Trim('<', '>');
		if (messageId.Length > 0)
			message.MessageId = messageId;
		// Times without a zone are read as UTC; the sent time becomes the message's Date.
		if (DateTime.TryParse(Text("OPFMessageCopySentTime"), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out DateTime sent))
			message.Date = new DateTimeOffset(DateTime.SpecifyKind(sent, DateTimeKind.Utc));
		if (DateTime.TryParse(Text("OPFMessageCopyReceivedTime"), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out DateTime receivedTime))
			received = DateTime.SpecifyKind(receivedTime, DateTimeKind.Utc).ToLocalTime();
		// A message counts as read unless the value is "0" or "false", so a missing element means
		// read.
		seen = !Text("OPFMessageGetIsRead").Equals("0", StringComparison.Ordinal) && !Text("OPFMessageGetIsRead").Equals("false", StringComparison.OrdinalIgnoreCase);
		// Any non-empty flag status other than "0" marks the message flagged.
		flagged = Text("OPFMessageGetFlagStatus") is string flag && flag.Length > 0 && flag != "0";

		var builder = new BodyBuilder();
		string textBody = Text("OPFMessageCopyBody");
		string htmlBody = Text("OPFMessageCopyHTMLBody");
		if (textBody.Length > 0)
			builder.TextBody = textBody;
		if (htmlBody.Length > 0)
			builder.HtmlBody = htmlBody;

		// Attachments with no URL, or whose URL matches no entry, are skipped.
		foreach (var attachment in (email["OPFMessageCopyAttachmentList"]?.ChildNodes.OfType<XmlElement>() ?? Enumerable.Empty<XmlElement>()))
		{
			string url = attachment.GetAttribute("OPFAttachmentURL");
			var data = url.Length > 0 ? FindEntry(archive, entry.FullName, url) : null;
			if (data == null)
				continue;
			string fileName = attachment.GetAttribute("OPFAttachmentName");
			if (fileName.Length == 0)
				fileName = Path.GetFileName(url);
			using var attachmentStream = data.Open();
			using var copy = new MemoryStream();
			attachmentStream.CopyTo(copy);
			string contentType = attachment.GetAttribute("OPFAttachmentContentType");
			// A content type that is missing or won't parse is left to the builder, which picks
			// one from the file name.
			if (contentType.Length > 0 && ContentType.TryParse(contentType, out ContentType type))
				builder.Attachments.Add(fileName, copy.ToArray(), type);
			else
				builder.Attachments.Add(fileName, copy.ToArray());
		}

		message.Body = builder.ToMessageBody();
		using var output = new MemoryStream();
		message.WriteTo(output);
		raw = output.ToArray();
		return true;
	}

	/// <summary>The entry an attachment URL names: relative to the archive root or to the account folder of the message.</summary>
	private static ZipArchiveEntry? FindEntry(ZipArchive archive, string messageEntry, string url)
	{
		// Tries the URL from the archive root first, then prefixed with everything before the
		// messages folder in the message's path. A path that begins with the messages folder gets
		// only the direct lookup.
		url = url.TrimStart('/');
		var direct = archive.GetEntry(url);
		if (direct != null)
			return direct;
		int index = messageEntry.IndexOf(MessagesFolder, StringComparison.Ordinal);
		return index > 0 ? archive.GetEntry(messageEntry.Substring(0, index) + url) : null;
	}

	/// <summary>Adds the addresses of an address list element: "emailAddress" children with their address and name attributes.</summary>
	private static void AddAddresses(XmlElement? list, InternetAddressList target)
	{
		if (list == null)
			return;
		foreach (var address in list.ChildNodes.OfType<XmlElement>())
		{
			// Entries with no address are skipped; a missing name attribute gives an empty display
			// name.
			string value = address.GetAttribute("OPFContactEmailAddressAddress");
			if (value.Length == 0)
				continue;
			target.Add(new MailboxAddress(address.GetAttribute("OPFContactEmailAddressName"), value));
		}
	}

	/// <summary>
	/// Pre-order walk: each folder comes before its subfolders.
	/// </summary>
	private static IEnumerable<OlmFolder> Flatten(OlmFolder folder)
	{
		yield return folder;
		foreach (var sub in folder.Subfolders)
		{
			foreach (var nested in Flatten(sub))
				yield return nested;
		}
	}

	/// <summary>A mail folder of the archive and the entries of its messages.</summary>
	private sealed class OlmFolder : IImportFolder
	{
		public OlmFolder(string displayName, string[] sourcePath)
		{
			DisplayName = displayName;
			SourcePath = sourcePath;
		}

		public string DisplayName { get; }

		public string[] SourcePath { get; }

		public List<string> Messages { get; } = new List<string>();

		public List<OlmFolder> Subfolders { get; } = new List<OlmFolder>();

		public FolderType FolderType => FolderType.Mail;

		public bool Import { get; set; } = true;

		public IEnumerable<IImportFolder> GetSubfolders() => Subfolders;

		public OlmFolder GetOrAdd(string name, string[] sourcePath)
		{
			// Names are compared case-sensitively, so "Inbox" and "INBOX" become separate folders.
			var folder = Subfolders.FirstOrDefault(f => string.Equals(f.DisplayName, name, StringComparison.Ordinal));
			if (folder == null)
			{
				folder = new OlmFolder(name, sourcePath);
				Subfolders.Add(folder);
			}
			return folder;
		}
	}
}
