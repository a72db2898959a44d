// Stand-in for macOS Foundation's NSArray: an ordered list of objects.
using ObjCRuntime;

namespace Foundation;

public class NSArray : NSObject
{
	protected readonly List<NSObject?> items;

	public NSArray()
	{
		items = new List<NSObject?>();
	}

	internal NSArray(IEnumerable<NSObject?> items)
	{
		this.items = new List<NSObject?>(items);
	}

	public static NSArray FromNSObjects(params NSObject?[] items) => new NSArray(items);

	public nuint Count
	{
		get
		{
			lock (items)
			{
				return (nuint)items.Count;
			}
		}
	}

	/// <summary>
	/// The item as T, or null when it is of another type.
	/// </summary>
	public T? GetItem<T>(nuint index) where T : NSObject
	{
		lock (items)
		{
			return items[checked((int)index)] as T;
		}
	}

	/// <summary>
	/// The handle of the item, as the native accessor answers.
	/// </summary>
	public NativeHandle ValueAt(nuint index)
	{
		lock (items)
		{
			return items[checked((int)index)]?.Handle ?? NativeHandle.Zero;
		}
	}

	internal List<NSObject?> Snapshot()
	{
		lock (items)
		{
			return new List<NSObject?>(items);
		}
	}

	public override bool Equals(object? obj) => obj is NSArray other && other.Snapshot().SequenceEqual(Snapshot());

	public override int GetHashCode() => (int)Count;
}
