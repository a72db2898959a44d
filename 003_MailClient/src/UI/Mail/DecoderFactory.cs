using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;

namespace MailClient.UI.Mail;

/// <summary>
/// Tells which mails must be decoded before they are read.
/// </summary>
public static class DecoderFactory
{
	/// <summary>
	/// Whether the mail is signed or encrypted with S/MIME or PGP/MIME (or marked so when stored).
	/// </summary>
	public static bool IsDecoderNeeded(IMail? mail)
	{
		if (mail == null)
			return false;
		if (mail is MailItem item && (item.Flags & (MailFlags.Encrypted | MailFlags.PgpEncrypted | MailFlags.PgpSigned)) != 0)
			return true;
		ContentType type = mail.MimeStructure.ContentType;
		return type.MediaType is "multipart/signed" or "multipart/encrypted" or "application/pkcs7-mime" or "application/x-pkcs7-mime";
	}
}
