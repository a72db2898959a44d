// Stand-in for macOS WebKit's WebPreferences: the settings of web views, with WebKit's defaults.
using Foundation;

namespace WebKit;

public class WebPreferences : NSObject
{
	/// <summary>
	/// Changes live only in memory here; WebKit's standard preferences also save themselves to the
	/// user defaults.
	/// </summary>
	public static WebPreferences StandardPreferences { get; } = new WebPreferences();

	public string StandardFontFamily { get; set; } = "Times";

	public string FixedFontFamily { get; set; } = "Courier";

	public string SerifFontFamily { get; set; } = "Times";

	public string SansSerifFontFamily { get; set; } = "Helvetica";

	public string CursiveFontFamily { get; set; } = "Apple Chancery";

	public string FantasyFontFamily { get; set; } = "Papyrus";

	public int DefaultFontSize { get; set; } = 16;

	public int DefaultFixedFontSize { get; set; } = 13;

	public int MinimumFontSize { get; set; } = 0;

	public int MinimumLogicalFontSize { get; set; } = 9;

	public string DefaultTextEncodingName { get; set; } = "ISO-8859-1";

	public bool TabsToLinks { get; set; }

	public bool UsesPageCache { get; set; } = true;

	[Export("editableLinkBehavior")]
	public WebKitEditableLinkBehavior EditableLinkBehavior { get; set; }
}
