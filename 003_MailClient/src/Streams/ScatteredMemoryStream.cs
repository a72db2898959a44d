namespace MailClient.Streams;

/// <summary>A stream kept in memory, that can be read again through independent streams over its data.</summary>
public class ScatteredMemoryStream : MemoryStream
{
	public ScatteredMemoryStream()
	{
	}

	public ScatteredMemoryStream(int capacity)
		: base(capacity)
	{
	}

	/// <summary>A stream holding a copy of <paramref name="data"/>, positioned at its start.</summary>
	public ScatteredMemoryStream(byte[] data)
	{
		base.Write(data, 0, data.Length);
		Position = 0;
	}

	public void Write(ReadOnlySpan<byte> data)
	{
		var buffer = data.ToArray();
		Write(buffer, 0, buffer.Length);
	}

	/// <summary>A new read-only stream over the data written so far, from its start.</summary>
	public Stream CreateNewStream() => new MemoryStream(GetBuffer(), 0, (int)Length, false);
}
