/*
 * Each AddMail call parses the raw message into a MailItem and sets its size, received date and
 * flags. It then adds the item to the folder straight away, so the queue itself holds nothing.
 */
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;

namespace MailClient.Import;

/// <summary>Puts imported messages into one folder.</summary>
public class ImportQueue
{
	public ImportQueue(Folder folder)
	{
		Folder = folder;
	}

	public Folder Folder { get; }

	/// <summary>Stores a message given as its raw MIME text.</summary>
	public MailItem AddMail(byte[] raw, DateTime? receivedDate, bool seen, bool flagged)
	{
		var item = new MailItem(new MailParser(raw))
		{
			Size = raw.Length,
		};
		// An explicit date wins, then the message's own Date header, then the time of the import.
		item.ReceivedDate = receivedDate ?? DateOf(raw) ?? DateTime.Now;
		var flags = MailFlags.None;
		if (seen)
			flags |= MailFlags.Seen;
		if (flagged)
			flags |= MailFlags.Flagged;
		item.Flags = flags;
		Folder.MailItems.Add(item);
		return item;
	}

	/// <summary>The Date header of the message, or null.</summary>
	private static DateTime? DateOf(byte[] raw)
	{
		try
		{
			using var stream = new MemoryStream(raw, false);
			var headers = MimeKit.HeaderList.Load(stream);
			string? value = headers[MimeKit.HeaderId.Date];
			// The parsed date is turned into local time. An unparsable date, or a header read that
			// fails with FormatException, gives null.
			return value != null && MimeKit.Utils.DateUtils.TryParse(value, out DateTimeOffset date) ? date.LocalDateTime : null;
		}
		catch (FormatException)
		{
			return null;
		}
	}
}
