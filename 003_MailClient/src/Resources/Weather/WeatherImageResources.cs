/*
 * Hands out one shared ImageList per weather image name, built on first request. Each property
 * passes its own name to Get, which looks it up in a dictionary under a lock. When the name is
 * absent, Get creates a list and adds a loader that reads the embedded image of that same name.
 */
using System.Drawing;
using System.Resources;
using MailClient.Common.UI.ImageList;

namespace MailClient.Resources.Weather;

/// <summary>
/// The weather icons of the calendar, each as an image list.
/// </summary>
public static class WeatherImageResources
{
	private static readonly Dictionary<string, ImageList> lists = new Dictionary<string, ImageList>();
	private static ResourceManager? resourceManager;

	private static ResourceManager ResourceManager =>
		resourceManager ??= new ResourceManager("MailClient.Resources.Weather.WeatherImageResources", typeof(WeatherImageResources).Assembly);

	public static ImageList Clouds => Get(nameof(Clouds));

	public static ImageList CloudsMore => Get(nameof(CloudsMore));

	public static ImageList Fog => Get(nameof(Fog));

	public static ImageList Moon => Get(nameof(Moon));

	public static ImageList MoonClouds => Get(nameof(MoonClouds));

	public static ImageList MoonFog => Get(nameof(MoonFog));

	public static ImageList Rain => Get(nameof(Rain));

	public static ImageList Snow => Get(nameof(Snow));

	public static ImageList Storm => Get(nameof(Storm));

	public static ImageList Sun => Get(nameof(Sun));

	public static ImageList SunClouds => Get(nameof(SunClouds));

	private static ImageList Get(string name)
	{
		// The lock makes lookup and insertion one step, so concurrent first requests for a name
		// share one list.
		lock (lists)
		{
			if (!lists.TryGetValue(name, out ImageList list))
			{
				list = new ImageList();
				// GetObject runs only when ImageList calls the delegate. A missing resource still
				// yields null, despite the ! operator.
				list.AddImage(() => (Image)ResourceManager.GetObject(name)!, ImageListSize.Size32);
				lists[name] = list;
			}
			return list;
		}
	}
}
