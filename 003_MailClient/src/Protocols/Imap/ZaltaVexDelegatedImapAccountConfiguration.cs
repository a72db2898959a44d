using System.Text.Json.Serialization;

namespace MailClient.Protocols.Imap;

/// <summary>An IMAP sub-account for a ZaltaVex mailbox the user was given access to.</summary>
public class ZaltaVexDelegatedImapAccountConfiguration : ImapAccountConfiguration
{
	[JsonIgnore]
	public override string ProtocolName => "IMAP (delegated)";
}
