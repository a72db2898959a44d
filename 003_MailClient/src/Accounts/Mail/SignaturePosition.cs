namespace MailClient.Accounts.Mail;

/// <summary>Where a signature goes in a reply or forward.</summary>
public enum SignaturePosition
{
	BelowQuotedText,
	AboveQuotedText,
}
