namespace MailClient.Mail;

/// <summary>The envelope fields of a message: who, when, what about, and what it answers.</summary>
public interface IMailEnvelope
{
	DateTime OriginationDate { get; }

	string Subject { get; }

	MailAddress From { get; }

	MailAddress Sender { get; }

	MailAddress ReplyTo { get; }

	MailAddressCollection To { get; }

	MailAddressCollection CC { get; }

	MailAddressCollection Bcc { get; }

	MessageIdCollection InReplyTo { get; }

	MessageIdCollection References { get; }

	MessageId MessageId { get; }

	MailImportance Importance { get; }
}
