namespace MailClient.Mail;

/// <summary>
/// Helpers on MIME parts: their attachments and their header fields.
/// </summary>
public static class MimePartExtensions
{
	/// <summary>
	/// Calls <paramref name="visit"/> for every attachment and linked resource of the structure, with
	/// its path (below <paramref name="path"/>), the part, <paramref name="root"/> and whether it is a
	/// linked resource.
	/// </summary>
	public static void TraverseAttachments(this IMimePart mimePart, string root, string path, Action<string, IMimePart, string, bool> visit)
	{
		var view = new MailView(mimePart);
		int index = 0;
		foreach (var attachment in view.Attachments.OfType<MimePartAttachment>())
			visit(path + "/" + index++, attachment.MimePart, root, false);
		foreach (var resource in view.LinkedResources.OfType<MimePartAttachment>())
			visit(path + "/" + index++, resource.MimePart, root, true);
	}

	extension(IMimePart part)
	{
		/// <summary>The header fields of the part, read from its header (folded lines joined).</summary>
		public MailHeaderDictionary Headers
		{
			get
			{
				var headers = new MailHeaderDictionary();
				using var reader = new StreamReader(part.HeaderStream);
				string? name = null;
				var value = new System.Text.StringBuilder();
				string? line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Length > 0 && (line[0] == ' ' || line[0] == '\t') && name != null)
					{
						value.Append(' ').Append(line.Trim());
						continue;
					}
					if (name != null)
						headers.Add(name, value.ToString());
					name = null;
					int colon = line.IndexOf(':');
					if (colon <= 0)
						continue;
					name = line.Substring(0, colon).Trim();
					value.Clear().Append(line.Substring(colon + 1).Trim());
				}
				if (name != null)
					headers.Add(name, value.ToString());
				return headers;
			}
		}
	}
}
