using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.UI.Controls.Folders;
using MailClient.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls
{
    /// <summary>
    /// Control for selecting contact folder.
    /// </summary>
    public class ComboSelectContactFolder : ComboSelectFolder
    {
        private controlContactFolders controlFolders;

        /// <summary>
        /// Gets or sets if read-only contact folders are shown. 
        /// Specifies whether address book folders and contact shortcut folders should be shown.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if address book and contact shortcut folders are shown; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAllItemFolders
        {
            get
            {
                return this.controlFolders.ShowAllItemFolders;
            }
            set
            {
                this.controlFolders.ShowAllItemFolders = value;
            }
        }

        /// <summary>
        /// Initializes a new combo folder select instance.
        /// </summary>
        public ComboSelectContactFolder() : base(new controlContactFolders())
        {
            // The base class keeps the same instance as controlFolders; it is cast here to reach
            // the contact-specific members.
            controlFolders = (controlContactFolders)(object)base.Control;
            controlFolders.ShowReadonlyFolders = true;
            folderType = FolderType.Contacts;
            // The image depends on the selected account, the scale and the back colour, so it is
            // rebuilt whenever any of these changes.
            setImage();
        }

        /// <summary>
        /// Is called when the culture is changed. 
        /// Allows controls to reload text strings for current culture.
        /// </summary>
        protected override void OnCultureChanged()
        {
            base.OnCultureChanged();
            // Folder names are reloaded from the tree so that localized folder names follow the
            // new culture.
            this.controlFolders.RefreshFolders();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.ScaleControl"/> event.
        /// </summary>
        /// <param name="factor">The <see cref="T:System.Drawing.SizeF"/> that represents the new scaling factor.</param>
        /// <param name="specified">A <see cref="T:System.Windows.Forms.BoundsSpecified"/> value that represents a bitwise combination of the <see cref="P:System.Windows.Forms.IScaleInfo.Bounds"/> and <see cref="P:System.Windows.Forms.IScaleInfo.FontSize"/> values. This value represents the members on which the scale operation is performed.</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            this.setImage();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.BackColorChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            this.setImage();
        }

        /// <summary>
        /// Occurs when the selected folder has changed.
        /// </summary>
        protected override void OnSelectedFolderChanged(EventArgs e)
        {
            base.OnSelectedFolderChanged(e);
            this.setImage();
        }

        private void setImage()
        {
            var account = SelectedFolder?.Account;
            // The account avatar is used only when the selected folder has a set account.
            // Otherwise, including when nothing is selected, a generic list image is used, chosen
            // to suit a dark or light background.
            if (account?.IsSet() == true)
            {
                this.image = AccountAvatarCache.GetAccountImage(SelectedFolder.Account, ScaleUtils.Scale(this, new Size(16, 16)));
            }
            else
            {
                this.image = MailClient.MultiResImageResources.DistributionList.GetSuitableImageForSize(
                    ScaleUtils.Scale(this, new Size(16, 16)), BackColor.IsDarkColor());
            }
        }
    }
}
