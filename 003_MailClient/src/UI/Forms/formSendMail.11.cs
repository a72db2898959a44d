/*
 * Validates and dispatches the compose window's Send command, and builds the envelope and MIME
 * parts for an outgoing message. Send runs a fixed chain of gates: body loaded, licence, schedule,
 * sending account, certificates, message format, subject, and encryption of the original. Only
 * then does it fetch the cleaned editor HTML and apply CheckDocumentSize and CheckInput.
 * DelayedSend and UpdateSendButtonText share the sendLaterSelectedOption and sendLaterExactTime
 * fields, which Send also reads and resets. The CreateEnvelope overloads all funnel into one
 * private method that takes addresses from a recipient info, an existing envelope, or the form
 * fields, in that order of priority.
 */
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.TaskDialog;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using MailClient.Protocols.Exchange;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.UI.Categories;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.UI.MassMail;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;
using TaskDialogButton = MailClient.Common.UI.TaskDialog.TaskDialogButton;
using CommonOperations = MailClient.UI.MassMail.CommonOperations;

namespace MailClient.UI.Forms
{
	public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
	{
		private bool CheckDocumentSize(string html, bool showUI)
		{
			// The comparison is >=, so a body whose length exactly equals MaxDocumentSize is also
			// rejected; showUI only controls whether the warning appears, never the result.
			if (html.Length >= MaxDocumentSize)
			{
				if (showUI)
				{
					MessageBox.Show(Resources.UI.Forms.EmailBodyLengthHasExceeded, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}
			else
			{
				return true;
			}
		}

		public void Send()
		{
			// If the editor has not finished loading, Send sets sendNeeded and runs a wait
			// operation, then returns without sending anything in this call.
			if (!htmlLoaded)
			{
				sendNeeded = true;
				Program.LongOperationService.InitOperation(Resources.UI.Forms.WaitingForTheMessageToBeLoaded, delegate ()
				{
					const int SleepTime = 100;
					var i = 0;
					// Polls every 100 ms until htmlLoaded is set or i reaches 5000. That is at
					// most 50 sleeps, about five seconds, with the elapsed milliseconds reported
					// as progress.
					while (!htmlLoaded && i < 5000)
					{
						i += SleepTime;
						Thread.Sleep(SleepTime);
						Program.LongOperationService.Manager.IncrementProgress(i);
					}
				});
				return;
			}

			if (sendAsMassMail)
			{
				if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.MassMail, true))
					return;
			}

			if (sendLaterSelectedOption != SendLaterOption.Cancel)
			{
				if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.SendLater, true))
					return;
			}

			// A scheduled time that has already passed blocks sending only for drafts. The
			// schedule is then reset to Cancel and the button text refreshed so the user can
			// choose again; non-draft originals fall through.
			if (sendLaterSelectedOption == SendLaterOption.ExactTime && sendLaterExactTime <= DateTime.UtcNow)
			{
				var originalMailItem = originalMail as MailItem;
				if (originalMailItem != null && originalMailItem.IsDraft)
				{
					MessageBox.Show(this, Resources.UI.Forms.SendLaterPassedWarning, Resources.UI.Forms.MessageWasNotSent, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					sendLaterExactTime = DateTime.MinValue;
					sendLaterSelectedOption = SendLaterOption.Cancel;
					menuItem_Send_SendNow.Visible = false;
					UpdateSendButtonText();
					return;
				}
			}
			var mailAccount = SelectedAccount;
			// Reaching the fallback account means no real sending account is selected. The message
			// text tells apart "no account can send at all" from "one can send but none is
			// selected".
			if (mailAccount == Program.AccountManager.FallbackMailAccount)
			{
				string message = Resources.UI.Forms.NoSendAccountSetup;
				if (Program.AccountManager.Accounts.OfType<MailAccount>().Where(a => a.CanSend).Any())
					message = Resources.UI.Forms.NoSendAccountSelected;
				
				MessageBox.Show(this, message,
					               Resources.UI.Forms.MessageWasNotSent, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}
			if (!mailAccount.CanSend)
			{
				MessageBox.Show(this, Resources.UI.Forms.CannotSendMailWithDeleted,
					Resources.UI.Forms.MessageWasNotSent, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}
			
			//wymuś załadowanie certyfikatów
			Program.LongOperationService.InitOperation(Resources.UI.Forms.CertificateLoading, () => { mailAccount.LoadCertificates(Programs.Client); });

			// For Exchange accounts, cloud attachments cannot go out as plain text. The format is
			// switched to HTML with Send itself handed to SetMessageFormat, and this call stops;
			// any re-run is left to that callback.
			if(mailAccount.Accounts.OfType<ExchangeAccount>().Any())
			{
				if (controlAttachments.Attachments.Any(a => a is CloudAttachment || a is ReceivedCloudAttachment) &&
					MessageFormat == MessageFormatType.PlainText)
				{
					SetMessageFormat(MessageFormatType.Html, Send);
					return;
				}
			}

			if (string.IsNullOrEmpty(textSubject.Text) && Program.Settings.NotifySubjectNotSetOnSend)
			{
				var warningDlg = new TaskDialog
				{
					WindowTitle = Resources.UI.Forms.SubjectNotSet,
					MainInstruction = Resources.UI.Forms.YouAreSendingAnEmailWithoutSubject,
					CommonButtons = TaskDialogCommonButtons.YesNo,
					DefaultButton = (int)DialogResult.Yes,
					VerificationFlagChecked = false,
					VerificationText = Resources.UI.Controls_base.DontAskMeAgain,
					MainIcon = MessageBoxIcon.Question
				};

				// Anything other than Yes, including closing the dialog, cancels the send. The
				// "don't ask again" checkbox is stored only when the user confirms.
				if (warningDlg.Show(this) != (int) DialogResult.Yes)
				{
					return;
				}

				Program.Settings.NotifySubjectNotSetOnSend = !warningDlg.VerificationFlagChecked;
			}

			if (originalMail != null)
			{
				if (sendResponseType == SendResponseType.ReplyMessage
					|| sendResponseType == SendResponseType.ForwardMessage)
				{
					string replyForward = sendResponseType == SendResponseType.ReplyMessage
						? Resources.UI.Forms.UnencryptedReply
						: Resources.UI.Forms.UnencryptedForward;

					// Stays null when no decoder is needed or the decoder comes back null. In that
					// case the first encryption prompt is skipped. The decoder is awaited
					// synchronously on this thread.
					bool? origEncrypted1 = null;
					if (DecoderFactory.IsDecoderNeeded(originalMail))
						origEncrypted1 =
							DecoderFactory.CreateDecoderAsync(originalMail, Program.SecurityManager).GetAwaiter().GetResult()?.Info
								.IsEncrypted;
					
					if (origEncrypted1 == true && !stripButton_Encrypt.Checked &&
					    MessageBox.Show(this, $"{replyForward} {Resources.UI.Forms.SendUnencrypted}",
						    Resources.UI.Forms.EncryptionWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) !=
					    DialogResult.Yes)
					{
						return;
					}
					
					// A second, independent check uses the stored Encrypted flag on the original
					// item, so an encrypted original is caught even when the decoder path gave no
					// answer.
					var originalMailItem = originalMail as MailItem;
					if (originalMailItem != null && (originalMailItem.Flags & MailFlags.Encrypted) != 0 &&
						!stripButton_Encrypt.Checked && MessageBox.Show(
							this, $"{replyForward} {Resources.UI.Forms.SendUnencrypted}",
							Resources.UI.Forms.EncryptionWarning, MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning) != DialogResult.Yes)
					{
						return;
					}
				}
			}

			try
			{
				// The remaining checks run inside the callback that receives the fully cleaned
				// editor HTML. An oversized body is rejected before the recipients are validated.
				controlMessageEditor.WebBrowser.GetCleanedInnerHtml(html =>
				{
					if (!CheckDocumentSize(html, true))
					{
						return;
					}

					if (!CheckInput())
					{
						return;
					}
				}, CefWebBrowserEx.HtmlCleanType.Full);
			}
			catch (OutOfMemoryException)
			{
				MessageBox.Show(Resources.UI.Forms.EmailBodyLengthHasExceeded, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
		}

		private void DelayedSend()
		{
			// Acts as a toggle: with any schedule active it clears it and hides Send Now;
			// otherwise it opens the date picker. The button text is refreshed in both cases.
			if (sendLaterSelectedOption != SendLaterOption.Cancel)
			{
				sendLaterExactTime = DateTime.MinValue;
				sendLaterSelectedOption = SendLaterOption.Cancel;
				menuItem_Send_SendNow.Visible = false;
			}
			else
			{
				if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.SendLater, true))
					return;

				using (var dlg = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.DelayedSend))
				{
					// Pre-fills the picker with the previous choice, converted from the stored UTC
					// to local time. DateTime.MinValue means nothing was chosen before.
					if(sendLaterExactTime!= DateTime.MinValue)
						dlg.SelectedDate = sendLaterExactTime.ToLocalTime();

					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						sendLaterExactTime = dlg.SelectedDate.ToUniversalTime();
						sendLaterSelectedOption = SendLaterOption.ExactTime;

						// The picker works in local time, but the stored value is UTC so it can be
						// compared with DateTime.UtcNow. A time already in the past is discarded
						// and the schedule returns to Cancel.
						if (sendLaterExactTime <= DateTime.UtcNow)
						{
							sendLaterExactTime = DateTime.MinValue;
							sendLaterSelectedOption = SendLaterOption.Cancel;
							menuItem_Send_SendNow.Visible = false;
						}
					}
				}
			}
			UpdateSendButtonText();
		}

		private void UpdateSendButtonText()
		{
			var mainText = Resources.Mail_base.SendButtonSendText;
			// Keeps the plain label so the macOS branch can tell whether any suffix was appended.
			var withoutListInfo = mainText;

			if (sendAsMassMail)
			{
				mainText += " " + Resources.Mail_base.SendButtonAsMassMail;
			}

			// Suffixes stack in order: mass-mail first, then the schedule. For example, mass mail
			// with an exact time gives the send text, the mass-mail text, then the formatted local
			// date and time, separated by spaces.
			if (sendLaterSelectedOption == SendLaterOption.ExactTime)
			{
				var dateTimeText = MailClient.Utils.DateTimeUtils.DateTimeToString2(sendLaterExactTime.ToLocalTime(), true);
				mainText += " " + string.Format(Resources.Mail_base.SendButtonSendLaterAtDateTime, dateTimeText);
			}

			if (sendLaterSelectedOption != SendLaterOption.ExactTime && sendLaterSelectedOption != SendLaterOption.Cancel)
			{
				mainText += " " + GetSendLaterText(sendLaterSelectedOption);
			}

			// On macOS the mnemonic is stripped only when the label is the bare send text with no
			// suffix added.
			if (OperatingSystem.IsMacOS() && mainText == withoutListInfo)
				mainText = mainText.RemoveMnemonic();

			stripButton_ActionButton.Text = mainText;
		}

		public static string GetSendLaterText(SendLaterOption option)
		{
			switch (option)
			{
				case SendLaterOption.Minute1:
					return Resources.Mail_base.SendButtonSendLaterIn1Minute;
				case SendLaterOption.Minute2:
					return Resources.Mail_base.SendButtonSendLaterIn2Minutes;
				case SendLaterOption.Minute3:
					return Resources.Mail_base.SendButtonSendLaterIn3Minutes;
				case SendLaterOption.Minute5:
					return Resources.Mail_base.SendButtonSendLaterIn5Minutes;
				case SendLaterOption.Minute10:
					return Resources.Mail_base.SendButtonSendLaterIn10Minutes;
				// Any other option, including Cancel and ExactTime, falls back to the ten-minute
				// text.
				default:
					return Resources.Mail_base.SendButtonSendLaterIn10Minutes;
			}
		}

		private bool HandleSendExceptions(Exception e)
		{
			// Unwraps nested TargetInvocationException layers down to the first exception that is
			// not one. Reflection-invoked send code therefore reports the real cause.
			Exception inner = e;
			while (inner.InnerException != null && inner is TargetInvocationException)
				inner = inner.InnerException;

			// Returns true only when a message was shown, so the caller knows the exception was
			// handled; false leaves it to the caller. A disposed form is not used as the dialog
			// owner.
			if (inner is IOException || inner is UnauthorizedAccessException)
			{
				MessageBox.Show(this.IsDisposed ? null : this, string.Format(Resources.UI.Forms.CouldnTProcessTheMessage, inner.Message),
					Resources.UI.Forms.CanTProcessMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return true;
			}

			if (inner is OperationException)
			{
				MessageBox.Show(this.IsDisposed ? null : this,
					string.Format(Resources.UI.Forms.CouldnTProcessTheMessageConsiderOtherAccount, inner.Message),
					Resources.UI.Forms.CanTProcessMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return true;
			}

			// Code 18 is SQLite's "string or blob too big" result. The limit shown comes from the
			// exception's SizeLimit data entry when it holds an int, otherwise from 1000000000.
			if (inner is Microsoft.Data.Sqlite.SqliteException { SqliteErrorCode: 18 } sqliteException)
			{
				var size = sqliteException.Data["SizeLimit"] is int i ? i : 1000000000;
				var sizeString = MailClient.Utils.Text.FormatHelpers.SizeToString(size);
				MessageBox.Show(this.IsDisposed ? null : this,
					string.Format(Resources.UI.Forms.MessageExceedsSqlLimit, sizeString),
					Resources.UI.Forms.CanTProcessMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return true;
			}

			return false;
		}

		private bool CheckInput()
		{
			const int SendAnywayButtonId = 100;
			const int CancelButtonId = 101;

			// To, CC and BCC are parsed in turn into the one reused recipients variable, and their
			// counts are summed. For example, 2 To, 0 CC and 1 BCC give 3, so the check passes.
			int totalRecipientsCount = 0;
			if (!MailAddressCollection.TryParseFromDisplay(textTo.GetTextWithExpandedDistributionLists(), out var recipients)
				&& !Program.Settings.IgnoreInvalidRecipientFormat)
			{
				//wrong format of email adesss, ask if user wants to continue
				var notification = new TaskDialog
				{
					MainIcon = MessageBoxIcon.Question,
					WindowTitle = Resources.UI.Forms.InvalidRecipientsFormat,
					MainInstruction = Resources.UI.Forms.InvalidToRecipientsFormat,
					Content = Resources.UI.Forms.DoYouWantToSendTheEmailAnyway,
					VerificationFlagChecked = false,
					VerificationText = Resources.UI.Controls_base.DontAskMeAgain,
					Buttons = new[]
					{
						new TaskDialogButton(SendAnywayButtonId, Resources.UI.Forms.Send),
						new TaskDialogButton(CancelButtonId, Resources.UI.Forms.Cancel)
					},
					DefaultButton = CancelButtonId
				};

				// Send Anyway continues to the next field, and with the checkbox ticked it sets
				// IgnoreInvalidRecipientFormat. Because every field reads that setting, the CC and
				// BCC prompts are then skipped too. Cancel focuses the field; any other result
				// also aborts.
				switch (notification.Show(this))
				{
					case SendAnywayButtonId:
						if (notification.VerificationFlagChecked)
						{
							Program.Settings.IgnoreInvalidRecipientFormat = true;
						}

						break;
					case CancelButtonId:
						textTo.Focus();
						return false;
					default:
						return false;
				}
			}

			totalRecipientsCount += recipients.Count;

			if (!MailAddressCollection.TryParseFromDisplay(textCC.GetTextWithExpandedDistributionLists(), out recipients)
				&& !Program.Settings.IgnoreInvalidRecipientFormat)
			{
				//wrong format of email adesss, ask if user wants to continue
				var notification = new TaskDialog
				{
					MainIcon = MessageBoxIcon.Question,
					WindowTitle = Resources.UI.Forms.InvalidRecipientsFormat,
					MainInstruction = Resources.UI.Forms.InvalidCcRecipientsFormat,
					Content = Resources.UI.Forms.DoYouWantToSendTheEmailAnyway,
					VerificationFlagChecked = false,
					VerificationText = Resources.UI.Controls_base.DontAskMeAgain,
					Buttons = new[]
					{
						new TaskDialogButton(SendAnywayButtonId, Resources.UI.Forms.Send),
						new TaskDialogButton(CancelButtonId, Resources.UI.Forms.Cancel)
					},
					DefaultButton = CancelButtonId
				};

				switch (notification.Show(this))
				{
					case SendAnywayButtonId:
						if (notification.VerificationFlagChecked)
						{
							Program.Settings.IgnoreInvalidRecipientFormat = true;
						}

						break;
					case CancelButtonId:
						textCC.Focus();
						return false;
					default:
						return false;
				}
			}
			// Counts are added even after the user chose to send despite a parse failure.
			totalRecipientsCount += recipients.Count;

			if (!MailAddressCollection.TryParseFromDisplay(textBCC.GetTextWithExpandedDistributionLists(), out recipients) 
				&& !Program.Settings.IgnoreInvalidRecipientFormat)
			{
				//wrong format of email adesss, ask if user wants to continue
				var notification = new TaskDialog
				{
					MainIcon = MessageBoxIcon.Question,
					WindowTitle = Resources.UI.Forms.InvalidRecipientsFormat,
					MainInstruction = Resources.UI.Forms.InvalidBccRecipientsFormat,
					Content = Resources.UI.Forms.DoYouWantToSendTheEmailAnyway,
					VerificationFlagChecked = false,
					VerificationText = Resources.UI.Controls_base.DontAskMeAgain,
					Buttons = new[]
					{
						new TaskDialogButton(SendAnywayButtonId, Resources.UI.Forms.Send),
						new TaskDialogButton(CancelButtonId, Resources.UI.Forms.Cancel)
					},
					DefaultButton = CancelButtonId
				};

				switch (notification.Show(this))
				{
					case SendAnywayButtonId:
						if (notification.VerificationFlagChecked)
						{
							Program.Settings.IgnoreInvalidRecipientFormat = true;
						}

						break;
					case CancelButtonId:
						textBCC.Focus();
						return false;
					default:
						return false;
				}
			}

			totalRecipientsCount += recipients.Count;

			// Reached only when no field was cancelled; an all-empty or unparsable set of
			// recipients still stops the send here.
			if (totalRecipientsCount == 0)
			{
				MessageBox.Show(this, Resources.UI.Forms.NoValidRecepients, Resources.UI.Forms.MessageWasNotSent,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// The public overloads differ only in which inputs they supply to the private
		/// four-argument CreateEnvelope; none of them passes a mass-mail recipient.
		/// </summary>
		public IMailEnvelope CreateEnvelope(MailRecipientInfo recipientInfo)
		{
			return CreateEnvelope(recipientInfo, null, false, null);
		}
		public IMailEnvelope CreateEnvelope(MailRecipientInfo recipientInfo, IMailEnvelope envelope)
		{
			return CreateEnvelope(recipientInfo, envelope, false, null);
		}

		public IMailEnvelope CreateEnvelope(bool replaceVariables = false)
		{
			return CreateEnvelope(null, null, replaceVariables, null);
		}

		//is used only for mass mail envelope creation
		private IMailEnvelope CreateEnvelope(MassMailRecipient recipient, bool replaceVariables)
		{
			// Builds a single-recipient envelope for one mass-mail contact: that address alone in
			// To, empty CC and BCC, and the selected sender and From. A missing address becomes
			// MailAddress.Invalid.
			if (recipient == null)
				return CreateEnvelope(null, null, replaceVariables, null);
			var addressTuple = SelectedAddressTuple;
			return CreateEnvelope(new MailRecipientInfo(
				new MailAddressCollection(recipient.MailAddress ?? MailAddress.Invalid), new MailAddressCollection(), new MailAddressCollection(),
				addressTuple.Sender ?? MailAddress.Invalid, addressTuple.From ?? MailAddress.Invalid), null, replaceVariables, recipient);
		}

		private IMailEnvelope CreateEnvelope(MailRecipientInfo recipientInfo, IMailEnvelope envelope, bool replaceVariables, MassMailRecipient recipient)
		{
			//this is in the middle of destruction - return dummy envelope
			if (IsDisposed)
				return new MailEnvelope(new MailHeaderDictionary());

			MailAddressCollection to, cc, bcc;
			MailAddress realSender, realFrom, replyTo;
			// Source priority: explicit recipientInfo first, then an existing envelope, then the
			// form's address fields. Reply-To still comes from the form unless the envelope is
			// used.
			if (recipientInfo == null)
			{
				if (envelope != null)
				{
					to = envelope.To;
					cc = envelope.CC;
					bcc = envelope.Bcc;
					realSender = envelope.Sender;
					realFrom = envelope.From;
					replyTo = envelope.ReplyTo;
				}
				else
				{
					to = MailAddressCollection.FromDisplay(textTo.GetTextWithExpandedDistributionLists());
					cc = MailAddressCollection.FromDisplay(textCC.GetTextWithExpandedDistributionLists());
					bcc = MailAddressCollection.FromDisplay(textBCC.GetTextWithExpandedDistributionLists());
					var addressTuple = SelectedAddressTuple;
					realSender = addressTuple.Sender ?? MailAddress.Invalid;
					realFrom = addressTuple.From ?? MailAddress.Invalid;
					replyTo = SelectedReplyToAddress ?? realFrom;
				}
			}
			else
			{
				to = recipientInfo.To;
				cc = recipientInfo.Cc;
				bcc = recipientInfo.Bcc;
				realSender = recipientInfo.Sender;
				realFrom = recipientInfo.From;
				replyTo = SelectedReplyToAddress ?? realFrom;
			}

			var subject = envelope != null ? envelope.Subject : textSubject.Text;

			// Variables in the subject are filled per recipient from the mass-mail contact when
			// one is given; with no recipient, the contact passed is null.
			if (replaceVariables)
				subject = CommonOperations.ReplaceVariables(
					subject,
					false,
					recipient?.Contact,
					PlatformVariableContainer.Current);

			var date = CalculateSendingTime(false);
			// An existing envelope keeps its original date. Otherwise the computed sending time is
			// used, and DateTime.MinValue from CalculateSendingTime falls back to the current
			// local time.
			var originationDate = envelope != null
				? envelope.OriginationDate 
				: (date != DateTime.MinValue ? date : DateTime.Now);

			// For a fresh envelope, In-Reply-To holds only the last reply reference and References
			// holds the full list. For example, references A, B, C give In-Reply-To C and
			// References A, B, C. A new message ID is derived from the sender.
			return new MailEnvelope(
				originationDate,
				subject,
				realFrom,
				realSender,
				replyTo,
				to,
				cc,
				bcc,
				envelope != null
					? envelope.InReplyTo
					: (replyReferences == null || replyReferences.Count == 0
						? new MessageIdCollection()
						: new MessageIdCollection(replyReferences.Last())),
				envelope != null
					? envelope.References
					: (replyReferences ?? new MessageIdCollection()),
				envelope != null ? envelope.MessageId : new MessageId(realSender),
				envelope?.Importance ?? (menuItem_Important_Low.Checked
					? MailImportance.Low
					: menuItem_Important_High.Checked
						? MailImportance.High
						: MailImportance.Normal)
			);
		}
		
		private MailParts CreateMailParts(string innerHtml, bool failSafe, bool draft, List<IMimePart> embeddedParts, List<IMimePart> attachedParts, List<IMimePart> alternativeParts, List<CloudAttachment> cloudAttachments, MassMailRecipient variableReplaceObject = null)
		{
			// Uses the form's current MessageFormat. On an oversized body it shows the error and
			// returns null, so callers must handle a null result.
			try
			{
				return MailClient.UI.Mail.Composing.Utils.CreateMailParts(innerHtml, MessageFormat, failSafe, draft, embeddedParts, attachedParts, alternativeParts, cloudAttachments, variableReplaceObject, PlatformVariableContainer.Current);
			}
			catch (MailBodyExceeededException)
			{
				MessageBox.Show(Resources.UI.Forms.EmailBodyLengthHasExceeded, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}
		}

		private void CreateMailPhase1GUI(bool failSafe, bool draft, CreateMailCallback callback, bool sign = false, bool encrypt = false, SigningEncryptionPreset preset = default)
		{
			// The cast on null selects the overload that takes a mass-mail recipient list; passing
			// no list and false makes it a normal single-message build.
			CreateMailPhase1GUI(failSafe, draft, (List<MassMailRecipient>)null, false, callback, sign, encrypt, preset);
		}
	}
}
