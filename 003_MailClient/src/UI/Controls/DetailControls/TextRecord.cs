namespace MailClient.UI.Controls.DetailControls;

/// <summary>
/// A line of a text balloon: a caption and its text.
/// </summary>
public class TextRecord : ControlBalloonTextDetail.TextRecord
{
	public TextRecord(string key, string text) : base(key, text)
	{
	}
}
