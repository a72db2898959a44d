/*
 * Hands out each glyph stored in this assembly's resources as an image list, built once per name
 * and cached for the life of the process. The resource manager is made on first use, and each list
 * only keeps a loader, so a picture is read from the resources the first time an image is asked of
 * its list.
 */
using System.Drawing;
using System.Resources;
using MailClient.Common.UI.ImageList;

namespace MailClient.Common.UI;

/// <summary>
/// The small glyphs of the common controls (arrows, check boxes, cross, tick...), each as an image
/// list.
/// </summary>
public static class ImageResources
{
	/// <summary>
	/// Keyed by resource name; every caller gets the same list, so disposing it empties it for all
	/// of them.
	/// </summary>
	private static readonly Dictionary<string, ImageList.ImageList> lists = new Dictionary<string, ImageList.ImageList>();
	private static ResourceManager? resourceManager;

	private static ResourceManager ResourceManager =>
		resourceManager ??= new ResourceManager("MailClient.Common.UI.ImageResources", typeof(ImageResources).Assembly);

	public static ImageList.ImageList ArrowDown => Get(nameof(ArrowDown));

	public static ImageList.ImageList ArrowLeft => Get(nameof(ArrowLeft));

	public static ImageList.ImageList ArrowLeftGray => Get(nameof(ArrowLeftGray));

	public static ImageList.ImageList ArrowRight => Get(nameof(ArrowRight));

	public static ImageList.ImageList ArrowRightGray => Get(nameof(ArrowRightGray));

	public static ImageList.ImageList CheckChecked => Get(nameof(CheckChecked));

	public static ImageList.ImageList CheckUndetermined => Get(nameof(CheckUndetermined));

	public static ImageList.ImageList CheckUnchecked => Get(nameof(CheckUnchecked));

	public static ImageList.ImageList Close => Get(nameof(Close));

	public static ImageList.ImageList Cross => Get(nameof(Cross));

	public static ImageList.ImageList CrossGray => Get(nameof(CrossGray));

	public static ImageList.ImageList Dots => Get(nameof(Dots));

	public static ImageList.ImageList Filter => Get(nameof(Filter));

	public static ImageList.ImageList Folder => Get(nameof(Folder));

	public static ImageList.ImageList Tick => Get(nameof(Tick));

	private static ImageList.ImageList Get(string name)
	{
		lock (lists)
		{
			if (!lists.TryGetValue(name, out ImageList.ImageList list))
			{
				list = new ImageList.ImageList();
				// The property name passed in is the resource key, so a renamed property must keep
				// a matching resource.
				list.AddImage(() => (Image)ResourceManager.GetObject(name)!, ImageListSize.Size16);
				lists[name] = list;
			}
			return list;
		}
	}
}
