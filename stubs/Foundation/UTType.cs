// Stand-in for the UTType of macOS (UniformTypeIdentifiers): a uniform type identifier with its
// MIME type and the types it conforms to, for the file types this application deals with.
namespace Foundation;

public class UTType : NSObject
{
	private static readonly Dictionary<string, UTType> byIdentifier = new Dictionary<string, UTType>();
	private static readonly Dictionary<string, UTType> byExtension = new Dictionary<string, UTType>(StringComparer.OrdinalIgnoreCase);

	private readonly UTType[] supertypes;

	private UTType(string identifier, string? mimeType, params UTType[] supertypes)
	{
		Identifier = identifier;
		PreferredMimeType = mimeType;
		this.supertypes = supertypes;
		byIdentifier[identifier] = this;
	}

	internal static readonly UTType Item = new UTType("public.item", null);
	internal static readonly UTType Data = new UTType("public.data", "application/octet-stream", Item);
	internal static readonly UTType Content = new UTType("public.content", null, Item);
	internal static readonly UTType Text = new UTType("public.text", "text/plain", Data, Content);
	internal static readonly UTType PlainText = new UTType("public.plain-text", "text/plain", Text);
	internal static readonly UTType Html = new UTType("public.html", "text/html", Text);
	internal static readonly UTType Rtf = new UTType("public.rtf", "text/rtf", Text);
	internal static readonly UTType Pdf = new UTType("com.adobe.pdf", "application/pdf", Data, Content);
	internal static readonly UTType EmailMessage = new UTType("com.apple.mail.email", "message/rfc822", Data, Content);
	internal static readonly UTType VCard = new UTType("public.vcard", "text/vcard", Text);
	internal static readonly UTType CalendarEvent = new UTType("public.calendar-event", null, Item);
	internal static readonly UTType Ics = new UTType("com.apple.ical.ics", "text/calendar", Data, CalendarEvent);

	static UTType()
	{
		foreach (var extension in new[] { "txt", "text" }) byExtension[extension] = PlainText;
		foreach (var extension in new[] { "htm", "html" }) byExtension[extension] = Html;
		byExtension["rtf"] = Rtf;
		byExtension["pdf"] = Pdf;
		byExtension["eml"] = EmailMessage;
		byExtension["vcf"] = VCard;
		byExtension["ics"] = Ics;
	}

	public string Identifier { get; }

	public string? PreferredMimeType { get; }

	/// <summary>
	/// The type of the file name extension: a known type, or a dynamic type of its own (with the
	/// MIME type the system maps the extension to) that conforms to public.data.
	/// </summary>
	public static UTType? CreateFromExtension(string filenameExtension)
	{
		if (string.IsNullOrEmpty(filenameExtension))
		{
			return null;
		}
		lock (byExtension)
		{
			if (!byExtension.TryGetValue(filenameExtension, out var type))
			{
				var mime = System.Web.MimeMapping.GetMimeMapping("file." + filenameExtension);
				type = new UTType("dyn.extension." + filenameExtension.ToLowerInvariant(), mime, Data);
				byExtension[filenameExtension] = type;
			}
			return type;
		}
	}

	public bool ConformsTo(UTType type) => type == this || supertypes.Any(s => s.ConformsTo(type));

	public override string ToString() => Identifier;
}
