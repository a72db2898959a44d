namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// EventArgs class used when a user chooses a suggestion from the list of suggestions that were populated using the
/// SuggestionNeeded event.
/// </summary>
public class SuggestionChosenEventArgs : EventArgs
{
    /// <summary>
    /// Holds the suggestion picked from the list and whether Enter, Tab or a mouse click confirmed
    /// it; handlers may replace either.
    /// </summary>
    private Suggestion suggestion;
    private ConfirmationSource confirmationSource;

    #region Properties

    /// <summary>
    /// Gets or sets the suggestion selected by the user.
    /// </summary>
    public Suggestion Suggestion
    {
        get { return suggestion; }
        set { suggestion = value; }
    }

    /// <summary>
    /// Gets or sets the source of the confirmation (keyboard or mouse).
    /// </summary>
    public ConfirmationSource ConfirmationSource
    {
        get { return confirmationSource; }
        set { confirmationSource = value; }
    }

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="SuggestionChosenEventArgs"/> class.
    /// </summary>
    /// <param name="suggestion">The suggestion that the user chose.</param>
    /// <param name="confirmationSource">The source of the confirmation (keyboard or mouse).</param>
    public SuggestionChosenEventArgs(Suggestion suggestion, ConfirmationSource confirmationSource)
    {
        this.suggestion = suggestion;
        this.confirmationSource = confirmationSource;
    }
}
