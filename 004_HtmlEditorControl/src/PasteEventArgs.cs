/*
 * Event data for a paste, holding HTML that starts as an empty string.
 */
using System;

namespace HtmlEditorControl
{
    public class PasteEventArgs : EventArgs
    {
        public virtual string PasteHtml
        {
            get { return pasteText; }
            set { pasteText = value; }
        }
        private string pasteText = string.Empty;
    }
}
