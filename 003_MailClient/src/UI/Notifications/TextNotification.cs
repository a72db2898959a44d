namespace MailClient.UI.Notifications;

/// <summary>
/// A plain message for the user: a title, the text and optional extra text shown after it.
/// </summary>
public class TextNotification
{
	public TextNotification(string title, string text, string additionalText = null)
	{
		Title = title;
		Text = text;
		AdditionalText = additionalText;
	}

	public string Title { get; }

	public string Text { get; }

	/// <summary>Shown right after <see cref="Text"/>, with no separator of its own; may be null.</summary>
	public string AdditionalText { get; }

	public override string ToString() => Title + ": " + Text;
}
