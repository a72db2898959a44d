/*
 * Holds a message's envelope fields and converts them to and from header fields. One constructor
 * takes the values directly and replaces nulls with empty values or with From. The other reads
 * them from a MailHeaderDictionary, parsing addresses, ids, the date and the importance.
 * WriteHeaders goes the other way: it sets empty address lists, ids and a Normal importance to
 * null, which removes those fields. A header set written this way and read back therefore gets the
 * same defaults. Sender and Reply-To fall back to From in both directions.
 */
using System.Globalization;

namespace MailClient.Mail;

public class MailEnvelope : IMailEnvelope
{
	public MailEnvelope(DateTime originationDate, string subject, MailAddress from, MailAddress sender, MailAddress replyTo,
		MailAddressCollection to, MailAddressCollection cc, MailAddressCollection bcc,
		MessageIdCollection inReplyTo, MessageIdCollection references, MessageId messageId,
		MailImportance importance = MailImportance.Normal)
	{
		OriginationDate = originationDate;
		Subject = subject ?? string.Empty;
		From = from ?? MailAddress.Invalid;
		Sender = sender ?? From;
		ReplyTo = replyTo ?? From;
		To = to ?? new MailAddressCollection();
		CC = cc ?? new MailAddressCollection();
		Bcc = bcc ?? new MailAddressCollection();
		InReplyTo = inReplyTo ?? new MessageIdCollection();
		References = references ?? new MessageIdCollection();
		// Without a MessageId, the envelope gets a new Guid-based id in the domain of From's
		// address, so it always has one.
		MessageId = messageId ?? new MessageId(From);
		Importance = importance;
	}

	/// <summary>Reads the envelope from a message's header fields; missing fields get empty values.</summary>
	public MailEnvelope(MailHeaderDictionary headers)
	{
		// A missing or unparsable Date gives DateTime.MinValue, which WriteHeaders writes out as
		// the current time.
		OriginationDate = headers.TryGetValue("Date", out var date) && MimeKit.Utils.DateUtils.TryParse(date, out var parsedDate)
			? parsedDate.UtcDateTime
			: DateTime.MinValue;
		// A missing Subject gives an empty string, because DecodeRfc2047Value maps null to empty.
		Subject = MailHeaderDictionary.DecodeRfc2047Value(headers["Subject"]);
		// Only the first address of From, Sender and Reply-To is kept. Sender and Reply-To default
		// to From, not to Invalid.
		From = FirstAddress(headers["From"]) ?? MailAddress.Invalid;
		Sender = FirstAddress(headers["Sender"]) ?? From;
		ReplyTo = FirstAddress(headers["Reply-To"]) ?? From;
		// To, Cc and Bcc gather addresses from every occurrence of the field and skip values that
		// fail to parse.
		To = Addresses(headers, "To");
		CC = Addresses(headers, "Cc");
		Bcc = Addresses(headers, "Bcc");
		InReplyTo = MessageIdCollection.FromEncodedString(headers["In-Reply-To"]);
		References = MessageIdCollection.FromEncodedString(headers["References"]);
		string? messageId = headers["Message-ID"];
		// A blank Message-ID gets a new id rather than an empty one.
		MessageId = string.IsNullOrWhiteSpace(messageId) ? new MessageId(From) : MessageId.FromEncodedString(messageId!);
		Importance = ParseImportance(headers);
	}

	public DateTime OriginationDate { get; }

	public string Subject { get; }

	public MailAddress From { get; }

	public MailAddress Sender { get; }

	public MailAddress ReplyTo { get; }

	public MailAddressCollection To { get; }

	public MailAddressCollection CC { get; }

	public MailAddressCollection Bcc { get; }

	public MessageIdCollection InReplyTo { get; }

	public MessageIdCollection References { get; }

	public MessageId MessageId { get; }

	public MailImportance Importance { get; }

	/// <summary>The name of an importance as shown to the user.</summary>
	public static string MailImportanceToString(MailImportance importance) => importance switch
	{
		MailImportance.Low => "Low",
		MailImportance.High => "High",
		_ => "Normal",
	};

	/// <summary>Writes the envelope into header fields (the address fields left out when empty).</summary>
	public static void WriteHeaders(IMailEnvelope envelope, MailHeaderDictionary headers)
	{
		// MinValue marks an unset date and is written as the current time. An Unspecified date is
		// marked as local before its offset is taken.
		headers["Date"] = MimeKit.Utils.DateUtils.FormatDate(envelope.OriginationDate == DateTime.MinValue
			? DateTimeOffset.Now
			: new DateTimeOffset(envelope.OriginationDate.Kind == DateTimeKind.Unspecified
				? DateTime.SpecifyKind(envelope.OriginationDate, DateTimeKind.Local)
				: envelope.OriginationDate));
		headers["Subject"] = MailHeaderDictionary.EncodeRfc2047Value(envelope.Subject);
		// Sender and Reply-To are only written when they differ from From, because reading falls
		// back to From when they are absent.
		if (!envelope.From.EqualAddress(MailAddress.Invalid))
			headers["From"] = envelope.From.ToEncodedString();
		if (!envelope.Sender.EqualAddress(envelope.From) && !envelope.Sender.EqualAddress(MailAddress.Invalid))
			headers["Sender"] = envelope.Sender.ToEncodedString();
		if (!envelope.ReplyTo.EqualAddress(envelope.From) && !envelope.ReplyTo.EqualAddress(MailAddress.Invalid))
			headers["Reply-To"] = envelope.ReplyTo.ToEncodedString();
		// Assigning null removes the field through the dictionary's indexer, so values left over
		// from headers passed into MailComposer do not survive.
		headers["To"] = envelope.To.Count > 0 ? envelope.To.ToEncodedString() : null;
		headers["Cc"] = envelope.CC.Count > 0 ? envelope.CC.ToEncodedString() : null;
		headers["Bcc"] = envelope.Bcc.Count > 0 ? envelope.Bcc.ToEncodedString() : null;
		headers["In-Reply-To"] = envelope.InReplyTo.Count > 0 ? envelope.InReplyTo.ToEncodedString() : null;
		headers["References"] = envelope.References.Count > 0 ? envelope.References.ToEncodedString() : null;
		headers["Message-ID"] = envelope.MessageId.ToEncodedString();
		// High writes "high" and X-Priority 1, and Low writes "low" and 5. Normal writes neither
		// and removes both fields.
		headers["Importance"] = envelope.Importance == MailImportance.Normal ? null : envelope.Importance.ToString().ToLowerInvariant();
		headers["X-Priority"] = envelope.Importance switch
		{
			MailImportance.High => "1",
			MailImportance.Low => "5",
			_ => null,
		};
	}

	/// <summary>
	/// Returns null when parsing fails or yields no address, and the caller picks the fallback.
	/// </summary>
	private static MailAddress? FirstAddress(string? value)
		=> MailAddressCollection.TryParse(value, out var addresses) && addresses.Count > 0 ? addresses[0] : null;

	private static MailAddressCollection Addresses(MailHeaderDictionary headers, string name)
	{
		var all = new MailAddressCollection();
		foreach (string value in headers.GetValues(name))
		{
			if (MailAddressCollection.TryParse(value, out var addresses))
				all.AddRange(addresses);
		}
		return all;
	}

	private static MailImportance ParseImportance(MailHeaderDictionary headers)
	{
		// Importance wins over Priority when both exist. The words are matched after trimming and
		// lowercasing, so "URGENT " counts as High.
		string? importance = headers["Importance"] ?? headers["Priority"];
		if (importance != null)
		{
			importance = importance.Trim().ToLowerInvariant();
			if (importance is "high" or "urgent")
				return MailImportance.High;
			if (importance is "low" or "non-urgent")
				return MailImportance.Low;
		}
		string? priority = headers["X-Priority"];
		// Only leading digits count: "2 (High)" parses as 2 and gives High, 3 gives Normal, and 4
		// or 5 give Low. A value with no leading digit gives Normal.
		if (priority != null && int.TryParse(new string(priority.Trim().TakeWhile(char.IsDigit).ToArray()), NumberStyles.Integer, CultureInfo.InvariantCulture, out int level))
			return level <= 2 ? MailImportance.High : level >= 4 ? MailImportance.Low : MailImportance.Normal;
		return MailImportance.Normal;
	}
}
