using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.UI.Controls;

namespace MailClient.UI.Forms
{
    public partial class formContact
    {
        /// <summary>
        /// Set to false when a row is removed, so that the next layout pass works the minimum
        /// size of the form out again.
        /// </summary>
        private bool minimumSizeFixed;

        /// <summary>
        /// The purposes an e-mail row can take: the string Tags of the e-mail menu's items.
        /// </summary>
        private IEnumerable<string> EmailPurposes
        {
            get
            {
                List<string> result = new List<string>();
                foreach (ToolStripItem item in toolStripMenuItem_Email.DropDownItems)
                {
                    if (item.Tag is string tag)
                        result.Add(tag);
                }
                return result;
            }
        }

        /// <summary>
        /// An e-mail row can be removed only while more than one is left, so the last one always
        /// stays.
        /// </summary>
        private void UpdateRemovableControls()
        {
            foreach (var emailControls in emailEditControls)
            {
                if (!emailControls.EmailTextBox.IsDisposed && emailControls.EmailTextBox.Parent is ControlWithRemoveButton c)
                    c.AllowRemove = emailEditControls.Count > 1;
            }
        }
    }
}
