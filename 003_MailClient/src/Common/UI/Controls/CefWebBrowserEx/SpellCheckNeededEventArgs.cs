namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// The document changed in a way that needs the spelling checked again.
/// </summary>
public class SpellCheckNeededEventArgs : EventArgs
{
}
