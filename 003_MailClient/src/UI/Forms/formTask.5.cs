/*
 * Handles the task form's menu commands (emailing attendees, copying or moving, showing iCalendar
 * source, deleting, spell-check tools), hides editors for fields the task's storage does not
 * support, and builds the quick-text and signature drop-downs. Both drop-downs are rebuilt from
 * Program.Snippets, and each item carries either a Snippet or a string marker ("Manage", "None",
 * "InsertOnCaret") in its Tag, which the click handlers dispatch on. The chosen signature is kept
 * in stripButton_Signatures.Tag and applied to the description editor by ReplaceSignature. A
 * settings change rebuilds both drop-downs.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Snippet.Data;
using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Attendee = MailClient.Schedule.Attendee.Attendee;
using TaskItem = MailClient.Storage.Application.Task.TaskItem;
using UnsupportedFields = MailClient.Schedule.Task.UnsupportedFields;
namespace MailClient.UI.Forms;
public partial class formTask : BorderlessBaseFormWithToolbar
{
    private void menuItem_Menu_Task_SendEmail_Click(object sender, EventArgs e)
    {
        // Opens a new compose window addressed to the attendees, using the task subject as the
        // mail subject, an empty body and the account from GetMailAccount.
        formSendMail.CreateNew(GetAttendeesMailAddresses(), text_General_Subject.Text, string.Empty, GetMailAccount()).Show();
    }

    private void menuItem_Menu_Task_CopyToFolder_Click(object sender, EventArgs e)
    {
        // Passing a null target makes MoveOrCopyToFolder ask for a folder where it handles that
        // itself.
        MoveOrCopyToFolder(null, move: false);
    }

    private void menuItem_Menu_Task_MoveToFolder_Click(object sender, EventArgs e)
    {
        MoveOrCopyToFolder(null, move: true);
    }

    /// <summary>
    /// Acts only when the form has a task stored in a physical folder. Occurrences and exceptions
    /// of a recurring task are not moved as they are: a nonrecurring copy is created in the target
    /// folder instead. Any other item type goes to the shared helper.
    /// </summary>
    private void MoveOrCopyToFolder(Storage.Application.Folder targetFolder, bool move)
    {
        if (task != null && task.Folder?.IsPhysical == true)
        {
            if (task.Type == RecurringItemType.Exception || task.Type == RecurringItemType.Occurrence)
            {
                // With no folder given, the user picks a task folder. If the dialog is cancelled
                // or nothing is selected, targetFolder stays null and nothing is copied.
                if (targetFolder == null)
                {
                    using formSelectFolder selectFolderForm = new formSelectFolder(formSelectFolder.LastSelectedEventFolder, FolderType.Tasks, false, false);
                    if (selectFolderForm.ShowDialog(this) == DialogResult.OK && selectFolderForm.SelectedFolder != null)
                    {
                        targetFolder = selectFolderForm.SelectedFolder;
                    }
                }

                if (targetFolder != null)
                {
                    targetFolder.TaskItems.Add(UI.Schedule.CommonOperations.CreateNonrecurring(task, targetFolder));
                    // A move is a copy followed by removing the original from its folder. Changed
                    // is cleared before Close, so the form closes with its edits marked as not
                    // pending.
                    if (move)
                    {
                        task.Folder.TaskItems.Remove(task);
                        Changed = false;
                        Close();
                    }
                }
            }
            else
            {
                // Wraps the single task in a list for the shared helper. targetFolder is still
                // null when this is reached from a menu item.
                UI.Schedule.CommonOperations.MoveOrCopyToFolder(this, new List<TaskItem> { task }, targetFolder, move);
            }
        }
    }

    private void menuItem_Menu_Task_ShowAsIcal_Click(object sender, EventArgs e)
    {
        // The callback gets the TaskItem produced by SaveDataToTempTask and opens its iCalendar
        // source view.
        SaveDataToTempTask(delegate (TaskItem item)
        {
            formSource.CreateICalendarView(item).Show();
        });
    }

    private void menuItem_Menu_Task_Delete_Click(object sender, EventArgs e)
    {
        // Like copy and move, deletion is offered only for a task in a physical folder. The
        // drop-down handler enables these menu items under the same condition.
        if (task != null && task.Folder?.IsPhysical == true)
        {
            DetachFolderCallbacks();
            // Requests a non-permanent delete with confirmation and undo. The form closes only if
            // an item was deleted or an occurrence was changed. Any other result, such as a
            // declined confirmation, leaves the form open.
            UIUtils.DeleteItemsResult result = UIUtils.DeleteItemsWithUndo(new TaskItem[] { task }, permanently: false, noConfirmation: false, base.ParentForm);
            if (result.HasFlag(UIUtils.DeleteItemsResult.ItemsDeleted) || result.HasFlag(UIUtils.DeleteItemsResult.OccurrenceChanged))
            {
                Changed = false;
                Close();
            }
        }
    }

    private void menuItem_Menu_Tools_UseAutomaticSpellCheck_Click(object sender, EventArgs e)
    {
        // Toggles the description editor's automatic spell checking. The drop-down handler mirrors
        // this state in the menu item's check mark.
        text_General_Description.SpellCheckerActive = !text_General_Description.SpellCheckerActive;
    }

    private void menuItem_Menu_Tools_CheckSpelling_Click(object sender, EventArgs e)
    {
        text_General_Description.ShowSpellCheckForm();
    }

    private void menuItem_Menu_Tools_NextMisspelled_Click(object sender, EventArgs e)
    {
        text_General_Description.SpellChecker.MarkNextMisspelling();
    }

    private void menuItem_Menu_Tools_MarkAllMisspelled_Click(object sender, EventArgs e)
    {
        text_General_Description.SpellChecker.MarkAllMisspellings();
    }

    private void menuItem_Menu_Tools_Translate_Click(object sender, EventArgs e)
    {
        // Opens the translate dialog for the description editor's browser content.
        UIUtils.ShowTranslateDialog(text_General_Description.WebBrowser, false, null);
    }

    /// <summary>
    /// Copies the tag submenu's selection into the category combo and marks the form as edited.
    /// </summary>
    private void MenuItem_Menu_Task_Tag_CategoriesChanged(object sender, EventArgs e)
    {
        combo_General_Category.VisibleSelectedItems = menuItem_Menu_Task_Tag.SelectedCategoryNames;
        Changed = true;
    }

    /// <summary>
    /// Runs each time the menu drop-down opens, so tags, spell-check languages and item enablement
    /// reflect the current state rather than the state at construction.
    /// </summary>
    private void toolStripButton_Menu_DropDownOpening(object sender, CancelEventArgs e)
    {
        menuItem_Menu_Task_Tag.RefreshSubmenu();
        // Null entries are filtered out of the combo's selection before the cast, so the tag menu
        // receives only real names.
        menuItem_Menu_Task_Tag.SelectedCategoryNames = combo_General_Category.AllSelectedItems.Where((string i) => i != null).Cast<string>().ToList();
        menuItem_Menu_Tools_SpellCheckLanguage.DropDownItems.Clear();
        // The language list is cleared first and then refilled by the spell-checker handler. If
        // there is no handler, the submenu stays empty.
        text_General_Description.SpellCheckerHandler?.CreateContextMenu(menuItem_Menu_Tools_SpellCheckLanguage.DropDownItems);
        // If attendees is null, the lifted comparison null > 0 is false, so Send Email is disabled
        // just as for an empty list.
        menuItem_Menu_Task_SendEmail.Enabled = attendees?.Count() > 0;
        menuItem_Menu_Tools_UseAutomaticSpellCheck.Checked = text_General_Description.SpellCheckerActive;
        // One chained assignment gives Delete, Copy and Move the same enabled state.
        menuItem_Menu_Task_Delete.Enabled = (menuItem_Menu_Task_CopyToFolder.Enabled = (menuItem_Menu_Task_MoveToFolder.Enabled = (task != null && task.Folder != null && task.Folder.IsPhysical)));
        if (task != null)
        {
            // Only the role is needed, so both out values are discarded. Reply is disabled only
            // for the Dummy role.
            ScheduleUserRole scheduleUserRole = task.GetScheduleUserRole(out _, out _);
            menuItem_Menu_Task_Reply.Enabled = scheduleUserRole != ScheduleUserRole.Dummy;
        }
        else
        {
            menuItem_Menu_Task_Reply.Enabled = (menuItem_Menu_Task_ReplyAll.Enabled = false);
        }
    }

    private void text_General_Description_ToolBarCustomizeNeeded(object sender, EventArgs e)
    {
        using FormEditToolStripItems formEditToolStripItems = new FormEditToolStripItems(new ToolStripItemsLoader[] { toolStripItemsLoader_HtmlEditor });
        // Lets the user customize the HTML editor toolbar through its loader.
        formEditToolStripItems.ShowDialog(this);
    }

    /// <summary>
    /// Hides the label and editor of each field flagged in UnsupportedFields and shows those that
    /// are not flagged, then resizes the form.
    /// </summary>
    private void CheckUnsupportedFields()
    {
        UnsupportedFields unsupportedFields = UnsupportedFields;
        label_Location.Visible = (text_General_Location.Visible = !unsupportedFields.HasFlag(UnsupportedFields.Location));
        // When attendees and organizer are unsupported, the existing contacts are discarded rather
        // than only hidden. schedulingChanged is set so the removal counts as a scheduling change.
        if (unsupportedFields.HasFlag(UnsupportedFields.AttendeesAndOrganizer))
        {
            controlDisplayContactContainer.Controls.Clear();
            attendees.Clear();
            organizer = null;
            schedulingChanged = true;
            tableLayout_Assign.Visible = (label_AssignTo.Visible = false);
        }
        else
        {
            // When attendees are supported, the assignment row is shown only in advanced form
            // mode.
            tableLayout_Assign.Visible = (label_AssignTo.Visible = formMode == FormMode.Advanced);
        }

        label_Category.Visible = (combo_General_Category.Visible = (menuItem_Menu_Task_Tag.Visible = !unsupportedFields.HasFlag(UnsupportedFields.Category)));
        label_Start.Visible = (date_General_StartDate.Visible = !unsupportedFields.HasFlag(UnsupportedFields.StartDate));
        label_Recurrence.Visible = (comboRecurrence.Visible = !unsupportedFields.HasFlag(UnsupportedFields.Recurrence));
        setAttachmentsLabel(!unsupportedFields.HasFlag(UnsupportedFields.Attachments));
        label_Reminder.Visible = (date_General_ReminderDate.Visible = (date_General_ReminderTime.Visible = !unsupportedFields.HasFlag(UnsupportedFields.Reminder)));
        label_Complete.Visible = (numeric_General_Percent.Visible = !unsupportedFields.HasFlag(UnsupportedFields.Progress));
        check_Private.Visible = !unsupportedFields.HasFlag(UnsupportedFields.Sensitivity);
        // Image insertion is only ever switched off here, never back on, even if a later check no
        // longer flags images.
        if (text_General_Description.AllowImageInsertion && unsupportedFields.HasFlag(UnsupportedFields.Image))
        {
            text_General_Description.AllowImageInsertion = false;
        }

        // Recalculated after all visibility changes, because hidden rows change the required size.
        setFormSize();
    }

    private void ReloadDropDownButtonQuickText()
    {
        if (stripButton_QuickTexts.DropDown == null)
        {
            // Reading DropDownItems makes the WinForms drop-down item create its default DropDown,
            // so the overload below never receives null.
            _ = stripButton_QuickTexts.DropDownItems;
        }

        ReloadDropDownButtonQuickText(stripButton_QuickTexts.DropDown);
    }

    /// <summary>
    /// Rebuilds the quick-text list from scratch: sorted snippets, a separator only when there are
    /// any, then Manage. A search box is added at the top when the list is long.
    /// </summary>
    private void ReloadDropDownButtonQuickText(ToolStripDropDown dropDown)
    {
        dropDown.SuspendLayout();
        ToolStripItemCollection items = dropDown.Items;
        items.Clear();
        IReadOnlyList<Snippet> sortedQuickTexts = Program.Snippets.SortedQuickTexts;
        if (sortedQuickTexts.Count > 0)
        {
            int index = 0;
            foreach (Snippet quickText in sortedQuickTexts)
            {
                ToolStripMenuItemEx menuItem = new ToolStripMenuItemEx(quickText.Name.EscapeAmpersand())
                {
                    Tag = quickText
                };
                // Only the first nine quick texts get shortcuts. Index 0 maps to Ctrl+Shift+1, and
                // index 8 maps to Ctrl+Shift+9.
                if (index < 9)
                {
                    menuItem.ShortcutKeys = Keys.Control | Keys.Shift | (Keys.D1 + index);
                }

                items.Add(menuItem);
                // The handler is shared with the Manage item and tells the two apart by Tag type.
                menuItem.Click += stripDropDownButton_QuickTexts_MenuItem_Click;
                index++;
            }

            items.Add(new ToolStripSeparator());
        }

        items.Add(new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.Manage2, null, stripDropDownButton_QuickTexts_MenuItem_Click)
        {
            Tag = "Manage"
        });
        // The count includes the separator and Manage, so for example six quick texts plus those
        // two items reach 8 and get a search box. The box is not added on macOS.
        if (!OperatingSystem.IsMacOS() && dropDown.Items.Count >= 8)
        {
            ToolStripSearchTextBox searchItem = CreateSearchMenuItem();
            dropDown.Items.Insert(0, searchItem);
            // The box is resized on every opening to the menu's text-area width, because that
            // width depends on the items present.
            dropDown.Opening += delegate (object _, CancelEventArgs e)
            {
                if (dropDown is ToolStripDropDownMenu toolStripDropDownMenu)
                {
                    Size size = searchItem.Size;
                    size.Width = CommonUIUtils.GetTextRectangle(toolStripDropDownMenu).Width;
                    searchItem.Size = size;
                }
            };
        }

        dropDown.ResumeLayout();
    }

    private static ToolStripSearchTextBox CreateSearchMenuItem()
    {
        ToolStripSearchTextBox searchTBox = new ToolStripSearchTextBox();
        // The placeholder is the localized "Search" followed by U+200C. The handler compares
        // against exactly this string, so an untouched box is treated as an empty filter.
        searchTBox.SearchText = MailClient.Resources.UI.Forms.Search + "\u200C";
        searchTBox.TextChanged += delegate
        {
            if (searchTBox.Parent is ToolStripDropDownMenu toolStripDropDownMenu)
            {
                string searchText = searchTBox.SearchText;
                if (string.Equals(searchText, MailClient.Resources.UI.Forms.Search + "\u200C", StringComparison.Ordinal))
                {
                    searchText = string.Empty;
                }

                bool foundItems = false;
                // Only items tagged with a Snippet are filtered. The loop stops at the first
                // separator after them, so Manage and anything below it always stay visible.
                foreach (object item in toolStripDropDownMenu.Items)
                {
                    if (item is ToolStripMenuItemEx toolStripMenuItemEx)
                    {
                        if (toolStripMenuItemEx.Tag is Snippet)
                        {
                            toolStripMenuItemEx.Available = searchText.HasFilterMatch(toolStripMenuItemEx.Text);
                            foundItems = true;
                        }
                    }
                    else if (item is ToolStripSeparator && foundItems)
                    {
                        break;
                    }
                }
            }
        };
        return searchTBox;
    }

    private void stripDropDownButton_QuickTexts_MenuItem_Click(object sender, EventArgs e)
    {
        ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
        if (toolStripMenuItem?.Tag is Snippet snippet)
        {
            // The snippet's styles are passed through WrapStyles with a fresh random id, and the
            // inserted body is wrapped in a span with that same id.
            if (!string.IsNullOrEmpty(snippet.Styles))
            {
                string randomTagId = HtmlUtils.GetRandomTagId();
                text_General_Description.WebBrowser.InsertStyle(CssUtils.WrapStyles(snippet.Styles, randomTagId));
                text_General_Description.WebBrowser.SetSelectedHtml(string.Format("<span id=\"{0}\">{1}</span>", randomTagId, GetConvertedSnippetHtml(snippet.Body)));
            }
            else
            {
                text_General_Description.WebBrowser.SetSelectedHtml(GetConvertedSnippetHtml(snippet.Body));
            }

            // Each script checks that its function exists before calling it, so editors without
            // the placeholder support are left unchanged.
            text_General_Description.WebBrowser.ExecuteJavaScript("if (typeof(addPlaceholderCallbacks) !== 'undefined') addPlaceholderCallbacks();");
            // Moves to the first placeholder only if the inserted body contains the placeholder
            // marker.
            if (snippet.Body.Contains("_em_placeholder"))
            {
                text_General_Description.WebBrowser.ExecuteJavaScript("if (typeof(findNextPlaceholder) !== 'undefined') findNextPlaceholder(false);");
            }
        }
        else if (string.Equals(toolStripMenuItem?.Tag as string, "Manage"))
        {
            using FormSnippets formSnippets = new FormSnippets(SnippetType.QuickText);
            formSnippets.ShowDialog(this);
            // The list is rebuilt only when the snippet manager reports changes.
            if (formSnippets.WasChanged)
            {
                ReloadDropDownButtonQuickText();
            }
        }
    }

    private void ReloadDropDownButtonSignature()
    {
        if (stripButton_Signatures.DropDown == null)
        {
            // As with quick texts, this access guarantees a non-null DropDown.
            _ = stripButton_Signatures.DropDownItems;
        }

        ReloadDropDownButtonSignature(stripButton_Signatures.DropDown);
    }

    /// <summary>
    /// With signatures present, the order is: None, separator, signatures, separator, the
    /// insert-at-caret submenu listing the same signatures, separator, Manage. With no signatures,
    /// only Manage is added.
    /// </summary>
    private void ReloadDropDownButtonSignature(ToolStripDropDown dropDown)
    {
        dropDown.SuspendLayout();
        ToolStripItemCollection items = dropDown.Items;
        items.Clear();
        IReadOnlyList<Snippet> sortedSignatures = Program.Snippets.SortedSignatures;
        if (sortedSignatures.Count > 0)
        {
            items.Add(new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.None, null, signatureMenuItem_Click)
            {
                Tag = "None"
            });
            items.Add(new ToolStripSeparator());
            int index = 0;
            foreach (Snippet signature in sortedSignatures)
            {
                ToolStripMenuItemEx menuItem = new ToolStripMenuItemEx(signature.Name.EscapeAmpersand())
                {
                    Tag = signature
                };
                if (index < 9)
                {
                    // Signature shortcuts are Ctrl+1 to Ctrl+9, without Shift, so they do not
                    // collide with the Ctrl+Shift quick-text shortcuts.
                    menuItem.ShortcutKeys = Keys.Control | (Keys.D1 + index);
                }

                items.Add(menuItem);
                menuItem.Click += signatureMenuItem_Click;
                index++;
            }

            items.Add(new ToolStripSeparator());
            ToolStripMenuItemEx insertOnCaretMenuItem = new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.InsertSignatureOnCaret)
            {
                Tag = "InsertOnCaret"
            };
            // Submenu entries have no Click handler of their own. Their clicks reach
            // insertOnCaretMenuItem_DropDownItemClicked through this event.
            insertOnCaretMenuItem.DropDownItemClicked += insertOnCaretMenuItem_DropDownItemClicked;
            foreach (Snippet signature in sortedSignatures)
            {
                ToolStripMenuItem item = new ToolStripMenuItemEx(signature.Name.EscapeAmpersand())
                {
                    Tag = signature
                };
                insertOnCaretMenuItem.DropDownItems.Add(item);
            }

            items.Add(insertOnCaretMenuItem);
            items.Add(new ToolStripSeparator());
        }

        items.Add(new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.Manage2, null, signatureMenuItem_Click)
        {
            Tag = "Manage"
        });
        dropDown.ResumeLayout();
    }

    private void signatureMenuItem_Click(object sender, EventArgs e)
    {
        ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
        // Dispatches on Tag: Manage opens the editor, the insert-at-caret parent item is ignored,
        // and anything else, including None, selects a signature.
        if (string.Equals(toolStripMenuItem.Tag as string, "Manage"))
        {
            using FormSnippets formSnippets = new FormSnippets(SnippetType.Signature);
            formSnippets.ShowDialog(this);
            if (formSnippets.WasChanged)
            {
                ReloadDropDownButtonSignature();
            }
        }
        else if (!string.Equals(toolStripMenuItem.Tag as string, "InsertOnCaret"))
        {
            // Works on a copy of the items. Each menu item is checked only when its Tag equals the
            // clicked Tag, which gives radio-style selection, and separators are skipped.
            List<ToolStripItem> list = new List<ToolStripItem>();
            list.AddRange(stripButton_Signatures.DropDownItems.Cast<ToolStripItem>());
            foreach (ToolStripItem item in list)
            {
                if (item is ToolStripMenuItem otherMenuItem && toolStripMenuItem.Tag != null)
                {
                    otherMenuItem.Checked = toolStripMenuItem.Tag.Equals(otherMenuItem.Tag);
                }
            }

            // ReplaceSignature reads the selection from here. For None, the string tag makes "as
            // Snippet" yield null.
            stripButton_Signatures.Tag = toolStripMenuItem.Tag;
            ReplaceSignature();
        }
    }

    private void insertOnCaretMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        // Inserts the signature at the caret without replacing the current one. Unlike quick
        // texts, the styles are inserted without the random-id wrapping.
        if (e.ClickedItem is ToolStripMenuItem toolStripMenuItem && toolStripMenuItem.Tag is Snippet snippet)
        {
            if (!string.IsNullOrEmpty(snippet.Styles))
            {
                text_General_Description.WebBrowser.InsertStyle(snippet.Styles);
            }

            text_General_Description.WebBrowser.SetSelectedHtml(GetConvertedSnippetHtml(snippet.Body));
        }
    }

    /// <summary>
    /// Removes the previous signature's styles by their title, builds the new signature HTML and
    /// hands it to a replacement script. A null snippet, from None or no selection, is still passed
    /// to GetSignatureCode.
    /// </summary>
    private void ReplaceSignature()
    {
        Snippet snippet = stripButton_Signatures.Tag as Snippet;
        text_General_Description.WebBrowser.RemoveStyleWithTitle("signatureStyle");
        string text = GetConvertedSnippetHtml(BaseSnippetList.GetSignatureCode(snippet, null, null));
        if (snippet != null && !string.IsNullOrEmpty(snippet.Styles))
        {
            string randomTagId = HtmlUtils.GetRandomTagId();
            // The styles are inserted under the "signatureStyle" title, so the next replacement
            // can remove them.
            text_General_Description.WebBrowser.InsertStyle(CssUtils.WrapStyles(snippet.Styles, randomTagId), "signatureStyle");
            // The signature is wrapped in a div carrying the same random id that the wrapped
            // styles were given.
            text = string.Format("<div id=\"{0}\">{1}</div>", randomTagId, text);
        }

        text_General_Description.WebBrowser.ExecuteJavaScript(WebBrowserJsUtils.GetReplaceSignatureJS(text));
    }

    /// <summary>
    /// Returns an empty string for null or empty input. Otherwise it replaces emoticons using the
    /// form's scale factor when the ReplaceEmoticonsOnRead setting is on, or returns the HTML
    /// unchanged when it is off.
    /// </summary>
    private string GetConvertedSnippetHtml(string html)
    {
        if (string.IsNullOrEmpty(html))
        {
            return string.Empty;
        }

        if (Program.Settings.ReplaceEmoticonsOnRead)
        {
            return Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(html, this.GetScaleFactor());
        }

        return html;
    }

    /// <summary>
    /// Rebuilds both drop-downs whenever UI settings change.
    /// </summary>
    private void UISettingsManager_SettingsChanged(object sender, EventArgs e)
    {
        ReloadDropDownButtonSignature();
        ReloadDropDownButtonQuickText();
    }
}
