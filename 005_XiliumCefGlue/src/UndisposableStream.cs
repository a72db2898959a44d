using System.IO;

namespace Xilium.CefGlue;

/// <summary>
/// Passes every call on to the wrapped stream, except that closing or disposing it leaves the
/// wrapped stream open, so a handler cannot close the buffer it is given to write into.
/// </summary>
public class UndisposableStream : Stream
{
	private readonly Stream inner;

	public UndisposableStream(Stream inner)
	{
		this.inner = inner;
	}

	public override bool CanRead => inner.CanRead;
	public override bool CanSeek => inner.CanSeek;
	public override bool CanWrite => inner.CanWrite;
	public override long Length => inner.Length;

	public override long Position
	{
		get => inner.Position;
		set => inner.Position = value;
	}

	public override void Flush() => inner.Flush();
	public override int Read(byte[] buffer, int offset, int count) => inner.Read(buffer, offset, count);
	public override long Seek(long offset, SeekOrigin origin) => inner.Seek(offset, origin);
	public override void SetLength(long value) => inner.SetLength(value);
	public override void Write(byte[] buffer, int offset, int count) => inner.Write(buffer, offset, count);

	protected override void Dispose(bool disposing)
	{
		// The wrapped stream stays open; its owner disposes it.
	}
}
