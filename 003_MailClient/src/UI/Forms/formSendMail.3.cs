/*
 * Handles the compose window's lifecycle and input. On load it fills the menus, syncs
 * accessibility names and hooks the editor's document-change handler, which runs any send
 * requested before real HTML had loaded. On show it loads the spell checker off the UI thread and
 * installs a callback that copies unsupported MIME attachments to temp files. Closing saves the
 * draft, asks about it or deletes it, based on lastChangeTime, lastSaveTime, sentOrDeleted and
 * isReopenedDraft. Key presses pass through a fixed chain of handlers, and Dispose closes the
 * collected temp streams and deletes the temp files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.TaskDialog;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.ErrorReporter;
using MailClient.Mail;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Template;
using MailClient.Streams;
using MailClient.UI;
using MailClient.UI.Categories;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using Xilium.CefGlue.WindowsForms;
using MessageBox = MailClient.Common.UI.MessageBox;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using CommonOperations = MailClient.UI.Mail.CommonOperations;
using Message = System.Windows.Forms.Message;

namespace MailClient.UI.Forms;

public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
{
    #region Events

    /// <summary>
    /// Rebuilds every culture-dependent piece the form builds itself after a culture switch: the
    /// title, the signature and AI entries in the editor's context menu, and the signature and
    /// quick-text drop-downs.
    /// </summary>
    private void CultureChanger_CultureChanged(object sender, EventArgs e)
    {
        updateTitle();
        insertSignatureItemsIntoEditorContextMenu();
        insertAICommandsIntoEditorContextMenu();
        reloadDropDownButtonSignature();
        reloadDropDownButtonQuickText();
    }

    private void ShortcutManager_ShortcutsChanged(object sender, ShortcutsChangedEventArgs e)
    {
        // Only the shortcuts listed in the event args are re-applied to this form, not the whole
        // set.
        ShortcutManager.ApplyShortcuts(this, e.ShortcutsChanged);
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);

        updateTitle();

        // The spell checker loads on a thread-pool thread so the form can show without waiting for
        // it. The lock serializes this with other code locking the same settings object. Handlers
        // are assigned to the subject and editor through SafeInvoke so the controls are touched on
        // the UI thread, and this still happens on macOS, where GetSpellChecker is skipped.
        ThreadPool.QueueUserWorkItem(a =>
        {
            // load spell checker
            lock (spellCheckerHandler.SpellCheckerSettings)
            {
                if (!OperatingSystem.IsMacOS())
                {
                    spellCheckerHandler.SpellCheckerSettings.GetSpellChecker();
                }

                Marshalling.SafeInvoke(this, () =>
                {
                    textSubject.SpellCheckerHandler = spellCheckerHandler;
                    controlMessageEditor.SpellCheckerHandler = spellCheckerHandler;
                });
            }
        });

        // Runs for each attachment: one whose type UIUtils does not support and which is not yet
        // in TempAttachmentTable is copied to a temp file. Non-MIME attachments, text MIME parts
        // and parts whose content stream is not a SharedFileInputStream are left alone. The using
        // block disposes that stream when the callback ends.
        controlAttachments.PrepareAttachment = att =>
        {
            bool supported = UIUtils.IsSupportedItemType(CommonOperations.GetAttachmentType(att));
            bool contained = TempAttachmentTable.Contains(att);

            if (!supported && !contained)
            {
                if (att is MimePartAttachment p)
                {
                    using (SharedFileInputStream sfs = att.ContentStream as SharedFileInputStream)
                    {
                        if (sfs == null || p.MimePart.ContentType.Type == "text")
                        {
                            return;
                        }

                        // The temp name is derived from the part's own file name, so the copy
                        // keeps its name and extension.
                        string tempFile = TemporaryFilesManager.GetTemporaryFileName(p.FileName, true);

                        Action saveAction = () =>
                        {
                            p.Save(tempFile);
                        };

                        // The copy runs through LongOperationService with the label "Copy to
                        // temp".
                        LongOperationService service = new LongOperationService(this);
                        service.InitOperation("Copy to temp", saveAction, false);

                        // Recording the path in temporaryFiles lets Dispose delete it. The
                        // TempAttachmentTable entry makes the next call for the same part see it
                        // as contained and skip the copy.
                        temporaryFiles.Add(tempFile);
                        TempAttachmentTable.Add(p, new TempAttachmentData(tempFile));
                    }
                }
            }
        };

    }

    private void formSendMail_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Pending cloud-attachment updates are cancelled before any draft handling, whatever the
        // close reason.
        controlAttachments.CloudAttachmentUpdateCancellationTokenSource?.CancelSafely();

        if (CloseReason == CloseReason.UserClosing)
        {
            // A user close never prompts: unsaved changes on an unsent message are saved as a
            // draft and the close goes ahead. A draft that has never changed (both times MinValue)
            // is not saved.
            if (!sentOrDeleted && lastChangeTime > lastSaveTime)
            {
                // saving a draft while closing (by second thread)
                saveAsDraft(false, true, () => { });
            }
        }
        else
        {
            // this happens only if form is closed by the system (e.g. windows shutting down) or by parent
            if (!sentOrDeleted)
            {
                // No is the default, so a message never edited since OnLoad reset lastChangeTime
                // gets no prompt and falls to the No branch below.
                DialogResult keepDraftResult = DialogResult.No;

                if (lastChangeTime != DateTime.MinValue)
                {
                    // A reopened draft asks only when it changed since its last save; otherwise
                    // the handler returns and the stored draft is left as it is.
                    if (isReopenedDraft)
                    {
                        if (lastChangeTime > lastSaveTime)
                        {
                            keepDraftResult = MessageBox.Show(this, Resources.UI.Forms.DoYouWantToSaveChanges, Resources.UI.Forms.SaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        }
                        else
                        {
                            // no changes since last save
                            return;
                        }
                    }
                    else
                    {
                        // A draft created in this window asks whether to keep it at all, even if
                        // it was already saved.
                        keepDraftResult = MessageBox.Show(this, Resources.UI.Forms.DoYouWantToKeepTheDraft, Resources.UI.Forms.KeepTheDraft, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    }
                }

                switch (keepDraftResult)
                {
                    case DialogResult.Yes:
                        {
                            // The close is cancelled while saving and resumed from the SaveAsDraft
                            // callback. If nothing changed since the last save, the draft already
                            // exists and the close simply continues.
                            if (lastChangeTime > lastSaveTime)
                            {
                                e.Cancel = true;
                                SaveAsDraft(() => { Close(); });
                            }
                        }
                        break;
                    case DialogResult.Cancel:
                        {
                            // Cancel keeps the form open with nothing saved or deleted.
                            e.Cancel = true;
                        }
                        break;
                    case DialogResult.No:
                        {
                            // Only a draft this window created is deleted; a reopened draft stays
                            // in storage when the answer is No.
                            if (!isReopenedDraft)
                            {
                                DeleteDraft(true);
                            }
                        }
                        break;
                }
            }
        }
    }

    // here we reroute the messaging coming from "form" to the toolbar of the editor
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Keys for which IsPlain is true, sent while focus is in an editable control, return false
        // so the control itself receives them as typing and no shortcut fires.
        var ctrl = Control.FromChildHandle(msg.HWnd);
        if (keyData.IsPlain() && ctrl != null && UIUtils.IsEditableEx(ctrl))
        {
            return false;
        }

        // The branches below are tried in order and the first match sets Handled. Returning true
        // then stops the key from reaching the base form.
        var key = new KeyEventArgs(keyData);
        if (key.KeyCode == Keys.Escape && key.Modifiers == Keys.None)
        {
            Close();
            key.Handled = true;
        }
        else if (key.KeyCode == Keys.N && keyData.IsDisjointModifier()) // Ctrl + N, Alt + N
        {
            // Ctrl+N or Alt+N opens a separate new-message window without a main-form owner.
            UIUtils.ShowNewMessage((formMain?)null);
            key.Handled = true;
        }
        else if (ShortcutManager.IsValidShortcut(GetType(), "Send", key.KeyData))
        {
            bool performAction = true;
            // A confirmation is only considered while the Send shortcut is still at its default. A
            // user-assigned Send shortcut always sends.
            if (ShortcutManager.IsUnchangedShortcut(GetType(), "Send", key.KeyData))
            {
                if (Program.Settings.ShowDialogOnCtrlEnter)
                {
                    var title = CommonUIUtils.GetMessageByOS(
                        new(OSPlatform.OSX, Resources.UI.Forms.CmdReturnPressed),
                        new(OSPlatform.Linux, Resources.UI.Forms.CtrlEnterPressed),
                        new(null, Resources.UI.Forms.CtrlEnterPressed));

                    var text = CommonUIUtils.GetMessageByOS(
                        new(OSPlatform.OSX, Resources.UI.Forms.YouPressedCmdReturn),
                        new(OSPlatform.Linux, Resources.UI.Forms.YouPressedCtrlEnter),
                        new(null, Resources.UI.Forms.YouPressedCtrlEnter));

                    var description = CommonUIUtils.GetMessageByOS(
                        new(OSPlatform.OSX, Resources.UI.Forms.DoYouWantToUseCmdReturn),
                        new(OSPlatform.Linux, Resources.UI.Forms.DoYouWantToUseCtrlEnter),
                        new(null, Resources.UI.Forms.DoYouWantToUseCtrlEnter));

                    var dialog = new TaskDialog
                    {
                        WindowTitle = title,
                        Content = text + "\r\n" + description,
                        CommonButtons = TaskDialogCommonButtons.YesNo,
                        DefaultButton = (int)TaskDialogResult.Yes,
                        VerificationFlagChecked = false,
                        VerificationText = Resources.UI.Controls_base.DontAskMeAgain,
                        VerificationFlagChangeEnabled = ServerSettings.Instance.IsSettingAllowedToEdit("ShowDialogOnCtrlEnter"),
                        MainIcon = MessageBoxIcon.Question
                    };

                    // The answer is stored in UseCtrlEnterForSend. Ticking "don't ask again"
                    // clears ShowDialogOnCtrlEnter, so later presses use the stored answer through
                    // the else branch. The tick box can only be changed when server settings allow
                    // editing that setting.
                    performAction = dialog.Show(this) == (int)TaskDialogResult.Yes;

                    Program.Settings.ShowDialogOnCtrlEnter = !dialog.VerificationFlagChecked;
                    Program.Settings.UseCtrlEnterForSend = performAction;
                }
                else
                {
                    performAction = Program.Settings.UseCtrlEnterForSend;
                }
            }

            if (performAction)
            {
                Send();
                key.Handled = true;
            }
        }
        else
        {
            // reroute the shortcuts of the MENU
            if (!key.Handled)
            {
                // Ctrl with a numpad digit is mapped to the main-row digit so menu shortcuts
                // written with D0–D9 match. For example, Ctrl+NumPad3 gives NumPad3 − NumPad0 + D0
                // = D3, then D3 | Control, which is Ctrl+3.
                Keys keyDataWithTranslatedNumPad = key.KeyData;
                if ((keyDataWithTranslatedNumPad & Keys.Control) != 0)
                {
                    Keys unmodifiedPartOfKeys = keyDataWithTranslatedNumPad & ~key.Modifiers;
                    if (unmodifiedPartOfKeys >= Keys.NumPad0 && unmodifiedPartOfKeys <= Keys.NumPad9)
                    {
                        keyDataWithTranslatedNumPad = (unmodifiedPartOfKeys - Keys.NumPad0 + Keys.D0) | key.Modifiers; // remove NumPad* flags
                    }
                }

                // The main menu is searched first, and the first item whose shortcut matches is
                // clicked.
                foreach (var menuitem in toolStripButton_Menu.DropDownItems)
                {
                    if (menuitem is ToolStripMenuItem m && ShortcutManager.FindAndClickOnMenuItemWithShortcut(m, keyDataWithTranslatedNumPad))
                    {
                        key.Handled = true;
                        break;
                    }
                }
            }

            if (!key.Handled)
            {
                // Editor toolbar drop-downs outside the "htmlEditor" group come next. They are
                // matched against the untranslated KeyData, so numpad digits are not mapped here.
                foreach (var tsitem in controlMessageEditor.Toolbar.Items)
                {
                    if (tsitem.GroupKey != "htmlEditor")
                    {
                        if (tsitem is ControlToolStripButton button && !key.Handled)
                        {
                            if (button.HasDropDownItems && ShortcutManager.FindAndClickOnMenuItemWithShortcut(button.DropDown, key.KeyData))
                            {
                                key.Handled = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (!key.Handled)
            {
                // F3 or F4 with no modifiers opens the editor's find/replace dialog, with false as
                // its argument.
                if ((key.Modifiers == Keys.None && key.KeyCode == Keys.F3) || (key.Modifiers == Keys.None && key.KeyCode == Keys.F4))
                {
                    controlMessageEditor.WebBrowser.ShowFindReplaceDialog(false);
                    key.Handled = true;
                }
                else
                {
                    // register category around any shortcut for this window or pass it to quick action
                    var category = Program.CategoryManager.GetCategory(key.KeyData);
                    // A category bound to this shortcut is toggled only if it applies to mail
                    // items; otherwise the key falls through to the base handler.
                    if (category != null && category.ParentTypes.HasFlag(Storage.Application.ItemType.Mail))
                    {
                        stripButton_Category.ToggleCategory(category);
                        key.Handled = true;
                    }
                }
            }
        }

        if (key.Handled)
        {
            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    #endregion

    #region Main form

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // to init images so on first display press there is no delay
        var ddItems1 = stripButton_ReplyTo.DropDownItems;
        var ddItem2 = stripButton_Classification.DropDownItems;

        // The toolbar button and the main menu each get their own filled copy of the reply-to and
        // classification menus.
        FillReplyToMenu(stripButton_ReplyTo.DropDown);
        FillReplyToMenu(menuItem_Main_Message_SendReplies.DropDown);

        FillClassificationsToMenu(stripButton_Classification.DropDown);
        FillClassificationsToMenu(menuItem_Main_Message_Classification.DropDown);

        // Recipient fields take their accessible names from the To/Cc/Bcc button captions. The
        // TextChanged handlers keep them in step when a caption changes, for example after a
        // culture switch.
        textTo.AccessibleName = toolStripLookButtonTo.Text;
        textCC.AccessibleName = toolStripLookButtonCc.Text;
        textBCC.AccessibleName = toolStripLookButtonBcc.Text;

        toolStripLookButtonTo.TextChanged += (_, _) => textTo.AccessibleName = toolStripLookButtonTo.Text;
        toolStripLookButtonCc.TextChanged += (_, _) => textCC.AccessibleName = toolStripLookButtonCc.Text;
        toolStripLookButtonBcc.TextChanged += (_, _) => textBCC.AccessibleName = toolStripLookButtonBcc.Text;

        textTo.TextChanged += TextField_TextChanged;
        textCC.TextChanged += TextField_TextChanged;
        textBCC.TextChanged += TextField_TextChanged;

        // Translation is hidden unless the branding features include TranslationsSupport. The
        // toolbar button is removed by giving it no position rather than by hiding it.
        bool m_bIsTranslationsEnable = BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport);
        menuItem_Main_Tools_Separator1.Visible = menuItem_Main_Tools_Translate.Visible = m_bIsTranslationsEnable;
        if (!m_bIsTranslationsEnable)
        {
            stripButton_Translate.Position = ToolStripItemPosition.None;
        }

        if (Program.Settings.AutoSaveToDrafts)
        {
            // The setting is in minutes and the timer works in milliseconds, so a setting of 5
            // gives 5 × 60000 = 300000 ms.
            timerAutoSave.Interval = Program.Settings.AutoSaveToDraftsInterval * 60000;
            timerAutoSave.Start();
        }

        // Setting both times to MinValue marks the message as untouched. FormClosing relies on
        // lastChangeTime == MinValue to skip the keep-draft prompt.
        lastSaveTime = lastChangeTime = DateTime.MinValue;

        loadSpellChecker();

        toolStripLookButtonTo.MinimumSize = new Size(0, textSubject.Height);

        controlMessageEditor.Zoom = Program.Settings.EmailEditorZoomFactor;

        // For every document change except Closed, emoticons in the main frame are replaced when
        // the format is Default and ReplaceEmoticonsOnRead is on. Modify events are suspended
        // around the replacement so the change does not raise them for the frame.
        controlMessageEditor.WebBrowser.DocumentChange += (sender3, e3) =>
        {
            if (e3.ChangeType != CefWebBrowserEx.DocumentChangeType.Closed)
            {
                if (MessageFormat == MessageFormatType.Default && Program.Settings.ReplaceEmoticonsOnRead)
                {
                    controlMessageEditor.WebBrowser.SuspendModifyEvents(e3.Frame);
                    Program.EmoticonManager.ReplaceEmoticons(controlMessageEditor.WebBrowser, controlMessageEditor.WebBrowser.Browser.GetMainFrame());
                    controlMessageEditor.WebBrowser.ResumeModifyEvents(e3.Frame);
                }
            }

            // The first New or Reloaded document with a URL other than about:blank sets
            // htmlLoaded, and this happens only once because the flag is never cleared here. If a
            // send was requested earlier (sendNeeded), htmlLoadedEvent is signalled and the send
            // runs now.
            if (e3.ChangeType == CefWebBrowserEx.DocumentChangeType.New || e3.ChangeType == CefWebBrowserEx.DocumentChangeType.Reloaded)
            {
                if (e3.Frame.Url != "about:blank")
                {
                    if (!htmlLoaded)
                    {
                        htmlLoaded = true;

                        if (sendNeeded)
                        {
                            htmlLoadedEvent.Set();
                            Send();
                            sendNeeded = false;
                        }
                    }
                }
            }
        };

        // "Send now" is offered only when a send-later option is chosen; both None and the value
        // −1 count as no choice.
        if (sendLaterSelectedOption != SendLaterOption.None && sendLaterSelectedOption != (SendLaterOption)(-1))
        {
            menuItem_Send_SendNow.Visible = true;
        }

        UpdateSendButtonText();

        // Hide "Reply with AI" menu item if this is not a reply
        menuItem_AI_ReplyWithAI.Visible = sendResponseType == SendResponseType.Reply;

        // When the editor has tab index 0, each page load puts focus on the subject, then on the
        // browser, and swaps the tab order so the header table comes before the editor. The
        // handler stays subscribed, so this repeats on every LoadEnd.
        if (controlMessageEditor.TabIndex == 0)
        {
            controlMessageEditor.WebBrowser.LoadEnd += (sender2, e2) =>
            {
                textSubject.Focus();
                controlMessageEditor.WebBrowser.Focus();
                tableLayoutPanel.TabIndex = 0;
                controlMessageEditor.TabIndex = 1;
            };
        }
    }

    #endregion

    #region Browser

    /// <summary>
    /// Subscribers are attached straight to the editor's browser, so they receive its events with
    /// the browser as sender, not this form.
    /// </summary>
    public event EventHandler<LoadEndEventArgs> BrowserLoadEnd
    {
        add => controlMessageEditor.WebBrowser.LoadEnd += value;
        remove => controlMessageEditor.WebBrowser.LoadEnd -= value;
    }

    public event EventHandler BrowserCreated
    {
        // Same forwarding as BrowserLoadEnd, for the browser-created event.
        add => controlMessageEditor.WebBrowser.BrowserCreated += value;
        remove => controlMessageEditor.WebBrowser.BrowserCreated -= value;
    }

    #endregion

    #region Drag&Drop handling

    private void formSendMail_DragEnter(object sender, DragEventArgs e)
    {
        // Any listed format allows every drop effect. Other data leaves Effect unchanged, so the
        // drop is refused.
        if (e.Data.GetDataPresent(DataFormats.FileDrop) ||
            e.Data.GetDataPresent(DataFormats.Bitmap) ||
            MailDataObject.IsMailDataObject(e.Data) ||
            ScheduleDataObject.IsScheduleDataObject(e.Data) ||
            ContactDataObject.IsContactDataObject(e.Data) ||
            MailAttachmentDataObject.IsMailAttachmentDataObject(e.Data) ||
            AttachmentDataObject.IsAttachmentDataObject(e.Data) ||
            NoteDataObject.IsNoteDataObject(e.Data, true) ||
            FileDataObject.IsFileDataObject(e.Data) ||
            FileDataObject.IsFilePromise(e.Data))
        {
            e.Effect = DragDropEffects.All;
        }
    }

    private void formSendMail_DragDrop(object sender, DragEventArgs e)
    {
        // On macOS a bitmap dropped onto the editor's browser goes first to DropBitmap so it is
        // inserted inline. After that the checks run in order (file promise, file list, bitmap
        // from any source, generic data-object paste) and stop at the first one that returns true.
        bool isWebBrowser = RuntimeInformation.IsOSPlatform(OSPlatform.OSX)
                            && sender == controlMessageEditor.WebBrowser;

        if ((isWebBrowser
            && e.Data.GetDataPresent(DataFormats.Bitmap)
            && DropBitmap(sender, e))
            || (e.Data.GetDataPresent("FilePromise")
            && PasteFromFilePromise(e.Data, isWebBrowser))
            || (e.Data.GetDataPresent(DataFormats.FileDrop)
            && DropFiles(sender, e))
            || (e.Data.GetDataPresent(DataFormats.Bitmap)
            && DropBitmap(sender, e))
            || PasteFromDataObject(e.Data))
        {
            // Setting Effect to None after a handled drop keeps the drag source from acting on the
            // data itself, for example deleting moved files.
            e.Effect = DragDropEffects.None;
        }
    }

    /// <summary>
    /// Returns false when there is no non-empty file list, so the caller tries the next handler.
    /// </summary>
    protected virtual bool DropFiles(object sender, DragEventArgs e)
    {
        string[] paths = e.Data?.GetData(DataFormats.FileDrop) as string[];
        if (paths != null && paths.Length > 0)
        {
            // files dragged from Mozilla Thunderbird come as a file promise, so they are copied to temporary files
            // see https://developer.mozilla.org/en-US/docs/Web/API/HTML_Drag_and_Drop_API/File_drag_and_drop#firefox_extended_dragevents

            var isFilePromiseRequest = e.Data?.GetDataPresent("application/x-moz-file-promise-dest-filename");
            // If copying a promised file fails, the error is shown and reported, and the original
            // paths are used unchanged.
            if (isFilePromiseRequest != null && isFilePromiseRequest.Value)
            {
                try
                {
                    var tempLst = new List<string>();
                    foreach (var fp in paths)
                    {
                        var destnew = TemporaryFilesManager.GetTemporaryFileName(fp, true);
                        File.Copy(fp, destnew);
                        tempLst.Add(destnew);
                    }
                    paths = tempLst.ToArray();
                }
                catch(Exception ex)
                {
                    MessageBox.Show(this, Resources.UI.Forms.ErrorAddingAttachmentTitle + Environment.NewLine + ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    MailClient.ErrorReporter.ErrorReporter tmp = Program.ErrorReporterFactory.Create();
                    tmp.ReportException(ex);
                }

            }

            // A single image file dropped onto the editor is inserted inline. Anything else,
            // including one image dropped elsewhere, is attached.
            if (sender == controlMessageEditor.WebBrowser && paths.Length == 1 &&
                BaseUtils.IsImage(Path.GetExtension(paths[0])))
            {
                controlMessageEditor.WebBrowser.InsertImage(paths[0]);
            }
            else
            {
                AddAttachmentsSafe(paths);
            }

            e.Effect = DragDropEffects.None;

            return true;
        }

        return false;
    }

    protected virtual bool DropBitmap(object sender, DragEventArgs e)
    {
        // Returns false when the data is not an Image. Otherwise the image is saved to a temp file
        // named from "image.png" and inserted into the editor at the browser's insertion point.
        if (e.Data?.GetData(DataFormats.Bitmap) is Image bitmap)
        {
            string tempImage = TemporaryFilesManager.GetTemporaryFileName("image.png", true);
            bitmap.Save(tempImage);
            controlMessageEditor.WebBrowser.InsertImage(tempImage);

            e.Effect = DragDropEffects.None;

            return true;
        }

        return false;
    }

    #endregion

    #region Form dea/activate

    private void formSendMail_Deactivate(object sender, EventArgs e)
    {
        // Pairs with Activated: each activation stamps lastEditStart, and deactivation calls
        // updateTotalEditTime for the period that just ended.
        updateTotalEditTime();
    }

    private void formSendMail_Activated(object sender, EventArgs e)
    {
        // The start time is reset on each activation, so time spent while the window is inactive
        // is never counted.
        lastEditStart = DateTime.Now;
    }

    #endregion

    protected override void setTheme(IColorTheme theme)
    {
        base.setTheme(theme);

        // The theme background is forced opaque on Windows, and the left toolbar and
        // recipient-button text colours follow it.
        BackColor = theme.SendMailFormBackground.EnsureOpaqueOnWindows();
        toolStrip_Left.BackColor = BackColor;
        toolStripLookButtonTo.ForeColor = toolStripLookButtonCc.ForeColor = toolStripLookButtonBcc.ForeColor = labelSubject.ForeColor;

        // Importance is re-applied only for a checked Low or High item; Normal is left untouched.
        if (menuItem_Important_Low.Checked)
        {
            SetImportance(MailImportance.Low);
        }
        else if (menuItem_Important_High.Checked)
        {
            SetImportance(MailImportance.High);
        }

        stripButton_Important.ImageInvertBehavior = ImageInvertBehavior.APPS_USE_LIGHT;

        // The editor's CSS and colours are refreshed on the next paint rather than here.
        updateInNextPaint = true;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        // since theme can be changed at any time, check if update is needed during every time of form paint
        if (updateInNextPaint)
        {
            // remove dark backgrounds based on theme change
            controlMessageEditor.WebBrowser.RemoveStyleWithTitle(MailCss.InternalCssId);
            // The internal style is removed and the no-dark-mode CSS is applied again before the
            // theme-specific script runs.
            MailCss.ApplyCss(controlMessageEditor.WebBrowser, MailCssType.NoDarkModeCSS);

            // Update colors
            if (ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme)
            {
                // Each script checks that its function is defined, so a page without the script
                // does not raise a JavaScript error.
                controlMessageEditor.WebBrowser.ExecuteJavaScript("if (typeof(checkContrastOfTextAndBackground) !== 'undefined') checkContrastOfTextAndBackground();");
            }
            else // light theme needs dark mode's css change to be reverted
            {
                controlMessageEditor.WebBrowser.ExecuteJavaScript("if (typeof(revertDarkBackgroundChanges) !== 'undefined') revertDarkBackgroundChanges(document);");
            }

            // Clearing the flag limits the refresh to one paint per theme change.
            updateInNextPaint = false; // to not recursively update
        }
    }

    #region Dispose

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Unsubscribe from any events prevents memory leak when culture changes
            if (!UIUtils.DesignMode)
            {
                // Unsubscribing from the static managers stops them from holding on to the
                // disposed form. The design-mode check matches where these handlers are
                // subscribed.
                CultureChanger.Instance.CultureChanged -= CultureChanger_CultureChanged;
                ShortcutManager.ShortcutsChanged -= ShortcutManager_ShortcutsChanged;
                UISettingsManager.SettingsChanged -= UISettingsManager_SettingsChanged;
            }

            balloonManager.Dispose();

            pgpComposeProcess?.Dispose();
            signingEncryptionComposeProcess = null;

            // Streams and temp files are cleaned up only while the form is not yet marked
            // disposed. A file that cannot be deleted, for example because it is still open, is
            // skipped silently and stays on disk.
            if (!IsDisposed)
            {
                if (temporaryStreamsExternal != null)
                {
                    foreach (var v in temporaryStreamsExternal)
                    {
                        v.Close();
                    }
                }

                foreach (var stream in temporaryStreams.Values)
                {
                    stream.Close();
                }

                foreach (string tempFile in temporaryFiles)
                {
                    try
                    {
                        File.Delete(tempFile);
                    }
                    catch
                    {
                        // cannot delete files at this moment (e.g. when they are still in use)
                    }
                }
            }

            components?.Dispose();
        }

        base.Dispose(disposing);
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        // Removes the first entry whose value is this form. The break leaves the loop right after
        // Remove, because going on enumerating a modified collection would throw.
        foreach (var pair in openedMailForms)
        {
            if (pair.Value == this)
            {
                openedMailForms.Remove(pair);
                break;
            }
        }

        // Inline content loaded for the message is disposed before the base close handling.
        loadedInlineContent?.Dispose();

        base.OnFormClosed(e);
    }
    #endregion

    #region Factory methods

    /// <summary>
    /// Create new email message with responder from account's template
    /// </summary>
    /// <param name="template"></param>
    /// <param name="mailAccount"></param>
    /// <returns></returns>
    public static formSendMail CreateNew(Template template, MailAccount mailAccount)
    {
        // Starts with an empty body; the template and account are passed to createNew unchanged.
        return createNew(template, mailAccount, string.Empty);
    }

    /// <summary>
    /// Create new message with specific contact
    /// </summary>
    public static formSendMail CreateNew(ContactItem contact, MailAccount mailAccount = null)
    {
        var form = createNew(null, mailAccount, string.Empty);
        // The contact goes into To without recipient validation.
        form.textTo.AddContact(contact, validateRecipients: false);
        return form;
    }

    /// <summary>
    /// Create new message with multiple contacts which all come from the same account
    /// </summary>
    public static formSendMail CreateNew(List<ContactItem> contacts)
    {
        // An empty list returns null instead of a form, so callers must check the result.
        if (contacts.Count == 0)
        {
            return null;
        }

        // prepare account
        MailAccount mailAccount = null;
        // An account is chosen only when every contact's folder belongs to the same account; mixed
        // accounts pass null to createNew. The contacts are added to BCC, and ShowCcBcc makes that
        // field visible.
        if (contacts.GroupBy(c => c.Folder.Account).Count() == 1)
        {
            mailAccount = contacts.First().GetMailAccount();
        }

        var form = createNew(null, mailAccount, string.Empty);
        form.textBCC.AddContacts(contacts, validateRecipients: false);
        form.ShowCcBcc();
        return form;
    }

    /// <summary>
    /// Create new message to the given addresses, leaving out the sender's own address
    /// </summary>
    public static formSendMail CreateNew(IEnumerable<MailAddress> addresses, string subject, string bodyHtml, MailAccount mailAccount = null)
    {
        formSendMail NewMail = createNew(null, mailAccount, bodyHtml);
        // The filter compares Address strings with ordinary string inequality, so the sender's
        // address is dropped only when it is spelled with exactly the same case. The remaining
        // addresses are added with appendToEnd false.
        var lst = addresses.Where(a => a.Address != NewMail.SelectedAddress.Address);
        NewMail.textTo.AddMailAddresses(lst, appendToEnd: false, false);
        NewMail.textSubject.Text = subject;
        return NewMail;
    }

    public static formSendMail CreateNew(ContactItem item, ContactEmail mail)
    {
        // Uses the parameterless createNew, so no account or body is passed. The chosen email of
        // the contact is added as if pasted.
        var form = createNew();
        form.textTo.AddContactFromEmail(item, mail.Email, pasted: true);
        return form;
    }

    public static formSendMail CreateNew(MailAddress mailAddress, MailAccount mailAccount = null)
    {
        // Adds one recipient with default options to an empty-bodied form.
        formSendMail form = createNew(null, mailAccount, string.Empty);
        form.textTo.AddMailAddress(mailAddress);
        return form;
    }

    public static formSendMail CreateNew(MailAddress mailAddress, string subject, string bodyHtml, MailAccount mailAccount = null)
    {
        // Same as the single-address overload, but also fills the subject and passes the HTML body
        // to createNew.
        formSendMail form = createNew(null, mailAccount, bodyHtml);
        form.textTo.AddMailAddress(mailAddress);
        form.textSubject.Text = subject;
        return form;
    }
    
    #endregion
}
