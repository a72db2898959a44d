/*
 * Drives the context menu, keyboard shortcuts, clipboard copying, link hover previews and image
 * saving for the browser control that shows messages. prepareMailContextMenu runs first: it stores
 * the clicked message id in menuContext.Tag. menuContext_Opening and the click handlers then read
 * that id back to find the mail. Copying HTML and handling copy or select-all keys is done through
 * JavaScript evaluated in the main frame, with callbacks that act on the returned value. The link
 * helpers turn coordinates and URLs from the renderer into control-relative rectangles and
 * absolute URLs for the link preview label.
 */
using MailClient.Streams;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Licensing;
using MailClient;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Protocols.AI;
using MailClient.Protocols.CloudStorage;
using MailClient.Resources.UI;
using static MailClient.Resources.UI.Mail;
using MailClient.Schedule.Imip;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using MailClient.Utils;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls.ControlMessageDetail;

public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
{
	private void prepareMailContextMenu(ContextMenuParams prms, string messageId)
	{
		// The message id stored in Tag is what menuContext_Opening and the Properties handler
		// later use to look up the mail.
		webBrowser.ContextMenuStrip = menuContext;
		menuContext.Tag = messageId;
		bool isImMessage = false;
		if (displayedMessages.TryGetValue(messageId, out var messageDisplayInfo))
		{
			isImMessage = messageDisplayInfo is IMMessageDisplayInfo;
		}
		MailDisplayInfo mmsg = null;
		foreach (ToolStripItem toolStripItem in menuContext.Items)
		{
			// For instant-message content, only the copy, select all, find and web search items
			// stay; every other item is hidden.
			if (isImMessage)
			{
				toolStripItem.Visible = toolStripItem == menuItem_Context_Copy || toolStripItem == menuItem_Context_SelectAll || toolStripItem == menuItem_Context_Find || toolStripItem == menuItem_Context_SearchOnWeb;
			}
			else
			{
				toolStripItem.Visible = true;
			}
		}
		menuItem_Context_Format.Visible = menuItem_Context_SeparatorFormat.Visible = !isImMessage;
		if (isImMessage)
		{
			return;
		}
		tryGetMail(messageId, out mmsg);
		// A missing mail counts as zero attachments, so the item is disabled.
		menuItem_Context_SaveAttachments.Enabled = (mmsg?.AttachmentIDs.Count ?? 0) != 0;
		if (webBrowser.Browser.HasDocument)
		{
			contextMenuParams = prms;
			menuItem_Context_SelectAll.Enabled = true;
			// Line breaks become spaces, so a selection "foo\nbar" becomes "foo bar" before
			// Truncate(15) shortens it for the menu caption.
			string searchTerm = prms.SelectionText?.ReplaceLineEndings(" ").Trim().Truncate(15) ?? string.Empty;
			// Web search is offered only when the renderer allows copying and the trimmed
			// selection is not blank.
			menuItem_Context_SearchOnWeb.Visible = (prms.EditState & EditStateFlags.Copy) != EditStateFlags.None && !searchTerm.IsNullOrEmptyOrWhitespace();
			menuItem_Context_Copy.Enabled = (prms.EditState & EditStateFlags.Copy) != EditStateFlags.None;
			menuItem_Context_SaveImageAs.Visible = menuItem_Context_CopyImageToClipboard.Visible = prms.HasImageContents && prms.SourceUrl != null;
			menuItem_Context_SearchOnWeb.Text = string.Format(Resources.UI.Controls_base.SearchWebFor, "Google", searchTerm);
			bool isMailAddress = false;
			string linkUrl = prms.UnfilteredLinkUrl;
			if (!string.IsNullOrEmpty(linkUrl))
			{
				try
				{
					// A malformed escape sequence leaves the raw link text as it is.
					linkUrl = Uri.UnescapeDataString(linkUrl);
				}
				catch (UriFormatException)
				{
				}
				if (linkUrl.StartsWith("mailto:", StringComparison.CurrentCultureIgnoreCase))
				{
					linkUrl = linkUrl.Substring(7);
				}
				// Add to Contacts is shown only when the remaining text parses as a mail address.
				if (MailAddressCollection.TryParseFromDisplay(linkUrl, out var _))
				{
					isMailAddress = true;
				}
			}
			menuItem_Context_AddToContacts.Visible = menuItem_Context_Separator1.Visible = isMailAddress;
			menuItem_Context_CopyLinkAddress.Visible = !string.IsNullOrEmpty(prms.LinkUrl);
			// Available reflects the value just assigned even though the menu is not shown yet;
			// Visible would read false while the parent is hidden.
			menuItem_Context_Separator2.Visible = menuItem_Context_CopyLinkAddress.Available || menuItem_Context_CopyImageToClipboard.Available;
			menuItem_Context_Find.Visible = true;
		}
		else
		{
			menuItem_Context_SelectAll.Enabled = false;
			menuItem_Context_Copy.Enabled = false;
			menuItem_Context_SearchOnWeb.Visible = false;
			menuItem_Context_Find.Visible = false;
		}
	}

	private void WebBrowser_ProcessCommandKeys(object sender, KeyEventArgs e)
	{
		// Select-all in the main frame first asks the page script whether attachments are
		// selected. If so, the script selects all attachments and returns true; otherwise the
		// frame's normal SelectAll runs in the callback.
		if (e.KeyData.IsSelectAll())
		{
			e.Handled = true;
			string selectAllScript = "\r\n\t\t\t\t\t\t\t\t\tvar ret = false;\r\n\t\t\t\t\t\t\t\t\tif (typeof(isAttachmentSelected) !== 'undefined' && isAttachmentSelected())\r\n\t\t\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\t\t\tselectAllAttachments();\r\n\t\t\t\t\t\t\t\t\t\tret = true;\r\n\t\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t\tret; ";
			if (webBrowser.Browser != null)
			{
				if (webBrowser.Browser.GetFocusedFrame().IsMain)
				{
					webBrowser.EvaluateJavaScript(selectAllScript, delegate(CefProcessMessage message)
					{
						using CefListValue messageArguments = message.Arguments;
						if (!messageArguments.GetBool(0))
						{
							webBrowser.Browser.GetFocusedFrame().SelectAll();
						}
					});
				}
				else
				{
					webBrowser.Browser.GetFocusedFrame().SelectAll();
				}
				return;
			}
		}
		if (e.KeyData.IsCopy())
		{
			e.Handled = true;
			// The script returns the selected attachment ids, or an undefined value when no
			// attachment is selected. That value arrives as null and triggers a normal text copy.
			string copyScript = "\r\n\t\t\t\t\t\t\t\t\tvar ret;\r\n\t\t\t\t\t\t\t\t\tif (typeof(isAttachmentSelected) !== 'undefined' && isAttachmentSelected())\r\n\t\t\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\t\t\tret = getSelectedAttachmentIDs();\r\n\t\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t\tret; ";
			if (webBrowser.Browser != null)
			{
				if (webBrowser.Browser.GetFocusedFrame().IsMain)
				{
					webBrowser.EvaluateJavaScript(copyScript, delegate(CefProcessMessage message)
					{
						using (CefListValue messageArguments = message.Arguments)
						{
							string attachmentIds = messageArguments.GetString(0);
							if (attachmentIds == null)
							{
								webBrowser.Copy();
							}
							else
							{
								List<Attachment> attachments = getAttachmentsFromAttachmentIds(attachmentIds);
								IMail mail = getMailDisplayInfoFromAttachmentIds(attachmentIds)?.Mail;
								MailAttachmentDataObject dataObj = MailAttachmentDataObject.Create(attachments, mail);
								try
								{
									Clipboard.SetDataObject(dataObj);
								}
								catch (ExternalException)
								{
								}
							}
						}
					});
				}
				else
				{
					webBrowser.Copy();
				}
				return;
			}
		}
		if (e.KeyData == Keys.Space)
		{
			// Space is consumed only when PreviewSelectedAttachments reports that it handled the
			// key.
			e.Handled = PreviewSelectedAttachments();
		}
	}

	private void controlMessageDetail_Resize(object sender, EventArgs e)
	{
		// The link preview label defaults to a third of the control width, e.g. 300 px for a 900
		// px wide control.
		antiphishingLinkView.DefaultWidth = base.Width / 3;
	}

	private void WebBrowser_CopyNeeded(object sender, CopyNeededEventArgs e)
	{
		// The focused frame is captured before the long operation so the image rewrites target the
		// frame where the copy started.
		CefFrame frame = webBrowser.Browser.GetFocusedFrame();
		using HtmlRewriter htmlRewriter = new HtmlRewriter(e.Html);
		Program.LongOperationService.InitOperation(Resources.UI.Forms.Save, delegate()
		{
			// Each copyable image is resolved to a local cached file so the clipboard HTML does
			// not depend on the mail's internal image URLs.
			foreach (var (imageUrl, _) in htmlRewriter.GetCopyableImages())
			{
				using ItemAccessor<MailItem, IMailRepositoryItem> itemAccessor = findItemMail(e.ItemId, notify: false, null, skipTryGetMail: true);
				MailItem mail = itemAccessor.GetApplicationItemIfSet()?.ItemSet.MailItem;
				object data;
				string filenameHint;
				if (mail != null)
				{
					// With a mail, the cache returns the mail's image data; without one, it
					// returns only a cached file path for the URL.
					data = Program.MailImageCache.GetImageData(mail, imageUrl);
					filenameHint = mail.Id + "-" + Path.GetFileName(imageUrl);
				}
				else
				{
					data = Program.MailImageCache.GetFilePath(imageUrl);
					filenameHint = imageUrl;
				}
				if (data != null)
				{
					// The page marks images by the lowercase hex MD5 of their original URL in
					// data-orig-src, so the same hash is built here to find the matching img
					// element.
					byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(imageUrl));
					StringBuilder hashText = new StringBuilder();
					for (int i = 0; i < hash.Length; i++)
					{
						hashText.AppendFormat("{0:x2}", hash[i]);
					}
					// The cache may return a path string, raw bytes or an ImageData object; bytes
					// are written to the cache to obtain a path, and any other type skips the
					// image.
					if (!(data is string path))
					{
						if (data is byte[] imageBytes)
						{
							path = Program.MailImageCache.SaveImageToCache(filenameHint, imageBytes);
						}
						else
						{
							if (!(data is ImageData { Data: var imageDataBytes, MimeType: var mimeType }))
							{
								continue;
							}
							string extension = WebUtils.GetFileExtensionFromMimeType(mimeType) ?? "";
							// The MIME type adds a missing extension, e.g. hint "42-logo" with
							// image/png data becomes "42-logo.png".
							if (extension.Length > 0 && !filenameHint.EndsWith(extension))
							{
								filenameHint += extension;
							}
							// ImageData without bytes falls back to the cache's existing file
							// path.
							path = ((imageDataBytes != null) ? Program.MailImageCache.SaveImageToCache(filenameHint, imageDataBytes) : Program.MailImageCache.GetFilePath(imageUrl));
						}
					}
					string url = new Url(path).ToString();
					frame.ExecuteJavaScript("var el = $('img[data-orig-src=\"" + hashText.ToString().ToLower() + "\"]'); if (el.length > 0) el[0].src = '" + url + "';", frame.Url, 0);
				}
				else
				{
					string imageSrc = new Url(imageUrl).ToString();
					// Images with no data have their data-orig-src cleared.
					frame.ExecuteJavaScript("$('img[data-orig-src=\"" + imageSrc + "\"]').attr('data-orig-src', '');", frame.Url, 0);
				}
			}
			string html = htmlRewriter.GetCopyableHtml();
			// The clipboard object gets both the HTML with copyable images removed and the
			// rewritten copyable HTML.
			Clipboard.SetDataObject(new MailHtmlDataObject(e.Folder, htmlRewriter.RemoveCopyableImages().DocumentNode.OuterHtml, html));
		});
	}

	protected internal virtual bool ShouldReadInPlainText()
	{
		// A per-view format choice overrides the global plain-text setting.
		if (desiredMessageFormat.HasValue)
		{
			return desiredMessageFormat.Value == MessageFormatType.PlainText;
		}
		return Program.Settings.ReadInPlaintext;
	}

	private ContactItem findContact(MailAddress address)
	{
		// Results are cached per address, including null when nothing matched, so repeated lookups
		// skip the account search.
		if (!currentContacts.TryGetValue(address, out var contact))
		{
			// Contacts with a caption sort first, then those with an avatar; for example, a
			// captioned contact without an avatar beats an uncaptioned one with an avatar.
			currentContacts[address] = (contact = Program.AccountManager.FindContactByEmailAndDisplayName(address.Address, address.Name, linkedContacts: true, useMsExchange: true).OrderBy((ContactItem ci) => (ci.BaseCaption == null) ? 1 : 0).ThenBy((ContactItem ci) => (ci.Avatar == null) ? 1 : 0)
				.FirstOrDefault());
		}
		return contact;
	}

	private Rectangle getRectFromJSRect(CefDictionaryValue rectDictionary)
	{
		int left = (int)rectDictionary.GetDouble("left");
		int top = (int)rectDictionary.GetDouble("top");
		int right = (int)rectDictionary.GetDouble("right");
		int bottom = (int)rectDictionary.GetDouble("bottom");
		// Width and height come from the edge differences before scaling, e.g. left 10 and right
		// 110 give width 100.
		return new Rectangle(this.Scale(left), this.Scale(top), this.Scale(right - left), this.Scale(bottom - top));
	}

	private static string getMessageIdFromUrl(string url)
	{
		if (string.IsNullOrEmpty(url))
		{
			return null;
		}
		if (url.StartsWith("msg://dummy_read/"))
		{
			url = url.Substring("msg://dummy_read/".Length);
		}
		int idx = url.IndexOf('/', StringComparison.Ordinal);
		if (idx != -1)
		{
			url = url.Substring(0, idx);
		}
		return url;
	}

	public Rectangle ExtractLinkRect(CefListValue messageArguments, int dictIndex, int index)
	{
		// The scale factor sits at index + 2, after the two content offsets at index and index +
		// 1; the rectangle dictionary is at dictIndex.
		double scale1 = UIUtils.GetScaleFactor(messageArguments, index + 2);
		double scale2 = (double)webBrowser.Zoom / 100.0;
		Rectangle linkRect;
		using (CefDictionaryValue rectDictionary = messageArguments.GetDictionary(dictIndex))
		{
			// Edges are multiplied by both the scale factor and the browser zoom, e.g. left 100
			// with factor 1.5 and zoom 200 gives 300.
			int left = (int)(rectDictionary.GetDouble("left") * scale1 * scale2);
			int top = (int)(rectDictionary.GetDouble("top") * scale1 * scale2);
			int right = (int)(rectDictionary.GetDouble("right") * scale1 * scale2);
			int bottom = (int)(rectDictionary.GetDouble("bottom") * scale1 * scale2);
			linkRect = new Rectangle(left, top, right - left, bottom - top);
		}
		// The offsets are scaled by the factor only, not by the zoom.
		int contentsX = (int)(messageArguments.GetDouble(index) * scale1);
		int contentsY = (int)(messageArguments.GetDouble(index + 1) * scale1);
		linkRect.X += contentsX;
		linkRect.Y += contentsY;
		return linkRect;
	}

	protected string ExtractLinkUrl(CefListValue messageArguments, int index)
	{
		string linkUrl = messageArguments.GetString(index);
		if (!string.IsNullOrEmpty(linkUrl))
		{
			// Line breaks are removed before unescaping, so a link wrapped in the markup still
			// resolves as one URL.
			linkUrl = linkUrl.Replace("\r", "").Replace("\n", "");
			try
			{
				linkUrl = Uri.UnescapeDataString(linkUrl);
			}
			catch (UriFormatException)
			{
			}
			// Relative links are resolved against the main frame's URL.
			linkUrl = MsgProtocol.CreateAbsoluteUrl(webBrowser.Browser.GetMainFrame().Url, linkUrl);
			if (Uri.TryCreate(linkUrl, UriKind.Absolute, out var uri) && uri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(uri.LocalPath))
			{
				linkUrl = "file://" + uri.LocalPath;
			}
		}
		return linkUrl;
	}

	protected virtual void ShowAntiphishingView(string linkUrl, Rectangle linkRect)
	{
		// An empty URL hides the preview label instead of showing blank text.
		if (string.IsNullOrEmpty(linkUrl))
		{
			antiphishingLinkView.Visible = false;
			return;
		}
		antiphishingLinkView.SetText(linkUrl);
		antiphishingLinkView.Top = base.Height - antiphishingLinkView.Height;
		antiphishingLinkView.Width = Math.Min(antiphishingLinkView.Width, base.ClientSize.Width - 1);
		Point labelLocation = webBrowser.PointToClient(base.PointToScreen(new Point(1, antiphishingLinkView.Top)));
		Rectangle labelBounds = new Rectangle(labelLocation, antiphishingLinkView.Size);
		// The label area is grown by 10 px on each side so links just next to the label also count
		// as covered.
		labelBounds.Inflate(10, 10);
		bool linkLeftSide = true;
		// When the link would be hidden, the label moves to the side away from the link and may
		// shrink, but never below half the client width. For example, with an 800 px client and a
		// link starting at x 500, the label stays left and is at most 500 px wide.
		if (linkRect.IntersectsWith(labelBounds))
		{
			if (linkRect.Left > base.ClientSize.Width / 2)
			{
				antiphishingLinkView.Width = Math.Max(base.ClientSize.Width / 2, Math.Min(antiphishingLinkView.Width, linkRect.X));
			}
			else
			{
				linkLeftSide = false;
				antiphishingLinkView.Width = Math.Max(base.ClientSize.Width / 2, Math.Min(antiphishingLinkView.Width, base.ClientSize.Width - linkRect.Right));
			}
		}
		if (linkLeftSide)
		{
			antiphishingLinkView.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			antiphishingLinkView.Left = webBrowser.Left;
		}
		else
		{
			antiphishingLinkView.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			antiphishingLinkView.Left = base.Width - antiphishingLinkView.Width;
		}
		antiphishingLinkView.Visible = true;
		antiphishingLinkView.BringToFront();
		antiphishingLinkView.Invalidate();
	}

	private bool SaveImageToFile(IImageHandler imageHandler, string target)
	{
		try
		{
			using FileStream targetStream = new FileStream(target, FileMode.Create, FileAccess.ReadWrite);
			Exception exception = null;
			using (formProgress progressDialog = new formProgress(Resources.UI.Forms.Save, delegate(IWin32Window own, BackgroundWorker worker, DoWorkEventArgs ea, CancellationToken cancellationToken)
			{
				Stream dataStream = null;
				try
				{
					dataStream = imageHandler.GetDataStream();
					if (dataStream != null)
					{
						// The worker is passed to the copy, presumably so it can report progress
						// to the dialog.
						dataStream.CopyStream(targetStream, worker);
						return;
					}
					// A handler that yields no stream is reported as not downloaded.
					throw new NotDownloadedException();
				}
				catch (Exception ex)
				{
					// Errors are kept and rethrown after the dialog closes, so the outer catch
					// shows them on the UI thread.
					exception = ex;
				}
				finally
				{
					if (dataStream != null)
					{
						imageHandler.CloseDataStream(dataStream);
					}
				}
			}, true))
			{
				progressDialog.ShowDialog();
			}
			if (exception != null)
			{
				throw exception;
			}
			return true;
		}
		catch (Exception ex)
		{
			// Any failure is shown to the user and the method returns false; true means the data
			// was fully written.
			MessageBox.Show(string.Format(Resources.UI.Forms.ErrorWhenSavingFile, ex.Message), Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		return false;
	}

	private bool SaveImageToFile(System.Drawing.Image image, string target)
	{
		try
		{
			using (FileStream targetStream = new FileStream(target, FileMode.Create, FileAccess.ReadWrite))
			{
				using (formProgress progressDialog = new formProgress(Resources.UI.Forms.Save, delegate
				{
					// The image is written in the format it was loaded from.
					image.Save(targetStream, image.RawFormat);
				}, true))
				{
					progressDialog.ShowDialog();
				}
			}
			return true;
		}
		catch (Exception ex)
		{
			MessageBox.Show(string.Format(Resources.UI.Forms.ErrorWhenSavingFile, ex.Message), Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		return false;
	}

	private string TryGetFileNameForImage(IImageHandler imageHandler, out System.Drawing.Image image)
	{
		image = null;
		string name = imageHandler.GetName();
		// A name that already has an extension is returned without reading the image.
		if (!string.IsNullOrEmpty(Path.GetExtension(name)))
		{
			return name;
		}
		try
		{
			System.Drawing.Image tmpImage = null;
			Stream dataStream = imageHandler.GetDataStream();
			if (dataStream != null)
			{
				try
				{
					using (formProgress progressDialog = new formProgress(Resources.UI.Forms.Save, delegate
					{
						try
						{
							// Data that is not a decodable image leaves tmpImage null, and the
							// name is returned unchanged.
							tmpImage = System.Drawing.Image.FromStream(dataStream);
						}
						catch (ArgumentException)
						{
						}
					}, true))
					{
						progressDialog.ShowDialog();
					}
					if (tmpImage == null)
					{
						return name;
					}
					// The decoded format names the extension, e.g. "photo" holding PNG data
					// becomes "photo.png".
					string extension = new ImageFormatConverter().ConvertToString(tmpImage.RawFormat)?.ToLower();
					name = Path.ChangeExtension(name, extension);
				}
				finally
				{
					imageHandler.CloseDataStream(dataStream);
					// The decoded image is handed back through the out parameter so callers need
					// not decode it again.
					image = tmpImage;
				}
			}
		}
		catch
		{
		}
		return name;
	}

	private void menuContext_Opening(object sender, CancelEventArgs e)
	{
		if (webBrowser.Browser == null)
		{
			// Without a browser the menu is not opened at all.
			e.Cancel = true;
			return;
		}
		if (tryGetMail(menuContext.Tag as string, out var mmsg))
		{
			if (mmsg.MailItem != null)
			{
				// The item is disabled when the message headers mark it as an iMIP message.
				menuItem_Context_CreateMeetingFromMessage.Enabled = !ImipProcessor.IsImipByHeader(mmsg.OriginalMail);
				menuItem_Context_Flag.Checked = mmsg.MailItem?.Flagged ?? false;
				menuItem_Context_MarkAsRead.Enabled = mmsg.IsUnread;
				menuItem_Context_MarkAsUnread.Enabled = !mmsg.IsUnread;
			}
			// The mail under the menu is kept in contextMenuMailItem; null means no mail was found
			// for the stored id.
			contextMenuMailItem = mmsg.MailItem;
		}
		else
		{
			contextMenuMailItem = null;
		}
		bool readonlyFolder = contextMenuMailItem?.Folder?.IsReadOnly ?? false;
		// Archive is offered for archivable folders, or for Gmail all-mail or label folders when
		// the mail carries the "\\Inbox" category.
		menuItem_Context_MoveToArchive.Visible = contextMenuMailItem != null && (contextMenuMailItem.Folder.IsArchivableFolder() || (contextMenuMailItem.Folder.IsGmailAllOrLabelFolder() && contextMenuMailItem.CategoryNames.Contains("\\Inbox")));
		menuItem_Context_SendLater.Visible = (contextMenuMailItem?.CanChangeSendAfter ?? false) && !readonlyFolder;
		bool isSentMail = contextMenuMailItem?.Flags.HasFlag(MailFlags.Sent) ?? false;
		menuItem_Context_WatchForReply.Visible = isSentMail && !readonlyFolder;
		menuItem_Context_Forward_Resend.Visible = isSentMail;
		menuItem_Context_Snooze.Visible = !isSentMail && !readonlyFolder;
		menuItem_Context_Snooze_Separator2.Visible = menuItem_Context_Snooze_Unsnooze.Visible = contextMenuMailItem?.EverSnoozed == true;
		// Each chained assignment with "&& true" just passes the value along, so all these items
		// are shown exactly when a mail was found.
		menuItem_Context_Flag.Visible = menuItem_Context_MarkAsRead.Visible = (menuItem_Context_MarkAsUnread.Visible = (menuItem_Context_Delete.Visible = (menuItem_Context_MoveToFolder.Visible = (menuItem_Context_CopyToFolder.Visible = (menuItem_Context_Tag.Visible = (menuItem_Context_Separator5.Visible = contextMenuMailItem != null) && true))) && true));
		menuItem_Context_EditNote.Visible = (menuItem_Context_Separator6.Visible = contextMenuMailItem != null) && true;
		// All these items are enabled exactly when the folder is not read-only.
		menuItem_Context_Flag.Enabled = (menuItem_Context_Snooze.Enabled = (menuItem_Context_Delete.Enabled = (menuItem_Context_MoveToFolder.Enabled = (menuItem_Context_Tag.Enabled = !readonlyFolder) && true) && true) && true);
		// These settings replace the read and unread states set above, also taking a read-only
		// folder into account.
		menuItem_Context_MarkAsRead.Enabled = !readonlyFolder && contextMenuMailItem?.IsUnread == true;
		menuItem_Context_MarkAsUnread.Enabled = !readonlyFolder && contextMenuMailItem?.IsUnread == false;
		if (contextMenuMailItem == null)
		{
			// With no mail, Snooze and Watch for Reply stay hidden whatever was computed above.
			menuItem_Context_Snooze.Visible = (menuItem_Context_WatchForReply.Visible = false);
		}
		if (Program.MailClassificationFeature.ReclassificationEnabledForAccount(contextMenuMailItem?.Account, false))
		{
			menuItem_Context_Classification.Visible = true;
		}
		else
		{
			menuItem_Context_Classification.Visible = false;
		}
		menuItem_Context_EditNote.Text = ((contextMenuMailItem != null && contextMenuMailItem.HasNotes) ? Resources.UI.Controls_base.EditNote : Resources.UI.Controls_base.AddNote);
		if (!readonlyFolder)
		{
			// Tag state is refreshed only when tags can be edited.
			menuItem_Context_Tag.RefreshState();
		}
		UpdateRulesMenuItem(menuItem_Context_CreateRuleFromMessage, menuContext.Tag as string);
		menuItem_Context_Translate.Visible = Program.Settings.EnableMessageTranslating && Program.LicensingManager.CanOfferTranslate() && contextMenuMailItem != null;
		// Both AI reply items require the branded AI feature and the user setting.
		menuItem_Context_Reply_ReplyWithAI.Visible = BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && Program.Settings.EnableArtificialIntelligence;
		menuItem_Context_ReplyAll_ReplyWithAI.Visible = BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && Program.Settings.EnableArtificialIntelligence;
	}

	private void menuItem_Context_Copy_Click(object sender, EventArgs e)
	{
		webBrowser.Copy();
	}

	private void menuItem_Context_SelectAll_Click(object sender, EventArgs e)
	{
		webBrowser.Browser.GetFocusedFrame().SelectAll();
	}

	private void menuItem_Context_Properties_Click(object sender, EventArgs e)
	{
		viewProperties(menuContext.Tag as string);
	}
}
