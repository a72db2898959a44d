namespace MailClient.Printing;

/// <summary>A print layout that is rendered as an HTML page.</summary>
public interface IBrowserPrintView
{
	/// <summary>Writes the page's body and its style sheet.</summary>
	void ComposePrintMessage(StreamWriter body, StreamWriter style);

	/// <summary>Whether the page is printed as plain text.</summary>
	bool PlainText();

	/// <summary>Whether links are printed as plain text.</summary>
	bool NoLinks();
}
