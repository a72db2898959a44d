namespace MailClient.VObject;

/// <summary>Reads the vNotes of a text one after another.</summary>
public sealed class NoteReader : IDisposable
{
	private readonly TextReader textReader;
	private readonly ContentLineReader reader;

	public NoteReader(TextReader textReader)
	{
		this.textReader = textReader;
		reader = new ContentLineReader(textReader);
	}

	public bool EndOfStream => reader.EndOfStream;

	/// <summary>Reads the next note into <paramref name="note"/>, replacing what it held.</summary>
	/// <exception cref="FormatException">The next note is broken; <see cref="Recover"/> then skips to the one after it.</exception>
	public void LoadNote(Note note) => Component.Load(reader, note);

	/// <summary>Skips the rest of a broken note.</summary>
	public void Recover() => reader.SkipTo("END:VNOTE");

	public void Dispose() => textReader.Dispose();
}
