/*
 * Shows a conversation's messages in an embedded Chromium page and keeps that page in step with
 * the message list. allMessages holds the logical order, while displayedMessages maps each id that
 * InternetProtocol.MsgProtocol hands out to the info rendered under it. The insert, remove and
 * move methods change both and append JavaScript to a caller-supplied builder, which the caller
 * runs later. Scripts sent through ExecuteJavaScriptWithTest are guarded so they do nothing before
 * the page defines isLoaded. Event handlers for connectivity, IM status, clock, theme, scaling and
 * avatars patch the loaded page in place; refresh reloads it entirely.
 */
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Avatar;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Protocols.ZaltaVex;
using MailClient.Security;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Categories;
using MailClient.UI.Mail;
using MailClient.Utils;
using MailClient.Utils.Text;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using MailClient.Protocols.Teams;
using Environment = System.Environment;
using Message = System.Windows.Forms.Message;
using OnlineStatus = MailClient.IM.OnlineStatus;

namespace MailClient.UI.Controls.ControlMessageDetail
{
    public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
    {
        /// <summary>
        /// The page and message state is released on every call, even when disposing is false; the
        /// unsubscriptions from singletons and the account repository cleanup happen only on a real
        /// dispose outside the designer, and only once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Clearing the current message before RemoveAllMessageIds means no message stays
            // referenced once the per-message protocol registrations are gone.
            currentMessageInfo = null;

            // Clear all resources and message data
            RemoveAllMessageIds();
            jsHandlers.Clear();

            SystemEvents.TimeChanged -= SystemEvents_TimeChanged;

            if (parentForm != null)
            {
                parentForm.Layout -= ParentForm_Layout;
                parentForm = null;
            }

            if (!UIUtils.DesignMode && disposing && !IsDisposed)
            {
                Program.AccountManager.OnlineChanged -= Instance_OnlineChanged;
                // IMManager.Instance throws InvalidOperationException when IM protocols were never
                // set up, so the unsubscribe is guarded.
                try
                {
                    IMManager.Instance.IMStatusChanged -= Instance_IMStatusChanged;
                }
                catch (InvalidOperationException)
                {
                    // Maybe no IM is enabled - IM protocols were not initialized
                }
                ThemeManager.Instance.ThemeChanged -= ThemeManager_ThemeChanged;
                if (avatarManager != null)
                {
                    avatarManager.AvatarUpdated -= AvatarManager_AvatarUpdated;
                }
                accountRepositoryHelper?.Dispose();
                CultureChanger.Instance.CultureChanged -= CultureChanged;
                SystemEvents.LocaleChanged -= SystemEvents_LocaleChanged;
            }

            if (disposing)
            {
                // The mark-read timer and the balloon manager are disposed together with the
                // designer components and only when that container exists.
                if (components != null)
                {
                    timerMarkRead.Dispose();
                    components.Dispose();
                    balloonManager.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Picks the handler that renders headers for each message kind; any other kind yields
        /// null, so callers must use a null-conditional call.
        /// </summary>
        protected IMessageBehaviorHandler getBehaviorHandler(MessageDisplayInfo info)
        {
            return info.MessageDisplayInfoType switch
            {
                MessageDisplayInfoType.Mail => mailHandler,
                MessageDisplayInfoType.IMMessage => imHandler,
                MessageDisplayInfoType.CommunicationHistoryMail => historyMailHandler,
                _ => null
            };
        }

        /// <summary>
        /// Delete is always consumed while a browser exists and the control is editable, because
        /// the real decision comes back asynchronously: the page is asked for the selected
        /// attachment ids, a non-empty answer removes those attachments, and an empty one passes
        /// the key on to dhm.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (new KeyEventArgs(keyData).KeyData.Compat() == Keys.Delete &&
                webBrowser.Browser != null && !ReadOnly)
            {
                // A lambda cannot capture a ref parameter, so the message is copied into a local
                // for the asynchronous callback.
                Message tmpMsg = msg;
                webBrowser.EvaluateJavaScript("if (typeof(getSelectedAttachmentIDs) !== 'undefined') getSelectedAttachmentIDs();", webBrowser.Browser.GetFocusedFrame(), message =>
                {                    
                    using (CefListValue list = message.Arguments) // Calls Dispose on disposing
                    {
                        if (!string.IsNullOrEmpty(list.GetString(0)))
                        {
                            removeAttachments(list.GetString(0));
                        }
                        else
                        { 
                            dhm(ref tmpMsg, keyData);
                        }
                    }
                });

                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            // Clears the page's text selection so a highlight is not left behind after focus
            // leaves the control.
            ExecuteJavaScriptWithTest("document.getSelection().removeAllRanges();");
        }

        /// <summary>
        /// Only the transition to online matters; every message that failed earlier with
        /// NotDownloaded is then rendered again so its download is retried.
        /// </summary>
        private void Instance_OnlineChanged(object sender, OnlineStatusEventArgs e)
        {
            if (e.Online)
            {
                this.SafeBeginInvoke(() =>
                {
                    // The snapshot is needed because RefreshMessage removes and adds entries in
                    // displayedMessages, which would break enumeration of the live dictionary.
                    foreach (var kvp in displayedMessages.ToList())
                    {
                        var messageInfo = kvp.Value as MailDisplayInfo;
                        // Only process messages that were not downloaded
                        if (messageInfo == null || !messageInfo.NotDownloaded)
                        {
                            continue;
                        }

                        messageInfo.NotDownloaded = false;
                        ExecuteJavaScriptWithTest($"hideAdditionalInfo('{kvp.Key}', 'info_download_message')");
                        ExecuteJavaScriptWithTest($"hideAdditionalInfo('{kvp.Key}', 'info_download_next_time')");
                        // Message that was downloaded now is processed again - refresh and attempt to download
                        RefreshMessage(messageInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Updates the presence dot of the first current contact owning an IM account with the
        /// changed UIN, then stops; an Unknown status is sent as the color "none".
        /// </summary>
        private void Instance_IMStatusChanged(object sender, IMContactAndStatusEventArgs e)
        {
            foreach (var kvp in currentContacts)
            {
                if (kvp.Value == null)
                {
                    continue;
                }
                foreach (ContactIM im in kvp.Value.InstantMessengers)
                {
                    if (im.SpecificUin != e.ContactIM.SpecificUin)
                    {
                        continue;
                    }

                    var status = OnlineStatus.Unknown;
                    if (kvp.Value.InstantMessengers.Count > 0)
                    {
                        status = MailClient.IM.Common.GetHighestIMOnlineStatus(kvp.Value);
                    }
                    var colorhtml = status == OnlineStatus.Unknown ? "none" : OnlineStatusManager.GetOnlineStatusColor(status).ToHtml();

                    ExecuteJavaScriptWithTest($"updateOnlineStatus('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(kvp.Key.Address, false)}', '{colorhtml}');");
                    return;
                }
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread and rewrites the shown date of each displayed
        /// message in a single script.
        /// </summary>
        private void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            this.SafeInvoke(() =>
            {
                // Clearing cached culture data makes later local-time conversion and formatting
                // use the system's new settings rather than stale cached values.
                Thread.CurrentThread.CurrentCulture.ClearCachedData();

                StringBuilder javaScript = StringBuilderCache.Acquire();

                // The script supplies its own isLoaded guard, so it is sent through the Assert
                // variant, which adds no second guard.
                javaScript.Append("if (typeof(isLoaded) !== 'undefined') {");
                foreach (var messageInfoPair in displayedMessages)
                {
                    DateTime mailUIDate = BaseCommonOperations.GetMailUIDate(messageInfoPair.Value.Mail);
                    javaScript.Append($"updateDate('{messageInfoPair.Key}', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(DateTimeUtils.ToUIString(mailUIDate.ToLocalTime()), false)}');");
                }
                javaScript.Append("}");

                ExecuteJavaScriptWithTestAssert(StringBuilderCache.GetStringAndRelease(javaScript));
            });
        }

        private void timerMarkRead_Tick(object sender, EventArgs e)
        {
            proceedMarkAsRead();
        }

        /// <summary>
        /// A theme switch is deferred: the flags make the next OnPaint regenerate the CSS and
        /// reload the page.
        /// </summary>
        private void ThemeManager_ThemeChanged(object sender, EventArgs e)
        {
            updateCSSNeeded = true;
            updateInNextPaint = true;

            ColorCache.Shared.Invalidate();

            // Apple webkit does not respect background color and is always white
            if (!OperatingSystem.IsMacOS() && !oldThemeBackColor.ARGBEquals(ThemeManager.Instance.GetActiveTheme(this).MessagePanelBackground))
            {
                webBrowser.Dispose();
                createWebBrowser();
                BrowserHasBeenRecreated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The CSS depends on the scale factor, so cached style strings are dropped; a page that is
        /// already loaded gets its maincss style replaced immediately, while an unloaded page picks
        /// up the new CSS when it loads.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            updateCSSNeeded = true;
            pgpUserInterfaceCssJs = null;
            if (htmlLoaded)
            {
                webBrowser.RemoveStyleWithTitle("maincss");
                // mainCssJs is emptied before updateMainCss is called so that the style text is
                // built again for the new scale.
                mainCssJs = string.Empty;
                if (webBrowser.Browser != null)
                {
                    webBrowser.AppendStyle(updateMainCss(), "maincss", webBrowser.Browser.GetMainFrame());
                }
            }
        }

        /// <summary>
        /// Base implementation has no account; derived controls override it.
        /// </summary>
        protected virtual MailAccount getAccount()
        {
            return null;
        }

        protected override bool ShowFocusCues => false;

        /// <summary>
        /// Does nothing when no browser exists yet; otherwise targets the main frame.
        /// </summary>
        protected void ExecuteJavaScriptWithTest(string javaScript)
        {
            if (webBrowser.Browser != null)
            {
                ExecuteJavaScriptWithTest(javaScript, string.Empty, webBrowser.Browser.GetMainFrame());
            }
        }

        protected void ExecuteJavaScriptWithTest(string javaScript, CefFrame frame)
        {
            ExecuteJavaScriptWithTest(javaScript, string.Empty, frame);
        }

        /// <summary>
        /// Wraps the script in an isLoaded check so it is a no-op until the page's own scripts have
        /// defined their functions.
        /// </summary>
        protected void ExecuteJavaScriptWithTest(string javaScript, string scriptName, CefFrame frame)
        {
            webBrowser.ExecuteJavaScript("if (typeof(isLoaded) !== 'undefined') { " + javaScript + " }", scriptName, frame);
        }

        protected void ExecuteJavaScriptWithTestAssert(string javaScript)
        {
            if (webBrowser.Browser != null)
            {
                ExecuteJavaScriptWithTestAssert(javaScript, string.Empty, webBrowser.Browser.GetMainFrame());
            }
        }

        protected void ExecuteJavaScriptWithTestAssert(string javaScript, CefFrame frame)
        {
            ExecuteJavaScriptWithTestAssert(javaScript, string.Empty, frame);
        }

        /// <summary>
        /// Sends the script as it is, with no load guard; callers either add their own guard or
        /// know the page is ready.
        /// </summary>
        protected void ExecuteJavaScriptWithTestAssert(string javaScript, string scriptName, CefFrame frame)
        {
            webBrowser.ExecuteJavaScript(javaScript, scriptName, frame);
        }

        /// <summary>
        /// Before the HTML has loaded, the generator is queued and not called; once loaded, it runs
        /// at once and each script it yields is executed with the load guard.
        /// </summary>
        protected void ExecuteJavaScriptAfterLoad(ScriptActionDelegate javascriptGenerator)
        {
            if (!htmlLoaded)
            {
                afterLoadScriptActions.Add(javascriptGenerator);
            }
            else
            {
                foreach (var javascript in javascriptGenerator())
                {
                    ExecuteJavaScriptWithTest(javascript);
                }
            }
        }

        /// <summary>
        /// Renders a message again in place: a fresh copy is inserted at the same list index, the
        /// old DOM entry is removed, and the new copy is expanded, keeping a dark or light
        /// rendering chosen earlier for that message.
        /// </summary>
        public void RefreshMessage(MessageDisplayInfo message)
        {
            var messageId = findMessageIdByInfo(message);
            bool isDarkTheme = false;
            bool hasDarkTheme = messageId != null && darkThemeMessages.TryGetValue(messageId, out isDarkTheme);

            // Without a remembered per-message choice, the current global theme is used.
            bool currentThemeIsDark = hasDarkTheme ? isDarkTheme : ColorCache.Shared.IsDarkTheme;

            int messageIndex = allMessages.IndexOf(message);
            StringBuilder js = StringBuilderCache.Acquire();
            // Inserting adds a second displayedMessages entry for the same info under a new id, so
            // both entries exist until the old one is removed.
            InsertMessageInternal(message, messageIndex, false, js);

            string removeJs = string.Empty;
            if (!string.IsNullOrEmpty(messageId))
            {
                removeMessageInternal(messageId, out removeJs);
            }
            // The lookup must follow the removal: findMessageIdByInfo returns the first entry
            // equal to the info, and while the old entry existed it could have returned the old
            // id.
            messageId = findMessageIdByInfo(message);

            // This message was already displayed in another theme, we want to keep this display in this theme.
            if (hasDarkTheme)
            {
                darkThemeMessages[messageId] = isDarkTheme;
            }
            js.Append(getSwitchThemeForMessageJs(messageId, currentThemeIsDark));

            var expandJs = GetJavaScript(nameof(WebViewScript.expandMessage), messageId, true);

            if (allMessages.Count > 1)
            {
                // Message is expanded after it's added to DOM
                js.Append(removeJs);
                js.Append(expandJs);
            }
            else
            {
                // Special scenario, if only one message is displayed, former message removal JS has to be added before creating create new message.
                // We cannot expand it after it's added as there's always at least one message in DOM and the expand function would not be called.
                js.Insert(0, removeJs);
                js.Append(expandJs);
            }
            ExecuteJavaScriptWithTest(StringBuilderCache.GetStringAndRelease(js));
        }

        /// <summary>
        /// Nothing happens when the control is empty and the new sequence is empty; otherwise the
        /// list is replaced with a copy of the sequence and the whole page is reloaded.
        /// </summary>
        public void SetMessages(IEnumerable<MessageDisplayInfo> messages)
        {
            // No need for re-layout when there was no message and there is no new message to populate
            if (allMessages.Count == 0 && messages.FirstOrDefault() == null)
            {
                return;
            }

            allMessages = new List<MessageDisplayInfo>(messages);

            refresh();
        }

        /// <summary>
        /// Add a message to detail (used for draft messages)
        /// </summary>
        /// <param name="info"></param>
        /// <param name="showPopup"></param>
        /// <param name="jsBuilder"></param>
        public void AddMessage(MessageDisplayInfo info, bool showPopup, StringBuilder jsBuilder)
        {
            // The page gets index 0 when newest is on top and -1 otherwise, while the list always
            // appends.
            InsertMessageInternal(info, LatestOnTop ? 0 : -1, showPopup, jsBuilder);
            allMessages.Add(info);
        }

        /// <summary>
        /// With a burst of at least 5 new messages and more than 40 in total after this one, the
        /// message is only counted, not rendered: with 40 already held, 40 + 1 = 41 &gt; 40 takes
        /// this path; with 39 held, 40 is not over the limit and the message is drawn.
        /// </summary>
        public void AddMessageWithTestOnDemandLoading(MailDisplayInfo info, bool showPopup, StringBuilder jsBuilder, int newMessagesCount)
        {
            if (newMessagesCount >= 5 && allMessages.Count + 1 > 40)
            {
                //When new message is added, ensure the message is added to all messages
                //so it is counted in next OnDemand loading calculations.
                //No need to add call any add method, as with latest on top messages appear on top automatically
                allMessages.Add(info);
                jsBuilder.AppendFormat("dynamicMessagesLoading = true; setTotalMailCountWithLatestOnDemand({0}, 1); ", allMessages.Count);
                return;
            }
            AddMessage(info, showPopup, jsBuilder);
        }

        /// <summary>
        /// Adds newer messages to the list at the newest end (the front when LatestOnTop) without
        /// rendering them, and tells the page the new total and how many arrived, such as 30 held
        /// plus 3 giving setTotalMailCountWithLatestOnDemand(33, 3).
        /// </summary>
        public void AddMessagesWithOnDemandLoading(IList<MailDisplayInfo> infos, StringBuilder jsBuilder)
        {
            if (LatestOnTop)
            {
                allMessages.InsertRange(0, infos);
            }
            else
            {
                allMessages.AddRange(infos);
            }
            jsBuilder.AppendFormat("dynamicMessagesLoading = true; setTotalMailCountWithLatestOnDemand({0}, {1}); ", allMessages.Count, infos.Count);
        }

        /// <summary>
        /// Same as the latest variant, but the messages are older ones, so they go to the opposite
        /// end of the list and the page is told through the oldest-side counter.
        /// </summary>
        public void AddMessagesWithOldestOnDemandLoading(IList<MailDisplayInfo> infos, StringBuilder jsBuilder)
        {
            if (LatestOnTop)
            {
                allMessages.AddRange(infos);
            }
            else
            {
                allMessages.InsertRange(0, infos);
            }
            jsBuilder.AppendFormat("dynamicMessagesLoading = true; setTotalMailCountWithOldestOnDemand({0}, {1}); ", allMessages.Count, infos.Count);
        }

        /// <summary>
        /// Insert a message to detail at specified index (when merging two conversations)
        /// </summary>
        /// <param name="info"></param>
        /// <param name="index"></param>
        /// <param name="jsBuilder"></param>
        public void InsertMessage(MessageDisplayInfo info, int index, StringBuilder jsBuilder)
        {
            // The same index positions the message both in the DOM and in allMessages, and the
            // popup flag is always set.
            InsertMessageInternal(info, index, true, jsBuilder);
            allMessages.Insert(index, info);
        }

        /// <summary>
        /// An id that is not displayed still produces removal JavaScript and a protocol unregister;
        /// only the list removal is skipped.
        /// </summary>
        public void RemoveMessage(string messageId, out string javascript)
        {
            displayedMessages.TryGetValue(messageId, out MessageDisplayInfo info);
            if (info != null)
            {
                allMessages.Remove(info);
            }
            removeMessageInternal(messageId, out javascript);
        }

        /// <summary>
        /// A message that is not displayed yields empty JavaScript but is still removed from
        /// allMessages.
        /// </summary>
        public void RemoveMessage(MessageDisplayInfo message, out string javascript)
        {
            string messageId = findMessageIdByInfo(message);
            if (!string.IsNullOrEmpty(messageId))
            {
                removeMessageInternal(messageId, out javascript);
            }
            else
            {
                javascript = string.Empty;
            }
            allMessages.Remove(message);
        }

        /// <summary>
        /// newIndex counts after the removal: for [A, B, C] with old 0 and new 2, removing gives
        /// [B, C] and inserting gives [B, C, A].
        /// </summary>
        public void MoveMessage(MessageDisplayInfo message, int newIndex, int oldIndex, out string javascript)
        {
            allMessages.RemoveAt(oldIndex);
            allMessages.Insert(newIndex, message);

            javascript = $"moveMail('{newIndex}', {oldIndex}); ";
        }

        private void InsertMessageInternal(MessageDisplayInfo info, int index, bool showPopup, StringBuilder jsBuilder)
        {
            InsertMessagesInternal(new List<MessageDisplayInfo>() { info }, index, performHeaderLayout: true, showPopup, jsBuilder);
        }

        /// <summary>
        /// Builds one guarded insertMails call whose first argument is an HTML string, with one
        /// container per message, followed by presence updates that run only after the elements
        /// exist.
        /// </summary>
        private void InsertMessagesInternal(IEnumerable<MessageDisplayInfo> infos, int index, bool performHeaderLayout, bool showPopup, StringBuilder jsBuilder)
        {
            StringBuilder onlineStatusJs = new StringBuilder();
            Dictionary<MailAddress, string> onlineStatusJsHash = null;
            jsBuilder.AppendLine("if (typeof(insertMails) !== 'undefined') {");
            jsBuilder.Append("insertMails('");

            // Everything written through this writer lands in jsBuilder escaped for the open
            // single-quoted JavaScript literal.
            var jsEncodingWriter = new JsEncodingWriter(jsBuilder, false);

            foreach (var message in infos)
            {
                // Add message to queue and get id
                var mailId = InternetProtocol.MsgProtocol.AddMessage(message, internetProtocol_Exception, false);
                // Dictionary.Add throws if the protocol returns an id that is already displayed.
                displayedMessages.Add(mailId, message);

                var messageHeaderFrom = message.MailEnvelope.From;
                var contactItem = findContact(messageHeaderFrom);

                jsEncodingWriter.Write("<div id='");
                jsEncodingWriter.WriteAsEscapedHtmlAttributeValue(mailId);

                jsEncodingWriter.Write("' class='mail_container ");
                // The sender address becomes a CSS class on the container, which lets later
                // per-person scripts find that sender's messages.
                jsEncodingWriter.WriteAsEscapedHtmlAttributeValue(message.MailEnvelope.From.Address);
                jsEncodingWriter.Write("' url='");
                WriteMessageUrlAttributeValue(jsEncodingWriter, mailId);
                jsEncodingWriter.Write("'>");

                jsEncodingWriter.Write("<div class='header header_gray' oncontextmenu=\"if (typeof(headerContextMenu) !== 'undefined') headerContextMenu('");
                jsEncodingWriter.Write(mailId.JavaScriptStringEncode());
                jsEncodingWriter.Write("', event.clientX, event.clientY); event.stopPropagation(); return false\">");
                var behaviorHandler = getBehaviorHandler(message);
                // The handler writes the header markup and may append its own scripts to
                // onlineStatusJs.
                behaviorHandler?.GetHtmlForMessageHeader(message, contactItem, mailId, jsEncodingWriter, onlineStatusJs);
                jsEncodingWriter.WriteLine("</div></div>");

                OnlineStatus status = OnlineStatus.Unknown;
                if (contactItem != null && contactItem.InstantMessengers.Count > 0)
                {
                    status = MailClient.IM.Common.GetHighestIMOnlineStatus(contactItem);
                }
                if (status != OnlineStatus.Unknown)
                {
                    // Keyed by sender, so one status call is emitted per address; for a sender
                    // with several messages, the last computed script wins.
                    if (onlineStatusJsHash == null)
                    {
                        onlineStatusJsHash = new Dictionary<MailAddress, string>();
                    }
                    var color = OnlineStatusManager.GetOnlineStatusColor(status);
                    onlineStatusJsHash[messageHeaderFrom] = $"updateOnlineStatus('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageHeaderFrom.Address, false)}', '{color.ToHtml()}'); ";
                }
            }

            if (onlineStatusJsHash != null)
            {
                foreach (var js in onlineStatusJsHash.Values)
                {
                    onlineStatusJs.Append(js);
                }
            }

            // Closes the HTML literal and passes the insert position and the two flags as
            // JavaScript literals.
            jsBuilder.AppendLine($"', {index.ToJS()}, {performHeaderLayout.ToJS()}, {showPopup.ToJS()});");

            jsBuilder.Append(onlineStatusJs);

            jsBuilder.AppendLine("}");
        }

        private void WriteMessageUrlAttributeValue(TextWriter tw, string messageId)
        {
            // Indicate desired viewable (final phase in pipes) for display
            tw.Write("msg://dummy_read/");
            if (ShouldReadInPlainText())
            {
                tw.WriteAsEscapedHtmlAttributeValue(messageId);
                tw.Write("/viewable-plain-markpgp");
            }
            else
            {
                tw.WriteAsEscapedHtmlAttributeValue(messageId);
                tw.Write("/viewable-markpgp");
            }
        }

        /// <summary>
        /// Lazily creates one cancellation source per message id and reuses it on later calls;
        /// removal paths cancel and discard it.
        /// </summary>
        private CancellationToken GetMessageCancellationToken(string messageId)
        {
            if (displayedMessagesCTS.TryGetValue(messageId, out CancellationTokenSource cts))
            {
                return cts.Token;
            }

            displayedMessagesCTS[messageId] = cts = new CancellationTokenSource();
            return cts.Token;
        }

        /// <summary>
        /// Cancels pending work for the message, forgets its theme choice and registration, and
        /// returns the DOM removal script for the caller to run.
        /// </summary>
        private void removeMessageInternal(string messageId, out string javaScript)
        {
            if (displayedMessagesCTS.Remove(messageId, out CancellationTokenSource cts))
            {
                cts.CancelSafely();
            }
            displayedMessages.Remove(messageId);
            darkThemeMessages.Remove(messageId);

            javaScript = "if (typeof(removeMail) !== 'undefined') removeMail('" + messageId + "'); ";
            InternetProtocol.MsgProtocol.RemoveMessage(messageId);
        }

        /// <summary>
        /// Fires when avatar image is downloaded and updates the detail control images.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AvatarManager_AvatarUpdated(object sender, AvatarUpdatedEventArgs e)
        {
            if (!IsHandleCreated || IsDisposed)
            {
                return;
            }

            var emailsAndKeys = e.Emails.Select(email => new { Email = email, Key = AvatarHelper.GetDownloadedAvatarImageCacheKey(email) }).ToList();

            try
            {
                this.SafeInvoke(() =>
                {
                    if (IsDisposed)
                    {
                        return;
                    }

                    foreach (var emailAndKey in emailsAndKeys)
                    {
                        // Each avatar is drawn at the scaled standard size and stored under its
                        // cache key, and the page is then given a 16×16 scaled URL for that
                        // person.
                        Size size = ScaleUtils.Scale(this, AvatarHelper.StandardAvatarSize);
                        Image image;
                        using (UIAvatar avatar = UIAvatar.FromDownloadedAvatar(emailAndKey.Email, e))
                        {
                            image = avatar.GetImage(size);
                        }
                        InternetProtocol.ImageProtocol.AddOrReplaceImage(emailAndKey.Key, image);
                        ExecuteJavaScriptWithTest($"updateAvatarForPerson('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(emailAndKey.Email, false)}','{JsUtils.JavaScriptStringEncodeNoXmlEmbed(InternetProtocol.ImageProtocol.GetImageUrl(emailAndKey.Key, ScaleUtils.Scale(this, new Size(16, 16)), false), false)}')");
                    }
                });
            }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Linear search returning the first displayed id whose info equals the argument, or null
        /// for a null argument or no match.
        /// </summary>
        protected string findMessageIdByInfo(MessageDisplayInfo messageInfo)
        {
            if (messageInfo == null)
            {
                return null;
            }
            foreach (KeyValuePair<string, MessageDisplayInfo> info in displayedMessages)
            {
                if (info.Value.Equals(messageInfo))
                {
                    return info.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live list, so callers see and can change the control's own state.
        /// </summary>
        protected IList<MessageDisplayInfo> getCurrentMessages()
        {
            return allMessages;
        }

        /// <summary>
        /// Resets the pending mark-read state and the message list without touching the page.
        /// </summary>
        protected void initLoad()
        {
            timerMarkRead.Stop();
            mailsToMarkAsRead.Clear();
            allMessages.Clear();
        }

        /// <summary>
        /// Under refreshLock, resets load tracking, unregisters every displayed id, drops queued
        /// after-load work and loads a new unique dummy URL, which rebuilds the page; allMessages
        /// itself is kept.
        /// </summary>
        internal void refresh(bool doNotStartProgressBar = false)
        {
            lock (refreshLock)
            {
                htmlLoaded = false;
                mainFrameLoadStarted = false;
                progressBarShouldStart = false;
                // The progress bar is restarted unless on-demand loading is running or the caller
                // opted out.
                if (!dynamicMessagesLoading && !doNotStartProgressBar)
                {
                    progressBar.StopInfiniteProgress();
                    progressBarShouldStart = true;
                }
                webBrowser.UseScrollbarAnimation = true;

                RemoveAllMessageIds();
                afterLoadSearchTextAction = null;
                afterLoadScriptActions.Clear();
                pgpBlocks.Clear();

                balloonManager.HideBalloon();

                webBrowser.Load(InternetProtocol.MsgProtocol.CreateUniqueDummyUrl());
            }
        }

        /// <summary>
        /// For each displayed id, cancels its pending work, detaches the decoder-state handler
        /// where a decoder with info exists, marks the info as not loaded and unregisters it, then
        /// empties the map.
        /// </summary>
        private void RemoveAllMessageIds()
        {
            foreach (var (messageId, messageInfo) in displayedMessages)
            {
                if (displayedMessagesCTS.Remove(messageId, out CancellationTokenSource cts))
                {
                    cts.CancelSafely();
                }

                if (messageInfo is MailDisplayInfo mailDisplayInfo
                    && mailDisplayInfo.Initialized
                    && mailDisplayInfo.Decoder != null
                    && mailDisplayInfo.Decoder.Info != null)
                {
                    mailDisplayInfo.Decoder.Info.StateChanged -= cryptoDecoderInfo_StateChanged;
                }

                messageInfo.IsLoaded = false;
                messageInfo.CloudAttachmentsLoaded = false;
                InternetProtocol.MsgProtocol.RemoveMessage(messageId);
            }
            displayedMessages.Clear();
        }

        /// <summary>
        /// Only NotDownloadedException is handled: on the UI thread the first matching message in
        /// the list is flagged so that going online later retries it.
        /// </summary>
        private void internetProtocol_Exception(IMailInfo displayInfo, Exception e)
        {
            if (e is not NotDownloadedException)
            {
                return;
            }
            this.SafeBeginInvoke(() =>
            {
                foreach (MailDisplayInfo currentMessage in allMessages)
                {
                    if (currentMessage != null && currentMessage.Equals(displayInfo))
                    {
                        currentMessage.NotDownloaded = true;
                        return;
                    }
                }
            });
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            // Centers the header vertically under the progress bar, never below zero: headerHeight
            // 40, header 20, progress bar 4 and top padding 2 give 20 / 2 − 4 − 2 + 1 = 5.
            header.Margin = new Padding(
                header.Margin.Left,
                Math.Max(0, (headerHeight - header.Height) / 2 - progressBar.Height - tableLayout_Header.Padding.Top + 1),
                header.Margin.Right,
                header.Margin.Bottom);
        }

        /// <summary>
        /// Performs the reload deferred by a theme change on the first paint after it; the flag is
        /// cleared only after refresh has been called.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (updateInNextPaint)
            {
                updateCSSNeeded = true;
                refresh();
                updateInNextPaint = false;
            }
        }
    }
}
