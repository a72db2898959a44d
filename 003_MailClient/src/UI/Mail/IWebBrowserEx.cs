namespace MailClient.UI.Mail;

/// <summary>
/// The part of a web browser that mail CSS is written into.
/// </summary>
public interface IWebBrowserEx
{
	/// <summary>
	/// Inserts a style element; an element with the same id is replaced.
	/// </summary>
	void InsertStyle(string css, string id);

	/// <summary>
	/// Inserts a new style element, also when one with that id exists.
	/// </summary>
	void InsertNewStyle(string css, string? id);
}
