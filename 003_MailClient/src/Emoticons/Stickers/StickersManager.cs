using System.Drawing;
using Foundation;
using InternetProtocol;

namespace MailClient.Emoticons.Stickers;

/// <summary>The stickers that can be put into messages.</summary>
/// <remarks>
/// The stickers are the images (.png, .gif, .jpg) of the "Stickers" folder among the application's
/// resources. They are read on first use and registered with the image protocol, each under the key
/// "sticker_" and its file name, so that pages can show them through img:// addresses.
/// </remarks>
public class StickersManager
{
	private const string FolderName = "Stickers";
	private const string KeyPrefix = "sticker_";
	private static readonly string[] Extensions = { ".png", ".gif", ".jpg", ".jpeg" };

	private readonly object sync = new object();
	private List<string>? stickers;

	/// <summary>The image protocol keys of all the stickers, ordered by their file names.</summary>
	public IReadOnlyList<string> AllStickers
	{
		get
		{
			lock (sync)
			{
				return stickers ??= Load();
			}
		}
	}

	private static List<string> Load()
	{
		var keys = new List<string>();
		string folder = Path.Combine(NSBundle.MainBundle?.ResourcePath ?? AppDomain.CurrentDomain.BaseDirectory, FolderName);
		if (!Directory.Exists(folder))
			return keys;

		foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
		{
			if (!Extensions.Contains(Path.GetExtension(file), StringComparer.OrdinalIgnoreCase))
				continue;
			try
			{
				// The image is copied, so the file is not kept open.
				Image image;
				using (var loaded = Image.FromFile(file))
					image = new Bitmap(loaded);
				string key = KeyPrefix + Path.GetFileName(file);
				ImageProtocol.AddOrReplaceImage(key, image);
				keys.Add(key);
			}
			catch (Exception ex) when (ex is IOException || ex is OutOfMemoryException || ex is ArgumentException || ex is UnauthorizedAccessException)
			{
				// A file that is no readable image is no sticker.
			}
		}
		return keys;
	}
}
