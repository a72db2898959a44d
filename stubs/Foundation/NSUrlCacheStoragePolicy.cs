// Stand-in for macOS Foundation's NSUrlCacheStoragePolicy: whether a response may be cached.
namespace Foundation;

public enum NSUrlCacheStoragePolicy : ulong
{
	Allowed = 0,
	AllowedInMemoryOnly = 1,
	NotAllowed = 2,
}
