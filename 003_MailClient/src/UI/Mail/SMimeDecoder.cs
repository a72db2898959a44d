using MailClient.Mail;

namespace MailClient.UI.Mail;

/// <summary>
/// The decoding of an S/MIME mail.
/// </summary>
public class SMimeDecoder
{
	/// <summary>The mail as stored.</summary>
	public IMail? OriginalMail { get; protected set; }
}
