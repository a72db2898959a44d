namespace MailClient.Mail;

/// <summary>
/// The header fields of a MIME part.
/// </summary>
public static class MimePartExtensions
{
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
