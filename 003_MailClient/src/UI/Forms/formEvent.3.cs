/*
 * Adapts the event form to its display mode and form mode, resizes it to its content, routes
 * keyboard shortcuts, and keeps it subscribed to the event's folder. InitializeDisplayMode hides
 * or moves controls and shifts table rows, so setFormSize, which measures those controls, gives
 * correct heights only once the layout is final. AttachFolderCallbacks and DetachFolderCallbacks
 * share callbackFolder, which is non-null exactly while a subscription is active. The Show As
 * combo and transparencyIndexes are filled together, so a combo position maps to a
 * ScheduleTransparency by the same number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Schedule;
using MailClient.Storage.Application;
using MailClient.UI.Shortcuts;

namespace MailClient.UI.Forms
{
    public partial class formEvent : BorderlessBaseFormWithToolbar
    {
        #region Methods

        /// <summary>
        /// Organizer mode returns after the common setup and keeps the editable layout. Every other
        /// mode, such as Attendee or ReadOnly, falls through to the read-only layout. ReadOnly
        /// additionally hides category and disables reminder, show-as and tagging.
        /// </summary>
        private void InitializeDisplayMode()
        {
            bool showCategory = true;
            bool showRecurrence = true;
            // showRecurrence and showCategory record which rows were hidden, so the row shifting
            // at the end can close the gaps.
            if (!this.editRecurrence)
                this.label_Recurrence.Visible = this.comboRecurrence.Visible = showRecurrence = false;

            // With HTML the description's own toolbar is shown; without it only the separate
            // browse-files button is offered.
            bool supportsHtml = this.SupportsHtml;
            this.text_General_Description.ToolbarVisible = supportsHtml;
            this.toolStripButton_BrowseFiles.Visible = !supportsHtml;

            if (displayMode == DisplayMode.ReadOnly)
            {
                this.stripButton_ActionButton.Text = MailClient.Resources.UI.Forms.Close;
                this.stripButton_ActionButton.ImageList = MailClient.Common.UI.ImageResources.Cross;
            }

            if (displayMode == DisplayMode.Organizer)
                return;

            // A single occurrence of a recurring series gets the fixed start/end labels even
            // outside ReadOnly, so its dates cannot be edited here. Auto-sized columns and a
            // four-column span let the labels take the width freed by the hidden pickers.
            if (displayMode == DisplayMode.ReadOnly ||
                    evnt?.Type == MailClient.Schedule.Recurrence.RecurringItemType.Occurrence)
            {
                this.selectableLabel_ReadOnly_Start.Visible = true;
                this.linkLabel_AddTimeZone.Visible = false;
                this.date_General_StartDate.Visible = this.date_General_StartTime.Visible = false;
                this.date_General_EndDate.Visible = this.date_General_EndTime.Visible = false;
                this.tableLayout_Start.ColumnStyles[0].SizeType =
                    this.tableLayout_Start.ColumnStyles[1].SizeType =
                    this.tableLayout_Start.ColumnStyles[2].SizeType = SizeType.AutoSize;
                this.tableLayout_End.ColumnStyles[0].SizeType =
                    this.tableLayout_End.ColumnStyles[1].SizeType =
                    this.tableLayout_End.ColumnStyles[2].SizeType = SizeType.AutoSize;

                this.tableLayout_Main.SetColumnSpan(this.tableLayout_Start, 4);
                this.tableLayout_Main.SetColumnSpan(this.tableLayout_End, 4);

                this.check_General_AllDay.Visible = false;
            }

            this.text_General_Description.WebBrowser.ReadOnly = true;
            this.text_General_Description.ToolbarVisible = false;
            this.text_General_Description.WebBrowser.ContinuousSpellCheckingEnabled = false;
            // The summary text box is taken out of its panel, not just hidden, so it no longer
            // holds its layout cell and the read-only label is shown instead.
            this.tableLayoutPanelEx1.Controls.Remove(this.text_General_Summary);
            this.text_General_Summary.Visible = false;
            this.selectableLabel_ReadOnly_Summary.Visible = true;

            // Both read-only location controls take over the row of the hidden location box, so no
            // empty row is left.
            int locationRow = this.tableLayout_Main.GetRow(this.text_General_Location);
            this.text_General_Location.Visible = false;
            this.tableLayout_Main.SetRow(
                this.selectableLabel_ReadOnly_Location, locationRow);
            this.tableLayout_Main.SetRow(
                this.linkLabel_ReadOnly_Location, locationRow);

            this.check_General_Private.Visible = false;
            this.label_Google_Visibility.Visible = this.combo_Google_Visibility.Visible = false;
            this.controlAttendeeTextBox.Visible = false;

            this.tableLayout_Participants.SetRow(this.stripButton_Schedule, 1);
            this.stripButton_Schedule.Dock = DockStyle.Top;
            this.stripButton_Schedule.Margin = new Padding(3);

            // The account comes from the event itself, or else from a suitable schedule account
            // for the folder. Without counter-proposal rights the schedule button stays hidden.
            if (!MailClient.Schedule.ScheduleRoleBase.CanCounterPropose(
                    this.evnt,
                    this.evnt.GetSchedulingAccount()
                        ?? MailClient.Schedule.ScheduleRole.GetSuitableScheduleAccount(folder, evnt)))
            {
                this.stripButton_Schedule.Visible = false;
            }

            this.comboRecurrence.ReadOnly = true;
            this.controlAttachments.ReadOnly = true;
            this.toolStripButton_BrowseFiles.Visible = false;

            // This point is never reached in Organizer mode, so participation status appears only
            // for the remaining modes other than ReadOnly.
            this.label_ReadOnly_PartStat.Visible =
                this.combo_ReadOnly_ParticipationStatus.Visible =
                    displayMode != DisplayMode.ReadOnly;
            if (displayMode == DisplayMode.ReadOnly)
            {
                this.stripButtonEventFolders_Folder.Visibility = Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Read;
                this.label_Category.Visible = this.combo_General_Category.Visible = showCategory = false;
                this.combo_General_Reminder.Enabled = false;
                this.combo_General_ShowAs.Enabled = false;
                this.menuItem_Menu_Event_Tag.Enabled = false;
            }

            // Example: category on row 5. Recurrence moves to row 5 and participation status to
            // row 6. If recurrence is hidden as well, the next block reads row 5 and moves
            // participation status there.
            if (!showCategory)
            {
                int rowCategory = this.tableLayout_Main.GetRow(this.combo_General_Category);
                this.tableLayout_Main.SetRow(this.comboRecurrence, rowCategory);
                this.tableLayout_Main.SetRow(this.label_Recurrence, rowCategory);

                this.tableLayout_Main.SetRow(this.combo_ReadOnly_ParticipationStatus, rowCategory + 1);
                this.tableLayout_Main.SetRow(this.label_ReadOnly_PartStat, rowCategory + 1);
            }

            if (!showRecurrence)
            {
                int recurrenceRow = this.tableLayout_Main.GetRow(this.comboRecurrence);
                this.tableLayout_Main.SetRow(this.combo_ReadOnly_ParticipationStatus, recurrenceRow);
                this.tableLayout_Main.SetRow(this.label_ReadOnly_PartStat, recurrenceRow);
            }
        }

        /// <summary>
        /// Before the handle exists the initial size is kept. Afterwards the minimum height is
        /// rebuilt from the current positions of the visible controls.
        /// </summary>
        private void setFormSize()
        {
            if (!this.IsHandleCreated) // size already set initially
            {
                return;
            }

            // Example for Create: content Top 40, padding 10, link Bottom 300, margin 3 gives 353.
            // A maximized window keeps its height and only the minimum changes.
            if (formMode == FormMode.Create)
            {
                int mh = this.panel_Content.Top + this.panel_Content.Padding.Vertical +
                    this.linkLabel_AdvancedOptions.Bottom + this.linkLabel_AdvancedOptions.Margin.Bottom;
                this.SetMinHeight(mh);

                if (this.WindowState != FormWindowState.Maximized)
                {
                    this.Height = mh;
                }
            }
            else
            {
                int mh = this.panel_Content.Top + this.panel_Content.Padding.Vertical +
                    this.check_General_Private.Height + this.check_General_Private.Margin.Vertical;
                // Only the first visible block is added, checked in order: description,
                // attachments, participants. The browse-files button adds its height below the
                // description only when it is shown.
                if (this.text_General_Description.Visible)
                {
                    mh += this.text_General_Description.Top +
                        this.text_General_Description.Margin.Bottom + this.text_General_Description.MinimumSize.Height;
                    if (this.toolStripButton_BrowseFiles.Visible)
                    {
                        mh += this.toolStripButton_BrowseFiles.Margin.Vertical +
                            this.toolStripButton_BrowseFiles.Padding.Vertical +
                            this.toolStripButton_BrowseFiles.ClientSize.Height;
                    }
                }
                else if (this.controlAttachments.Visible)
                {
                    mh += this.controlAttachments.Top +
                        this.controlAttachments.Margin.Bottom + this.controlAttachments.MinimumSize.Height;
                }
                else if (this.tableLayout_Participants.Visible)
                {
                    mh += this.tableLayout_Participants.Top + this.controlDisplayContactContainer.Top +
                        this.controlDisplayContactContainer.Margin.Bottom +
                        this.controlDisplayContactContainer.GetPreferredSize(Size.Empty).Height + 3;
                }
                this.SetMinHeight(mh);

                // Only Attendee mode snaps the height to the minimum. Other modes keep the user's
                // height unless it falls below the new minimum.
                if (displayMode == DisplayMode.Attendee)
                {
                    this.Height = mh;
                }
            }
        }

        private void SetMinHeight(int h)
        {
            // A negative origMinWidth means not yet captured. The width is read once, so repeated
            // calls do not compound the macOS scaling: 400 gives 480 every time, never 576.
            if (origMinWidth < 0) origMinWidth = this.MinimumSize.Width;
            this.MinimumSize = OperatingSystem.IsMacOS() ? 
                new Size((int)(origMinWidth * 1.2), h) : new Size(origMinWidth, h);
        }

        /// <summary>
        /// Checks run in order and the first match handles the key. If nothing matches, the base
        /// class processes it.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            KeyEventArgs kea = new KeyEventArgs(keyData);

            // Unmodified keys are left to an editable focused control, so typing there never
            // triggers form shortcuts.
            if (keyData.IsPlain())
            {
                var focusedControl = Control.FromChildHandle(msg.HWnd);
                if (focusedControl?.IsEditableEx() ?? false)
                {
                    return false;
                }
            }

            if (kea.KeyCode == Keys.Escape && kea.Modifiers == 0)
            {
                this.Close();
                return true;
            }
            else if (kea.KeyCode == Keys.N && kea.Modifiers.IsDisjointModifier())
            {
                // Opens a new event at the current time in this form's folder, or the default
                // calendar folder. The key counts as handled even when no folder is found.
                var createFolder = this.folder ?? UIUtils.GetDefaultFolderCalendarCreate();
                if (createFolder != null)
                    formEvent.ShowEventForm(createFolder, DateTime.Now, false);
                return true;
            }
            else if (Program.CategoryManager.GetCategory(kea.KeyData) is CategoryItem category && category.ParentTypes.HasFlag(ItemType.EventItem))
            {
                this.combo_General_Category.ToggleCategory(category);
                return true;
            }
            else
            {
                UIUtils.HandleGlobalShortcuts(kea);

                // Tries the form menu first, then the enabled drop-downs of the description
                // toolbar. The first item whose shortcut matches is clicked and stops the search.
                foreach (ToolStripItem item in this.toolStripButton_Menu.DropDownItems)
                    if (ShortcutManager.FindAndClickOnMenuItemWithShortcut((ToolStripMenuItem)item, keyData))
                        return true;
                foreach (var item in this.text_General_Description.Toolbar.Items.OfType<Common.UI.Controls.ControlToolStrip.ControlToolStripButton>())
                    if (item.HasDropDownItems && item.Enabled
                        && ShortcutManager.FindAndClickOnMenuItemWithShortcut(item.DropDown, keyData))
                        return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs only when no subscription exists and the event is stored, meaning its DataObject
        /// has a non-zero Oid.
        /// </summary>
        private void AttachFolderCallbacks()
        {
            if (this.callbackFolder == null && this.evnt != null &&
                this.evnt.DataObject is not null &&
                this.evnt.DataObject.Oid != 0)
            {
                // Folder is read again after each activation. If it no longer matches the
                // subscribed folder, the old subscription is dropped and the new folder is
                // subscribed.
                while (!this.evnt.Folder.Equals(this.callbackFolder))
                {
                    this.DetachFolderCallbacks();
                    this.callbackFolder = this.evnt.Folder;

                    this.callbackFolder.EventItems.RemoveItems += this.Folder_RemoveItems;
                    this.callbackFolder.EventItems.RefreshItems += this.Folder_RefreshItems;

                    this.callbackFolder.EventItems.Activate(false);
                }

                // A ghost event, or an occurrence of a ghost parent, is marked deleted. The
                // validity check runs now only if the form is already visible.
                if (this.evnt.IsGhost || (this.evnt.ParentItem != null && this.evnt.ParentItem.IsGhost))
                {
                    this.itemDeleted = true;
                    if (this.Visible)
                        this.CheckItemValidity();
                }
            }
        }

        /// <summary>
        /// Deactivates before unsubscribing and clears callbackFolder, so a later
        /// AttachFolderCallbacks can subscribe again.
        /// </summary>
        private void DetachFolderCallbacks()
        {
            if (this.callbackFolder != null)
            {
                this.callbackFolder.EventItems.Deactivate(false);

                this.callbackFolder.EventItems.RemoveItems -= this.Folder_RemoveItems;
                this.callbackFolder.EventItems.RefreshItems -= this.Folder_RefreshItems;

                this.callbackFolder = null;
            }
        }

        private int TransparencyToShowAsIndex(ScheduleTransparency transparency)
        {
            // With no matching value, FirstOrDefault returns a default pair whose Key is 0, so
            // unmapped transparencies select index 0.
            return this.transparencyIndexes.FirstOrDefault(x => x.Value == transparency).Key;
        }

        private ScheduleTransparency ShowAsIndexToTransparency(int index)
        {
            ScheduleTransparency transparency;
            // Any index not in the map, such as -1 for no selection, falls back to Opaque.
            return this.transparencyIndexes.TryGetValue(index, out transparency) ?
                transparency :
                ScheduleTransparency.Opaque;
        }

        private void FillDefaultTransparency()
        {
            // The combo text comes from formEvent's resources in the current UI culture.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(formEvent));
            this.combo_General_ShowAs.Items.Clear();
            // Both collections are cleared first, so refilling does not add duplicate keys or
            // items. Entry k of the combo must match key k of the map: 0 Transparent, 1 Tentative,
            // 2 Opaque, 3 OutOfOffice.
            this.transparencyIndexes.Clear();

            this.transparencyIndexes.Add(0, ScheduleTransparency.Transparent);
            this.transparencyIndexes.Add(1, ScheduleTransparency.Tentative);
            this.transparencyIndexes.Add(2, ScheduleTransparency.Opaque);
            this.transparencyIndexes.Add(3, ScheduleTransparency.OutOfOffice);

            this.combo_General_ShowAs.Items.Add(resources.GetString("combo_General_ShowAs.Items"));
            this.combo_General_ShowAs.Items.Add(resources.GetString("combo_General_ShowAs.Items1"));
            this.combo_General_ShowAs.Items.Add(resources.GetString("combo_General_ShowAs.Items2"));
            this.combo_General_ShowAs.Items.Add(resources.GetString("combo_General_ShowAs.Items3"));
        }
        #endregion
    }
}
