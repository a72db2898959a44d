/*
 * Builds and fills compose windows: forwarding mails as attachments, starting new messages, and
 * reopening existing messages for edit, edit-as-new or resend. It also inserts and replaces
 * signatures in the editor. Each creation path constructs the form and applies template recipients
 * and subject through InsertTemplateRecipients. It then merges template and signature into one
 * HTML document, converts that to plain HTML when the form is in plain text, loads it into
 * controlMessageEditor and finishes with checkDarkBackground. Reopening a mail can first move a
 * sent-folder draft into Outbox, decode it, pick a sending account and copy recipients, flags and
 * attachments. The signature methods switch to rich text and rerun themselves when plain text
 * would lose the signature's markup.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Template;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.UI.Security;
using MailClient.Utils;
using DecoderFactory = MailClient.UI.Mail.DecoderFactory;
using ToolStripItem = System.Windows.Forms.ToolStripItem;

namespace MailClient.UI.Forms
{
    public partial class formSendMail : BorderlessBaseFormWithToolbar, Categories.ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
    {
        /// <summary>
        /// Creates a <see cref="formSendMail"/> form that attaches the provided <paramref name="mails"/>.
        /// </summary>
        /// <param name="mails">Mails that will be attached to the form.</param>
        /// <param name="template">A template with which the form will be initialized.</param>
        /// <param name="signature">In case of null it tries to get the signature for the corresponding account and email address.</param>
        public static formSendMail CreateForwardAsAttachment(IList<IMail> mails, Template template = null, MailClient.Storage.Application.Snippet.Snippet signature = null)
        {
            {
                // Every cryptographic decoder is replaced by its OriginalMail, so attachments are
                // made from the wrapped mail and not from the decoder; other mails pass through
                // unchanged.
                List<IMail> newMails = new List<IMail>();
                foreach (IMail mail in mails)
                {
                    if (mail is ICryptographicDecoder)
                    {
                        newMails.Add(((ICryptographicDecoder)mail).OriginalMail);
                    }
                    else
                    {
                        newMails.Add(mail);
                    }
                }
                // The parameter is rebound to a new list, so the caller's list is left untouched
                // and everything below sees only the unwrapped mails.
                mails = newMails;
            }

            formSendMail f;

            // With several mails, an account is preselected only when no MailItem differs from the
            // first mail's account; entries that aren't MailItem are skipped in the check. Mails
            // from accounts A and B give a null account.
            if (mails.Count > 1)
            {
                // If the first mail isn't a MailItem this is null, so any MailItem with an account
                // makes the comparison differ.
                MailAccount firstAccount = (mails[0] as MailItem)?.GetMailAccount();
                if (mails.Any(x => x is MailItem item && item.GetMailAccount() != firstAccount))
                    f = new formSendMail(null, SendResponseType.Forward, null);
                else f = new formSendMail(null, SendResponseType.Forward, firstAccount);
            }
            else
            {
                // A single mail is handed over as the related mail; an empty list reaches this
                // branch too and passes null.
                f = new formSendMail(mails.Count == 1 ? mails[0] : null, SendResponseType.Forward);
            }
            // When no template is given, this picks the account's Forward preset by itself; the
            // lookup below repeats it so the subject can be set from the same template.
            InsertTemplateRecipients(template, f, SendResponseType.Forward);

            List<Attachment> attachments = new List<Attachment>();
            // Each mail becomes one Attachment inside the long operation, which shows the
            // downloading text. The attachments are only collected here and are added to the form
            // after InitOperation returns.
            FormLongOperation.InitOperation(Resources.UI.Forms.DownloadingMessages, () =>
            {
                foreach (IMail mail in mails)
                {
                    attachments.Add(Attachment.Create(mail));
                }
            });

            foreach (Attachment a in attachments)
            {
                f.AddAttachment(a);
            }

            // Pick correct template
            if (!(f.SelectedAccount is null))
            {
                // The Forward template preset is resolved for the selected sender address; this
                // assumes SelectedAddress is set whenever SelectedAccount is.
                template ??= Program.Templates.GetByUniqueId(f.SelectedAccount.MailConfiguration.GetTemplatePresetForEmailAddress(f.SelectedAddress.Address).Forward);
                if (!(template is null))
                {
                    f.textSubject.Text = template.Subject;
                }
            }

            // A signature passed in wins; otherwise the Forward signature preset is used, and with
            // no account the signature stays null.
            if (signature is null)
            {
                signature = f.SelectedAccount is null ? null : Program.Snippets.GetByUniqueId(f.SelectedAccount.MailConfiguration.GetSignaturePresetForEmailAddress(f.SelectedAddress.Address).Forward);
            }
            // The body is empty, so the document holds only template and signature; the stream is
            // rewound so reading starts at its first byte.
            Stream stream = Mail.Composing.Utils.GetDocumentWithTemplateAndSignature(template, signature, string.Empty, Mail.MailCss.Provider, AppendEmSignature);
            stream.Seek(0, SeekOrigin.Begin);
            string cont;
            // In plain text the HTML is reduced by MakePlainHtml with the editor CSS; otherwise
            // the HTML is read as is, and disposing the reader also closes the stream.
            if (f.MessageFormat == MessageFormatType.PlainText)
            {
                cont = HtmlConversion.HtmlConversion.MakePlainHtml(stream, Mail.MailCss.GetCssAsArray(Mail.MailCssType.ForEditor));
            }
            else
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    cont = reader.ReadToEnd();
                }
            }

            // If forwarding single mail, set it's subject.
            if (mails.Count == 1)
            {
                // This overwrites any template subject set above, building a forward subject from
                // the single mail's subject in the style chosen in settings.
                f.textSubject.Text = MailClient.Utils.BaseTextHelpers.GenerateForwardSubject(mails[0].Envelope.Subject, Program.Settings.SubjectForwardsStyleOptions);
            }
            // The body is loaded only after the subject and attachments are in place;
            // checkDarkBackground runs on the loaded document.
            f.controlMessageEditor.LoadDocument(cont);
            checkDarkBackground(f);
            return f;
        }

        #region Creating

        /// <summary>
        /// Starts an empty new message with no template, no preselected account and an empty body.
        /// </summary>
        private static formSendMail createNew()
        {
            return createNew(null, null, string.Empty);
        }

        /// <summary>
        /// Builds a new message: template and signature come from the New presets of the selected
        /// account and address unless a template is passed; the signature is always the preset one.
        /// </summary>
        private static formSendMail createNew(Template template, MailAccount mailAccount, string bodyHtml)
        {
            formSendMail f = new formSendMail(null, SendResponseType.New, mailAccount);

            // Pick correct template and signature.
            MailClient.Storage.Application.Snippet.Snippet sign = f.SelectedAccount is null ? null : Program.Snippets.GetByUniqueId(f.SelectedAccount.MailConfiguration.GetSignaturePresetForEmailAddress(f.SelectedAddress.Address).New);
            // An explicit template overrides the preset; without an account no preset can be
            // looked up and template stays null.
            if (template is null && !(f.SelectedAccount is null))
            {
                template = Program.Templates.GetByUniqueId(f.SelectedAccount.MailConfiguration.GetTemplatePresetForEmailAddress(f.SelectedAddress.Address).New);
            }
            InsertTemplateRecipients(template, f, SendResponseType.New);

            // bodyHtml is placed in the document together with template and signature; the stream
            // is rewound before it is read.
            Stream stream = Mail.Composing.Utils.GetDocumentWithTemplateAndSignature(template, sign, bodyHtml, Mail.MailCss.Provider, AppendEmSignature);
            stream.Seek(0, SeekOrigin.Begin);
            string cont;
            if (f.MessageFormat == MessageFormatType.PlainText)
            {
                cont = HtmlConversion.HtmlConversion.MakePlainHtml(stream, Mail.MailCss.GetCssAsArray(Mail.MailCssType.ForEditor));
            }
            else
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    cont = reader.ReadToEnd();
                }
            }

            // With the read-in-plaintext setting, the document is loaded with all composer CSS
            // including colours; otherwise the editor's default CSS handling applies.
            if (Program.Settings.ReadInPlaintext)
            {
                f.controlMessageEditor.LoadDocument(cont, controlMessageEditor.CssAppendType.AllWithColor);
            }
            else
            {
                f.controlMessageEditor.LoadDocument(cont);
            }

            // Append attachments from template
            if (!(template is null))
            {
                // Template attachments are added after the body is loaded; with no template there
                // is nothing to add.
                f.AddAttachmentsFromTemplate(template);
            }

            checkDarkBackground(f);
            return f;
        }

        /// <summary>
        /// Reopens a stored mail for Edit, EditAsNew or Resend; any other type throws
        /// ArgumentException before anything changes.
        /// </summary>
        private static async Task<formSendMail> createFromMailAsync(MailItem mail, SendResponseType type, IWin32Window parentWindow)
        {
            SendResponseType sendType = type;
            if (sendType != SendResponseType.EditAsNew && sendType != SendResponseType.Edit && sendType != SendResponseType.Resend)
            {
                throw new ArgumentException();
            }

            // Set by the SentMessages handler or the OperationException catch below; for Edit it
            // makes the form close as soon as it is shown.
            bool hasBeenSent = false;

            // Fix for drafts that were started in sent folder while the copy of message was not saved yet | IW-11911
            if (sendType == SendResponseType.Edit && mail.Folder.SpecialType == SpecialFolderType.SentItems)
            {
                // The Outbox comes from the mail's own account when that account has folders,
                // otherwise from the fallback mail account.
                IAccountWithFolder accountWithFolder = mail.Account as IAccountWithFolder;
                Folder outboxFolder =
                    accountWithFolder != null
                    ? accountWithFolder.GetSpecialFolder(SpecialFolderType.Outbox, false)
                    : Program.AccountManager.FallbackMailAccount.GetSpecialFolder(SpecialFolderType.Outbox, true);

                if (outboxFolder != null)
                {
                    // Keeps a reference to the original item, because mail may be replaced by a
                    // copy below while the handler and the catch filter still need the original.
                    MailItem mailInOutbox = mail;
                    // While subscribed, a successful send (no Error) whose Message-ID equals the
                    // original's marks the mail as already sent.
                    void onSentMessage(object sender, ItemWithAccountEventArgs<MailItemActionPair> e)
                    {
                        if (e.Error == null && e.Item.MailItem.MessageId?.Id == mailInOutbox.MessageId?.Id)
                        {
                            hasBeenSent = true;
                        }
                    }
                    Program.AccountManager.SentMessages += onSentMessage;
                    try
                    {
                        // Across accounts the mail is copied into Outbox as a draft and the
                        // original removed, and mail then points to the copy; within one account
                        // it is moved and flagged as draft.
                        if (mail.Folder.Account != outboxFolder.Account)
                        {
                            MailItem newMail = new MailItem(mail);
                            newMail.IsDraft = true;
                            outboxFolder.MailItems.Add(newMail);
                            mail.Folder.MailItems.Remove(mail);
                            mail = newMail;
                        }
                        else
                        {
                            mail.Folder.MailItems.Move(mail, outboxFolder);
                            mail.IsDraft = true;
                        }
                    }
                    catch (OperationException) when (mailInOutbox.IsGhost || !(mailInOutbox.Folder.SpecialType == SpecialFolderType.Outbox))
                    {
                        // A failed move counts as "already sent" only when the original became a
                        // ghost or left Outbox; every other exception propagates. The handler is
                        // removed in finally on every path.
                        hasBeenSent = true;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        Program.AccountManager.SentMessages -= onSentMessage;
                    }
                }
            }

            // decodedMail feeds recipients, subject, importance, attachments and body; the raw
            // mail is still used for flags, headers, account and the unsafe-content check.
            IMail decodedMail = DecoderFactory.IsDecoderNeeded(mail)
                ? await MailClient.UI.Security.CommonOperations.CreateDecoderWithCallbacksAsync(mail, Program.SecurityManager, Program.PassphraseSource)
                : mail;

            // Account resolution order: the mail's own account, then lookup by AccountId, dropped
            // when it cannot send, then an account matching the From address that can send, and
            // finally PickMailComposeAccount.
            MailAccount mailAccount = mail.Account as MailAccount ?? Program.AccountManager.GetAccountById(mail.AccountId) as MailAccount;
            if (mailAccount?.CanSend == false)
            {
                mailAccount = null;
            }

            if (mailAccount == null)
            {
                mailAccount = AccountUtils.GetMailAccountByAddress(Program.AccountManager, new[] { mail.Envelope.From }, AccountUtils.AccountFilter.CanSendFilter);
            }

            mailAccount = UIUtils.PickMailComposeAccount(mailAccount);

            formSendMail f = new formSendMail(mail, type, mailAccount, decodedMail);

            // Set read receipt and delivery report options to the same value as the original mail had
            if (type == SendResponseType.Edit || type == SendResponseType.Resend)
            {
                // Read receipt is on exactly when the original carried a
                // Disposition-Notification-To header; delivery receipt mirrors the
                // ReceiptRequested flag.
                f.menuItem_Main_Message_ReadReceipt.Checked = mail.Headers.ContainsKey("Disposition-Notification-To");
                f.menuItem_Main_Message_DeliveryReceipt.Checked = mail.Flags.HasFlag(MessageFlags.ReceiptRequested);
            }

            if (type == SendResponseType.Resend)
            {
                if (mail.NotifyWhenReplied is DateTime)
                {
                    // PerformClick runs the menu item's own click handling rather than just
                    // setting Checked, unlike the Edit branch below.
                    f.menuItem_WatchForReply_NotifyWhenReplied.PerformClick();
                }
                if (mail.NotifyWhenNotReplied is DateTime)
                {
                    // The not-replied time is kept in the menu item's Tag and passed to
                    // SetWatchForNotReplied as its string form.
                    f.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Tag = mail.NotifyWhenNotReplied.Value;
                    f.SetWatchForNotReplied(f.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Tag.ToString());
                }
                f.SelectedReplyToAddress = mail.Envelope.ReplyTo;
            }
            else if (type == SendResponseType.Edit)
            {
                f.SelectedReplyToAddress = mail.Envelope.ReplyTo;
                // A scheduled send time is kept only while it is still in the future; a past time
                // leaves send-later at its default.
                if (mail.SendAfter > DateTime.UtcNow)
                {
                    f.sendLaterExactTime = mail.SendAfter;
                    if (f.sendLaterExactTime != default)
                    {
                        f.sendLaterSelectedOption = SendLaterOption.Exact;
                    }
                }
                if (mail.IsSigned)
                {
                    f.stripButton_Sign.Checked = true;
                }
                if (mail.NotifyWhenReplied is DateTime)
                {
                    f.menuItem_WatchForReply_NotifyWhenReplied.Checked = true;
                    f.stripButton_WatchForReply.Checked = true;
                }
                // The not-replied watch is restored only when the X-Em-WatchForNotReplied header
                // is absent.
                if (mail.NotifyWhenNotReplied is DateTime && !mail.Headers.ContainsKey("X-Em-WatchForNotReplied"))
                {
                    f.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Tag = mail.NotifyWhenNotReplied.Value;
                    f.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Checked = true;
                    f.menuItem_WatchForReply_NotifyWhenNotReplied.Checked = true;
                    f.stripButton_WatchForReply.Checked = true;
                }
                // Links the form to the draft being edited before UpdateDeleteEnabled reads that
                // state.
                f.draftMail = mail;
                f.UpdateDeleteEnabled();
                if (hasBeenSent)
                {
                    // The draft was sent while being moved, so the form closes right after it is
                    // shown.
                    f.Shown += (sender, e) => f.Close();
                }
            }

            // X-Mentions-To lists the addresses shown as mentions; an unparsable header leaves the
            // set empty and all To addresses plain.
            HashSet<MailAddress> mentions = new HashSet<MailAddress>();
            if (decodedMail.Headers.TryGetValue("X-Mentions-To", out string mentionsHeader) && MailAddressCollection.TryParse(mentionsHeader, out MailAddressCollection mentionsList))
            {
                foreach (MailAddress mentionAddress in mentionsList)
                {
                    mentions.Add(mentionAddress);
                }
            }
            if (decodedMail.Envelope.To.Count > 0)
            {
                if (mentions.Count > 0)
                {
                    foreach (MailAddress toAddress in decodedMail.Envelope.To)
                    {
                        // Remove makes each mention apply once: To a, b, a with mentions {a} gives
                        // mention a, plain b, plain a.
                        if (mentions.Remove(toAddress))
                        {
                            f.textTo.AddMention(toAddress);
                        }
                        else
                        {
                            f.textTo.AddMailAddress(toAddress);
                        }
                    }
                }
                else
                {
                    f.textTo.AddMailAddresses(decodedMail.Envelope.To);
                }
            }
            if (decodedMail.Envelope.CC.Count > 0)
            {
                f.textCC.AddMailAddresses(decodedMail.Envelope.CC);
                f.ShowCcBcc();
            }
            if (decodedMail.Envelope.Bcc.Count > 0)
            {
                // Bcc addresses whose Address string already appears in the BCC box are skipped,
                // so nothing is added twice.
                IEnumerable<MailAddress> nonFiltered = f.textBCC.GetContactsWithAddresses().Select(a => a.Address);
                f.textBCC.AddMailAddresses(decodedMail.Envelope.Bcc.Where(a => nonFiltered.All(nf => nf.Address != a.Address)));
                f.ShowCcBcc();
            }

            f.textSubject.Text = decodedMail.Envelope.Subject;
            // The flag state is read from the stored mail, not from the decoded one.
            f.stripButton_Flag.Checked = mail.Flags.HasFlag(MessageFlags.Flagged);

            f.SetImportance(decodedMail.Envelope.Importance);
            await f.AddAttachmentsAsync(decodedMail);

            // Add message body
            MessageFormatType mft = formSendMail.getMessageFormatFromMail(new MailView(decodedMail, null));
            if (mail.Flags.HasFlag(MessageFlags.VirtualArchiveItem))
            {
                // Virtual archive items only ever move from plain text to rich text here; their
                // body is built through the edit-as-new path with the selected address.
                if (mft == MessageFormatType.RichText && f.MessageFormat == MessageFormatType.PlainText)
                {
                    f.SetMessageFormat(MessageFormatType.RichText);
                }
                await createReplyForwardOrMapi(SendResponseType.EditAsNew, f, decodedMail, null, null, parentWindow, f.SelectedAddress);
            }
            else
            {
                f.SetMessageFormat(mft);

                // Sets the style so editor can update its bg and text cosmetic
                f.controlMessageEditor.WebBrowser.LoadEnd += (sender, e) =>
                {
                    string css = "html { background-color: white; font-family: \"Microsoft Sans Serif\"; font-size: 8.25pt; } body { border: 0px; } ";
                    f.controlMessageEditor.WebBrowser.InsertStyle(css, "generalTweak");
                };

                controlMessageEditor.CssAppendType cssType = controlMessageEditor.CssAppendType.None;
                if (type == SendResponseType.Edit)
                {
                    cssType = controlMessageEditor.CssAppendType.InternalWithColor;
                }

                if (f.MessageFormat == MessageFormatType.PlainText || type == SendResponseType.EditAsNew ||
                    type == SendResponseType.Resend)
                {
                    cssType = controlMessageEditor.CssAppendType.AllWithColor;
                }

                // The same action is given to AddUnsafeContentCheck, so the body can be reloaded
                // later with the same decoded mail, and it is also run once now.
                Action setCompleteBodyActon = () =>
                {
                    f.SetCompleteBody(decodedMail);
                };

                f.AddUnsafeContentCheck(mail, setCompleteBodyActon);
                setCompleteBodyActon();

                checkDarkBackground(f);
            }
            return f;
        }

        #endregion Creating

        /// <summary>
        /// Loads the whole body of a message opened again into the editor, with the CSS its kind asks
        /// for: a message edited in place keeps its own colours, plain text, edit-as-new and resent
        /// messages get all of the composer's CSS.
        /// </summary>
        private void SetCompleteBody(IMail mail)
        {
            // The plain-text, edit-as-new and resend check runs last and overrides the Edit
            // choice: an Edit in plain text gets AllWithColor.
            controlMessageEditor.CssAppendType cssType = controlMessageEditor.CssAppendType.None;
            if (sendResponseType == SendResponseType.Edit)
            {
                cssType = controlMessageEditor.CssAppendType.InternalWithColor;
            }
            if (MessageFormat == MessageFormatType.PlainText || sendResponseType == SendResponseType.EditAsNew || sendResponseType == SendResponseType.Resend)
            {
                cssType = controlMessageEditor.CssAppendType.AllWithColor;
            }
            controlMessageEditor.LoadDocument(mail, cssType);
        }

        /// <summary>
        /// Trims the text; empty or whitespace-only input adds nothing.
        /// </summary>
        private static void appendRecipient(ControlContactTextBox textBox, string text)
        {
            text = text.Trim();
            if (!string.IsNullOrEmpty(text))
            {
                // Text that parses as an address with display name becomes an address token, and
                // the method stops there.
                if (MailAddress.TryCreateFromDisplay(text, out MailAddress a))
                {
                    textBox.AddMailAddress(a);
                    return;
                }

                // Unparsed text is appended as raw text, joined with a semicolon when the box
                // already holds text: "foo" into a non-empty box becomes "; foo".
                if (!string.IsNullOrEmpty(textBox.Text))
                {
                    text = string.Format("; {0}", text);
                }
                textBox.AddText(text);
            }
        }

        /// <summary>
        /// Only a MailItem can be marked read; any other IMail is left as is.
        /// </summary>
        private static void markOriginalAsRead(IMail mail)
        {
            if (mail is MailItem mailItem)
            {
                mailItem.IsUnread = false;
            }
        }

        /// <summary>
        /// Fills subject and recipients from a template; with no template, the selected account's
        /// preset for New, Reply or Forward is used, and other types get none.
        /// </summary>
        private static void InsertTemplateRecipients(Template template, formSendMail NewMail, SendResponseType type)
        {
            if (template is null && !(NewMail.SelectedAccount is null))
            {
                Accounts.Mail.TemplatePreset presets = NewMail.SelectedAccount.MailConfiguration.GetTemplatePresetForEmailAddress(NewMail.SelectedAddress.Address);
                switch (type)
                {
                    case SendResponseType.New:
                        template = Program.Templates.GetByUniqueId(presets.New);
                        break;

                    case SendResponseType.Reply:
                        template = Program.Templates.GetByUniqueId(presets.Reply);
                        break;

                    case SendResponseType.Forward:
                        template = Program.Templates.GetByUniqueId(presets.Forward);
                        break;
                }
            }
            if (!(template is null))
            {
                // The template subject replaces whatever subject the form already had.
                NewMail.textSubject.Text = template.Subject;

                // Null To, Cc or Bcc strings are parsed as empty; a string that fails to parse
                // adds no addresses.
                if (MailAddressCollection.TryParseFromDisplay(template.To ?? string.Empty, out MailAddressCollection toAddresses))
                {
                    NewMail.textTo.AddMailAddresses(toAddresses);
                }
                if (MailAddressCollection.TryParseFromDisplay(template.Cc ?? string.Empty, out MailAddressCollection ccAddresses))
                {
                    NewMail.textCC.AddMailAddresses(ccAddresses);
                }
                if (MailAddressCollection.TryParseFromDisplay(template.Bcc ?? string.Empty, out MailAddressCollection bccAddresses))
                {
                    NewMail.textBCC.AddMailAddresses(bccAddresses);
                }

                // The Cc/Bcc rows are shown whenever either template string is non-empty, even if
                // it failed to parse.
                if (!string.IsNullOrEmpty(template.Cc) || !string.IsNullOrEmpty(template.Bcc))
                {
                    NewMail.ShowCcBcc();
                }
            }
        }

        /// <summary>
        /// The editable tool strip is the message editor's toolbar.
        /// </summary>
        public ControlToolStrip ToolStrip { get => controlMessageEditor.Toolbar; }

        /// <summary>
        /// Opens a modal dialog over both the mail-item and editor tool strip loaders; the dialog
        /// is disposed when it closes.
        /// </summary>
        public void EditToolbar(IWin32Window owner)
        {
            using (FormEditToolStripItems f = new FormEditToolStripItems(new ToolStripItemsLoader[] { toolStripItemsLoader_MailItems, toolStripItemsLoader_EditorItems }))
            {
                f.ShowDialog(owner);
            }
        }

        private void addSignature(Storage.Application.Snippet.Snippet signature, SignatureLocation location)
        {
            // Signature HTML, with the built-in signature appended when AppendEmSignature is set.
            string signatureCode = Storage.Application.Snippet.BaseSnippetList.GetSignatureCode(signature, AppendEmSignature ? Resources.UI.Mail.EmSignature : null);
            // Plain text would lose the signature's markup when its unescaped HTML differs from
            // its plain-text rendering; the format is then switched to rich text and this method
            // runs again as the continuation.
            if (MessageFormat == MessageFormatType.PlainText && signatureCode != string.Empty && HtmlConversion.HtmlConversion.HtmlUnescape(signatureCode) != HtmlConversion.HtmlConversion.MakePlainTextFromHtml(signatureCode, removeSignature: false))
            {
                SetMessageFormat(MessageFormatType.RichText, () =>
                {
                    addSignature(signature, location);
                });
                return;
            }

            // An empty result inserts nothing and adds no attachments.
            string snippetCode = getConvertedSnippetHtml(signatureCode);

            // Call javascript for inserting signature into beginning/end of the mail
            if (!string.IsNullOrEmpty(snippetCode))
            {
                // The insertion runs in the callback after the current body HTML is fetched; a
                // null body is treated as empty.
                controlMessageEditor.WebBrowser.GetInnerHtml(bodyInnHTML =>
                {
                    bodyInnHTML ??= string.Empty;

                    // INSERT SIGNATURE
                    controlMessageEditor.WebBrowser.ExecuteJavaScript($"setInnerHTML({WebBrowserJsUtils.GetJavaScriptStringLiteral(snippetCode)}, {(location == SignatureLocation.Top ? "true" : "false")}, false);");

                    // INSERT ATTACHMENTS
                    string signatureCode = Storage.Application.Snippet.BaseSnippetList.GetSignatureCode(signature, AppendEmSignature ? Resources.UI.Mail.EmSignature : null);
                    // Files referenced by the signature HTML are attached from their directory and
                    // name.
                    List<Mail.Composing.Utils.SnippetAttachment> addedAttachments = Mail.Composing.Utils.GetSnippetAttachments(signatureCode);
                    foreach (Mail.Composing.Utils.SnippetAttachment item in addedAttachments)
                    {
                        AddAttachment(System.IO.Path.Combine(item.Directory, item.Name));
                    }
                });
            }
        }

        public void ReplaceSignature(Storage.Application.Snippet.Snippet signature)
        {
            // The previous signature's style is removed first, so styles from replaced signatures
            // do not pile up.
            controlMessageEditor.WebBrowser.RemoveStyleWithTitle("signatureStyle");
            string signatureCode = Storage.Application.Snippet.BaseSnippetList.GetSignatureCode(signature, AppendEmSignature ? Resources.UI.Mail.EmSignature : null);
            // Same plain-text check as in addSignature: the format is switched to rich text and
            // the replacement runs again after the switch.
            if (MessageFormat == MessageFormatType.PlainText && signatureCode != string.Empty && HtmlConversion.HtmlConversion.HtmlUnescape(signatureCode) != HtmlConversion.HtmlConversion.MakePlainTextFromHtml(signatureCode, removeSignature: false))
            {
                SetMessageFormat(MessageFormatType.RichText, () =>
                {
                    ReplaceSignature(signature);
                });
                return;
            }

            string snippetCode = getConvertedSnippetHtml(signatureCode);

            // if we set rich text format, we need to wrap signature in addition with style tag so colors match
            if (signature != null && messageFormat != MessageFormatType.PlainText &&
                !string.IsNullOrEmpty(signature.Styles))
            {
                // A random id scopes the signature's styles to a wrapping div, so they apply only
                // inside the signature.
                string id = HtmlUtils.GetRandomTagId();
                controlMessageEditor.WebBrowser.InsertStyle(CssUtils.WrapStyles(signature.Styles, id), "signatureStyle");
                snippetCode = $@"<div id=""{id}"">{snippetCode}</div>";
            }

            controlMessageEditor.WebBrowser.ExecuteJavaScript(WebBrowserJsUtils.GetReplaceSignatureJS(snippetCode));

            // Check contrast of text and recolor if needed
            controlMessageEditor.WebBrowser.ExecuteJavaScript("if (typeof(checkContrastOfTextAndBackground) !== 'undefined') checkContrastOfTextAndBackground();");
        }

        /// <summary>
        /// Refreshes the Signature and Quick Text entries at the top of the editor's Insert menu;
        /// without an Insert menu nothing happens.
        /// </summary>
        private void insertSignatureItemsIntoEditorContextMenu()
        {
            const string editorSignaturesMenuItemTag = "editor_Signatures";
            const string editorQuickTextsMenuItemTag = "editor_QuickTexts";

            if (controlMessageEditor.InsertMenu != null)
            {
                ToolStripItem signatureItem = getEditorSignatureMenuItem();
                ToolStripItem quickTextItem = getEditorQuickTextMenuItem();

                // Existing entries are removed before new ones are created, so reopening or
                // reloading the menu keeps one of each.
                if (signatureItem != null)
                {
                    controlMessageEditor.InsertMenu.DropDownItems.Remove(signatureItem);
                }

                if (quickTextItem != null)
                {
                    controlMessageEditor.InsertMenu.DropDownItems.Remove(quickTextItem);
                }

                signatureItem = new ToolStripMenuItemEx(Resources.UI.Controls_base.Signature) { Tag = editorSignaturesMenuItemTag };
                quickTextItem = new ToolStripMenuItemEx(Resources.UI.Controls_base.QuickText) { Tag = editorQuickTextsMenuItemTag };

                // The new items go to positions 0 and 1, so Signature comes first and Quick Text
                // second.
                controlMessageEditor.InsertMenu.DropDownItems.Insert(0, signatureItem);
                controlMessageEditor.InsertMenu.DropDownItems.Insert(1, quickTextItem);
            }
        }
    }
}
