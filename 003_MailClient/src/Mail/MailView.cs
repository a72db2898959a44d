using System.Text;
using MailClient.Attachments;

namespace MailClient.Mail;

/// <summary>
/// How a message reads: its bodies, its attachments, and the resources (such as inline images)
/// its HTML body refers to, found by walking its MIME structure.
/// </summary>
public class MailView
{
	private readonly List<MailBody> bodies = new();
	private readonly List<Attachment> attachments = new();
	private readonly List<Attachment> linkedResources = new();
	private readonly List<IMimePart> leaves = new();
	private readonly Dictionary<IMimePart, string> paths = new();

	public MailView(IMail mail)
		: this(mail, null)
	{
	}

	/// <param name="mail">The message to read (decoded when it was signed or encrypted).</param>
	/// <param name="sourceMail">The message as stored, when <paramref name="mail"/> was decoded from it.</param>
	public MailView(IMail mail, IMail? sourceMail)
		: this(mail.MimeStructure, sourceMail)
	{
		Mail = mail;
	}

	public MailView(IMimePart mimeStructure)
		: this(mimeStructure, null)
	{
	}

	public MailView(IMimePart mimeStructure, IMail? sourceMail)
	{
		MimeStructure = mimeStructure;
		SourceMail = sourceMail;
		Walk(mimeStructure, "1");
	}

	public IMail? Mail { get; }

	public IMail? SourceMail { get; }

	public IMimePart MimeStructure { get; }

	public IReadOnlyList<MailBody> Bodies => bodies;

	public IList<Attachment> Attachments => attachments;

	/// <summary>The parts the HTML body refers to by Content-ID.</summary>
	public IList<Attachment> LinkedResources => linkedResources;

	public int AttachmentPartsCount => attachments.Count;

	/// <summary>The GUID of the stored message; empty when the message is not a stored one.</summary>
	public Guid Guid => (SourceMail as IStoredMail ?? Mail as IStoredMail)?.Guid ?? Guid.Empty;

	/// <summary>The position of the main body's part in the MIME structure (e.g. "1.2"); null when there is no body.</summary>
	public string? MimePartView
		=> bodies.Count > 0 && bodies[0].Representations.Count > 0 && paths.TryGetValue(bodies[0].Representations[0], out var path) ? path : null;

	/// <summary>The attachments as item attachments (for events and tasks made from the message).</summary>
	public IEnumerable<IAttachment> GetAttachments()
		=> attachments.Select(a => (IAttachment)new AttachmentComposer(AttachmentType.File, a.FileName ?? string.Empty, a.DisplayName ?? string.Empty,
			a.ContentStream, null, (a as MimePartAttachment)?.MimePart.ContentType.MediaType));

	/// <summary>The part with the Content-ID given (a "cid:" reference without its prefix); null when none has it.</summary>
	public IMimePart? FindPart(ref ReadOnlySpan<char> contentId)
	{
		string id = contentId.ToString();
		int end = id.IndexOfAny(new[] { '?', '#', '"', '\'' });
		if (end >= 0)
			id = id.Substring(0, end);
		id = Uri.UnescapeDataString(id).Trim().TrimStart('<').TrimEnd('>');
		return leaves.FirstOrDefault(p => string.Equals(p.ContentId?.Trim().TrimStart('<').TrimEnd('>'), id, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>The part with the Content-ID given (without "cid:"); null when none has it.</summary>
	public IMimePart? GetMimePartByContentId(string contentId)
	{
		ReadOnlySpan<char> id = contentId.AsSpan();
		return FindPart(ref id);
	}

	/// <summary>A new stream over the whole message in its RFC 5322 form.</summary>
	public Stream Stream
	{
		get
		{
			var stream = new MemoryStream();
			var headers = Mail?.Headers;
			if (headers != null)
			{
				var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n" };
				foreach (var header in headers)
				{
					if (!header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						writer.WriteLine(header.Key + ": " + header.Value);
				}
				writer.Flush();
			}
			var options = MimeKit.FormatOptions.Default.Clone();
			options.NewLineFormat = MimeKit.NewLineFormat.Dos;
			MimeConverter.ToEntity(MimeStructure).WriteTo(options, stream);
			stream.Position = 0;
			return stream;
		}
	}

	private void Walk(IMimePart part, string path)
	{
		paths[part] = path;
		var type = part.ContentType;
		if (type.Type == "multipart")
		{
			var subparts = part.Subparts;
			for (int i = 0; i < subparts.Count; i++)
				paths[subparts[i]] = path + "." + (i + 1);

			if (type.Subtype == "alternative")
			{
				var representations = new List<IMimePart>();
				foreach (var subpart in subparts)
				{
					if (subpart.ContentType.Type == "multipart")
					{
						// A related part inside an alternative: its root is the representation.
						var root = RelatedRoot(subpart);
						if (root != null)
						{
							representations.Add(root);
							leaves.Add(root);
							AddRelatedResources(subpart, root);
						}
					}
					else
					{
						representations.Add(subpart);
						leaves.Add(subpart);
					}
				}
				if (representations.Count > 0)
					bodies.Add(new MailBody(representations));
			}
			else if (type.Subtype == "related")
			{
				var root = RelatedRoot(part);
				if (root != null)
				{
					Walk(root, paths[root]);
					AddRelatedResources(part, root);
				}
			}
			else
			{
				foreach (var subpart in subparts)
					Walk(subpart, paths[subpart]);
			}
			return;
		}

		leaves.Add(part);
		if (IsBody(part))
			bodies.Add(new MailBody(new[] { part }));
		else
			attachments.Add(new MimePartAttachment(part));
	}

	private static bool IsBody(IMimePart part)
	{
		var type = part.ContentType;
		if (type.Type != "text" || (type.Subtype != "plain" && type.Subtype != "html"))
			return false;
		var disposition = part.ContentDisposition;
		return disposition == null || (disposition.Inline && string.IsNullOrEmpty(disposition.FileName));
	}

	private static IMimePart? RelatedRoot(IMimePart related)
	{
		var subparts = related.Subparts;
		if (subparts.Count == 0)
			return null;
		if (related.ContentType.Parameters.TryGetValue("start", out var start))
		{
			string id = start.Trim().TrimStart('<').TrimEnd('>');
			var root = subparts.FirstOrDefault(p => string.Equals(p.ContentId, id, StringComparison.OrdinalIgnoreCase));
			if (root != null)
				return root;
		}
		return subparts[0];
	}

	private void AddRelatedResources(IMimePart related, IMimePart root)
	{
		foreach (var resource in related.Subparts)
		{
			if (resource == root)
				continue;
			leaves.Add(resource);
			if (resource.ContentType.Type == "multipart")
				Walk(resource, paths.TryGetValue(resource, out var p) ? p : string.Empty);
			else if (!string.IsNullOrEmpty(resource.ContentId))
				linkedResources.Add(new MimePartAttachment(resource));
			else
				attachments.Add(new MimePartAttachment(resource));
		}
	}
}
