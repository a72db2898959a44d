/*
 * Renders the header of an instant-messaging conversation in the message detail view and reacts to
 * action links clicked in that view. ComposeHeaderContent writes a subject with the conversation's
 * time span, then From and To lines whose names are links of the form action:chat/ followed by the
 * message id. HandleAction is dispatched by action name: "chat" opens a chat through the IM
 * manager, and the three translate actions call back into the parent control and show or hide info
 * panels through JavaScript. The parent control goes to the base class with the avatar helpers and
 * is also kept here for those callbacks.
 */
using System.IO;
using System.Linq;
using MailClient.Avatar;
using MailClient.UI.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.IM;
using MailClient.Utils;
using MailClient.HtmlConversion;

namespace MailClient.UI.Controls.ControlMessageDetail
{
    internal class IMMessageBehaviorHandler : MessageBehaviorHandlerBase<IMMessageDisplayInfo>
    {
        private readonly ControlMessageDetail parentControl;
        public IMMessageBehaviorHandler(ControlMessageDetail parentControl, DesktopAvatarManager avatarManager, MessageAvatarCache avatarCache) : base(parentControl, avatarManager, avatarCache)
        {
            this.parentControl = parentControl;
        }

        protected override void ComposeHeaderContent(IMMessageDisplayInfo info, string messageId, TextWriter htmlWriter)
        {
            // Messages must not be empty: First and Last throw InvalidOperationException on an
            // empty sequence.
            var firstCommunicationItem = info.Messages.First();
            var lastCommunicationItem = info.Messages.Last();
            var date = firstCommunicationItem.Date.ToLocalTime();
            var date2 = lastCommunicationItem.Date.ToLocalTime();
            // Only the short time strings are compared. For example, a first item at 10:05 and a
            // last at 10:05 give "date 10:05", while a last item at 10:40 gives "date 10:05 -
            // 10:40"; the date shown is always the first item's.
            string replay = (DateTimeUtils.ToShortTimeString(date) == DateTimeUtils.ToShortTimeString(date2))
                                 ? string.Format("{0} {1}", DateTimeUtils.ToShortDateString(date), DateTimeUtils.ToShortTimeString(date))
                                 : string.Format("{0} {1} - {2}", DateTimeUtils.ToShortDateString(date), DateTimeUtils.ToShortTimeString(date), DateTimeUtils.ToShortTimeString(date2));

            // The resource is a format string; escaping happens after formatting, so both the
            // resource text and the inserted time range are escaped.
            string chatWith = HtmlConversion.HtmlConversion.HtmlEscape(string.Format(Resources.UI.Controls_base.ChatConversation, replay));
            // The id goes inside a single-quoted href, so it is escaped for an attribute value
            // rather than for text.
            string messageIdEscaped = HtmlConversion.HtmlConversion.HtmlAttributeValueEscape(messageId);
            // Both links are built only when the first item is an IMMessage; otherwise From and To
            // show nothing after their labels.
            string from = (firstCommunicationItem is IMMessage message1) ? string.Format("<a href='action:chat/{0}'>{1}</a>", messageIdEscaped, HtmlConversion.HtmlConversion.HtmlEscape(message1.UserUIN)) : "";
            string account = (firstCommunicationItem is IMMessage message2) ? string.Format("<a href='action:chat/{0}'>{1}</a>", messageIdEscaped, HtmlConversion.HtmlConversion.HtmlEscape(message2.Account.Configuration.AccountName)) : "";
            // The first item is assumed to come from the contact; when it is outgoing, the values
            // swap so From shows the own account and To shows the contact.
            if (!firstCommunicationItem.IsIncoming)
            {
                var tmp = account;
                account = from;
                from = tmp;
            }          

            htmlWriter.Write("<div class='communication_subject'>");
            htmlWriter.Write(chatWith);
            htmlWriter.WriteLine("</div>");
            htmlWriter.WriteLine("<div class='first-line'>");
            htmlWriter.WriteLine("<span class='from'>");
            HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Resources.UI.Controls_base.From2);
            htmlWriter.Write(" ");
            htmlWriter.Write(from);
            htmlWriter.WriteLine("</span>");
            htmlWriter.Write("<span class='date_text'>");
            // The date comes from the mail envelope, not from the communication items used for the
            // subject.
            htmlWriter.Write(DateTimeUtils.ToUIString(info.Mail.Envelope.OriginationDate.ToLocalTime()));
            htmlWriter.WriteLine("</span>");
            htmlWriter.WriteLine("</div>");
            // The To label and account link are written after the first-line div is closed, with
            // no element wrapped around them.
            HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Resources.UI.Controls_base.To3);
            htmlWriter.Write(" ");
            htmlWriter.Write(account);                        
        }

        public override string GetContactUrl(ContactItem contact, MessageDisplayInfo info)
        {
            return GetContactUrl(contact, info.Mail.Envelope.From.Address, info.Mail.Envelope.From);
        }

        /// <summary>
        /// Action names that match no case are ignored.
        /// </summary>
        protected override void HandleAction(IMMessageDisplayInfo displayInfo, string action, string messageId)
        {
            switch (action)
            {
                case "chat":
                    // Nothing happens unless the first item is an IMMessage with a channel.
                    if (displayInfo.Messages.First() is IMMessage imMessage && imMessage.Channel != null)
                    {
                        IM.IMManager.Instance.StartChat(parentControl, imMessage.Account, imMessage.Channel);
                    }

                    break;
                case "translate_now":
                
                    // Starts as true, so the panels switch even when no language was detected or
                    // no frame was found; only a false result from translateFrameContent keeps the
                    // translate offer visible.
                    bool success = true;
                    if (!string.IsNullOrEmpty(displayInfo.DetectedLanguage))
                    {
                        var frame = parentControl.getFrameByMessageId(messageId);
                        if (frame != null)
                        {
                            success = parentControl.translateFrameContent(frame, displayInfo.DetectedLanguage,
                                displayInfo.TranslationTargetLanguage, messageId);
                        }
                    }

                    if (success)
                    {
                        // The id is encoded for a single-quoted JavaScript string before the offer
                        // panel is swapped for the translating notice.
                        parentControl.WebBrowser.ExecuteJavaScript(string.Format("hideAdditionalInfo('{0}', 'info_translate');showAdditionalInfo('{0}', 'info_translating');",
                            HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)));
                    }

                    break;
                case "translate_never":

                    // The "never translate" choice is stored per detected language; the offer
                    // panel is hidden even when no language was detected.
                    if (!string.IsNullOrEmpty(displayInfo.DetectedLanguage))
                    {
                        Program.TranslateHelper.TranslateDefaultActions.SetTranslateAction(displayInfo.DetectedLanguage,
                            TranslateDefaultActions.TranslateActionType.Never);
                    }

                    parentControl.WebBrowser.ExecuteJavaScript(string.Format("hideAdditionalInfo('{0}', 'info_translate');",
                        HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)));
                    
                    break;
                case "translate_original":
                    // Translated text is switched off, and the message and its cloud attachments
                    // are marked as not loaded before the parent refreshes the message; the
                    // translated notice is hidden afterwards.
                    var t = displayInfo.Translation;
                    if(t != null)t.Show = false;
                    displayInfo.IsLoaded = false;
                    displayInfo.CloudAttachmentsLoaded = false;
                    parentControl.RefreshMessage(displayInfo);
                    parentControl.WebBrowser.ExecuteJavaScript(string.Format("hideAdditionalInfo('{0}', 'info_translated');",
                        HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)));
                    break;
            }
        }
    }
}
