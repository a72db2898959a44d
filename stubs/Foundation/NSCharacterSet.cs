// Stand-in for macOS Foundation's NSCharacterSet: a set of characters given by a test.
namespace Foundation;

public class NSCharacterSet : NSObject
{
	private readonly Func<char, bool> contains;

	private NSCharacterSet(Func<char, bool> contains)
	{
		this.contains = contains;
	}

	/// <summary>
	/// Characters not allowed in file names: the path separators, the other characters Windows
	/// refuses and the control characters.
	/// </summary>
	public static NSCharacterSet Illegals { get; } = new NSCharacterSet(c => c < 32 || c == 127 || "/\\:*?\"<>|".IndexOf(c) >= 0);

	internal bool Contains(char c) => contains(c);
}
