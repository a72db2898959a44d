/*
 * The MIME Content-Transfer-Encoding a part's body is sent in.
 */
namespace MailClient.Mail;

public enum ContentTransferEncoding
{
	Base64,
	QuotedPrintable,
	SevenBit,
	EightBit,
	Binary
}
