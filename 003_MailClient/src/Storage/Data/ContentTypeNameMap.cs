namespace MailClient.Storage.Data;

/// <summary>
/// Short readable names of content (MIME) types, as shown under an attachment ("PDF", "Image"...).
/// </summary>
public static class ContentTypeNameMap
{
	private static readonly Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
	{
		["application/pdf"] = "PDF",
		["application/zip"] = "ZIP",
		["application/gzip"] = "GZIP",
		["application/x-7z-compressed"] = "7Z",
		["application/vnd.rar"] = "RAR",
		["application/x-tar"] = "TAR",
		["application/msword"] = "Word",
		["application/vnd.openxmlformats-officedocument.wordprocessingml.document"] = "Word",
		["application/vnd.ms-excel"] = "Excel",
		["application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"] = "Excel",
		["application/vnd.ms-powerpoint"] = "PowerPoint",
		["application/vnd.openxmlformats-officedocument.presentationml.presentation"] = "PowerPoint",
		["application/rtf"] = "RTF",
		["message/rfc822"] = "Email",
		["text/calendar"] = "Calendar",
		["text/vcard"] = "vCard",
		["text/plain"] = "Text",
		["text/html"] = "HTML",
		["text/csv"] = "CSV",
	};

	/// <summary>The readable name of the content type; for other types its main part ("Image", "Video"...) or the type itself.</summary>
	public static string MapContentTypeToName(string? contentType)
	{
		if (string.IsNullOrEmpty(contentType))
			return "File";
		string type = contentType!.Split(';')[0].Trim();
		if (names.TryGetValue(type, out string? name))
			return name;
		int slash = type.IndexOf('/');
		string main = slash > 0 ? type.Substring(0, slash) : type;
		switch (main.ToLowerInvariant())
		{
			case "image": return "Image";
			case "video": return "Video";
			case "audio": return "Audio";
			case "text": return "Text";
			default: return slash > 0 ? type.Substring(slash + 1).ToUpperInvariant() : type;
		}
	}
}
