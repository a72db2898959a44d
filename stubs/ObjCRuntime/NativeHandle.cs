// Stand-in for macOS ObjCRuntime's NativeHandle: the pointer-sized id of a native object (here an id from the stand-in registry).
namespace ObjCRuntime;

/// <summary>
/// Equality, hashing and both conversions go by the wrapped pointer alone; ToString writes it in
/// lowercase hex, so handle 31 gives "0x1f".
/// </summary>
public readonly struct NativeHandle : IEquatable<NativeHandle>
{
	public static readonly NativeHandle Zero = default;

	private readonly IntPtr handle;

	public NativeHandle(IntPtr handle)
	{
		this.handle = handle;
	}

	public IntPtr Handle => handle;

	public static implicit operator IntPtr(NativeHandle value) => value.handle;

	public static implicit operator NativeHandle(IntPtr value) => new NativeHandle(value);

	public static explicit operator long(NativeHandle value) => value.handle.ToInt64();

	public static bool operator ==(NativeHandle left, NativeHandle right) => left.handle == right.handle;

	public static bool operator !=(NativeHandle left, NativeHandle right) => left.handle != right.handle;

	public bool Equals(NativeHandle other) => handle == other.handle;

	public override bool Equals(object? obj) => obj is NativeHandle other && Equals(other);

	public override int GetHashCode() => handle.GetHashCode();

	public override string ToString() => "0x" + handle.ToString("x");
}
