// Stand-in for macOS Foundation's NSSet<T>: an unordered set of distinct objects of one type.
namespace Foundation;

public class NSSet<T> : NSObject where T : NSObject
{
	private readonly List<T> items = new List<T>();

	public NSSet(params T[] objs)
	{
		foreach (var item in objs)
		{
			if (item != null && !items.Contains(item))
			{
				items.Add(item);
			}
		}
	}

	public T[] ToArray() => items.ToArray();
}
