using MailClient.Filters.Sieve;

namespace MailClient.UI.Forms;

/// <summary>
/// A rule action that puts a text in front of or after the subject of a message.
/// </summary>
public class ChangeSubjectAction : ISieveAction
{
	public ChangeSubjectAction(SubjectChangeType change, string text)
	{
		Change = change;
		Text = text;
	}

	/// <summary>Whether the text goes in front of the subject or after it.</summary>
	public SubjectChangeType Change { get; }

	public string Text { get; }

	/// <summary>
	/// The Sieve command of the action: the subject is rewritten with the "editheader" extension
	/// (RFC 5293), which deletes the Subject field and adds the changed one.
	/// </summary>
	public string Command => "editheader";
}
