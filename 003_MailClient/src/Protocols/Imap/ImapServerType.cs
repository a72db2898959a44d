/*
 * Kinds of IMAP server that a configuration can record.
 */
namespace MailClient.Protocols.Imap;

public enum ImapServerType
{
	Gmail,
	Ovh,
}
