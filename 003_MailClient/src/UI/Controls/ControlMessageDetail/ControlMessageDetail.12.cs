/*
 * Nested helper classes of ControlMessageDetail that hold the state needed by callbacks from the
 * embedded CEF browser and by background tasks: language detection, translation, header and
 * attachment loading, and link handling. Language detection starts in DocumentLanguageRequest,
 * which takes the document's HTML length from a process message. It samples the page text, detects
 * the language on a thread-pool thread, caches the result, and then asks DetectedLanguageContext
 * to show or hide the translation offer. HtmlTranslationContext replaces the page body with
 * translated HTML, while StreamTranslationContext translates the content stream, stores it in
 * MailTranslationsCache and re-renders the message through the HtmlTranslationContext it holds.
 * Every context shares the owning control and a messageId, and each JavaScript call is keyed by
 * that messageId.
 */
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlOperations;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using MailClient.Resources.UI;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.Streams;
using MailClient.UI.Attachments;
using MailClient.UI.Categories;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.Utils.Text;
using Xilium.CefGlue;

namespace MailClient.UI.Controls.ControlMessageDetail
{
    public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
    {
        #region Nested classes and event args
        /// <summary>
        /// Event data carrying the MailAddress of a clicked contact address, fixed at construction.
        /// </summary>
        public class ContactAddressClickedEventArgs : EventArgs
        {
            private readonly MailAddress mailAddress;
            public MailAddress MailAddress => mailAddress;

            public ContactAddressClickedEventArgs(MailAddress mailAddress)
            {
                this.mailAddress = mailAddress;
            }
        }
        #endregion

        #region Helper
        /// <summary>
        /// A random GUID string created once per process. ApplyTranslatedHtml swaps messageId in
        /// the translated markup for this token, and the generated script swaps it back using the
        /// page's own messageId variable. The token has only hex digits and hyphens, so it can be
        /// placed in a JavaScript regex literal unescaped.
        /// </summary>
        protected static readonly string replace_message_id = Guid.NewGuid().ToString();
		#endregion
		private static string frameJsBase = string.Empty;

        /// <summary>
        /// State for one displayed message whose language has been detected, used to update that
        /// message's info bars.
        /// </summary>
        private sealed class DetectedLanguageContext
        {
            public MailDisplayInfo mdi;
            public MessageDisplayInfo message;
            public ControlMessageDetail owner;
            public string messageId;
            public CefFrame frame;

            /// <summary>
            /// Shows the "translate" offer only when a language was detected, unless the mail is
            /// inline PGP, still needs a password and has no translatable text outside the PGP
            /// block. On every other outcome, including an exception while building the offer,
            /// cleanup is set and the info_translate bar is hidden.
            /// </summary>
            internal void ShowDetectedLanguage(string detectedLanguage, bool tooLong)
            {
                bool cleanup = false;
                if (!string.IsNullOrWhiteSpace(detectedLanguage)
                    && !(mdi != null && mdi.ContainsInlinePgp
                                                        && mdi.NeedsInlinePgpPassword
                                                        && !mdi.HasTranslatableContentOutsidePgp))
                {
                    message.DetectedLanguage = detectedLanguage;
                    try
                    {
                        string target;

                        // The assignment inside the condition sets cleanup when no target language
                        // code exists for the detected one. If the browser is already disposed,
                        // cleanup stays false and nothing is shown or hidden.
                        if (!(cleanup = !MailClient.Program.TranslateHelper.TryGetTranslationTargetLangCode(detectedLanguage, out target))
                            && !owner.webBrowser.IsDisposed)
                        {
                            message.TranslationTargetLanguage = target;

                            // An unknown culture code makes GetCultureInfo throw, and the catch
                            // below turns that into cleanup.
                            string text = CultureInfo.GetCultureInfo(detectedLanguage).DisplayName;

                            // check whether the lang_... property exists in language resource file
                            PropertyInfo field = typeof(TranslateLanguages).GetProperty
                                ("lang_" + detectedLanguage, BindingFlags.Static | BindingFlags.NonPublic);
                            if (field != null)
                            {
                                // use the resource language value as the info message
                                string resource = field.GetValue(null, null) as string;
                                if (!string.IsNullOrEmpty(resource))
                                {
                                    text = resource;
                                }
                            }

                            // Above the character limit, the "large" variants of both bars are
                            // shown instead, and the method returns at once, skipping the final
                            // hide step.
                            if (tooLong)
                            {
                                owner.ExecuteJavaScriptWithTest(
                                    $"showAdditionalInfo('{messageId}', 'info_translate_large');");
                                owner.ExecuteJavaScriptWithTest(
                                    $"showAdditionalInfo('{messageId}', " +
                                    $"'info_language_large', " +
                                    $"'{JsUtils.JavaScriptStringEncodeNoXmlEmbed(text, false)}');");
                                cleanup = true;
                                return;
                            }

                            owner.ExecuteJavaScriptWithTest($"showAdditionalInfo('{messageId}', 'info_translate');");
                            owner.ExecuteJavaScriptWithTest
                                ($"showAdditionalInfo('{messageId}', " +
                                 $"'info_language', " +
                                 $"'{JsUtils.JavaScriptStringEncodeNoXmlEmbed(text, false)}');");
                        }
                    }
                    catch
                    {
                        cleanup = true;
                    }
                }
                else
                {
                    cleanup = true;
                }

                // The hide call is skipped once the browser is disposed, because script can no
                // longer run there.
                if (cleanup && !owner.webBrowser.IsDisposed)
                {
                    owner.ExecuteJavaScriptWithTest(
                        $"hideAdditionalInfo('{messageId}', 'info_translate');");
                }
            }
        }

        /// <summary>
        /// Handles the browser's reply carrying the document's HTML length and starts language
        /// detection for languageContext.
        /// </summary>
        private sealed class DocumentLanguageRequest
        {
            public bool passwordNeeded;
            public DetectedLanguageContext languageContext;

            [SuppressMessage("ReSharper", "AccessToDisposedClosure")]
            internal void OnDocumentLengthReceived(CefProcessMessage msg)
            {
                int htmlLength;
                // htmlLength is copied into a local before args is disposed, so the text callback
                // captures only the int and never the disposed list.
                using (CefListValue args = msg.Arguments)
                {
                    htmlLength = args.GetInt(0);

                    const int getTextLength = 4096;

                    languageContext.owner.webBrowser.GetDocumentText(getTextLength, true, text =>
                        {
                            // Text that is empty, whitespace or shorter than 30 characters (e.g. a
                            // 25-character body) ends detection with no change to the info bars.
                            if (string.IsNullOrEmpty(text) || string.IsNullOrWhiteSpace(text) || text.Length < 30)
                            {
                                return;
                            }

                            // detect language on background thread
                            _ = ThreadPool.QueueUserWorkItem(_ =>
                            {
                                TranslateHelper translateHelper = MailClient.Program.TranslateHelper;
                                int line = 0; // Recorded in the exception data to locate the failing step
                                try
                                {
                                    string detectedLanguage = translateHelper.DetectLanguage(text);
                                    line = 1;
                                    // tooLong is based on the whole HTML length, not the
                                    // 4096-character sample. For example, a length equal to
                                    // CharacterLimit already counts as too long.
                                    bool tooLong = htmlLength >= TranslateHelper.CharacterLimit;
                                    line = 2;
                                    // For inline PGP mail, a language detected in the visible text
                                    // records that content outside the PGP block can be
                                    // translated. ShowDetectedLanguage uses this to decide whether
                                    // to suppress the offer.
                                    if (languageContext.mdi?.ContainsInlinePgp == true && !string.IsNullOrWhiteSpace(detectedLanguage))
                                    {
                                        line = 3;
                                        languageContext.mdi.HasTranslatableContentOutsidePgp = true;
                                    }

                                    line = 4;
                                    // The cache is written only when no password is needed and the
                                    // message has a non-null Message-ID.
                                    if (!passwordNeeded)
                                    {
                                        string id;
                                        if ((id = languageContext.message.Mail.Envelope.MessageId.Id) != null)
                                        {
                                            line = 5;
                                            MailTranslationsCache.SetBasicInfo(id, detectedLanguage,
                                                tooLong);
                                        }
                                    }

                                    line = 6;
                                    languageContext.ShowDetectedLanguage(detectedLanguage, tooLong);
                                }
                                catch (NullReferenceException ex)
                                {
                                    // Tags the exception with the last step reached and with which
                                    // references were null, then rethrows it with its original
                                    // stack.
                                    ex.Data["line"] = line;
                                    ex.Data["translateHelper"] = translateHelper == null ? "null" : "not null";
                                    ex.Data["mdi"] = languageContext.mdi == null ? "null" : "not null";
                                    ex.Data["message.Mail"] = languageContext.message.Mail == null ? "null" : "not null";
                                    ex.Data["message.Mail.Envelope"] = languageContext.message.Mail?.Envelope == null ? "null" : "not null";
                                    throw;
                                }
                            });
                        }
                        , languageContext.frame);
                }
            }
        }

        /// <summary>
        /// State for translating one message's HTML and for re-rendering it afterwards.
        /// StreamTranslationContext reuses the language codes, owner, messageId and restriction
        /// held here.
        /// </summary>
        private sealed class HtmlTranslationContext
        {
            public string languageCode;
            public string targetLanguageCode;
            public ControlMessageDetail owner;
            public string messageId;
            public TranslationServiceRestriction usableRestriction;
            public MailDisplayInfo info;
            public CefFrame frame;
            public Action refreshAction;

            /// <summary>
            /// Re-renders info through the owner. StreamTranslationContext uses it as its default
            /// refresh action.
            /// </summary>
            internal void Refresh()
            {
                owner.RefreshMessage(info);
            }

            [SuppressMessage("ReSharper", "AccessToDisposedClosure")]
            internal async void ApplyTranslatedHtml(string html)
            {
                CancellationToken ct = owner.GetMessageCancellationToken(messageId);
                try
                {
                    StringBuilder translation = await MailClient.Program.TranslateHelper.TranslateAsync(html, languageCode, targetLanguageCode, ct);
                    // A null translation restores the "translate" bar in place of "translating"
                    // and reports the failure in a message box.
                    if (translation == null)
                    {
                        owner.ExecuteJavaScriptWithTest($"hideAdditionalInfo('{messageId}', 'info_translating');"
                                                 + $" showAdditionalInfo('{messageId}', 'info_translate');"
                                                 + " resize(true); ");
                        MailClient.Common.UI.MessageBox.Show(owner.ParentForm,
                                                             Resources.UI.Forms.TranslationException,
                                                             Resources.UI.Controls_base.MessageTranslationFailed);
                        return;
                    }
                    // The id is replaced with the placeholder before the markup is turned into
                    // script, and the script restores it in the page.
                    translation.Replace(messageId, replace_message_id);
                    IReadOnlyList<string> jsStrings = owner.webBrowser.GetSetInnerHtmlJsBase(translation, (list, _html) =>
                                                               list.Add($"document.body.innerHTML = {_html}" +
                                                                        $".replace(/{replace_message_id}/g, messageId);"));
                    StringBuilderCache.Release(translation);
                    // The body is replaced before the frame script runs and before the bars switch
                    // to "translated", so both act on the translated content.
                    owner.webBrowser.SetInnerHtml(jsStrings, frame);
                    owner.applyFrameJS(frame);
                    owner.ExecuteJavaScriptWithTest($"hideAdditionalInfo('{messageId}', 'info_translating');"
                                             + $" showAdditionalInfo('{messageId}', 'info_translated');"
                                             + " resize(true); ");
                    // Usage is logged only after the translated HTML has been applied.
                    usableRestriction?.LogTranslationUsage();

                    // Caching is skipped for inline PGP mail that still needs a password. It is
                    // also skipped when the best display information is neither HTML nor plain
                    // text.
                    if (info != null && !info.NeedsInlinePgpPassword)
                    {
                        if (!(BaseCommonOperations.GetBestDisplayInformationWithoutStyles(info.View, false, true) is IHtmlOrPlaintextDisplayInformation displayInfo))
                        {
                            return;
                        }

                        string mailId = GetMailId(info, out var isMessageRuleMail);
                        // Falls back to the page's messageId as the cache key when no mail id is
                        // found.
                        if (mailId == null)
                        {
                            mailId = messageId;
                        }

                        MailClient.Program.InMemoryTranslationCache.Set(mailId, translation, displayInfo.IsPlain);
                    }
                }
                catch (Exception ex) when (!ct.IsCancellationRequested)
                {
                    MailClient.Common.UI.MessageBox.Show(owner.ParentForm,
                                                         ex.Message,
                                                         Resources.UI.Controls_base.MessageTranslationFailed);
                }
            }
        }

        /// <summary>
        /// State for translating a message's content stream and storing the result for mailId.
        /// </summary>
        private sealed class StreamTranslationContext
        {
            public string mailId;
            public IDisplayInformation di;
            public CancellationToken ct;
            public HtmlTranslationContext translationContext;
            public Func<Stream> contentStreamGetter;

            [SuppressMessage("ReSharper", "AccessToModifiedClosure")]
            [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
            internal async Task TranslateContentAsync()
            {
                Stream translation;
                try
                {
                    TranslateHelper translateHelper = MailClient.Program.TranslateHelper;
                    // If no getter was set, GetContentStream is assigned and kept, so later calls
                    // reuse it.
                    translation = await translateHelper.TranslateAsync(contentStreamGetter ??= GetContentStream,
                                                                       translationContext.languageCode,
                                                                       translationContext.targetLanguageCode,
                                                                       ct).ConfigureAwait(false);
                }
                catch
                {
                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }
                    else
                    {
                        translation = Stream.Null;
                    }
                }
                // Stream.Null is the failure marker, used both for the translator's result and for
                // a caught exception. It restores the "translate" bar and shows an error.
                if (translation == Stream.Null)
                {
                    translationContext.owner.ExecuteJavaScriptWithTest($"hideAdditionalInfo('{translationContext.messageId}', 'info_translating');"
                                             + $" showAdditionalInfo('{translationContext.messageId}', 'info_translate');"
                                             + " resize(true); ");
                    MailClient.Common.UI.MessageBox.Show(translationContext.owner.ParentForm,
                                                         Resources.UI.Forms.TranslationException,
                                                         Resources.UI.Controls_base.MessageTranslationFailed);
                    return;
                }
                translationContext.usableRestriction?.LogTranslationUsage();

                // Content whose display information is not HTML-or-plain counts as not plain.
                var isPlain = (di as IHtmlOrPlaintextDisplayInformation)?.IsPlain ?? false;
                try
                {
                    // The translated stream is cast to ScatteredMemoryStream. Any other stream
                    // type throws here, and the catch reports it in a message box.
                    translationContext.info.Translation = MailTranslationsCache.Set(mailId, isPlain, translationContext.languageCode, translationContext.targetLanguageCode, (ScatteredMemoryStream)translation);
                }
                catch (Exception ex)
                {
                    translationContext.owner.ExecuteJavaScriptWithTest($"hideAdditionalInfo('{translationContext.messageId}', 'info_translating');"
                                             + $" showAdditionalInfo('{translationContext.messageId}', 'info_translate');"
                                             + " resize(true); ");
                    MailClient.Common.UI.MessageBox.Show(translationContext.owner.ParentForm,
                                                         ex.Message,
                                                         Resources.UI.Controls_base.MessageTranslationFailed);
                }
                try
                {
                    // Clearing these flags makes the refresh reload the message, including
                    // attachments. This step runs even when caching failed, and any error here is
                    // ignored.
                    translationContext.info.LoadUnreferencedAttachments = true;
                    translationContext.info.IsLoaded = false;
                    translationContext.info.CloudAttachmentsLoaded = false;
                    // refreshAction defaults to translationContext.Refresh and is stored, so one
                    // delegate is reused.
                    translationContext.owner.SafeBeginInvoke(translationContext.refreshAction ??= translationContext.Refresh);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Reads di.ContentStream lazily, only when the translator asks for content.
            /// </summary>
            internal Stream GetContentStream()
            {
                return this.di.ContentStream;
            }
        }

        /// <summary>
        /// Ties the owner and messageId to one displayed message for attachment-related browser
        /// callbacks.
        /// </summary>
        private sealed class AttachmentContext
        {
            public ControlMessageDetail owner;
            public string messageId;
            public MailDisplayInfo info;

            [SuppressMessage("ReSharper", "AccessToDisposedClosure")]
            internal void OnImageDragStart(CefProcessMessage pm, CefListValue lv)
            {
                owner.OnAttachmentImageDragStart(pm, lv, messageId);
            }
        }

        /// <summary>
        /// Waits for a message's headers and then lets the owner update the view.
        /// </summary>
        private sealed class HeadersReadyContext
        {
            public CancellationToken ct;
            public AttachmentContext attachmentContext;

            [SuppressMessage("ReSharper", "AccessToDisposedClosure")]
            [SuppressMessage("Blocker Code Smell", "S4462:Calls to \"async\" methods should not be \"void\"")]
            internal async void WaitForHeaders()
            {
                try
                {
                    await attachmentContext.info.WhenHeadersReadyAsync(ct);
                }
                catch (Exception)
                {
                }
                if (ct.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    attachmentContext.owner.OnMessageHeadersReady(attachmentContext.info, attachmentContext.messageId);
                }
                catch (NotDownloadedException) { attachmentContext.info.NotDownloaded = true; }
            }
        }

        /// <summary>
        /// Loads a message's attachments in the background and updates its attachment section in
        /// the page.
        /// </summary>
        private sealed class AttachmentsLoadContext
        {
            public CancellationToken ct;
            public AttachmentContext attachmentContext;

            [SuppressMessage("ReSharper", "AccessToDisposedClosure")]
            [SuppressMessage("Blocker Code Smell", "S4462:Calls to \"async\" methods should not be \"void\"")]
            internal async void LoadAttachments()
            {
                try
                {
                    var v = await attachmentContext.info.Mail.LoadAttachmentsAsync(attachmentContext.info.View);
                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }

                    if (v.Count > 0)
                    {
                        var js1 = "\r\n\t\t\t\t\t\t\t\t\t\tif (typeof(isLoaded) !== 'undefined') {\r\n" +
                                  $"\t\t\t\t\t\t\t\t\t\t\thideAdditionalInfo('{attachmentContext.messageId}', 'attachments_loading');\r\n" +
                                  $"\t\t\t\t\t\t\t\t\t\t\tshowAdditionalInfo('{attachmentContext.messageId}', 'attachments');\r\n" +
                                  "\t\t\t\t\t\t\t\t\t\t}";
                        attachmentContext.owner.ExecuteJavaScriptWithTestAssert(js1);
                        attachmentContext.owner.addAttachments(attachmentContext.messageId, v);
                    }
                }
                catch (Exception)
                {
                }
                // Unless cancelled, the loading bar is always hidden at the end, including when no
                // attachments were found or loading threw.
                if (ct.IsCancellationRequested)
                {
                    return;
                }

                var js2 = "\r\n\t\t\t\t\t\t\t\tif (typeof(isLoaded) !== 'undefined') {\r\n" +
                          $"\t\t\t\t\t\t\t\t\thideAdditionalInfo('{attachmentContext.messageId}', 'attachments_loading');\r\n" +
                          "\t\t\t\t\t\t\t\t}";
                attachmentContext.owner.ExecuteJavaScriptWithTestAssert(js2);
            }
        }

        /// <summary>
        /// State for one link navigation from the message view, with handlers the owner can invoke
        /// for each kind of link.
        /// </summary>
        private sealed class BrowseContext
        {
            public string url;
            public ControlMessageDetail owner;
            public Uri uri;
            public BrowseEventArgs e;

            [SuppressMessage("ReSharper", "UnusedVariable")]
            internal void ConfirmOpenUrl()
            {
                if (MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Controls_base.YouAreTryingToOpenUnknownUrl, url),
                                          Resources.UI.Controls_base.OpeningDangerousLink,
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    UIUtils.OpenFileInDefaultApp(url);
                }
            }

            /// <summary>
            /// The next four methods each forward the parsed uri to the owner's handler for that
            /// link kind.
            /// </summary>
            internal void HandleImip()
            {
                owner.HandleImipUserAction(uri);
            }

            internal void HandleCertificateStore()
            {
                owner.HandleCertificateStoreUserAction(uri);
            }

            internal void HandleSharing()
            {
                owner.HandleSharingUserAction(uri);
            }

            internal void HandlePgp()
            {
                owner.HandlePgpUserAction(uri);
            }

            [SuppressMessage("ReSharper", "UnusedVariable")]
            internal void ConfirmOpenUnknownUrl()
            {
                if (MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Controls_base.YouAreTryingToOpenUnknownUrl, url),
                                          Resources.UI.Controls_base.OpeningDangerousLink,
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    UIUtils.OpenFileInDefaultApp(url);
                }
            }

            [SuppressMessage("ReSharper", "AccessToDisposedClosure")]
            [SuppressMessage("ReSharper", "AccessToModifiedClosure")]
            internal void ComposeMailTo(string mailAddress)
            {
                using (CefBrowserHost browserHost = ((Xilium.CefGlue.WindowsForms.CefWebBrowser)owner.WebBrowser).Browser.GetHost())
                {
                    browserHost.AddVisitedUrl(e.Request.EnsureNotNull().Url);
                }

                owner.SafeBeginInvoke(() =>
                {
                    MailAccount selectedMailAccount = owner.getAccount();
                    try
                    {
                        formSendMail.CreateNew(mailAddress, selectedMailAccount).Show();
                    }
                    catch (InvalidOperationException) { }
                });
            }
        }

        /// <summary>
        /// Opens a compose window addressed to mailAddress from the owner's current account,
        /// without the history step of BrowseContext.ComposeMailTo. An InvalidOperationException is
        /// ignored here as well.
        /// </summary>
        private sealed class ComposeMailContext
        {
            public string mailAddress;
            public BrowseContext browseContext;

            internal void ComposeMail()
            {
                MailAccount selectedMailAccount = browseContext.owner.getAccount();
                try
                {
                    formSendMail.CreateNew(mailAddress, selectedMailAccount).Show();
                }
                catch (InvalidOperationException) { }
            }
        }

        private sealed partial class CloudAttachmentsContext
        {
            public List<ReceivedCloudAttachment> receivedCloudAttachments;
        }
    }
}
