using System.Text.Json.Serialization;

namespace MailClient.Protocols.Imap;

/// <summary>An IMAP sub-account for the archive of the ZaltaVex server.</summary>
public class ZaltaVexArchiveImapAccountConfiguration : ImapAccountConfiguration
{
	[JsonIgnore]
	public override string ProtocolName => "IMAP (archive)";
}
