using System.Text;

namespace MailClient.Utils;

/// <summary>
/// Passes what is written on to a protocol log (when there is one) and keeps the last lines of it
/// in a tail.
/// </summary>
public class TextWriterTailProxy : TextWriter
{
	private readonly TextWriter? writer;
	private readonly Tail tail;
	private readonly StringBuilder line = new StringBuilder();

	public TextWriterTailProxy(TextWriter? writer, Tail tail)
	{
		this.writer = writer;
		this.tail = tail;
	}

	public override Encoding Encoding => writer?.Encoding ?? Encoding.UTF8;

	public override void Write(char value)
	{
		writer?.Write(value);
		lock (line)
		{
			if (value == '\n')
			{
				tail.Add(line.ToString().TrimEnd('\r'));
				line.Clear();
			}
			else
			{
				line.Append(value);
			}
		}
	}

	public override void Flush()
	{
		writer?.Flush();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			lock (line)
			{
				if (line.Length > 0)
				{
					tail.Add(line.ToString());
					line.Clear();
				}
			}
			writer?.Dispose();
		}
		base.Dispose(disposing);
	}
}
