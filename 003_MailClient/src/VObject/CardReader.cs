namespace MailClient.VObject;

/// <summary>Reads the vCards of a .vcf stream one after another.</summary>
public sealed class CardReader : IDisposable
{
	private readonly StreamReader streamReader;
	private readonly ContentLineReader reader;

	public CardReader(Stream stream)
	{
		streamReader = new StreamReader(stream, Mail.CharsetEncoding.GetEncoding(stream, true));
		reader = new ContentLineReader(streamReader);
	}

	public bool EndOfStream => reader.EndOfStream;

	/// <summary>Reads the next card into <paramref name="card"/>, replacing what it held.</summary>
	/// <exception cref="FormatException">The next card is broken.</exception>
	public void LoadCard(Card card) => Component.Load(reader, card);

	public void Dispose() => streamReader.Dispose();
}
