/*
 * Provides a borderless dialog for creating or editing a quick action, which has a name, an
 * optional keyboard shortcut and an ordered list of actions shown in a three-column data grid. The
 * working list lives in the actions field as UIAction wrappers. Every add, delete, move or
 * drag-drop changes that list first and then calls RefreshQuickAction, which rebinds the grid and
 * re-runs UpdateButtons. The static GetActionData opens the editor that fits each action type and
 * returns the chosen value, or null. Shortcut keys are captured in KeyDown, checked for clashes
 * and kept in lastShortcutUsed and lastShortcutString until SaveQuickAction validates everything
 * and writes back or creates a new quick action.
 */
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.Themes;
using MailClient.HtmlConversion;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Properties;
using MailClient.QuickActions;
using static MailClient.Reminders.Common;
using MailClient.Settings;
using MailClient.UI.Controls.SettingsControls;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FormsResources = MailClient.Resources.UI.Forms;
using KeysExtensions = MailClient.Common.UI.KeysExtensions;
using MessageBox = MailClient.Common.UI.MessageBox;
using Message = System.Windows.Forms.Message;
using Shortcut = MailClient.UI.Shortcuts.Shortcut;
using ShortcutsResources = MailClient.Resources.UI.Shortcuts;

namespace MailClient.UI.Forms
{
        /// <summary>
        /// Quick action add/edit dialog.
        /// </summary>
        public class formQuickAction : BorderlessBaseFormWithToolbar
        {
                #region constants

                /// <summary>
                /// The quick action being edited, or null when the dialog creates a new one.
                /// SaveQuickAction uses it to choose between updating in place and creating. The
                /// shortcut check also uses it, so that the action's own current shortcut is not
                /// reported as a clash.
                /// </summary>
                private readonly IQuickAction quickAction;

                #endregion

                #region members

                /// <summary>
                /// Fixed-width image column. Its cell images are not read from a bound property but
                /// are supplied by dataGridQuickActions_CellNeedImage.
                /// </summary>
                private readonly DataGridColumn iconColumn;
                /// <summary>
                /// Read-only column showing the action type name. It is bound through nameof, so
                /// the binding follows a rename of the UIAction property.
                /// </summary>
                private readonly DataGridColumn actionTypeColumn;
                /// <summary>
                /// Read-only column showing the human-readable value text that
                /// UIAction.RefreshDisplayValue computes.
                /// </summary>
                private readonly DataGridColumn actionValueColumn;

                /// <summary>
                /// Working action list in display order. It is the data source of every grid
                /// refresh and the list that SaveQuickAction maps back to actions. Grid row indexes
                /// and indexes into this list are treated as the same throughout the move and
                /// drag-drop code.
                /// </summary>
                private readonly List<UIAction> actions = new List<UIAction>();
                /// <summary>
                /// Shortcuts of the General group, which a quick action shortcut must not
                /// duplicate. Filled in the constructor, and stays empty in design mode because the
                /// constructor returns before that step.
                /// </summary>
                private readonly List<Shortcut> mainShortcuts = new List<Shortcut>();

                /// <summary>
                /// Key data of the accepted shortcut as an int. The value 0 (Keys.None) means no
                /// shortcut, and it is saved as it stands when the shortcut was cleared or never
                /// accepted.
                /// </summary>
                private int lastShortcutUsed;
                /// <summary>
                /// Display text of the accepted shortcut. The TextChanged handler forces the text
                /// box back to this value, so only code that updates this field first can change
                /// what the box shows.
                /// </summary>
                private string lastShortcutString = string.Empty;
                /// <summary>
                /// Icon edge length, 16 pixels scaled for the form's DPI. CellNeedImage asks for
                /// images of this size, and OnDpiChanged recomputes it.
                /// </summary>
                private int scaled16;
                /// <summary>
                /// Row index before which the drop marker is drawn during a drag. A value equal to
                /// RowCount means after the last row, and -1 means no marker is painted.
                /// </summary>
                private int dragDropDelimiterLine = -1;

                #endregion

                #region constructors

                /// <summary>
                /// Builds the controls, toolbar images and grid columns shared by both construction
                /// paths. The public constructor chains here before loading any existing quick
                /// action.
                /// </summary>
                private formQuickAction()
                {
                        this.InitializeComponent();

                        this.stripButton_ActionButton.ImageList = MultiResImageResources.Save;
                        this.stripButton_Add.ImageList = MultiResImageResources.New;
                        this.stripButton_Edit.ImageList = MultiResImageResources.Edit;
                        this.stripButton_Delete.ImageList = MultiResImageResources.Trash;
                        this.stripButton_MoveUp.ImageList = MultiResImageResources.Up;
                        this.stripButton_MoveDown.ImageList = MultiResImageResources.Down;

                        // The three columns are created once here, and SetDatagridColumns then
                        // installs them in icon, type and value order.
                        this.iconColumn = new DataGridColumn(string.Empty, string.Empty, 24)
                        {
                                UseFixedWidth = true,
                                UseBindingImages = true,
                                UseCustomBinding = true,
                                ContentVerticalAlign = VerticalAlignment.Middle,
                        };
                        this.actionTypeColumn = new DataGridColumn(string.Empty, 200)
                        {
                                Binding = nameof(UIAction.ActionName),
                                PreferredWidth = 50,
                                Text = FormsResources.QuickActionType,
                                EditMode = EditModeType.ReadOnly,
                        };
                        this.actionValueColumn = new DataGridColumn(string.Empty, 50)
                        {
                                Binding = nameof(UIAction.ActionValueDisplay),
                                Text = FormsResources.QuickActionValue,
                                EditMode = EditModeType.ReadOnly,
                        };
                        this.SetDatagridColumns();

                        // In design mode, setup stops here: the General shortcuts, the scaled
                        // size, the icons and the drag-drop handlers are not set up.
                        if(UIUtils.DesignMode == true)
                        {
                                return;
                        }

                        // Only the General group is checked for clashes. The group name is trimmed
                        // and compared without regard to case.
                        this.mainShortcuts = ShortcutManager.GetAllShortcuts().Where(s => s.GroupNameInvariant.Trim().Equals("General", StringComparison.OrdinalIgnoreCase)).ToList();

                        this.scaled16 = ScaleUtils.Scale(this, 16);
                        this.Icon = MailClient.Properties.Resources.icon_quickaction;
                        this.IconLight = MailClient.Properties.Resources.icon_quickaction_white;

                        // Drag reordering and painting of the drop marker are hooked up here
                        // rather than in InitializeComponent, so they are never active in the
                        // designer.
                        this.dataGridQuickActions.AfterPaint += this.dataGridQuickActions_AfterPaint;
                        this.dataGridQuickActions.ItemDrag += this.dataGridQuickActions_ItemDrag;
                        this.dataGridQuickActions.DragDrop += this.dataGridQuickActions_DragDrop;
                        this.dataGridQuickActions.DragEnter += this.dataGridQuickActions_DragEnter;
                        this.dataGridQuickActions.DragOver += this.dataGridQuickActions_DragOver;
                        this.dataGridQuickActions.DragLeave += this.dataGridQuickActions_DragLeave;
                }

                /// <summary>
                /// Null opens an empty dialog for a new quick action. Otherwise the name, the
                /// wrapped actions and the shortcut are loaded from the given one. Nothing is
                /// written back to it until SaveQuickAction succeeds, except data edits made
                /// through UIAction.ActionData.
                /// </summary>
                public formQuickAction(IQuickAction? quickAction) : this()
                {
                        if(quickAction != null)
                        {
                                this.quickAction = quickAction;
                                this.actions = quickAction.Actions.Select(a => new UIAction(a)).ToList();
                                this.controlTextBox_Name.Text = this.quickAction.Name;
                                // The stored shortcut is shown and kept only when ShortcutManager
                                // reports it as a valid sequence. If it is not valid, the box
                                // stays empty and lastShortcutUsed stays 0, so saving without a
                                // new key press stores no shortcut.
                                string display = ShortcutManager.GetSequenceString(this.quickAction.Shortcut, out var sequenceValid);
                                if(sequenceValid == true)
                                {
                                        this.controlTextBox_Shortcut.Text = this.lastShortcutString = display;
                                        this.lastShortcutUsed = this.quickAction.Shortcut;
                                }
                        }
                }

                /// <summary>
                /// Recomputes the scaled icon size after a DPI change, so later CellNeedImage
                /// requests use the new size.
                /// </summary>
                protected override void OnDpiChanged(DpiChangedEventArgs e)
                {
                        base.OnDpiChanged(e);

                        this.scaled16 = ScaleUtils.Scale(this, 16);
                }

                #endregion

                #region public methods

                /// <summary>
                /// Opens the editor that fits the action type, prefilled from existingData, and
                /// returns the new value. Null means cancelled, unusable existing data or a type
                /// without an editor. The shape of the result depends on the type: a folder path,
                /// an array of addresses or category names, a snippet or template UniqueId,
                /// classification data, an address string, an int, an attachment object, or subject
                /// or HTML text. UIAction.RefreshDisplayValue reads these same shapes back.
                /// </summary>
                public static object? GetActionData(ActionType actionType, object? existingData, IWin32Window parent)
                {
                        // Folder actions store the chosen folder's path. A folder flagged NoSelect
                        // counts as no choice and yields null.
                        if(actionType == ActionType.MoveInFolder || actionType == ActionType.CopyToFolder)
                        {
                                formSelectFolder.FormSelectFolderOptions options = new formSelectFolder.FormSelectFolderOptions
                                {
                                        Folder = Program.AccountManager.GetFolder(existingData?.ToString()),
                                        FolderType = MailClient.Storage.Application.FolderType.Mail,
                                        DefaultTypeOnly = true,
                                        ShowArchive = true,
                                };
                                using formSelectFolder form = new formSelectFolder(options);
                                if(form.ShowDialog(parent) == DialogResult.OK && form.SelectedFolder is not null && !form.SelectedFolder.Flags.HasFlag(MailClient.Storage.FolderFlags.NoSelect))
                                {
                                        return form.SelectedFolder.Path;
                                }
                        }
                        else if(actionType == ActionType.SendTo || actionType == ActionType.CarbonCopyTo || actionType == ActionType.BlindCarbonCopyTo)
                        {
                                // Address data must be null or a string array. Any other type
                                // returns null at once, without showing a dialog.
                                string[]? existingAdresses = existingData switch
                                {
                                        null => Array.Empty<string>(),
                                        string[] values => values,
                                        _ => null,
                                };
                                if(existingAdresses == null)
                                {
                                        return null;
                                }

                                // An empty AllowedMatchType array is passed, so the selector
                                // offers no match type choices.
                                RuleFromAddressUIConfiguration parameters = new RuleFromAddressUIConfiguration()
                                {
                                        AllowedMatchType = Array.Empty<MatchType>(),
                                };
                                using wizardRuleFormAddressSelector formAddress = new wizardRuleFormAddressSelector(existingAdresses, parameters);
                                formAddress.Text = ActionTypeConvert.GetActionName(actionType);
                                // Confirming with an empty address list is treated like a cancel
                                // and returns null.
                                if(formAddress.ShowDialog(parent) == DialogResult.OK && formAddress.Addresses.Length > 0)
                                {
                                        return formAddress.Addresses;
                                }
                        }
                        else if(actionType == ActionType.UseSnippet || actionType == ActionType.UseSignature)
                        {
                                // Snippets and signatures share one path; only the source list
                                // differs.
                                IEnumerable<MailClient.Storage.Application.Snippet.Snippet> source = actionType == ActionType.UseSnippet ? Program.Snippets.QuickTexts : Program.Snippets.Signatures;
                                // Stored data is parsed back from its text form with Guid.Parse,
                                // so a value that is not in a Guid format throws a FormatException
                                // here.
                                Guid existingGuid = existingData != null ? Guid.Parse(existingData.ToString()) : Guid.Empty;
                                var existing = source.FirstOrDefault(qt => qt.UniqueId == existingGuid);
                                using wizardRuleFormDropdownSelector form = new wizardRuleFormDropdownSelector();
                                // Items are offered sorted by name. The result is the UniqueId of
                                // the chosen item, or null when no item is selected.
                                form.SetDataSource(source.OrderBy(s => s.Name), existing);
                                if(form.ShowDialog(parent) == DialogResult.OK)
                                {
                                        return form.GetSelectedItem<MailClient.Storage.Application.Snippet.Snippet>()?.UniqueId;
                                }
                        }
                        else if(actionType == ActionType.UseTemplate)
                        {
                                var templates = Program.Templates;
                                // Same Guid round trip as for snippets, against the template list.
                                Guid existingGuid = existingData != null ? Guid.Parse(existingData.ToString()) : Guid.Empty;
                                var existing = templates.FirstOrDefault(qt => qt.UniqueId == existingGuid);
                                using wizardRuleFormDropdownSelector form = new wizardRuleFormDropdownSelector();
                                form.SetDataSource(templates.OrderBy(t => t.Name), existing);
                                if(form.ShowDialog(parent) == DialogResult.OK)
                                {
                                        return form.GetSelectedItem<MailClient.Storage.Application.Template.Template>()?.UniqueId;
                                }
                        }
                        else if(actionType == ActionType.AddCategory || actionType == ActionType.RemoveCategory)
                        {
                                // Category data follows the address rule: null starts with an
                                // empty selection, and a non-array value returns null.
                                string[]? existingCategories = existingData switch
                                {
                                        null => Array.Empty<string>(),
                                        string[] values => values,
                                        _ => null,
                                };
                                if(existingCategories == null)
                                {
                                        return null;
                                }
                                using wizardRuleFormCategorySelector form = new wizardRuleFormCategorySelector(null, existingCategories);
                                if(form.ShowDialog(parent) == DialogResult.OK)
                                {
                                        string[] selected = form.SelectedCategoryNames.ToArray();
                                        // An empty selection returns null, not an empty array.
                                        return selected.Any() == true ? selected : null;
                                }
                        }
                        else if(actionType == ActionType.AddCategoryFromClassification)
                        {
                                using FormNewClassificationSelector form = new FormNewClassificationSelector(Enum.GetValues<MailClassification>().Except(new[] { MailClassification.Any }).ToArray());
                                // Existing classification data is used only when its
                                // classification value is non-negative. Otherwise the form starts
                                // with lookup of similar mail off and adding to custom rules on.
                                if(existingData is QuickActions.Classification.ClassificationQuickActionData existing && (int) existing.Classification >= 0)
                                {
                                        form.SelectedClassification = existing.Classification;
                                        form.LookupAllSimilar = existing.LookupAllSimilar;
                                        form.AddToCustomRules = !existing.DoNotAddRules;
                                }
                                else
                                {
                                        form.LookupAllSimilar = false;
                                        form.AddToCustomRules = true;
                                }
                                // A negative selection counts as no choice. When the form's
                                // nullable flags are unset, they fall back to false and true,
                                // matching the defaults above. AddToCustomRules is stored inverted
                                // as DoNotAddRules.
                                if(form.ShowDialog(parent) == DialogResult.OK && (int) form.SelectedClassification >= 0)
                                {
                                        return new QuickActions.Classification.ClassificationQuickActionData
                                        {
                                                Classification = form.SelectedClassification,
                                                LookupAllSimilar = form.LookupAllSimilar ?? false,
                                                DoNotAddRules = !(form.AddToCustomRules ?? true),
                                        };
                                }
                        }
                        else if(actionType == ActionType.ReplyTo)
                        {
                                // The box starts with the previous address and, after a failed
                                // attempt, with the text just typed.
                                string existingEmail = existingData?.ToString() ?? string.Empty;
                                bool invalidEmail;
                                // Cancelling leaves invalidEmail false, so the loop ends and the
                                // method falls through to return null.
                                do
                                {
                                        invalidEmail = false;
                                        using FormInputBox inputbox = new FormInputBox(FormsResources.EnterEmailAddress, FormsResources.EnterReplyToAddress, existingEmail, false);
                                        if(inputbox.ShowDialog(parent) == DialogResult.OK)
                                        {
                                                existingEmail = inputbox.Result;
                                                // Two checks apply: the text needs at least one
                                                // match of the email-only pattern and must also
                                                // parse through MailAddress.TryCreateFromDisplay.
                                                invalidEmail = HtmlConversion.HtmlConversion.EmailOnlyDetectionRegularExpression.Matches(inputbox.Result).Count == 0;
                                                _ = MailAddress.TryCreateFromDisplay(inputbox.Result, out var address);
                                                if(invalidEmail == true || address == null)
                                                {
                                                        MessageBox.Show(parent, FormsResources.TheAddressYouEnteredIsInvalid, FormsResources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        // continue jumps to the while test, so the box
                                                        // reopens only when the pattern check failed. If
                                                        // only the parse failed, invalidEmail is false, the
                                                        // loop ends after the error message and null is
                                                        // returned.
                                                        continue;
                                                }

                                                // The string form of the parsed address is stored,
                                                // not the raw input.
                                                return address.ToString();
                                        }
                                }
                                while(invalidEmail);
                        }
                        else if(actionType == ActionType.SnoozeUntil)
                        {
                                // Every SnoozeOptions value is listed in GetValues order, and the
                                // position of the chosen text in that list is returned. For
                                // example, choosing the third entry returns 2.
                                List<string> snoozeValues = Enum.GetValues<SnoozeOptions>().Select(v => MailClient.Reminders.Common.GetSnoozeText(v)).ToList();
                                using wizardRuleFormDropdownSelector form = new wizardRuleFormDropdownSelector();
                                form.SetDataSource(snoozeValues, existingData != null ? MailClient.Reminders.Common.GetSnoozeText((SnoozeOptions) existingData) : (string?) null);
                                if(form.ShowDialog(parent) == DialogResult.OK)
                                {
                                        string selected = form.GetSelectedItem<string>()!;
                                        if(selected != null)
                                        {
                                                return snoozeValues.IndexOf(selected);
                                        }
                                }
                        }
                        else if(actionType == ActionType.WatchForNotRepliedTo)
                        {
                                // Watch is left out of the offered values, and the returned
                                // position is shifted up by one. For example, choosing the first
                                // listed entry returns 1.
                                List<string> values = Enum.GetValues<MailNotificationNotifyWhenNotRepliedOptions>().Except(new MailNotificationNotifyWhenNotRepliedOptions[] { MailNotificationNotifyWhenNotRepliedOptions.Watch }).Select(v => MailClient.Reminders.Common.GetWatchForNotRepliedText(v)).ToList();
                                using wizardRuleFormDropdownSelector form = new wizardRuleFormDropdownSelector();
                                form.SetDataSource(values, existingData != null ? MailClient.Reminders.Common.GetWatchForNotRepliedText((MailNotificationNotifyWhenNotRepliedOptions) existingData) : (string?) null);
                                if(form.ShowDialog(parent) == DialogResult.OK)
                                {
                                        string selected = form.GetSelectedItem<string>()!;
                                        if(selected != null)
                                        {
                                                // A chosen text is always in the list it came from,
                                                // so IndexOf does not return -1 here.
                                                return values.IndexOf(selected) + 1;
                                        }
                                }
                        }
                        else if(actionType == ActionType.AddAttachment)
                        {
                                using OpenFileDialog dlg = new OpenFileDialog();
                                // Exactly one existing file can be picked. Its file name and full
                                // contents are read into memory and stored in the action.
                                dlg.RestoreDirectory = true;
                                dlg.CheckFileExists = true;
                                dlg.CheckPathExists = true;
                                dlg.Multiselect = false;

                                // Only InvalidOperationException is caught and reported in a
                                // message box. Exceptions thrown by File.ReadAllBytes are of other
                                // types and propagate to the caller.
                                try
                                {
                                        if(dlg.ShowDialog() == DialogResult.OK)
                                        {
                                                string? file = dlg.FileNames.First();
                                                if(file != null)
                                                {
                                                        return new ActionAttachment(Path.GetFileName(file), File.ReadAllBytes(file));
                                                }
                                        }
                                }
                                catch(InvalidOperationException ex)
                                {
                                        MessageBox.Show(parent, string.Format(FormsResources.OpeningFilesFailed, ex.Message), FormsResources.OpeningFilesFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                        }
                        else if(actionType == ActionType.DeferSend)
                        {
                                // The values are sorted by numeric value and the lowest two are
                                // dropped, so they cannot be chosen. The enum value itself is
                                // returned, not the list position. For example, choosing the first
                                // listed entry returns the third-lowest value.
                                List<SendLaterOption> values = Enum.GetValues<SendLaterOption>().OrderBy(i => (int) i).Skip(2).ToList();
                                List<string> names = values.Select(formSendMail.GetSendLaterText).ToList();

                                using wizardRuleFormDropdownSelector form = new wizardRuleFormDropdownSelector();
                                form.SetDataSource(names, existingData != null ? formSendMail.GetSendLaterText((SendLaterOption) existingData) : (string?) null);
                                if(form.ShowDialog(parent) == DialogResult.OK)
                                {
                                        string selected = form.GetSelectedItem<string>()!;
                                        if(selected != null)
                                        {
                                                // names and values are built in the same order, so
                                                // the position of a name picks its matching enum
                                                // value.
                                                return (int) values[names.IndexOf(selected)];
                                        }
                                }
                        }
                        else if(actionType == ActionType.ReplaceSubject)
                        {
                                // Returns whatever text the input box confirmed, with the current
                                // subject as the starting text.
                                string existingSubject = existingData?.ToString() ?? string.Empty;
                                using FormInputBox inputbox = new FormInputBox(FormsResources.QuickActionsSubjectDescription, FormsResources.QuickActionsSubject, existingSubject, false);
                                if(inputbox.ShowDialog(parent) == DialogResult.OK)
                                {
                                        return inputbox.Result;
                                }
                        }
                        else if(actionType == ActionType.SetHtmlBody)
                        {
                                // Opens the HTML editor on the existing HTML, or on an empty
                                // string, and returns the edited HTML on OK.
                                string existingHtml = existingData?.ToString() ?? string.Empty;
                                using FormHtmlEditor formHtmlEditor = new FormHtmlEditor(existingHtml);
                                if(formHtmlEditor.ShowDialog(parent) == DialogResult.OK)
                                {
                                        return formHtmlEditor.Html;
                                }
                        }
                        else if(actionType == ActionType.SetImportance)
                        {
                                // Like snoozing, the stored value is the position of the chosen
                                // name in GetValues order, not a cast of the enum.
                                List<string> names = Enum.GetValues<MailImportance>().Select(MailEnvelope.MailImportanceToString).ToList();

                                using wizardRuleFormDropdownSelector form = new wizardRuleFormDropdownSelector();
                                form.SetDataSource(names, existingData != null ? MailEnvelope.MailImportanceToString((MailImportance) existingData) : (string?) null);
                                if(form.ShowDialog(parent) == DialogResult.OK)
                                {
                                        string selected = form.GetSelectedItem<string>()!;
                                        if(selected != null)
                                        {
                                                return names.IndexOf(selected);
                                        }
                                }
                        }

                        // Reached on cancel, on a rejected choice and for action types that have
                        // no editor.
                        return null;
                }

                #endregion

                #region private methods

                /// <summary>
                /// Reverts any edit to the last accepted shortcut text. The KeyDown and KeyUp
                /// handlers update lastShortcutString before they set Text, so their changes pass
                /// through unchanged.
                /// </summary>
                private void controlTextBox_Shortcut_TextChanged(object sender, TextChangedEventArgs e)
                {
                        controlTextBox_Shortcut.Text = this.lastShortcutString;
                }

                /// <summary>
                /// Treats the pressed key together with its modifiers as a candidate shortcut. It
                /// is checked against other quick actions, then General shortcuts, then categories,
                /// and the first clash shows a warning and stops. Only a sequence that
                /// ShortcutManager reports as valid is stored.
                /// </summary>
                private void controlTextBox_Shortcut_KeyDown(object sender, KeyEventArgs e)
                {
                        int shortcut = (int) e.KeyData;

                        IQuickAction? quickActionToClash = MailClient.UI.Controls.SettingsControls.ControlSettingsShortcuts.IsKeystrokeInUseInQuickActions(shortcut);
                        // A clash with the quick action being edited is ignored, so pressing its
                        // current shortcut again is accepted. For a new quick action this field is
                        // null, so any match counts as a clash.
                        if(quickActionToClash != null && quickActionToClash != this.quickAction)
                        {
                                MessageBox.Show(string.Format(ShortcutsResources.ErrorDuplicateShortcutQuickAction, quickActionToClash.Name), ShortcutsResources.ErrorDuplicateShortcutTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                        }

                        // A General shortcut is compared by its Data when that is non-zero,
                        // otherwise by its DefaultData.
                        Shortcut? matching = this.mainShortcuts.FirstOrDefault(s => (s.Data != 0 ? s.Data : s.DefaultData) == shortcut);
                        if(matching != null)
                        {
                                MessageBox.Show(string.Format(ShortcutsResources.ErrorDuplicateShortcut, matching.Name), ShortcutsResources.ErrorDuplicateShortcutTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                        }
                        // Category shortcuts are compared after bit 0x80000 is OR-ed into them.
                        CategoryItem? matchingCategory = Program.CategoryManager.GetInstanceList().FirstOrDefault(c => (c.Shortcut | 0x80000) == shortcut);
                        if(matchingCategory != null)
                        {
                                MessageBox.Show(string.Format(ShortcutsResources.ErrorDuplicateShortcutTag, matchingCategory.Name), ShortcutsResources.ErrorDuplicateShortcutTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                        }

                        // Pressing a lone modifier such as Ctrl gives an invalid sequence, but
                        // IsModifierOrNone suppresses the warning, so the user can go on and press
                        // the rest of the combination.
                        string display = ShortcutManager.GetSequenceString(shortcut, out var sequencyValid);
                        if(sequencyValid == true)
                        {
                                this.lastShortcutUsed = shortcut;
                                this.controlTextBox_Shortcut.Text = this.lastShortcutString = display;
                        }
                        else if(this.IsModifierOrNone(e.KeyCode) == false)
                        {
                                MessageBox.Show(ShortcutsResources.ErrorNotAllowedShortcut3, ShortcutsResources.ErrorNotAllowedShortcutTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                }

                /// <summary>
                /// Backspace, or a key whose Compat() value is Delete, clears the shortcut.
                /// lastShortcutUsed goes back to 0, which is saved as no shortcut.
                /// </summary>
                private void controlTextBox_Shortcut_KeyUp(object sender, KeyEventArgs e)
                {
                        if(e.KeyData == Keys.Back || e.KeyData.Compat() == Keys.Delete)
                        {
                                this.lastShortcutUsed = (int) Keys.None;
                                this.controlTextBox_Shortcut.Text = this.lastShortcutString = string.Empty;
                        }
                }

                /// <summary>
                /// True for no key or a bare modifier key (Shift, Ctrl, Alt or either Windows key).
                /// KeyDown uses it so that holding only a modifier does not raise the not-allowed
                /// warning.
                /// </summary>
                private bool IsModifierOrNone(Keys code)
                {
                // VK_UNDEFINED(0x00);	VK_SHIFT(0x10);	VK_CONTROL(0x11);	VK_MENU(0x12)	left and right
                        if(code == Keys.None || code == Keys.ShiftKey || code == Keys.ControlKey || code == Keys.Menu || code == Keys.LWin || code == Keys.RWin)
                        {
                                return true;
                        }

                        return false;
                }

                /// <summary>
                /// Rebuilds the column set between BeginUpdate and EndUpdate, so the grid is
                /// updated once for all three additions.
                /// </summary>
                private void SetDatagridColumns()
                {
                        this.dataGridQuickActions.BeginUpdate();
                        this.dataGridQuickActions.Columns.Clear();
                        this.dataGridQuickActions.Columns.Add(this.iconColumn);
                        this.dataGridQuickActions.Columns.Add(this.actionTypeColumn);
                        this.dataGridQuickActions.Columns.Add(this.actionValueColumn);
                        this.dataGridQuickActions.EndUpdate();
                }

                /// <summary>
                /// Puts focus in the name box and binds the grid to the actions list for the first
                /// time, which also selects the first row and sets up the toolbar buttons.
                /// </summary>
                protected override void OnLoad(EventArgs e)
                {
                        base.OnLoad(e);

                        this.ActiveControl = this.controlTextBox_Name;
                        this.RefreshQuickAction();
                }

                /// <summary>
                /// The waiting control sits in the same table cell as the grid, so it takes the
                /// grid's background color after each theme change.
                /// </summary>
                protected override void setTheme(IColorTheme theme)
                {
                        base.setTheme(theme);

                        this.controlWaiting.BackColor = this.dataGridQuickActions.BackColor;
                }

                /// <summary>
                /// Escape closes without saving. Enter runs the save-and-close handler from any
                /// control, which closes only when SaveQuickAction succeeds. Both return true so
                /// the key goes no further.
                /// </summary>
                protected override bool ProcessDialogKey(Keys keyData)
                {
                // process escape key
                        if(keyData == Keys.Escape)
                        {
                                this.Close();
                                return true;
                        }
                // process enter = OK
                        else if(keyData == Keys.Enter)
                        {
                                this.stripButton_SaveAndClose_Click(this, new EventArgs());
                                return true;
                        }

                        return base.ProcessDialogKey(keyData);
                }

                /// <summary>
                /// These keys are handled at form level before the focused control sees them.
                /// Select-all and Delete therefore act on the grid even while a text box has focus,
                /// and Delete removes the selected actions rather than text.
                /// </summary>
                protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
                {
                        if(keyData.IsSelectAll() == true)
                        {
                                this.dataGridQuickActions.SelectAll();
                                return true;
                        }
                        else if(keyData.Compat() == Keys.Delete)
                        {
                                this.DeleteActions();
                                return true;
                        }

                        return base.ProcessCmdKey(ref msg, keyData);
                }

                /// <summary>
                /// Validates and then commits. It shows a message and returns false when the name
                /// is blank, the list is empty or QuickAction.VerifyActions reports an error, and
                /// it returns true once saved. Nothing is written before all three checks pass.
                /// </summary>
                private bool SaveQuickAction()
                {
                        if(string.IsNullOrWhiteSpace(this.controlTextBox_Name.Text) == true)
                        {
                                MessageBox.Show(this, FormsResources.QuickActionsEmptyName, FormsResources.QuickActionsEmptyName);
                                return false;
                        }
                        if(this.actions.Any() == false)
                        {
                                MessageBox.Show(this, FormsResources.QuickActionsNoAction, FormsResources.ErrorTitle);
                                return false;
                        }

                        // The underlying action objects are collected in the current grid order,
                        // which becomes the stored execution order.
                        List<MailClient.QuickActions.Action> newActions = this.actions.Select(a => a.Action).ToList();
                        string? error = QuickAction.VerifyActions(newActions);
                        if(error != null)
                        {
                                MessageBox.Show(this, FormsResources.QuickActionExecutionErrorDescription + " " + error, FormsResources.QuickActionExecutionErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                        }

                        // An existing quick action is updated in place through its setters. A new
                        // one is created through the manager with the same name, shortcut and
                        // actions.
                        if(this.quickAction != null)
                        {
                                this.quickAction.Name = this.controlTextBox_Name.Text;
                                this.quickAction.Shortcut = this.lastShortcutUsed;
                                this.quickAction.Actions = newActions;
                        }
                        else
                        {
                                // Checked before creating, so the quick actions toolbar button is
                                // shown only when this is the first quick action.
                                bool showToolbar = Program.QuickActionsManager.GetQuickActions().Any() == false;
                                Program.QuickActionsManager.CreateQuickAction(this.controlTextBox_Name.Text, this.lastShortcutUsed, newActions);
                                if(showToolbar == true)
                                {
                                        UIUtils.FindMainForm()?.ShowQuickActionsToolstripButton();
                                }
                        }
                        return true;
                }

                /// <summary>
                /// Removes every selected action, then refreshes the grid. The focus target is the
                /// item just before the first removed action that has an index above zero. For
                /// example, deleting only row 2 focuses row 1, and deleting only row 0 leaves the
                /// target null, so RefreshQuickAction selects the first remaining row.
                /// </summary>
                private void DeleteActions()
                {
                        UIAction? newFocused = null;
                        // The selection is copied into a list before any removal. Items that are
                        // not found in actions are skipped.
                        foreach(UIAction action in this.dataGridQuickActions.SelectedItems.OfType<UIAction>().ToList())
                        {
                                int index = this.actions.IndexOf(action);
                                if(index > -1)
                                {
                                        if(newFocused == null && index > 0)
                                        {
                                                newFocused = this.actions[index - 1];
                                        }
                                        this.actions.RemoveAt(index);
                                }
                        }
                        this.RefreshQuickAction(newFocused);
                }

                /// <summary>
                /// Rebinds the grid to a new BindableList built from actions, restores the
                /// selection and updates the toolbar. Every change to actions ends here. With no
                /// item given, the first row is selected; otherwise that item is selected, focused
                /// and scrolled into view. The move handlers and drag-drop depend on that focusing.
                /// </summary>
                private void RefreshQuickAction(UIAction? select = null)
                {
                        this.dataGridQuickActions.BeginUpdate();
                        this.dataGridQuickActions.SetDataSource(new MailClient.Collections.BindableList<UIAction>(this.actions), null);

                        if(select == null)
                        {
                                this.dataGridQuickActions.SelectFirst();
                        }
                        else
                        {
                                this.dataGridQuickActions.SelectedItems = new[] { select };
                                this.dataGridQuickActions.FocusedItem = select;
                        }
                        this.dataGridQuickActions.EnsureVisible();

                        this.dataGridQuickActions.EndUpdate();

                        this.UpdateButtons();
                }

                /// <summary>
                /// Closes only when the save succeeded. A failed save leaves the dialog open after
                /// its message.
                /// </summary>
                private void stripButton_SaveAndClose_Click(object sender, EventArgs e)
                {
                        if(this.SaveQuickAction() == true)
                        {
                                this.Close();
                        }
                }

                /// <summary>
                /// Opens the action picker. The new action is inserted just after the focused row,
                /// or appended when no row has focus, and then becomes the selected row. For
                /// example, with focus on row 1 it is inserted at index 2.
                /// </summary>
                private void stripButton_Add_Click(object sender, EventArgs e)
                {
                        using formQuickActionSelectAction form = new formQuickActionSelectAction();
                        if(form.ShowDialog() == DialogResult.OK && form.SelectedActionWithData != null)
                        {
                                UIAction action = new UIAction(form.SelectedActionWithData);
                                if(this.dataGridQuickActions.FocusedIndex == -1)
                                {
                                        this.actions.Add(action);
                                }
                                else
                                {
                                        this.actions.Insert(this.dataGridQuickActions.FocusedIndex + 1, action);
                                }
                                this.RefreshQuickAction(action);
                        }
                }

                /// <summary>
                /// Only types listed in RequiresActionData have an editor. A cancel returns null
                /// and keeps the old data. A new value is set through UIAction.ActionData, which
                /// also recomputes the value text.
                /// </summary>
                private void stripButtonEdit_Click(object sender, EventArgs e)
                {
                        if(this.dataGridQuickActions.FocusedItem != null)
                        {
                                if(this.dataGridQuickActions.FocusedItem is UIAction action && ActionTypeConvert.RequiresActionData.Contains(action.ActionType) == true)
                                {
                                        if(GetActionData(action.ActionType, action.ActionData, this) is object data)
                                        {
                                                action.ActionData = data;
                                        }
                                }
                        }
                }

                /// <summary>
                /// Same path as the form-level Delete key.
                /// </summary>
                private void stripButtonDelete_Click(object sender, EventArgs e)
                {
                        this.DeleteActions();
                }

                /// <summary>
                /// Swaps the focused action with the one above it and keeps it focused at its new
                /// index. It requires a focused index of at least 1. UpdateButtons enables the
                /// button only when the focused item is not the first row, and DragDrop calls it
                /// only for an item below its target.
                /// </summary>
                private void stripButtonMoveUp_Click(object sender, EventArgs e)
                {
                        int originalIndex = this.dataGridQuickActions.FocusedIndex;
                        (this.actions[originalIndex - 1], this.actions[originalIndex]) = (this.actions[originalIndex], this.actions[originalIndex - 1]);
                        this.RefreshQuickAction(this.actions[originalIndex - 1]);
                }

                /// <summary>
                /// Swaps the focused action with the one below it and keeps it focused. It requires
                /// a focused row other than the last, which UpdateButtons and DragDrop ensure in
                /// the same way as for moving up.
                /// </summary>
                private void stripButtonMoveDown_Click(object sender, EventArgs e)
                {
                        int originalIndex = this.dataGridQuickActions.FocusedIndex;
                        (this.actions[originalIndex + 1], this.actions[originalIndex]) = (this.actions[originalIndex], this.actions[originalIndex + 1]);
                        this.RefreshQuickAction(this.actions[originalIndex + 1]);
                }

                /// <summary>
                /// Keeps the toolbar state in step with the focused row.
                /// </summary>
                private void dataGridQuickActions_FocusedIndexChanged(object sender, DataGridFocusedIndexChangedEventArgs e)
                {
                        this.UpdateButtons();
                }

                /// <summary>
                /// Delete needs any selection. Edit needs exactly one selected action whose type
                /// has an editor. Move Up and Move Down need exactly one selected item and a
                /// focused item that is not, by reference, the first or the last bound item. For
                /// example, with three rows and focus on row 0, Up is disabled and Down is enabled.
                /// </summary>
                private void UpdateButtons()
                {
                        object? focused = this.dataGridQuickActions.FocusedItem;
                        List<object> selected = this.dataGridQuickActions.SelectedItems.ToList();
                        IList? datasource = this.dataGridQuickActions.DataSource;

                        this.stripButton_Delete.Enabled = datasource != null && selected.Count > 0;
                        this.stripButton_Edit.Enabled = datasource != null && selected.Count == 1 && selected[0] is UIAction edit && ActionTypeConvert.RequiresActionData.Contains(edit.ActionType);
                        this.stripButton_MoveUp.Enabled = datasource != null && selected.Count == 1 && datasource.Count > 0 && !(ReferenceEquals(datasource[0], focused));
                        this.stripButton_MoveDown.Enabled = datasource != null && selected.Count == 1 && datasource.Count > 0 && !(ReferenceEquals(datasource[datasource.Count - 1], focused));
                }

                /// <summary>
                /// A double-click on a cell runs the same path as the Edit button.
                /// </summary>
                private void dataGridQuickActions_CellDoubleClicked(object sender, DataGridCellClickedEventArgs e)
                {
                        this.stripButtonEdit_Click(sender, e);
                }

                /// <summary>
                /// Supplies the icon for a row at the scaled 16-pixel size. The flag passed tells
                /// whether the background is dark: the focus highlight color when this is the
                /// focused row and the grid has focus, otherwise the grid's background.
                /// </summary>
                private void dataGridQuickActions_CellNeedImage(object? sender, DataGridCellNeedValueEventArgs e)
                {
                        if(e.BoundObject is UIAction data)
                        {
                                e.Value = formQuickActionSelectAction.GetActionIcon(data.ActionType)?.GetSuitableImageForSize(new Size(this.scaled16, this.scaled16), e.RowIndex == this.dataGridQuickActions.FocusedRow && this.dataGridQuickActions.Focused ? this.dataGridQuickActions.FocusedItemBackColor.IsDarkColor() : this.dataGridQuickActions.BackColor.IsDarkColor());
                        }
                }

                /// <summary>
                /// A drag starts only when exactly one action is selected. That action is the drag
                /// data, Move is the only allowed effect, and the marker is reset first.
                /// </summary>
                private void dataGridQuickActions_ItemDrag(object sender, DataGridItemDragEventArgs e)
                {
                        List<UIAction> selected = this.dataGridQuickActions.SelectedItems.OfType<UIAction>().ToList();

                        if(selected.Count != 1)
                        {
                                return;
                        }

                        this.dragDropDelimiterLine = -1;
                        this.dataGridQuickActions.DoDragDrop(selected.First(), DragDropEffects.Move);
                }

                /// <summary>
                /// Accepts the drag only when the first data format holds a UIAction. Otherwise
                /// Effect stays unset, and DragOver and the marker do nothing.
                /// </summary>
                private void dataGridQuickActions_DragEnter(object sender, DragEventArgs e)
                {
                        if(e.Data?.GetData(e.Data.GetFormats()[0]) is UIAction)
                        {
                                e.Effect = e.AllowedEffect;
                        }
                }

                /// <summary>
                /// Runs only while the drag is accepted. The pointer is mapped to a row. Off the
                /// rows, a point above the grid means row 0, and any other point means after the
                /// last row; for example, with four rows, a point below them gives 4. The grid is
                /// invalidated only when the marker row changes.
                /// </summary>
                private void dataGridQuickActions_DragOver(object? sender, DragEventArgs e)
                {
                        if(e.Effect == e.AllowedEffect)
                        {
                                Point client = this.dataGridQuickActions.PointToClient(new Point(e.X, e.Y));
                                int delimiterRow = this.dataGridQuickActions.GetRow(client);
                                if(delimiterRow == -1)
                                {
                                        delimiterRow = client.Y < 0 ? 0 : this.dataGridQuickActions.RowCount;
                                }
                                if(this.dragDropDelimiterLine != delimiterRow)
                                {
                                        this.dragDropDelimiterLine = delimiterRow;

                                        this.dataGridQuickActions.Invalidate();
                                }
                        }
                }

                /// <summary>
                /// Draws the drop marker after the grid has painted: a small circle at the left and
                /// a line from there to the right edge. The line sits on the top edge of the target
                /// row, or on the bottom edge of the last row when the target is RowCount.
                /// </summary>
                private void dataGridQuickActions_AfterPaint(object? sender, PaintEventArgs e)
                {
                        if(this.dragDropDelimiterLine >= 0)
                        {
                                int y;
                                if(this.dragDropDelimiterLine == this.dataGridQuickActions.RowCount)
                                {
                                        Rectangle last = this.dataGridQuickActions.GetRowBoundaries(this.dragDropDelimiterLine - 1);
                                        y = last.Bottom - 1;
                                }
                                else
                                {
                                        Rectangle boundaries = this.dataGridQuickActions.GetRowBoundaries(this.dragDropDelimiterLine);
                                        y = boundaries.Y;
                                }
                                // A negative y draws nothing.
                                if(y >= 0)
                                {
                                        // The smoothing mode is saved and restored so that
                                        // anti-aliasing applies only to the marker.
                                        SmoothingMode origSmoth = e.Graphics.SmoothingMode;
                                        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                                        // At 100% scaling the pen is 2 pixels wide and the circle
                                        // is 6 across. The circle's box starts at x 3 and the line
                                        // starts at x 9.
                                        int width = ScaleUtils.Scale(this, 2);
                                        int size = width * 3;

                                        // A marker at y 0 is moved down by size minus one (5
                                        // pixels at 100%) so that the circle is not clipped at the
                                        // grid's top edge.
                                        if(y == 0)
                                        {
                                                y += size - 1;
                                        }

                                        using Pen brush = new Pen(this.ForeColor, width);
                                        e.Graphics.DrawLine(brush, size + size / 2, y - width / 2 - 0.5f, this.DisplayRectangle.Right, y - width / 2 - 0.5f);
                                        e.Graphics.DrawEllipse(brush, new RectangleF(size / 2, y - size / 2 - width / 2 - 0.5f, size, size));

                                        e.Graphics.SmoothingMode = origSmoth;
                                }
                        }
                }

                /// <summary>
                /// Clears the marker and repaints so that it disappears when the pointer leaves the
                /// grid.
                /// </summary>
                private void dataGridQuickActions_DragLeave(object sender, EventArgs e)
                {
                        this.dragDropDelimiterLine = -1;
                        this.dataGridQuickActions.Invalidate();
                }

                /// <summary>
                /// Turns the drop position into repeated single-step moves through the Move Up and
                /// Move Down handlers. Each step relies on RefreshQuickAction leaving the dragged
                /// item focused, so the next step moves it again.
                /// </summary>
                private void dataGridQuickActions_DragDrop(object sender, DragEventArgs e)
                {
                        this.dragDropDelimiterLine = -1;
                        Point client = this.dataGridQuickActions.PointToClient(new Point(e.X, e.Y));
                        int delimiterRow = this.dataGridQuickActions.GetRow(client);
                        // A point off the rows means the end of the list. Unlike DragOver, a point
                        // above the grid is not mapped to row 0 here.
                        if(delimiterRow < 0)
                        {
                                delimiterRow = this.dataGridQuickActions.RowCount;
                        }

                        UIAction dragged = NullabilityExtensions.EnsureNotNull(e.Data?.GetData(e.Data.GetFormats()[0]) as UIAction);
                        int currentIndex = (this.dataGridQuickActions.DataSource as IList)!.IndexOf(dragged);
                        // A marker just before or just after the dragged item leaves it in place.
                        // For example, with the item at index 1, a marker at 1 or 2 changes
                        // nothing.
                        if(delimiterRow == currentIndex + 1 || delimiterRow == currentIndex)
                        {
                                this.dataGridQuickActions.Invalidate();
                                return;
                        }
                        // Moving up: with the item at index c and the marker before row d, it
                        // takes c minus d steps. For example, c 3 and d 1 give two steps, ending
                        // at index 1.
                        if(currentIndex > delimiterRow)
                        {
                                for(int i = delimiterRow; i < currentIndex; i++)
                                {
                                        this.stripButtonMoveUp_Click(this, new EventArgs());
                                }
                        }
                        else
                        {
                                // Moving down: the item ends just above row d, at index d minus 1,
                                // after d minus c minus 1 steps. For example, c 0 and d 3 give two
                                // steps, ending at index 2.
                                for(int i = delimiterRow; i > currentIndex + 1; i--)
                                {
                                        this.stripButtonMoveDown_Click(this, new EventArgs());
                                }
                        }

                        this.dataGridQuickActions.Invalidate();
                }

                #endregion

                #region private types

                /// <summary>
                /// Grid row wrapper around one action. ActionName and ActionValueDisplay are the
                /// bound column texts. Setting ActionData through this wrapper writes into the
                /// wrapped action and recomputes the value text.
                /// </summary>
                private class UIAction
                {
                        public string ActionName { get; init; }
                        public MailClient.QuickActions.Action Action { get; init; }
                        public ActionType ActionType
                        {
                                get { return this.Action.ActionType; }
                        }
                        public object? ActionData
                        {
                                get { return this.Action.ActionData; }
                                set
                                {
                                        this.Action.ActionData = value;
                                        this.RefreshDisplayValue();
                                }
                        }
                        /// <summary>
                        /// Changed only by RefreshDisplayValue, which the constructor and the
                        /// ActionData setter call.
                        /// </summary>
                        public string ActionValueDisplay { get; private set; } = string.Empty;

                        public UIAction(MailClient.QuickActions.Action action)
                        {
                                this.Action = action;
                                this.ActionName = ActionTypeConvert.GetActionName(action.ActionType);

                                this.RefreshDisplayValue();
                        }

                        /// <summary>
                        /// Turns the stored data into readable text by action type. Snippets,
                        /// signatures, templates and folders are looked up by name. Snooze, watch,
                        /// defer and importance values use their enum text. String arrays are
                        /// joined with semicolons, and everything else uses ToString. A lookup that
                        /// finds nothing gives an empty string. The branches are tried in order, so
                        /// the first match wins.
                        /// </summary>
                        private void RefreshDisplayValue()
                        {
                                if(this.ActionType == ActionType.UseSnippet || this.ActionType == ActionType.UseSignature)
                                {
                                        // Uses the same Guid.Parse round trip as GetActionData, so
                                        // stored data must be in Guid text form.
                                        Guid existingGuid = this.ActionData != null ? Guid.Parse(this.ActionData.ToString()) : Guid.Empty;
                                        MailClient.Storage.Application.Snippet.Snippet? snippet;
                                        snippet = (this.ActionType == ActionType.UseSnippet ? Program.Snippets.QuickTexts : Program.Snippets.Signatures).FirstOrDefault(qt => qt.UniqueId == existingGuid);
                                        this.ActionValueDisplay = snippet?.Name ?? string.Empty;
                                }
                                else if(this.ActionType == ActionType.UseTemplate)
                                {
                                        Guid existingGuid = this.ActionData != null ? Guid.Parse(this.ActionData.ToString()) : Guid.Empty;
                                        MailClient.Storage.Application.Template.Template? template = Program.Templates.FirstOrDefault(qt => qt.UniqueId == existingGuid);
                                        this.ActionValueDisplay = template?.Name ?? string.Empty;
                                }
                                else if(this.ActionType == ActionType.SnoozeUntil && this.ActionData != null)
                                {
                                        this.ActionValueDisplay = MailClient.Reminders.Common.GetSnoozeText((SnoozeOptions) this.ActionData);
                                }
                                else if(this.ActionType == ActionType.WatchForNotRepliedTo && this.ActionData != null)
                                {
                                        this.ActionValueDisplay = MailClient.Reminders.Common.GetWatchForNotRepliedText((MailNotificationNotifyWhenNotRepliedOptions) this.ActionData);
                                }
                                else if(this.ActionData is string[] strings)
                                {
                                        this.ActionValueDisplay = string.Join(';', strings);
                                }
                                else if(this.ActionType == ActionType.DeferSend && this.ActionData != null)
                                {
                                        this.ActionValueDisplay = formSendMail.GetSendLaterText((SendLaterOption) this.ActionData);
                                }
                                else if(this.ActionType == ActionType.MoveInFolder || this.ActionType == ActionType.CopyToFolder)
                                {
                                        // The display is the folder's DisplayName, or empty when
                                        // the stored path no longer resolves to a folder.
                                        this.ActionValueDisplay = Program.AccountManager.GetFolder(this.ActionData?.ToString())?.DisplayName ?? string.Empty;
                                }
                                else if(this.ActionType == ActionType.AddCategoryFromClassification && this.ActionData is QuickActions.Classification.ClassificationQuickActionData classificationData)
                                {
                                        this.ActionValueDisplay = classificationData.ToString();
                                }
                                else if(this.ActionType == ActionType.SetImportance && this.ActionData != null)
                                {
                                        this.ActionValueDisplay = MailEnvelope.MailImportanceToString((MailImportance) this.ActionData);
                                }
                                else
                                {
                                        this.ActionValueDisplay = this.ActionData?.ToString() ?? string.Empty;
                                }
                        }
                }

                #endregion

                #region designer

                private IContainer? components = null;
                private MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton stripButton_Add;
                private MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton stripButton_Edit;
                private MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton stripButton_Delete;
                private MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton stripButton_MoveUp;
                private MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton stripButton_MoveDown;

                private MailClient.RestoreState.RealPosition realPosition;
                private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGridQuickActions;
                /// <summary>
                /// Shares row 1 of the table with the grid, and setTheme gives it the grid's
                /// background color.
                /// </summary>
                private MailClient.Common.UI.Controls.ControlWaiting controlWaiting;
                private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Main;
                private MailClient.Common.UI.Controls.RightAlignedLabel label_Name;
                private MailClient.Common.UI.Controls.RightAlignedLabel label_Shortcut;
                private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox controlTextBox_Name;
                private MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox controlTextBox_Shortcut;

                /// <summary>
                /// Disposes the designer component container when disposing, then lets the base
                /// form release the rest.
                /// </summary>
                protected override void Dispose(bool disposing)
                {
                        if(disposing && (components != null))
                        {
                                components.Dispose();
                        }
                        base.Dispose(disposing);
                }

                /// <summary>
                /// Designer layout. A four-column table holds the name and shortcut labels and
                /// boxes on row 0 and the grid spanning every column on row 1, where it shares the
                /// cell with the waiting control. The toolbar, shortcut box and grid handlers are
                /// wired here, while the drag-drop and paint handlers are wired in the constructor.
                /// </summary>
                private void InitializeComponent()
                {
                        this.components = new System.ComponentModel.Container();
                        ComponentResourceManager resources = new ComponentResourceManager(typeof(formQuickAction));
                        this.stripButton_Add = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
                        this.stripButton_Edit = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
                        this.stripButton_Delete = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
                        this.stripButton_MoveUp = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
                        this.stripButton_MoveDown = new MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton();
                        this.realPosition = new MailClient.RestoreState.RealPosition(this.components);
                        this.dataGridQuickActions = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
                        this.controlWaiting = new MailClient.Common.UI.Controls.ControlWaiting();
                        this.tableLayout_Main = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
                        this.label_Name = new MailClient.Common.UI.Controls.RightAlignedLabel();
                        this.label_Shortcut = new MailClient.Common.UI.Controls.RightAlignedLabel();
                        this.controlTextBox_Name = new ControlTextBox();
                        this.controlTextBox_Shortcut = new ControlTextBox();
                        this.toolStrip_Center.SuspendLayout();
                        this.panel_Content.SuspendLayout();
                        this.toolStrip_Left.SuspendLayout();
                        ((ISupportInitialize)(this.realPosition)).BeginInit();
                        this.tableLayout_Main.SuspendLayout();
                        ((ISupportInitialize)(this)).BeginInit();
                        this.SuspendLayout();
                        // 
                        // stripButton_ActionButton
                        // 
                        resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
                        this.stripButton_ActionButton.Click += new EventHandler(this.stripButton_SaveAndClose_Click);
                        // 
                        // toolStrip_Center
                        // 
                        this.toolStrip_Center.Controls.Add(this.stripButton_Add);
                        this.toolStrip_Center.Controls.Add(this.stripButton_Edit);
                        this.toolStrip_Center.Controls.Add(this.stripButton_Delete);
                        this.toolStrip_Center.Controls.Add(this.stripButton_MoveUp);
                        this.toolStrip_Center.Controls.Add(this.stripButton_MoveDown);
                        this.toolStrip_Center.Items.Add(this.stripButton_Add);
                        this.toolStrip_Center.Items.Add(this.stripButton_Edit);
                        this.toolStrip_Center.Items.Add(this.stripButton_Delete);
                        this.toolStrip_Center.Items.Add(this.stripButton_MoveUp);
                        this.toolStrip_Center.Items.Add(this.stripButton_MoveDown);
                        resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
                        // 
                        // panel_Content
                        // 
                        this.panel_Content.Controls.Add(this.tableLayout_Main);
                        resources.ApplyResources(this.panel_Content, "panel_Content");
                        // 
                        // toolStrip_Left
                        // 
                        resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
                        // 
                        // stripButton_Add
                        // 
                        resources.ApplyResources(this.stripButton_Add, "stripButton_Add");
                        this.stripButton_Add.Name = "stripButton_Add";
                        this.stripButton_Add.Click += new EventHandler(this.stripButton_Add_Click);
                        // 
                        // stripButton_Edit
                        // 
                        resources.ApplyResources(this.stripButton_Edit, "stripButton_Edit");
                        this.stripButton_Edit.Name = "stripButton_Edit";
                        this.stripButton_Edit.Click += new EventHandler(this.stripButtonEdit_Click);
                        // 
                        // stripButton_Delete
                        // 
                        resources.ApplyResources(this.stripButton_Delete, "stripButton_Delete");
                        this.stripButton_Delete.Name = "stripButton_Delete";
                        this.stripButton_Delete.Click += new EventHandler(this.stripButtonDelete_Click);
                        // 
                        // stripButton_MoveUp
                        // 
                        resources.ApplyResources(this.stripButton_MoveUp, "stripButton_MoveUp");
                        this.stripButton_MoveUp.Name = "stripButton_MoveUp";
                        this.stripButton_MoveUp.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Switched;
                        this.stripButton_MoveUp.Click += new EventHandler(this.stripButtonMoveUp_Click);
                        // 
                        // stripButton_MoveDown
                        // 
                        resources.ApplyResources(this.stripButton_MoveDown, "stripButton_MoveDown");
                        this.stripButton_MoveDown.Name = "stripButton_MoveDown";
                        this.stripButton_MoveDown.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Switched;
                        this.stripButton_MoveDown.Click += new EventHandler(this.stripButtonMoveDown_Click);
                        // 
                        // realPosition
                        // 
                        this.realPosition.Parent = this;
                        this.realPosition.SettingsPath = "formQuickAction";
                        // 
                        // dataGridQuickActions
                        // 
                        this.dataGridQuickActions.AutomaticallyResizeColumnsToFit = true;
                        resources.ApplyResources(this.dataGridQuickActions, "dataGridQuickActions");
                        this.dataGridQuickActions.BorderStyle = BorderStyle.FixedSingle;
                        this.tableLayout_Main.SetColumnSpan(this.dataGridQuickActions, 4);
                        this.dataGridQuickActions.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.DoubleClick;
                        this.dataGridQuickActions.FullRowSelect = true;
                        this.dataGridQuickActions.AllowDrop = true;
                        this.dataGridQuickActions.Name = "dataGridQuickActions";
                        this.dataGridQuickActions.FocusedIndexChanged += new EventHandler<DataGridFocusedIndexChangedEventArgs>(this.dataGridQuickActions_FocusedIndexChanged);
                        this.dataGridQuickActions.CellDoubleClicked += new EventHandler<DataGridCellClickedEventArgs>(this.dataGridQuickActions_CellDoubleClicked);
                        this.dataGridQuickActions.CellNeedImage += new EventHandler<DataGridCellNeedValueEventArgs>(this.dataGridQuickActions_CellNeedImage);
                        // 
                        // controlWaiting
                        // 
                        this.tableLayout_Main.SetColumnSpan(this.controlWaiting, 4);
                        resources.ApplyResources(this.controlWaiting, "controlWaiting");
                        this.controlWaiting.Name = "controlWaiting";
                        this.controlWaiting.ShowInAutomationContentView = false;
                        this.controlWaiting.TabStop = false;
                        // 
                        // tableLayout_Main
                        // 
                        resources.ApplyResources(this.tableLayout_Main, "tableLayout_Main");
                        this.tableLayout_Main.Controls.Add(this.dataGridQuickActions, 0, 1);
                        this.tableLayout_Main.Controls.Add(this.controlWaiting, 0, 1);
                        this.tableLayout_Main.Controls.Add(this.label_Name, 0, 0);
                        this.tableLayout_Main.Controls.Add(this.label_Shortcut, 2, 0);
                        this.tableLayout_Main.Controls.Add(this.controlTextBox_Name, 1, 0);
                        this.tableLayout_Main.Controls.Add(this.controlTextBox_Shortcut, 3, 0);
                        this.tableLayout_Main.Name = "tableLayout_Main";
                        // 
                        // label_Name
                        // 
                        resources.ApplyResources(this.label_Name, "label_Name");
                        this.label_Name.Name = "label_Name";
                        // 
                        // label_Shortcut
                        // 
                        resources.ApplyResources(this.label_Shortcut, "label_Shortcut");
                        this.label_Shortcut.Name = "label_Shortcut";
                        // 
                        // controlTextBox_Name
                        // 
                        resources.ApplyResources(this.controlTextBox_Name, "controlTextBox_Name");
                        this.controlTextBox_Name.Name = "controlTextBox_Name";
                        // 
                        // controlTextBox_Shortcut
                        // 
                        resources.ApplyResources(this.controlTextBox_Shortcut, "controlTextBox_Shortcut");
                        this.controlTextBox_Shortcut.Name = "controlTextBox_Shortcut";
                        this.controlTextBox_Shortcut.TextChanged += new EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.controlTextBox_Shortcut_TextChanged);
                        this.controlTextBox_Shortcut.KeyDown += new KeyEventHandler(this.controlTextBox_Shortcut_KeyDown);
                        this.controlTextBox_Shortcut.KeyUp += new KeyEventHandler(this.controlTextBox_Shortcut_KeyUp);
                        // 
                        // $this
                        // 
                        resources.ApplyResources(this, "$this");
                        this.DrawHorizontalLine = false;
                        this.KeyPreview = true;
                        this.MaximizeBox = false;
                        this.MinimizeBox = false;
                        this.Name = "formQuickAction";
                        this.realPosition.SetRestoreLocation(this, true);
                        this.ShowIcon = false;
                        this.SizeGripStyle = SizeGripStyle.Hide;
                        this.toolStrip_Center.ResumeLayout(false);
                        this.toolStrip_Center.PerformLayout();
                        this.panel_Content.ResumeLayout(false);
                        this.toolStrip_Left.ResumeLayout(false);
                        this.toolStrip_Left.PerformLayout();
                        ((ISupportInitialize)(this.realPosition)).EndInit();
                        this.tableLayout_Main.ResumeLayout(false);
                        this.tableLayout_Main.PerformLayout();
                        ((ISupportInitialize)(this)).EndInit();
                        this.ResumeLayout(false);
                        this.PerformLayout();
                }
                #endregion
        }
}
