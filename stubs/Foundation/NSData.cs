// Stand-in for macOS Foundation's NSData: an immutable byte buffer.
namespace Foundation;

public class NSData : NSObject
{
	private readonly byte[] bytes;

	public NSData(byte[] bytes)
	{
		this.bytes = bytes ?? Array.Empty<byte>();
	}

	public static NSData FromArray(byte[] buffer) => new NSData((byte[])buffer.Clone());

	/// <summary>
	/// Reads the stream from its current position to its end; null when the stream cannot be read.
	/// </summary>
	public static NSData? FromStream(Stream stream)
	{
		if (stream == null || !stream.CanRead)
		{
			return null;
		}
		using var copy = new MemoryStream();
		stream.CopyTo(copy);
		return new NSData(copy.ToArray());
	}

	public byte[] ToArray() => (byte[])bytes.Clone();

	public override bool Equals(object? obj) => obj is NSData other && other.bytes.SequenceEqual(bytes);

	public override int GetHashCode() => bytes.Length;
}
