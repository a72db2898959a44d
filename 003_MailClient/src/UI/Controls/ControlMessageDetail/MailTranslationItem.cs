namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// The limits of the messages that are offered for translation.
/// </summary>
public static class MailTranslationItem
{
	/// <summary>The longest body (in characters of HTML) that is offered for translation.</summary>
	public const int MaximumLength = 100_000;
}
