/*
 * Declares nested types of the message detail control: an enum that chooses between HTML and
 * plain-text formatting, and two delegate signatures, one taking a collection of mail addresses
 * and one returning a sequence of strings.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Web;
using System.Windows.Forms;
using MacBridge.Dock;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Settings;
using MailClient.Settings.Client;
using MailClient.Storage.Views;
using MailClient.UI.Mail;
using MailClient.UI.Security;
using MailClient.Utils;
using MailClient.Categories;
using MailClient.UI.Categories;
using MailClient.Attachments;
using MailClient.Common.UI.Controls;
using Xilium.CefGlue.WindowsForms;

namespace MailClient.UI.Controls.ControlMessageDetail
{
    public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
    {
        #region messageformattype enum

        public enum MessageFormatType
        {
            HTML,
            PlainText
        }

        #endregion

        #region private void performAllMailAddresses delegate

        /// <summary>
        /// Private, so only code inside this control can declare or invoke callbacks of this shape;
        /// the whole address collection is passed in one call.
        /// </summary>
        private delegate void PerformAllMailAddressesDelegate(ICollection<MailAddress> addresses);

        #endregion

        #region protected ScriptActionDelegate

        /// <summary>
        /// Protected, so derived controls can supply or call these as well; the callback takes no
        /// input.
        /// </summary>
        protected delegate IEnumerable<string> ScriptActionDelegate();

        #endregion
    }
}
