// Stand-in for macOS Foundation's NSUrlSessionConfiguration: the settings of a URL session.
namespace Foundation;

public class NSUrlSessionConfiguration : NSObject
{
	private NSUrlSessionConfiguration(bool ephemeral)
	{
		Ephemeral = ephemeral;
	}

	/// <summary>
	/// A configuration that keeps cookies, caches and credentials in memory only.
	/// </summary>
	public static NSUrlSessionConfiguration EphemeralSessionConfiguration => new NSUrlSessionConfiguration(true);

	internal bool Ephemeral { get; }
}
