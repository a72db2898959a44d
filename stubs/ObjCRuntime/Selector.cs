// Stand-in for macOS ObjCRuntime's Selector: a message name, interned to a handle as the Objective-C runtime does.
namespace ObjCRuntime;

public class Selector : IEquatable<Selector>
{
	private static readonly object sync = new object();
	private static readonly Dictionary<string, IntPtr> handles = new Dictionary<string, IntPtr>();
	private static readonly Dictionary<IntPtr, string> names = new Dictionary<IntPtr, string>();

	public Selector(string name)
	{
		Name = name;
		Handle = GetHandle(name);
	}

	public Selector(NativeHandle handle)
	{
		Handle = handle;
		Name = NameOf(handle) ?? string.Empty;
	}

	public string Name { get; }

	public NativeHandle Handle { get; }

	/// <summary>
	/// The same name always gives the same handle; handles start above the object handles of the
	/// stand-in registry so the two never meet.
	/// </summary>
	public static NativeHandle GetHandle(string name)
	{
		lock (sync)
		{
			if (!handles.TryGetValue(name, out var handle))
			{
				handle = new IntPtr(0x40000000L + handles.Count + 1);
				handles[name] = handle;
				names[handle] = name;
			}
			return handle;
		}
	}

	internal static string? NameOf(IntPtr handle)
	{
		lock (sync)
		{
			return names.TryGetValue(handle, out var name) ? name : null;
		}
	}

	public bool Equals(Selector? other) => other is not null && other.Name == Name;

	public override bool Equals(object? obj) => Equals(obj as Selector);

	public override int GetHashCode() => Name.GetHashCode();

	public static bool operator ==(Selector? left, Selector? right) => left is null ? right is null : left.Equals(right);

	public static bool operator !=(Selector? left, Selector? right) => !(left == right);

	public override string ToString() => Name;
}
