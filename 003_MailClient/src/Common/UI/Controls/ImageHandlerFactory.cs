/*
 * Turns an image address from a shown page into an IImageHandler, chosen by the address scheme. A
 * msg address gives a part of a shown message, found by content id or by attachment index. A data
 * address gives its base64 bytes, a file address a local file, and an http or https address a
 * download. Every handler holds a name and an open delegate, so bytes are only read or fetched
 * when GetDataStream is called. Unknown schemes, relative addresses and missing targets give null.
 */
using System.Net;
using MailClient.Mail;
using MailClient.UI.Controls.ControlMessageDetail;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Gives the image behind an address of a page: an image of a shown message (msg: with cid: or
/// attachment:), a data: address, a local file or a web address.
/// </summary>
public static class ImageHandlerFactory
{
	/// <summary>The image at the address; null when the address names none that can be read.</summary>
	public static IImageHandler? GetImageHandler(string? url)
	{
		// Relative or unparsable addresses give null.
		if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out Uri? uri))
			return null;
		switch (uri.Scheme.ToLowerInvariant())
		{
			case "msg":
				return FromMessage(uri);
			case "data":
				int comma = url!.IndexOf(',');
				// Only base64 data addresses are accepted; any other data address gives null.
				if (comma < 0 || !url.Substring(0, comma).EndsWith(";base64", StringComparison.OrdinalIgnoreCase))
					return null;
				byte[] data = Convert.FromBase64String(Uri.UnescapeDataString(url.Substring(comma + 1)));
				// For "data:image/png;base64,...", the comma is at 21, so Substring(5, 9) gives
				// "image/png".
				string mimeType = url.Substring(5, comma - 5 - ";base64".Length);
				return new Handler("image" + (WebUtils.GetFileExtensionFromMimeType(mimeType) ?? string.Empty), () => new MemoryStream(data, false));
			case "file":
				string path = uri.LocalPath;
				// Existence is checked now, but the file is opened only on GetDataStream.
				return File.Exists(path) ? new Handler(Path.GetFileName(path), () => File.OpenRead(path)) : null;
			case "http":
			case "https":
				// The download runs on each GetDataStream call, not when the handler is made.
				return new Handler(Path.GetFileName(uri.LocalPath), () =>
				{
					using var client = new WebClient();
					return new MemoryStream(client.DownloadData(uri), false);
				});
			default:
				return null;
		}
	}

	private static IImageHandler? FromMessage(Uri uri)
	{
		// For a path "/42/cid:logo", the segments are "/", "42/" and "cid:logo", so the id is "42"
		// and the reference is "cid:logo".
		if (uri.Segments.Length < 3)
			return null;
		string messageId = uri.Segments[1].TrimEnd('/');
		string reference = Uri.UnescapeDataString(string.Concat(uri.Segments.Skip(2)));
		MailView? view = InternetProtocol.MsgProtocol.GetMessageInfo(messageId)?.View;
		if (view == null)
			return null;
		if (reference.StartsWith("cid:", StringComparison.OrdinalIgnoreCase))
		{
			ReadOnlySpan<char> contentId = reference.AsSpan(4);
			IMimePart? part = view.FindPart(ref contentId);
			return part == null ? null : new Handler(part.ContentDisposition?.FileName ?? part.ContentType.Name ?? part.ContentId ?? "image", () => part.ContentStream);
		}
		// "attachment:2" picks the third attachment; a negative or too-large index falls through
		// to null.
		if (reference.StartsWith("attachment:", StringComparison.OrdinalIgnoreCase)
			&& int.TryParse(reference.Substring("attachment:".Length), out int index) && index >= 0 && index < view.Attachments.Count)
		{
			Attachment attachment = view.Attachments[index];
			return new Handler(attachment.FileName ?? attachment.DisplayName ?? "image", () => attachment.ContentStream);
		}
		return null;
	}

	private sealed class Handler : IImageHandler
	{
		private readonly string name;
		private readonly Func<Stream> open;

		public Handler(string name, Func<Stream> open)
		{
			this.name = name;
			this.open = open;
		}

		public string GetName() => name;

		public Stream GetDataStream() => open();

		public void CloseDataStream(Stream stream) => stream.Dispose();
	}
}
