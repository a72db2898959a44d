namespace MailClient.Mail;

/// <summary>One body of a message, in the representations it comes in (e.g. text/plain and text/html).</summary>
public class MailBody
{
	public MailBody(IReadOnlyList<IMimePart> representations)
	{
		Representations = representations;
	}

	public IReadOnlyList<IMimePart> Representations { get; }

	/// <summary>The representation of the first of the media types that the body has; null when it has none of them.</summary>
	public IMimePart? GetBestRepresentation(params string[] mediaTypes)
	{
		foreach (string mediaType in mediaTypes)
		{
			var match = Representations.FirstOrDefault(r => string.Equals(r.ContentType.MediaType, mediaType, StringComparison.OrdinalIgnoreCase));
			if (match != null)
				return match;
		}
		return null;
	}
}
