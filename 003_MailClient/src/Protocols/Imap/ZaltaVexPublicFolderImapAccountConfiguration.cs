using System.Text.Json.Serialization;

namespace MailClient.Protocols.Imap;

/// <summary>An IMAP sub-account for the public folders of the ZaltaVex server.</summary>
public class ZaltaVexPublicFolderImapAccountConfiguration : ImapAccountConfiguration
{
	[JsonIgnore]
	public override string ProtocolName => "IMAP (public folders)";
}
