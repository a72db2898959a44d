using System.Drawing;

namespace MailClient.Common.UI.ImageList;

/// <summary>
/// One picture in several sizes. The images are loaded on first use; GetSuitableImageForSize
/// picks the one that fits the size asked for (which callers scale to the display), optionally
/// inverted for dark backgrounds or recoloured.
/// </summary>
public class ImageList : IDisposable
{
	private readonly object syncRoot = new object();
	private readonly List<Entry> entries = new List<Entry>();
	private readonly Dictionary<(int, int, int, int), ImageList> recoloredLists = new Dictionary<(int, int, int, int), ImageList>();
	private bool sizesVerified;
	private bool disposed;

	private sealed class Entry
	{
		public Func<Image> Loader;
		public Image Image;
		public Image Inverted;
		public Size Size;
		public bool SizeKnown;
		public readonly Dictionary<(int, int), Image> Recolored = new Dictionary<(int, int), Image>();
	}

	/// <summary>
	/// Adds an image that is loaded when first needed.
	/// </summary>
	public void AddImage(Func<Image> loader, ImageListSize size)
	{
		AddEntry(new Entry { Loader = loader, Size = ToSize(size), SizeKnown = size > ImageListSize.None });
	}

	public void AddImage(Image image, ImageListSize size)
	{
		AddEntry(new Entry { Image = image, Size = size > ImageListSize.None ? ToSize(size) : image.Size, SizeKnown = true });
	}

	public void AddImageCustomSize(Image image, Size size)
	{
		AddEntry(new Entry { Image = image, Size = size, SizeKnown = true });
	}

	public void Add(ImageListItemWithBitmap item)
	{
		if (item.ImageSize == ImageListSize.CustomSize)
		{
			AddImageCustomSize(item.Image, item.CustomImageSize.IsEmpty ? item.Image.Size : item.CustomImageSize);
		}
		else
		{
			AddImage(item.Image, item.ImageSize);
		}
	}

	/// <summary>
	/// The sizes the list has, smallest first; with loadUnknownSizes the images whose size is not
	/// tagged are loaded to learn it (otherwise they are left out).
	/// </summary>
	public IEnumerable<Size> GetAvailableSizes(bool loadUnknownSizes)
	{
		lock (syncRoot)
		{
			if (loadUnknownSizes)
			{
				foreach (Entry entry in entries)
				{
					EnsureSize(entry);
				}
			}
			return entries.Where(e => e.SizeKnown).Select(e => e.Size).Distinct().OrderBy(s => s.Width * s.Height).ToList();
		}
	}

	/// <summary>
	/// The image that best fits the size: the smallest at least as large, else the largest.
	/// Null when the list is empty.
	/// </summary>
	public Image GetSuitableImageForSize(Size size)
	{
		return GetSuitableImageForSize(size, false);
	}

	/// <summary>
	/// Like GetSuitableImageForSize(Size); with inverted the colours are inverted (for icons on
	/// dark backgrounds).
	/// </summary>
	public Image GetSuitableImageForSize(Size size, bool inverted)
	{
		lock (syncRoot)
		{
			Entry entry = FindEntry(size);
			if (entry == null)
			{
				return null;
			}
			Image image = Load(entry);
			if (!inverted || image == null)
			{
				return image;
			}
			return entry.Inverted ??= image.MakeInvertedImage();
		}
	}

	/// <summary>
	/// The best image for the size at the resolution of the graphics (none: the screen's).
	/// </summary>
	public Image GetSuitableImageForSizeWithScale(Graphics graphics, Size size, bool inverted)
	{
		return GetSuitableImageForSize(graphics != null ? CommonUIUtils.GetSuitableImageSize(graphics, size) : size, inverted);
	}

	/// <summary>
	/// The best image for the size when drawn on the graphics (see GetSuitableImageForSizeWithScale).
	/// </summary>
	public Image GetSuitableImageForSize(Graphics graphics, Size size, bool inverted = false)
	{
		return GetSuitableImageForSizeWithScale(graphics, size, inverted);
	}

	/// <summary>
	/// The best image for the size (at the resolution of the graphics) with one colour replaced by
	/// another, as monochrome icons are tinted.
	/// </summary>
	public Image GetSuitableImageForSizeRecolored(Graphics graphics, Size size, Color from, Color to)
	{
		if (graphics != null)
		{
			size = CommonUIUtils.GetSuitableImageSize(graphics, size);
		}
		lock (syncRoot)
		{
			Entry entry = FindEntry(size);
			if (entry == null)
			{
				return null;
			}
			Image image = Load(entry);
			if (image == null || from.ToArgb() == to.ToArgb())
			{
				return image;
			}
			var key = (from.ToArgb(), to.ToArgb());
			if (!entry.Recolored.TryGetValue(key, out Image recolored))
			{
				recolored = CommonPaintUtils.RecolorImage(image, from, to);
				entry.Recolored[key] = recolored;
			}
			return recolored;
		}
	}

	/// <summary>
	/// A list of the same images with one colour replaced by another (kept and reused).
	/// </summary>
	public ImageList Recolored(Color from, Color to)
	{
		lock (syncRoot)
		{
			var key = (from.ToArgb(), to.ToArgb(), 0, 0);
			if (recoloredLists.TryGetValue(key, out ImageList list))
			{
				return list;
			}
			list = new ImageList();
			foreach (Entry entry in entries)
			{
				Entry source = entry;
				list.AddEntry(new Entry
				{
					Loader = () =>
					{
						Image image;
						lock (syncRoot)
						{
							image = Load(source);
						}
						return image == null ? null : CommonPaintUtils.RecolorImage(image, from, to);
					},
					Size = source.Size,
					SizeKnown = source.SizeKnown,
				});
			}
			recoloredLists[key] = list;
			return list;
		}
	}

	public void Dispose()
	{
		lock (syncRoot)
		{
			if (disposed)
			{
				return;
			}
			disposed = true;
			foreach (Entry entry in entries)
			{
				entry.Inverted?.Dispose();
				foreach (Image image in entry.Recolored.Values)
				{
					image.Dispose();
				}
				if (entry.Loader != null)
				{
					entry.Image?.Dispose();
				}
			}
			entries.Clear();
			foreach (ImageList list in recoloredLists.Values)
			{
				list.Dispose();
			}
			recoloredLists.Clear();
		}
	}

	private void AddEntry(Entry entry)
	{
		lock (syncRoot)
		{
			entries.Add(entry);
			sizesVerified = false;
		}
	}

	private Entry FindEntry(Size size)
	{
		if (entries.Count == 0)
		{
			return null;
		}
		if (!sizesVerified)
		{
			// Untagged images, and images tagged with a size another image already has, are
			// loaded once to learn their real sizes.
			var seen = new HashSet<Size>();
			foreach (Entry entry in entries)
			{
				if (!entry.SizeKnown || !seen.Add(entry.Size))
				{
					EnsureSize(entry);
				}
			}
			if (entries.GroupBy(e => e.Size).Any(g => g.Count() > 1))
			{
				foreach (Entry entry in entries)
				{
					EnsureSize(entry, true);
				}
			}
			sizesVerified = true;
		}

		int wanted = Math.Max(size.Width, size.Height);
		Entry best = null;
		foreach (Entry entry in entries.Where(e => e.SizeKnown))
		{
			int side = Math.Max(entry.Size.Width, entry.Size.Height);
			if (side >= wanted && (best == null || side < Math.Max(best.Size.Width, best.Size.Height)))
			{
				best = entry;
			}
		}
		return best ?? entries.Where(e => e.SizeKnown).OrderByDescending(e => e.Size.Width * e.Size.Height).FirstOrDefault();
	}

	private void EnsureSize(Entry entry, bool force = false)
	{
		if (entry.SizeKnown && !force)
		{
			return;
		}
		Image image = Load(entry);
		if (image != null)
		{
			entry.Size = image.Size;
			entry.SizeKnown = true;
		}
	}

	private static Image Load(Entry entry)
	{
		if (entry.Image == null && entry.Loader != null)
		{
			entry.Image = entry.Loader();
		}
		return entry.Image;
	}

	private static Size ToSize(ImageListSize size)
	{
		int side = Math.Max(0, (int)size);
		return new Size(side, side);
	}
}
