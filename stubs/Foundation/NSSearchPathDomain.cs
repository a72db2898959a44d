// Stand-in for macOS Foundation's NSSearchPathDomain: whose folders NSFileManager finds.
namespace Foundation;

[Flags]
public enum NSSearchPathDomain : ulong
{
	User = 1,
}
