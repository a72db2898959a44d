namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// The names of the script functions of the message page that the control calls.
/// </summary>
public static class WebViewScript
{
	/// <summary>Expands a collapsed message of a conversation.</summary>
	public const string expandMessage = nameof(expandMessage);
}
