using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using MailClient.Dictionaries;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.RestoreState;
using MailClient.Settings.Client;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Mail;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.Utils;
using Microsoft.Extensions.Logging;
using MailClient.Protocols.AI;
using Xilium.CefGlue.WindowsForms;
using Control = System.Windows.Forms.Control;
using StringExtensions = MailClient.StringExtensions;
using TextBox = MailClient.UI.Controls.TextBox.ControlContactTextBox;
using MessageBox = MailClient.Common.UI.MessageBox;
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using CommonOperations = MailClient.UI.Mail.CommonOperations;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// Represents window for writing and sending new email messages.
    /// </summary>
    [AppContextForm]
    public partial class formSendMail : BorderlessBaseFormWithToolbar, IToolStripEditable, IEnvelopeFactory, ICategoryGroupEditable, IComposeWindowEncryptionButtons
    {
        private const int MaxDocumentSize = 8000000;
        private const string REPLY_TO_CUSTOM_ID = "custom";
        private readonly SpellCheckerHandler spellCheckerHandler;
        /// <summary> Detail window connected after send.</summary>
        private readonly BalloonManager balloonManager;
        private DateTime lastChangeTime;
        private DateTime lastSaveTime;
        private bool sentOrDeleted;
        private IMail originalMail;
        private MailItem draftMail;
        private readonly IMail decodedMail;
        private string draftCategory;
        private string forwardedEventUniqueId;
        private string forwardedEventRecurrenceId;
        private bool isReopenedDraft;
        private DraftType savingDraft = DraftType.None;
        private MessageIdCollection replyReferences;
        private MessageId forwardReference;
        private readonly SendResponseType sendResponseType;
        private DateTime lastEditStart;
        private TimeSpan totalEditTime;
        private readonly int totalOperationsPerformed;
        private readonly bool initializing;
        private bool formSelectContactShown;
        private bool htmlLoaded;
        private bool sendNeeded;
        private bool signingButtonManuallyChanged;
        private bool encryptionButtonManuallyChanged;
        private bool encryptSignCheckedChanging;
        private int pendingCertificateStatusRequests;
        private List<Stream> temporaryStreamsExternal;
        private bool doNotRefreshAttachments;
        private MessageFormatType messageFormat;
        private PgpFormatType pgpFormat;
        private bool sendAsMassMail;
        private bool updateInNextPaint;
        private MailAddress replyToAddress;
        private bool cloudAttachmentsForceRewrite;
        /// <summary>
        /// Set by AddUnsafeContentCheck and replaced on each call; while it is null,
        /// createReplyForwardOrMapi hooks the AI reply to the browser's LoadEnd event instead of to
        /// this check.
        /// </summary>
        private UnsafeContentCheck unsafeContentCheck;
        private readonly PgpComposeProcess pgpComposeProcess;
        private BaseCryptoComposeProcess signingEncryptionComposeProcess;
        private MailAddress PendingCertificateSelectionAddress;
        /// <summary>
        /// MIME content part that contains inline source content of the edited message.
        /// Null if it is not defined and new, plain text or HTML will be used.
        /// </summary>
        private IDisposable loadedInlineContent;
        private Dictionary<string, IMimePart> additionalEmbeddedParts;
        private MailView originalMailView;

        /// <summary>
        /// If the response HTML cannot be created, the method returns without touching the editor,
        /// and no warning, AI or contrast hooks are attached.
        /// </summary>
        private async static Task createReplyForwardOrMapi(SendResponseType responseType, formSendMail NewMail, IMail decodedMail, Template template, Snippet signature, IWin32Window parentWindow, MailAddress sendingAddress, ReplyWithAI? replyWithAI = null, string replyWithAIAdditionalData = null)
        {
            ReplyForwardStyle style = getReplyOrForwardStyle(responseType);

            Stream htmlStream = null;
            bool showEncryptionWarning = false;

            // The composer runs off the UI thread, and its out flag is copied into a captured
            // local. ConfigureAwait(true) brings execution back to the captured context, so the
            // editor calls that follow run where they were started.
            await Task.Run(() =>
            {
                htmlStream = MessageResponseComposer.CreateHtmlMessageResponseAsTemporaryFile(decodedMail, responseType, parentWindow, style, template, signature, out bool encryptionWarning, sendingMailAddressForFooter: sendingAddress);
                showEncryptionWarning = encryptionWarning;
            }).ConfigureAwait(true);
            if (htmlStream == null)
            {
                return;
            }
            IMail dummy = MessageResponseComposer.CreateDummyHtmlMail(htmlStream, decodedMail);

            // The flags start empty and get PlainText only when the ReadInPlaintext setting is on.
            controlMessageEditor.CssAppendType cssAppend = default;

            if (Program.Settings.ReadInPlaintext)
            {
                cssAppend |= controlMessageEditor.CssAppendType.PlainText;
            }

            // The action is named so that the same call serves as the first load below and as the
            // reload callback handed to the unsafe-content check. It passes template == null as
            // the second LoadContent argument.
            void action()
            {
                // and displayed in the control
                NewMail.controlMessageEditor.LoadContent(decodedMail, template == null, dummy, cssAppend);
            }

            // create check for any unsecured content
            NewMail.AddUnsafeContentCheck(decodedMail, action);

            // The check is created before this first load, so unsafeContentCheck has already been
            // assigned when the AI hook is chosen further down.
            action();

            // The warning needs both the composer's encryption flag and the
            // NotifyDecryptedTextInReply setting. It is deferred to Shown because the handle must
            // exist, which the assert checks.
            if (showEncryptionWarning && Program.Settings.NotifyDecryptedTextInReply)
            {
                // show warning after form has been displayed and darkness applied
                NewMail.Shown += (_, _) =>
                {
                    Debug.Assert(NewMail.IsHandleCreated);
                    NewMail.controlMessageEditor.ShowWarning(Resources.UI.Forms.ComposeReplyForwardDecryptedWarning, new[] { HtmlExportableAttachmentPart.Create(decodedMail, MailViewInternet.PARAM_DecryptedTextAttachment) });
                };
            }

            // When a content check exists, the AI reply waits for its AfterContentCheckLoadEnd
            // callback. Otherwise it runs on every LoadEnd of the editor's browser.
            if (replyWithAI.HasValue)
            {
                if (NewMail.unsafeContentCheck == null)
                {
                    NewMail.controlMessageEditor.WebBrowser.LoadEnd += (_, _) => CreateAIReply(NewMail, decodedMail, replyWithAI.Value, replyWithAIAdditionalData, sendingAddress);
                }
                else
                {
                    NewMail.unsafeContentCheck.AfterContentCheckLoadEnd = () => CreateAIReply(NewMail, decodedMail, replyWithAI.Value, replyWithAIAdditionalData, sendingAddress);
                }
            }

            checkDarkBackground(NewMail);
        }


        /// <summary>
        /// The original mail is flattened to plain text, the reply is generated as a blocking long
        /// operation, and the result is inserted at the editor's current selection. Errors end in
        /// an empty string, so nothing is inserted.
        /// </summary>
        private static void CreateAIReply(formSendMail mailForm, IMail decodedMail, ReplyWithAI replyWithAI, string replyWithAIAdditionalData, MailAddress sendingAddress)
        {
            IDisplayInformation bestDisplay = BaseCommonOperations.GetBestDisplayInformationWithoutStyles(new MailView(decodedMail), false, true);
            StreamReader reader = new(bestDisplay.ContentStream);
            string mailContent = reader.ReadToEnd();
            // HTML content is converted to plain text before it is sent, and other content types
            // are used as read.
            if (bestDisplay.ContentType.Contains("html", StringComparison.OrdinalIgnoreCase))
            {
                mailContent = HtmlConversion.HtmlConversion.MakePlainTextFromHtml(mailContent, false);
            }
            // Taking the two-letter code first gives the neutral culture's name, for example a UI
            // culture of en-GB gives "en" and then "English".
            string language = new CultureInfo(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;

            string generatedReply = Program.LongOperationService.AwaitTaskAsLongOperation(Resources.UI.Forms.GeneratingReply, async ct =>
            {
                try
                {
                    IChatAIService chatAIService = Program.AIServiceManager.GetChatService();
                    // The text is cut to MaxTokens * 4 characters. For example, with MaxTokens of
                    // 1000 only the first 4000 characters are sent, and a 2500-character mail is
                    // sent whole.
                    string content = mailContent[..Math.Min(chatAIService.MaxTokens * 4, mailContent.Length)];
                    StringBuilder sb = new();
                    // The streamed fragments are joined in order into one string.
                    await foreach (var result in chatAIService.ComposeEmailReplyAsync(replyWithAI, content, language, replyWithAIAdditionalData, sendingAddress, ct))
                    {
                        sb.Append(result);
                    }
                    return sb.ToString();
                }
                catch (AIException aiException)
                {
                    // AI errors are shown on the invoke form through SafeBeginInvoke instead of
                    // from inside the long operation.
                    Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () => Program.LicensingManager.Source.ShowAIError(mailForm, aiException));
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    // A failure while showing the message box is swallowed, so the operation still
                    // returns an empty string.
                    try
                    {
                        MessageBox.Show(mailForm, ex.Message, MessageBoxIcon.Error);
                    }
                    catch
                    {
                        // NOOP
                    }
                    return string.Empty;
                }
            });

            if (!string.IsNullOrWhiteSpace(generatedReply))
            {
                // The "[SIGNATURE]" placeholder is removed and the text is HTML-encoded, so model
                // output is inserted as text, not markup. Line breaks then become <br /> tags, for
                // example "Hi<CRLF>Thanks" becomes "Hi<br />Thanks".
                mailForm.controlMessageEditor.WebBrowser.SetSelectedHtml(System.Net.WebUtility.HtmlEncode(generatedReply.Replace("[SIGNATURE]", string.Empty)).Replace(Environment.NewLine, "<br />"));
            }
        }

        /// <summary>
        /// Close is marshalled through SafeBeginInvoke onto this form, so the check can ask the
        /// form to close from any thread.
        /// </summary>
        private void AddUnsafeContentCheck(IMail originalMail, Action reload = null)
        {
            void close()
            {
                Marshalling.SafeBeginInvoke(this, () => Close());
            }

            this.unsafeContentCheck = new UnsafeContentCheck(this.controlMessageEditor, originalMail, reload, close);
        }

        /// <summary>
        /// The handler is attached only when the theme is dark at call time. After that, every
        /// AddedEmbeddedHtml change reruns the page's contrast script, and each call adds another
        /// handler.
        /// </summary>
        private static void checkDarkBackground(formSendMail NewMail)
        {
            if (ColorCache.Shared.IsDarkTheme)
            {
                NewMail.controlMessageEditor.WebBrowser.DocumentChange += (_, e) =>
                {
                    if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.AddedEmbeddedHtml)
                    {
                        NewMail.controlMessageEditor.WebBrowser.ExecuteJavaScript("checkContrastOfTextAndBackground();");
                    }
                };
            }
        }
    }
}
