using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// The From address of a message and, when someone sends on behalf of it, the Sender address.
/// </summary>
public class MailAddressTuple
{
	public MailAddress? From { get; set; }

	public MailAddress? Sender { get; set; }
}
