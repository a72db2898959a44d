namespace MailClient.UI.Forms;

/// <summary>
/// A schema validation error as the error list shows it: its place in the file (row and column)
/// and its message translated into the user's language; the untranslated message stays on the
/// base error (copied with its place by Ctrl+C).
/// </summary>
public class LocalizedXmlValidationError : XmlValidationError
{
	public LocalizedXmlValidationError(string message, int line, int column, string translatedMessage)
		: base(message, line, column)
	{
		TranslatedMessage = translatedMessage;
	}

	public int Row => Line;

	public int Col => Column;

	public string TranslatedMessage { get; }
}
