/*
 * Holds helper members of the mail composition form. CalculateSendingTime turns the chosen
 * send-later option and the undo-send setting into a UTC send time, with DateTime.MinValue as the
 * "no scheduled time" result. getMessageFormatFromMail picks plain or HTML format from a viewed
 * mail's bodies, getDialogAnswer maps numeric dialog codes to a DialogResult, and findImipParts
 * searches a MIME tree for calendar parts. Small nested classes carry data between composing
 * steps.
 */
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Schedule.Imip;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
    public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
    {
        #region Privates

        /// <summary>
        /// Calculates the time at which the scheduled E-Mail will be sent.
        /// </summary>
        /// <param name="draft">Indicates if we are calculating time for draft.</param>
        private DateTime CalculateSendingTime(bool draft)
        {
            // An exact time is returned as UTC even for drafts, so a draft keeps its chosen send
            // time.
            if (this.sendLaterSelectedOption == SendLaterOption.Exact)
                return this.sendLaterExactTime.ToUniversalTime();

            // Drafts without an exact time get no schedule.
            if (draft)
                return DateTime.MinValue;

            // If Immediately is selected but the SendImmediately setting is off, control falls
            // through to the minutes offset below.
            if (this.sendLaterSelectedOption == SendLaterOption.Immediately && Program.Settings.SendImmediately)
            {
                if (Program.Settings.UndoSendOptions != UndoSendOption.None)
                {
                    // Maps the undo-send option to a delay in seconds, for example Seconds10 gives
                    // UtcNow plus 10 seconds, which leaves a window to cancel; an unmapped value
                    // gives -1 and so no delay.
                    int secoundsToWait = Program.Settings.UndoSendOptions switch
                    {
                        UndoSendOption.Seconds3 => 3,
                        UndoSendOption.Seconds5 => 5,
                        UndoSendOption.Seconds10 => 10,
                        UndoSendOption.Seconds15 => 15,
                        UndoSendOption.Seconds20 => 20,
                        UndoSendOption.Seconds30 => 30,
                        UndoSendOption.Seconds45 => 45,
                        _ => -1
                    };

                    if (secoundsToWait > 0)
                        return DateTime.UtcNow.AddSeconds(secoundsToWait);
                }

                return DateTime.MinValue;
            }

            // The option's numeric value is used as a number of minutes: an option whose value is
            // 60 schedules the mail one hour from now.
            return DateTime.UtcNow.AddMinutes((int) this.sendLaterSelectedOption);
        }

        private static MessageFormatType getMessageFormatFromMail(MailView view)
        {
            bool isPlainText = false;
            // Zero bodies or more than one body always give HTML.
            if (view.Bodies.Count == 1)
            {
                // Plain text is chosen only when the part returned for an HTML-or-plain request is
                // itself text/plain.
                IMimePart part = view.Bodies[0].GetBestRepresentation("text/html", "text/plain");
                if (part != null && part.ContentType.MediaType == "text/plain")
                {
                    isPlainText = true;
                }
            }

            if (!isPlainText)
            {
                return MessageFormatType.Html;
            }
            else
            {
                return MessageFormatType.Plain;
            }
        }

        #endregion
        #region Edit Sent mail

        /// <summary>
        /// Pairs mails with the compose forms opened for them.
        /// </summary>
        private static readonly List<KeyValuePair<IMail, formSendMail>> openedMailForms = new List<KeyValuePair<IMail, formSendMail>>();

        /// <summary>
        /// Codes 106 and 107 also return the code itself, while 2, 6 and 7 return null; any other
        /// code throws ArgumentException.
        /// </summary>
        internal static (DialogResult, int?) getDialogAnswer(int dialogAnswer) => dialogAnswer switch
        {
            2 => (DialogResult.Cancel, null),
            6 => (DialogResult.Yes, null),
            106 => (DialogResult.Yes, dialogAnswer),
            7 => (DialogResult.No, null),
            107 => (DialogResult.No, dialogAnswer),
            _ => throw new ArgumentException()
        };

        #endregion

        /// <summary>
        /// Recurses depth-first over all descendants but never includes x itself; Union drops
        /// duplicates, and each part must pass both the header and the content iMIP checks.
        /// </summary>
        internal static IEnumerable<IMimePart> findImipParts(IMimePart x) => x.Subparts.SelectMany(y => findImipParts(y).Union(new[] { y })).Where(z => ImipProcessor.IsImipByHeader(z) && ImipProcessor.IsImipByContent(z));

        #region CreateMailPhase

        private class DummyCategorizableItem : ICategorizableItem
        {
            public DummyCategorizableItem()
            {
                // Category names compare case-insensitively, so "Work" and "work" count as one
                // category.
                CategoryNames = new SimpleSynchronizedSet<string>(StringComparer.OrdinalIgnoreCase);
            }

            public ISynchronizedSet<string> CategoryNames { get; }

            /// <summary>
            /// The explicit interface member returns the same set instance.
            /// </summary>
            ISet<string> ICategorizableItem.CategoryNames => CategoryNames;
        }

        private class CreateMailPhase1Data
        {
            public CreateMailPhase1Data(Storage.Application.Mail.MailItem mail, IMimePart content)
            {
                Mail = mail;
                Content = content;
            }
            public Storage.Application.Mail.MailItem Mail { get; set; }
            public IMimePart Content { get; set; }
        }

        #endregion

        public class LinkResComparer : IEqualityComparer<string>
        {
            public bool Equals(string x, string y)
            {
                if (x == null && y == null)
                    return true;

                if (x == null || y == null)
                    return false;

                return x.Equals(y, StringComparison.InvariantCultureIgnoreCase);
            }

            public int GetHashCode(string obj)
            {
                // Lower-casing before hashing keeps the hash consistent with the case-insensitive
                // Equals above.
                return obj.ToLowerInvariant().GetHashCode();
            }
        }

        private class CertificateLoaderPayload
        {
            public List<Certificate> SigningCertificates { get; set; }
            public MailAddress SelectedAddress { get; set; }
            public List<Certificate> EncryptionCertificates { get; set; }
        }

        private class CreateAttachmentsContext
        {
            public int dirOpt;
            public bool ignoreErros;
        }
    }
}
