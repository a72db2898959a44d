/*
 * Second step of sending from the compose window, after a first step has built the outgoing mails.
 * CreateMailPhase2GUI stores them in mailsToCompose and calls Send, which takes the list once and
 * checks the size of the first mail and its attachments against the limits. Depending on that
 * check and on whether a cloud storage provider is available, Send may stop, ask the user, or
 * upload the attachments to cloud storage. It then composes each mail with the requested signing
 * or encryption and files it in Outbox or Sent Items under autoSaveLocker. Finally it removes the
 * draft, may send at once, marks the original mail as replied or forwarded, raises the
 * messages-sent event and closes the window.
 */
using MailClient.Common.UI.TaskDialog;
using MailClient.Accounts.Mail;
using MailClient.Protocols.CloudStorage;
using MailClient.Resources.UI;
using MailClient.Settings;
using MailClient.Settings.Client;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.UI.Categories;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;
using TaskDialogButton = MailClient.Common.UI.TaskDialog.TaskDialogButton;
using TaskDialogResources = MailClient.Common.UI.Resources.TaskDialog;
using FormsResources = MailClient.Resources.UI.Forms;
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using CommonOperations = MailClient.UI.Mail.CommonOperations;

namespace MailClient.UI.Forms;

public partial class formSendMail : BorderlessBaseFormWithToolbar, 
    ICategoryGroupEditable,
    IToolStripEditable,
    IEnvelopeFactory,
    IComposeWindowEncryptionButtons
{
    private delegate void CreateMailCallback(List<CreateMailPhase1Data> data);

    /// <summary>
    /// Flags enum: Silent and Regular can be combined (value 3), and None is the empty combination.
    /// </summary>
    [Flags]
    private enum DraftType
    {
        None = 0,
        Silent = 0x1,
        Regular = 0x2,
    }

    private enum Selection
    {
        UserText,
        OriginalText
    }

    private enum SignatureLocation
    {
        Top,
        Bottom
    }

    /// <summary>The mails phase 1 built, waiting for Send to check, compose and queue them.</summary>
    private List<CreateMailPhase1Data>? mailsToCompose;

    /// <summary>
    /// Phase 2 on the UI thread: the mails built in phase 1 go through <see cref="Send(bool, bool)"/>,
    /// which checks their size, signs or encrypts them as asked and queues them.
    /// </summary>
    private void CreateMailPhase2GUI(List<CreateMailPhase1Data> mailData, bool sign, bool encrypt)
    {
        // Send reads the mails from this field through CreateMailsToComposeList, not from a
        // parameter, so it has to be set before the call.
        mailsToCompose = mailData;
        Send(sign, encrypt);
    }

    /// <summary>
    /// The mails phase 1 built, or null when there are none. With <paramref name="take"/> they are
    /// handed out once, so a later Send builds the message again.
    /// </summary>
    private List<CreateMailPhase1Data>? CreateMailsToComposeList(bool take)
    {
        List<CreateMailPhase1Data>? result = mailsToCompose;
        if (take)
        {
            // Clearing the field means that a second Send finds nothing to send until the field is
            // set again.
            mailsToCompose = null;
        }
        return result;
    }

    private void Send(bool sign = false, bool encrypt = false)
    {
        // The mail goes out through the account picked in the window.
        MailAccount mailAccount = SelectedAccount;
        try
        {
            var mailData = CreateMailsToComposeList(true);

            // With no phase 1 mails Send returns at once, and the window stays open.
            if (mailData == null || mailData.Count == 0)
            {
                return;
            }

            // Only the first mail is checked, together with the window's attachment list;
            // maximumSize is filled for the messages shown below.
            var result = BaseCommonOperations.CheckMailSize(mailData[0].Mail, controlAttachments.Attachments, mailAccount, Program.Settings, out var maximumSize);

            // The provider is null when the account manager is offline, and the when guards on the
            // limit cases below test for that null.
            var cloudStorageProvider = Program.AccountManager.IsOnline ? Program.CloudStorageManager.DefaultProvider : null;

            switch (result)
            {
                // Too large to send in any way: the error is shown and Send returns, and the mail
                // list it took stays cleared.
                case CheckMailSizeResult.MessageTooLarge:
                    new TaskDialog
                    {
                        WindowTitle = MailCompose.AttachmentLimitInEmail,
                        MainInstruction = string.Format(MailCompose.AttachmentLimitInEmailDescription, maximumSize),
                        CommonButtons = TaskDialogCommonButtons.Close,
                        DefaultButton = (int)DialogResult.Cancel,
                        MainIcon = MessageBoxIcon.Error
                    }.Show(this);

                    return;
                case CheckMailSizeResult.ReachedServerLimitNoCloudStorage:
                // This guarded label must come before the unguarded ReachedServerLimit label
                // further down; otherwise that label would also take the case without a provider.
                case CheckMailSizeResult.ReachedServerLimit when cloudStorageProvider == null:
                    new TaskDialog
                    {
                        WindowTitle = MailCompose.LargeEmail,
                        MainInstruction = string.Format(MailCompose.YouAreSendingALargeAttachmentInEmailServerLimit, BaseTextHelpers.SizeToString(maximumSize)),
                        CommonButtons = TaskDialogCommonButtons.Ok,
                        DefaultButton = (int)DialogResult.Yes,
                        MainIcon = MessageBoxIcon.Error
                    }.Show(this);
                    return;
                case CheckMailSizeResult.ReachedSoftLimitNoCloudStorage:
                case CheckMailSizeResult.ReachedSoftLimit when cloudStorageProvider == null:
                {
                    var tdSoftLimit = new TaskDialog
                    {
                        WindowTitle = MailCompose.LargeEmail,
                        MainInstruction = MailCompose.YouAreSendingALargeEmail,
                        CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No,
                        DefaultButton = (int)DialogResult.Yes,
                        VerificationFlagChecked = false,
                        VerificationText = Controls_base.DontAskMeAgain,
                        MainIcon = MessageBoxIcon.Question
                    };

                    // 6 is DialogResult.Yes, so No or closing the dialog cancels the send.
                    if (tdSoftLimit.Show(this) != 6)
                    {
                        return;
                    }

                    // The setting is the inverse of the "don't ask again" box, so ticking the box
                    // turns the notice off; it is saved only when the user answers Yes.
                    Program.Settings.NotifyLargeMessageOnSend = !tdSoftLimit.VerificationFlagChecked;
                    break;
                }
                case CheckMailSizeResult.ReachedServerLimit:
                case CheckMailSizeResult.ReachedSoftLimit:
                {
                    // Upload buttons get IDs from 100 upward, which keeps them apart from the Yes
                    // (6), Cancel (2) and custom cancel (8) results.
                    var taskButtons = new List<Tuple<int, string>>();
                    var uploadButtons = new List<Tuple<int, ICloudStorageProvider>>();
                    var buttonId = 100;
                    int defaultButtonId = buttonId;
                    foreach (var group in Program.CloudStorageManager.GetCloudStorageProviders().GroupBy(g => g.GetType()))
                    {
                        foreach (var provider in group)
                        {
                            var name = provider.ProviderName;
                            // When several providers share a type, the username is appended so
                            // that their labels differ. Example: two providers of the same type
                            // become "Name - a" (ID 100) and "Name - b" (ID 101).
                            if (group.Count() > 1)
                            {
                                name += " - " + provider.Configuration.Credentials.Username;
                            }
                            uploadButtons.Add(new Tuple<int, ICloudStorageProvider>(buttonId, provider));
                            taskButtons.Add(new Tuple<int, string>(buttonId, string.Format(FormsResources.LargeAttachmentInEmailButtonUpload, name)));
                            if (provider == cloudStorageProvider)
                            {
                                // The main upload button takes the ID of the default provider; if
                                // no provider matches it, the ID stays at 100, the first one.
                                defaultButtonId = buttonId;
                            }
                            buttonId++;
                        }
                    }

                    // At the server limit there is no send-anyway button. Both branches offer the
                    // default provider as the main upload button, with the full provider list
                    // attached only when there are two or more. cloudStorageProvider is non-null
                    // here because the null cases were handled above.
                    TaskDialogButton[] taskDialogButtons = result == CheckMailSizeResult.ReachedServerLimit ?
                    [
                        new TaskDialogButton(defaultButtonId, string.Format(FormsResources.LargeAttachmentInEmailButtonUpload, cloudStorageProvider.ProviderName), taskButtons.Count > 1 ? taskButtons : null, false),
                        new TaskDialogButton(8, TaskDialogResources.Cancel)
                    ]
                    :
                    [
                        new TaskDialogButton((int)DialogResult.Yes, FormsResources.LargeAttachmentInEmailButtonSendAnyways),
                        new TaskDialogButton(defaultButtonId, string.Format(FormsResources.LargeAttachmentInEmailButtonUpload, cloudStorageProvider.ProviderName), taskButtons.Count > 1 ? taskButtons : null, false),
                        new TaskDialogButton(8, TaskDialogResources.Cancel)
                    ];

                    var td = new TaskDialog
                    {
                        WindowTitle = FormsResources.LargeAttachmentInEmail,
                        MainInstruction = result == CheckMailSizeResult.ReachedServerLimit ? string.Format(MailCompose.YouAreSendingALargeAttachmentInEmailServerLimit, BaseTextHelpers.SizeToString(maximumSize)) : FormsResources.YouAreSendingALargeAttachmentInEmail,
                        Buttons = taskDialogButtons,
                        DefaultButton = (int)DialogResult.Yes,
                        MainIcon = MessageBoxIcon.Question
                    };

                    var tdOutcome = td.Show(this);
                    // The custom cancel button (8) and DialogResult.Cancel both stop the send.
                    if (tdOutcome is 8 or (int)DialogResult.Cancel)
                    {
                        return;
                    }

                    // Results of 100 or more are upload choices. If no upload button has the
                    // returned ID, the code breaks out and the mail is sent as it is.
                    if (tdOutcome >= 100)
                    {
                        var button = uploadButtons.Where(t => t.Item1 == tdOutcome).FirstOrDefault();
                        if (button == null)
                        {
                            break;
                        }
                        // If credentials cannot be acquired for the chosen provider, the send
                        // stops without uploading anything.
                        if (!button.Item2.AcquireCredentials(false))
                        {
                            return;
                        }
                        controlAttachments.UploadAttachmentsToCloud(button.Item2);
                        // The send is retried with sign and encrypt both false. It goes ahead only
                        // if mailsToCompose has been filled again, because this call already took
                        // the list.
                        Send();
                        return;
                    }
                    break;
                }
                case CheckMailSizeResult.SendingWithoutLimit:
                // Within the size limits, the send simply continues.
                break;
                default:
                // An unknown result is thrown here and then handled by the catch below, like any
                // other send error.
                throw new ArgumentOutOfRangeException(nameof(CheckMailSizeResult));
            }

            // Filled inside the long operation and read again after it to decide whether anything
            // was sent.
            var encryptionProcessedMails = new List<MailItem>();

            // Set now as a fallback, then refreshed after composing so that it reflects the time
            // the mails were filed.
            var sendingTime = DateTime.Now;

            Program.LongOperationService.InitOperation(FormsResources.ComposingMessage, (cancellationToken) =>
            {
                foreach (var data in mailData)
                {
                    // One phase 1 entry can yield several mails, so the results are added as a
                    // range.
                    encryptionProcessedMails.AddRange(CreateMailPhase2Background(false, false, data, sign, encrypt));
                }

                // If nothing was composed, no mail is filed, the draft is kept and no flags are
                // changed.
                if (encryptionProcessedMails.Count == 0)
                {
                    return;
                }

                sendingTime = DateTime.Now;

                // Filing the mails, setting sentOrDeleted and removing the draft all happen under
                // autoSaveLocker, so code that locks the same object cannot interleave with these
                // steps.
                lock (autoSaveLocker)
                {
                    foreach (var mailItem in encryptionProcessedMails)
                    {
                        // Only mails that already carry a send-after time get it recalculated; the
                        // rest keep DateTime.MinValue.
                        if (mailItem.SendAfter > DateTime.MinValue)
                        {
                            mailItem.UpdateSendAfter(CalculateSendingTime(false));
                        }

                        // Mails with the Fast flag go to the Outbox, and all others go straight
                        // into Sent Items.
                        if ((mailItem.Flags & MailFlags.Fast) != 0)
                        {
                            mailAccount.GetSpecialFolder(SpecialFolderType.OutBox, true).MailItems.Add(mailItem, cancellationToken);
                        }
                        else
                        {
                            mailAccount.GetSpecialFolder(SpecialFolderType.SentItems, true).MailItems.Add(mailItem, cancellationToken);
                        }
                    }

                    sentOrDeleted = true;

                    var dem = draftMail; //Because of concurrency
                    // Once the composed mails are filed, the draft is removed from its folder, if
                    // there is one.
                    dem?.Folder.MailItems.Remove(draftMail, cancellationToken);
                }

                // The account sends at once only when no send-later option is chosen, immediate
                // sending is on and undo-send is off; otherwise the mails wait in their folder.
                if (sendLaterSelectedOption == MailClient.Settings.SendLaterOption.None && Program.Settings.SendImmediately && Program.Settings.UndoSendOptions == UndoSendOption.None)
                {
                    mailAccount.Send();
                }

                // The original mail is updated only when it is a MailItem and the response type is
                // Reply, Forward or ReplyAll.
                if (originalMail is MailItem mailItem2)
                {
                    if (sendResponseType == SendResponseType.Reply)
                    {
                        mailItem2.Flags |= MailFlags.ReplySent;
                        mailItem2.ReplyDate = DateTime.UtcNow;
                    } else if (sendResponseType == SendResponseType.Forward)
                    {
                        mailItem2.Flags |= MailFlags.ForwardSent;
                        mailItem2.ForwardDate = DateTime.UtcNow;
                    } else if (sendResponseType == SendResponseType.ReplyAll)
                    {
                        // A single timestamp is taken so that every mail marked below gets the
                        // same reply date.
                        var replyDate = DateTime.UtcNow;
                        var msgIds = mailItem2.Envelope.InReplyTo;
                        // The mails marked are those in the account's all-items folder whose
                        // message IDs match the original mail's InReplyTo list.
                        var repliedFlagFilter = mailItem2.Folder.Account.FolderCache.AllItemFolder.CreateFilteredFolder(new MessageIdQuery(msgIds), false);
                        foreach (var mail in repliedFlagFilter.MailItems)
                        {
                            mail.Flags |= MailFlags.ReplySent;
                            mail.ReplyDate = replyDate;
                        }
                    }
                }
            });
            // If nothing was composed, there is no event and the window stays open.
            if (encryptionProcessedMails.Count == 0)
            {
                return;
            }
            // Listeners receive the composed mails and the time they were filed.
            UIUtils.OnMessagesSent(this, new UIUtils.MessagesSentEventArgs()
            {
                Messages = encryptionProcessedMails,
                SendingTime = sendingTime
            });
            Close();
        }
        catch (Exception e)
        {
            // Errors that HandleSendExceptions handles are swallowed; any other error is rethrown
            // with its original stack trace.
            if (!HandleSendExceptions(e))
            {
                throw;
            }
        }
    }
}
