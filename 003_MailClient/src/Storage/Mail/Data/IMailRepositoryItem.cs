/*
 * Declares a stored mail's record; only AccountId and ConversationId have setters, so every other
 * member is read-only through this interface.
 */
using MailClient.Mail;

namespace MailClient.Storage.Mail.Data;

/// <summary>
/// The stored record of a mail.
/// </summary>
public interface IMailRepositoryItem
{
	ulong Oid { get; }

	string? AccountId { get; set; }

	IMailEnvelope Envelope { get; }

	DateTime ReceivedDate { get; }

	long Size { get; }

	IMimePart Structure { get; }

	string? ConversationId { get; set; }

	string UniqueId { get; }

	MailDownloadState DownloadState { get; }
}
