using System.Globalization;
using System.Resources;

namespace MailClient.Protocols.Gdata;

/// <summary>The localizable texts of this part of the program.</summary>
public static class Gdata_base
{
	private static ResourceManager? resourceManager;

	public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("MailClient.src.Protocols.Gdata.Gdata_base", typeof(Gdata_base).Assembly);

	public static CultureInfo? Culture { get; set; }

	public static string VisibilityDefault => ResourceManager.GetString("VisibilityDefault", Culture) ?? "VisibilityDefault";

	public static string VisibilityPrivate => ResourceManager.GetString("VisibilityPrivate", Culture) ?? "VisibilityPrivate";

	public static string VisibilityPublic => ResourceManager.GetString("VisibilityPublic", Culture) ?? "VisibilityPublic";
}
