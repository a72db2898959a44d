// Stand-in for macOS Foundation's NSDictionary: keys and values (both objects, keys compared by value), kept in insertion order.
namespace Foundation;

public class NSDictionary : NSObject
{
	private readonly List<NSObject> keys = new List<NSObject>();
	private readonly Dictionary<NSObject, NSObject?> values = new Dictionary<NSObject, NSObject?>();

	public NSDictionary()
	{
	}

	public NSDictionary(NSObject key, NSObject? value)
	{
		SetObject(key, value);
	}

	/// <summary>
	/// Reads a property list file; the dictionary stays empty when the file is missing or is not
	/// a dictionary.
	/// </summary>
	public NSDictionary(string fileName)
	{
		if (PropertyList.ReadFile(fileName) is NSDictionary read)
		{
			CopyFrom(read);
		}
	}

	/// <summary>
	/// The dictionary in a property list file, or null when the file is missing or not one.
	/// </summary>
	public static NSDictionary? FromFile(string path) => PropertyList.ReadFile(path) as NSDictionary;

	public NSObject? this[NSObject key] => ObjectForKey(key);

	public NSObject? this[NSString key] => ObjectForKey(key);

	public NSObject? this[string key] => ObjectForKey(new NSString(key));

	public nuint Count
	{
		get
		{
			lock (values)
			{
				return (nuint)keys.Count;
			}
		}
	}

	public NSObject[] Keys
	{
		get
		{
			lock (values)
			{
				return keys.ToArray();
			}
		}
	}

	public NSObject? ObjectForKey(NSObject key)
	{
		lock (values)
		{
			return key != null && values.TryGetValue(key, out var value) ? value : null;
		}
	}

	public bool TryGetValue(NSObject key, out NSObject? value)
	{
		value = ObjectForKey(key);
		return value != null;
	}

	public bool ContainsKey(NSObject key)
	{
		lock (values)
		{
			return key != null && values.ContainsKey(key);
		}
	}

	public NSObject MutableCopy()
	{
		var copy = new NSMutableDictionary();
		copy.CopyFrom(this);
		return copy;
	}

	public override NSObject? ValueForKey(NSString key) => ObjectForKey(key);

	internal List<KeyValuePair<NSObject, NSObject?>> Entries()
	{
		lock (values)
		{
			return keys.Select(k => new KeyValuePair<NSObject, NSObject?>(k, values[k])).ToList();
		}
	}

	internal void CopyFrom(NSDictionary other)
	{
		foreach (var entry in other.Entries())
		{
			SetObject(entry.Key, entry.Value);
		}
	}

	/// <summary>
	/// A null value removes the key.
	/// </summary>
	protected void SetObject(NSObject key, NSObject? value)
	{
		lock (values)
		{
			if (value == null)
			{
				if (values.Remove(key))
				{
					keys.Remove(key);
				}
			}
			else
			{
				if (!values.ContainsKey(key))
				{
					keys.Add(key);
				}
				values[key] = value;
			}
		}
	}

	public override bool Equals(object? obj) => obj is NSDictionary other && other.Entries().SequenceEqual(Entries());

	public override int GetHashCode() => (int)Count;
}
