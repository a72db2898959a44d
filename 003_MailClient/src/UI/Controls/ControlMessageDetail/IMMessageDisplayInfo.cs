/*
 * Wraps a sequence of chat items as a synthetic mail so the message detail control can show a
 * conversation the same way it shows email. The constructor renders every item into one HTML
 * document, with style rules, a time and a sender caption wherever the direction changes, and
 * filtered message text. That HTML becomes a base64 text/html part inside a multipart/alternative
 * part, which goes into a MailComposer with a placeholder envelope dated at the first item. Mail
 * and View are set only here, and the sequence is kept as given for Messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Streams;
using MailClient.UI.Mail;
using MailClient.Utils;
using MailClient.HtmlConversion;

namespace MailClient.UI.Controls.ControlMessageDetail
{
    public class IMMessageDisplayInfo : MessageDisplayInfo
    {
        /// <summary>
        /// Type tag that tells this display info apart from the other kinds.
        /// </summary>
        public override MessageDisplayInfoType MessageDisplayInfoType => MessageDisplayInfoType.IMMessage;

        private readonly IEnumerable<ICommunicationItem> messages;

        public IEnumerable<ICommunicationItem> Messages => messages;

        public override IMail Mail { get; }

        public MailClient.Mail.ITranslation Translation { get; set; }

        public IMMessageDisplayInfo(ControlMessageDetail owner, string name, IEnumerable<ICommunicationItem> messages)
        {
            Owner = owner;
            this.messages = messages;

            // Only the first item's date is real; every other envelope value is an empty string,
            // MailAddress.Invalid, an empty collection or a random MessageId. An empty sequence
            // throws here.
            var envelope = new MailEnvelope(messages.First().Date, "", MailAddress.Invalid, MailAddress.Invalid, MailAddress.Invalid, new MailAddressCollection(), new MailAddressCollection(), new MailAddressCollection(), new MessageIdCollection(), new MessageIdCollection(), MessageId.Random);

            // StreamWriter encodes as UTF-8 by default, which matches the charset declared on the
            // HTML part.
            var stream = new ScatteredMemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write("<html><head><style type=\"text/css\">");
            writer.Write(MailCss.GetCssText(MailCssType.MailContent));
            writer.Write("body { font-size: 10pt; font-family: Segoe UI, Helvetica, Tahoma; padding: 0 15px 15px 15px; margin: 3px; word-wrap:break-word; line-height: 140% } ");
            writer.Write(".time { float:right; color: #999999; top: 5px; position: relative; font-size: 7pt } ");
            writer.Write(".summary { margin-top : 5px; margin-bottom: 5px } ");
            writer.Write(".caption { font-weight: bold; margin-top : 10px; margin-bottom: 5px } ");

            writer.Write("</style></head>");
            writer.Write("<body>");
            // Null so the first item always gets a header. For incoming, incoming, outgoing items,
            // a time and caption appear before the first and third only.
            bool? isIncoming = null;
            foreach (var message in messages)
            {
                if (isIncoming != message.IsIncoming)
                {
                    writer.Write(string.Format("<div class='time'>{0}</div>", DateTimeUtils.ToShortTimeString(message.Date.ToLocalTime())));
                    if (message.IsIncoming)
                    {
                        // The contact name is escaped; the "You" resource text is written as is.
                        writer.Write(string.Format("<div class='caption'>{0}</div>", HtmlConversion.HtmlConversion.HtmlEscape(name)));
                    }
                    else
                    {
                        writer.Write(string.Format("<div class='caption'>{0}</div>", Resources.UI.Forms.You));
                    }

                }

                // The filters turn the plain summary into HTML with emoticons, links, e-mail
                // addresses and line breaks; the result is not escaped again.
                var filteredSummary = NestedFilter.FilterToHtml(message.Summary, new MailClient.Emoticons.Emoticons.EmoticonsNestedFilter(owner), NestedFilter.HtmlLinksNestedFilter, NestedFilter.EmailsNestedFilter, NestedFilter.LineEndingsNestedFilter);
                writer.Write(string.Format("<div class='summary'>{0}</div>", filteredSummary));
                isIncoming = message.IsIncoming;
            }
            writer.Write("</body></html>");
            // Flushing pushes buffered text into the stream before the MIME part reads it.
            // Disposing the writer would also close the stream.
            writer.Flush();

            var htmlMimePart = new MailComposer.MimePart(stream)
            {
                MediaType = "text/html",
                CharSet = "utf-8",
                ContentTransferEncoding = ContentTransferEncoding.Base64
            };

            // The container has an empty body; the HTML part is its only alternative.
            var alternativePart = new MailComposer.MimePart(Stream.Null)
            {
                MediaType = "multipart/alternative",
                Subparts = { htmlMimePart }
            };

            var mail = new MailComposer(envelope, alternativePart);
            Mail = mail;

            View = new MailView(Mail, null);
        }
    }
}
