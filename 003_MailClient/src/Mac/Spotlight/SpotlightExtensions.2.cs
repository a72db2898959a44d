/*
 * Gathers search text for mail items. Extension methods append words from address names,
 * addresses, free text and attachment names to a list. Each word can pass through a Preprocess
 * filter that may rewrite or drop it. Body text comes from the first downloaded plain-text or HTML
 * part, with HTML converted to plain text.
 */
using System.IO;
using MailClient.HtmlConversion;
using MailClient.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;

namespace MailClient.Mac.Spotlight;

static partial class SpotlightExtensions
{
	public delegate bool Preprocess(string s, out string t);

	/// <summary>
	/// Default filter: keeps every word unchanged, empty words included.
	/// </summary>
	static bool Copy(string @in, out string @out)
	{
		@out = @in;
		return true;
	}

	// Add the results of various splits to lists of words to search on.

	public static List<string> AddNames(this List<string> list, MailAddressCollection addresses, Preprocess? preprocess = null)
	{
		foreach (var a in addresses) {
			var x = a.Name ?? "";
			// Splits on single spaces, so "Ann  Lee" yields "Ann", "" and "Lee"; the empty word is
			// kept unless preprocess drops it.
			var words = x.Split(' ');
			foreach (var w in words) {
				if ((preprocess ?? Copy)(w, out var y)) {
					list.Add(y);
				}
			}
		}

		return list;
	}

	public static List<string> AddAddresses(this List<string> list, MailAddressCollection addresses, Preprocess? preprocess = null)
	{
		foreach (var a in addresses) {
			var x     = a.Address ?? "";
			// An address with no spaces is added whole as one entry.
			var words = x.Split(' ');
			foreach (var w in words) {
				if ((preprocess ?? Copy)(w, out var y)) {
					list.Add(y);
				}
			}
		}

		return list;
	}

	public static List<string> AddWords(this List<string> list, string text, Preprocess? preprocess = null)
	{
		var seps  = new[] { ' ', '\t', '\r', '\n', '.', ',', ';', ':', '-' };
		// For "a.b, c" the pieces are "a", "b", "" and "c"; adjacent separators produce empty
		// words.
		var words = text.Split(seps);
		foreach (var w in words) {
			if ((preprocess ?? Copy)(w, out var y)) {
				list.Add(y);
			}
		}

		return list;
	}

	public static List<string> AddAttachmentNames(this List<string> names, IMimePart mimePart)
	{
		mimePart.TraverseAttachments(
			"root",
			string.Empty,
			(path, part, root, isLinkedResource) => {
				if (isLinkedResource) {
					return;
				}

				var attachment = new MimePartAttachment(part);
				if (!string.IsNullOrEmpty(attachment.DisplayName)) {
					names.Add(attachment.DisplayName);
				}

				// File and raw names are added only when they differ from the names already added
				// for this attachment, so a shared name appears once.
				if (attachment.DisplayName != attachment.FileName && !string.IsNullOrEmpty(attachment.FileName)) {
					names.Add(attachment.FileName!);
				}

				if (attachment.RawFileName != attachment.DisplayName &&
				    attachment.RawFileName != attachment.FileName && !string.IsNullOrEmpty(attachment.RawFileName)) {
					names.Add(attachment.RawFileName!);
				}
			}
		);
		return names;
	}

	public static string DownloadedContentAsPlainText(this IMailRepositoryItem mail)
	{
		var preferred = new[] { "text/plain", "text/html" };
		// Plain text is tried before HTML within each body.
		var body      = mail.Structure!.ReadDownloadedContent(preferred, out var contentType);
		if (contentType != null && body != null) {
			if (contentType.EndsWith("html", StringComparison.OrdinalIgnoreCase)) {
				return HtmlConversion.HtmlConversion.MakePlainText(body, true);
			}

			return body;
		}

		return string.Empty;
	}

	public static string? ReadDownloadedContent(this IMimePart mimePart, string[] preferredTypes, out string mediaType)
	{
		var view = new MailView(mimePart, null);
		foreach (var body in view.Bodies) {
			foreach (var type in preferredTypes) {
				var part = body.GetBestRepresentation(type);
				if (part != null) {
					var state = part.GetDownloadState();
					// Parts whose content is not downloaded are skipped, and the next type or body
					// is tried.
					if (state is MailDownloadState.HaveMetadata or MailDownloadState.FullyDownloaded) {
						mediaType = part.ContentType.MediaType;
						using var reader = new StreamReader(
							part.ContentStream,
							CharsetEncoding.GetEncoding(part.ContentType.CharSet)
						);
						return reader.ReadToEnd();
					}
				}
			}
		}

		// When nothing readable is found the body is null, which DownloadedContentAsPlainText
		// turns into an empty string.
		mediaType = string.Empty;
		return null;
	}
}
