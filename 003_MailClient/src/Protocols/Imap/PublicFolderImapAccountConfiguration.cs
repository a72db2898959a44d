using System.Text.Json.Serialization;

namespace MailClient.Protocols.Imap;

/// <summary>An IMAP sub-account for the public folders of the server.</summary>
public class PublicFolderImapAccountConfiguration : ImapAccountConfiguration
{
	[JsonIgnore]
	public override string ProtocolName => "IMAP (public folders)";
}
