/*
 * Renders calendar invitation (iMIP/iTIP) panels into the message view's browser frame, acts on
 * the itip: links those panels raise, runs the key-store verification flow for certificate-storage
 * verification mails, and fills the address context menu. Invitation parts are read on a worker
 * thread, then decoded on the UI thread into itip messages kept in the shared imipMessages map,
 * keyed by the id that the generated HTML later sends back in its links. Actions on a known id are
 * marked in imipMessagesInProgress, which makes any re-render of that panel read-only until the
 * worker finishes and the view refreshes. Certificate-store mails pass through disclaimer and hash
 * dialogs before the upload or delete verification runs as a long operation, sets
 * HandledByContactForm and refreshes. The context-menu handler sends the outer container frame to
 * the header or per-message menu and a message's own frame to the mail menu.
 */
#nullable enable
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Formats.Asn1;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.Themes;
using MailClient.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Categories;
using MailClient.Settings;
using IMail = MailClient.Mail.IMail;
using MessageBox = MailClient.Common.UI.MessageBox;
using MailClient.Security;
using MailClient.Filters;
using MailClient.UI.Controls.Contact;
using MailClient.UI.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.HtmlOperations;
using MimeKit;
using MailClient.UI.Rules;
using static MailClient.UI.Schedule.CommonOperations;
using static MailClient.Abstractions.UI.Schedule.CommonOperations;
using MailClient.Schedule.Itip;
using MailClient.UI.Schedule.Imip;
using MailClient.Schedule.Imip;
using MailClient.Contact;
using MailClient.Schedule.Resources;
using MailClient.Schedule;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.Accounts.AutoDiscover;
using MailClient.Security.CertificateStorage;
using MailClient.Utils.Buffers;
using Xilium.CefGlue;
using System.Diagnostics.CodeAnalysis;

namespace MailClient.UI.Controls.ControlMessageDetail
{
    public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
    {

        /// <summary>
        /// Reads the message's iMIP parts off the UI thread, then builds and injects one HTML panel
        /// per distinct itip message into the frame. The message's cancellation token is taken
        /// here, before the work is queued, so that checks made later see the token for this load.
        /// </summary>
        private void AddImipDetailsToHtmlDocument(MailDisplayInfo info, string emailMessageId, CefFrame frame)
        {
            var imipMessage = info.Mail;
            var mailItem = info.MailItem;
            var cancellationToken = GetMessageCancellationToken(emailMessageId);
            ThreadPool.QueueUserWorkItem(o =>
            {
                // Parts are first selected by header only; the content test waits until the
                // content has been read below.
                var imipParts = ImipProcessor.FindImipPartsByHeader(imipMessage.MimeStructure).ToList();
                
                try
                {
                    // Reads every part's content stream to its end on the worker thread, so the
                    // UI-thread pass works on parts already read. A NotDownloadedException or
                    // IOException thrown while reading ends the whole job before anything is
                    // rendered.
                    foreach (var part in imipParts)
                    {
                        using (var stream = part.ContentStream)
                        {
                            // The rented buffer is only a read sink; the using returns it for each
                            // part. The pool hands back at least 8192 bytes, so each read of up to
                            // 8192 fits.
                            using var rentedBuffer = ArrayPool<byte>.Shared.RefRent(8192, out var buffer);
                            while (stream.Read(buffer, 0, 8192) != 0) ;
                        }
                    }

                    // Everything that touches imipMessages, the menus, the account field and the
                    // frame runs on the UI thread from here on.
                    this.SafeBeginInvoke(() =>
                    {
                        try
                        {
                            // Cleared before the cancellation check, so a cancelled load still
                            // leaves no ids from an earlier message to match against.
                            imipMessages.Clear();

                            if (cancellationToken.IsCancellationRequested)
                                return;

                            // Drops header-matched parts whose content is not iMIP. From here the
                            // count decides whether the resize and contrast scripts run.
                            imipParts = imipParts.Where(part => ImipProcessor.IsImipByContent(part)).ToList();

                            if (mailItem != null)
                            {
                                // Stored in a field that HandleImipUserAction copies when a button
                                // is pressed; a mail with no account, or no mail item at all,
                                // falls back to the default local account.
                                imipMessageAccount = mailItem.GetMailAccount() ?? Program.AccountManager.DefaultLocalAccount;

                                // Updates the stored item only when it is not yet flagged
                                // ImipProcessed or has no iMIP date, so a processed item is not
                                // rewritten on each display.
                                if ((mailItem.Flags & MailFlags.ImipProcessed) == 0 || mailItem.ImipDate == DateTime.MinValue)
                                    ImipProcessor.UpdateImipInMailItem(mailItem, imipParts);
                            }
                            else
                            {
                                imipMessageAccount = Program.AccountManager.DefaultLocalAccount;
                            }

                            // One cache, sized by the control's scale factor, serves the calendar
                            // images of every panel in this pass and is disposed once they are all
                            // written.
                            using (var calendarCache = new CalendarControlCache(ScaleUtils.GetScaleFactor(this)))
                            {
                                foreach (var imipPart in imipParts)
                                {
                                    // Without a mail item the raw message stands in as the context
                                    // for processing.
                                    var itipMessages = ImipProcessor.ProcessMessage(imipPart,
                                        mailItem ?? imipMessage, imipMessageAccount);

                                    // Checked after each part, because processing may take long
                                    // enough for another message to be shown meanwhile.
                                    if (cancellationToken.IsCancellationRequested)
                                        return;

                                    // Appended once per part that gets this far, so a mail with
                                    // two invitation parts adds the stylesheet twice.
                                    AppendImipCss(frame);

                                    foreach (var itipMessage in itipMessages)
                                    {
                                        var imipMessageId = ImipUserInterface.GetImipMessageId(itipMessage);

                                        // The first itip message with a given id wins; a duplicate
                                        // in a later part is neither stored nor rendered.
                                        if (imipMessages.ContainsKey(imipMessageId))
                                            continue;

                                        imipMessages[imipMessageId] = itipMessage;

                                        // Skipped for items already flagged HandledByContactForm,
                                        // so the automatic action runs only for mails not yet
                                        // handled that way.
                                        if (mailItem == null || (mailItem.Flags & MailFlags.HandledByContactForm) == 0)
                                        {
                                            // Automatically decline counter 
                                            if (itipMessage.Type is ItipType.Decline or ItipType.Cancel)
                                            {
                                                ImipUserInterface.ProcessUserInterfaceAction(new Uri("itip:declinecounterprocess"), itipMessage, mailItem, imipMessageAccount);
                                            }
                                        }

                                        // Menu visibility follows the scheduling account of the
                                        // last itip message that has one; a message with no
                                        // scheduling account leaves the menu as the previous one
                                        // set it.
                                        var schedulingAccount = itipMessage.GetSchedulingAccountForItip();

                                        if (schedulingAccount != null)
                                        {
                                            var canSendComment = schedulingAccount.SupportedResponseOptions.HasFlag(ItipProcessor.ItipResponseOptions.ReplyWithComment);
                                            menuImip_Reply.Visible = schedulingAccount.SupportedResponseOptions.HasFlag(ItipProcessor.ItipResponseOptions.SendReply);
                                            menuImip_DoNotSendReply.Visible = schedulingAccount.SupportedResponseOptions.HasFlag(ItipProcessor.ItipResponseOptions.DoNotSendReply);
                                            menuImip_ReplyWithComment.Visible = canSendComment;
                                            // When a comment can be sent, the plain reply item is
                                            // relabelled to set it apart from the
                                            // reply-with-comment item.
                                            menuImip_Reply.Text = canSendComment ? MailClient.Schedule.Resources.UI_base.ReplyWithoutComment : MailClient.Schedule.Resources.UI_base.SendReply;
                                        }

                                        // The script only acts if the page has defined isLoaded.
                                        // It strips the 'plain' class from the body, fills a new
                                        // div from a single-quoted JavaScript string, and puts the
                                        // div first in the body.
                                        var sb = MailClient.Utils.Text.StringBuilderCache.Acquire();

                                        sb.Append(@"if (typeof(isLoaded) !== 'undefined') {");
                                        sb.Append(@"document.body.className = document.body.className.replace('plain', '');");
                                        sb.Append(@"var newEl = document.createElement('div'); ");
                                        sb.Append(@"newEl.innerHTML = '");

                                        // JsEncodingWriter escapes the generated HTML so it can
                                        // sit inside the quoted string above. Buttons are rendered
                                        // read-only while an action for this id is still running.
                                        ImipUserInterface.WriteHTMLUserInterface(new ImipUserInterfaceConfiguration
                                        {
                                            Html = new JsEncodingWriter(sb, onlyCheckNewline: false),
                                            Result = itipMessage,
                                            ReadOnly = imipMessagesInProgress.Contains(imipMessageId),
                                            EmailMessageId = emailMessageId,
                                            IsDarkTheme = ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme,
                                            CalendarImageGenerator = (v, e, ex) => v.GenerateBase64CalendarImage(e, ex, calendarCache),
                                            FreeBusyCalendars = MailClient.UI.Schedule.CommonOperations.GetFoldersForImipFreeBusy
                                        });

                                        // Closes the innerHTML string literal opened above.
                                        sb.Append(@"'; ");
                                        sb.Append(@"document.body.insertBefore(newEl, document.body.firstChild);");
                                        // The Uid is JavaScript-encoded and lowercased for both
                                        // calls; the final brace closes the isLoaded guard.
                                        sb.Append($@"addContextMenuToImip('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(itipMessage.Uid, false).ToLower()}');");
                                        sb.Append($@"moveButtons('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(itipMessage.Uid, false).ToLower()}');}}");
                                        var script = MailClient.Utils.Text.StringBuilderCache.GetStringAndRelease(sb);

                                        ExecuteJavaScriptWithTestAssert(script, frame);
                                    }
                                }

                                // Runs only when at least one part passed the content test, even
                                // if every itip message in it was a duplicate.
                                if (!imipParts.IsEmpty())
                                {
                                    ExecuteJavaScriptWithTest("resize(true);");

                                    if (frameIsDark(emailMessageId, out _))
                                    {
                                        ExecuteJavaScriptWithTest(@"checkContrastOfTextAndBackground()", frame);
                                    }

                                    ExecuteJavaScriptWithTest(@"setDescriptionElementsVisibility();", frame);
                                }

                                // Runs whether or not any invitation was found, but is skipped
                                // when cancellation returned early or an exception was thrown.
                                ExecuteJavaScriptWithTest("restoreOpacity('" + emailMessageId + "');");
                                HighlightTextAfterLoad(frame);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Problems in the invitation data are shown to the user as a warning;
                            // COM and null-reference failures are reported silently; any other
                            // exception is rethrown on the UI thread.
                            if (ex is OperationException or ItipException or IOException or FormatException or ArgumentOutOfRangeException or ArgumentException or InvalidTimeZoneException)
                            {
                                MessageBox.Show(
                                    string.Format(Controls_base.FollowingProblemOccurredWhenProcessing, ex.Message),
                                    Controls_base.ImipError,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                            }
                            else if (ex is InvalidComObjectException or NullReferenceException)
                            {
                                Program.ErrorReporterFactory.Create().ReportException(ex, MailClient.ErrorReporter.ReporterMode.Handled);
                            }
                            else
                            {
                                throw;
                            }
                        }
                    });
                }
                catch (NotDownloadedException)
                {
                    // Reached only from the reading loop above. It marks the display info as not
                    // downloaded and renders nothing; an IOException is dropped without any
                    // marking.
                    info.NotDownloaded = true;
                }
                catch (IOException)
                {
                }
            });
        }

        /// <summary>
        /// Adds the invitation stylesheet, lifts the body's max-width limit, and colours the
        /// invitation borders and section separators from the shared colour cache: DarkLine under a
        /// dark theme, LightLine otherwise.
        /// </summary>
        private void AppendImipCss(CefFrame frame)
        {
            var colors = ColorCache.Shared;
            var css = ImipUserInterface.GetHTMLUserInterfaceStylesheet();

            webBrowser.AppendStyle(css, frame);
            webBrowser.AppendStyle(@"body{max-width: initial;}", frame);
            var line = colors.IsDarkTheme ? colors.DarkLine : colors.LightLine;
            webBrowser.AppendStyle($".emc-invitation {{ border-color: {line} }} .emc-container section {{ border-bottom-color:  {line} }}", frame);
        }

        /// <summary>
        /// Handles an itip: link clicked in an injected panel. The link carries the ids of the
        /// panel and the email, and the panel id selects the itip message stored in imipMessages
        /// while it was rendered.
        /// </summary>
        private void HandleImipUserAction(Uri address)
        {
            try
            {
                var imipMessageId = ImipUserInterface.GetImipMessageId(address);
                var emailMessageId = ImipUserInterface.GetEmailMessageId(address);

                if (imipMessages.TryGetValue(imipMessageId, out var itipMessage))
                {
                    var cancellationToken = GetMessageCancellationToken(emailMessageId);

                    // Prefers the original mail when the current info is a MailDisplayInfo that
                    // has one, then the current info's mail. Only when no current info exists is
                    // the displayed-message map used, and a missing id there throws into the outer
                    // catch.
                    var mail = currentMessageInfo is MailDisplayInfo { OriginalMail: not null } mailDisplayInfo
                        ? mailDisplayInfo.OriginalMail
                        : currentMessageInfo?.Mail ?? displayedMessages[emailMessageId].Mail;

                    // Copied now because the field is rewritten on the next render, while the
                    // worker below may still be running.
                    var currentImipMessageAccount = imipMessageAccount;
                    // Marked before the branches. The three inline branches below remove the mark
                    // themselves; otherwise the worker's UI callback removes it.
                    imipMessagesInProgress.Add(imipMessageId);
                    var frame = getFrameByMessageId(emailMessageId);

                    // Opens the propose-new-time form once the matching calendar object has been
                    // found under a long operation, then re-renders.
                    if (address.ToString().StartsWith("itip:proposenewtime", StringComparison.OrdinalIgnoreCase))
                    {
                        MailClient.UI.Schedule.CommonOperations.OpenProposeNewTimeForm(Program.LongOperationService.AwaitTaskAsLongOperation(Resources.UI_base.Loading, itipMessage.FindMatchingObjectForProposal()), GetDialogOwner());
                        imipMessagesInProgress.Remove(imipMessageId);
                        refresh(false);
                        return;
                    }

                    // Purely visual actions run a page script and return without refreshing the
                    // view.
                    if (address.ToString().StartsWith("itip:showAttendees", StringComparison.OrdinalIgnoreCase))
                    {
                        imipMessagesInProgress.Remove(imipMessageId);
                        ExecuteJavaScriptWithTest("showAllAttendees('" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(imipMessageId, false) + "');", frame);
                        return;
                    }

                    if (address.ToString().StartsWith("itip:showDescription", StringComparison.OrdinalIgnoreCase))
                    {
                        imipMessagesInProgress.Remove(imipMessageId);
                        ExecuteJavaScriptWithTest(@"setDescriptionAllVisible('" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(imipMessageId, false) + "');", frame);
                        return;
                    }

                    // Hides the panel's buttons at once, before the action starts on the worker
                    // thread.
                    ExecuteJavaScriptWithTest(ImipUserInterface.GetHideButtonsJavaScript(address), frame);

                    ThreadPool.QueueUserWorkItem(obj =>
                    {
                        try
                        {
                            // Runs the action off the UI thread. Only the four exception types
                            // below are caught here, each shown as a warning with its message.
                            ImipUserInterface.ProcessUserInterfaceAction(address, itipMessage, mail, currentImipMessageAccount);
                        }
                        catch (ItipException ex)
                        {
                            MessageBox.Show(
                                ex.Message,
                                Controls_base.ImipError,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                        catch (FormatException ex)
                        {
                            MessageBox.Show(
                                this,
                                ex.Message,
                                MailClient.Resources.UI.Forms.ErrorTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                        catch (CanUpdateItemFailedException ex)
                        {
                            MessageBox.Show(
                                this,
                                ex.Message,
                                MailClient.Resources.UI.Forms.ErrorTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                        catch (OperationException ex)
                        {
                            MessageBox.Show(
                                this,
                                ex.Message,
                                MailClient.Resources.UI.Forms.ErrorTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }

                        // Back on the UI thread the in-progress mark is cleared even when the
                        // action failed, so the next render shows live buttons. The refresh is
                        // skipped if this message's token was cancelled.
                        Marshalling.SafeBeginInvoke(this, () =>
                        {
                            imipMessagesInProgress.Remove(imipMessageId);

                            if (cancellationToken.IsCancellationRequested)
                                return;

                            this.refresh(false);
                        });
                    });
                }
                else if (address.ToString().StartsWith("itip:showCalendar", StringComparison.OrdinalIgnoreCase))
                {
                    // Segments 1 to 3 carry account id, folder id and date ticks, each with its
                    // trailing slash trimmed. The folder id is parsed as signed and cast, so "-1"
                    // becomes 18446744073709551615; a non-numeric segment throws FormatException
                    // into the outer catch.
                    var accountId = address.Segments[1].TrimEnd('/');
                    var folderId = (ulong)long.Parse(address.Segments[2].TrimEnd('/'));
                    var date = new DateTime(long.Parse(address.Segments[3].TrimEnd('/')));

                    var main = UIUtils.FindMainForm(dialogOwner ?? this) ?? UIUtils.FindMainForm();

                    Folder folder = null;
                    var account = Program.AccountManager.GetAccountById(accountId);

                    // Accounts without a folder cache leave the folder null, and the main form is
                    // still asked to go to the date.
                    if (account is IAccountWithFolder accountWithFolder)
                    {
                        folder = accountWithFolder.FolderCache.GetFolder(folderId);
                    }

                    if (main == null)
                        return;

                    main.GoToCalendar(folder, date);
                }
            }
            catch (Exception ex)
            {
                // Every exception that reaches here is both reported and shown to the user, unlike
                // the narrower handling in the worker above.
                Program.ErrorReporterFactory.Create().ReportException(ex, MailClient.ErrorReporter.ReporterMode.Handled);
                MessageBox.Show(
                    string.Format(Controls_base.FollowingProblemOccurredWhenProcessing, ex.Message),
                    Controls_base.ImipError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Returns the first registered storage service that claims the mail as a verification
        /// mail, or null if none does.
        /// </summary>
        private static ICertificateStorageService? IsCertificateStoreVerification(MailItem mailItem) =>
            Program.CertificateStorageServices.FirstOrDefault(cs => cs.IsVerificationMail(mailItem));

        private static ICertificateStorageService? IsCertificateStoreDeleteVerification(MailItem mailItem) =>
            Program.CertificateStorageServices.FirstOrDefault(cs => cs.IsDeleteVerificationMail(mailItem));

        /// <summary>
        /// Runs the verification flow for a certificate-storage mail off the UI thread and then
        /// injects the service's script into the frame. With no matching service nothing happens.
        /// </summary>
        private void AddCertificateUIToHtmlDocument(MailItem mailItem, string emailMessageId, bool delete, CefFrame frame)
        {
            var storageService = delete ? IsCertificateStoreDeleteVerification(mailItem) : IsCertificateStoreVerification(mailItem);
            if (storageService != null)
            {
                _ = Task.Run(async () =>
                {
                    // Arm order matters: a disclaimer not yet answered (null) shows the disclaimer
                    // form first; an accepted disclaimer with no confirmation yet shows the hash
                    // dialog; a refused disclaimer fails; any other state counts as success.
                    var result = storageService switch
                    {
                        var disclaimerForm when disclaimerForm.DisclaimerAccepted == null
                            => await CertificateStoreHandleProcess.ShowDisclaimerForm(disclaimerForm).ConfigureAwait(false),

                        { DisclaimerAccepted: true, OperationConfirmed: null }
                            => await CertificateStoreHandleProcess.ShowCertificateHashDialog(storageService, mailItem, this).ConfigureAwait(false),

                        { DisclaimerAccepted: false }
                            => VerificationResult.Failed,

                        _ => VerificationResult.Success
                    };

                    // Only a success starts the upload or delete verification; a failure does
                    // nothing here.
                    await Marshalling.SafeInvokeAsync(this, () =>
                    {
                        switch (result)
                        {
                            case VerificationResult.Failed:
                                break;
                            case VerificationResult.Success:
                                if (delete)
                                    VerifyCertificateStoreDelete(storageService, storageService.CertificateToProcess, mailItem);
                                else
                                    VerifyCertificateStoreUpload(storageService, storageService.CertificateToProcess, mailItem);
                                break;
                        }
                    });

                    // The script is injected after the result is handled, whatever the result was.
                    await Marshalling.SafeInvokeAsync(this, () =>
                    {
                        var script = GetCertificateStoreScript(mailItem, storageService);
                        ExecuteJavaScriptWithTest(script, frame);
                    });
                });
            }
        }

        /// <summary>
        /// Handles a certificate-store link whose four path segments are operation, provider name,
        /// message id and key fingerprint, each URL-unescaped with its trailing slash removed.
        /// </summary>
        private void HandleCertificateStoreUserAction(Uri address)
        {
            // Any other segment count is reported and ignored. The exception is thrown before
            // being reported so that it carries a stack trace.
            if (address.Segments.Length != 4)
            {
                try
                {
                    throw new ArgumentException(address.ToString());
                }
                catch (Exception ex)
                {
                    Program.ErrorReporterFactory.Create().ReportException(ex, MailClient.ErrorReporter.ReporterMode.Handled);
                    return;
                }
            }

            string operation = Uri.UnescapeDataString(address.Segments[0].TrimEnd('/'));
            var providerName = Uri.UnescapeDataString(address.Segments[1].TrimEnd('/'));
            var messageId = Uri.UnescapeDataString(address.Segments[2].TrimEnd('/'));
            var fingerprint = Uri.UnescapeDataString(address.Segments[3].TrimEnd('/'));

            // A message id that is not found, or a provider name that matches no registered
            // service, ends the action silently.
            if (!tryGetMail(messageId, out var mailAction))
                return;

            var provider = Program.CertificateStorageServices.FirstOrDefault(cs => cs.Name == providerName);
            if (provider == null)
                return;

            // The fingerprint is hex: "1A2B" gives 6699, and sixteen F digits give -1. If parsing
            // fails, keyfp stays 0 and the lookup runs with key id 0.
            long.TryParse(fingerprint, NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat, out var keyfp);
            var cert = Program.SecurityManager.FindPgpCertificateByKeyId(keyfp, PgpCertificateFindOptions.PrivateKeysAndWithEmail);

            // Operation names are matched exactly and are case-sensitive; any other operation does
            // nothing.
            if (operation == "verify")
                VerifyCertificateStoreUpload(provider, cert, mailAction.MailItem);

            if (operation == "verifyDelete")
                VerifyCertificateStoreDelete(provider, cert, mailAction.MailItem);
        }

        /// <summary>
        /// Runs the provider's check of the received message as a long operation that can be
        /// cancelled. The outcome is handled on InvokeForm, and the long operation's result is
        /// always null.
        /// </summary>
        private void VerifyCertificateStoreUpload(ICertificateStorageService provider, Certificate certificate, MailItem item)
        {
            Program.LongOperationService.AwaitTaskAsLongOperation<object>(Security_base.eMKeybookVerify, async cancellationToken =>
            {
                var result = await provider.ProcessReceivedMessage(item, certificate, cancellationToken).ConfigureAwait(false);
                Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
                {
                    // Success flags the item as handled, which also stops the automatic iMIP
                    // decline when the mail is rendered again. Any other result shows an error box
                    // while the long-operation forms are hidden.
                    if (result == VerificationResult.Success)
                    {
                        item.Flags |= MailFlags.HandledByContactForm;
                        refresh(false);
                    }
                    else
                    {
                        Program.LongOperationService.HideFormsForAction(() =>
                            MessageBox.Show(
                                Security_base.eMKeybookUploadingPublicKeyFailedDescription,
                                Security_base.eMKeybookUploadingPublicKeyFailed,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error)
                            );
                    }
                });

                return null;
            });
        }

        private void VerifyCertificateStoreDelete(ICertificateStorageService provider, Certificate certificate, MailItem item)
        {
            Program.LongOperationService.AwaitTaskAsLongOperation<object>(Security_base.eMKeybookDeleteVerifyCaption, async cancellationToken =>
            {
                // Starts as false, so a cancelled delete check is treated as a failure and shows
                // the error box.
                var result = false;
                try
                {
                    result = await provider.ProcessReceivedDeleteMessage(item, certificate, cancellationToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {

                }

                Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
                {
                    if (result)
                    {
                        item.Flags |= MailFlags.HandledByContactForm;
                        refresh(false);
                    }
                    else
                    {
                        Program.LongOperationService.HideFormsForAction(() =>
                            MessageBox.Show(
                                Security_base.eMKeybookDeleteFailedDescription,
                                Security_base.eMKeybookDeleteFailedCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error)
                           );
                    }
                });

                return null;
            });
        }
        
        [SuppressMessage("Major Code Smell", "S1172:Unused method parameters should be removed", Justification = "sender parameter is an required event argument")]
        private void webBrowser_BeforeContextMenuOpen(object sender, BeforeContextMenuOpenEventArgs e)
        {
            balloonManager.HideBalloon();
            contextMenuParams = null;

            // A null frame URL or the empty dummy page means the click landed in the container
            // rather than in a message's own frame.
            if (e.Params.FrameUrl == null || e.Params.FrameUrl.StartsWith("msg://dummy_read/empty/"))
            {
                // With more than one message shown, the native menu is cancelled and the page is
                // asked for the last message's bounds. The callback stores them and then opens the
                // menu itself, so nothing opens if that message's id is empty.
                if (allMessages.Count > 1)
                {
                    e.Cancel = true;
                    var lastMailId = findMessageIdByInfo(allMessages[^1]);

                    if (!string.IsNullOrEmpty(lastMailId))
                    {
                        webBrowser.EvaluateJavaScript(
                            "typeof(getMailBounds) === 'function' ? getMailBounds('" + lastMailId + "') : []",
                            (args) =>
                            {
                                contextMenuParams = args;
                                webBrowser.ShowContextMenu();
                            });
                    }
                }
                else
                {
                    // With a single message, the header menu is used with no full address and an
                    // empty address type.
                    prepareHeaderContextMenu(getMessageIdFromUrl(e.Params.FrameUrl), e.Params.LinkUrl, e.Params.SelectionText, null, string.Empty);
                }
            }
            else
            {
                // Clicks inside a message's own frame get the mail menu for the message named in
                // the frame URL.
                prepareMailContextMenu(e.Params, getMessageIdFromUrl(e.Params.FrameUrl));
            }
        }

        /// <summary>
        /// Without a link only Copy and Select All are shown. With a link every other item is
        /// shown, IM items left over from an earlier contact are replaced, and the Tag gets the
        /// address type, the message id and the address to copy.
        /// </summary>
        private void prepareHeaderContextMenu(string messageId, string linkUrl, string linkText, string fullAddress, string addressType)
        {
            webBrowser.ContextMenuStrip = menuAddress;
            var isUrlPresent = !string.IsNullOrEmpty(linkUrl);

            foreach (ToolStripItem menu in menuAddress.Items)
            {
                if (menu == menuItem_Address_Copy || menu == menuItem_Address_SelectAll)
                    menu.Visible = !isUrlPresent;
                else
                    menu.Visible = isUrlPresent;
            }

            menuAddress.Tag = null;

            if (isUrlPresent)
            {
                // Collected first and removed afterwards, since removing items while enumerating
                // the collection would break the enumeration.
                var toRemove = new HashSet<ToolStripItem>();
                foreach (ToolStripItem menuItem in menuAddress.Items)
                {
                    if (menuItem.Tag != null
                        && menuItem is ToolStripMenuItem
                        && menuItem.Tag is ContactContextMenuBuilder.ContactIMTag)
                    {
                        toRemove.Add(menuItem);
                    }
                }

                foreach (var item in toRemove)
                {
                    menuAddress.Items.Remove(item);
                }

                MailAddress senderAddress;
                // A full display address, when one is given, takes precedence over the link.
                if (!string.IsNullOrWhiteSpace(fullAddress))
                {
                    senderAddress = MailAddress.CreateFromDisplay(fullAddress);
                }
                else
                {
                    var address = linkUrl;

                    try
                    {
                        // Drops the first 7 characters, the length of a "mailto:" prefix, then
                        // unescapes, so an escaped %40 becomes @. A link of 7 characters or fewer
                        // is used unchanged.
                        if (linkUrl.Length > 7)
                        {
                            address = linkUrl.Substring(7);
                            address = Uri.UnescapeDataString(address);
                        }
                    }
                    catch (UriFormatException)
                    {

                    }

                    senderAddress = MailAddress.Create(getDisplayNameForContact(linkText ?? string.Empty), address);
                }

                var contact = findContact(senderAddress);

                if (contact != null) /// if contact exits, don't show option for new contant 
                {
                    menuItem_Address_AddContact.Visible = false;

                    // IM items are inserted from index 2. The second separator is shown only if
                    // the builder moved position past 2, that is, only if items were actually
                    // added.
                    if (contact.InstantMessengers.Count > 0)
                    {
                        var position = 2;
                        var cm = new ContactContextMenuBuilder(this)
                        {
                            FocusedContact = contact,
                        };

                        cm.CreateIMContextMenu(contact, menuAddress.Items, null, ref position);
                        menuItem_Address_Separator2.Visible = position > 2;
                    }
                    else
                    {
                        menuItem_Address_Separator2.Visible = false;
                    }
                }
                else
                {
                    menuItem_Address_Separator2.Visible = false;
                    menuItem_Address_AddContact.Visible = true;
                }

                // The parsed display text is used only when the header setting shows email
                // addresses and the link text parses as an address; otherwise the link text
                // becomes the name and the sender's address is kept.
                var copyAddress = !Program.Settings.ShowEmailAddressInHeader || !MailAddress.TryCreateFromDisplay(linkText ?? string.Empty, out var emailAddress)
                    ? MailAddress.Create(linkText ?? string.Empty, senderAddress.Address)
                    : emailAddress;

                // Copy Name is hidden when the name is blank or just repeats the address.
                menuItem_Address_CopyName.Visible = !string.IsNullOrWhiteSpace(copyAddress.Name) && copyAddress.Name != copyAddress.Address;
                menuAddress.Tag = new Tuple<string, string, MailAddress>(addressType, messageId, copyAddress);
            }
        }
    }
}
