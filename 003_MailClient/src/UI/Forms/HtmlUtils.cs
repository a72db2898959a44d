namespace MailClient.UI.Forms;

/// <summary>
/// Helpers for HTML put into the editor.
/// </summary>
public static class HtmlUtils
{
	/// <summary>A new id for an element: a letter followed by random hex digits.</summary>
	public static string GetRandomTagId()
	{
		return "id" + Guid.NewGuid().ToString("N").Substring(0, 12);
	}
}
