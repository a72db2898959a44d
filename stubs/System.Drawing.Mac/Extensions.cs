// Stand-in for the Mac edition of System.Drawing's System.Drawing.Mac.Extensions: its drawing caches.
namespace System.Drawing.Mac;

public static class Extensions
{
	/// <summary>
	/// Drops the drawing caches (the Cocoa images and fonts made for System.Drawing's). This
	/// stand-in keeps no table of them (see ImageExtensions): what it made is released once no
	/// longer used, and a full collection releases it now.
	/// </summary>
	public static void ClearCaches()
	{
		GC.Collect();
		GC.WaitForPendingFinalizers();
	}
}
