/*
 * Handles messages sent from the embedded Chromium page that renders mail and conversations, and
 * turns them into WinForms actions: context menus, drag and drop, image opening, read-state
 * changes, theme and zoom updates, and lazy loading of more messages. Each handler reads
 * positional arguments from the CefListValue, where index 1 usually carries a message id or an
 * attachment id string. Several handlers share control state: the menus' Tag holds the message id
 * that the menu's click handlers act on, and touchZoomBegin must be set by the zoom-begin message
 * before zoom-changing messages scale from it. webBrowser_BeforeBrowse intercepts every navigation
 * and decides whether the browser may load it or whether the app handles the URL itself.
 */
using MailClient.Mail;
using MailClient.Storage.Mail;
using MailClient.Utils;
using MailClient.Utils.Text;
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Preview;
using MailClient.HtmlOperations;
using MailClient.Licensing;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.UI.DataObjects;
using EasyUI_Resources = MailClient.Resources.UI.Controls_base;
using MailClient.UI.Categories;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace MailClient.UI.Controls.ControlMessageDetail
{
	public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
	{
		private void OnAttachmentContextMenu(CefProcessMessage message, CefListValue messageArguments)
		{
			// Any open balloon is hidden first so it does not overlap the menu. Attachment ids are
			// "messageId/..." strings, so the part before the first slash names the message; for
			// "42/7" messageId becomes "42", and with no slash, or a slash at index 0, the whole
			// string is kept.
			balloonManager.HideBalloon();
			string attachmentIds = messageArguments.GetString(1);
			int slashIndex = attachmentIds.IndexOf('/');
			string messageId = attachmentIds;
			if (slashIndex > 0)
			{
				messageId = attachmentIds.Substring(0, slashIndex);
			}
			// Storing the message id in Tag lets the menu's click handlers find the mail the menu
			// was opened for.
			menuAttachment.Tag = messageId;
			menuAttachment.SuspendLayout();
			menuAttachment.Items.Clear();
			int width = 0;
			int height = 0;
			int x = 0;
			int y = 0;
			// The geometry and attachment details at indexes 2 to 7 arrive only with more than two
			// arguments; otherwise only the select-all and all-attachments items are built and the
			// menu opens at the mouse.
			if (messageArguments.Count > 2)
			{
				x = (int)messageArguments.GetDouble(2);
				y = (int)messageArguments.GetDouble(3);
				width = (int)messageArguments.GetDouble(4);
				height = (int)messageArguments.GetDouble(5);
				int attachmentCount = (int)messageArguments.GetDouble(6);
				bool isRestricted = messageArguments.GetBool(7);
				MailDisplayInfo mail;
				// The result is ignored; when the lookup fails mail stays null, which hides only
				// the Remove item below.
				tryGetMail(messageId, out mail);
				if (!string.IsNullOrEmpty(attachmentIds) && attachmentCount > 0)
				{
					menuAttachment.Items.Add((attachmentCount == 1) ? EasyUI_Resources.OpenAttachment : EasyUI_Resources.OpenAttachments, null, menuItemOpenAttachments_Click);
					if (PreviewPanel.IsSupported)
					{
						menuAttachment.Items.Add((attachmentCount == 1) ? EasyUI_Resources.QuickLookAttachment : EasyUI_Resources.QuickLookAttachments, null, menuItemPreviewAttachments_Click);
					}
					menuAttachment.Items.Add(EasyUI_Resources.SaveAs, null, menuItemSaveAttachments_Click);
					// Forward and Copy are offered only when the attachments are not restricted.
					if (!isRestricted)
					{
						menuAttachment.Items.Add(EasyUI_Resources.ForwardAttachment, null, menuItemCopyAttachments_Forward);
						menuAttachment.Items.Add(EasyUI_Resources.Copy, null, menuItemCopyAttachments_Click);
					}
					// Remove needs an unrestricted selection, a mail that was found, and a mail
					// that is not read-only.
					bool visible = !isRestricted && mail != null && !mail.ReadOnly;
					if (visible)
					{
						menuAttachment.Items.Add(EasyUI_Resources.Remove, null, menuItemRemove_Click);
					}
					menuAttachment.Items.Add("-");
				}
			}
			menuAttachment.Items.Add(EasyUI_Resources.SelectAll, null, menuItemSelectAll_Click);
			menuAttachment.Items.Add(EasyUI_Resources.SaveAllAttachments, null, menuItemSaveAllAttachments_Click);
			menuAttachment.Items.Add(EasyUI_Resources.OpenAllAttachments, null, menuItemOpenAllAttachments_Click);
			menuAttachment.ResumeLayout();
			// A zero width or height, including the short-argument case, means no element box is
			// known, so the menu opens at the cursor; otherwise it drops just below the element,
			// at its left edge and y + height, scaled for DPI.
			if (width == 0 || height == 0)
			{
				menuAttachment.Show(webBrowser, webBrowser.PointToClient(Control.MousePosition));
				return;
			}
			menuAttachment.Show(webBrowser, new Point(ScaleUtils.Scale(this, x), ScaleUtils.Scale(this, y + height)));
		}

		private void OnAttachmentDragStart(CefProcessMessage message, CefListValue messageArguments)
		{
			balloonManager.HideBalloon();
			string attachmentIds = messageArguments.GetString(1);
			// The dragged data object carries the resolved attachments plus the owning mail when
			// one is found; an empty list makes the drag offer no effect at all.
			List<Attachment> list = getAttachmentsFromAttachmentIds(attachmentIds).ToList<Attachment>();
			var mail = getMailDisplayInfoFromAttachmentIds(attachmentIds)?.Mail;
			MailAttachmentDataObject dataObject = MailAttachmentDataObject.Create(list, mail);
			DoDragDrop(dataObject, ((list.Count > 0) ? (DragDropEffects.Copy | DragDropEffects.Move) : DragDropEffects.None));
		}

		/// <summary>
		/// Nothing is dragged without a message id. The image id from the page is joined as
		/// "messageId/imageId" so it goes through the same lookups as attachment id strings.
		/// </summary>
		private void OnAttachmentImageDragStart(CefProcessMessage message, CefListValue messageArguments, string messageId)
		{
			if (messageId == null)
			{
				return;
			}
			string attachmentIds = messageId + "/" + messageArguments.GetString(1);
			List<Attachment> attachments = getAttachmentsFromAttachmentIds(attachmentIds);
			var mail = getMailDisplayInfoFromAttachmentIds(attachmentIds)?.Mail;
			MailAttachmentDataObject dataObject = MailAttachmentDataObject.Create(attachments, mail);
			DoDragDrop(dataObject, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll);
		}

		private void OnSelectedAttachmentsChanged(CefProcessMessage message, CefListValue messageArguments)
		{
			string value = messageArguments.GetString(1);
			// The page sends the selection as one semicolon-separated string; an empty or null
			// value becomes an empty array rather than an array holding one empty string.
			selectedAttachmentIDs = (string.IsNullOrEmpty(value) ? new string[0] : value.Split(new char[]
			{
				';'
			}));
		}

		private void OnInsertedImageLoaded(CefProcessMessage message, CefListValue messageArguments)
		{
			ExecuteJavaScriptWithTest("resize(true);");
		}

		private void OnImageDoubleClick(CefProcessMessage message, CefListValue messageArguments)
		{
			string messageId = messageArguments.GetString(1);
			string imageId = messageArguments.GetString(2);
			// Double clicks on elements without an image id are ignored.
			if (string.IsNullOrEmpty(imageId))
			{
				return;
			}
			IImageHandler imageHandler = ImageHandlerFactory.GetImageHandler(InternetProtocol.MsgProtocol.CreateAbsoluteUrl(messageId, imageId));
			if (imageHandler != null)
			{
				Image image = null;
				// The temporary name comes from TryGetFileNameForImage, which may also hand back a
				// loaded image. A decoded image is saved directly; without one, the handler's data
				// is saved only when the name's extension counts as an image. The file opens in
				// the default app only after a successful save.
				string temporaryFileName = TemporaryFilesManager.GetTemporaryFileName(this.TryGetFileNameForImage(imageHandler, out image), true);
				if ((image != null && this.SaveImageToFile(image, temporaryFileName)) || (image == null && BaseUtils.IsImage(Path.GetExtension(temporaryFileName)) && this.SaveImageToFile(imageHandler, temporaryFileName)))
				{
					UIUtils.OpenFileInDefaultApp(temporaryFileName);
				}
			}
		}

		private void OnImageResized(CefProcessMessage message, CefListValue messageArguments)
		{
			ExecuteJavaScriptWithTest("resize(true);");
		}

		private void OnFrameStylesApplied(CefProcessMessage message, CefListValue messageArguments)
		{
			// The message id is taken from the frame URL and escaped for a single-quoted
			// JavaScript literal; the script checks that the resize function exists and that the
			// view is a conversation before calling it.
			string messageIdFromUrl = getMessageIdFromUrl(messageArguments.GetString(1));
			webBrowser.ExecuteJavaScript("if (typeof(autosizeIframeByMessageId) !== 'undefined' && isConversation) autosizeIframeByMessageId('" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageIdFromUrl, false) + "');");
		}

		private void ThemeChanged(CefProcessMessage message, CefListValue messageArguments)
		{
			// The script runs in the main frame and is called without an argument, so it falls
			// back to document.body and sets its opacity back to 1.
			CefFrame mainFrame = ((CefWebBrowser)webBrowser).Browser.GetMainFrame();
			webBrowser.ExecuteJavaScript(@"
					function showFrameAfterChangeTheme(parentElement) {
						var parent;

						if (!(parentElement instanceof HTMLElement))
							parent = document.body;
						else
							parent = parentElement;

						if (!parent)
							return false;

						parent.style.opacity = 1;
					}
					showFrameAfterChangeTheme();
					", string.Empty, mainFrame);
		}

		private void OnActionContextMenu(CefProcessMessage message, CefListValue messageArguments)
		{
			string messageId = messageArguments.GetString(1);
			int x = (int)messageArguments.GetDouble(2);
			int y = (int)messageArguments.GetDouble(3);
			// Index 4 is not read; the menu is placed below the element, at y + height.
			int height = (int)messageArguments.GetDouble(5);
			// The resend item is hidden by default and shown only when the message resolves to a
			// MailItem carrying the bounce flag.
			menuItem_Actions_Forward_Resend.Visible = false;
			MailDisplayInfo mailDisplayInfo;
			if (tryGetMail(messageId, out mailDisplayInfo))
			{
				MailItem mailItem = mailDisplayInfo.Mail as MailItem;
				if (mailItem != null && mailItem.Flags.HasFlag(MailFlags.IsZaltaVikMailBounce))
				{
					menuItem_Actions_Forward_Resend.Visible = true;
				}
			}
			menuActions.Tag = messageId;
			menuActions.Show(webBrowser, new Point(ScaleUtils.Scale(this, x), ScaleUtils.Scale(this, y + height)));
		}

		private void OnImipContextMenu(CefProcessMessage message, CefListValue messageArguments)
		{
			string messageId = messageArguments.GetString(1);
			int x = (int)messageArguments.GetDouble(2);
			int y = (int)messageArguments.GetDouble(3);
			int height = (int)messageArguments.GetDouble(5);
			menuImip.Tag = messageId;
			menuImip.Show(webBrowser, new Point(ScaleUtils.Scale(this, x), ScaleUtils.Scale(this, y + height)));
		}

		private void OnMessageExpanded(CefProcessMessage message, CefListValue messageArguments)
		{
			string messageId = messageArguments.GetString(1);
			MailDisplayInfo mailDisplayInfo;
			// Only loaded mail is marked read when it is expanded.
			if (tryGetMail(messageId, out mailDisplayInfo) && mailDisplayInfo.IsLoaded)
			{
				markMailAsRead(mailDisplayInfo);
			}
		}

		private void OnMessageCollapsed(CefProcessMessage message, CefListValue messageArguments)
		{
			string messageId = messageArguments.GetString(1);
			MailDisplayInfo mailDisplayInfo;
			// proceedMarkAsRead runs only when the collapsed mail was still pending in
			// mailsToMarkAsRead, so collapsing mail that was never queued does nothing.
			if (tryGetMail(messageId, out mailDisplayInfo) && mailsToMarkAsRead.Remove(mailDisplayInfo))
			{
				proceedMarkAsRead();
			}
		}

		private void OnHeaderContextMenu(CefProcessMessage message, CefListValue messageArguments)
		{
			string messageId = messageArguments.GetString(1);
			// Here the raw coordinates are scaled before the cast, and the menu opens at the click
			// point with no height offset.
			int x = (int)ScaleUtils.Scale(this, messageArguments.GetDouble(2));
			int y = (int)ScaleUtils.Scale(this, messageArguments.GetDouble(3));
			bool isImMessage = false;
			bool isBounce = false;
			MessageDisplayInfo mdi;
			if (displayedMessages.TryGetValue(messageId, out mdi))
			{
				isImMessage = (mdi is IMMessageDisplayInfo);
				MailItem mailItem = mdi.Mail as MailItem;
				if (mailItem != null && mailItem.Flags.HasFlag(MailFlags.IsZaltaVikMailBounce))
				{
					isBounce = true;
				}
			}
			// menuActions is shared with OnActionContextMenu, so every item's visibility is set
			// again here. For instant-message entries only Collapse all and Expand all remain;
			// unknown ids count as ordinary mail.
			foreach (ToolStripItem toolStripItem in this.menuActions.Items)
			{
				if (!isImMessage)
				{
					toolStripItem.Visible = true;
				}
				else
				{
					toolStripItem.Visible = (toolStripItem == this.menuItem_Actions_CollapseAll || toolStripItem == this.menuItem_Actions_ExpandAll);
				}
			}
			menuItem_Actions_Forward_Resend.Visible = isBounce;
			menuActions.Tag = messageId;
			menuActions.Show(webBrowser, new Point(x, y));
		}

		private void OnThemeSwitched(CefProcessMessage message, CefListValue messageArguments)
		{
			string messageId = messageArguments.GetString(1);
			bool isDarkThemeEnabled = messageArguments.GetBool(2);
			// The per-message dark theme choice is recorded in darkThemeMessages before any script
			// runs.
			darkThemeMessages[messageId] = isDarkThemeEnabled;

			// The C# boolean is lowercased so it lands in the script as the JavaScript literal
			// true or false; left padding grows only when the background colour changed and
			// allMessages holds exactly one message. Pages without a dark background get a
			// contrast check and the padding removed.
			string checkContrastJs = $@"
				if (document.hasDarkBackground)
				{{
					var backColorChanged = document.backColorChanged;
					revertDarkBackgroundChanges(document);
					{applyWhiteBackgroundJS}
					if (backColorChanged && {(this.allMessages.Count == 1).ToString().ToLowerInvariant()})
						{increaseLeftPaddingJS}
				}}
				else {{
					checkContrastOfTextAndBackground();
					{removeLeftPaddingJS}
				}}";

			// The contrast script needs the message's own frame and is skipped when no frame
			// matches, but the theme-switch script below always runs in the main document.
			CefFrame frameByMessageId = getFrameByMessageId(messageId);
			if (frameByMessageId != null)
			{
				webBrowser.ExecuteJavaScript(checkContrastJs, frameByMessageId);
			}

			webBrowser.ExecuteJavaScript(getSwitchThemeForMessageJs(messageId, isDarkThemeEnabled));
		}

		private void OnNeedLoadMessages(CefProcessMessage message, CefListValue messageArguments)
		{
			// allMessages is read and rendered while refreshLock is held.
			lock (refreshLock)
			{
				int startIndex = messageArguments.GetInt(1);
				int count = messageArguments.GetInt(2);
				bool above = messageArguments.GetBool(3);
				if (startIndex >= 0 && allMessages.Count > startIndex)
				{
					// With above set, count messages are taken from startIndex, so 10 and 5 give
					// items 10 to 14, inserted at 10. Otherwise the block ends just before
					// startIndex: 10 and 5 give items 5 to 9 at 5, while 3 and 5 give Skip(-2),
					// which skips nothing, then Take(3), so items 0 to 2 are inserted at Max(-2,
					// 0) = 0.
					IEnumerable<MessageDisplayInfo> messages = above ? allMessages.Skip(startIndex).Take(count) : allMessages.Skip(startIndex - count).Take(Math.Min(startIndex, count));
					// The inserts are wrapped in a requestAnimationFrame callback so the page
					// applies them on its next frame, and the cached builder is released by
					// GetStringAndRelease.
					StringBuilder stringBuilder = StringBuilderCache.Acquire(16);
					stringBuilder.Append("requestAnimationFrame(function ()\t{ ");
					InsertMessagesInternal(messages, above ? startIndex : Math.Max((startIndex - count), 0), true, false, stringBuilder);
					stringBuilder.Append("});");
					ExecuteJavaScriptWithTest(StringBuilderCache.GetStringAndRelease(stringBuilder));
				}
			}
		}

		private void OnNeedReloadWithScrollToTop(CefProcessMessage message, CefListValue messageArguments)
		{
			// The flag is set before refresh(true) so that refresh sees it.
			forcedScrollToTop = true;
			refresh(true);
		}

		private void OnBrowserScroll(CefProcessMessage message, CefListValue messageArguments)
		{
			balloonManager.HideBalloon();
		}

		private void OnHeaderDrag(CefProcessMessage message, CefListValue messageArguments)
		{
			balloonManager.HideBalloon();
			MailDisplayInfo mailDisplayInfo;
			if (tryGetMail(messageArguments.GetString(1), out mailDisplayInfo))
			{
				BaseDataObject dataObject = MailDataObject.Create(new IMail[]
				{
					mailDisplayInfo.Mail
				});
				BaseDataObject.DoDragDrop(this, dataObject, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link | DragDropEffects.Scroll);
			}
		}

		private void OnTouchZoomChanging(CefProcessMessage message, CefListValue messageArguments)
		{
			// The page's gesture scale multiplies the zoom captured at gesture start, not the
			// current zoom; a start of 100 and a factor of 1.5 give 150.
			this.WebBrowser.Zoom = (int)((double)touchZoomBegin * messageArguments.GetDouble(1));
		}

		private void OnTouchZoomBegin(CefProcessMessage message, CefListValue messageArguments)
		{
			touchZoomBegin = this.WebBrowser.Zoom;
		}

		private void OnFrameGotFocus(CefProcessMessage message, CefListValue messageArguments)
		{
			// The focused class on the scroll container is swapped only when scrollbar animation
			// is off.
			if (!WebBrowser.UseScrollbarAnimation)
			{
				ExecuteJavaScriptWithTest("var container = document.getElementById('scroll_container'); if (container) container.className = 'scroll_container_focused'");
			}
		}

		private void OnFrameLostFocus(CefProcessMessage message, CefListValue messageArguments)
		{
			if (!WebBrowser.UseScrollbarAnimation)
			{
				ExecuteJavaScriptWithTest("var container = document.getElementById('scroll_container'); if (container) container.className = ''");
			}
		}

		private void OnConversationModeChanged(CefProcessMessage message, CefListValue messageArguments)
		{
			bool useScrollbarAnimation = messageArguments.GetBool(1);
			// The flag from the page is inverted: true turns scrollbar animation off.
			webBrowser.UseScrollbarAnimation = !useScrollbarAnimation;
		}

		private void webBrowser_BeforeBrowse(object sender, MailClient.Common.UI.Controls.CefWebBrowserEx.BrowseEventArgs e)
		{
			// cancelMailtoNavigation is read and reset on every navigation, so it applies to the
			// next navigation only.
			bool loadingMailto = cancelMailtoNavigation;
			cancelMailtoNavigation = false;

			if (e.Cancel)
				return;

			string url = InternetProtocol.MsgProtocol.TranslateRequestUrl(e.Request.EnsureNotNull());

			// Links starting with "www" get an http scheme so they parse as absolute URIs.
			if (url.StartsWith("www", StringComparison.CurrentCultureIgnoreCase))
				url = "http://" + url;

			// URLs that cannot be parsed are always cancelled. A mailto text opens the composer
			// with everything after the 7 characters of "mailto:", unless a mailto load was
			// flagged; any other text shows an invalid-link notice, posted asynchronously.
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
			{
				if (url.StartsWith("mailto:", StringComparison.InvariantCultureIgnoreCase))
				{
					if (!loadingMailto)
						showMailCompositionForDroppedMail(url.Substring(7));
					else
						e.Cancel = true;
				}
				else
				{
					this.SafeBeginInvoke(() =>
					{
						UIUtils.OpenInfoMessageBox(
							MailClient.Resources.UI.Controls_base.InvalidEmailLink,
							this,
							this.TopLevelControl);
					});
				}

				e.Cancel = true;
				return;
			}

			// The msg scheme is the only one left uncancelled, so the browser loads it.
			if (uri.Scheme == "msg")
			{
			}
			else if (uri.Scheme == "about")
			{
				// about URLs load unless the navigating frame has a parent with a non-empty URL.
				e.Cancel = !string.IsNullOrEmpty(e.Frame.EnsureNotNull().Parent?.Url);
			}
			else
			{
				// From here every navigation is cancelled and handled by the app instead;
				// read-only mode stops all further handling.
				e.Cancel = true;

				if (ReadOnly)
				{
					return;
				}
				if (uri.Scheme == "http" || uri.Scheme == "https" || uri.Scheme == "ftp")
				{
					using (var host = WebBrowser.Browser.GetHost())
					{
						host.AddVisitedUrl(e.Request.Url);
					}

					// The phishing warning applies only to link clicks while a warning is armed
					// and the URL, minus trailing slashes, matches the stored one
					// case-insensitively. SafeInvoke waits for the answer, and a No returns with
					// the warning still armed.
					if (e.Request.TransitionType == CefTransitionType.Link && antiphishingShowWarning)
					{
						var trimmedUrl = url.TrimEnd('/');
						if (antiphishingShowWarningUrl.Equals(trimmedUrl, StringComparison.CurrentCultureIgnoreCase))
						{
							var retVal = false;
							this.SafeInvoke(() =>
							{
								if (MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Controls_base.YouAreTryingToNavigate, MailClient.Resources.UI.Controls_base.LinkAddressDoesNotCorrespond, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
								{
									retVal = true;
								}
							});

							if (retVal)
								return;
						}

						// Reached after a confirmed match or any other link click, so the armed
						// warning is cleared either way.
						antiphishingShowWarning = false;
						antiphishingShowWarningUrl = string.Empty;
					}

					string urlToOpen = uri.AbsoluteUri;

					// User query parameters are appended only for one license source type.
					if (Program.LicensingManager.Source is zaltaVikLicenseSource)
						urlToOpen = BrandingUtils.AppendUserQueryParamsToUrl(urlToOpen);

					UIUtils.OpenUrl(urlToOpen);
				}

				else if (uri.Scheme == "itip")
					this.SafeBeginInvoke(() => HandleImipUserAction(uri));
				else if (uri.Scheme == "certificatestore")
					this.SafeBeginInvoke(() => HandleCertificateStoreUserAction(uri));
				else if (uri.Scheme == "sharing")
					this.SafeBeginInvoke(() => HandleSharingUserAction(uri));
				else if (uri.Scheme == "pgp")
					this.SafeBeginInvoke(() => HandlePgpUserAction(uri));
				else if (uri.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase))
				{
					if (!loadingMailto)
						showMailCompositionForDroppedMail(uri.OriginalString.Substring(7));
					else
						e.Cancel = true;
				}
				else if (uri.Scheme == "info" || uri.Scheme == "action")
				{
					// The path is "arg/messageId": "reply/42" gives arg "reply" and id "42", while
					// "reply" with no slash gives an empty id, which matches no displayed message.
					int index = uri.AbsolutePath.IndexOf('/');
					string arg = (index >= 0) ? uri.AbsolutePath.Substring(0, index) : uri.AbsolutePath;
					string messageId = (index > 0) ? uri.AbsolutePath.Substring(index + 1) : string.Empty;
					if (messageId != null)
					{
						MessageDisplayInfo value;
						if (displayedMessages.TryGetValue(messageId, out value))
						{
							IMessageBehaviorHandler behaviorHandler = getBehaviorHandler(value);
							if (behaviorHandler != null)
							{
								behaviorHandler.HandleAction(value, arg, messageId);
							}
						}
					}
				}
				else if (uri.Scheme == "msstore" && uri.Host == "buysubscription")
				{
				}
				else if (uri.Scheme == "zaltavik" && uri.Host == "getsupport")
				{
					UIUtils.OpenUrl(BrandingUtils.SupportUrl);
				}
				else
				{
					using (var host = WebBrowser.Browser.GetHost())
					{
						host.AddVisitedUrl(e.Request.EnsureNotNull().Url);
					}

					// Local files open only after the user confirms the warning; all other schemes
					// get the unsupported-link popup.
					if (uri.Scheme == "file")
					{
						string fileName = uri.LocalPath;
						this.SafeBeginInvoke(() =>
						{
							if (MailClient.Common.UI.MessageBox.Show(string.Format(MailClient.Resources.UI.Controls_base.YouAreTryingToOpenLocalFile, fileName), MailClient.Resources.UI.Controls_base.OpeningDangerousLink, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
								UIUtils.OpenFileInDefaultApp(fileName);

						});
					}
					else
					{
						this.SafeBeginInvoke(() => UIUtils.ShowUnsupportedLinkPopup(uri, this, TopLevelControl));
					}
				}
			}
		}
	}
}
