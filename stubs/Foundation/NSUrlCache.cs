// Stand-in for macOS Foundation's NSUrlCache: the process-wide cache of URL responses, kept in memory.
namespace Foundation;

public class NSUrlCache : NSObject
{
	private readonly Dictionary<string, NSCachedUrlResponse> responses = new Dictionary<string, NSCachedUrlResponse>();

	private NSUrlCache(nuint memoryCapacity, nuint diskCapacity)
	{
		MemoryCapacity = memoryCapacity;
		DiskCapacity = diskCapacity;
	}

	/// <summary>
	/// The shared cache, with the capacities Foundation gives it (512 KB of memory, 10 MB of disk).
	/// </summary>
	public static NSUrlCache SharedCache { get; } = new NSUrlCache(512 * 1024, 10 * 1024 * 1024);

	public nuint MemoryCapacity { get; }

	public nuint DiskCapacity { get; }

	public nuint CurrentMemoryUsage
	{
		get
		{
			lock (responses)
			{
				return (nuint)responses.Values.Sum(r => (long)r.Data.ToArray().Length);
			}
		}
	}

	/// <summary>
	/// Nothing is written to disk.
	/// </summary>
	public nuint CurrentDiskUsage => 0;

	public void RemoveAllCachedResponses()
	{
		lock (responses)
		{
			responses.Clear();
		}
	}
}
