namespace MailClient.Common.UI.Controls;

/// <summary>
/// Label for a form field: its text always ends with a colon.
/// </summary>
public class LabelWithColon : LabelEx
{
	public override string Text
	{
		get => base.Text;
		set => base.Text = AppendColon(value);
	}

	private static string AppendColon(string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;
		string trimmed = text.TrimEnd();
		// Texts that already end with a colon (also the full-width one) are kept as they are.
		if (trimmed.EndsWith(":") || trimmed.EndsWith("\uFF1A"))
			return text;
		return trimmed + ":";
	}
}
