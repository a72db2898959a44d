using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Themes;
using MailClient.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls
{
    /// <summary>
    /// Control for selecting folder.
    /// </summary>
    [DefaultEvent("SelectedFolderChanged")]
    public class ComboSelectFolder : ComboBoxControl
    {
        private MailClient.UI.Controls.Folders.controlFolders controlFolders;
        private Folder selectedFolder;
        /// <summary>
        /// The image shown when no folder is selected.
        /// </summary>
        protected Image image;
        /// <summary>
        /// Specifies what type of folders should be shown.
        /// </summary>
        protected FolderType folderType;
        /// <summary>
        /// Guards against closing the drop-down while ShowDropDown pushes the current selection
        /// into the tree, which raises FolderSelect.
        /// </summary>
        private bool settingFolder;

        /// <summary>
        /// Gets or sets the folder selected.
        /// </summary>
        /// <value>
        /// The folder selected.
        /// </value>
        public Folder SelectedFolder
        {
            get
            {
                return selectedFolder;
            }
            // Setting the property always raises SelectedFolderChanged, even when the same folder
            // is assigned again.
            set
            {
                selectedFolder = value;
                UpdateFolderDisplayName();
                OnSelectedFolderChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs before the item is drawn. When this event is handled, you can draw custom content over the control. If no handler is added, we proceed with automatic drawing.
        /// </summary>
        public event EventHandler<ComboBoxControl.ComboBoxOwnerDrawEventArgs> OwnerDraw;

        /// <summary>
        /// Gets the folder display name.
        /// </summary>
        /// <value>
        /// The folder display name.
        /// </value>
        [Browsable(false)]
        public string FolderDisplayName
        {
            get
            {
                return this.folderDisplayName;
            }
        }

        /// <summary>
        /// Occurs when the selected folder has changed.
        /// </summary>
        public event EventHandler<EventArgs> SelectedFolderChanged;

        /// <summary>
        /// Raises the <see cref="SelectedFolderChanged"/> event.
        /// </summary>
        protected virtual void OnSelectedFolderChanged(EventArgs e)
        {
            if (SelectedFolderChanged != null)
            {
                SelectedFolderChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts empty so the paint code can draw before any folder is chosen; it is reset to an
        /// empty string whenever the selection is cleared.
        /// </summary>
        private string folderDisplayName = string.Empty;

        /// <summary>
        /// Initializes controlFolder.
        /// </summary>
        /// <param name="control">The control folder panel.</param>
        public ComboSelectFolder(controlFolders control) : base(control)
        {
            controlFolders = control;
            base.Control.BackColor = SystemColors.Window;
            base.Control.Location = new Point(0, 0);
            base.Control.Size = new Size(300, 400);
            base.Control.Margin = new Padding(0, 0, 0, 0);
            controlFolders.ShowCheckboxes = false;
            controlFolders.ComboBoxMode = true;
            controlFolders.AllowDragDrop = false;
            controlFolders.SelectableAccountFolders = true;
            controlFolders.FolderSelect += this.controlFolders_FolderSelect;
            controlFolders.KeyDown += this.controlFolders_KeyDown;
            // A click on the folder that is already selected raises no FolderSelect, so
            // NodeClicked is handled to still close the drop-down.
            controlFolders.TreeView.NodeClicked += this.TreeView_NodeClicked;
            // Culture and theme hooks are skipped in the designer; Dispose unhooks the culture
            // event under the same condition.
            if (!UIUtils.DesignMode)
            {
                CultureChanger.Instance.CultureChanged += this.Instance_CultureChanged;
                ThemeSetter.SetThemeForControl(controlFolders.TreeView);
            }
        }

        private void UpdateFolderDisplayName()
        {
            if (selectedFolder != null)
            {
                // The display path is preferred; the plain display name is used only when the path
                // is null or empty.
                this.folderDisplayName = (string.IsNullOrEmpty(selectedFolder.DisplayPath) ? selectedFolder.DisplayName : selectedFolder.DisplayPath);
            }
            else
            {
                this.folderDisplayName = "";
            }
            Invalidate();
        }

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            UpdateFolderDisplayName();
            OnCultureChanged();
        }

        /// <summary>
        /// Release managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!UIUtils.DesignMode && disposing)
            {
                CultureChanger.Instance.CultureChanged -= this.Instance_CultureChanged;
            }
            base.Dispose(disposing);
        }

        private void TreeView_NodeClicked(object sender, MailClient.Common.UI.Controls.ControlTreeView.TreeViewCancelEventArgs e)
        {
            FolderTreeNode folderNode = e.Node as FolderTreeNode;
            // Closes only when the clicked folder is both the tree selection and the combo
            // selection, meaning the user picked the current folder again.
            if (folderNode != null && folderNode.Folder == controlFolders.SelectedFolder && folderNode.Folder == this.selectedFolder)
            {
                HideDropDown(ToolStripDropDownCloseReason.ItemClicked);
            }
        }

        private void controlFolders_KeyDown(object sender, KeyEventArgs e)
        {
            // Return confirms the highlighted folder: it closes the drop-down and raises
            // SelectedFolderChanged, even if the selection has not changed.
            if (e.KeyCode == Keys.Return)
            {
                HideDropDown(ToolStripDropDownCloseReason.Keyboard);
                OnSelectedFolderChanged(EventArgs.Empty);
            }
        }

        private void controlFolders_FolderSelect(object sender, FolderChangeEventArgs e)
        {
            // Selections made while the drop-down is being shown, and folders whose type shares no
            // flag with folderType, are ignored. For example, a mail folder does not change a
            // contacts combo.
            if (!showing && controlFolders.SelectedFolder != null && (controlFolders.SelectedFolder.Type & folderType) != (FolderType)0)
            {
                // The stored folder may be a substitute for the clicked folder, so SelectedFolder
                // can differ from controlFolders.SelectedFolder.
                this.selectedFolder = AccountUtils.GetSubstituteFolder(controlFolders.SelectedFolder, folderType);
                UpdateFolderDisplayName();
                OnSelectedFolderChanged(EventArgs.Empty);
                if (!settingFolder)
                {
                    HideDropDown(ToolStripDropDownCloseReason.Keyboard);
                }
            }
        }

        /// <summary>
        /// Shows the drop-down with the folder tree.
        /// </summary>
        protected override void ShowDropDown()
        {
            // settingFolder must be set before the tree selection changes, because FolderSelect
            // would otherwise close the drop-down right after it opens.
            settingFolder = true;
            controlFolders.SelectedFolder = selectedFolder;
            controlFolders.EnsureVisible();
            settingFolder = false;
            base.ShowDropDown();
            // The height is sized from the bottom of the last root node and kept between one and
            // two scaled units of 300. At 100% scaling that is 300 to 600 pixels, so a 450-pixel
            // tree gets height 450.
            if (controlFolders.TreeView.Nodes.Count > 0)
            {
                // Layout is forced first so the last node's Bounds are current before they are
                // read.
                controlFolders.TreeView.PerformLayout();
                int fi = ScaleUtils.Scale(this, 300);
                var lastNode = controlFolders.TreeView.Nodes[controlFolders.TreeView.Nodes.Count - 1];
                controlFolders.Height = Math.Min(fi * 2, Math.Max(fi, lastNode.Bounds.Bottom));
            }
            controlFolders.TreeView.Focus();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (OwnerDraw != null)
            {
                OwnerDraw.Invoke(this, new ComboBoxControl.ComboBoxOwnerDrawEventArgs(e.Graphics, ClientRectangle, buttonPushed));
            }
            else
            {
                if (image != null)
                {
                    e.Graphics.DrawImage(image, 4, (base.Height - image.Height) / 2, image.Width, image.Height);
                }
                if (selectedFolder != null)
                {
                    // Non-physical folders are drawn with the fixed "all contacts" label in place
                    // of their path.
                    string display = selectedFolder.IsPhysical ? folderDisplayName : Resources.UI.Controls_base.AllContacts;
                    // The text starts 6 pixels past the image, or past a scaled 16-pixel slot when
                    // there is no image, so the text position is the same either way.
                    int num = ((image == null) ? ScaleUtils.Scale(this, 16) : image.Width) + 6;
                    TextRendererEx.DrawText(e.Graphics, display, Font, new Rectangle(num, 0, Width - num - base.DropDownArrowRectangle.Width - 4, Height), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
        }

        /// <summary>
        /// Calculates the drop-down location based on position of the button and working area.
        /// </summary>
        /// <returns></returns>
        protected override Point CalculateDropDownLocation()
        {
            // The drop-down normally opens just below the combo, in screen coordinates.
            Point location = new Point(0, base.Height);
            location = PointToScreen(location);
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            if (location.X < workingArea.X)
            {
                location.X = workingArea.X;
            }
            // If the drop-down would pass the bottom of the working area, it is flipped above the
            // combo, with 1 extra pixel of gap.
            if (location.Y + controlFolders.Height > workingArea.Bottom)
            {
                location.Y -= Height + controlFolders.Height + 1;
            }
            // Shifting left by one pixel lines up the drop-down border with the combo border.
            location.X--;
            return PointToClient(location);
        }

        /// <summary>
        /// Is called when the culture is changed. 
        /// Allows controls to reload text strings for current culture.
        /// </summary>
        protected virtual void OnCultureChanged()
        {
        }
    }
}
