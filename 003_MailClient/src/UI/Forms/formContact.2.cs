/*
 * Runs the contact editor form's lifecycle, input handling and change tracking. When the handle is
 * created, an attachment button is added to the notes editor toolbar; on load, the field rows are
 * built from the existing contact or from blank defaults, and the notes editor, certificate tab
 * and form size are set up. Drag and drop over the form goes to the attachments control, except
 * over the avatar or when the account cannot save attachments. Keyboard shortcuts, folder
 * callbacks and culture changes update the form in place. Edits set the shared anythingChanged
 * flag through Changed, which FormClosing reads to decide whether to save. The add-field menus are
 * enabled or disabled against the per-type limits from MaximumAllowedFields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ToolStripItem = System.Windows.Forms.ToolStripItem;
using ToolStripItemCollection = System.Windows.Forms.ToolStripItemCollection;
using Message = System.Windows.Forms.Message;
using System.Drawing;

using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Common.UI.Themes;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls;
using MailClient.Contact;
using static MailClient.Extensions;
using MailClient.Filters;
using MailClient.Interop;
using MailClient.IM;
using MailClient.Logging;
using MailClient.Mail;
using MailClient.Resources;
using MailClient.Security;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Note;
using MailClient.UI.Controls;
using MailClient.UI.Notifications;
using MailClient.UI.Shortcuts;
using MailClient.Settings;
using HtmlEditorControl;
using Xilium.CefGlue.WindowsForms;
using MailClient.Common.UI;
using MailClient.UI.Contacts;
using MailClient.Utils;

#nullable enable

namespace MailClient.UI.Forms
{
    public partial class formContact : BorderlessBaseFormWithToolbar
    {
        /// <summary>
        /// Adds the attachment button at the front of the notes toolbar, in its own group, before
        /// the base handle is created. The group key is appended to the semicolon-separated
        /// IgnoredGroups of the toolbar loader, which addFields loads later onto this same toolbar.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            text_Details_Notes.Toolbar.Items.Insert(0, stripButton_Attachment);
            text_Details_Notes.Toolbar.ItemGroups.Insert(
                0, new ToolStripItemGroup { GroupName = stripButton_Attachment.GroupKey });
            toolStripItemsLoader_HtmlEditor.IgnoredGroups += ";" + stripButton_Attachment.GroupKey;

            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Fills the details table and then loads the notes toolbar. OnLoad calls this after
        /// setting loaded. The details table stays suspended until the placeholders are set, so all
        /// rows are laid out in one pass.
        /// </summary>
        void addFields()
        {
            tableLayout_Details.SuspendLayout();
            if (contact != null)
            {
                // The whole form is also suspended while an existing contact is copied in, because
                // that can add many email, phone, address and detail rows.
                SuspendLayout();
                loadDataFromContact(contact);
                ResumeLayout();
            }
            else
            {
                // A new contact starts with blank detail rows and one row each for email, cell
                // phone, web page (when allowed) and work address.
                setDetailsValue<string>("FILE_AS", string.Empty);
                setDetailsValue<string>("NICKNAME", string.Empty);
                setDetailsValue<DateTime?>("BIRTHDAY", null);
                setDetailsValue<string>("DEPARTMENT", string.Empty);
                setDetailsValue<string>("OFFICE", string.Empty);
                setDetailsValue<string>("ASSISTANT_PHONE", string.Empty);

                AddEmail("EMAIL", string.Empty, string.Empty);

                addPhone("CELL", string.Empty);

                // A null result means there is no limit. A row is skipped only when limits exist
                // and the URL limit is zero or less. For example, {URL: 0} adds no web page row,
                // while null or {URL: 3} adds one.
                var maxWebPagesAllowed = MaximumAllowedFields("WEBPAGE");
                if (!(maxWebPagesAllowed is { } && maxWebPagesAllowed["URL"] <= 0))
                {
                    AddWebPage("URL", string.Empty);
                }
                // A blank address with the WORK purpose, so menuItem_Work counts it when
                // contextMenu_Addresses_Opening checks the limits.
                addAddress(new ContactAddress("", "", "", "", "", "", "WORK", "", ""));
            }
            defineSecurityColumns();
            // The full-name box wraps a ControlTextBox, which is why EmbeddedControl is cast here.
            // Each placeholder takes the text of the label beside its box.
            setPlaceholder((MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox)text_Overview_FullName.EmbeddedControl, label_Overview_Name.Text);
            setPlaceholder(text_Overview_Company, label_Overview_Company.Text);
            setPlaceholder(text_Overview_JobTitle, label_Overview_JobTitle.Text);
            tableLayout_Details.ResumeLayout();

            // The loader is bound and loaded only after OnHandleCreated has inserted the
            // attachment button, so that button and its group sit ahead of the loaded items.
            // RefreshGroups then rebuilds the toolbar grouping.
            toolStripItemsLoader_HtmlEditor.ToolStrip = text_Details_Notes.Toolbar;
            toolStripItemsLoader_HtmlEditor.Load();
            text_Details_Notes.Toolbar.RefreshGroups();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The loaded flag is set before addFields, so code that checks it already sees the
            // form as loaded while the fields are being filled.
            base.OnLoad(e);
            loaded = true;

            addFields();

            if (certificates == null || certificates.Count == 0)
            {
                // A contact with no certificates loses its certificate tab and toolbar button.
                // Dispose then frees the removed tab itself, because it is no longer among the
                // switcher's panels.
                stripButton_Certificate.Visibility = ToolStripItemVisibility.Manual;
                controlPanelTabSwitcher1.RemovePanel(tabCertificate);
            }

            setAttachmentsLabel();

            menuItem_Menu_Contact_Tag.ParentItemType = Storage.Application.ItemType.Contact;

            // The full-name box gets initial focus only when it is actually inside this form.
            if (Contains(text_Overview_FullName.EmbeddedControl))
            {
                ActiveControl = text_Overview_FullName.EmbeddedControl;
            }

            // Both flags are cleared after all the setup above, so change events raised while the
            // fields were being filled do not leave the form marked as modified.
            Changed = false;
            fullNameChanged = false;

            text_Details_Notes.WebBrowser.ChangeColorsWhenDark = true;
            text_Details_Notes.WebBrowser.BrowserCreated += text_Details_Notes_BrowserCreated;
            // The notes spell checker follows the general spell-checker settings, and it is turned
            // on only when those settings enable it.
            var spellCheckerHandler = new MailClient.Dictionaries.SpellCheckerHandler(MailClient.UI.SpellCheckerSettings.GeneralSettings, this);
            text_Details_Notes.SpellCheckerHandler = spellCheckerHandler;
            text_Details_Notes.SpellCheckerActive = spellCheckerHandler.SpellCheckerSettings.UseSpellChecker;
            text_Details_Notes.PasteNeeded += Text_Details_Notes_PasteNeeded;

            (separator_Menu_Tools_Translate.Visible, menuItem_Menu_Tools_Translate.Visible)
                = (BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport),
                BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport));

            // Margins need to be set in OnLoad, because WinForms change the margins during the render, if not the
            // right click render is broken
            setMarginsForGeneralContactDetails();
            // Both heights are taken after the margins are set. The details height is the
            // preferred height at the current width with no height limit, so it counts every row,
            // including rows that do not fit.
            oldGeneralTableLayoutHeight = tableLayoutPanel_Overview_General.Height;
            oldDetailsTableLayoutHeight = tableLayout_Details.GetPreferredSize(new Size(tableLayout_Details.Width, int.MaxValue)).Height;

            // A stored width of zero or less means no width was saved, and the current Width is
            // used instead.
            var formContactWidth = Program.Settings.FormContactWidth;
            setFormSize(formContactWidth <= 0 ? Width : formContactWidth);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Copy is the default effect; ForwardToControl may override it with None.
            drgevent.Effect = DragDropEffects.Copy;
            ForwardToControl(drgevent);
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            ForwardToControl(drgevent);
            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// Sends drag feedback to the attachments control. DragEventArgs X and Y are screen
        /// coordinates, so they are converted to the basic-info panel's client coordinates first.
        /// The loop climbs Parent links from the hit child until it reaches controlAvatar or null,
        /// so a drag over the avatar ends with no effect.
        /// </summary>
        private void ForwardToControl(DragEventArgs drgevent)
        {
            var pScreen = new Point(drgevent.X, drgevent.Y);
            var pClient = tableLayoutPanel_Overview_BasicInfo.PointToClient(pScreen);
            var child = tableLayoutPanel_Overview_BasicInfo.GetChildAtPoint(pClient);
            while (child != null && child != controlAvatar)
            {
                child = child.Parent;
            }

            // The attachment check runs first, so when the account cannot save attachments, the
            // effect is None everywhere on the form.
            if (UnsupportedFields.HasFlag(UnsupportedFields.AttachmentsSaving))
            {
                drgevent.Effect = DragDropEffects.None;
                return;
            }
            if (child == controlAvatar)
            {
                drgevent.Effect = DragDropEffects.None;
                return;
            }
            controlAttachments.OnDragEnterFromControl(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // Pastes the dropped data as attachments only when the drag did not start inside
            // controlAttachments and the account can save attachments. A successful paste sets the
            // effect to None before the base handler runs.
            if (!controlAttachments.Dragging && !UnsupportedFields.HasFlag(UnsupportedFields.AttachmentsSaving))
            {
                if (controlAttachments.PasteFromDataObject(drgevent.Data))
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }
            base.OnDragDrop(drgevent);
        }

        /// <summary>
        /// Relabels every dynamic row for the new culture. Email rows use SetTextForEmailControls,
        /// phone and web page rows turn the purpose stored in their label Tag into a display name,
        /// detail rows copy the text of the context-menu item whose Tag matches their key, and
        /// address rows use setAddressTexts. The three layouts are resumed in the reverse order of
        /// suspension.
        /// </summary>
        void CultureChanger_CultureChanged(object? sender, EventArgs e)
        {
            tableLayout_Details.SuspendLayout();
            tableLayoutPanel_Overview_Left.SuspendLayout();
            tableLayout_Addresses.SuspendLayout();

            foreach (var ec in emailEditControls)
            {
                SetTextForEmailControls(ec);
            }
            foreach (var ec in phoneEditControls)
            {
                // Rows whose Tag is not a non-empty string keep their current label text.
                if (!string.IsNullOrEmpty(ec.Label.Tag as string))
                {
                    ec.Label.Text = CommonOperations.GetPhoneTypeNameFromPurpose((string)ec.Label.Tag!);
                }
            }
            foreach (var ec in webpageEditControls)
            {
                if (!string.IsNullOrEmpty(ec.Label.Tag as string))
                {
                    ec.Label.Text = CommonOperations.GetURLTypeNameFromPurpose((string)ec.Label.Tag!);
                }
            }

            // Both the personal and business detail menus are searched, because a detail key can
            // come from either one. The first item with a matching Tag wins.
            var allMenuItems = new List<ToolStripItem>();
            allMenuItems.AddRange(contextMenu_PersonalDetails.Items.OfType<ToolStripItem>());
            allMenuItems.AddRange(contextMenu_BusinessDetails.Items.OfType<ToolStripItem>());

            foreach (var ec in detailsEditControls)
            {
                foreach (var item in allMenuItems)
                {
                    if (Equals(item.Tag, ec.Key))
                    {
                        ec.Value.Label.Text = item.Text;
                        break;
                    }
                }

                if (ec.Key == "GENDER")
                {
                    if (ec.Value.EditControl is ComboBoxWithDataGrid cbWGrid)
                    {
                        // A null data source is treated as an empty list. Any gender other than
                        // male or female shows the unknown text.
                        foreach (UIGender gender in cbWGrid.DataGrid.DataSource ?? Array.Empty<UIGender>())
                        {
                            switch (gender.Gender)
                            {
                                case Gender.Male:
                                    gender.GenderDisplay = Resources.UI.Forms.GenderMale;
                                    break;
                                case Gender.Female:
                                    gender.GenderDisplay = Resources.UI.Forms.GenderFemale;
                                    break;
                                default:
                                    gender.GenderDisplay = Resources.UI.Forms.GenderUnknown;
                                    break;
                            }
                        }
                        // The current selection is assigned back to itself after the display texts
                        // change, so the combo's setter runs again with the relabeled item.
                        cbWGrid.SelectedItem = cbWGrid.SelectedItem;
                    }
                }
            }

            foreach (var c in addressControls)
            {
                setAddressTexts(c);
            }

            tableLayout_Addresses.ResumeLayout();
            tableLayoutPanel_Overview_Left.ResumeLayout();
            tableLayout_Details.ResumeLayout();
        }

        void IMManager_IMStatusChanged(object? sender, IMContactAndStatusEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Folder callbacks are detached on every Dispose call, even during finalization, and
            // FormClosed detaches them too, so DetachFolderCallbacks is reached more than once per
            // form.
            DetachFolderCallbacks();
            if (disposing)
            {
                if (!controlPanelTabSwitcher1.Panels.Contains(tabCertificate))
                {
                    tabCertificate.Dispose();
                }
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        void saveAndClose()
        {
            // Close is passed as the callback, so the form closes only when SaveDataToContact
            // invokes it.
            SaveDataToContact(_ => Close());
        }

        protected override void setThemeForControl(Control control, IColorTheme theme)
        {
            // The tab switcher takes the form's own background and text colours in place of the
            // base theming.
            if (control == controlPanelTabSwitcher1)
            {
                controlPanelTabSwitcher1.TabPageBackColor = BackColor;
                controlPanelTabSwitcher1.TabPageForeColor = ForeColor;
            }
            else
            {
                base.setThemeForControl(control, theme);
            }
        }

        /// <summary>
        /// Handles keys in a fixed order: plain keys in an editable control, Escape, N as a
        /// new-contact shortcut, category shortcuts, global shortcuts, menu shortcuts and finally
        /// the base handler. The first match ends the search by returning true, except that global
        /// shortcuts fall through to the next steps.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var kArgs = new System.Windows.Forms.KeyEventArgs(keyData);

            // Returning false for a plain key in an editable child lets that control receive the
            // typing instead of the shortcuts below.
            if (keyData.IsPlain() && Control.FromChildHandle(msg.HWnd)?.IsEditableEx() == true)
            {
                return false;
            }

            if (kArgs.KeyCode == Keys.Escape && kArgs.Modifiers == Keys.None)
            {
                Close();
                return true;
            }

            if (kArgs.KeyCode == Keys.N && (keyData & Keys.Modifiers).IsDisjointModifier())
            {
                // Opens a new contact form in this contact's folder, or in the default folder when
                // folder is null. The key is consumed even when neither folder exists.
                var def = folder ?? UIUtils.GetDefaultFolderContactCreate();
                if (def is { })
                {
                    ShowContactForm(def);
                }
                return true;
            }

            // A category shortcut toggles that category only if the category applies to contacts;
            // otherwise the key goes on to the later handlers.
            if (Program.CategoryManager.GetCategory(kArgs.KeyData) is { } category &&
                category.ParentTypes.HasFlag(Storage.Application.ItemType.Contact))
            {
                combo_Overview_Category.ToggleCategory(category);
                return true;
            }

            UIUtils.HandleGlobalShortcuts(kArgs);

            // The menu's drop-down items are checked in order, and the first one with this
            // shortcut is clicked.
            foreach (ToolStripMenuItem item in toolStripButton_Menu.DropDownItems)
            {
                if (ShortcutManager.FindAndClickOnMenuItemWithShortcut(item, keyData))
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// KeyCode ignores modifiers, so Escape closes and Enter saves and closes whatever modifier
        /// keys are held.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            KeyEventArgs ka = new KeyEventArgs(keyData);
            if (ka.KeyCode == Keys.Escape)
            {
                Close();
                return true;
            }
            else if (ka.KeyCode == Keys.Enter)
            {
                saveAndClose();
                return true;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
        }

        /// <summary>
        /// Folder events are moved onto the UI thread. If this form's contact was removed,
        /// itemDeleted is set; the check runs at once only while the form is visible, otherwise the
        /// flag waits.
        /// </summary>
        private void Folder_RemoveItems(object? sender, ItemEventArgs<ContactItem> e)
        {
            this.SafeBeginInvoke(() =>
            {
                if (e.Items.Contains(contact))
                {
                    itemDeleted = true;
                    if (Visible)
                    {
                        CheckItemValidity();
                    }
                }
            });
        }

        private void Folder_RefreshItems(object? sender, ItemPropertyChangedEventArgs<ContactItem> e)
        {
            // Ignores changes that are not relevant. A change that touches only categoryNames is
            // also ignored: {categoryNames} returns here, while {categoryNames, Email} goes on if
            // the helper calls it relevant.
            if (!BaseCommonOperations.IsRelevantContactChange(e.PropertyNames))
            {
                return;
            }

            if (e.PropertyNames.Count == 1 && e.PropertyNames.Contains(nameof(Storage.Application.Contact.ContactItem.categoryNames)))
            {
                return;
            }

            this.SafeBeginInvoke(() =>
            {
                if (e.Items.Contains(contact))
                {
                    itemModified = true;
                    if (Visible)
                    {
                        CheckItemValidity();
                    }
                }
            });
        }

        /// <summary>
        /// Wraps anythingChanged, which FormClosing reads directly.
        /// </summary>
        private bool Changed
        {
            get
            {
                return anythingChanged;
            }
            set
            {
                anythingChanged = value;
            }
        }

        private void formContact_FormClosed(object sender, FormClosedEventArgs e)
        {
            DetachFolderCallbacks();
        }

        void formContact_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // The prompt is skipped when nothing changed or the selected folder is read-only. In
            // those cases the form closes without saving.
            if (anythingChanged && stripButtonContactFolders_Folder.SelectedFolder?.IsReadOnly != true)
            {
                // A UserClosing close is treated as Yes without showing a dialog. Any other close
                // reason shows the Yes/No/Cancel prompt.
                var result = e.CloseReason == CloseReason.UserClosing ? DialogResult.Yes :
                    MailClient.Common.UI.MessageBox.Show(
                    this,
                    Resources.UI.Forms.DoYouWantToSaveChanges, Resources.UI.Forms.SaveChanges,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (result)
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        return;
                    case DialogResult.Yes:
                        // Yes cancels this close and starts the save. Close runs again from the
                        // save callback, so the form closes only after SaveDataToContact invokes
                        // it.
                        e.Cancel = true;
                        SaveDataToContact(_ =>
                        {
                            Close();
                        });
                        return;
                }
            }
            // Unsubscribes from the singletons. This is reached only when the close goes ahead
            // (No, or no prompt), not on Cancel or Yes.
            IMManager.Instance.IMStatusChanged -= IMManager_IMStatusChanged;
            CultureChanger.Instance.CultureChanged -= CultureChanger_CultureChanged;
        }

        private void control_ChangeOccurred(object sender, System.EventArgs e)
        {
            Changed = true;
        }

        private void check_Details_Private_CheckChanged(object sender, System.EventArgs e)
        {
            Changed = true;
        }

        private void text_Overview_FullName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // fullNameChanged tells the Leave and button handlers that the text must be parsed
            // again into name parts.
            fullNameChanged = true;
            Changed = true;
        }

        private void text_Details_Notes_Modified(object? sender, EventArgs e)
        {
            Changed = true;
        }

        private void text_Overview_FullName_Leave(object sender, System.EventArgs e)
        {
            // The name is parsed and the alias updated only when the text was edited since the
            // last parse, and the flag is then cleared.
            if (fullNameChanged)
            {
                parseName();
                updateAlias();
                fullNameChanged = false;
            }
        }

        private void text_Overview_FullName_Enter(object sender, System.EventArgs e)
        {
            // Keeps the alias composed from the current name as it was when the box gained focus.
            oldtbFullName = composeAliasName();
        }

        private void text_Overview_FullName_ButtonClicked(object sender, EventArgs e)
        {
            // The typed text is parsed before the dialog opens if it was edited, or if the
            // composed name is still empty while the box has text, so the dialog starts from what
            // is on screen.
            if (fullNameChanged
                || (string.IsNullOrEmpty(composedContactName.ComposeDisplayName())
                    && !string.IsNullOrEmpty(text_Overview_FullName.EmbeddedControl.Text)))
            {
                parseName();
                updateAlias();
            }

            oldtbFullName = composeAliasName();

            using var form = new formContactNameDetails();
            form.textPrefix.Text = composedContactName.Prefix;
            form.textGivenName.Text = composedContactName.FirstName;
            form.textMiddleName.Text = composedContactName.MiddleName;
            form.textSurname.Text = composedContactName.LastName;
            form.textSuffix.Text = composedContactName.Suffix;

            // Name parts the account cannot store are hidden in the dialog, together with their
            // labels.
            if (UnsupportedFields.HasFlag(UnsupportedFields.NamePrefix))
            {
                form.labelPrefix.Visible = form.textPrefix.Visible = false;
            }
            if (UnsupportedFields.HasFlag(UnsupportedFields.NameSuffix))
            {
                form.labelSuffix.Visible = form.textSuffix.Visible = false;
            }
            if (UnsupportedFields.HasFlag(UnsupportedFields.MiddleName))
            {
                form.labelMiddleName.Visible = form.textMiddleName.Visible = false;
            }

            if (form.ShowDialog() == DialogResult.OK)
            {
                // Only the five edited parts come from the dialog. Display name, nickname,
                // initials and salutation are carried over from the previous value.
                composedContactName = new ContactName(
                    form.textPrefix.Text,
                    form.textGivenName.Text,
                    form.textMiddleName.Text,
                    form.textSurname.Text,
                    form.textSuffix.Text,
                    composedContactName.DisplayName,
                    composedContactName.NickName,
                    composedContactName.Initials,
                    composedContactName.Salutation);

                text_Overview_FullName.EmbeddedControl.Text = composedContactName.ComposeDisplayName();

                // Cleared after the box text is set, so a TextChanged raised by that assignment
                // does not cause the text to be parsed again.
                fullNameChanged = false;
                updateAlias();
            }
        }

        private void text_Overview_Company_TextChanged(object sender, TextChangedEventArgs e)
        {
            companyChanged = true;
            Changed = true;
        }

        private void text_Overview_JobTitle_TextChanged(object sender, TextChangedEventArgs e)
        {
            Changed = true;
        }

        private void text_Overview_Company_Enter(object sender, System.EventArgs e)
        {
            // Keeps the company text from when the box gained focus.
            oldtbCompany = text_Overview_Company.Text;
        }

        private void text_Overview_Company_Leave(object sender, System.EventArgs e)
        {
            if (companyChanged)
            {
                // Clears the flag before updateAlias, so the alias is updated once per edit, when
                // the box loses focus.
                companyChanged = false;
                updateAlias();
            }
        }

        private void controlDataGrid_Security_Certificates_SelectedIndicesChanged(object sender, EventArgs e)
        {
            // Only the first selected certificate is checked. View is enabled when it has a key
            // that either has no content or has one of the three listed media types. Remove needs
            // only a selection.
            if (controlDataGrid_Security_Certificates.SelectedItemsCount > 0)
            {
                var cert = (UICertificatePriority)controlDataGrid_Security_Certificates.SelectedItems.First();
                button_Security_ViewCertificate.Enabled = cert.Key is { } &&
                    (cert.Key.Content is null ||
                    cert.Key.MediaType is "application/pkcs7-mime" or "application/x-x509-ca-cert" or "application/pgp-keys");
                button_Security_CertificatesRemove.Enabled = true;
            }
            else
            {
                button_Security_ViewCertificate.Enabled = false;
                button_Security_CertificatesRemove.Enabled = false;
            }
        }

        private void toolStripMenuItem_IM_Click(object sender, EventArgs e)
        {
            using var popup = new formEditIM();
            if (popup.ShowDialog() == DialogResult.OK)
            {
                // addIM returns the new row, which receives focus. Changed is set here directly.
                addIM(popup.ContactIM).Focus();
                Changed = true;
            }
        }

        private void toolStripMenuItem_Webpage_Click(object sender, EventArgs e)
        {
            var type = ((ToolStripMenuItem)sender).Tag as string;
            AddWebPage(type, string.Empty).Focus();
        }

        private void toolStripButton_AddPhone_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var type = e.ClickedItem?.Tag as string;
            addPhone(type, string.Empty).Focus();
        }

        /// <summary>
        /// Enables the drop-down items in mainMenuItem against the per-type limits. Tags have any
        /// suffix after the last underscore removed before counting, so "WORK" and "WORK_2" both
        /// count as WORK. With limits {WORK: 2} and those two rows, WORK is disabled. Items whose
        /// tag has no limit stay enabled.
        /// </summary>
        private void SetMenuItemVisibility(ToolStripMenuItem mainMenuItem,
           IEnumerable<object> controls,
           Func<object, string?> getTag,
           string type)
        {
            var maxAllowedFields = MaximumAllowedFields(type);

            // Every item is enabled first, so with no limits (null) nothing stays disabled from an
            // earlier opening.
            foreach (var item in mainMenuItem.DropDownItems.OfType<ToolStripMenuItemEx>())
            {
                item.Enabled = true;
            }

            // If maxAllowedFields is null => unlimited
            if (maxAllowedFields is null)
            {
                return;
            }

            var countByType = new Dictionary<string, int>();
            foreach (var control in controls)
            {
                var typeTag = getTag(control);
                // Controls with no tag, including ones of the wrong type for getTag, are not
                // counted.
                if (typeTag is null)
                {
                    continue;
                }

                var index = typeTag.LastIndexOf('_');
                if (index > -1)
                {
                    typeTag = typeTag[..index];
                }
                if (!countByType.ContainsKey(typeTag))
                {
                    // A new type starts at zero before the increment, so its first control counts
                    // as one.
                    countByType[typeTag] = default;
                }
                countByType[typeTag]++;
            }

            foreach (var item in mainMenuItem.DropDownItems.OfType<ToolStripMenuItemEx>())
            {
                // The limit is compared with the count: a limit of 2 with 2 rows disables the
                // item, and with 1 row it enables it.
                var itemTag = item.Tag.EnsureNotNull().ToString();
                if (maxAllowedFields.ContainsKey(itemTag))
                {
                    var currentCount = 0;
                    if (countByType.ContainsKey(itemTag))
                    {
                        currentCount = countByType[itemTag];
                    }
                    item.Enabled = (maxAllowedFields[itemTag] > currentCount);
                }
            }
        }

        private void contextMenu_ContactInformation_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Web pages and IMs are limited by their total number of rows, under the keys URL and
            // IM, not per purpose.
            var maxAllowedFields = MaximumAllowedFields("WEBPAGE");
            toolStripMenuItem_Webpage.Enabled = true;
            if (maxAllowedFields is { })
            {
                var currentCount = webpageEditControls.Count;
                toolStripMenuItem_Webpage.Enabled = (maxAllowedFields["URL"] > currentCount);
            }

            maxAllowedFields = MaximumAllowedFields("IM");
            toolStripMenuItem_IM.Enabled = true;
            if (maxAllowedFields is { })
            {
                var currentCount = imEditControls.Count;
                toolStripMenuItem_IM.Enabled = (maxAllowedFields["IM"] > currentCount);
            }
        }

        private void contextMenu_Addresses_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var maxAllowedFields = MaximumAllowedFields("ADDRESS");
            menuItem_Work.Enabled = true;
            menuItem_Home.Enabled = true;
            menuItem_Other.Enabled = true;

            if (maxAllowedFields is null)
            {
                return;
            }

            // A purpose with no key in the limits gets int.MaxValue, which means no limit.
            var maxHomeAddresses = maxAllowedFields.ContainsKey("HOME") ? maxAllowedFields["HOME"] : int.MaxValue;
            var maxWorkAddresses = maxAllowedFields.ContainsKey("WORK") ? maxAllowedFields["WORK"] : int.MaxValue;
            var maxOtherAddresses = maxAllowedFields.ContainsKey("OTHER") ? maxAllowedFields["OTHER"] : int.MaxValue;

            menuItem_Home.Enabled = addressControls.Count(d => d.Tag?.ToString() == "HOME") < maxHomeAddresses;
            menuItem_Work.Enabled = addressControls.Count(d => d.Tag?.ToString() == "WORK") < maxWorkAddresses;
            // Any address that is not WORK or HOME, including one with a null Tag, counts toward
            // OTHER.
            menuItem_Other.Enabled = addressControls.Count(d => d.Tag?.ToString() != "WORK" && d.Tag?.ToString() != "HOME") < maxOtherAddresses;
        }

        private void toolStripMenuItem_Email_DropDownOpening(object sender, EventArgs e)
        {
            // get all email controls
            SetMenuItemVisibility(toolStripMenuItem_Email,
                emailEditControls,
                c => (c as EmailControls)?.PurposeLabel.Tag?.ToString(),
                "EMAIL");
        }

        private void toolStripMenuItem_Phone_DropDownOpening(object sender, EventArgs e)
        {
            SetMenuItemVisibility(toolStripMenuItem_Phone,
                phoneEditControls,
                c => (c as TextControlPair)?.Label.Tag?.ToString(),
                "PHONE");
        }

        private void toolStripButton_AddEmail_DropDownItemClicked(object? sender, ToolStripItemClickedEventArgs e)
        {
            var type = e.ClickedItem?.Tag as string;
            var control = (Control)AddEmail(type ?? string.Empty, string.Empty, string.Empty);
            // Unlike the phone and web page handlers, which call Focus on the new control, this
            // selects the next tab stop inside the new email control, searching nested children
            // and wrapping around.
            control.SelectNextControl(control, true, true, true, true);
        }

        private void toolStripButton_BrowseFiles_Click(object sender, EventArgs e)
        {
            controlAttachments.ShowAddDialog();
        }

        private void stripButton_Attachment_Click(object? sender, EventArgs e)
        {
            // Opens the same dialog as the toolbar Browse Files button, from the attachment button
            // added to the notes toolbar in OnHandleCreated.
            controlAttachments.ShowAddDialog();
        }
    }
}
