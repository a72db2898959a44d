// Stand-in for macOS Foundation's NSNull: the one object that stands for null in collections and script values.
namespace Foundation;

public sealed class NSNull : NSObject
{
	public static readonly NSNull Null = new NSNull();

	private NSNull()
	{
	}
}
