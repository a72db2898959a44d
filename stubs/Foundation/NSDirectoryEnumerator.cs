// Stand-in for macOS Foundation's NSDirectoryEnumerator: walks the paths under a folder.
namespace Foundation;

public class NSDirectoryEnumerator : NSObject
{
	private readonly IEnumerator<string> paths;

	internal NSDirectoryEnumerator(IEnumerable<string> paths)
	{
		this.paths = paths.GetEnumerator();
	}

	/// <summary>
	/// The next path, relative to the folder, or null at the end.
	/// </summary>
	public NSObject? NextObject() => paths.MoveNext() ? new NSString(paths.Current) : null;
}
