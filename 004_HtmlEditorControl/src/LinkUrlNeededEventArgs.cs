/*
 * Event data carrying a link URL that handlers can read and replace through Url.
 */
using System;

namespace HtmlEditorControl
{
    public class LinkUrlNeededEventArgs : EventArgs
    {
        private string url;

        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        public LinkUrlNeededEventArgs(string url)
        {
            this.url = url;
        }
    }
}
