/*
 * Importance levels of a message, with Normal as the default.
 */
namespace MailClient.Mail;

public enum MailImportance
{
	Normal,
	Low,
	High
}
