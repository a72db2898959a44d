/*
 * Defines the event-argument types that the HTML editor raises for inserting an emoticon, adding a
 * word to the dictionary, asking for spelling suggestions and opening the toolbar edit menu. It
 * also holds two small helpers, one for toolbar button visibility and one for the translate item
 * of the context menu.
 */
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using ToolStripItem = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem;

namespace MailClient.UI.Controls;

public partial class ControlHtmlEditor : UserControl, IRoundedCornersControl, IInputControl
{
    public class EmoticonInsertEventArgs : EventArgs
    {
        private string insertText = string.Empty;

        private MailClient.Emoticons.Emoticons.Emoticon _emoticon;

        /// <summary>
        /// text, ktory chceme vlozit
        /// </summary>
        public string InsertText
        {
            get => insertText;
            set => insertText = value;
        }

        /// <summary>
        /// Vkladany emotikon
        /// </summary>
        public MailClient.Emoticons.Emoticons.Emoticon Emoticon => _emoticon;

        public EmoticonInsertEventArgs(MailClient.Emoticons.Emoticons.Emoticon emoticon)
        {
            _emoticon = emoticon;

            // The text to insert is the HTML-escaped form of the emoticon's first string
            // representation, so the emoticon must have at least one representation; a handler may
            // replace this text through InsertText.
            insertText = HtmlConversion.HtmlConversion.HtmlEscape(emoticon.StringRepresentations[0]);
        }
    }

    public class HtmlControlAddToDictionaryEventArgs : EventArgs
    {
        public readonly string Word;

        public HtmlControlAddToDictionaryEventArgs(string word)
        {
            Word = word;
        }
    }

    public class HtmlControlSuggestionsCheckEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as an empty array, so a handler that supplies no suggestions leaves an empty list
        /// rather than null.
        /// </summary>
        private string[] suggestions = Array.Empty<string>();
        private bool wordInDictionary;

        public readonly string Word;

        public string[] Suggestions
        {
            get => suggestions;
            set => suggestions = value;
        }

        public bool WordInDictionary
        {
            get => wordInDictionary;
            set => wordInDictionary = value;
        }

        public bool IsCustomWord { get; set; }

        public HtmlControlSuggestionsCheckEventArgs(string word)
        {
            Word = word;
        }
    }

    public class ToolBarEditContextMenuOpeningEventArgs : EventArgs
    {
        public ToolStripItem ToolStripItem { get; }

        /// <summary>
        /// Defaults to true, so the remove button stays enabled unless a handler clears this flag.
        /// </summary>
        public bool RemoveButtonEnabled { get; set; } = true;

        public ToolBarEditContextMenuOpeningEventArgs(ToolStripItem item)
        {
            ToolStripItem = item;
        }
    }

    internal static void SetToolStripButtonVisible(ControlToolStripButton stripButton, bool visible)
    {
        // Passing false does not hide the button: it sets the visibility back to Default, while
        // true pins it to Always.
        stripButton.Visibility = (visible ? ToolStripItemVisibility.Always : ToolStripItemVisibility.Default);
    }

    private void SetEnabledStateOfTheTranslateSuggestedEditWordMenu(string text)
    {
        // The translate item is enabled only when the text holds at least one non-whitespace
        // character; null and empty text disable it.
        menuItem_Context_Translate.Enabled = !text.IsNullOrEmptyOrWhitespace();
    }
}
