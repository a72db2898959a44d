// Stand-in for macOS Foundation's NSBackgroundActivityResult: how a run of background work ended.
namespace Foundation;

public enum NSBackgroundActivityResult : long
{
	Finished = 1,
	Deferred = 2,
}
