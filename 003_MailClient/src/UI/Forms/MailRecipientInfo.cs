using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// The addresses of one message to compose: recipients, sender and author.
/// </summary>
public class MailRecipientInfo
{
	public MailRecipientInfo(MailAddressCollection to, MailAddressCollection cc, MailAddressCollection bcc, MailAddress sender, MailAddress from)
	{
		To = to;
		Cc = cc;
		Bcc = bcc;
		Sender = sender;
		From = from;
	}

	public MailAddressCollection To { get; }

	public MailAddressCollection Cc { get; }

	public MailAddressCollection Bcc { get; }

	public MailAddress Sender { get; }

	public MailAddress From { get; }
}
