namespace MailClient.Mail;

/// <summary>One entity of a message's MIME structure: a leaf with content or a multipart with subparts.</summary>
public interface IMimePart
{
	ContentType ContentType { get; }

	ContentDisposition? ContentDisposition { get; }

	string? ContentDescription { get; }

	/// <summary>The Content-ID, without angle brackets.</summary>
	string? ContentId { get; }

	/// <summary>A new stream over the decoded content.</summary>
	Stream ContentStream { get; }

	IReadOnlyList<IMimePart> Subparts { get; }

	/// <summary>A new stream over the part's header fields as they are written in the message.</summary>
	Stream HeaderStream { get; }
}
