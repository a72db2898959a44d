/*
 * A suggestion text box that can answer from a fixed list of strings. When no SuggestionNeeded
 * handler marks the request handled, it shows the items whose value contains the current text, and
 * choosing one replaces the text with it.
 */
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using System.ComponentModel;

namespace MailClient.UI.Controls.TextBox;

public class ControlTextSuggestionTextBox : ControlSuggestionTextBox<ControlTextSuggestionTextBox.TextSuggestion>
{
    private IEnumerable<TextSuggestion> suggestionSource;

    [DefaultValue(null)]
    public IEnumerable<TextSuggestion> SuggestionSource
    {
        get { return suggestionSource; }
        set { suggestionSource = value; }
    }

    public ControlTextSuggestionTextBox()
    {
    }

    protected override void CreateDataGrid()
    {
        base.CreateDataGrid();
        // With hover selection off, Enter and clicks act on the focused row instead of the row
        // under the mouse.
        dataGrid.HoverSelection = false;
    }

    protected override void OnSuggestionNeeded(SuggestionNeededEventArgs e)
    {
        base.OnSuggestionNeeded(e);

        // Handlers run first and can take over by setting Handled; a null or empty source leaves
        // the list as it is.
        if (e.Handled || suggestionSource?.Any() != true)
        {
            return;
        }

        // The filter is a case-sensitive substring match on the value's string, and the order
        // follows the source.
        SetSuggestions(suggestionSource.Where(s => s.Value.ToString()?.Contains(this.Text) ?? false).ToArray());
    }

    protected override void ChooseSuggestion(TextSuggestion suggestion, ConfirmationSource confirmationSource)
    {
        Text = suggestion.Caption;
    }

    public class TextSuggestion : Suggestion
    {
        /// <summary>
        /// Caption and value are the same string, with no detail and a score of 0.
        /// </summary>
        public TextSuggestion(string value) : base(value, null, value, 0)
        {
        }
    }
}
