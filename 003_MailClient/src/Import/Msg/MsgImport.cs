using System.Text;
using MailClient.Storage.Application;
using MimeKit;
using OpenMcdf;

namespace MailClient.Import.Msg;

/// <summary>
/// Imports Outlook message files (.msg, OLE compound files), given as files or as streams (dragged
/// from Outlook): each becomes one mail of the target folder, rebuilt as MIME from its transport
/// headers (or, when it has none, its subject, sender and recipients), its bodies and attachments.
/// </summary>
public class MsgImport : Importer
{
	private const string PropertyPrefix = "__substg1.0_";
	private const string RecipientPrefix = "__recip_version1.0_";
	private const string AttachmentPrefix = "__attach_version1.0_";

	private readonly IReadOnlyList<string>? files;
	private readonly IReadOnlyList<Stream>? streams;

	/// <summary>Imports these message files into the target folder.</summary>
	public MsgImport(IEnumerable<string> files)
	{
		this.files = files.ToList();
	}

	/// <summary>Imports the messages these streams hold into the target folder; the streams stay open.</summary>
	public MsgImport(IEnumerable<Stream> streams)
	{
		this.streams = streams.ToList();
	}

	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		var queue = target.GetImportQueue(FolderType.Mail);
		int count = files?.Count ?? streams?.Count ?? 0;
		for (int i = 0; i < count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			MimeMessage message;
			if (files != null)
			{
				progress.SetStatus(Path.GetFileName(files[i]));
				using var root = RootStorage.OpenRead(files[i], StorageModeFlags.None);
				message = ToMimeMessage(root);
			}
			else
			{
				using var root = RootStorage.Open(streams![i], StorageModeFlags.LeaveOpen);
				message = ToMimeMessage(root);
			}

			if (queue != null)
			{
				using var raw = new MemoryStream();
				message.WriteTo(raw);
				queue.AddMail(raw.ToArray(), null, true, false);
			}

			progress.SetProgress(i + 1, count);
		}
	}

	internal static MimeMessage ToMimeMessage(OpenMcdf.Storage root)
	{
		var message = new MimeMessage();

		// The transport headers are those the message was received with; a message never sent has none.
		if (ReadString(root, "007D") is { Length: > 0 } transportHeaders)
		{
			using var headerStream = new MemoryStream(Encoding.UTF8.GetBytes(transportHeaders.TrimEnd() + "\r\n\r\n"));
			foreach (var header in HeaderList.Load(headerStream))
			{
				if (!header.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) &&
					!header.Field.Equals("MIME-Version", StringComparison.OrdinalIgnoreCase))
				{
					message.Headers.Add(header);
				}
			}
		}
		else
		{
			message.Subject = ReadString(root, "0037") ?? string.Empty;
			var senderAddress = ReadString(root, "5D01") ?? ReadString(root, "0C1F");
			if (!string.IsNullOrEmpty(senderAddress))
			{
				message.From.Add(new MailboxAddress(ReadString(root, "0C1A") ?? string.Empty, senderAddress));
			}
			foreach (var entry in root.EnumerateEntries().Where(e => e.Type == EntryType.Storage && e.Name.StartsWith(RecipientPrefix, StringComparison.Ordinal)))
			{
				var recipient = root.OpenStorage(entry.Name);
				var address = ReadString(recipient, "39FE") ?? ReadString(recipient, "3003");
				if (string.IsNullOrEmpty(address))
				{
					continue;
				}
				var mailbox = new MailboxAddress(ReadString(recipient, "3001") ?? string.Empty, address);
				// PR_RECIPIENT_TYPE: 1 To, 2 Cc, 3 Bcc.
				switch (ReadFixedProperty(recipient, 0x0C150003))
				{
					case 2:
						message.Cc.Add(mailbox);
						break;
					case 3:
						message.Bcc.Add(mailbox);
						break;
					default:
						message.To.Add(mailbox);
						break;
				}
			}
		}

		var builder = new BodyBuilder
		{
			TextBody = ReadString(root, "1000"),
		};
		if (ReadBinary(root, "1013") is { } html)
		{
			builder.HtmlBody = Encoding.UTF8.GetString(html).TrimEnd('\0');
		}
		else if (ReadString(root, "1013") is { } htmlText)
		{
			builder.HtmlBody = htmlText;
		}

		foreach (var entry in root.EnumerateEntries().Where(e => e.Type == EntryType.Storage && e.Name.StartsWith(AttachmentPrefix, StringComparison.Ordinal)))
		{
			var attachment = root.OpenStorage(entry.Name);
			if (ReadBinary(attachment, "3701") is not { } data)
			{
				continue;
			}
			var fileName = ReadString(attachment, "3707") ?? ReadString(attachment, "3704") ?? entry.Name;
			var contentId = ReadString(attachment, "3712");
			var part = string.IsNullOrEmpty(contentId) ? builder.Attachments.Add(fileName, data) : builder.LinkedResources.Add(fileName, data);
			if (!string.IsNullOrEmpty(contentId))
			{
				part.ContentId = contentId;
			}
		}

		message.Body = builder.ToMessageBody();
		return message;
	}

	/// <summary>A string property: Unicode (type 001F) or in the system code page (type 001E); null when missing.</summary>
	private static string? ReadString(OpenMcdf.Storage storage, string propertyId)
	{
		if (ReadStream(storage, PropertyPrefix + propertyId + "001F") is { } unicode)
		{
			return Encoding.Unicode.GetString(unicode).TrimEnd('\0');
		}
		if (ReadStream(storage, PropertyPrefix + propertyId + "001E") is { } ansi)
		{
			return Encoding.Default.GetString(ansi).TrimEnd('\0');
		}
		return null;
	}

	/// <summary>A binary property (type 0102); null when missing.</summary>
	private static byte[]? ReadBinary(OpenMcdf.Storage storage, string propertyId) => ReadStream(storage, PropertyPrefix + propertyId + "0102");

	private static byte[]? ReadStream(OpenMcdf.Storage storage, string name)
	{
		if (!storage.TryOpenStream(name, out var stream))
		{
			return null;
		}
		using (stream)
		{
			using var buffer = new MemoryStream();
			stream.CopyTo(buffer);
			return buffer.ToArray();
		}
	}

	/// <summary>
	/// A 32-bit fixed-length property of a recipient or attachment storage, read from its property
	/// stream (an 8-byte header, then 16-byte entries: tag, flags, value); null when missing.
	/// </summary>
	private static int? ReadFixedProperty(OpenMcdf.Storage storage, uint tag)
	{
		if (ReadStream(storage, "__properties_version1.0") is not { } properties)
		{
			return null;
		}
		for (int offset = 8; offset + 16 <= properties.Length; offset += 16)
		{
			if (BitConverter.ToUInt32(properties, offset) == tag)
			{
				return BitConverter.ToInt32(properties, offset + 8);
			}
		}
		return null;
	}
}
