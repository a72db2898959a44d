/*
 * Paste request data through which a handler chooses how the editor pastes; Mode starts as System
 * and PreferredPasteFormat as None.
 */
namespace HtmlEditorControl
{
    public class PasteNeededEventArgs : PasteEventArgs
    {
        private PasteMode mode;
        private PasteFormat preferredPasteFormat;

        public PasteNeededEventArgs()
        {
            mode = PasteMode.System;
        }

        public PasteMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public PasteFormat PreferredPasteFormat
        {
            get { return preferredPasteFormat; }
            set { preferredPasteFormat = value; }
        }

        public override string PasteHtml
        {
            get { return base.PasteHtml; }
            set
            {
                // Supplying HTML switches Mode to User, so set PasteHtml before Mode if a
                // different Mode is wanted; set the other way round, Mode is overwritten.
                mode = PasteMode.User;
                base.PasteHtml = value;
            }
        }
    }
}
