/*
 * Maps a file name to a MIME content type by its extension, using a fixed table and falling back
 * to application/octet-stream. Path.GetExtension decides the extension, so only the part after the
 * last dot counts: "archive.tar.gz" gives ".gz" and so "application/gzip". The bool result tells
 * the caller whether the type came from the table or is the fallback.
 */
namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The content (MIME) types of files by their extension.
/// </summary>
public static class FileExtensionContentTypeMap
{
	/// <summary>
	/// OrdinalIgnoreCase lets ".PDF" and ".pdf" find the same entry; the keys keep their leading
	/// dot because Path.GetExtension returns it.
	/// </summary>
	private static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
	{
		[".txt"] = "text/plain", [".htm"] = "text/html", [".html"] = "text/html", [".css"] = "text/css",
		[".csv"] = "text/csv", [".xml"] = "application/xml", [".json"] = "application/json", [".js"] = "application/javascript",
		[".pdf"] = "application/pdf", [".zip"] = "application/zip", [".gz"] = "application/gzip", [".7z"] = "application/x-7z-compressed",
		[".rar"] = "application/vnd.rar", [".tar"] = "application/x-tar",
		[".doc"] = "application/msword", [".docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
		[".xls"] = "application/vnd.ms-excel", [".xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
		[".ppt"] = "application/vnd.ms-powerpoint", [".pptx"] = "application/vnd.openxmlformats-officedocument.presentationml.presentation",
		[".odt"] = "application/vnd.oasis.opendocument.text", [".ods"] = "application/vnd.oasis.opendocument.spreadsheet",
		[".rtf"] = "application/rtf", [".eml"] = "message/rfc822", [".ics"] = "text/calendar", [".vcf"] = "text/vcard",
		[".png"] = "image/png", [".jpg"] = "image/jpeg", [".jpeg"] = "image/jpeg", [".gif"] = "image/gif",
		[".bmp"] = "image/bmp", [".svg"] = "image/svg+xml", [".webp"] = "image/webp", [".tif"] = "image/tiff", [".tiff"] = "image/tiff",
		[".ico"] = "image/x-icon", [".heic"] = "image/heic",
		[".mp3"] = "audio/mpeg", [".wav"] = "audio/wav", [".ogg"] = "audio/ogg", [".m4a"] = "audio/mp4",
		[".mp4"] = "video/mp4", [".mov"] = "video/quicktime", [".avi"] = "video/x-msvideo", [".webm"] = "video/webm", [".mkv"] = "video/x-matroska",
	};

	/// <summary>
	/// The content type of the file by its extension; application/octet-stream (and false) when
	/// the extension is unknown.
	/// </summary>
	public static bool TryMapFileNameToContentType(string? fileName, out string contentType)
	{
		// A null name is treated as empty and gives an empty extension, as does a name ending in a
		// dot such as "report.".
		string extension = Path.GetExtension(fileName ?? string.Empty);
		if (extension.Length > 0 && types.TryGetValue(extension, out string? type))
		{
			contentType = type;
			return true;
		}
		contentType = "application/octet-stream";
		return false;
	}
}
