/*
 * Static factory methods build the compose window for new, mailto, file, reply, forward, draft,
 * resend and external messages, and handle forwarding of calendar events. The reply and forward
 * paths first split a message into its readable decoded form and its original with
 * GetDecodedAndOriginalMails. They then mark the original as read, construct the form and fill in
 * recipients, subject and references. Most of them finish in createReplyForwardOrMapi. Forwarding
 * an event either opens a mail form that carries the event's identifiers or, for CalDav accounts,
 * adds the entered addresses as attendees of the event itself without opening any form. Reopened
 * drafts are recorded in openedMailForms, so asking again for the same draft brings back the
 * window that is already open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using MailClient.Attachments;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.TaskDialog;
using static MailClient.Extensions;
using MailClient.HtmlConversion;
using MailClient.Mail;
using MailClient.Protocols.AI;
using MailClient.Import.Mbox;
using MailClient.Interop;
using MailClient.Net;
using MailClient.Protocols.ZaltaVex;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Imip;
using MailClient.Schedule.Itip;
using MailClient.Schedule.Recurrence;
using MailClient.Storage;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application;
using static MailClient.Storage.Application.Folder;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query.TextConversion;
using MailClient.Storage.Schedule.Data;
using MailClient.UI.Attachments;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Mail.Composing;
using MailClient.Utils;
using Microsoft.Extensions.DependencyInjection;
using MailClient.UI.Security;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Settings;
using MailClient.Accounts.AutoDiscover;
using MailClient.Protocols.OnlineMeeting;
using System.Data;
using MailClient.Import;
using MailClient.Licensing;
using MailClient.Logging;
using System.Globalization;
using MailClient.Accounts.Mail;
using MailClient.Filters;
using MailClient.QuickActions;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Protocols.CalDav;
using MailClient.UI.Mail;
using Application = System.Windows.Forms.Application;
using Attachment = MailClient.Mail.Attachment;
using Control = System.Windows.Forms.Control;
using Keys = System.Windows.Forms.Keys;
using MessageBox = MailClient.Common.UI.MessageBox;
using TextBox = System.Windows.Forms.TextBox;

namespace MailClient.UI.Forms
{
	/// <summary>
	/// Represents form that allow user to write new emails.
	/// </summary>
	public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
	{
		/// <summary>
		/// Creates the form from a file.
		/// </summary>
		/// <param name="path">The file path.</param>
		/// <returns><see cref="formSendMail"/></returns>
		public static formSendMail CreateNewFromFile(string path)
		{
			formSendMail NewMail = new formSendMail(null, SendResponseType.NewMapi, null, null);

			// The file is opened read-only and with FileShare.Read. Both streams are disposed when
			// the using blocks end, which is after the whole content has been read.
			using (HtmlFilterStream htmlFilterStream = new HtmlFilterStream(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read)))
			using (var streamReader = new StreamReader(htmlFilterStream))
			{
				string content = streamReader.ReadToEnd();
				NewMail.controlMessageEditor.LoadDocument(content, "file://" + path);

				return NewMail;
			}
		}

		/// <summary>
		/// Creates the form for forwarding from a specified event.
		/// </summary>
		/// <param name="parent">The parent window.</param>
		/// <param name="eventItem">The event to forward.</param>
		/// <returns><see cref="ValueTuple{Boolean, formSendMail}"/></returns>
		/// <exception cref="ArgumentOutOfRangeException">The recurring event dialog returned an unexpected result.</exception>
		#nullable disable
		public static (bool cancel, formSendMail form) CreateForwardFromEvent(IWin32Window parent, EventItem eventItem, bool forwardOnly = false)
		{
			#nullable restore
			// These custom button IDs are matched in the same switch as (int)DialogResult.Cancel,
			// so they must stay different from that value.
			const int allOccurrencesButtonId = 100;
			const int thisOccurrenceButtonId = 101;

			// eventToForward stays null when the event cannot be forwarded, has no attendees, or
			// lacks a UniqueId. dateForRecurringEvent is set only when the user picks a single
			// occurrence.
			EventItem eventToForward = null;
			DateTime? dateForRecurringEvent = null;

			if (eventItem.CanForward() && eventItem.Attendees.Any())
			{
				if (eventItem.Type == RecurringItemType.Exception)
				//If the event is an exception of a recurring event, the event itself is the event to forward. If it's non-recurring, use itself too.
				{
					if (eventItem.DataObject.UniqueId != null)
						eventToForward = eventItem;
				}
				else if (eventItem.Type != RecurringItemType.NonRecurring)
				//If the event is recurring, use the parent.
				{
					// Only occurrences of a recurring series reach this dialog, because exceptions
					// and non-recurring events are handled in the other branches. The user picks
					// either the whole series or just this occurrence.
					TaskDialog dialog = new TaskDialog
					{
						WindowTitle = Application.ProductName.EnsureNotNull(),
						MainInstruction = UI_base.ForwardinRecurringEventTitle,
						Content = UI_base.ForwardingRecurringEventDescription,
						CommonButtons = TaskDialogCommonButtons.Cancel,
						Buttons =
						[
							new TaskDialogButton(
								allOccurrencesButtonId,
								UI_base.All
							),
							new TaskDialogButton(
								thisOccurrenceButtonId,
								UI_base.ThisOccurrence
							)
						],
						DefaultButton = allOccurrencesButtonId,
						CustomMainIconList = MultiResImageResources.Repeat
					};
					int result = dialog.Show(parent);

					switch (result)
					{
						case (int)DialogResult.Cancel:
							// When the dialog is cancelled, the method returns with no form and
							// without asking for any recipients.
							return (false, null);
						case allOccurrencesButtonId:
							// If ParentItem is null or is not an EventItem, the clicked item
							// itself is forwarded as the series.
							var parent_1 = eventItem.ParentItem as EventItem ?? eventItem;

							if (parent_1 is not null && parent_1.DataObject.UniqueId is not null)
								eventToForward = parent_1;

							break;
						case thisOccurrenceButtonId:
							// Unlike the all-occurrences branch, this cast has no fallback. The
							// parent series becomes the forwarded event, and the occurrence's
							// RecurrenceId records which instance was chosen.
							EventItem parent_2 = (EventItem)eventItem.ParentItem;

							if (parent_2.DataObject.UniqueId is not null)
							{
								eventToForward = parent_2;
								dateForRecurringEvent = eventItem.RecurrenceId;
							}
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}
				}
				else if (eventItem.DataObject.UniqueId != null)
				{
					eventToForward = eventItem;
				}
			}

			// With forwardOnly, which the invitation-forward path passes, (false, null) means no
			// event could be resolved. CreateForwardAsync then carries on with an ordinary mail
			// forward.
			if (eventToForward is null && forwardOnly)
			{
				return (false, null);
			}

			// For CalDav accounts no mail is composed: recipients are added to the event as
			// attendees. The true flag makes CreateForwardAsync treat the call as finished and
			// return no form.
			if (eventToForward is not null && eventToForward.Folder.Account is CalDavAccount)
			{
				if (dateForRecurringEvent is not null)
				{
					// For a single occurrence, a new EventItem is built from the parent, the
					// chosen date and the parent's recurrence-id time zone, and attendees are
					// added to that item.
					eventToForward = new EventItem(eventToForward, dateForRecurringEvent.Value, eventToForward.RecurrenceIdTimeZone);
				}

				ForwardWithoutBody(parent, eventToForward);

				return (true, null);
			}

			// The subject and body come from the clicked eventItem, not from eventToForward, so a
			// series forward still uses the occurrence's summary and description.
			string subject = BaseTextHelpers.GenerateForwardSubject(eventItem.Summary, Program.Settings.SubjectForwardsStyleOptions);
			formSendMail newMail = createNew(null, eventItem.GetMailAccount(), eventItem.Description);

			newMail.textSubject.Text = subject;

			var attachments = eventItem.ConvertToMailAttachments();

			if (attachments.Count > 0)
			{
				newMail.AddAttachments(attachments);
			}

			// With no chosen occurrence, dateForRecurringEvent is a null Nullable<DateTime>, whose
			// ToString gives an empty string. Whole-series forwards therefore store an empty
			// recurrence id.
			if (eventToForward is not null)
			{
				newMail.forwardedEventUniqueId = eventToForward.DataObject.UniqueId.ToString();
				newMail.forwardedEventRecurrenceId = dateForRecurringEvent.ToString();
			}

			return (false, newMail);
		}

		private static void ForwardWithoutBody(IWin32Window parent, EventItem eventToForward)
		{
			// The prompt repeats until the user cancels or enters at least one contact that
			// parses. An OK with no parsed contact shows an error and reopens the input box.
			var result = new List<ContactWithAddress>();

			while (true)
			{
				bool showAgain = false;

				using (var inputDialog = new FormInputBox(MailClient.Resources.UI.Forms.ForwardInvite, MailClient.Resources.UI.Forms.EnterForwardAddress, string.Empty, true))
				{
					// Cancel leaves showAgain false, so the loop ends. result is either the
					// initial empty list or the empty list from an earlier invalid attempt, so
					// nothing gets added.
					if (inputDialog.ShowDialog(parent) == DialogResult.OK)
					{
						result = inputDialog.ResultContact.ToList();

						if (result.Count == 0)
						{
							showAgain = true;

							MessageBox.Show(parent, MailClient.Resources.UI.Forms.TheAddressYouEnteredIsInvalid, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}

				if (!showAgain)
				{
					break;
				}
			}

			if (result.Count > 0)
			{
				// All attendee additions happen between one BeginUpdate and one EndUpdate call on
				// the event.
				eventToForward.BeginUpdate();

				foreach (var item in result)
				{
					// Each contact becomes a required individual participant with NeedsAction
					// status. Its calendar address is "mailto:" followed by the contact's email
					// address.
					eventToForward.Attendees.Add(new Attendee(item.Address.Name, new Uri("mailto:" + item.Address.Address), new AttendeeType(StandardAttendeeType.Individual), new AttendeeRole(StandardAttendeeRole.RequiredParticipant), new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction), false, Array.Empty<Uri>(), Array.Empty<Uri>(), null, 0, DateTime.MinValue));
				}

				eventToForward.EndUpdate();
			}
		}

		public static formSendMail CreateNew()
		{
			return createNew();
		}

		public static formSendMail CreateNew(string mailTo, MailAccount mailAccount)
		{
			// A mailTo string that cannot be parsed is ignored. The parser stays null and the form
			// opens with only the chosen account and an empty body.
			MailtoUriParser mailtoUriParser = null;

			try
			{
				mailtoUriParser = new MailtoUriParser(mailTo);
			}
			catch(UriFormatException)
			{ }

			// The body from the mailto URI is HTML-escaped before it becomes the initial document,
			// so any markup in it appears as plain text.
			formSendMail NewMail = createNew(null, mailAccount, mailtoUriParser != null ? HtmlConversion.HtmlConversion.HtmlEscape(mailtoUriParser.Body) : string.Empty);

			if (mailtoUriParser != null)
			{
				mailtoUriParser.To.ForEach(to => { appendRecipient(NewMail.textTo, to); });

				if (!string.IsNullOrEmpty(mailtoUriParser.Subject))
					NewMail.textSubject.Text = mailtoUriParser.Subject;

				if (mailtoUriParser.CC is not null && mailtoUriParser.CC.Count > 0)
				{
					foreach (string cc in mailtoUriParser.CC)
					{
						appendRecipient(NewMail.textCC, cc);
					}

					NewMail.ShowCcBcc();
				}

				if (mailtoUriParser.BCC is not null && mailtoUriParser.BCC.Count > 0)
				{
					foreach (string bcc in mailtoUriParser.BCC)
					{
						appendRecipient(NewMail.textBCC, bcc);
					}

					NewMail.ShowCcBcc();
				}

				// In-Reply-To ids from the URI become the reply references of the new message.
				if (mailtoUriParser.InReplyTo is not null && mailtoUriParser.InReplyTo.Count > 0)
					NewMail.replyReferences = new(mailtoUriParser.InReplyTo.Select(id => new MessageId(id)).ToArray());
			}

			return NewMail;
		}

		#nullable disable
		public static async Task<formSendMail> CreateReplyAsync(IMail mail, bool toAll, IWin32Window parentWindow, Template template = null, Snippet signature = null, ReplyWithAI? replyWithAI = null, string replyWithAIAdditionalData = null)
		{
			#nullable restore
			// mail is passed by ref. Afterwards it points to the original message, which the form
			// and markOriginalAsRead use, while decodedMail holds the readable content.
			var decodedMail = GetDecodedAndOriginalMails(ref mail);

			markOriginalAsRead(mail);

			var NewMail = new formSendMail(mail, SendResponseType.Reply, null, decodedMail);
			InsertTemplateRecipients(template, NewMail, SendResponseType.Reply);

			var originalMailItem = mail as MailItem;
			// A mail with no folder counts as Regular, so it is replied to through ReplyTo.
			var originalMailFolderType = originalMailItem?.Folder == null ? SpecialFolderType.Regular : originalMailItem.Folder.SpecialType;
			// Send answer to all if original mail is in sent folder or in drafts folder. Similarly if we handle ReceiptNotificationMessage.
			bool sendAnswerAndEditRecipient = originalMailFolderType == SpecialFolderType.Sent || originalMailFolderType == SpecialFolderType.Drafts ||
			                                  (originalMailItem != null && (originalMailItem.Flags & MailFlags.ReceiptNotificationMessage) != 0);

			// If the original is in Sent or Drafts, or is a receipt notification, the reply goes
			// to the original To list. In every other case it goes to the ReplyTo address.
			if (sendAnswerAndEditRecipient)
			{
				NewMail.textTo.AddMailAddresses(decodedMail.Envelope.To);
			}
			else
			{
				NewMail.textTo.AddMailAddress(decodedMail.Envelope.ReplyTo);
			}

			// Reply-all adds the remaining To, CC and BCC addresses. It drops the selected
			// account's own address unless sendAnswerAndEditRecipient is set. For example, with To
			// = a@x, me@x and me@x selected, the To box receives the ReplyTo address plus a@x.
			if (toAll)
			{
				if (!sendAnswerAndEditRecipient && decodedMail.Envelope.To.Count > 0)
				{
					var toList = new List<MailAddress>();

					foreach (var mailAddress in decodedMail.Envelope.To)
					{
						if (NewMail.SelectedAccount == null || !mailAddress.EqualAddress(NewMail.SelectedAddress))
							toList.Add(mailAddress);
					}

					NewMail.textTo.AddMailAddresses(toList);
				}

				if (decodedMail.Envelope.CC.Count > 0)
				{
					var ccList = new List<MailAddress>();

					foreach (var mailAddress in decodedMail.Envelope.CC)
					{
						if (sendAnswerAndEditRecipient || NewMail.SelectedAccount == null || !mailAddress.EqualAddress(NewMail.SelectedAddress))
							ccList.Add(mailAddress);
					}

					NewMail.textCC.AddMailAddresses(ccList);
					NewMail.ShowCcBcc();
				}

				if (decodedMail.Envelope.Bcc.Count > 0)
				{
					var bccList = new List<MailAddress>();

					foreach (var mailAddress in decodedMail.Envelope.Bcc)
					{
						if (sendAnswerAndEditRecipient || NewMail.SelectedAccount == null || !mailAddress.EqualAddress(NewMail.SelectedAddress))
							bccList.Add(mailAddress);
					}

					NewMail.textBCC.AddMailAddresses(bccList);
					NewMail.ShowCcBcc();
				}
			}

			NewMail.textSubject.Text = BaseTextHelpers.GenerateReplySubject(decodedMail.Envelope.Subject, Program.Settings.SubjectRepliesStyleOptions);

			// Existing References are copied. If there are none and exactly one In-Reply-To id,
			// that id is used instead. The original's Message-ID is always appended last, so
			// References [A, B] with Message-ID C give [A, B, C].
			var references = new MessageIdCollection();

			if (decodedMail.Envelope.References.Count > 0)
			{
				references.AddRange(decodedMail.Envelope.References);
			}
			else if (decodedMail.Envelope.InReplyTo.Count == 1)
			{
				references.AddRange(decodedMail.Envelope.InReplyTo);
			}

			references.Add(decodedMail.Envelope.MessageId);

			NewMail.replyReferences = references;

			await createReplyForwardOrMapi(SendResponseType.Reply, NewMail, decodedMail, template, signature, parentWindow, NewMail.SelectedAddress, replyWithAI, replyWithAIAdditionalData);

			return NewMail;
		}

		private static IMail GetDecodedAndOriginalMails(ref IMail mail)
		{
			IMail decodedMail;

			// A mail that is already a decoder wrapper serves as the decoded view, and the
			// caller's reference is replaced with its OriginalMail.
			if (mail is ICryptographicDecoder decoder)
			{
				decodedMail = decoder;
				mail = decoder.OriginalMail;
			}
			else if (DecoderFactory.IsDecoderNeeded(mail))
			{
				var passphraseSourceUIInteraction = new PassphraseSourceUIInteraction(null, false);

				// Creating the decoder is async but is waited on synchronously here. Passphrase
				// prompts go through the UI interaction object.
				decodedMail = Security.CommonOperations
					.CreateDecoderWithCallbacksAsync(mail, Program.SecurityManager, Program.PassphraseSource, passphraseSourceUIInteraction, true)
					.GetAwaiter()
					.GetResult();
			}
			else
			{
				decodedMail = mail;
			}

			return decodedMail;
		}

		public static async Task<formSendMail> CreateDraftAsync(MailItem mail, IWin32Window parentWindow)
		{
			//draft form was already created (open -> save only to drafts -> save already into drafts)
			foreach (var openedMailForm in openedMailForms)
			{
				if (openedMailForm.Key.Equals(mail))
				{
					openedMailForm.Value.Restore();

					return openedMailForm.Value;
				}
			}

			var NewMail = await createFromMailAsync(mail, SendResponseType.Draft, parentWindow);

			// createFromMailAsync may return null. In that case no compose options are restored
			// and nothing is registered.
			if (NewMail == null)
				return null;

			NewMail.isReopenedDraft = true;
			NewMail.replyReferences = mail.Envelope.References;

			// Headers saved with the draft restore its compose state: watch for reply, watch for
			// no reply, the forwarded message reference and signing.
			if (mail.Headers.ContainsKey("X-Em-WatchForReply"))
			{
				NewMail.menuItem_WatchForReply_NotifyWhenReplied.Checked = true;
			}

			if (mail.Headers.ContainsKey("X-Em-WatchForNotReplied"))
			{
				NewMail.SetWatchForNotReplied(mail.Headers["X-Em-WatchForNotReplied"]);
			}

			if (mail.Headers.TryGetValue(
				"X-Forwarded-Message-ID",
				out string forwardedMessageId))
			{
				NewMail.forwardReference = MessageId.FromEncodedString(forwardedMessageId);
			}

			if (mail.Headers.ContainsKey("X-Em-Signed"))
			{
				NewMail.stripButton_Sign.Checked = true;
			}

			// The form is registered so that a later CreateDraftAsync call for the same mail
			// returns it.
			openedMailForms.Add(new KeyValuePair<IMail, formSendMail>(mail, NewMail));

			return NewMail;
		}

		/// <summary>
		/// Checks the NotifyWhenNotReplied menu item matching the option for watch for reply functionality.
		/// </summary>
		public void SetWatchForNotReplied(string option)
		{
			// Preset options are matched by the string form of each menu item's Tag. Any other
			// value is parsed as a date, treated as UTC when no zone is given, and stored on the
			// pick-date item. If neither works, nothing is checked.
			var found = menuItem_WatchForReply_NotifyWhenNotReplied.DropDownItems
				.OfType<ToolStripMenuItem>()
				.FirstOrDefault(t => t.Tag != null && t.Tag.ToString() == option);

			if (found != null)
			{
				found.Checked = true;
				menuItem_WatchForReply_NotifyWhenNotReplied.Checked = true;
				menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked = false;
				stripButton_WatchForReply.Checked = true;
			}
			else if (DateTime.TryParse(option, DateTimeFormatInfo.CurrentInfo, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime custom))
			{
				menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Tag = custom.ToUniversalTime();
				menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Checked = true;
				menuItem_WatchForReply_NotifyWhenNotReplied.Checked = true;
				menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked = false;
				stripButton_WatchForReply.Checked = true;
			}
		}

		public static Task<formSendMail> ResendAsync(MailItem mail, IWin32Window parentWindow = null)
		{
			return createFromMailAsync(mail, SendResponseType.Resend, parentWindow);
		}

		public static async Task<formSendMail> CreateFromExternalAsync(MailItem mail, IWin32Window parentWindow = null, string temporaryFile = null, IEnumerable<Stream> temporaryStreams = null)
		{
			var NewMail = await createFromMailAsync(mail, SendResponseType.NewExternal, parentWindow);

			if (NewMail == null)
				return null;

			// The external file and the streams are stored on the form. The file path goes into
			// the same temporaryFiles list that CreateNewWithAttachments fills when deleteFiles is
			// set.
			if (temporaryFile != null)
			{
				NewMail.temporaryFiles.Add(temporaryFile);
			}

			if (temporaryStreams != null)
			{
				NewMail.temporaryStreamsExternal = new List<Stream>(temporaryStreams);
			}

			return NewMail;
		}

		public static formSendMail CreateNewWithAttachments(string mailTo, IReadOnlyList<string> files, bool deleteFiles = false)
		{
			// The account is chosen before the form exists. CreateNew then fills recipients,
			// subject and body from mailTo if it parses.
			var account = UIUtils.PickMailComposeAccount(null);

			var form = CreateNew(mailTo, account);
			form.AddAttachments(files);

			// With deleteFiles set, the attachment paths are also recorded as temporary files.
			if (deleteFiles)
			{
				form.temporaryFiles.AddRange(files);
			}

			return form;
		}

		#nullable disable
		public static async Task<formSendMail> CreateForwardAsync(IMail mail, IWin32Window parentWindow, Template template = null, Snippet signature = null)
		{
			#nullable restore
			var decodedMail = GetDecodedAndOriginalMails(ref mail);

			markOriginalAsRead(mail);

			// The invitation check runs first. A cancel flag means the event was forwarded through
			// CalDav and no form is needed. A returned form is an event-based forward. Otherwise
			// an ordinary forward is built.
			var (cancel, NewMail) = CheckEventInvitationForward(mail, decodedMail, parentWindow);

			if (cancel)
			{
				return null;
			}

			if (NewMail != null)
			{
				return NewMail;
			}

			NewMail = new formSendMail(mail, SendResponseType.Forward, null, decodedMail);
			InsertTemplateRecipients(template, NewMail, SendResponseType.Forward);

			NewMail.textSubject.Text = BaseTextHelpers.GenerateForwardSubject(decodedMail.Envelope.Subject, Program.Settings.SubjectForwardsStyleOptions);

			// The forward reference uses the original message's Message-ID, not the decoded
			// copy's.
			NewMail.forwardReference = mail.Envelope.MessageId;

			// Attachments from the decoded mail are copied unless the forward style is
			// message-only.
			if (getReplyOrForwardStyle(SendResponseType.Forward) != ReplyForwardStyle.OnlyMessage)
			{
				await NewMail.AddAttachmentsAsync(decodedMail);
			}

			await createReplyForwardOrMapi(SendResponseType.Forward, NewMail, decodedMail, template, signature, parentWindow, NewMail.SelectedAddress);

			return NewMail;
		}

		#nullable disable
		private static (bool cancel, formSendMail form) CheckEventInvitationForward(IMail originalMail, IMail decodedMail, IWin32Window parentWindow)
		{
			#nullable restore
			// Only mails marked as iMIP by their headers are checked. The first part whose content
			// is also iMIP is processed against the mail's account, or the default local account.
			// Only the first iTIP item's matching stored EventItem leads to event forwarding.
			if (ImipProcessor.IsImipByHeader(decodedMail))
			{
				var iCalendarPart = ImipProcessor.FindImipPartsByHeader(decodedMail.MimeStructure).FirstOrDefault(ImipProcessor.IsImipByContent);

				if (iCalendarPart == null)
				{
					return (false, null);
				}

				MailAccount account = null;

				if (originalMail is MailItem mailItem)
				{
					account = mailItem.GetMailAccount();
				}

				account ??= Program.AccountManager.DefaultLocalAccount;

				var itipMessage = ImipProcessor.ProcessMessage(iCalendarPart, decodedMail, account).FirstOrDefault();

				var itipItem = itipMessage?.Items.FirstOrDefault();

				if (itipItem == null)
				{
					return (false, null);
				}

				if (itipItem.MatchingObject is EventItem calendarEventItem)
				{
					// forwardOnly is true, so when no forwardable event is resolved the caller
					// falls back to a normal forward.
					return CreateForwardFromEvent(parentWindow, calendarEventItem, true);
				}
			}

			return (false, null);
		}

		public static async Task<formSendMail> CreateForwardAsOriginalAsync(IMail mail)
		{
			// Forwarding as original keeps the subject unchanged with no forward prefix, keeps the
			// original's message format, always copies the attachments and loads the body with all
			// CSS and colours.
			var decodedMail = GetDecodedAndOriginalMails(ref mail);

			markOriginalAsRead(mail);

			var NewMail = new formSendMail(mail, SendResponseType.Forward, null, decodedMail);
			InsertTemplateRecipients(null, NewMail, SendResponseType.Forward);

			NewMail.textSubject.Text = mail.Envelope.Subject;

			NewMail.SetMessageFormat(getMessageFormatFromMail(new MailView(decodedMail)));

			await NewMail.AddAttachmentsAsync(decodedMail);

			// The same load routine is passed to AddUnsafeContentCheck and then run once directly.
			void LoadDocument() => NewMail.controlMessageEditor.LoadDocument(decodedMail, controlMessageEditor.CssAppendType.AllWithColor);
			NewMail.AddUnsafeContentCheck(decodedMail, LoadDocument);

			LoadDocument();

			// The dark-background check runs only after the document has been loaded.
			checkDarkBackground(NewMail);

			return NewMail;
		}
	}
}
