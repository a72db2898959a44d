namespace MailClient.UI.Forms;

/// <summary>
/// An error found while an XML file (settings to import) was checked against its schema.
/// </summary>
public class XmlValidationError
{
	public XmlValidationError(string message, int line, int column)
	{
		Message = message;
		Line = line;
		Column = column;
	}

	public string Message { get; }

	public int Line { get; }

	public int Column { get; }

	/// <summary>The message with its place in the file: "(12, 5): message".</summary>
	public string MessageWithCoords => $"({Line}, {Column}): {Message}";
}
