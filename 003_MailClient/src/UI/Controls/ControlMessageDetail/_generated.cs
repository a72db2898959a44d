using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;
using MailClient.HtmlConversion;
using MailClient.Settings;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.Utils.Text;

namespace MailClient.UI.Controls.ControlMessageDetail;

public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
{
    string updateMainCss()
    {
        updateAdditionalInfoJs = null;
        Font uiFont = FontCache.CreateFont(FontManager.UIFont.FontFamily, FontManager.UIFont.SizeInPoints * 1.1f);
        string fontFamily = "'" + uiFont.FontFamily.Name + "'";
        Common.UI.Themes.IColorTheme theme = Common.UI.Themes.ThemeManager.Instance.GetActiveTheme(this);
        ColorCache colors = ColorCache.Shared;
        string rules = "hr { background: " + colors.MailHeaderConversationLine + "; }";
        fontFamily += ",apple-system, BlinkMacSystemFont, Helvetica";
        int leftPadding = this.leftPadding;
        int leftFramePadding = this.leftFramePadding;
        string conversationPadding = $@"
				body > div > #main[conversation=""yes""] {{ display: inline-block; }}
				.mail_container {{ position: sticky; left: {leftPadding}px;}}   #main[conversation=""yes""] .mail_container {{ width: calc(100vw - {leftPadding * 2}px - var(--scrollbarWidth) - 1px); }}";
        // css
        string font = $"font-family: " + fontFamily + "; font-size: " + CommonUIUtils.FontSizeToString(uiFont, CultureInfo.InvariantCulture);
        string linkcolor = "color: " + colors.MailHeaderLink + " ";
        string labelColor = colors.LightLine;
        string bodyColor = colors.MessagePanelBackground;
        string headercolor = colors.MailHeaderBackground;
        string headertextcolor = colors.MailHeaderForeground;
        bool colorUpdate = colors.Inverted;
        string themeSuffix = theme.IsDarkTheme ? "dark" : "light";
        var size = ScaleUtils.Scale(this, new Size(16, 16));
        var cornerRadius = theme.MessageDetailAttachmentCornerRadius;
        var padding = leftPadding - leftFramePadding;
        StringBuilder builder = StringBuilderCache.Acquire(16);
        builder.AppendLine(@$"

				body {{ {font}; }}
				body {{ color-scheme: {themeSuffix}; }}
				body, .mail_container, #previous_topPart {{ background: {bodyColor} }}
				iframe {{  margin-left: {padding}px; }}
				.header {{ color: {headertextcolor} }}
				.header_content {{ padding-left: {leftPadding}px; }}
				.additional_info_container {{ padding-left: {leftPadding}px; }}
				.header a, .header a:visited {{ {linkcolor};  }}
				.header a:hover {{ {linkcolor};  }}
				.header_gray {{ background: {headercolor}; }}
				.onlineStatus {{ border-color: {bodyColor}; }}
				.onlineStatus_gray {{ border-color: {headercolor}; }}
				{rules}
				.mail_container {{  border-color: {colors.MailHeaderConversationLine}; }}
				.avatar_container {{ height:50px; }}
				img.avatar {{
							width:50px; height:50px;
							border-radius: calc(50px / 2); }}
				.image_sign {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("sign", size, colorUpdate)});  }}
				.image_encrypt {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("encrypt", size, colorUpdate)});  }}
				.image_warning {{ background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("warning", size, colorUpdate)});  }}
				.image_note {{ background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("note", size, colorUpdate)});  }}
				.image_info {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("info", size, colorUpdate)});  }}
				.image_translate {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("translate", size, colorUpdate)});  }}
				.image_key {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("key", size, colorUpdate)});  }}
				.image_tracking_pixel {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("tracking_pixel", size, colorUpdate)});  }}
				#previous_text {{  border-color: {colors.MailHeaderConversationLine} }}
				#previous_text {{  background-color: {colors.MailHeaderConversationCountBackground}; color:{colors.MailHeaderConversationCountForeground}; }}
				#previous_text:hover {{  background-color: {colors.MailHeaderConversationCountBackgroundHover}; color:{colors.MailHeaderConversationCountForegroundHover}; }}
				.action_down_arrow:hover {{ background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("arrow_down", size, colorUpdate)}); filter: none; }}
				.action_down_arrow {{ background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("arrow_down", size, false)}); filter: invert(0.6);}}
				.action_reply_arrow {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("reply", size, false)}); filter: invert(0.6); }}
				.action_reply_arrow:hover {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("reply", size, colorUpdate)}); filter: none; }}
				.action_attachment {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("attachment", size, false)}); filter: invert(0.6); }}
				.action_flag {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("flag", size, false)}); }}
				.action_unread {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("unread", size, false)}); }}
				.action_importance {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("important", size, false)}); filter: invert(29%) sepia(100%) saturate(6849%) hue-rotate(355deg) brightness(92%) contrast(121%); }}
				.action_importance_low {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("important", size, false)}); filter: invert(26%) sepia(44%) saturate(3848%) hue-rotate(106deg) brightness(95%) contrast(101%); }}
				.action_sync_state {{  display: none; }}
				.action_sync_state[state='NotUploaded'] {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("up", size, false)}); filter: invert(0.6);}}
				.action_sync_state[state='Moved'] {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("move_mail", size, false)}); filter: invert(0.6);}}
				.theme_switcher_light {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("bright_state", size, true)}); }}
				.theme_switcher_dark {{  background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("night_state", size, true)}); }}
				.communication_subject {{  font-family: {fontFamily}; }}

				.attachment {{  background-color: {colors.MessageDetailAttachmentBackground}; border-radius: {cornerRadius}px; border-color: {colors.MessageDetailAttachmentBorder};  color: {colors.MessageDetailAttachmentText};}}
				.attachment_selected {{  background-color: {colors.MessageDetailAttachmentSelectedBackground}; border-color: {colors.MessageDetailAttachmentSelectedBorder}; color: {colors.MessageDetailAttachmentSelectedText};}}

				#bottom_info_content {{ background-color: {colors.PopupBackground}; color: {colors.PopupForeground}; border-radius: {theme.RoundedCornersRadius}px}}");
        builder.AppendLine(conversationPadding);
        if (theme.IsDarkTheme && Program.Settings.DefaultMessageBackgroudColorUseTheme)
        {
            builder.AppendLine(".header_right { display: block; }");
        }
        bool useNarrowScrollBars = ShouldUseNarrowScrollBars(theme);
        if (useNarrowScrollBars && webBrowser.UseStyledScrollbars)
        {
            float scaleFactor = ScaleUtils.OSScaleFactor.Width;
            float originalBarWidth = SystemInformation.VerticalScrollBarWidth / 2;
            float borderWidth = originalBarWidth >= 8 ? 2.0f : (originalBarWidth > 6 ? 1.0f : 0.0f);
            float ownBarWidth = originalBarWidth / scaleFactor;
            borderWidth /= scaleFactor;
            builder.Append($@"

					.attachments_container::-webkit-scrollbar-thumb
					{{
						background-color : {HtmlOperations.CssUtils.ColorToCSS(theme.ScrollbarThumb.ToArgb())};
						background-clip: padding-box;
					}}

					.attachments_container::-webkit-scrollbar-thumb:hover
					{{
						background-color : {HtmlOperations.CssUtils.ColorToCSS(theme.ScrollbarThumbHover.ToArgb(), alpha: 1)};
					}}

					#scroll_container::-webkit-scrollbar-thumb {{
							border-width: {Math.Floor(ownBarWidth - borderWidth)}px;
						}}

					#scroll_container::-webkit-scrollbar-thumb:hover {{
							border-color:  {HtmlOperations.CssUtils.ColorToCSS(theme.ScrollbarThumbHover.ToArgb())};
						}}

					#scroll_container {{
							border-color: transparent;
							border-right-color: transparent;
							transition: border-color 0.3s linear, border-right-color 0.3s linear;
						}}

					#scroll_container:hover, #scroll_container.scroll_container_focused {{
						border-color:  {HtmlOperations.CssUtils.ColorToCSS(theme.ScrollbarThumb.ToArgb())};
						border-right-color: {bodyColor};
						transition: border-color 0.3s linear, border-right-color 0.3s linear;
					}}

					#scroll_container::-webkit-scrollbar-thumb,
					#scroll_container::-webkit-scrollbar-corner {{
						border-color: inherit;
					}}");
            builder.Append($@"	#scroll_container::-webkit-scrollbar-track {{
					background-color: {bodyColor};
				}}");
        }

        if (useNarrowScrollBars)
        {
            // macOS attachments scrollbar
            builder.Append(@"

					.mac_narrow_scroller .attachments_container {
						margin-right: 2px;
					}

					.mac_narrow_scroller .attachments_container::-webkit-scrollbar {
						width: 5px;
					}

					.mac_narrow_scroller .attachments_container::-webkit-scrollbar-track {
						background: transparent;
					}

					.mac_narrow_scroller .attachments_container::-webkit-scrollbar-thumb {
						border-radius: 999px;
						border: 3px solid transparent;
						background-clip: content-box;
					}

					@media (prefers-color-scheme: light) {
						.mac_narrow_scroller .attachments_container::-webkit-scrollbar-thumb {
							background: rgba(0,0,0,0.35);
						}

						.mac_narrow_scroller .attachments_container:hover::-webkit-scrollbar-thumb {
							background: rgba(0,0,0,0.5);
						}
					}

					@media (prefers-color-scheme: dark) {
						.mac_narrow_scroller .attachments_container::-webkit-scrollbar-thumb {
							background: rgba(255,255,255,0.35);
						}

						.mac_narrow_scroller .attachments_container:hover::-webkit-scrollbar-thumb {
							background: rgba(255,255,255,0.55);
						}
					}

				");
        }

        return StringBuilderCache.GetStringAndRelease(builder);
    }
    
    static bool ShouldUseNarrowScrollBars(Common.UI.Themes.IColorTheme theme = null)
    {
        theme = theme ?? Common.UI.Themes.ThemeManager.Instance.GetActiveTheme();
        return Program.Settings.ScrollbarsStyleOptions == ScrollbarsStyleOptions.Narrow ||
               Program.Settings.ScrollbarsStyleOptions == ScrollbarsStyleOptions.Auto && !theme.UseSystemScrollbar;
    }

    static string getAdditionalInfoHtml()
    {
        string translate_link_mask = string.Format(Resources.UI.Controls_base.TranslateMessageQuestion.HtmlEscape(), "<span class='info_language'></span>",
                                                    string.Format("<a href='"+"info:translate_now/" + "'>{0}</a>",
                                                               Resources.UI.Controls_base.TranslateNow.HtmlEscape()),
                                                    string.Format("<a href='"+ "info:translate_never/" + "'>{0}</a>",
                                                               Resources.UI.Controls_base.TranslateNever.HtmlEscape()));
        string translated_link_mask = string.Format(Resources.UI.Controls_base.TranslatedMessage.HtmlEscape(),
                                                            string.Format("<a href='" + "info:translate_original/" + "'>{0}</a>",
                                                                       Resources.UI.Controls_base.ShowOriginal.HtmlEscape()));
        string translate_link_large = string.Format(Resources.UI.Controls_base.TranslateMessageTooLarge.HtmlEscape(), "<span class='info_language_large'></span>");
        string activationNotification = BrandingUtils.Features.HasFlag(ApplicationFeatures.EmActivateNotification) ? $"<div class='additional_info info_activate'><div class='image_info'></div><div class='info_content'>{string.Format(Resources.UI.Controls_base.MessageIncludesActivationKey, BrandingUtils.ShortBrandName).HtmlEscape()} <a href='info:activate/'>{Resources.UI.Controls_base.Activate.HtmlEscape()}</a></div></div>" : string.Empty;
        string disableFadeInWhenOpeningMessageLink = string.Format(Resources.UI.Controls_base.DisableFadeInWhenOpeningMessages_End.HtmlEscape(), $@"<a href='info:disable_fade_in/'>{Resources.UI.Controls_base.DisableFadeInWhenOpeningMessages_Start.HtmlEscape()}</a>");
        string barClass = OperatingSystem.IsMacOS() && ShouldUseNarrowScrollBars() ? "mac_narrow_scroller" : "";
        return $@"
					<div class='additional_info info_signed'>
						<div class='image_sign'></div>
						<div class='info_content'></div>
					</div>
					<div class='additional_info info_encrypted'>
						<div class='image_encrypt'></div>
						<div class='info_content'></div>
					</div>
					<div class='additional_info info_publickeyimport'>
						<div class='image_key'></div>
						<div class='info_content'></div>
					</div>
					<div class='additional_info info_additional'><div class='image_info'></div><div class='info_content'></div></div>
					<div class='additional_info info_receipt'>
						<div class='image_info'></div>
						<div class='info_content'>
							{Resources.UI.Controls_base.TheSenderRequestedReadReceipt.HtmlEscape()}
							<a href='info:receipt_send/'>{Resources.UI.Controls_base.SendReadReceipt.HtmlEscape()}</a>
							{Resources.UI.Controls_base.Or.HtmlEscape()}
							<a href='info:receipt_dismiss/'>{Resources.UI.Controls_base.DoNotShowItAgain.HtmlEscape()}</a>.
						</div></div>
					<div class='additional_info info_translate'>
						<div class='image_translate'></div>
						<div class='info_content'>
							{translate_link_mask}
						</div></div>
					<div class='additional_info info_translating'>
						<div class='image_translate'></div>
						<div class='info_content'>
							{Resources.UI.Controls_base.TranslatingMessage.HtmlEscape()}
						</div></div>
					<div class='additional_info info_translated'>
						<div class='image_translate'></div>
						<div class='info_content'>
							{translated_link_mask}
						</div></div>
					<div class='additional_info info_translate_large'>
						<div class='image_translate'></div>
						<div class='info_content'>
							{translate_link_large}
						</div></div>
					<div class='additional_info info_unsubscribe'><div class='image_info'></div><div class='info_content'><a href='info:unsubscribe/'>{Resources.UI.Controls_base.Unsubscribe.HtmlEscape()}</a> {Resources.UI.Controls_base.FromReceivingTheseMessages.HtmlEscape()}.</div></div>
					<div class='additional_info info_leave_google_group'><div class='image_info'></div><div class='info_content'><a href='info:unsubscribe/'>{Resources.UI.Controls_base.Leave.HtmlEscape()}</a> {Resources.UI.Controls_base.GoogleGroupAndStopGettingMails.HtmlEscape()}.</div></div>
					<div class='additional_info info_signature_warning'><div class='image_warning'></div><div class='info_content'><a href='info:signature_warning/'>{Resources.UI.Controls_base.Signature.HtmlEscape()}</a> {Resources.UI.Controls_base.HasProblem.HtmlEscape()}</div></div>
					<div class='additional_info info_encryption_warning'><div class='image_warning'></div><div class='info_content'><a href='info:encryption_warning/'>{Resources.UI.Controls_base.Encryption.HtmlEscape()}</a> {Resources.UI.Controls_base.HasProblem.HtmlEscape()}</div></div>
					<div class='additional_info info_encryption_password'>
						<div class='image_key'></div>
						<div class='info_content'>
							{string.Format(Resources.UI.Controls_base.ToDecryptTheMessage.HtmlEscape(), "<a href=\"info:encryption_password/\">" + Resources.UI.Controls_base.PasswordIsRequired.HtmlEscape() + "</a>")}
						</div></div>
					<div class='additional_info info_unsafe_content'>
						<div class='image_warning'></div>
						<div class='info_content'><a href='info:unsafe/'>{Resources.UI.Controls_base.DownloadPictures.HtmlEscape()}</a> {Resources.UI.Controls_base.Or.HtmlEscape()} <a href='info:unsafe_always/'>{Resources.UI.Controls_base.AlwaysDownloadPictures.HtmlEscape()}</a>. {Resources.UI.Controls_base.ToPreservePrivacy.HtmlEscape()}</div>
					</div>
					<div class='additional_info info_tracking_pixel'>
						<div class='image_tracking_pixel'></div>
						<div class='info_content'><a href='info:tracking_pixel/'>{Resources.UI.Controls_base.AllowTrackingPixel.HtmlEscape()}</a>. <span class='info_tracking_pixel_provider'></span> {Resources.UI.Controls_base.TrackingPixelDescription.HtmlEscape()}</div>
					</div>
					<div class='additional_info info_tracking_pixel_can_block'>
						<div class='image_tracking_pixel'></div>
						<div class='info_content'>{Resources.UI.Controls_base.TrackingPixelCanBeBlockedDescription.HtmlEscape()}</div>
					</div>
					<div class='additional_info message_note'>
						<div class='image_note'></div>
						<div class='info_content'><span class='message_note_content'></span> <a href='info:edit_note/'>{Resources.UI.Controls_base.Edit.HtmlEscape()}</a></div>
					</div>
					{activationNotification}
					<div class='additional_info info_download_message'><div class='image_warning'></div><div class='info_content'><a href='info:download/'>{Resources.UI.Controls_base.DownloadMessage.HtmlEscape()}</a>. {Resources.UI.Controls_base.MessageWasNotDownloaded.HtmlEscape()}</div></div>
					<div class='additional_info info_download_next_time'>{Resources.UI.Controls_base.MessageWillBeDownloaded.HtmlEscape()}</div>

					<div class='additional_info info_disable_fade_in'>
						<div class='image_warning'></div>
						<div class='info_content'>
							{Resources.UI.Controls_base.PerformanceIssueDetectedInFadeInAnimation.HtmlEscape()} {disableFadeInWhenOpeningMessageLink}
						</div>
					</div>

					<div class='additional_info attachments_loading'>{Resources.UI.Controls_base.LoadingAttachments.HtmlEscape()}</div>
					<div class='additional_info attachments {barClass}'><div class='attachments_container'></div></div>";
    }

    
    #region Loading of mail
    private void WebBrowser_DocumentChange(object? sender, Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.DocumentChangeEventArgs e)
    {
        string messageId = getMessageIdFromUrl(e.Frame.Url);
        if (e.ChangeType == Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.DocumentChangeType.Created)
        {
            if (e.Frame.IsMain)
            {
                SetNoneBody(e.Frame, messageId);
            }
        }
        if(e.ChangeType == Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.DocumentChangeType.Created && !e.Frame.IsMain)
        {
            ExecuteJavaScriptWithTest("setMyAddressesForFrame('"+messageId+"')");
            applyFrameJS(e.Frame);
            if (tryGetMail(messageId, out var mailDataItem))
            {
                markMailAsRead(mailDataItem);
                if (!IsImip(mailDataItem.Mail))
                {
                    if (mailDataItem.MailItem == null || (IsCertificateStoreVerification(mailDataItem.MailItem) == null && IsCertificateStoreDeleteVerification(mailDataItem.MailItem) == null))
                    {
                    ExecuteJavaScriptWithTest("restoreOpacity('"+ messageId + "');");
                    }
                }
            }
        }
    }
}
#endregion
