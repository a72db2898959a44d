/*
 * Four PGP format choices, numbered 0 (Auto) to 3 (PgpMime).
 */
namespace MailClient.UI.Mail.Composing;

public enum PgpFormatType
{
	Auto,
	Autoselect,
	PgpInline,
	PgpMime,
}
