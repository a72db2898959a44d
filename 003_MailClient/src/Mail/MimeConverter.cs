/*
 * Builds a MimeKit entity tree from any IMimePart. Parts read from a parsed message are handed
 * back as their own MimeKit entity. Other parts are rebuilt recursively: a multipart from its
 * converted subparts, a message/rfc822 part by parsing its content as a message, and a leaf by
 * copying its content into a new MimeKit part. The Content-Type parameters, disposition,
 * Content-ID and description are then copied onto the new entity.
 */
namespace MailClient.Mail;

/// <summary>Turns a MIME structure into MimeKit entities, to write it out.</summary>
internal static class MimeConverter
{
	public static MimeKit.MimeEntity ToEntity(IMimePart part)
	{
		// Returning early means none of the copying below is applied to a parsed part.
		if (part is MimeEntityPart parsed)
			return parsed.Entity;

		var type = part.ContentType;
		MimeKit.MimeEntity entity;
		if (type.Type == "multipart")
		{
			var multipart = new MimeKit.Multipart(type.Subtype);
			foreach (var subpart in part.Subparts)
				multipart.Add(ToEntity(subpart));
			entity = multipart;
		}
		else if (type.MediaType == "message/rfc822")
		{
			using var content = part.ContentStream;
			entity = new MimeKit.MessagePart("rfc822", MimeKit.MimeMessage.Load(content));
		}
		else
		{
			var mimePart = new MimeKit.MimePart(type.Type, type.Subtype);
			var buffer = new MemoryStream();
			using (var content = part.ContentStream)
				content.CopyTo(buffer);
			buffer.Position = 0;
			mimePart.Content = new MimeKit.MimeContent(buffer);
			// Only composed parts carry a chosen transfer encoding. Any other part, and any
			// unlisted value, is encoded as Base64.
			mimePart.ContentTransferEncoding = part is MailComposer.MimePart composed
				? composed.ContentTransferEncoding switch
				{
					ContentTransferEncoding.QuotedPrintable => MimeKit.ContentEncoding.QuotedPrintable,
					ContentTransferEncoding.SevenBit => MimeKit.ContentEncoding.SevenBit,
					ContentTransferEncoding.EightBit => MimeKit.ContentEncoding.EightBit,
					ContentTransferEncoding.Binary => MimeKit.ContentEncoding.Binary,
					_ => MimeKit.ContentEncoding.Base64,
				}
				: MimeKit.ContentEncoding.Base64;
			entity = mimePart;
		}

		foreach (var parameter in type.Parameters)
		{
			// A multipart's boundary parameter is skipped, so the boundary MimeKit gives the new
			// Multipart is kept.
			if (!(type.Type == "multipart" && string.Equals(parameter.Key, "boundary", StringComparison.OrdinalIgnoreCase)))
				entity.ContentType.Parameters[parameter.Key] = parameter.Value;
		}
		if (part.ContentDisposition is { } disposition)
		{
			entity.ContentDisposition = new MimeKit.ContentDisposition(disposition.Disposition);
			foreach (var parameter in disposition.Parameters)
				entity.ContentDisposition.Parameters[parameter.Key] = parameter.Value;
		}
		if (!string.IsNullOrEmpty(part.ContentId))
			entity.ContentId = part.ContentId;
		if (!string.IsNullOrEmpty(part.ContentDescription))
			entity.Headers[MimeKit.HeaderId.ContentDescription] = part.ContentDescription;
		return entity;
	}
}
