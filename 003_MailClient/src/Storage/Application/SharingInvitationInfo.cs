using System.Xml.Linq;
using MailClient.Mail;

namespace MailClient.Storage.Application;

/// <summary>
/// A folder-sharing invitation as a message carries it (the sharing metadata attachment,
/// application/x-sharing-metadata-xml): who shares which kind of folder, and where it is.
/// </summary>
public class SharingInvitationInfo
{
	private const string MetadataMimeType = "application/x-sharing-metadata-xml";
	private const string MetadataFileName = "sharing_metadata.xml";

	private SharingInvitationInfo(string dataType, string initiatorName, string initiatorAddress, string folderId, string mailboxId)
	{
		DataType = dataType;
		InitiatorName = initiatorName;
		InitiatorAddress = initiatorAddress;
		FolderId = folderId;
		MailboxId = mailboxId;
	}

	/// <summary>The kind of the shared folder ("calendar", "contacts", "tasks", "mail"...).</summary>
	public string DataType { get; }

	/// <summary>The name of the user who shares the folder.</summary>
	public string InitiatorName { get; }

	/// <summary>The address of the user who shares the folder.</summary>
	public string InitiatorAddress { get; }

	/// <summary>The id of the shared folder on its server (empty when the invitation names none).</summary>
	public string FolderId { get; }

	/// <summary>The id of the mailbox that holds the shared folder (empty when the invitation names none).</summary>
	public string MailboxId { get; }

	/// <summary>The invitation of the message's sharing metadata attachment; null for a message with none.</summary>
	public static SharingInvitationInfo? FromAttachments(IEnumerable<Attachment> attachments)
	{
		foreach (var attachment in attachments)
		{
			if (!string.Equals(attachment.MimeType, MetadataMimeType, StringComparison.OrdinalIgnoreCase)
				&& !string.Equals(attachment.FileName, MetadataFileName, StringComparison.OrdinalIgnoreCase))
				continue;
			try
			{
				using var stream = attachment.ContentStream;
				return Parse(XDocument.Load(stream));
			}
			catch (System.Xml.XmlException)
			{
			}
		}
		return null;
	}

	private static SharingInvitationInfo? Parse(XDocument document)
	{
		XElement? root = document.Root;
		if (root == null || root.Name.LocalName != "SharingMessage")
			return null;

		string Value(XElement? parent, string name) => parent?.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value.Trim() ?? string.Empty;

		XElement? initiator = root.Elements().FirstOrDefault(e => e.Name.LocalName == "Initiator");
		XElement? provider = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "Provider");
		string address = Value(initiator, "SmtpAddress");
		if (address.Length == 0)
			return null;
		return new SharingInvitationInfo(Value(root, "DataType"), Value(initiator, "Name"), address, Value(provider, "FolderId"), Value(provider, "MailboxId"));
	}
}
