// Stand-in for macOS Foundation's NSFileHandle: one end of a pipe or file, read as data.
namespace Foundation;

public class NSFileHandle : NSObject
{
	private Stream? stream;

	internal void Attach(Stream stream)
	{
		this.stream = stream;
	}

	/// <summary>
	/// Blocks until the writer closes its end.
	/// </summary>
	public NSData ReadDataToEndOfFile()
	{
		if (stream == null)
		{
			return new NSData(Array.Empty<byte>());
		}
		using var copy = new MemoryStream();
		stream.CopyTo(copy);
		return new NSData(copy.ToArray());
	}
}
