using System.IO;
using System.Security.Cryptography;
using System.Text;
using MailClient.Mail;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Local copies of the images of shown mails, so that HTML copied from the message view can point
/// at files: images embedded in a mail (cid: addresses) are read from its parts, other images are
/// kept in a folder of the temporary directory under a name taken from their address.
/// </summary>
public class MailImageCache
{
	private readonly string folder;

	public MailImageCache(string folder)
	{
		this.folder = folder;
	}

	/// <summary>
	/// The image the mail shows at the address: the bytes and type of an embedded part for a cid:
	/// address, otherwise the path of a local copy (or of the local file itself); null when none is known.
	/// </summary>
	public object? GetImageData(IMail mail, string imageUrl)
	{
		if (mail != null && imageUrl != null && imageUrl.StartsWith("cid:", StringComparison.OrdinalIgnoreCase))
		{
			string contentId = imageUrl.Substring(4).Trim('<', '>');
			foreach (var attachment in new MailView(mail).LinkedResources.OfType<MimePartAttachment>())
			{
				if (string.Equals(attachment.MimePart.ContentId?.Trim('<', '>'), contentId, StringComparison.OrdinalIgnoreCase))
				{
					using var content = attachment.ContentStream;
					using var memory = new MemoryStream();
					content.CopyTo(memory);
					return new ImageData(memory.ToArray(), attachment.MimeType);
				}
			}
			return null;
		}
		return GetFilePath(imageUrl);
	}

	/// <summary>
	/// The local file of the image at the address: the file itself for a file address, else the
	/// copy kept here; null when there is none.
	/// </summary>
	public string? GetFilePath(string imageUrl)
	{
		if (string.IsNullOrEmpty(imageUrl))
			return null;
		if (Uri.TryCreate(imageUrl, UriKind.Absolute, out Uri? uri) && uri.IsFile)
			return File.Exists(uri.LocalPath) ? uri.LocalPath : null;
		if (!Directory.Exists(folder))
			return null;
		return Directory.EnumerateFiles(folder, GetKey(imageUrl) + "*").FirstOrDefault();
	}

	/// <summary>
	/// Writes the image to the cache under the name hinted (made safe for a file name; an image
	/// address is named by its hash) and gives the path of the file written.
	/// </summary>
	public string SaveImageToCache(string filenameHint, byte[] data)
	{
		Directory.CreateDirectory(folder);
		// An address as the hint is kept under the name GetFilePath looks for.
		string name;
		if (Uri.TryCreate(filenameHint, UriKind.Absolute, out Uri? uri) && !uri.IsFile)
			name = GetKey(filenameHint!) + SafeFileName(Path.GetExtension(uri.AbsolutePath));
		else
			name = SafeFileName(Path.GetFileName(filenameHint ?? string.Empty));
		if (string.IsNullOrEmpty(name))
			name = GetKey(filenameHint ?? string.Empty);
		string path = Path.Combine(folder, name);
		File.WriteAllBytes(path, data ?? Array.Empty<byte>());
		return path;
	}

	private static string SafeFileName(string name)
	{
		var invalid = Path.GetInvalidFileNameChars();
		return new string((name ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
	}

	private static string GetKey(string imageUrl)
	{
		using var md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(imageUrl));
		var sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
