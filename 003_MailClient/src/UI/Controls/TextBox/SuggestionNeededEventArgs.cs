namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// EventArgs class used when a suggestion listing is requested for a given text box.
/// </summary>
public class SuggestionNeededEventArgs : EventArgs
{
	/// <summary>
	/// Holds the text box text at the moment suggestions are requested.
	/// </summary>
	private string text;
	/// <summary>
	/// A handler sets this to stop a derived box from filling the list itself, as
	/// ControlTextSuggestionTextBox does.
	/// </summary>
	private bool handled;

	#region Properties

	/// <summary>
	/// Gets or sets the text that will be used to populate the suggestions.
	/// </summary>
	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	/// <summary>
	/// Gets or sets if the suggestios were handled by the event handler
	/// </summary>
	public bool Handled
	{
		get { return handled; }
		set { handled = value; }
	}

	#endregion
	
	/// <summary>
	/// Initializes a new instance of the <see cref="SuggestionNeededEventArgs"/> class.
	/// </summary>
	/// <param name="text">The text that will be used to populate the suggestions.</param>
	public SuggestionNeededEventArgs(string text)
	{
		this.text = text;
	}
}
