using MailClient.Emoticons.Emoticons;

namespace MailClient.UI.Controls;

/// <summary>
/// An emoticon was picked from the emoticon drop-down.
/// </summary>
public class EmoticonSelectedEventArgs : EventArgs
{
	public EmoticonSelectedEventArgs(Emoticon emoticon)
	{
		Emoticon = emoticon;
	}

	public Emoticon Emoticon { get; }
}
