using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using MailClient.Protocols.Exchange;
using MailClient.Resources.UI;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.Settings.Client;
using MailClient.UI.Mail;
using MailClient.Utils;
using MailClient.Utils.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using static MailClient.UI.Mail.BaseCommonOperations;
using MailClient.UI.Categories;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using MailClient.Storage.Mail.Data;
using static MailClient.Utils.ResourcesUtils;
using MailClient.Storage.Application;
#if MAC
using MacBridge;
#endif

namespace MailClient.UI.Controls.ControlMessageDetail
{
	public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
	{
		private void webBrowser_LoadEnd(object sender, LoadEndEventArgs e)
		{
			// Error equal to System.Net.WebExceptionStatus.RequestCanceled -> -3 which is a intermediate state and should agnored, full Error code list: https://code.google.com/p/chromiumembedded/source/browse/cef_net/include/cef_errors.h
			if (e.HttpStatusCode == -3)
			{
				return;
			}

			if (IsDisposed)
			{
				return;
			}

			htmlLoaded = true;

			panelCurtain.Visible = false;

			antiphishingLinkView.Hide();

			if (e.Frame.Url == "about:blank")
			{
				if (allMessages.Count == 0)
				{
					currentContacts.Clear();
				}

				return;
			}

			// Loading Progress
			if (allMessages.Count == 0)
			{
				progressBar.StopInfiniteProgress();
				loadingTimer.Enabled = false;
				return;
			}

			if (e.HttpStatusCode != 200)
			{
				return;
			}

			if (e.Frame.IsMain)
			{
				loadingMessages.Clear();
				displayedMessages.Clear();

				// 1. Load CSS - Part 1
				if (ColorCache.Shared.NeedsUpdate)
				{
					updateInNextPaint = true;
					ColorCache.Shared
						.ScheduleUpdate(this, ThemeManager.Instance.GetActiveTheme(this));
				}

				if (updateCSSNeeded || mainCssJs == null)
				{
					mainCssJs = WebBrowserJsUtils.GenerateInsertNewStyleJS(updateMainCss(), "maincss");
					updateCSSNeeded = false;
				}

				webBrowser.ExecuteJavaScript(mainCssJs);

				if (baseCssJs1 == null)
				{
					baseCssJs1 = WebBrowserJsUtils.GenerateInsertNewStyleJS(ReadManifestResourceTextFile("MailClient.SharedCSS.MessageDetail_main.css"));
				}

				if (baseCssJs2 == null)
				{
					baseCssJs2 = WebBrowserJsUtils.GenerateInsertNewStyleJS(ReadManifestResourceTextFile("MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.css"), "basecss");
				}

				webBrowser.ExecuteJavaScript(baseCssJs1);
				webBrowser.ExecuteJavaScript(baseCssJs2);

				// 2. Load HTML
				if (string.IsNullOrEmpty(mainFrameHtml))
				{
					string previousMore = string.Format(HtmlConversion.HtmlConversion.HtmlEscape(Controls_base.ShowOlderEmails), "<span id='previous_count'></span>");
					string previousOne = (IsResourceLocalized(Controls_base.ResourceManager, "Show1OlderEmail")
						? "<div id='previous_one' style='display: none' tabindex='0'  role='button'>" + HtmlConversion.HtmlConversion.HtmlEscape(Controls_base.Show1OlderEmail) + "</div>"
						: string.Empty);
					string olderEmailsHtml = $@"<div id='previous_more' style='display: none' tabindex='0' role='button' >{previousMore}</div>{previousOne}";

					if (ISCommunicationHistory)
					{
						previousMore = string.Format(Controls_base.ShowOlderMessagesWithCount, "<span id='previous_count'></span>");
						previousOne = (IsResourceLocalized(Controls_base.ResourceManager, "Show1OlderMessage")
							? "<div id='previous_one' style='display: none' tabindex='0'  role='button'>" + HtmlConversion.HtmlConversion.HtmlEscape(Controls_base.Show1OlderMessage) + "</div>"
							: string.Empty);
						olderEmailsHtml = $@"<div id='previous_more' style='display: none' tabindex='0' role='button' >{previousMore}</div>{previousOne}";
					}

					mainFrameHtml = $@"
					<div id='previous'>
						<div id='previous_content' style='visibility: hidden'>
							<div id='previous_topPart'></div>
							<div class='previous_hr'></div>
							<div id='previous_text' style='display: none'>{olderEmailsHtml}</div>
							<div class='previous_hr'></div>
						</div>
					</div>
					<div id='previous_spaceHolder'></div>
					</div>
					<div id='scroll_container'>
						<div id='main'>
							<div id='scrollHelper'></div>
							<div id='message_upper_space'></div>
						</div>
					</div>
					<div id='bottom_info'><div id='bottom_info_content'>{HtmlConversion.HtmlConversion.HtmlEscape(Controls_base.NewMessageHasBeenAddedToConversation)}</div></div>";
				}

				webBrowser.SetInnerHtml(mainFrameHtml);

				// 3. Load JS
				if (string.IsNullOrEmpty(mainAndTouchZoomJs))
				{
					StringBuilder sb = StringBuilderCache.Acquire();
					AppendManifestResourceTextFile(sb, "MailClient.SharedJS.MessageDetail_main_shared.js");
					AppendManifestResourceTextFile(sb, "MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail_main.js");
					AppendManifestResourceTextFile(sb, "MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail_touchZoom.js");
					mainAndTouchZoomJs = StringBuilderCache.GetStringAndRelease(sb);
				}

				webBrowser.ExecuteJavaScript(mainAndTouchZoomJs, "message_detail_main", e.Frame);
				
				if (Program.Settings.EnableEmailFadeInAnimation)  {
					bool detectSlowFadeIn = false;

#if WINDOWS
					// This check is because of performances on Intel Graphics
					if (AppPerformanceUtils.IsIntelGraphicsCardInQuestionableModel())
					{
						detectSlowFadeIn = true;
					}
#endif

					webBrowser.ExecuteJavaScript($@"
						if (document.getElementById('main')) {{
							document.getElementById('main').setAttribute('fade-in-enabled', '');
							fadeInEnabled = true;
							detectSlowFadeIn = {(detectSlowFadeIn ? "true" : "false")};
						}}	
					", e.Frame);
				}

				webBrowser.ExecuteJavaScript($" if (typeof(updateScrollbar) !== 'undefined') updateScrollbar();", e.Frame);

				// 4. Add My Mail Addresses
				StringBuilder sbAdresses = StringBuilderCache.Acquire();
				sbAdresses.Append("myAddresses = [");

				List<string> distinctMailAlt = Program.AccountManager.Accounts.OfType<MailAccount>().SelectMany(ma => ma.MailAddresses.Select(a => a.Address)).Distinct().ToList();

				for (int i = 0; i < distinctMailAlt.Count; i++)
				{
					if (i > 0)
					{
						sbAdresses.Append(", ");
					}

					sbAdresses.Append('\'');
					JsUtils.AppendJavaScriptStringEncode(sbAdresses, distinctMailAlt[i]);
					sbAdresses.Append('\'');
				}

				sbAdresses.AppendLine("];");
				string js = StringBuilderCache.GetStringAndRelease(sbAdresses);
				webBrowser.ExecuteJavaScript(js, "myAddresses", e.Frame);

				// 5. Show additional infos
				if (updateAdditionalInfoJs == null)
				{
					updateAdditionalInfoJs = " if (typeof(updateAdditionalInfo) !== 'undefined') updateAdditionalInfo('" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(getAdditionalInfoHtml(), false) + "');";
				}

				webBrowser.ExecuteJavaScript(updateAdditionalInfoJs, e.Frame);

				currentContacts.Clear();

				if (parentForm == null)
				{
					parentForm = FindForm();

					if (parentForm != null)
					{
						parentForm.Layout += ParentForm_Layout;
						parentFormWasMinimized = parentForm.WindowState == FormWindowState.Minimized;
					}
				}

				avatarCache.Init(ScaleUtils.Scale(this, AvatarHelper.StandardAvatarSize));

				// 6. Add messages 
				StringBuilder messageSb = StringBuilderCache.Acquire();

				int count;

				if (allMessages.Count > 40)
				{
					count = 30;
				}
				else
				{
					count = allMessages.Count;
				}

				bool dynLoading = allMessages.Count > count;

				bool useUnreadDisplay = true;
				int indexFirstUnread = -1;
				int indexCurrent = -1;

				if (expandAutomatically && expandUnread && !forcedScrollToTop)
				{
					int countUnread = 0;

					if (LatestOnTop)
					{
						for (int i = 0; i < allMessages.Count; i++)
						{
							if (indexCurrent == -1 && allMessages[i].Equals(currentMessageInfo))
							{
								indexCurrent = i;
							}

							if (allMessages[i].IsUnread)
							{
								if (indexFirstUnread == -1)
								{
									indexFirstUnread = i;
								}

								countUnread++;
							}

							if (countUnread > 30)
							{
								useUnreadDisplay = false;
								break;
							}
						}
					}
					else
					{
						for (int i = allMessages.Count - 1; i >= 0; i--)
						{
							if (indexCurrent == -1 && allMessages[i].Equals(currentMessageInfo))
							{
								indexCurrent = i;
							}

							if (allMessages[i].IsUnread)
							{
								if (indexFirstUnread == -1)
								{
									indexFirstUnread = i;
								}

								countUnread++;
							}

							if (countUnread > 30)
							{
								useUnreadDisplay = false;
								break;
							}
						}
					}
				}

				if (currentMessageInfo != null && indexCurrent == -1)
				{
					indexCurrent = allMessages.IndexOf(currentMessageInfo);
				}

				int loadedOlder = 0;
				IEnumerable<MessageDisplayInfo> toInsert;
				if (forcedScrollToTop)
				{
					toInsert = allMessages.Take(count);
					loadedOlder = allMessages.Count - count;
					dynLoading = true;
				}
				else if (LatestOnTop)
				{
					int displayFirstIndex = indexCurrent >= 0 ? indexCurrent : indexFirstUnread;
					if (displayFirstIndex > count)
					{
						toInsert = allMessages.Skip(displayFirstIndex).Take(count);
						loadedOlder = displayFirstIndex;
						dynLoading = true;
					}
					else
					{
						toInsert = allMessages.Take(count);
					}
				}
				else
				{
					int displayFirstIndex = indexCurrent >= 0 ? indexCurrent : indexFirstUnread;
					if (displayFirstIndex >= 0 && displayFirstIndex < allMessages.Count - count)
					{
						toInsert = allMessages.Skip(displayFirstIndex).Take(count);
						loadedOlder = (allMessages.Count - displayFirstIndex) - toInsert.Count();
						dynLoading = true;
					}
					else
					{
						toInsert = allMessages.Skip(allMessages.Count - count).Take(count);
					}
				}

				messageSb.Clear();
				messageSb.Append("if (typeof(isLoaded) !== 'undefined') {");

				InsertMessagesInternal(toInsert, LatestOnTop ? -1 : 0, false, false, messageSb);

				if (!forcedScrollToTop)
				{
					bool first = true;

					foreach (MessageDisplayInfo messageInfo in toInsert)
					{
						bool isCurrentMessage = messageInfo.Equals(currentMessageInfo) || (!useUnreadDisplay && first && indexCurrent == -1);
						bool isUnread = messageInfo.IsUnread;

						if (allMessages.Count == 1 || ((isCurrentMessage || (isUnread && expandUnread && useUnreadDisplay)) && expandAutomatically))
						{
							string messageId = findMessageIdByInfo(messageInfo);
							messageSb.Append(GetJavaScript("expandMessage", messageId, isCurrentMessage));
						}

						first = false;
					}
				}

				if (webBrowser.Zoom != 100)
				{
					messageSb.AppendFormat("setZoom({0});", (webBrowser.Zoom / 100f).ToString(CultureInfo.InvariantCulture));
				}

				if (parentFormWasMinimized)
				{
					messageSb.AppendLine("windowIsMinimized = true;");
				}

				messageSb.AppendFormat("latestOnTop = {0};", LatestOnTop.ToString().ToLowerInvariant());
				messageSb.AppendFormat("scrollToMiddle = {0};", (!LatestOnTop).ToString().ToLowerInvariant());

				messageSb.AppendLine("if (resize) requestAnimationFrame(resize);");
				messageSb.Append("addFolderResizeObserver();");

				if (afterLoadScriptActions.Count > 0)
				{
					foreach (var Action in afterLoadScriptActions)
					{
						foreach (var item in Action())
						{
							messageSb.Append(item);
						}
					}

					afterLoadScriptActions.Clear();
				}

				if (dynamicMessagesLoading | dynLoading)
				{
					messageSb.Append("dynamicMessagesLoading = true; ");

					if (loadedOlder > 0)
					{
						messageSb.AppendFormat("setTotalMailCountWithLatestOnDemand({0}, {1}); }}", allMessages.Count, loadedOlder);							
					}
					else
					{
						messageSb.AppendFormat("setTotalMailCount({0}); }}", allMessages.Count);
					}
				}
				else
				{
					messageSb.Append("}");
				}

				string messagesString = messageSb.ToStringRetryOnce();

				ExecuteJavaScriptWithTestAssert(messagesString, "message_detail_messages", e.Frame);
				StringBuilderCache.Release(messageSb);
				avatarCache.Clear();

				forcedScrollToTop = false;

				return;
			}

			loadingMessages.Remove(e.Frame.Url);

			if (loadingMessages.Count == 0)
			{
				loadingTimer.Enabled = false;
				progressBar.StopInfiniteProgress();
			}

			string messageId2 = getMessageIdFromUrl(e.Frame.Url);

			string cJS = "var messageId = '" + messageId2 + "'; applyBodyStyles();";

			if (!UseConversations)
			{
				cJS += "showAllBlockquotes();";
			}

			ExecuteJavaScriptWithTest(cJS, e.Frame);

			if (tryGetMail(messageId2, out MailDisplayInfo info))
			{
				if (info.AttemptedURLs.Count > 0)
				{
					if (Program.Settings.PrivacyExternalContentOption == PrivacyExternalContentOption.NeverToAll && !Program.LicensingManager.IsFeatureRestricted(null, FeatureRestriction.RestrictedFeature.MailTracking) && !info.HasTrackingPixel)
					{
						info.ReloadAndAllowImages = true;
					}
					else
					{
						ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId2 + "', 'info_unsafe_content');");
					}
				}
				else
				{
					ExecuteJavaScriptWithTest("hideAdditionalInfo('" + messageId2 + "', 'info_unsafe_content');");
				}

				if (info.AttemptedTrackingProviders.Count > 0 && Program.Settings.ShowEmailTrackingBar == true && !Program.LicensingManager.IsFeatureRestricted(null, FeatureRestriction.RestrictedFeature.MailTracking))
				{
					ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId2 + "', 'info_tracking_pixel');");
					ExecuteJavaScriptWithTest($"showAdditionalInfo('{messageId2}', 'info_tracking_pixel_provider', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(string.Join(", ", info.AttemptedTrackingProviders), false)}');");
				}
				else
				{
					ExecuteJavaScriptWithTest("hideAdditionalInfo('" + messageId2 + "', 'info_tracking_pixel');");
				}

				if (info.HasTrackingPixel && info.DisplayUnsafeContent && Program.LicensingManager.IsFeatureRestricted(null, FeatureRestriction.RestrictedFeature.MailTracking))
				{
					ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId2 + "', 'info_tracking_pixel_can_block');");
				}
				else
				{
					ExecuteJavaScriptWithTest("hideAdditionalInfo('" + messageId2 + "', 'info_tracking_pixel_can_block');");
				}


				if (info.LoadUnreferencedAttachments && info.LinkedResources.Any())
				{
					info.LoadUnreferencedAttachments = false;
					ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId2 + "', 'attachments'); ");
					addAttachments(messageId2, info.LinkedResources.Values.ToList());
				}

				if (info.Decoder != null)
				{
					info.Decoder.Info.StateChanged += cryptoDecoderInfo_StateChanged;
					ExecuteJavaScriptWithTestAssert(GetCryptoJS(info.Decoder, messageId2, addControl: true));

					ShowPublicKeyImportHint(info, messageId2);
				}
				else
				{
					ShowPublicKeyImportHint(info, messageId2);
				}

				if (BrandingUtils.ShowAttachmentImagesAfterEmailBody && info.View != null && info.View.Attachments.Count > 0)
				{
					AddImagesToHtmlDocument(info.View, e.Frame);
				}

				AddImipDetailsToHtmlDocument(info, messageId2, e.Frame);

				if (info.MailItem != null)
				{
					AddCertificateUIToHtmlDocument(info.MailItem, messageId2, delete: false, frame: e.Frame);
					AddCertificateUIToHtmlDocument(info.MailItem, messageId2, delete: true, frame: e.Frame);
					AddInvitationDetailsToHtmlDocument(info, e.Frame, messageId2);

					if (info.NotDownloaded)
					{
						if ((info.MailItem.Flags & Storage.Mail.MailFlags.Deleted) != 0)
						{
							ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId2 + "', 'info_download_next_time');");
						}
						else
						{
							ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId2 + "', 'info_download_message');");
						}
					}
				}

				if (!info.Mail.MimeStructure.ContentType.MediaType.Equals("text/plain"))
				{
					if (Program.Settings.ReplaceEmoticonsOnRead)
					{
						Program.EmoticonManager.ReplaceEmoticons(webBrowser, e.Frame);
					}
				}
				CheckAndAddPgpUI(e.Frame, info, messageId2, false, () => {
					info.WhenHeadersReadyAsync(GetMessageCancellationToken(messageId2))
						.ContinueWith(task => {
							_ = task.Exception;

							if (task.IsCompletedSuccessfully)
							{
								CheckAndAddDispositionNotifiedUI(info, messageId2);
							}
						});
					CheckAndAddTranslationUI(e.Frame, messageId2, info);
				});

				if (info.ReloadAndAllowImages)
				{
					info.ReloadAndAllowImages = false;
					info.DisplayUnsafeContent = true;
					ExecuteJavaScriptWithTest("reloadUnsafe('" + messageId2 + "');");
				}
			}
			else if (displayedMessages.TryGetValue(messageId2, out MessageDisplayInfo mdi))
			{
				CheckAndAddTranslationUI(e.Frame, messageId2, mdi);
			}

			HighlightTextAfterLoad(e.Frame);
		}

		private void menuImip_Reply_Click(object sender, EventArgs e)
		{
			var uri = GetModifiedItipHandleUri(null);

			if (uri != null)
			{
				HandleImipUserAction(uri);
			}
		}

		private void menuImip_DoNotSendReply_Click(object sender, EventArgs e)
		{
			var uri = GetModifiedItipHandleUri("noreply");

			if (uri != null)
			{
				HandleImipUserAction(uri);
			}
		}

		private void menuImip_ReplyWithComment_Click(object sender, EventArgs e)
		{
			var comment = MailClient.UI.Schedule.CommonOperations.GetComment(null);

			if (comment == null)
			{
				return;
			}

			var uri = GetModifiedItipHandleUri("comment", comment);

			if (uri != null)
			{
				HandleImipUserAction(uri);
			}
		}

		private Uri GetModifiedItipHandleUri(string additionCommand, string additionData = null)
		{
			if (menuImip.Tag == null)
			{
				return null;
			}

			var url = menuImip.Tag.ToString();

			if (url == null)
			{
				return null;
			}

			if (additionCommand != null)
			{
				url += "/" + additionCommand;
			}

			if (additionData != null)
			{
				url += "/" + Uri.EscapeDataString(additionData);
			}

			if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
			{
				return null;
			}

			return uri;
		}

		private void CheckAndAddDispositionNotifiedUI(MailDisplayInfo info, string messageId)
		{
			var mail = info.Mail;
			
			var mode = (MailClient.Mail.ReadReceiptMode)Program.Settings.ReturningRequestMode;
			var ignoreMail = mode is (MailClient.Mail.ReadReceiptMode.AskPublic or MailClient.Mail.ReadReceiptMode.AlwaysPublic);

			if (!ignoreMail)
			{
				return;
			}

			var mailItem = info.OriginalMail as Storage.Application.Mail.MailItem;

			if (mailItem == null)
			{
				return;
			}

			if ((mailItem.Flags & Storage.Mail.MailFlags.DispositionNotificationSent) > 0)
			{
				// Message already has a disposition notification.
				return;
			}

			var exchangeProtocol = mailItem.Folder.Account as ExchangeAccount;

			if (exchangeProtocol is {AutoSendReadReceipt:true})
			{
				return;
			}

			if (!MailAddressCollection.TryParse(mail.Headers["Disposition-Notification-To"], out MailAddressCollection addresses) || addresses.Count == 0)
			{
				return;
			}

			var specialType = mailItem.Folder.SpecialType;

			if (specialType is SpecialFolderType.Outbox or SpecialFolderType.SentItems or SpecialFolderType.ScheduledSent)
			{
				return;
			}

			bool alreadyMarkedAsRead = mailItem.CategoryNames.Any(c => c == "\\Sent" || c == "\\Draft");

			if (alreadyMarkedAsRead)
			{
				return;
			}

			var decodingNeeded = !info.AnyInlinePgpEncrypted ? info.Decoder?.Info is { IsEncrypted: true, Encryption: { EncryptionDecoded: false } } : true;

			// If the folder is Drafts or Templates, we don't want to automatically send a read receipt.
			var forced = specialType == SpecialFolderType.Drafts || specialType == SpecialFolderType.Templates;

			if (mode == (MailClient.Mail.ReadReceiptMode.AskPublicAlways) || decodingNeeded || forced)
			{
				ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId + "', 'info_receipt');");
			}
			else
			{
				sendReadReceipt(mailItem, messageId);
			}
		}

		private void CheckAndAddTranslationUI(CefFrame frame, string messageId, MessageDisplayInfo message)
		{
			if (!Program.Settings.EnableMessageTranslating || !BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport))
			{
				message.IsLoaded = true;
				return;
			}
			var mdi = message as MailDisplayInfo;

			//otherwise there is an error in error report
			message.IsLoaded = true;

			ITranslation translation = mdi?.Translation;

			if (translation != null)
			{
				bool shouldShow = translation.Show;
				string from = translation.From;
				bool isPlain = translation.IsPlain;

				// for plain legacy text, we don't want this, otherwise we could possibly show translation in text/plain on format which has body in text/html
				GetBestDisplayHandler(mdi.View, ShouldReadInPlainText(), out IMimePart handlingPart, out _);

				if (shouldShow && isPlain == (handlingPart?.ContentType.MediaType == "text/plain"))
				{
					ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId + "', 'info_translated'); resize(true); ");
				}
				else
				{
					new DetectedLanguageContext { mdi = mdi, message = message, owner = this, messageId = messageId, frame = frame }.ShowDetectedLanguage(from, false);
				}
			}
			else if (Program.LicensingManager.CanOfferTranslate())
			{
				var passwordNeeded = mdi != null && (mdi.NeedsInlinePgpPassword || mdi.Decoder?.Info is { IsEncrypted: true, Encryption: { EncryptionCertificatePasswordNeeded: true } });

				if (passwordNeeded)
				{
					return; // wait for user to decrypt the inline PGP
				}

				if (mdi != null)
				{
					var id = GetMailId(mdi, out bool mustDispose);

					mustDispose |= mdi.Decoder?.Info?.IsEncrypted == true || mdi.ContainsInlinePgp;

					if (id != null && mustDispose && mdi.View != null && Program.InMemoryTranslationCache.TryGet(id, mdi.View, ShouldReadInPlainText(), out StringBuilder text))
					{
						var js = webBrowser.GetSetInnerHtmlJsBase(text, (list, _html) => list.Add($"document.body.innerHTML = {_html}.replace(/{replace_message_id}/g, messageId);"));
						webBrowser.SetInnerHtml(js, frame);

						applyFrameJS(frame);

						ExecuteJavaScriptWithTest($"hideAdditionalInfo('{messageId}', 'info_translate'); showAdditionalInfo('{messageId}', 'info_translated'); resize(true); ");
						return;
					}
				}

				if (MailTranslationsCache.TryGetBasicInfo(message.Mail.Envelope.MessageId, out string cachedCode, out bool cachedOnline))
				{
					new DetectedLanguageContext { mdi = mdi, message = message, owner = this, messageId = messageId, frame = frame }.ShowDetectedLanguage(cachedCode, cachedOnline);
				}
				else
				{
					webBrowser.EvaluateJavaScript("(document.body ? document.body.innerHTML : '').length;", frame, _html =>
					{
						if (_html is not int bodyLength /* got no body */ || bodyLength >= MailTranslationItem.MaximumLength || bodyLength < 64 /* sufficiently large email */)
						{
							return;
						}

						ExecuteJavaScriptWithTest("showAdditionalInfo('" + messageId + "', 'info_translate');");
						ExecuteJavaScriptWithTest("resize(true);");
					});
				}
			}
		}

		private void HighlightTextAfterLoad(CefFrame frame)
		{
			if (afterLoadSearchTextAction != null)
			{
				StringBuilder text = new StringBuilder();

				MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.GenerateJSArray(text, afterLoadSearchTextAction().Select(a => JsUtils.JavaScriptStringEncodeNoXmlEmbed(a, true)).ToList());
				ExecuteJavaScriptWithTest($"getHighlightor([], true).apply(null, {text.ToString()}, {afterLoadSearchExact.ToString().ToLower()})", frame);
			}
		}
	}
}
