/*
 * Holds the compose window's work on message content: converting the editor body to HTML, saving
 * drafts by hand or on the auto-save timer, deleting the draft, spell checking, printing and
 * category tagging. A draft save first calls CreateMailPhase1GUI, whose callback gets a list of
 * phase-one data. CreateMailPhase2Background then builds MailItems from the first entry, and
 * saveDraft stores each one in a Drafts folder while holding autoSaveLocker. The save paths and
 * DeleteDraft share several pieces of state: the savingDraft flags, sentOrDeleted, draftMail and
 * openedMailForms. Edits move lastChangeTime forward, and a finished save copies the change time
 * it captured into lastSaveTime, so auto-save only runs when lastChangeTime is later than
 * lastSaveTime.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Attachments;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Themes;
using MailClient.Dictionaries;
using MailClient.ErrorReporter;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Net;
using MailClient.Printing.Mail;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.Utils;
using MailClient.Utils.Text;
using Xilium.CefGlue.WindowsForms;
using DialogResult = System.Windows.Forms.DialogResult;
using MailView = MailClient.Mail.MailView;
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using CommonOperations = MailClient.UI.Mail.CommonOperations;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// Compose window for composing new messages or replies/forwards.
    /// </summary>
    public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
    {
        /// <summary>
        /// Saves the caret, resets the editor CSS and fetches the body HTML cleaned with the
        /// ConversionFromRtf type. It then turns links into anchors, optionally swaps emoticons at
        /// the window's scale factor, writes the result back and restores the caret. onFinished
        /// runs inside the browser callback, so callers cannot assume the conversion is done when
        /// ToHtml returns.
        /// </summary>
        private void ToHtml(Action onFinished)
        {
            // The script stores the caret restorer in a page variable named position, which the
            // callback reads after SetInnerHtml has replaced the body; it must run before the HTML
            // is fetched.
            controlMessageEditor.WebBrowser.ExecuteJavaScript("var position = saveCaretPosition(document.getElementsByTagName('body')[0]);");
            // Counts the conversion as an edit, so auto-save will store the converted body.
            updateLastChangeTime();
            controlMessageEditor.ResetCss();
            controlMessageEditor.WebBrowser.GetCleanedInnerHtml(innerHtml =>
            {
                // The cached builder is handed back with Release only after SetInnerHtml has taken
                // its string.
                StringBuilder innerHtmlSb = StringBuilderCache.Acquire();

                HtmlConversion.HtmlConversion.MakeLinksInHtmlFragment(innerHtmlSb, innerHtml);
                if (Program.Settings.ReplaceEmoticonsOnRead)
                {
                    // Emoticon replacement works on a string, so the builder's content is copied
                    // out, the builder is cleared and then refilled with the replaced text.
                    string innerHtmlString = innerHtmlSb.ToString();
                    innerHtmlSb.Clear();
                    innerHtmlSb.Append(Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(innerHtmlString, ScaleUtils.GetScaleFactor(this)));
                }
                controlMessageEditor.WebBrowser.SetInnerHtml(innerHtmlSb.ToString());

                StringBuilderCache.Release(innerHtmlSb);
                controlMessageEditor.WebBrowser.ExecuteJavaScript("document.body.removeAttribute('class');");
                // The guard skips restoring when saveCaretPosition left position empty.
                controlMessageEditor.WebBrowser.ExecuteJavaScript("if (position) position();");
                onFinished?.Invoke();
            }, CefWebBrowserEx.HtmlCleanType.ConversionFromRtf);
        }

        /// <summary>
        /// The menu item for the old format is unchecked before messageFormat changes, so only the
        /// item for the new format stays checked. URL auto-detection and image emoticons are
        /// switched on only for HTML.
        /// </summary>
        private void setMessageFormat(MessageFormatType format)
        {
            setRelatedFormatMenuItem(messageFormat, false);
            messageFormat = format;
            setRelatedFormatMenuItem(messageFormat, true);
            controlMessageEditor.WebBrowser.AutoDetectURL = controlMessageEditor.UseImageEmoticons = messageFormat == MessageFormatType.HTML;
        }

        /// <summary>
        /// Set how the message should be sent to the Mail Queue.
        /// </summary>
        /// <param name="option">Option on how the message should be sent to the Mail Queue.</param>
        public void SetSendLaterOption(SendLaterOption option)
        {
            // None is ignored, so a send-later option chosen earlier is kept rather than cleared.
            if (option == SendLaterOption.None)
                return;

            sendLaterSelectedOption = option;
        }

        /// <summary>
        /// Chooses a target folder in this order: the existing draft's folder, the original
        /// message's folder for a reply draft, or the Drafts folder of the item's mail account (or
        /// of the default local account when it has none). It sets the X-Em headers, adds the item
        /// and then removes the previous draft copy. Both save paths call it while holding
        /// autoSaveLocker.
        /// </summary>
        private void saveDraft(MailItem draftItem)
        {
            // DeleteDraft sets sentOrDeleted under the same lock, so a save that was already
            // queued cannot bring back a deleted or sent draft.
            if (sentOrDeleted)
                return;

            Folder folder = null;
            // Captured before draftMail is replaced, so the old copy can be removed once the new
            // one is stored.
            MailItem originalDraftItem = draftMail;

            if (draftMail != null)
                folder = draftMail.Folder;
            else if (sendResponseType == SendResponseType.ReplyDraft && originalMail is MailItem originalMailItem)
                folder = originalMailItem.Folder;
            else
            {
                MailAccount mailAccount = draftItem.GetMailAccount();
                folder = mailAccount != null ? mailAccount.GetSpecialFolder(SpecialFolderType.Drafts, true) : Program.AccountManager.DefaultLocalAccount.GetSpecialFolder(SpecialFolderType.Drafts, true);
            }
            if (folder == null)
                return;
            // These three outcomes send the draft to the fallback account's Drafts folder instead
            // of giving up; any other result keeps the chosen folder.
            CheckMailSizeResult checkMailSizeResult = BaseCommonOperations.CheckMailSize(draftItem, controlAttachments.Attachments, folder.Account.GetBindingAccount<MailAccount>(), Program.Settings, out _);
            if (checkMailSizeResult == CheckMailSizeResult.SendingSettingsOperationCanceled || checkMailSizeResult == CheckMailSizeResult.SendingLimitIsEqualToZero || checkMailSizeResult == CheckMailSizeResult.QuotaIsReached)
            {
                folder = Program.AccountManager.FallbackMailAccount.GetSpecialFolder(SpecialFolderType.Drafts, true);
                if (folder == null)
                    return;
            }

            // A folder's associated category takes precedence and is only remembered in
            // draftCategory; otherwise a remembered category is added to the item itself.
            if (folder.AssociatedCategoryName != null)
                draftCategory = folder.AssociatedCategoryName;
            else if (draftCategory != null)
                draftItem.CategoryNames.Add(draftCategory);

            // The watch-for-reply choices are written as X-Em headers, so they are stored with the
            // draft item.
            if (menuItem_WatchForReply_NotifyWhenReplied.Checked)
                draftItem.Headers["X-Em-WatchForReply"] = "1";

            if (menuItem_WatchForReply_NotifyWhenNotReplied.Checked)
            {
                // Only the first checked sub-item counts, and its Tag must not be null because
                // EnsureNotNull is applied to it.
                var selectedItem = menuItem_WatchForReply_NotifyWhenNotReplied.DropDownItems.OfType<ToolStripMenuItem>().FirstOrDefault(t => t.Checked);
                if (selectedItem != null)
                    draftItem.Headers["X-Em-WatchForNotReplied"] = selectedItem.Tag.EnsureNotNull().ToString();
            }

            if (forwardReference != null)
                draftItem.Headers["X-Forwarded-Message-ID"] = forwardReference.ToString();

            if (stripButton_Sign.Checked)
            {
                draftItem.Headers["X-Em-Signed"] = "1";
            }

            try
            {
                // The item is tied to the target folder's account configuration, which in the
                // fallback case differs from the sending account. draftMail changes only after Add
                // succeeds.
                draftItem.DataObject.AccountId = folder.Account.Configuration.ConfigurationUID;
                folder.MailItems.Add(draftItem);
                draftMail = draftItem;
            }
            catch (ObjectDisposedException) // when item is terminated internally (e.g. by DB corruption)
            {
            }
            catch (NotSupportedException nse)
            {
                // we want to know sooner or later how many users have disabled
                // our drafts and plain-text options but are still encountering
                // this exception.
                // for now, the mean is just to track frequency of reports; no actual change will be introduced yet.
                MailAccount mailAccount = draftItem.GetMailAccount();
                // The IMAP server type and the folder path are attached to the exception before it
                // is reported without UI. It is then rethrown as an OperationException: the manual
                // save shows it as a warning, and auto-save swallows it.
                if (mailAccount != null)
                {
                    ImapAccount imapAccount = mailAccount.Accounts.FirstOrDefault(a => a is ImapAccount) as ImapAccount;
                    if (imapAccount != null)
                        nse.Data["ServerType"] = imapAccount.IMAPConfiguration?.ServerType.ToString();
                }
                nse.Data["draftFolder"] = folder?.Path;
                Program.ErrorReporterFactory.Create()?.ReportException(nse, ReporterMode.ReportNoUI);
                throw new OperationException($"Error while saving draft: {nse.Message}", nse);
            }

            // Re-registers the editor's message id with the new draft item, which the comment
            // below explains for inline attachments.
            if (controlMessageEditor.MessageId != null)
                InternetProtocol.MsgProtocol.ReplaceMessage(controlMessageEditor.MessageId, draftItem, new MailView(draftItem));

            // This is done because draft IDMessage is generated for each draft serialization to file
            // Inline attachment memory location in email body need to be rewritten to correct IDMessage

            if (originalDraftItem != null)
            {
                // The previous copy is removed only after the new one was added, so if Add throws,
                // the old draft stays in the folder.
                folder.MailItems.Remove(originalDraftItem);
                // Keeps originalMail pointing at the live copy when the window was opened from
                // this draft.
                if (originalMail == originalDraftItem)
                    originalMail = draftMail;
                // Only the first entry keyed by the old draft is removed; the loop stops there.
                for (var i = 0; i < openedMailForms.Count; i++)
                {
                    if (Equals(openedMailForms[i].Key, originalDraftItem))
                    {
                        openedMailForms.RemoveAt(i);
                        break;
                    }
                }
            }
            // Registers this window as the editor of the current draftMail.
            openedMailForms.Add(new KeyValuePair<IMail, formSendMail>(draftMail, this));
        }

        /// <summary>
        /// Receives the change time captured before saving, not the current time. Edits made while
        /// a save runs therefore keep lastChangeTime later than lastSaveTime, and the next tick
        /// saves again.
        /// </summary>
        private void draftSaved(DateTime draftTime)
        {
            UpdateDeleteEnabled();
            lastSaveTime = draftTime;
        }

        /// <summary>
        /// A regular, non-Save-As draft save, guarded against overlapping regular saves.
        /// </summary>
        public void SaveAsDraft(Action saveComplete)
        {
            saveAsDraft(false, saveComplete);
        }

        /// <summary>
        /// Regular saves return early after send or delete, or when savingDraft is already at least
        /// Regular. They set the Regular bit and clear it in finally once the inner call returns,
        /// even if it throws. Save As skips this guard.
        /// </summary>
        private void saveAsDraft(bool saveAs, Action saveComplete)
        {
            if (!saveAs)
            {
                if (sentOrDeleted || savingDraft >= DraftType.Regular)
                    return;
                savingDraft |= DraftType.Regular;
            }

            try
            {
                saveAsDraft(saveAs, false, saveComplete);
                // Reached only when the inner call returns without throwing; many of its errors
                // are turned into message boxes there instead.
                isReopenedDraft = true;
            }
            finally
            {
                if (!saveAs)
                    savingDraft &= ~DraftType.Regular;
            }
        }

        /// <summary>
        /// The sign and encrypt state and the preset are read on the UI thread before any
        /// asynchronous work. Phase one runs here, and its first entry is checked against the
        /// attachment limit on the UI thread. A long operation then either offers Save As for each
        /// built item or stores it with saveDraft, after which draftSaved and saveComplete run.
        /// </summary>
        private void saveAsDraft(bool saveAs, bool isFailSafe, Action saveComplete)
        {
            bool sign = stripButton_Sign.Checked;
            bool encrypt = stripButton_Encrypt.Checked;
            SigningEncryptionPreset preset = SelectedAccount.GetSigningEncryptionPreset(SelectedAddress.Address, Program.Settings);

            // Turns IO, operation, access and SQLite size errors into warnings; anything else is
            // rethrown with its original stack trace through ExceptionDispatchInfo.
            Action<Exception> handleException = e =>
            {
                // the exception may be swallowed by reflection, so we need to unpeel the target invocation exception.
                Exception preprocessedE = e;
                // Unwraps any chain of TargetInvocationException down to the innermost exception.
                while (preprocessedE.InnerException != null && preprocessedE is TargetInvocationException)
                    preprocessedE = preprocessedE.InnerException;
                // SafeInvoke is used because this handler can run off the UI thread.
                if (preprocessedE is IOException || preprocessedE is OperationException || preprocessedE is UnauthorizedAccessException)
                {
                    this.SafeInvoke(() => MailClient.Common.UI.MessageBox.Show(this, string.Format(MailClient.Resources.UI.Forms.CannotSaveDraft, preprocessedE.Message),
                    MailClient.Resources.UI.Forms.CanTProcessMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning));
                }
                else if (preprocessedE is Microsoft.Data.Sqlite.SqliteException sqliteEx && (sqliteEx.SqliteErrorCode == 18))
                {
                    // SQLite error code 18 is SQLITE_TOOBIG. The limit comes from the exception's
                    // Data when it holds an int; otherwise 1000 * 1000 * 1000 = 1,000,000,000
                    // bytes is shown through SizeToString.
                    int sizeLimit = sqliteEx.Data["SizeLimit"] is int limit ? limit : 1000 * 1000 * 1000;
                    string readableSize = FormatHelpers.SizeToString(sizeLimit);
                    // When the form is already disposed, the message box is shown without an
                    // owner.
                    MailClient.Common.UI.MessageBox.Show(IsDisposed ? null : this, string.Format(MailClient.Resources.UI.Forms.MessageExceedsSqlLimit, readableSize), MailClient.Resources.UI.Forms.CanTProcessMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    ExceptionDispatchInfo.Throw(e);
            };

            try
            {
                CreateMailPhase1GUI(isFailSafe, true, draftData =>
                {
                    try
                    {
                        CreateMailPhase1Data mailData = null;
                        // Only the first phase-one entry is used. A null or empty list saves
                        // nothing, and saveComplete is not called.
                        if (draftData != null && draftData.Count > 0)
                            mailData = draftData[0];
                        if (mailData != null)
                        {
                            this.SafeBeginInvoke(() =>
                            {
                                // Captured before saving and passed to draftSaved; see the note on
                                // draftSaved.
                                DateTime draftTime = lastChangeTime;

                                // prevent exceeding attachment count limit
                                if (SelectedAccount.MaximumAttachments.HasValue && mailData.Mail.HasAttachments)
                                {
                                    var mailView = new MailView(mailData.Mail);
                                    // Attachments and linked resources count together. For
                                    // example, with a limit of 10, eight attachments and three
                                    // inline images give 11, so the dialog appears, nothing is
                                    // saved and saveComplete is skipped.
                                    if (mailView.Attachments.Count + mailView.LinkedResources.Count > SelectedAccount.MaximumAttachments.Value)
                                    {
                                        new MailClient.Common.UI.TaskDialog.TaskDialog()
                                        {
                                            WindowTitle = MailClient.Resources.UI.MailCompose.AttachmentLimitInEmail,
                                            MainInstruction = string.Format(MailClient.Resources.UI.MailCompose.AttachmentLimitInEmailDescription, SelectedAccount.MaximumAttachments.Value),
                                            CommonButtons = MailClient.Common.UI.TaskDialog.TaskDialogCommonButtons.Close,
                                            DefaultButton = (Int32)MailClient.Common.UI.TaskDialog.TaskDialog.CommonButtonCode.Cancel,
                                            MainIcon = MessageBoxIcon.Error
                                        }.Show(this);

                                        return;
                                    }
                                }

                                // actually save the draft
                                Program.LongOperationService.InitOperation(MailClient.Resources.UI.Forms.SavingDraft, () =>
                                {
                                    // The items are built inside the long operation, which runs
                                    // under the SavingDraft title.
                                    IEnumerable<MailItem> draftItems = CreateMailPhase2Background(isFailSafe, true, mailData, sign, encrypt);

                                    foreach (var draftItem in draftItems)
                                    {
                                        if (saveAs)
                                        {
                                            // if I don't encapsulate the whole this into another invoke, the dialog pops up instantly
                                            // and FileSave dialog focused behind main compose window
                                            this.SafeInvoke(() =>
                                            {
                                                CommonOperations.SaveAs(this, draftItem as IMail, true);
                                            });
                                        }
                                        else
                                        {
                                            // This lock is shared with auto-save and DeleteDraft,
                                            // so a manual save waits for any auto-save store in
                                            // progress.
                                            lock (autoSaveLocker)
                                            {
                                                saveDraft(draftItem);
                                            }
                                        }
                                    }
                                });

                                draftSaved(draftTime);
                                // saveComplete is invoked without a null check, so callers must
                                // pass a delegate; it also runs after a Save As.
                                saveComplete.Invoke();
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        handleException.Invoke(e);
                    }
                }, sign, encrypt, preset);
            }
            catch (Exception e)
            {
                handleException.Invoke(e);
            }
        }

        /// <summary>
        /// The To, Cc and Bcc buttons each open the contact picker for their own recipient field.
        /// </summary>
        private void buttonTo_Click(object sender, EventArgs e)
        {
            showSelectContact(formSelectContact.ActiveMailField.To);
        }

        private void buttonCc_Click(object sender, EventArgs e)
        {
            showSelectContact(formSelectContact.ActiveMailField.CC);
        }

        private void buttonBcc_Click(object sender, EventArgs e)
        {
            showSelectContact(formSelectContact.ActiveMailField.Bcc);
        }

        private void TextField_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Moving lastChangeTime forward is what makes the next auto-save tick store a draft.
            updateLastChangeTime();
        }

        private void textSubject_TextChanged(object sender, TextChangedEventArgs e)
        {
            updateLastChangeTime();
            // The window title follows the subject, so it is refreshed on every change.
            updateTitle();
        }

        /// <summary>
        /// Adds the time since lastEditStart and ignores zero or negative spans, such as after a
        /// clock change. lastEditStart is not reset here.
        /// </summary>
        private void updateTotalEditTime()
        {
            TimeSpan timeElapsed = DateTime.Now - lastEditStart;
            if (timeElapsed > TimeSpan.Zero)
                totalEditTime += timeElapsed;
        }

        private void timerAutoSave_Tick(object sender, EventArgs e)
        {
            // Once the browser is disposed or gone, the timer is stopped and this method does not
            // restart it.
            if (controlMessageEditor.WebBrowser.IsDisposed || controlMessageEditor.WebBrowser.Disposing || controlMessageEditor.WebBrowser.Browser == null)
            {
                timerAutoSave.Stop();
                return;
            }
            // The HTML argument is not used; the callback only runs the change check once the
            // browser answers.
            controlMessageEditor.WebBrowser.GetInnerHtml(innerHtml =>
            {
                // The timer is stopped while the save runs; after a worker starts, it is restarted
                // on the UI thread when the worker finishes, even if the save failed.
                if (lastChangeTime > lastSaveTime)
                {
                    timerAutoSave.Stop();
                    // Skips the save after send or delete, or while any save flag is set.
                    if (sentOrDeleted || savingDraft != 0)
                        return;

                    try
                    {
                        // The Silent bit marks an auto-save in progress, so further ticks skip
                        // while it is set.
                        savingDraft |= DraftType.Silent;

                        bool sign = stripButton_Sign.Checked;
                        bool encrypt = stripButton_Encrypt.Checked;
                        SigningEncryptionPreset preset = SelectedAccount.GetSigningEncryptionPreset(SelectedAddress.Address, Program.Settings);
                        try
                        {
                            CreateMailPhase1GUI(true, true, draftData =>
                            {
                                // This check is back door to auto save logic if account was removed while auto save was running.
                                // Then auto save wont ber restarted but save draft will be called
                                if (draftData != null && draftData.Count == 1)
                                {
                                    DateTime draftTime = lastChangeTime;
                                    // Phase two and storing run on a pool thread, so auto-save
                                    // does not block the editor.
                                    ThreadPool.QueueUserWorkItem(a =>
                                    {
                                        bool saveSucceeded = false;
                                        try
                                        {
                                            foreach (var draftItem in CreateMailPhase2Background(true, true, draftData[0], sign, encrypt))
                                            {
                                                // background if lock held by other threads, try again later
                                                if (Monitor.TryEnter(autoSaveLocker))
                                                {
                                                    try
                                                    {
                                                        try
                                                        {
                                                            saveDraft(draftItem);
                                                        }
                                                        catch (OutOfMemoryException memEx)
                                                        {
                                                            // Memory, SQLite size and access errors are wrapped
                                                            // as OperationException and swallowed below.
                                                            // saveSucceeded then stays false, lastSaveTime is
                                                            // unchanged and a later tick retries.
                                                            throw new OperationException("", memEx);
                                                        }
                                                        catch (Microsoft.Data.Sqlite.SqliteException sqliteEx) when (sqliteEx.SqliteErrorCode == 18)
                                                        {
                                                            throw new OperationException("", sqliteEx);
                                                        }
                                                        catch (UnauthorizedAccessException authEx)
                                                        {
                                                            throw new OperationException("", authEx);
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        Monitor.Exit(autoSaveLocker);
                                                    }
                                                }
                                            }
                                            saveSucceeded = true;
                                        }
                                        catch (OperationException)
                                        {
                                            // a comparison is needed because the operation can be user cancelled too
                                        }
                                        catch (System.IO.IOException ex)
                                        {
                                            // could not save draft, 
                                        }
                                        finally
                                        {
                                            // Clearing the flag, recording the save and restarting
                                            // the timer are all posted back to the UI thread,
                                            // whatever the outcome.
                                            this.SafeBeginInvoke(() =>
                                            {
                                                savingDraft &= ~DraftType.Silent;
                                                if (saveSucceeded)
                                                    draftSaved(draftTime);
                                                timerAutoSave.Start();
                                            });
                                        }
                                    });
                                }
                            }, sign, encrypt, preset);
                        }
                        catch (OperationException)
                        {
                            // a comparison is needed because the operation can be user cancelled too
                        }
                        catch (System.IO.IOException ex)
                        {
                            // could not save draft, 
                        }
                    }
                    catch (Exception ex)
                    {
                        // Clears the Silent bit when phase one throws something not caught inside,
                        // so later saves are not blocked.
                        savingDraft &= ~DraftType.Silent;
                    }
                }
            });
        }

        #region menu for manual spell checker

        private void checkSpellingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            controlMessageEditor.ShowSpellCheckForm();
        }

        #endregion

        /// <summary>
        /// Applies the stored automatic spell-check setting. If no active dictionary exists and the
        /// prompt has not been shown yet, it offers to download one.
        /// </summary>
        private void loadSpellChecker()
        {
            if (SpellCheckerSettings.EmailSettings.UseSpellChecker)
                activateAutomaticSpellCheck();
            else
                deactivateAutomaticSpellCheck();

            // => Check if there is some active dictionary in All Installed dictionaries
            // => If not, show message informing user that spell checker is not working as there is no dictionary
            if (!SpellCheckerSettings.EmailSettings.CheckIfActiveDictionaryExists() && !Program.Settings.DictionaryNotDownloadedMessageShown)
            {
                // The prompt is passed through a pool thread and back to the form's thread, so it
                // is shown outside this method's own call.
                ThreadPool.QueueUserWorkItem(a =>
                {
                    this.SafeInvoke(() =>
                    {
                        // The flag is set before the dialog opens, so the prompt appears only
                        // once, whatever the answer.
                        Program.Settings.DictionaryNotDownloadedMessageShown = true;
                        DialogResult dialogResult = MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.DictionaryNotFoundDownload, MailClient.Resources.UI.Forms.DictionaryNotFound, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (dialogResult == DialogResult.Yes)
                            spellCheckerHandler?.DownloadDictionary();
                    });
                });
            }
        }

        #region automatic spell check methods

        private void activateAutomaticSpellCheck()
        {
            // The message body and the subject field are switched together.
            controlMessageEditor.SpellCheckerActive = textSubject.SpellCheckEnabled = true;
        }

        private void deactivateAutomaticSpellCheck()
        {
            controlMessageEditor.SpellCheckerActive = textSubject.SpellCheckEnabled = false;
        }

        #endregion automatic spell check methods

        #region Menubar

        private void menuItem_Main_Tools_DropDownOpening(object sender, EventArgs e)
        {
            // Spell Checking (Dictionaries) ==========================================
            menuItem_Main_Tools_SpellCheck.DropDownItems.Clear();
            // The dictionary submenu is rebuilt each time the menu opens.
            spellCheckerHandler?.CreateContextMenu(menuItem_Main_Tools_SpellCheck.DropDownItems);
            menuItem_Main_Tools_UseAutomaticSpellCheck.Checked = controlMessageEditor.SpellCheckerActive;
        }

        private void nextMisspelledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            controlMessageEditor.SpellChecker.MarkNextMisspelling();
        }

        private void markAllMisspelledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            controlMessageEditor.SpellChecker.MarkAllMisspellings();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(true);
        }

        /// <summary>
        /// Runs phase one without signing, encryption or a preset, then prints the first entry with
        /// the editor's browser. The print call is posted back to the UI thread from a pool thread.
        /// </summary>
        private void Print(bool printPreview)
        {
            CreateMailPhase1GUI(false, true, mailData =>
            {
                if (mailData.Count > 0)
                {
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        this.SafeBeginInvoke(() =>
                        {
                            MailPrinter.PrintWithSelected(this, mailData[0].Mail, printPreview, false, controlMessageEditor.WebBrowser);
                        });
                    });
                }

            }, false, false, null);
        }

        #endregion
        private void menuItem_Main_Tools_Translate_Click(object sender, EventArgs e)
        {
            UIUtils.ShowTranslateDialog(controlMessageEditor.WebBrowser, true);
        }

        #region Delete

        /// <summary>
        /// Updatesthe Enabled property of the Delete toolbar item/toolstrip button based on
        /// draft state.
        /// </summary>
        private void UpdateDeleteEnabled()
        {
            // Delete is available only once saveDraft has stored a draft.
            bool isDraft = draftMail != null;

            menuItem_Main_Message_Delete.Enabled = isDraft;
        }

        /// <summary>
        /// Deletes current draft and closes the Compose window.
        /// </summary>
        private void Delete()
        {
            // The window closes only when the draft was actually moved to trash.
            if (DeleteDraft(false))
                Close();
        }

        /// <summary>
        /// Deletes current draft.
        /// </summary>
        /// <param name="force">Skip the deletion confirmation.</param>
        /// <returns>A value indication whether the draft has been deleted.</returns>
        private bool DeleteDraft(bool force)
        {
            // sentOrDeleted is set under the save lock before the user confirms, so from here on
            // saves are blocked even if the deletion is cancelled. The list holds at most the
            // current draftMail.
            bool deleted = false;

            List<MailItem> deletedItems = new List<MailItem>();
            lock (autoSaveLocker)
            {
                sentOrDeleted = true;

                if (draftMail != null
                    && !deletedItems.Contains(draftMail))
                    deletedItems.Add(draftMail);
            }

            if (deletedItems.Count > 0)
            {
                OperationException operationException;

                try
                {
                    // force skips the confirmation prompt.
                    if (force || UIUtils.AllowDelete(ItemType.MailMessage, textSubject.Text))
                    {
                        BaseMoveToTrashCommandFactory.Create(deletedItems, false, true, Program.Settings.MarkMessagesReadMovedToTrash, Program.LongOperationService, CommonOperations.TrashFolderNotFoundDialog, true, null).Execute();
                        deleted = true;
                    }
                }
                catch (Exception ex) when ((operationException = (((ex as TargetInvocationException)?.InnerException ?? ex) as OperationException)) != null)
                {
                    // Shows an OperationException, whether thrown directly or wrapped in a
                    // TargetInvocationException; other exceptions propagate.
                    MailClient.Common.UI.MessageBox.Show(operationException.Message, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // Marks all changes as saved, so auto-save does not store the content again after the
            // deletion.
            lastSaveTime = lastChangeTime;
            return deleted;
        }

        #endregion

        #region Various events

        private void controlMessageEditor_Paint(object sender, PaintEventArgs e)
        {
            // border between editor and rests of window
            using (var borderPen = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine))
            {
                // Draws a line across the form's width at the editor's top edge, using the theme's
                // light line colour.
                e.Graphics.DrawLine(borderPen, 0, 0, Width, 0);
            }
        }

        /// <summary>
        /// Both category views return only categoriesContainer, so the items arguments of the Group
        /// methods are ignored.
        /// </summary>
        public IEnumerable<ICategorizableItem> ActiveCategoriesItems
        {
            get { yield return categoriesContainer; }
        }

        public IEnumerable<ICategorizableItem> SelectedCategoriesItems
        {
            get { yield return categoriesContainer; }
        }

        public void GroupCategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            // A null categories array changes nothing, but the button is still refreshed and the
            // change time still moves.
            if (categories != null)
                Array.ForEach(categories, c => categoriesContainer.CategoryNames.Add(c.Name));

            refreshToolStripCategoryButton();
            updateLastChangeTime();
        }

        public void GroupUncategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            if (categories != null)
                Array.ForEach(categories, c => categoriesContainer.CategoryNames.Remove(c.Name));

            refreshToolStripCategoryButton();
            updateLastChangeTime();
        }

        public void GroupToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
        {
            // Remove returns false when the name is absent, in which case the name is added
            // instead.
            if (!categoriesContainer.CategoryNames.Remove(category.Name))
                categoriesContainer.CategoryNames.Add(category.Name);

            refreshToolStripCategoryButton();
            updateLastChangeTime();
        }

        private void refreshToolStripCategoryButton()
        {
            // The Inbox folder is used only to get the account passed to SetSource; it is null
            // when no account is selected.
            Folder folder = SelectedAccount == null ? null : SelectedAccount.GetSpecialFolder(SpecialFolderType.Inbox, false);
            stripButton_Category.SetSource(new[] { categoriesContainer }, ItemType.MailMessage, folder?.Account);
        }

        #endregion

        private void stripButton_Category_CategoriesChanged(object sender, CategoryChangedEventArgs e)
        {
            CategoriesChanged(e);

            // Keeps the menu's tag selection in step with the container after the toolbar button
            // changes it.
            menuItem_Main_Message_Tag.SelectedCategoryNames = categoriesContainer.CategoryNames;
        }

        private void CategoriesChanged(CategoryChangedEventArgs e)
        {
            // Only categories owned by the selected account's category-management account, or by
            // an account-manager account, are applied; all others are ignored.
            IAccountWithCategoriesManagement categoriesManagementAccount = SelectedAccount.CategoriesManagementAccount;

            if (e.Change == CategoryChangeType.Added)
            {
                if (e.Categories != null)
                {
                    foreach (CategoryItem category in e.Categories)
                    {
                        if (category.Account == categoriesManagementAccount
                            || category.Account is IAccountManagerAsAccountWithCategoriesManagement)
                            categoriesContainer.CategoryNames.Add(category.Name);
                    }
                }
            }
            else
            {
                if (e.Categories != null)
                {
                    foreach (CategoryItem category in e.Categories)
                    {
                        if (category.Account == categoriesManagementAccount
                            || category.Account is IAccountManagerAsAccountWithCategoriesManagement)
                            categoriesContainer.CategoryNames.Remove(category.Name);
                    }
                }
            }

            updateLastChangeTime();
        }

        private void controlMessageEditor_ZoomChanged(object sender, EventArgs e)
        {
            // The zoom is saved to settings whenever the editor changes it.
            Program.Settings.EmailEditorZoomFactor = controlMessageEditor.Zoom;
        }

        private void RecipientsModified(object sender, EventArgs e)
        {
            // A recipient change re-checks the encryption certificates for the new recipient set.
            CheckEncryptionCertificates();
        }
    }
}
