using System.Text.Json.Serialization;

namespace MailClient.Protocols.Imap;

/// <summary>An IMAP sub-account for a mailbox the user was given access to.</summary>
public class DelegatedImapAccountConfiguration : ImapAccountConfiguration
{
	[JsonIgnore]
	public override string ProtocolName => "IMAP (delegated)";
}
