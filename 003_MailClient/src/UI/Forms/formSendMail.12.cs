/*
 * Turns the compose window's content into outgoing or draft mail items in two phases. Phase 1
 * collects attachments and waits for pending cloud uploads when sending. It builds one envelope,
 * or one per distinct mass-mail recipient, then asynchronously takes the cleaned editor HTML
 * through a rewriter handler chain. From that it builds MIME parts and MailItems with flags,
 * headers, conversation id and classification, and hands them to the callback. The callback
 * receives null when the user declines or part creation fails. Phase 2 passes each phase-1 item
 * through the signing/encryption compose process, and two properties expose the sign and encrypt
 * toolbar states of a possibly disposed form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.Mail;
using MailClient.Attachments;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Forms;
using MailClient.HtmlOperations;
using MailClient.Interop;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Protocols.Exchange;
using MailClient.Resources.UI;
using MailClient.Schedule.Imip;
using MailClient.Security;
using MailClient.Security.CertificateStorage;
using MailClient.Settings;
using MailClient.Settings.Client;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Attachments;
using MailClient.Storage.Data;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query.TextConversion;
using MailClient.Streams;
using MailClient.UI.Attachments;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Mail.Composing;
using MailClient.UI.Signature;
using MailClient.Utils;
using CloudAttachment = MailClient.Mail.CloudAttachment;
using MessageBox = MailClient.Common.UI.MessageBox;
using SentSharedLink = MailClient.Attachments.CloudAttachment.SentSharedLink;

namespace MailClient.UI.Forms
{
	public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
	{
		private void CreateMailPhase1GUI(bool failSafe, bool draft, List<MassMailRecipient> massMailRecipients, bool replaceVariables, CreateMailCallback callback, bool sign, bool encrypt, SigningEncryptionPreset preset)
		{
			// The view is only built when both the original and its decoded form exist; it is
			// later handed to the image embedding handler, which otherwise receives null.
			if (originalMail != null && decodedMail != null)
			{
				originalMailView = new MailView(decodedMail, null);
			}
			List<CreateMailPhase1Data> mailPhase1Data = new List<CreateMailPhase1Data>();
			List<IMimePart> attachedParts = new List<IMimePart>();
			List<IMimePart> embeddedParts = new List<IMimePart>();
			List<IMimePart> alternativeParts = new List<IMimePart>();
			List<CloudAttachment> cloudAttachments = new List<CloudAttachment>();
			List<ReceivedCloudAttachment> receivedCloudAttachments = new List<ReceivedCloudAttachment>();
			// Categories are copied now, because the items are built later inside the HTML
			// callback.
			List<string> categories = categoriesContainer.CategoryNames.ToList();
			try
			{
				// Only a forward of an iMIP invitation carries the original calendar parts, which
				// are added as alternative parts. A malformed structure raises FormatException,
				// which is reported but does not stop mail creation.
				if (originalMail != null && sendResponseType == SendResponseType.Forward && ImipProcessor.IsImipByHeader(originalMail))
				{
					alternativeParts.AddRange(findImipParts(originalMail.MimeStructure));
				}
			}
			catch (FormatException e)
			{
				// failSafe suppresses every dialog in this method. SafeInvoke is used because the
				// HTML callback and this path may not run on the UI thread.
				if (!failSafe)
				{
					MailClient.Common.UI.Marshalling.SafeInvoke(this, () =>
					{
						MessageBox.Show(string.Format(Controls_base.FollowingProblemOccurredWhenProcessing, e.Message), Controls_base.ImipError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					});
				}
			}

			// Only attachments with a pending cloud upload have an UpdateTask; their tasks are
			// gathered so sending can wait on them.
			List<Task> uploadTasks = controlAttachments.Attachments.ToList()
				.Where(a => a.UpdateTask != null)
				.Select(a => a.UpdateTask)
				.Cast<Task>()
				.ToList();
			// Drafts never wait for uploads. Sends block inside a long operation until every
			// upload finishes, and cancelling that operation cancels the uploads' token source and
			// resets it.
			if (!draft && uploadTasks.Any())
			{
				Program.LongOperationService.InitOperation(Controls_base.CloudAttachmentsUploadWaitBeforeMailSend, (CancellationToken ct) =>
				{
					if (controlAttachments.CloudAttachmentUpdateCancellationTokenSource != null)
					{
						ct.Register(() =>
						{
							controlAttachments.CloudAttachmentUpdateCancellationTokenSource.Cancel();
							controlAttachments.ResetUpdateCancellationToken();
						});
					}
					// Blocking on GetResult rethrows a faulted upload's exception out of the long
					// operation.
					Task.WhenAll(uploadTasks).ConfigureAwait(false).GetAwaiter().GetResult();
				});
			}

			foreach (Attachment attachment in controlAttachments.Attachments)
			{
				// Key attachments are left out only when signing or encrypting with a preset that
				// includes certificates. For example, sign=true with IncludeCertificates=false
				// still attaches them.
				bool includeCertificates = preset != null && preset.IncludeCertificates;
				bool isKeyAttachment = keyAttachments.Any(c => c == attachment);
				if ((sign || encrypt) && includeCertificates && isKeyAttachment)
				{
					continue;
				}

				if (attachment is MimePartAttachment mimePartAttachment)
				{
					TempAttachmentData tempData;
					// An attachment with a temp file is rebuilt from that file with the original
					// media type and renamed to RawFileName; otherwise its existing MIME part is
					// reused.
					if (TempAttachmentTable.TryGetValue(mimePartAttachment, out tempData))
					{
						SharedFileInputStream stream = new SharedFileInputStream(tempData.TempFileName);
						MailComposer.MimePart mimePart = (MailComposer.MimePart)mimePartAttachment.MimePart;
						MailComposer.MimePart mimePart2 = (MailComposer.MimePart)((MimePartAttachment)BaseCommonOperations.CreateAttachmentFromStream(stream, mimePartAttachment.FileName, mimePart.MediaType)).MimePart;
						mimePart2.Name = attachment.RawFileName;
						attachedParts.Add(mimePart2);
					}
					else
					{
						attachedParts.Add(mimePartAttachment.MimePart);
					}
				}
				else if (attachment is CloudAttachment cloudAttachment)
				{
					cloudAttachments.Add(cloudAttachment);
				}
				else if (attachment is ReceivedCloudAttachment receivedCloudAttachment)
				{
					receivedCloudAttachments.Add(receivedCloudAttachment);
				}
				else
				{
					// Any attachment type other than the three handled here aborts mail creation.
					throw new NotSupportedException();
				}
			}

			MailAddressCollection mentions = new MailAddressCollection(textTo.GetMentions().Select(ca => ca.Address).ToList());

			Dictionary<IMailEnvelope, MassMailRecipient> envelopes = new Dictionary<IMailEnvelope, MassMailRecipient>();
			// Without mass-mail recipients there is exactly one envelope, keyed to a null
			// recipient.
			if (massMailRecipients == null)
			{
				envelopes.Add(CreateEnvelope(replaceVariables), null);
			}
			else
			{
				Dictionary<string, MassMailRecipient> recipientsByAddress = new Dictionary<string, MassMailRecipient>(massMailRecipients.Count);
				foreach (MassMailRecipient recipient in massMailRecipients)
				{
					if (recipient.MailAddress != null && !recipientsByAddress.ContainsKey(recipient.MailAddress.Address))
					{
						recipientsByAddress.Add(recipient.MailAddress.Address, recipient);
					}
				}
				foreach (MassMailRecipient recipient in recipientsByAddress.Values)
				{
					envelopes.Add(CreateEnvelope(recipient, replaceVariables), recipient);
				}
			}

			// Edit time is refreshed here because totalEditTime is copied into each MailItem
			// inside the callback.
			updateTotalEditTime();

			// Everything below runs in the callback once the browser returns fully cleaned HTML;
			// the lists built above are captured and filled further by the handlers.
			controlMessageEditor.WebBrowser.GetCleanedDocumentHtml(innerHtml =>
			{
				using (HtmlRewriter rewriter = new HtmlRewriter(innerHtml))
				{
					RemoveSpellcheckAttributeRewriterHandler spellcheckHandler = new RemoveSpellcheckAttributeRewriterHandler();
					HtmlImageEmbeddingRewriterHandler imageEmbeddingHandler = new HtmlImageEmbeddingRewriterHandler(Program.Settings.ResizeLargeImages, originalMailView, embeddedParts);
					// When the embedding handler meets a content id listed in
					// additionalEmbeddedParts, that stored part is embedded as well.
					if (additionalEmbeddedParts != null)
					{
						imageEmbeddingHandler.CidFound += (s, e) =>
						{
							IMimePart embeddedPart;
							if (additionalEmbeddedParts.TryGetValue(e.ContentId, out embeddedPart))
							{
								embeddedParts.Add(embeddedPart);
							}
						};
					}
					imageEmbeddingHandler.ErrorOccurred += (sender, e) =>
					{
						if (failSafe)
						{
							return;
						}
						MailClient.Common.UI.Marshalling.SafeInvoke(this, () =>
						{
							if (string.IsNullOrEmpty(e.FilePath))
							{
								MessageBox.Show(string.Format("{0}\r\n{1}", MailClient.Resources.UI.Forms.ErrorAddingAttachmentTitle, e.Exception.Message), MailClient.Resources.UI.Forms.ErrorAddingAttachmentTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								return;
							}
							MessageBox.Show(string.Format(MailClient.Resources.UI.Forms.ErrorAddingAttachmentText, e.FilePath, e.Exception.Message), MailClient.Resources.UI.Forms.ErrorAddingAttachmentTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						});
					};

					// Handlers run in the order added. A send uses signature tags, placeholder
					// check, cloud links if any, spellcheck removal, unset mentions, unset emojis,
					// then image embedding. A draft uses only spellcheck removal and image
					// embedding.
					List<MailClient.HtmlOperations.IHtmlRewriterHandler> handlers = new List<MailClient.HtmlOperations.IHtmlRewriterHandler>();
					PlaceholderCheckRewriterHandler placeholderCheckHandler = null;
					if (!draft)
					{
						handlers.Add(new HtmlSignatureTagRewriterHandler());
						placeholderCheckHandler = new PlaceholderCheckRewriterHandler();
						handlers.Add(placeholderCheckHandler);
					}
					// This stays null for drafts, so drafts never receive Document-Reference
					// headers.
					List<SentSharedLink> cloudAttachmentLinks = null;
					if (!draft)
					{
						MailClient.HtmlOperations.IHtmlRewriterHandler cloudAttachmentHandler = GetCloudAttachmentRewriterHandler(cloudAttachments, receivedCloudAttachments, out cloudAttachmentLinks);
						if (cloudAttachmentHandler != null)
						{
							handlers.Add(cloudAttachmentHandler);
						}
					}
					handlers.Add(spellcheckHandler);
					if (!draft)
					{
						handlers.Add(new RemoveUnsetMentionsRewriterHandler());
						handlers.Add(new RemoveUnsetEmojisRewriterHandler());
					}
					handlers.Add(imageEmbeddingHandler);
					rewriter.Rewrite(handlers.ToArray());
					string html = rewriter.GetRewrittenHtml();

					// If placeholders remain and the user answers anything but Yes, creation is
					// abandoned with a null result.
					if (placeholderCheckHandler != null && placeholderCheckHandler.PlaceholderCount > 0 && MessageBox.Show(this, MailClient.Resources.UI.Forms.PlaceholdersDetectedDescription, MailClient.Resources.UI.Forms.PlaceholdersDetected, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						callback(null);
						return;
					}

					Dictionary<IMailEnvelope, MailParts> partsByEnvelope = new Dictionary<IMailEnvelope, MailParts>();
					// Without variable replacement one MailParts instance is shared by all
					// envelopes. With replacement, parts are built per envelope, using a recipient
					// made from the From address for the single-envelope case. Any null result
					// aborts the whole batch.
					if (!replaceVariables)
					{
						MailParts sharedParts = CreateMailParts(html, failSafe, draft, embeddedParts, attachedParts, alternativeParts, cloudAttachments, null);
						if (sharedParts == null)
						{
							callback(null);
							return;
						}
						foreach (KeyValuePair<IMailEnvelope, MassMailRecipient> envelope in envelopes)
						{
							partsByEnvelope.Add(envelope.Key, sharedParts);
						}
					}
					else
					{
						foreach (KeyValuePair<IMailEnvelope, MassMailRecipient> envelope in envelopes)
						{
							MailParts recipientParts = CreateMailParts(html, failSafe, draft, embeddedParts, attachedParts, alternativeParts, cloudAttachments, envelope.Value ?? new MassMailRecipient((ContactItem)null, envelope.Key.From));
							if (recipientParts == null)
							{
								callback(null);
								return;
							}
							partsByEnvelope.Add(envelope.Key, recipientParts);
						}
					}

					// The original's conversation is kept only when its base subject equals the
					// first envelope's. A missing id gets a fresh GUID, and a non-default kind is
					// re-wrapped as Default with the same id.
					ConversationId conversationId = null;
					MailItem originalMailItem = originalMail as MailItem;
					if (originalMailItem != null && partsByEnvelope.Any() && new StructuredSubject(originalMailItem.Envelope.Subject).BaseSubject == new StructuredSubject(partsByEnvelope.Keys.First().Subject).BaseSubject)
					{
						conversationId = originalMailItem.DataObject.ConversationId;
					}
					if (conversationId == null || conversationId.Id == null)
					{
						conversationId = new ConversationId(Guid.NewGuid().ToString(), ConversationKind.Default);
					}
					else if (conversationId.Kind != ConversationKind.Default)
					{
						conversationId = new ConversationId(conversationId.Id, ConversationKind.Default);
					}

					MailClassification classification = MailClassification.None;
					// An explicit classification wins except on Google accounts. Otherwise the
					// original's classification is kept only for new, draft and resent mail, so
					// replies and forwards fall back to None.
					if (Classification != MailClassification.None && !AccountUtils.IsGoogle(SelectedAccount))
					{
						classification = Classification;
					}
					else
					{
						bool keepOriginalClassification = sendResponseType == SendResponseType.None || sendResponseType == SendResponseType.Draft || sendResponseType == SendResponseType.Resend;
						if (keepOriginalClassification && originalMailItem != null)
						{
							classification = originalMailItem.Classification;
						}
					}

					foreach (KeyValuePair<IMailEnvelope, MailParts> item in partsByEnvelope)
					{
						IMailEnvelope envelope = item.Key;
						// Each envelope gets its own MailItem, timestamped now in UTC, with the
						// send time from CalculateSendingTime.
						MailItem mailItem = new MailItem(new MailComposer(envelope, item.Value.mainMailPart), SelectedAccount, DateTime.UtcNow, totalOperationsPerformed, totalEditTime, CalculateSendingTime(draft), null, null, categories, classification);
						mailItem.Flags |= MailFlags.Seen;
						if (draft)
						{
							mailItem.Flags |= MailFlags.Draft;
						}
						// HasAttachment reflects MIME attachments only; cloud attachments alone
						// leave it cleared.
						if (attachedParts.Count > 0)
						{
							mailItem.Flags |= MailFlags.HasAttachment;
						}
						else
						{
							mailItem.Flags &= ~MailFlags.HasAttachment;
						}
						if (stripButton_Flag.Checked)
						{
							mailItem.Flags |= MailFlags.Flagged;
						}
						if (menuItem_Main_Message_ReadReceipt.Checked)
						{
							mailItem.Headers["Disposition-Notification-To"] = SelectedAddress.ToEncodedString();
						}
						if (menuItem_Main_Message_DeliveryReceipt.Checked)
						{
							mailItem.Flags |= MailFlags.DeliveryReceiptRequested;
						}
						mailItem.Headers["To"] = envelope.To.ToEncodedString();
						if (envelope.CC.Count > 0)
						{
							mailItem.Headers["Cc"] = envelope.CC.ToEncodedString();
						}
						mailItem.Headers["User-Agent"] = BrandingUtils.UserAgent;
						// Mention addresses are stored only on drafts and stripped from sent mail.
						if (draft && mentions.Count > 0)
						{
							mailItem.Headers["X-Mentions-To"] = mentions.ToEncodedString();
						}
						else
						{
							mailItem.Headers.Remove("X-Mentions-To");
						}
						if (menuItem_WatchForReply_NotifyWhenReplied.Checked)
						{
							mailItem.NotifyWhenReplied = DateTime.MinValue;
						}
						if (menuItem_WatchForReply_NotifyWhenNotReplied.Checked)
						{
							// The checked sub-item's Tag selects the reminder delay, resolved
							// against SendAfter. A checked parent with no checked time throws.
							ToolStripMenuItem selectedTime = menuItem_WatchForReply_NotifyWhenNotReplied.DropDownItems.OfType<ToolStripMenuItem>().FirstOrDefault(t => t.Checked);
							if (selectedTime == null)
							{
								throw new ArgumentException("Reminder checked but time not set");
							}
							mailItem.NotifyWhenNotReplied = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(selectedTime.Tag, mailItem.SendAfter);
						}
						// The iMIP forward reference has three sources, in this order: the
						// forwarded invitation's unique id, the headers of a draft being reopened,
						// then the stored forwarded event id.
						if (sendResponseType == SendResponseType.Forward && originalMailItem != null && originalMailItem.Flags.HasFlag(MailFlags.Invitation) && originalMailItem.DataObject.UniqueId != null)
						{
							mailItem.Headers["X-Em-ImipForward"] = originalMailItem.DataObject.UniqueId.ToString();
						}
						else if (sendResponseType == SendResponseType.Draft && originalMailItem != null && originalMailItem.Headers.ContainsKey("X-Em-ImipForward"))
						{
							mailItem.Headers["X-Em-ImipForward"] = originalMailItem.Headers["X-Em-ImipForward"];
							mailItem.Headers["X-Em-ImipForwardRecurrenceId"] = originalMailItem.Headers["X-Em-ImipForwardRecurrenceId"];
						}
						else if (forwardedEventUniqueId != null)
						{
							mailItem.Headers["X-Em-ImipForward"] = forwardedEventUniqueId;
							if (forwardedEventRecurrenceId != null)
							{
								mailItem.Headers["X-Em-ImipForwardRecurrenceId"] = forwardedEventRecurrenceId;
							}
						}
						if (forwardReference != null)
						{
							mailItem.Headers["X-Forwarded-Message-ID"] = forwardReference.ToString();
						}
						mailItem.Flags |= MailFlags.LocallyComposed;
						if (!draft)
						{
							mailItem.Flags |= MailFlags.Outgoing;
						}
						if (!draft && !SelectedAccount.MailConfiguration.SaveToSent)
						{
							mailItem.Flags |= MailFlags.DeleteAfterSend;
						}
						// A new mass mail gives each recipient's item its own fresh conversation,
						// so the copies are not threaded together.
						if (originalMailItem == null && massMailRecipients != null)
						{
							conversationId = new ConversationId(Guid.NewGuid().ToString(), ConversationKind.Default);
						}
						mailItem.DataObject.ConversationId = conversationId;
						// One Document-Reference header is added per shared link, and only when
						// the mail is not encrypted.
						if (!encrypt && cloudAttachmentLinks != null)
						{
							foreach (SentSharedLink link in cloudAttachmentLinks)
							{
								mailItem.Headers.Add("Document-Reference", link.ToMailHeaderValue());
							}
						}
						// Unclassified mail on non-Google accounts is passed to the first folder
						// account flagged Exchange that is either not an ExchangeAccount or not a
						// personal EWS account, and that has a classifications repository.
						if (mailItem.Classification == MailClassification.None && !AccountUtils.IsGoogle(SelectedAccount))
						{
							IAccountWithFolder classifyingAccount = SelectedAccount.Accounts.OfType<IAccountWithFolder>().FirstOrDefault(a =>
							{
								if (a.AccountType.HasFlag(AccountType.Exchange))
								{
									ExchangeAccount exchangeAccount = a as ExchangeAccount;
									if (exchangeAccount == null || exchangeAccount.ExchangeAccountType != ExchangeAccount.EwsAccountType.Personal)
									{
										return a.ItemRepositories.MailClassificationsRepository != null;
									}
								}
								return false;
							});
							if (classifyingAccount != null)
							{
								classifyingAccount.ItemRepositories.MailRepository?.Classify([mailItem.DataObject]);
							}
						}
						// Each item is paired with its main MIME part, which phase 2 needs as
						// content for signing and encryption.
						mailPhase1Data.Add(new CreateMailPhase1Data(mailItem, item.Value.mainMailPart));
					}
					callback(mailPhase1Data);
				}
			}, CefWebBrowserEx.HtmlCleanType.Full);
		}

		/// <summary>
		/// With no sent or received cloud attachments and no forced rewrite, this returns null and
		/// an empty link list. Otherwise it creates a link per sent attachment, using the provider
		/// name or "Cloud" when the provider is unknown, then appends received links unchanged.
		/// </summary>
		private MailClient.HtmlOperations.IHtmlRewriterHandler GetCloudAttachmentRewriterHandler(List<CloudAttachment> cloudAttachments, List<ReceivedCloudAttachment> receivedCloudAttachments, out List<SentSharedLink> cloudAttachmentLinks)
		{
			if (!cloudAttachments.Any<CloudAttachment>() && !receivedCloudAttachments.Any<ReceivedCloudAttachment>() && !this.cloudAttachmentsForceRewrite)
			{
				cloudAttachmentLinks = new List<SentSharedLink>();
				return null;
			}
			List<SentSharedLink> list = (from a in cloudAttachments
			select a.SharedLink into c
			select new SentSharedLink(Program.CloudStorageManager.GetCloudStorageProviderForConfigurationUid(c.ConfigurationUid)?.ProviderName ?? "Cloud", c.Filename, c.Link, c.ExpirationDate, c.PasswordProtected)).ToList<SentSharedLink>();
			list.AddRange(from s in receivedCloudAttachments
			select s.SharedLink);
			cloudAttachmentLinks = list;
			return new HtmlCloudAttachmentsRewriterHandler(list);
		}

		/// <summary>
		/// Performs phase 2 for one phase-1 item, using the signing/encryption preset of the
		/// currently selected sender address.
		/// </summary>
		private IEnumerable<MailItem> CreateMailPhase2Background(bool failSafe, bool draft, CreateMailPhase1Data mailData, bool sign, bool encrypt)
		{
			SigningEncryptionPreset signingEncryptionPreset = this.SelectedAccount.GetSigningEncryptionPreset(this.SelectedAddress.Address, Program.Settings);
			IEnumerable<MailItem> result;
			// The lock keeps certificate status changes out while composing. With no compose
			// process set, this returns an empty array rather than the unsigned item.
			lock (this.encryptionCertificatesStatus)
			{
				BaseCryptoComposeProcess baseCryptoComposeProcess = this.signingEncryptionComposeProcess;
				result = ((baseCryptoComposeProcess != null) ? baseCryptoComposeProcess.ComposeEncryptedSignedMailItems(mailData.Mail, mailData.Content, failSafe, draft, sign, encrypt, this.PgpFormat, signingEncryptionPreset, this.encryptionCertificatesStatus) : new MailItem[0]);
			}
			return result;
		}

		/// <summary>
		/// Reads as false and ignores writes once the form is disposed, so background callers never
		/// touch disposed toolbar buttons.
		/// </summary>
		public bool EncryptButtonChecked
		{
			get
			{
				return !base.IsDisposed && this.stripButton_Encrypt.Checked;
			}
			set
			{
				if (!base.IsDisposed)
				{
					this.stripButton_Encrypt.Checked = value;
				}
			}
		}

		/// <summary>
		/// Same disposal guard as EncryptButtonChecked, applied to the sign button.
		/// </summary>
		public bool SignButtonChecked
		{
			get
			{
				return !base.IsDisposed && this.stripButton_Sign.Checked;
			}
			set
			{
				if (!base.IsDisposed)
				{
					this.stripButton_Sign.Checked = value;
				}
			}
		}
	}
}
