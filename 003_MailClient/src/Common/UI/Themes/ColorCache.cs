namespace MailClient.Common.UI.Themes;

public class ColorCache
{
	public static ColorCache Shared { get; } = new ColorCache();

	internal void Invalidate()
	{
	}
}
