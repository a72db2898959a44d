/*
 * Handles commands and page updates for messages shown in an embedded Chromium browser, where each
 * message is known by the id string the page uses. Most actions first resolve that id through
 * tryGetMail against displayedMessages, then pass the mail to shared operations such as save,
 * move, print or follow-up, with dialogs owned by GetDialogOwner. Page changes are made by
 * building JavaScript text, with values escaped through JsUtils, and running it either in the
 * whole document or in one message frame found by getFrameByMessageId. Header-driven extras such
 * as unsubscribe, cloud attachment and activation banners are added when headers are ready, and
 * the CloudAttachmentsLoaded flag keeps attachments from being added twice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlOperations;
using MailClient.Logging;
using MailClient.Mail;
using MailClient.Resources.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.UI.Commands;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Sharing;
using MailClient.Utils.Text;
using InternetProtocol;
using MailClient.Common.UI;
using static MailClient.Common.UI.Marshalling;
using MailClient.Licensing;
using MailClient.Printing.Mail;
using MailClient.Storage.Views;
using MailClient.Utils;

namespace MailClient.UI.Controls.ControlMessageDetail
{
	partial class ControlMessageDetail
	{
		/// <summary>
		/// Shows the properties dialog for the stored mail item when the entry has one, and
		/// otherwise for the original mail; unknown ids do nothing.
		/// </summary>
		void viewProperties(string messageId)
		{
			if (this.tryGetMail(messageId, out var info))
			{
				if (info.MailItem is MailItem mailItem)
				{
					using (FormItemProperties properties = new FormItemProperties(mailItem))
					{
						properties.ShowDialog(GetDialogOwner());
					}
				}
				else
				{
					using (FormItemProperties properties = new FormItemProperties(info.OriginalMail))
					{
						properties.ShowDialog(GetDialogOwner());
					}
				}
			}
		}

		/// <summary>
		/// Toggles the flag only for entries backed by a stored MailItem; other entries are
		/// ignored.
		/// </summary>
		void followUp(string messageId)
		{
			if (this.tryGetMail(messageId, out var info) && info.MailItem is MailItem mailItem)
			{
				mailItem.Flagged = !mailItem.Flagged;
			}
		}

		/// <summary>
		/// The calendar folder comes from the mail item's account, or from the default local
		/// account when there is no stored item; if no folder is found, no form opens.
		/// </summary>
		void createMeeting(string messageId)
		{
			if (this.tryGetMail(messageId, out var info))
			{
				var folder = UIUtils.GetDefaultFolderCalendar(info.MailItem?.GetMailAccount() ?? MailClient.Program.AccountManager.DefaultLocalAccount);
				if (folder != null)
				{
					formEvent.ShowEventForm(folder, info.Mail);
				}
			}
		}

		/// <summary>
		/// Picks the task folder the same way as createMeeting: the item's account first, then the
		/// default local account.
		/// </summary>
		void createTask(string messageId)
		{
			if (this.tryGetMail(messageId, out var info))
			{
				var folder = UIUtils.GetDefaultFolderTask(info.MailItem?.GetMailAccount() ?? MailClient.Program.AccountManager.DefaultLocalAccount);
				if (folder != null)
				{
					formTask.ShowTaskForm(folder, info.Mail);
				}
			}
		}

		/// <summary>
		/// Saving as a draft is turned off for messages saved from this view.
		/// </summary>
		void saveas(string messageId)
		{
			if (this.tryGetMail(messageId, out var info))
			{
				CommonOperations.SaveAs(GetDialogOwner(), info.OriginalMail, allowSaveAsDraft: false);
			}
		}

		/// <summary>
		/// Works only for entries backed by a stored MailItem. Without a targetFolder, the user
		/// picks one in a dialog that starts at the last selected mail folder; cancelling or
		/// choosing nothing leaves targetFolder null, and nothing is moved or copied.
		/// </summary>
		void moveOrCopyToFolder(string messageId, bool move, Folder targetFolder = null)
		{
			if (this.tryGetMail(messageId, out var info))
			{
				if (info.MailItem != null)
				{
					if (targetFolder == null)
					{
						using (formSelectFolder form = new formSelectFolder(formSelectFolder.LastSelectedMailFolder, FolderType.Mail, false, false))
						{
							if (form.ShowDialog(GetDialogOwner()) == DialogResult.OK)
							{
								if (form.SelectedFolder != null)
								{
									targetFolder = form.SelectedFolder;
								}
							}
						}
					}

					if (targetFolder != null)
					{
						try
						{
							if (move)
							{
								// The target goes into the move history before the long operation
								// runs, so it is recorded even when the move then fails.
								MailClient.Program.MoveToFolderHistory.AddOrMoveToTop(FolderType.Mail, targetFolder);
								FormLongOperation.InitOperation(MailClient.Resources.UI.Forms.MovingItems, (cancellationToken) =>
								{
									// Read marking runs before the move, while
									// info.MailItem.Folder still refers to the source folder that
									// the next line moves from.
									BaseCommonOperations.MarkAsReadIfNecessary(MailClient.Program.AccountManager, new MailItem[] { info.MailItem }, targetFolder, MailClient.Program.Settings);
									info.MailItem.Folder.MailItems.Move(info.MailItem, targetFolder, cancellationToken);
								});
							}
							else
							{
								MailClient.Program.CopyToFolderHistory.AddOrMoveToTop(FolderType.Mail, targetFolder);
								FormLongOperation.InitOperation(MailClient.Resources.UI.Forms.CopyingItems, (cancellationToken) => info.MailItem.Folder.MailItems.Copy(info.MailItem, targetFolder, cancellationToken));
							}
						}
						catch (TargetInvocationException tie) when (tie.InnerException is OperationException e)
						{
							// Errors thrown inside the long operation arrive wrapped in a
							// TargetInvocationException; only an inner OperationException is shown
							// as a warning, and any other exception propagates.
							MailClient.Common.UI.MessageBox.Show(e.Message, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
		}

		/// <summary>
		/// Wraps the single stored item for the spam operation; entries without a MailItem are
		/// ignored.
		/// </summary>
		void MoveToJunk(string messageId, MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType type)
		{
			if (this.tryGetMail(messageId, out var info) && info.MailItem is MailItem mailItem)
			{
				CommonOperations.MoveToSpam(new MailTypeWrapper<MailItem>(mailItem), type);
			}
		}

		/// <summary>
		/// Uses the item from the context menu rather than a message id, and does nothing when none
		/// is set.
		/// </summary>
		void MoveToArchive()
		{
			if (contextMenuMailItem == null)
			{
				return;
			}

			CommonOperations.MoveToArchive(new[] { contextMenuMailItem });
		}

		/// <summary>
		/// Resolves the id and forwards to the IMail overload; unknown ids are ignored.
		/// </summary>
		internal void PerformMailAction(string messageId, CommonOperations.MailActionType action, params object[] additionalParameters)
		{
			if (this.tryGetMail(messageId, out var info))
			{
				this.PerformMailAction(info.Mail, action, additionalParameters);
			}
		}

		/// <summary>
		/// Declared async void, so callers don't wait for the action and get no exception back from
		/// it. When the action finishes, a view in a separate window closes its form if the
		/// close-original-on-reply setting is on, whatever action type was passed.
		/// </summary>
		internal async void PerformMailAction(IMail mail, CommonOperations.MailActionType action, params object[] additionalParameters)
		{
            await CommonOperations.PerformMailActionAsync(new List<IMail>() { mail }, action, ParentForm, additionalParameters: additionalParameters);

            if (MailClient.Program.Settings.CloseOriginalMessageOnReply && this.IsSeparateWindow)
            {
                this.ParentForm?.Close();
            }
        }

        /// <summary>
        /// Keeps the terms so they can be applied once the page finishes loading, or clears them
        /// when texts is empty. If the HTML is already loaded, they are applied right away as well.
        /// </summary>
        public void HighlightText(IEnumerable<string> texts, bool exact)
		{
			if (texts.Any())
			{
				// The lambda returns the same enumerable, so a lazy sequence is enumerated again
				// each time it is invoked.
				this.afterLoadSearchTextAction = () =>
				{
					return texts;
				};
				this.afterLoadSearchExact = exact;
			}
			else
			{
				this.afterLoadSearchTextAction = null;
			}

			if (this.htmlLoaded)
			{
				StringBuilder sb = new StringBuilder();
				// Each term is encoded as a JavaScript string and joined into an array literal;
				// for example, the terms a and b become a two-element array passed as the first
				// argument.
				CefWebBrowserEx.GenerateJSArray(sb, texts.Select((a) => JsUtils.JavaScriptStringEncodeNoXmlEmbed(a, true)).ToList());

				// Runs in every child frame that defines getHighlightor; exact is lowercased so it
				// reads as the JavaScript literal true or false.
				this.ExecuteJavaScriptWithTest(string.Format("for (var i = 0; i < window.frames.length; i++) if (window.frames[i].getHighlightor) window.frames[i].getHighlightor([], true).apply(null, {0}, {1})", sb.ToString(), exact.ToString().ToLower()));
			}
		}
		
		/// <summary>
		/// The setting is in seconds and becomes milliseconds, for example 5 becomes 5000. Zero or
		/// a negative value stops the timer, and proceedMarkAsRead runs in both cases.
		/// </summary>
		public void UpdateMarkInterval()
		{
			this.markAsReadInterval = MailClient.Program.Settings.MarkInterval * 1000;

			if (this.markAsReadInterval <= 0)
			{
				this.timerMarkRead.Stop();
			}
			else
			{
				this.startMarkTimer();
			}

			this.proceedMarkAsRead();
		}

		/// <summary>
		/// Prints all displayed mails except null ones. The focused message is passed as the
		/// selected one along with its in-memory translation state, and the conversation layout is
		/// used only when conversations are on and more than one message is shown.
		/// </summary>
		public void Print(bool showUi, bool printPreview)
		{
			var focusedMessage = this.GetFocusedMessage();

			if (this.allMessages.Count > 0 )
            {
				MailPrinter.PrintMultipleWithSelected(this.GetDialogOwner(), this.allMessages.Select(m => m.Mail).Where(m => m != null).Cast<IMail>().ToList(), printPreview, focusedMessage?.Mail, MailClient.Program.InMemoryTranslationCache.GetIsInMemoryTranslated(focusedMessage?.MailEnvelope.MessageId.Id), this.webBrowser, useConversations: this.useConversations && this.allMessages.Count > 1);
            }
        }

		/// <summary>
		/// Prints one mail, passing the browser frame that belongs to its message id and its
		/// in-memory translation state.
		/// </summary>
		private void Print(IMail mail, string messageId, bool showUi, bool printPreview)
		{
            if (this.allMessages.Count > 0)
            {
                bool isTranslated = MailClient.Program.InMemoryTranslationCache.GetIsInMemoryTranslated(GetMailId(mail));

                MailPrinter.PrintWithSelected(this.GetDialogOwner(), mail, printPreview, isTranslated, this.webBrowser, this.getFrameByMessageId(messageId));
            }
        }

		/// <summary>
		/// With one message, that message is returned directly. With several, the focused browser
		/// frame's URL is mapped back to a message id. Null comes back when there are no messages,
		/// no browser yet, or no matching entry.
		/// </summary>
		public MessageDisplayInfo GetFocusedMessage()
		{
			if (this.allMessages.Count == 0)
			{
				return null;
			}

			if (this.allMessages.Count == 1)
			{
				return this.allMessages[0];
			}

			if (this.webBrowser.Browser != null)
			{
				var frame = this.webBrowser.Browser.GetFocusedFrame();

				if (frame != null)
				{
					string id = getMessageIdFromUrl(frame.Url);

					if (!string.IsNullOrEmpty(id) && this.displayedMessages.TryGetValue(id, out var messageDisplayInfo))
					{
						return messageDisplayInfo;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The typeof guard keeps pages without scrollToNextView from raising a script error.
		/// </summary>
		public void ScrollToNextView()
		{
			this.ExecuteJavaScriptWithTest("if (typeof(scrollToNextView) !== 'undefined') scrollToNextView();");
		}

		/// <summary>
		/// Opens a modal search dialog that drives the browser's built-in find. Editing the text
		/// starts a new search with findNext false, while Next and Previous continue forward or
		/// backward with the same case setting.
		/// </summary>
		public void Find()
		{
			using (FormWebBrowserSearch form = new FormWebBrowserSearch())
			{
				form.SearchChanged += (sender, e) =>
				{
					if (this.WebBrowser.Browser != null)
					{
						// GetHost returns a disposable wrapper, so each handler disposes it after
						// a single call.
						using (CefBrowserHost host = this.WebBrowser.Browser.GetHost())
						{
							if (string.IsNullOrEmpty(form.SearchText))
							{
								host.StopFinding(true);
							}
							else
							{
								host.Find(0, form.SearchText, true, form.MatchCase, false);
							}
						}
					}
					// There is no default event generated when we call IBrowserHost Find method and the search results
					// are checked only by calling, on the mouse move. To don't wait for a mouse move, we need to activate
					// ourself again after we have updated the Find method result.
					form.Activate();
				};
				form.NextClick += (sender, e) =>
				{
					if (this.WebBrowser.Browser != null)
					{
						using (CefBrowserHost host = this.WebBrowser.Browser.GetHost())
						{
							host.Find(0, form.SearchText, true, form.MatchCase, true);
						}
					}
				};
				form.PreviousClick += (sender, e) =>
				{
					if (this.WebBrowser.Browser != null)
					{
						using (CefBrowserHost host = this.WebBrowser.Browser.GetHost())
						{
							host.Find(0, form.SearchText, false, form.MatchCase, true);
						}
					}
				};

				form.ShowDialog();
			}

			// After the dialog closes, find is stopped with clearSelection true, so match
			// highlighting does not stay on the page.
			if (this.WebBrowser.Browser != null)
			{
				using (CefBrowserHost host = this.WebBrowser.Browser.GetHost())
				{
					host.StopFinding(true);
				}
			}
		}

		/// <summary>
		/// May be raised off the UI thread, so the work is queued to the UI thread with execution
		/// context flow suppressed. There it refreshes the displayed message whose decoder owns the
		/// info object that changed.
		/// </summary>
		private void cryptoDecoderInfo_StateChanged(object sender, EventArgs e)
		{
			using (ExecutionContext.SuppressFlow())
			{
				this.SafeBeginInvoke(() =>
				{
					foreach (var item in this.displayedMessages)
					{
						if ((item.Value as MailDisplayInfo)?.Decoder is ICryptographicDecoder decoder && decoder.Info == sender)
						{
							this.refreshCryptoInfo(decoder, item.Key);
							// Only the first matching message is refreshed.
							break;
						}
					}
				});
			}
		}

		/// <summary>
		/// Reads the headers of a displayed message and updates its frame with banners, attachment
		/// lists and attachment styles.
		/// </summary>
		private void OnMessageHeadersReady(MailDisplayInfo info, string messageId)
		{
			var mail = info.Mail;

			// Unsubscribe bar
			if (MailClient.Program.Settings.ShowUnsubscribeBar && MailClient.Mail.ListUnsubscribeHelper.TryGetListUnsubscribeUri(mail.Headers, out var uriUnsubscribe, out var googleGroups, out var gzip))
			{
				// The google groups result picks the leave-group banner instead of the plain
				// unsubscribe one.
				if (googleGroups)
				{
					ExecuteJavaScriptWithTest($"showAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_leave_google_group');");
				}
				else
				{
					ExecuteJavaScriptWithTest($"showAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_unsubscribe');");
				}
			}

			// Read once at the start: the flag is set true at the end, so a later call for the
			// same info skips header parsing and attachment adding but still shows banners and
			// removes styles.
			var attachmentsLoaded = info.CloudAttachmentsLoaded;

			// Cloud attachments in sent and received mails
			var mixedAttachments = new List<MailClient.Mail.UriAttachment>(); // SmartAttch and DocumentReference
			var receivedCloudAttachments = new List<MailClient.Mail.ReceivedCloudAttachment>();

			// Without the smart-attach header, its stylesheet is removed now, and the flag records
			// that styles added to frames later must be removed too.
			if (!mail.Headers.ContainsKey("X-ZaltaVex-SmartAttach"))
			{
				CefFrame frame = this.getFrameByMessageId(messageId);
				if (frame != null)
				{
					info.SmartAttachmentStyleShouldBeRemoved = true;
					// other frames may still be loading at that time and styles would be added later,
					// so this function doesn't remove CSS styles that were not added YET
					this.webBrowser.RemoveStyleWithTitle("smart_attachments", frame);
				}
			}
			else
			{
				if (!attachmentsLoaded && mail.Headers.TryGetValue("X-ZaltaVex-SmartAttach", out string originalValue))
				{
					// The header value is decoded from RFC 2047 encoded words, then read as
					// parameter groups until a group comes back empty.
					var value = MailClient.Mail.MailHeaderDictionary.DecodeRfc2047Value(originalValue).AsSpan();
					MailClient.Mail.HeaderParser parser = new MailClient.Mail.HeaderParser(ref value);
					Dictionary<string, string> parameters;
					while ((parameters = parser.ReadParameters()).Count > 0)
					{
						// A group counts only when it has url, name and size and no all key; a
						// size that can't be parsed becomes 0.
						if (parameters.ContainsKey("url") && parameters.ContainsKey("name") && parameters.ContainsKey("size") && !parameters.ContainsKey("all"))
						{
							long.TryParse(parameters["size"], out var size);
							mixedAttachments.Add(MailClient.Mail.Attachment.Create(parameters["url"], parameters["name"], size));
						}
					}
				}
			}

			if (!mail.Headers.ContainsKey("Document-Reference"))
			{
				CefFrame frame = this.getFrameByMessageId(messageId);
				if (frame != null)
				{
					info.CloudAttachmentStyleShouldBeRemoved = true;
					// other frames may still be loading at that time and styles would be added later,
					// so this function doesn't remove CSS styles that were not added YET
					this.webBrowser.RemoveStyleWithTitle("cloud_attachments", frame);
				}
			}
			else if (!attachmentsLoaded)
			{
				// Each Document-Reference value becomes a cloud attachment; values that give no
				// link are skipped.
				foreach (var value in mail.Headers.GetValues("Document-Reference"))
				{
					var link = MailClient.Attachments.CloudAttachment.SentSharedLink.FromMailHeaderValue(value);
					if (link != null)
					{
						receivedCloudAttachments.Add(new MailClient.Mail.ReceivedCloudAttachment(link));
					}
				}
				this.addAttachments(messageId, receivedCloudAttachments);
				this.ExecuteJavaScriptWithTest("showAdditionalInfo('" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId) + "', 'attachments')");

				// Set flags to MailItem because we need to display attachment icon in MailView and MailViewPane for cloud attachments
				// where we cannot get actual information about rendered message if it has cloud attachments or not
				if (info.OriginalMail is MailClient.Storage.Application.Mail.MailItem mailItem && !mailItem.HasAttachments)
				{
					mailItem.Flags |= MailClient.Storage.Mail.MailFlags.HasCloudAttachments;
				}
			}

			// Use object directly.
			// SmartAttachment is not always same with interface implementation MailClient.Mail.CloudAttachment
			if (mixedAttachments.Any())
			{
				// Smart attachments whose URL equals a Document-Reference link are dropped, so a
				// file named in both headers is listed once; with links A and B and smart URLs B
				// and C, only C is added.
				var effectiveAttachments = mixedAttachments.Where(sa => receivedCloudAttachments.All(a => a.SharedLink.Link.ToString() != sa.Uri));
				this.addAttachments(messageId, effectiveAttachments);
			}

			// The activation banner needs the feature flag, the header and the zaltaVik license
			// source. It shows when there is no license, demo mode is on, or the key differs from
			// the last activated key.
			if ((BrandingUtils.Features & ApplicationFeatures.EmActivateNotification) != 0 && mail.Headers.TryGetValue("x-zaltavik-activation-key", out string activationKey))
			{
				if (MailClient.Program.LicensingManager.Source is zaltaVikLicenseSource zaltaVik)
				{
					if (zaltaVik.License == null || zaltaVik.DemoMode || zaltaVikLicenseSource.LastActivationKey != activationKey)
					{
						this.ExecuteJavaScriptWithTest("showAdditionalInfo('" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId) + "', 'info_activate')");
					}
				}
			}

			info.CloudAttachmentsLoaded = true;
		}

		/// <summary>
		/// The counter i goes up for every MIME-part attachment, not only images, so
		/// addAttachmentImage gets the position in that list; for a PDF followed by a non-inline
		/// JPEG it receives index 1.
		/// </summary>
		private void AddImagesToHtmlDocument(MailClient.Mail.MailView view, CefFrame frame)
		{
			var sb = StringBuilderCache.Acquire(16);

			sb.Append("if (typeof(isLoaded) !== 'undefined') {");

			int len = sb.Length;

			int i = 0;
			foreach (var att in view.Attachments.OfType<MimePartAttachment>())
			{
				if ((att.MimePart.ContentDisposition == null || !att.MimePart.ContentDisposition.Inline) && BaseUtils.IsImage(att))
				{
					sb.Append("addAttachmentImage('" + i + "'); ");
				}
				i++;
			}

			// len marks the end of the opening guard, so the script runs only when at least one
			// image call was appended after it.
			if (sb.Length - len > 0)
			{
				// The resize icons are requested at 16 by 16 scaled to this control's display
				// scale.
				sb.Append("resizeUpUrl = '" + ImageProtocol.GetImageUrl("resize_up", ScaleUtils.Scale(this, new Size(16, 16)), false) + "'; ");
				sb.Append("resizeDownUrl = '" + ImageProtocol.GetImageUrl("resize_down", ScaleUtils.Scale(this, new Size(16, 16)), false) + "'; ");
				sb.Append("}");
				this.ExecuteJavaScriptWithTestAssert(sb.ToStringRetryOnce(), frame);
			}

			// The builder goes back to the cache whether or not a script was sent.
			StringBuilderCache.Release(sb);
		}

		/// <summary>
		/// Restores the page layout once the parent form stops being minimized; the flag is cleared
		/// first, so this runs once per restore.
		/// </summary>
		private void ParentForm_Layout(object sender, LayoutEventArgs e)
		{
			if (this.parentFormWasMinimized && this.parentForm.WindowState != FormWindowState.Minimized)
			{
				this.parentFormWasMinimized = false;

				this.ExecuteJavaScriptWithTest("windowIsMinimized = false; resize(true);");
			}
		}

		/// <summary>
		/// An explicit DialogOwner wins. Otherwise the hosting form is used, or null when there is
		/// none or it is being disposed, and dialogs then open without an owner.
		/// </summary>
		Control GetDialogOwner()
		{
			if (this.DialogOwner != null)
			{
				return this.DialogOwner;
			}

			var form = this.FindForm();

			if (form == null || form.IsDisposed || form.Disposing)
			{
				return null;
			}

			return form;
		}

		/// <summary>
		/// Returns true only for a non-null id whose entry exists and is a MailDisplayInfo; other
		/// kinds of display entries count as not found.
		/// </summary>
		internal bool tryGetMail([NotNullWhen(true)] string messageId, [NotNullWhen(true)] out MailDisplayInfo info)
		{
			if (messageId != null && this.displayedMessages.TryGetValue(messageId, out var value) && value is MailDisplayInfo mailInfo)
			{
				info = mailInfo;
				return true;
			}
			info = null;
			return false;
		}

		/// <summary>
		/// The sharing lookup reports back through a callback that may run later and more than
		/// once. A null result or a frame already reset to about:blank is ignored; otherwise the
		/// frame body is replaced with the invitation details.
		/// </summary>
		private void AddInvitationDetailsToHtmlDocument(MailDisplayInfo info, CefFrame frame, string messageId)
		{
			try
			{
				info.MailItem.Folder.GetSharingInvitationInfo(info.MailItem, this.GetMessageCancellationToken(messageId), (c, a) =>
				{
					if (a == null)
					{
						return;
					}

					if (frame.Url == "about:blank")
					{
						// order of rendering for multiple messages is not guaranteed + this callback from shared folders code is async and can be rendered multiple times
						return;
					}

					this.AppendImipCss(frame);

					var sb = StringBuilderCache.Acquire(16);

					sb.Append("if (typeof(isLoaded) !== 'undefined') {");
					sb.Append("document.body.className = document.body.className.replace('plain', '');");
					// The details HTML is written straight into a single-quoted JavaScript string,
					// so it goes through JsEncodingWriter for escaping.
					sb.Append("document.body.innerHTML = '");

					var writer = new JsEncodingWriter(sb);
					SharingUserInterface.WriteInvitationDetailsHtml(writer, a, messageId);

					// When frameIsDark returns true, the script also calls
					// checkContrastOfTextAndBackground after setting the body.
					if (this.frameIsDark(messageId, out var frameIsDark))
					{
						sb.Append("'; checkContrastOfTextAndBackground();}");
					}
					else
					{
						sb.Append("'; }");
					}

					var javascript = StringBuilderCache.GetStringAndRelease(sb);

					this.ExecuteJavaScriptWithTestAssert(javascript, frame);
				});
			}
			catch (NotDownloadedException)
			{
				// A message that isn't downloaded yet is marked on its info, and no details are
				// added.
				info.NotDownloaded = true;
			}
		}

		private void HandleSharingUserAction(Uri address)
		{
			string javascript;

			// The message id is the URI's second path segment, unescaped; for the path /abc%40x,
			// Segments[1] is abc%40x, which gives abc@x.
			string messageId = Uri.UnescapeDataString(address.Segments[1]);

			CefFrame frame = this.getFrameByMessageId(messageId);

			if (this.tryGetMail(messageId, out var info) && info.MailItem is MailItem mailItem && frame != null)
			{
				// The accept link loses its href and shows the processing text before the request
				// starts, so clicking it again has no target.
				javascript = "if (typeof(isLoaded) !== 'undefined') {document.getElementById('accept_link').removeAttribute('href');document.getElementById('accept_link').innerText = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(MailClient.Resources.UI.Sharing.Processing, false) + "'; }";

				this.ExecuteJavaScriptWithTestAssert(javascript, frame);

				mailItem.Folder.AcceptSharingInvitation(mailItem, this.GetMessageCancellationToken(messageId), (c, f) =>
				{
					// The accept callback is moved to the UI thread. The buttons are hidden in
					// every outcome, then a returned folder raises SharingInvitationAccepted, and
					// any other exception except NotSupportedException is shown to the user.
					this.SafeBeginInvoke(() =>
					{
						javascript = "document.getElementById('buttons').style.display = 'none';";

						this.ExecuteJavaScriptWithTest(javascript, frame);

						if (c.Exception is NotSupportedException)
						{
						}
						else if (f != null)
						{
							this.SharingInvitationAccepted?.Invoke(this, new FolderEventArgs(f));
						}
						else if (c.Exception != null)
						{
							MailClient.Common.UI.MessageBox.Show(c.Exception.Message, MailClient.Resources.UI.Controls_base.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					});
				});
			}
		}

		/// <summary>
		/// Builds the hint off the UI thread on the thread pool and fills the inner element of the
		/// first import_key alert with one escaped line per key.
		/// </summary>
		private void ShowPublicKeyImportHint(MailDisplayInfo info, string messageId)
		{
			ThreadPool.QueueUserWorkItem(_ =>
			{
				var sb = new StringBuilder();
				var sw = new StringWriter(sb);
				sw.Write("if (typeof(isLoaded) !== 'undefined') {document.documentElement.getElementsByClassName('alert import_key')[0].getElementsByClassName('inner')[0].innerHTML = '");
				var writer = new JsEncodingWriter(sw);

				// The keys that importing from the attachments would add (the same ones the
				// "import_publickeys_from_attachment" action imports), one line each.
				var publicKeys = MailClient.UI.Security.CommonOperations.GetPublicKeysToImportFromAttachments(info.Mail);
				foreach (var publicKey in publicKeys)
				{
					var emails = string.Join(", ", publicKey.Emails.Where(e => !string.IsNullOrEmpty(e)));
					// Each line shows the key's friendly name, followed by its non-empty emails in
					// parentheses when there are any.
					writer.Write("<div>" + System.Net.WebUtility.HtmlEncode(string.IsNullOrEmpty(emails) ? publicKey.FriendlyName : publicKey.FriendlyName + " (" + emails + ")") + "</div>");
				}
				bool shouldDisplay = publicKeys.Count > 0;
				// The script is sent only when there are keys to show; otherwise
				// the hint stays as it is.
				if (shouldDisplay)
				{
					sw.Flush();
					var javascript = sb.Append("'; }").ToString();
					// Runs from the pool thread, and the frame is looked up there at send time.
					this.ExecuteJavaScriptWithTestAssert(javascript, this.getFrameByMessageId(messageId));
				}
			});
		}

		/// <summary>
		/// True when header matching finds at least one iMIP part in the MIME structure.
		/// </summary>
		private bool IsImip(IMail mail)
		{
			return MailClient.Schedule.Imip.ImipProcessor.FindImipPartsByHeader(mail.MimeStructure).Count() > 0;
		}
	}
}
