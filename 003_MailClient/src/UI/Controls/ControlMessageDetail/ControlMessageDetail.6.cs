using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Unicode;
using System.Web;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Mail;
using static MailClient.Mail.MailComposer;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.Utils;
using MailClient.Utils.Text;
using MailClient.Widget;
using Microsoft.Extensions.DependencyInjection;
using MessageBox = MailClient.Common.UI.MessageBox;

#pragma warning disable CS0067 // library
#pragma warning disable CA2214 // library

namespace MailClient.UI.Controls.ControlMessageDetail
{
	public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
	{
		private void webBrowser_BeforeResourceLoad(object? sender, ResourceLoadEventArgs e)
		{
			// An empty frame url means the request has no referrer. This happens for the "data:"
			// requests made when a page reloads.
			string? referrerFrameUrl = e.Frame.Url;

			// bugfix: Cef references still the first loaded HTML message even if subsequently loaded another HTML message (this may also reload the page)
			// reload the page triggers "data:" request which has no referrer, thus we cache the last request as the current referrer
			// ** this works if last url containing message id is previous to all "data:" requests. **
			if (string.IsNullOrEmpty(referrerFrameUrl))
			{
				// A dummy_read url carries the message id. Caching it lets later requests without
				// a referrer resolve to this same message.
				if (e.Request.Url.ToLower().StartsWith("msg://dummy_read/"))
				{
					loadingFrameUrl = e.Request.Url;
				}
				else if (!string.IsNullOrEmpty(loadingFrameUrl))
				{
					referrerFrameUrl = loadingFrameUrl;
				}
			}

			// determines whether the content type is recognized by msg protocol and returns calculated absolute url
			var absoluteUri = InternetProtocol.MsgProtocol.CreateAbsoluteUrl(referrerFrameUrl, e.Request.Url);

			// unknown scheme, cancel request
			if (absoluteUri == null)
			{
				e.Action = Xilium.CefGlue.CefReturnValue.Cancel;
				return;
			}

			// Stays null when there is no referrer or the id is not shown in this pane. Every
			// per-message rule below is then skipped, so only the scheme checks and the trusted
			// domain check apply.
			MailDisplayInfo? message = null;
			if (!string.IsNullOrEmpty(referrerFrameUrl))
			{
				string referrerMessageId = getMessageIdFromUrl(referrerFrameUrl);
				tryGetMail(referrerMessageId, out message);
			}

			// allow content of iframe
			if (absoluteUri.StartsWith("img://") || absoluteUri == "about:blank")
			{
				e.Action = Xilium.CefGlue.CefReturnValue.Continue;
				return;
			}

			// msg://dummy_read/ - entry point from external browser
			// 	 redirect to resource, dummy_read serves as a workaround of sandbox protection
			if (absoluteUri.StartsWith("msg://dummy_read/", StringComparison.OrdinalIgnoreCase))
			{
				// No Action is set on this path, so the request goes ahead with whatever value it
				// already had. The url is rewritten only when the message is known and the url
				// parses.
				if (message != null && Uri.TryCreate(absoluteUri, UriKind.Absolute, out Uri? absoluteUrl))
				{
					// set the correct uri i.e. remove dummy_read part
					e.Request.Url = absoluteUri;

					// A cid segment that is still here was not resolved to a local image. Embedded
					// content under that id is taken out of LinkedResources.
					if (absoluteUrl.Segments.Last().StartsWith("cid:", StringComparison.InvariantCultureIgnoreCase))
					{
						// starts with cid: but still exists here. we marked the mail item with an image or theme / css
						string contentId = absoluteUrl.Segments.Last().Substring("cid:".Length);

						// remove the linked resource of this content id when it is an embedded content
						if (message.LinkedResources.TryGetValue(contentId, out var attachment)
							&& MailClient.UI.BaseUtils.IsEmbeddedContent(attachment))
						{
							message.LinkedResources.Remove(contentId);
						}
					}
				}

				return;
			}

			// remove loading cursor
			this.htmlLoaded = true;
			// This is the first request that is neither iframe content nor dummy_read, so the page
			// counts as loaded. The curtain is hidden on the UI thread because this handler runs
			// on a browser thread.
			this.SafeBeginInvoke(() => { this.panelCurtain.Visible = false; });

			// cancel loading of unsafe resources and show resources manually added by user
			// also show in-message images, because they are already downloaded locally from the account
			e.Action = Xilium.CefGlue.CefReturnValue.Cancel;
			// allowLoadForAttempt decides whether the url goes into AttemptedURLs, which is the
			// list offered to the user for manual loading. allowDisplayForTrackingPixel is cleared
			// only when a tracking pixel was loaded on purpose, so that it is not logged as
			// blocked.
			string? trackingPixelProvider = null;
			bool allowLoadForAttempt = true;
			bool allowDisplayForTrackingPixel = true;
			if (absoluteUri.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				// File urls are never loaded and never offered to the user for loading.
				allowLoadForAttempt = false;
			}
			else if (absoluteUri.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
			{
				e.Action = Xilium.CefGlue.CefReturnValue.Continue;
			}
			else if (absoluteUri.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
			{
				e.Action = Xilium.CefGlue.CefReturnValue.Continue;
			}
			else if (message != null && (message.DisplayUnsafeContent || message.DisplayTrackingPixel || message.ReloadAndAllowImages))
			{
				if (message.ReloadAndAllowImages)
				{
					// The message is about to be reloaded with images allowed. This request stays
					// cancelled and nothing is recorded for it.
					return;
				}

				// resolve the provider for advanced options - mailtrack
				trackingPixelProvider = TrackingPixelProviders.MatchURL(absoluteUri);

				// check for mail tracking unless already set in user options
				if (trackingPixelProvider != null && message.DisplayTrackingPixel)
				{
					// always allow if it matches a pattern
					e.Action = Xilium.CefGlue.CefReturnValue.Continue;

					// don't log it as a mail tracking
					allowDisplayForTrackingPixel = false;

					// set a flag that ensures there is an option to display it even it is in-message image
					message.HasTrackingPixel = true;
					if (message.Mail is MailItem mailItem)
						mailItem.HasTrackingPixel = true; // save into a db record
				}
				else if (trackingPixelProvider != null)
				{
					// This is a tracking pixel that the user did not allow. It stays blocked and
					// is not offered for manual loading. It is handled again in the tracking block
					// below.
					allowLoadForAttempt = false;
				}
				else if (message.DisplayUnsafeContent)
				{
					e.Action = Xilium.CefGlue.CefReturnValue.Continue;

					// at this point, user can only load via already displayed notification, or reload when it is already in notification
					allowLoadForAttempt = false;
				}
			}
			else
			{
				// in-message image from a trusted domain
				if (absoluteUri.StartsWith("http:") || absoluteUri.StartsWith("https:"))
				{
					// Only the host is compared against the trusted list, so any scheme, port or
					// path on a listed host is allowed.
					if (Uri.TryCreate(absoluteUri, UriKind.Absolute, out Uri? parsedUri) && BrandingUtils.TrustedImageDomains.Contains(parsedUri.Host))
					{
						e.Action = Xilium.CefGlue.CefReturnValue.Continue;
					}
				}
			}

			// Every branch above either returns early or leaves Cancel only for the cases still to
			// be checked. Reaching past here means the resource stays blocked, so the steps below
			// only record why it was blocked.
			if (e.Action != Xilium.CefGlue.CefReturnValue.Cancel)
				return;

			// dangerous url
			if (message != null && !message.DisplayTrackingPixel && trackingPixelProvider == null)
			{
				// The match is repeated here only when the branch above did not already run it.
				// That covers messages without the unsafe, tracking or reload flags.
				trackingPixelProvider = TrackingPixelProviders.MatchURL(absoluteUri);
			}

			if (trackingPixelProvider != null && message != null)
			{
				message.HasTrackingPixel = true;
				// A blocked tracking pixel is not offered for manual loading unless mail tracking
				// is restricted further down.
				allowLoadForAttempt = false;

				// if not to display unsafe content but tracking pixels can be allowed and the outside images were impacted by blocked mail tracking without a switch to allow it
				// generally: unsafe and what "can't be" blocked - trigger automatic refresh into "unsafe" state for the mail where it was triggered
				// we do not care whether the url is outside image because the url was already matched as a tracking pixel
				if (!message.DisplayUnsafeContent && Program.Settings.PrivacyExternalContentOption == PrivacyExternalContentOption.BlockAll &&
				    Program.Settings.PrivacyExternalContentBlockExceptionsOptions.HasFlag(PrivacyExternalContentBlockExceptionsOptions.MailTracking) &&
				    !Program.LicensingManager.IsFeatureRestricted(null, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.MailTracking, false))
				{
					// we are about to automatically refresh this message - clear the attempted urls of this message
					// otherwise we won't see the notification of this outside image
					message.AttemptedURLs.Clear();

					// reload with all images but tracking will be disabled
					message.ReloadAndAllowImages = true;
				}

				// save hasTrackingPixel into the database record
				if (message.Mail is MailItem mailItem)
				{
					mailItem.HasTrackingPixel = true;
				}
				else if (message.Mail is UI.Mail.ICryptographicDecoder cryptographicDecoder && cryptographicDecoder.OriginalMail is MailItem originalMailItem)
				{
					originalMailItem.HasTrackingPixel = true; // save into a db record
				}

				// disallow tracking pixels if the engine is restricted - e.g. trial expires
				if (Program.LicensingManager.IsFeatureRestricted(null, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.MailTracking, false))
				{
					// When the tracking feature is restricted, the pixel is treated as ordinary
					// blocked content. It is listed for manual loading and not logged as a
					// tracking provider.
					allowLoadForAttempt = true;
				}
				else if (allowDisplayForTrackingPixel && !message.AttemptedTrackingProviders.Contains(trackingPixelProvider) && Program.Settings.PrivacyTrackingOption != PrivacyTrackingOptions.BlockAndNotify)
				{
					// log the tracking pixel detection - exclude when user allows it or when already blocked (count counts for blocks)
					message.AttemptedTrackingProviders.Add(trackingPixelProvider);
				}
			}

			// Each url is recorded once per message and only when a referrer exists, because
			// without one there is no message to attach it to.
			if (allowLoadForAttempt && !string.IsNullOrEmpty(referrerFrameUrl) && message != null && !message.AttemptedURLs.Contains(absoluteUri))
				message.AttemptedURLs.Add(absoluteUri);
		}

		/// <summary>
		/// Handles every queued message whose delay has passed. Messages that have a MailItem are
		/// marked together per folder, and the rest are marked one by one. The timer is then
		/// rescheduled for the remaining ones.
		/// </summary>
		private void proceedMarkAsRead()
		{
			List<MessageDisplayInfo> doneMails = new List<MessageDisplayInfo>();
			List<MailItem> readMails = new List<MailItem>();
			DateTime now = DateTime.Now;
			foreach ((MessageDisplayInfo mail, DateTime reportTime) in this.mailsToMarkAsRead)
			{
				// For example, with markAsReadInterval at 3000 ms, a message queued 3200 ms ago is
				// handled now and one queued 1000 ms ago waits.
				if ((now - reportTime).TotalMilliseconds >= this.markAsReadInterval)
				{
					// An entry whose interval has passed is removed from the queue even when
					// AutoMarkAsRead is off or the mark throws. This keeps it from being retried
					// on every tick.
					doneMails.Add(mail);
					try
					{
						if (this.AutoMarkAsRead)
						{
							if (mail is MailDisplayInfo { MailItem: { } mailItem })
								readMails.Add(mailItem);
							else
								mail.MarkAsRead();
						}
					}
					catch (ObjectDisposedException)
					{
					}
				}
			}

			if (readMails.Count > 0)
			{
				readMails.GroupBy(m => m.Folder).ToList().ForEach(g =>
				{
					try
					{
						// perform a mark as read command for all mails of this folder
						g.Key.MailItems.MarkAsRead(g);
					}
					catch (ObjectDisposedException)
					{
					}
				});
			}

			// Entries are removed after the loop because removing them while enumerating
			// mailsToMarkAsRead would throw.
			foreach (MessageDisplayInfo mail in doneMails)
			{
				this.mailsToMarkAsRead.Remove(mail);
			}
			this.startMarkTimer();
		}

		/// <summary>
		/// A message is marked read either immediately or after MarkInterval through the timer
		/// queue. Messages in read-only folders, including read-only originals of S/MIME messages,
		/// are never marked.
		/// </summary>
		private void markMailAsRead(MessageDisplayInfo mailInfo)
		{
			bool removeRecentFlag = false;

			try
			{
				if (mailInfo.IsUnread && base.Visible)
				{
					if (!this.markAsReadOnlyCurrent || object.Equals(mailInfo, this.currentMessageInfo))
					{//WARNING: Object is used here to invoke REFERENCE comparator. IsEqual is a VALUE comparator!!!
						// The recent flag is removed in finally even when an early return skips
						// marking, as long as this branch was entered.
						removeRecentFlag = mailInfo.IsRecent;

						if (mailInfo.Mail is MailItem { Folder.IsReadOnly: true })
							return;

						if (mailInfo.Mail is UI.Mail.SMimeDecoder { OriginalMail: MailItem { Folder.IsReadOnly: true } })
							return;

						if (IsSeparateWindow && Program.Settings.MarkMessagesReadSeparateWindow)
						{
							mailInfo.MarkAsRead();
							// If the recent flag were also removed here, it would be changed
							// twice.
							removeRecentFlag = false; // remove flag is no longer needed, read changes Flags which also removes recent flag
						}
						else if (this.autoMarkAsRead && this.AllowAutoMarkAsRead && Program.Settings.MarkMessagesRead)
						{
							if (Program.Settings.MarkInterval == 0)
							{
								mailInfo.MarkAsRead();
								removeRecentFlag = false; // remove flag is no longer needed, read changes Flags which also removes recent flag

							}
							else
							{
								// Queuing the same message again resets its start time, so the
								// delay counts from the most recent display.
								this.mailsToMarkAsRead[mailInfo] = DateTime.Now;
								this.startMarkTimer();
							}
						}
					}
				}
			}
			catch (ObjectDisposedException)
			{
			}
			finally
			{
				// mark just once
				if (removeRecentFlag)
				{
					try
					{
						mailInfo.RemoveRecentFlag();
					}
					catch
					{
						//just in case
					}
				}
			}
		}

		/// <summary>
		/// Finds the oldest queued entry and sets the timer for the time it still has to wait. When
		/// that time has already passed, the queue is processed right away.
		/// </summary>
		private void startMarkTimer()
		{
			DateTime oldestReportNow = DateTime.MaxValue;
			foreach (var pair in this.mailsToMarkAsRead)
			{
				if (pair.Value < oldestReportNow)
				{
					oldestReportNow = pair.Value;
				}
			}
			this.timerMarkRead.Stop();
			// While the current message is in a read-only folder the timer stays stopped and the
			// queue is not processed.
			Folder? currentFolder = (currentMessageInfo?.Mail as MailItem)?.Folder;

			if (oldestReportNow != DateTime.MaxValue && currentFolder?.IsReadOnly != true)
			{
				// For example, with a 3000 ms interval and the oldest entry queued 1200 ms ago,
				// the next tick is in 1800 ms. A result of 0 or less runs the queue at once,
				// because a timer interval has to be positive.
				int nextInterval = this.markAsReadInterval - (int)(DateTime.Now - oldestReportNow).TotalMilliseconds;
				if (nextInterval > 0)
				{
					this.timerMarkRead.Interval = nextInterval;
					this.timerMarkRead.Start();
				}
				else
				{
					this.proceedMarkAsRead();
				}
			}
		}

		internal void sendReadReceipt(MailItem message, string messageId)
		{
			try
			{
				UI.Mail.BaseCommonOperations.SendReadReceipt(message, Program.AccountManager.DefaultLocalAccount, Resources.Mail_base.ThisIsAReceiptForTheMailFullText,
					Program.Settings.SendImmediately);
				this.ExecuteJavaScriptWithTest("hideAdditionalInfo('" + HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId, false) + "', 'info_receipt');");
			}
			catch (ArgumentException ex)
			{
				MessageBox.Show(this, ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Sends an empty POST to a one-click unsubscribe url. As an async void method, any
		/// exception other than HttpRequestException goes unobserved by the caller.
		/// </summary>
		internal async void UnsubscribePost(Uri uri, string messageId)
		{
			using HttpClient httpClient = Program.ServiceProvider.GetRequiredService<IHttpClientFactory>().CreateClient();
			try
			{
				var result = await httpClient.PostAsync(uri, new StringContent(string.Empty));
				// The control may have been disposed while the request was running. Showing UI or
				// running script on it after that point is skipped.
				if (!this.IsDisposed)
				{
					if (!result.IsSuccessStatusCode)
					{
						MessageBox.Show(this.DialogOwner, Resources.UI.Controls_base.UnableToUnsubscribeDetail, Resources.UI.Controls_base.UnableToUnsubscribe, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						this.ExecuteJavaScriptWithTest("hideAdditionalInfo('" + HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId, false) + "', 'info_unsubscribe');");
					}
				}
			}
			catch (HttpRequestException)
			{
				MessageBox.Show(this.DialogOwner, Resources.UI.Controls_base.UnableToUnsubscribeDetail, Resources.UI.Controls_base.UnableToUnsubscribe, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		internal void Unsubscribe(MailItem message, string messageId)
		{
			if (MailClient.Mail.ListUnsubscribeHelper.TryGetListUnsubscribeUri(message.Headers, out Uri? uri, out bool isGoogleGroups, out bool isOneClick))
			{
				// The list id is preferred, and the sender is used when the message has no list
				// id.
				string blame;
				if (MailClient.Mail.ListUnsubscribeHelper.TryGetListId(message.Headers, out ListId listId))
				{
					blame = listId.ToShortString();
				}
				else
				{
					blame = message.Envelope.From.ToShortString();
				}

				string question;
				string detail;
				if (isGoogleGroups)
				{
					question = String.Format(Resources.UI.Controls_base.LeaveGoogleGroupQuestion, blame);
					detail = Resources.UI.Controls_base.LeaveGoogleGroup;
				}
				else
				{
					question = String.Format(Resources.UI.Controls_base.UnsubscribeQuestion, blame);
					detail = Resources.UI.Controls_base.UnsubscribeFromList;
				}

				if (uri.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase))
				{
					if (MessageBox.Show(this.DialogOwner ?? this.ParentForm, question, detail, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						MailClient.Accounts.Mail.MailAccount account = MailClient.Accounts.AccountUtils.GetMailAccount(message) ?? Program.AccountManager.DefaultLocalAccount;
						try
						{
							MailtoUriParser parser = new MailtoUriParser(uri.AbsoluteUri.Substring("mailto:".Length));
							List<MailAddress> recipients = parser.GetValidToAddresses().ToList();
							// If the mailto url has no valid recipient, the method returns without
							// any message to the user.
							if (recipients.Count == 0)
							{
								return;
							}
							MailAddress sender = account.MailConfiguration.EmailAddress;

							// MailKit will warn about a PlainText (7Bit default) body containing non-ASCII text
							MimePart body = new MimePart(Stream.Null) { ContentTransferEncoding = ContentTransferEncoding.Base64, MediaType = "text/plain", CharSet = "utf-8" };
							MailItem newMessage = new MailItem(
								new MailComposer(
									new MailEnvelope(
										DateTime.Now,
										parser.Subject ?? string.Empty, sender, sender, sender,
										new MailAddressCollection(recipients),
										new MailAddressCollection(),
										new MailAddressCollection(),
										new MessageIdCollection(),
										new MessageIdCollection(),
										new MessageId(sender)
									),
									body),
								account.Configuration.ConfigurationUID,
								DateTime.UtcNow,
								null,
								null,
								null,
								message.Classification);
							// The request is always queued in the Outbox. It is only sent right
							// away when SendImmediately is set.
							account.GetSpecialFolder(SpecialFolderType.Outbox, true).MailItems.Add(newMessage);

							if (Program.Settings.SendImmediately)
							{
								account.Send();
							}

							this.ExecuteJavaScriptWithTest("hideAdditionalInfo('" + HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId, false) + "', 'info_unsubscribe');");
						}
						catch (UriFormatException)
						{
							MessageBox.Show(this.DialogOwner, Resources.UI.Controls_base.UnableToUnsubscribeDetail, Resources.UI.Controls_base.UnableToUnsubscribe, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				else if (uri.Scheme.Equals("http", StringComparison.InvariantCultureIgnoreCase) || uri.Scheme.Equals("https", StringComparison.InvariantCultureIgnoreCase))
				{
					if (MessageBox.Show(this.DialogOwner ?? this.ParentForm, question, detail, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						if (isOneClick)
						{
							this.UnsubscribePost(uri, messageId);
						}
						else
						{
							UIUtils.OpenUrl(uri.AbsoluteUri);
						}
					}
				}
				else
				{
					MessageBox.Show(this.DialogOwner, Resources.UI.Controls_base.UnableToUnsubscribeDetail, Resources.UI.Controls_base.UnableToUnsubscribe, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				MessageBox.Show(this.DialogOwner, Resources.UI.Controls_base.UnableToUnsubscribeDetail, Resources.UI.Controls_base.UnableToUnsubscribe, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		internal void downloadMessage(MailItem? message, string messageId)
		{
			string encodedMessageId = HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId, false);
			if (message != null)
			{
				// Setting the Headers flag before reconnecting means a full download is requested
				// on the next fetch.
				message.Flags |= MailFlags.Headers;

				var account = Program.AccountManager.GetAccountById(message.AccountId);
				if (account != null && MailClient.Accounts.AccountUtils.RestoreBrokenConnection(account))
				{
					this.ExecuteJavaScriptWithTest("hideAdditionalInfo('" + encodedMessageId + "', 'info_download_message')");
					this.ExecuteJavaScriptWithTest("hideAdditionalInfo('" + encodedMessageId + "', 'info_download_next_time')");

					// The page is cleared before refresh so that the reload sends a new dummy_read
					// request for this message.
					webBrowser.Load("about:blank");
					refresh(false);
				}
				else
				{
					this.ExecuteJavaScriptWithTest("hideAdditionalInfo('" + encodedMessageId + "', 'info_download_message')");
					this.ExecuteJavaScriptWithTest("showAdditionalInfo('" + encodedMessageId + "', 'info_download_next_time')");
				}
			}
			else
			{
				this.ExecuteJavaScriptWithTest("hideAdditionalInfo('" + encodedMessageId + "', 'info_download_message')");
				this.ExecuteJavaScriptWithTest("showAdditionalInfo('" + encodedMessageId + "', 'info_download_next_time')");
			}
		}

		private void refreshCryptoInfo(UI.Mail.ICryptographicDecoder decoder, string messageId)
		{
			string script = UI.Mail.BaseCommonOperations.GetCryptoJS(decoder, messageId, true);
			this.ExecuteJavaScriptWithTestAssert(script);

			if (this.tryGetMail(messageId, out MailDisplayInfo mailInfo))
				ShowPublicKeyImportHint(mailInfo, messageId);
		}

		/// <summary>
		/// attachmentIds is a ';'-separated list of "messageId/contentId" entries. The message id
		/// is taken only from the first entry. If that entry has no '/', IndexOf returns -1 and
		/// Substring throws.
		/// </summary>
		private void removeAttachments(string attachmentIds)
		{
			// get the message id from the first item
			if (string.IsNullOrEmpty(attachmentIds))
				return;

			string[] attachmentContentIds = attachmentIds.Split(';');
			if (attachmentContentIds.Length == 0)
				return;

			int separatorIndex = attachmentContentIds[0].IndexOf('/', StringComparison.Ordinal);
			string messageId = attachmentContentIds[0].Substring(0, separatorIndex);

			if (!this.tryGetMail(messageId, out MailDisplayInfo info) || !(info.Mail is MailItem))
				return;

			Dictionary<Attachment, string> attachments = GetAttachmentsWithIdsFromAttachmentIds(attachmentIds);
			// Cloud attachments are excluded. If only cloud attachments were selected, nothing is
			// removed.
			attachments = attachments.Where(a => !(a.Key is ReceivedCloudAttachment)).ToDictionary(a => a.Key, a => a.Value);
			if (attachments.Count == 0)
				return;

			attachmentContentIds = attachments.Values.ToArray();

			bool cancel = false;
			this.SafeInvoke(() =>
			{
				if (!AskMailEdit())
					cancel = true;
			});
			if (cancel)
				return;

			string encodedMessageId = HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId, false);
			StringBuilder script = StringBuilderCache.Acquire();
			// The guard keeps the script from calling removeAttachment before the page's scripts
			// have been defined.
			script.Append("if (typeof(isLoaded) !== 'undefined') {");
			foreach (string attachmentId in attachmentContentIds)
			{
				script.Append($"removeAttachment('{encodedMessageId}', '{HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(attachmentId, false)}'); ");
			}

			script.Append("}");

			// The attachments are removed from the page before the store is changed. The refresh
			// that follows redraws the page from the stored message.
			this.ExecuteJavaScriptWithTestAssert(StringBuilderCache.GetStringAndRelease(script));

			try
			{
				UI.Forms.FormLongOperation.InitOperation(Resources.UI.Forms.RemovingAttachments, cancellationToken =>
				{
					UI.Mail.BaseCommonOperations.RemoveAttachments(info.MailItem!, attachments.Keys, cancellationToken);
					this.SafeBeginInvoke(() => { refresh(false); });
				});
			}
			catch (TargetInvocationException te) when (te.InnerException is OperationException ex)
			{
				MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (TargetInvocationException te) when (te.InnerException is Storage.Application.Mail.NotDownloadedException ex)
			{
				// Setting NotDownloaded lets the pane show the download prompt for this message.
				info.NotDownloaded = true;
				MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void delete(string messageId)
		{
			if (this.tryGetMail(messageId, out MailDisplayInfo mailInfo))
			{
				if (mailInfo.MailItem == null) return;

				List<MailItem> mails = new List<MailItem> { mailInfo.MailItem };
				if (!UIUtils.AllowDeleteMails(mails, false, GetDialogOwner()))
					return;

				try
				{
					Commands.BaseMoveToTrashCommandFactory.Create(
						mails,
						true,
						false,
						Program.Settings.MarkMessagesReadMovedToTrash,
						Program.LongOperationService,
						UI.Mail.CommonOperations.TrashFolderNotFoundDialog,
						true
					).SetUndoIfPossibleAndExecute();
				}
				catch (Exception ex) when (((ex as TargetInvocationException)?.InnerException ?? ex) is OperationException exception)
				{
					MessageBox.Show(exception.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void print(string messageId)
		{
			if (this.tryGetMail(messageId, out MailDisplayInfo message))
			{
				this.Print(message.Mail, messageId, true, true);
			}
		}

		private void reply(string messageId)
		{
			PerformMailAction(messageId, UI.Mail.CommonOperations.MailActionType.Reply);
		}

		private void replyAll(string messageId)
		{
			PerformMailAction(messageId, UI.Mail.CommonOperations.MailActionType.ReplyAll);
		}

		private void forward(string messageId)
		{
			PerformMailAction(messageId, UI.Mail.CommonOperations.MailActionType.Forward);
		}

		private void forwardAsOriginal(string messageId)
		{
			PerformMailAction(messageId, UI.Mail.CommonOperations.MailActionType.ForwardAsOriginal);
		}

		private void Resend(string messageId)
		{
			PerformMailAction(messageId, UI.Mail.CommonOperations.MailActionType.Resend);
		}

		private void forwardAsAttachment(string messageId)
		{
			PerformMailAction(messageId, UI.Mail.CommonOperations.MailActionType.ForwardAsAttachment);
		}

		private void markAsRead(string messageId)
		{
			if (this.tryGetMail(messageId, out MailDisplayInfo mailInfo))
			{
				if (mailInfo.MailItem != null)
				{
					// Only the Seen flag is changed. The recent flag and the timer queue are not
					// touched.
					mailInfo.MailItem.Flags |= MailFlags.Seen;
				}
			}
		}

		private void markAsUnread(string messageId)
		{
			if (this.tryGetMail(messageId, out MailDisplayInfo mailInfo))
			{
				if (mailInfo.MailItem != null)
				{
					mailInfo.MailItem.Flags &= ~MailFlags.Seen;
				}
			}
		}

		private void viewSource(string messageId)
		{
			if (this.tryGetMail(messageId, out MailDisplayInfo mailInfo))
			{
				UI.Forms.formSource.CreateMailSourceView(mailInfo.OriginalMail)?.Show();
			}
		}

		private void viewHeader(string messageId)
		{
			if (this.tryGetMail(messageId, out MailDisplayInfo mailInfo))
			{
				UI.Forms.formSource.CreateMailHeaderView(mailInfo.OriginalMail)?.Show();
			}
		}
	}
}
