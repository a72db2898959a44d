/*
 * Renders the header of a mail shown in the message detail view and handles the actions its page
 * reports back. ComposeHeaderContent writes the header HTML: sender, folder label, date,
 * addresses, preview and action icons. It uses composeAddresses and createRecipientsLinks for the
 * recipient links. GetHtmlForMessageHeader adds script that fills the folder name and shows extra
 * info rows through page functions such as showAdditionalInfo. HandleAction maps each action
 * string to a change on the MailDisplayInfo, a dialog, or a call on parentControl, which is often
 * followed by reloadMessage or hideAdditionalInfo script. Display choices come from
 * Program.Settings each time a header is rendered.
 */
using MailClient.Avatar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MailClient.Contact;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Mail;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using System.Windows.Forms;
using MailClient.UI.Forms;
using MailClient.HtmlOperations;
using MailClient.UI.Mail;
using MailClient.UI.Security;
using System.IO;
using MailClient.HtmlConversion;
using MailClient.Resources.UI;
using MailClient.Utils;
using Xilium.CefGlue;
using static MailClient.UI.Mail.BaseCommonOperations;

namespace MailClient.UI.Controls.ControlMessageDetail
{
	/// <summary>
	/// Handles mail-specific header rendering and header actions for ControlMessageDetail, built on
	/// the shared message handler with MailDisplayInfo as the per-message state.
	/// </summary>
	internal class MailBehaviorHandler : MessageBehaviorHandlerBase<MailDisplayInfo>
	{
		/// <summary>
		/// Kept with its concrete type so HandleAction can reach WebBrowser, DisplayedMessages,
		/// DialogOwner and the refresh, translate, receipt and download operations of the control.
		/// </summary>
		private ControlMessageDetail parentControl;

		public MailBehaviorHandler(ControlMessageDetail parentControl, DesktopAvatarManager avatarManager, MessageAvatarCache avatarCache) : base(parentControl, avatarManager, avatarCache)
		{
			this.parentControl = parentControl;
		}

		/// <summary>
		/// Runs the base header script first and then appends mail-specific script. Each
		/// showAdditionalInfo call is wrapped in a typeof check, so the script does nothing on a
		/// page that does not define that function.
		/// </summary>
		protected override void GetHtmlForMessageHeader(MailDisplayInfo info, ContactItem contact, string messageId, TextWriter htmlWriter, StringBuilder javaScriptBuilder)
		{
			base.GetHtmlForMessageHeader(info, contact, messageId, htmlWriter, javaScriptBuilder);
			MailItem mailItem = info.MailItem;
			if (mailItem != null)
			{
				// DateTime.MinValue means the reply or forward date is not set. The
				// additional-info row is emitted only when at least one of its three parts will be
				// written, so showAdditionalInfo never gets an empty text.
				if (mailItem.ReplyDate != DateTime.MinValue || mailItem.ForwardDate != DateTime.MinValue || (parentControl.ShowFolderInHeader && mailItem.Folder != null))
				{
					javaScriptBuilder.AppendLine("if (typeof(showAdditionalInfo) !== 'undefined') ");
					javaScriptBuilder.Append("showAdditionalInfo('");
					javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId));
					javaScriptBuilder.Append("', 'info_additional', '");
					// Marks where the text argument starts. Each later part compares Length with
					// this mark to learn whether an earlier part was written, and only then adds
					// an encoded newline. Example: if only the forward date is set, no newline is
					// added; if both dates are set, one newline separates them.
					int num = javaScriptBuilder.Length;
					if (mailItem.ReplyDate != DateTime.MinValue)
					{
						// The stored date is converted to local time and formatted with the full
						// date/time pattern "F" before it is placed into the localized resource
						// text.
						javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(string.Format(MailClient.Resources.UI.Mail.RepliedOnHeader, mailItem.ReplyDate.ToLocalTime().ToSafeString("F"))));
					}
					if (mailItem.ForwardDate != DateTime.MinValue)
					{
						if (javaScriptBuilder.Length > num)
						{
							javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(Environment.NewLine));
						}
						javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(string.Format(MailClient.Resources.UI.Mail.ForwardedOnHeader, mailItem.ForwardDate.ToLocalTime().ToSafeString("F"))));
					}
					if (parentControl.ShowFolderInHeader && mailItem.Folder != null)
					{
						if (javaScriptBuilder.Length > num)
						{
							javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(Environment.NewLine));
						}
						javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed($"{MailClient.Resources.UI.Forms.Folder} {mailItem.Folder.DisplayPath}"));
					}
					// Closes the JavaScript string literal and the showAdditionalInfo call opened
					// above.
					javaScriptBuilder.Append("');");
				}
			}
			if (mailItem != null)
			{
				string displayFolderName = mailItem.DisplayFolderName;
				// Drafts with no folder name get the localized Drafts label. ComposeHeaderContent
				// applies the same fallback, so keep the two in step.
				if (string.IsNullOrWhiteSpace(displayFolderName) && mailItem.IsDraft)
				{
					displayFolderName = MailClient.Storage.Application.LocalizedNames.Drafts;
				}
				// Finds the message container by its id and the first folder_name element inside
				// it. If either is missing, the script does nothing. ComposeHeaderContent writes
				// that span only when the folder setting is on and a name exists.
				javaScriptBuilder.AppendLine($"var mailContainer = document.getElementById('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}');");
				javaScriptBuilder.AppendLine("if (mailContainer) {");
				javaScriptBuilder.AppendLine("var infoElement = mailContainer.getElementsByClassName('folder_name')[0];");
				javaScriptBuilder.AppendLine($"if (infoElement) infoElement.innerText = '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(displayFolderName)}';");
				javaScriptBuilder.AppendLine("}");
				// A note produces two calls: one shows the note row and one fills its content.
				if (!mailItem.Notes.IsNullOrEmpty())
				{
					javaScriptBuilder.AppendLine("if (typeof(showAdditionalInfo) !== 'undefined') {");
					javaScriptBuilder.Append("showAdditionalInfo('");
					javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId));
					javaScriptBuilder.Append("', 'message_note');");
					javaScriptBuilder.Append("showAdditionalInfo('");
					javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId));
					javaScriptBuilder.Append("', 'message_note_content', '");
					// The note is trimmed and cut to 512 characters plus an ellipsis. For example,
					// a 600-character note becomes 513 characters. Environment.NewLine sequences
					// are then replaced with spaces so the note shows as one line.
					string text = mailItem.Notes.Trim();
					if (text.Length > 512)
					{
						text = string.Concat(text.AsSpan(0, 512), "…".AsSpan());
					}
					javaScriptBuilder.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(text.Replace(Environment.NewLine, " ")));
					javaScriptBuilder.Append("'); }");
				}
			}
		}

		/// <summary>
		/// Uses the envelope From address both for the lookup address and as the mail address
		/// passed to the shared overload.
		/// </summary>
		public override string GetContactUrl(ContactItem contact, MessageDisplayInfo info)
		{
			return GetContactUrl(contact, info.MailEnvelope.From.Address, info.MailEnvelope.From);
		}

		/// <summary>
		/// Writes a two-line header. The first line holds the sender, the folder label and the
		/// date. The second line holds the addresses, the optional preview and the action icons.
		/// Every user-supplied text is HTML-escaped, or attribute-escaped when it goes inside an
		/// attribute.
		/// </summary>
		protected override void ComposeHeaderContent(MailDisplayInfo info, string messageId, TextWriter htmlWriter)
		{
			htmlWriter.WriteLine("<div class='first-line'>");
			htmlWriter.WriteLine("<span class='from' aria-label='");
			HtmlConversion.HtmlConversion.WriteAsEscapedHtmlAttributeValue(htmlWriter, Controls_base.From.AsSpan());
			htmlWriter.WriteLine("'>");
			// When the Sender address differs from the From address, the header reads "Sender on
			// behalf of From". Otherwise only From is shown.
			if (!info.MailEnvelope.Sender.Address.Equals(info.MailEnvelope.From.Address))
			{
				createRecipientsLinks([info.MailEnvelope.Sender], htmlWriter);
				htmlWriter.Write(" ");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.OnBehalfOf.AsSpan());
				htmlWriter.Write(" ");
			}
			createRecipientsLinks([info.MailEnvelope.From], htmlWriter);
			htmlWriter.WriteLine("</span><span class='right_header_spacer'></span>");
			string text = info.MailItem?.DisplayFolderName;
			if (string.IsNullOrWhiteSpace(text) && (info.MailItem?.IsDraft ?? false))
			{
				text = MailClient.Storage.Application.LocalizedNames.Drafts;
			}
			// The folder path goes into a JavaScript string inside a single-quoted attribute. It
			// is therefore first JavaScript-encoded and then attribute-escaped. Drafts also get
			// the draft_text class.
			if (Program.Settings.ShowFolderInMessageDetail && !string.IsNullOrWhiteSpace(text))
			{
				TextWriter textWriter = htmlWriter;
				textWriter.Write($"<span folderfullname='{HtmlConversion.HtmlConversion.HtmlAttributeValueEscape(info.MailItem?.Folder.DisplayPath ?? string.Empty)}' \n\t\t\t\t\tonmouseEnter='if (typeof folderNameEnter !== \"undefined\") return folderNameEnter.call(this, \"{HtmlConversion.HtmlConversion.HtmlAttributeValueEscape(JsUtils.JavaScriptStringEncodeNoXmlEmbed(info.MailItem?.Folder.DisplayPath ?? string.Empty, true))}\");'\n\t\t\t\t\tonmouseLeave='if (typeof folderNameLeave !== \"undefined\") return folderNameLeave.call(this);'\r\n\t\t\t\t\tclass='folder_name {((object)info.MailItem != null && info.MailItem.IsDraft ? "draft_text" : "")}'>");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, text.AsSpan());
				htmlWriter.WriteLine("</span>");
			}
			htmlWriter.Write(" <span class='date_text'>");
			// The shown date comes from GetMailUIDate and is converted to local time before
			// formatting.
			DateTime mailUIDate = BaseCommonOperations.GetMailUIDate(info.Mail);
			HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Utils.DateTimeUtils.ToUIString(mailUIDate.ToLocalTime()).AsSpan());
			htmlWriter.WriteLine("</span></div>");
			htmlWriter.WriteLine("<div class=\"second-line\">");
			htmlWriter.Write("<div class=\"addresses\"");
			// The replace-preview attribute is present exactly when no preview span will follow
			// the addresses block.
			if (string.IsNullOrWhiteSpace(info.MailItem?.Preview))
			{
				htmlWriter.Write(" replace-preview");
			}
			htmlWriter.WriteLine(">");
			composeAddresses(info, htmlWriter);
			htmlWriter.WriteLine("</div>");
			if (!string.IsNullOrWhiteSpace(info.MailItem?.Preview))
			{
				htmlWriter.WriteLine("<span class=\"preview\">");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, info.MailItem.Preview.AsSpan());
				htmlWriter.WriteLine("</span>");
			}
			WriteActions(info, messageId, htmlWriter);
			htmlWriter.WriteLine("</div>");
		}

		/// <summary>
		/// Every action icon is always written. An icon that applies gets an inline display:block
		/// style. Placeholder order is not sequential: 0 unread, 1 flagged, 2 high importance, 6
		/// low importance, 3 attachments, 4 sync state name, 5 sync visible when the state is above
		/// None, 7 the escaped Reply label.
		/// </summary>
		private void WriteActions(MailDisplayInfo mailInfo, string messageId, TextWriter htmlWriter)
		{
			htmlWriter.WriteLineF("\r\n\t\t\t\t\t<div class='mail_actions'>\r\n\t\t\t\t\t\t<div class='actions_left'>\r\n\t\t\t\t\t\t\t<div class='action_unread' {0} tabindex=\"0\"></div>\r\n\t\t\t\t\t\t\t<div class='action_flag' {1} tabindex=\"0\"></div>\r\n\t\t\t\t\t\t\t<div class='action_importance' {2}></div>\r\n\t\t\t\t\t\t\t<div class='action_importance_low' {6}></div>\r\n\t\t\t\t\t\t\t<div class='action_sync_state' state=\"{4}\" {5}></div>\r\n\t\t\t\t\t\t\t<div class='action_attachment' {3}></div>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t<div class='actions_right'>\r\n\t\t\t\t\t\t\t<div class='action_reply_arrow' tabindex=\"0\" aria-label=\"{7}\"></div>\n\t\t\t\t\t\t\t<div class='action_down_arrow' tabindex=\"0\" aria-label=\"Message menu\"></div>\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t</div>", mailInfo.MailItem != null && mailInfo.MailItem.IsUnread ? "style='display: block'" : "", (object)mailInfo.MailItem != null && mailInfo.MailItem.Flagged ? "style = 'display: block'" : "", mailInfo.MailEnvelope.Importance == MailClient.Mail.MailImportance.High ? "style = 'display: block'" : "", (object)mailInfo.MailItem != null && mailInfo.MailItem.HasAttachments ? "style = 'display: block'" : "", mailInfo.MailItem?.SyncState.ToString() ?? "", mailInfo.MailItem?.SyncState > SynchronizationState.None ? "style = 'display: block'" : "", mailInfo.MailEnvelope.Importance == MailClient.Mail.MailImportance.Low ? "style = 'display: block'" : "", HtmlConversion.HtmlConversion.HtmlAttributeValueEscape(MailClient.Resources.UI.Notifications.Reply));
		}

		/// <summary>
		/// Always writes the collapsed address line. The expanded block is written only when the
		/// message has more than one recipient in all.
		/// </summary>
		private void composeAddresses(MailDisplayInfo mailInfo, TextWriter htmlWriter)
		{
			// Hides a span while keeping it in the DOM. visibility:hidden makes it invisible and
			// position:absolute takes it out of the line flow. The same style is reused on the CC,
			// Bcc and "others" spans.
			string text = "style = 'visibility:hidden; position:absolute '";
			// Total recipients across To, CC and Bcc. Example: one To and two CC give 3, so the
			// expanded block is written.
			int num = mailInfo.MailEnvelope.To.Count + mailInfo.MailEnvelope.CC.Count + mailInfo.MailEnvelope.Bcc.Count;
			htmlWriter.Write("\r\n\t\t\t\t\t<span class='addresses_collapsed'>\r\n\t\t\t\t\t\t<span class='addresses_collapsed_fit'>\r\n\t\t\t\t\t\t\t<span class='addresses_to_text'>");
			HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.To3.AsSpan());
			htmlWriter.WriteLine(" </span>");
			htmlWriter.Write("<span class='addresses_to'>");
			// With no To recipients, a link that does nothing shows the undisclosed-recipients
			// label instead.
			if (mailInfo.MailEnvelope.To.Count == 0)
			{
				htmlWriter.Write("<a href='' onclick='return false;'>");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.UndisclosedRecipients.AsSpan());
				htmlWriter.Write("</a>");
			}
			else
			{
				createRecipientsLinks(mailInfo.MailEnvelope.To.ToArray(), htmlWriter);
			}
			htmlWriter.WriteLine("</span>");
			// The CC part is written only when CC has entries. It holds a hidden label, the CC
			// links, and an expand link whose count span is written empty.
			if (mailInfo.MailEnvelope.CC.Count > 0)
			{
				htmlWriter.Write("<span class='addresses_cc_text' ");
				htmlWriter.Write(text);
				htmlWriter.Write("aria-label='");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.Cc.AsSpan());
				htmlWriter.Write("'>");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.AndCopyTo.AsSpan());
				htmlWriter.WriteLine(" </span>");
				htmlWriter.Write("<span class='addresses_cc'>");
				createRecipientsLinks(mailInfo.MailEnvelope.CC.ToArray(), htmlWriter);
				htmlWriter.WriteLine("</span>");
				htmlWriter.WriteLine("<a href = '' class='address_expand'>");
				htmlWriter.Write("<span class='count_cc' ");
				htmlWriter.Write(text);
				htmlWriter.Write("></span><span class='people_cc' ");
				htmlWriter.Write(text);
				htmlWriter.Write(">");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.Others.AsSpan());
				htmlWriter.WriteLine("</a>");
			}
			// The Bcc part uses the same layout as CC, with bcc class names and its own label.
			if (mailInfo.MailEnvelope.Bcc.Count > 0)
			{
				htmlWriter.Write("<span class='addresses_bcc_text' ");
				htmlWriter.Write(text);
				htmlWriter.Write(">");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.AndBccTo.AsSpan());
				htmlWriter.WriteLine(" </span>");
				htmlWriter.Write("<span class='addresses_bcc'>");
				createRecipientsLinks(mailInfo.MailEnvelope.Bcc.ToArray(), htmlWriter);
				htmlWriter.WriteLine("</span>");
				htmlWriter.WriteLine("<a href = '' class='address_expand'>");
				htmlWriter.Write("<span class='count_bcc' ");
				htmlWriter.Write(text);
				htmlWriter.Write("></span><span class='people_bcc' ");
				htmlWriter.Write(text);
				htmlWriter.Write(">");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.Others.AsSpan());
				htmlWriter.WriteLine("</a>");
			}
			htmlWriter.WriteLine("</span>");
			// The trailing "and N others" expand link is always written hidden, with its count
			// span left empty.
			htmlWriter.Write("<span class='other'");
			htmlWriter.Write(text);
			htmlWriter.WriteLine(">");
			htmlWriter.Write("<span class='and_other'> ");
			HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.And.AsSpan());
			htmlWriter.Write("</span>\r\n\t\t\t\t\t\t\t<a href = '' class='address_expand'>\r\n\t\t\t\t\t\t\t\t<span class='count'></span><span class='people'>");
			HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.Others.AsSpan());
			htmlWriter.WriteLine("</span>\r\n\t\t\t\t\t\t\t</a>\r\n\t\t\t\t\t\t</span>\r\n\t\t\t\t\t</span>");
			// The expanded view holds only empty containers per recipient kind and starts with
			// display:none. CC and Bcc rows are added only when those lists have entries.
			if (num > 1)
			{
				htmlWriter.Write("<div class='addresses_expanded' style='display: none'>\r\n\t\t\t\t\t\t<div class='addresses_to_text' style='float: left'>");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.To3.AsSpan());
				htmlWriter.WriteLine("&nbsp;</div>\r\n\t\t\t\t\t\t<div class='addresses_to expanded_address_container'></div>");
				if (mailInfo.MailEnvelope.CC.Count > 0)
				{
					htmlWriter.Write("\r\n\t\t\t\t\t\t<div class='addresses_cc_text' style='float: left'>");
					HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.CopyTo.AsSpan());
					htmlWriter.Write("&nbsp;</div>\r\n\t\t\t\t\t\t<div class='addresses_cc expanded_address_container'></div>");
				}
				if (mailInfo.MailEnvelope.Bcc.Count > 0)
				{
					htmlWriter.Write("\r\n\t\t\t\t\t\t<div class='addresses_bcc_text' style='float: left'>");
					HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, Controls_base.BccTo.AsSpan());
					htmlWriter.Write("&nbsp;</div>\r\n\t\t\t\t\t\t<div class='addresses_bcc expanded_address_container'></div>");
				}
				htmlWriter.WriteLine("</div>");
				htmlWriter.Write("");
			}
		}

		/// <summary>
		/// Writes one mailto link per address, with comma spans between them. The visible label
		/// depends on the contact-name and show-address settings, which are read once per call.
		/// </summary>
		private void createRecipientsLinks(MailAddress[] addressCollection, TextWriter htmlWriter)
		{
			bool showEmailAddress = Program.Settings.ShowEmailAddressInHeader;
			bool useContactName = Program.Settings.ShowNameFromContact;
			bool isFirst = true;
			foreach (MailAddress mailAddress in addressCollection)
			{
				if (!isFirst)
				{
					htmlWriter.Write("<span>, </span>");
				}
				string mailAddressStr;
				ContactItem contactItem;
				// The contact lookup runs only when contact names are enabled. Matches with a
				// caption sort first, then matches with an avatar, and the first is taken. It is
				// used only if it has a caption; otherwise the plain address rules below apply.
				if (useContactName && ((contactItem = (from ci in Program.AccountManager.FindContactByEmailAndDisplayName(mailAddress.Address, mailAddress.Name, true, true).OrderBy((ContactItem ci) => (ci.BaseCaption == null) ? 1 : 0).ThenBy((ContactItem ci) => (ci.Avatar == null) ? 1 : 0)
				select ci).FirstOrDefault()) != null) && contactItem.BaseCaption != null)
				{
					if (showEmailAddress)
					{
						mailAddressStr = contactItem.BaseCaption + " <" + mailAddress.Address + ">";
					}
					else
					{
						mailAddressStr = contactItem.BaseCaption;
					}
				}
				else if (!showEmailAddress)
				{
					if (!string.IsNullOrEmpty(mailAddress.Name) && MailAddress.TryCreateFromDisplay(mailAddress.Name, out var adr) && !mailAddress.EqualAddress(adr))
					{
						mailAddressStr = mailAddress.ToDisplayString();
					}
					else
					{
						mailAddressStr = mailAddress.ToShortString();
					}
				}
				else
				{
					mailAddressStr = mailAddress.ToDisplayString();
				}
				// href carries the bare address and fulladdress carries the encoded full form.
				// Both are attribute-escaped.
				htmlWriter.Write("<a href='mailto:");
				HtmlConversion.HtmlConversion.WriteAsEscapedHtmlAttributeValue(htmlWriter, mailAddress.Address.AsSpan());
				htmlWriter.Write("' fulladdress='");
				HtmlConversion.HtmlConversion.WriteAsEscapedHtmlAttributeValue(htmlWriter, mailAddress.ToEncodedString().AsSpan());
				// A click with event.detail 0, as from keyboard activation, follows the mailto
				// link. Mouse clicks go to contactClick when it exists. The handlers return false
				// so the browser does not also follow the link.
				htmlWriter.Write("' class='mail_address' \r\n\t\t\t\t\tonmouseEnter='if (typeof contactMailEnter !== \"undefined\") return contactMailEnter.call(this);'\r\n\t\t\t\t\tonmouseLeave='if (typeof contactMailLeave !== \"undefined\") return contactMailLeave.call(this);'\r\n\t\t\t\t\tonclick='if (event.detail === 0) window.location = this.href; else if (typeof contactClick !== \"undefined\") contactClick.call(this); return false;'\r\n\t\t\t\t\tondragstart='if (typeof contactDrag !== \"undefined\") {contactDrag.call(this); event.preventDefault(); event.stopPropagation();} return false;'\r\n\t\t\t\t\tondblclick='window.location = this.href;'\r\n\t\t\t\t\toncontextmenu='if (typeof addressContextMenu !== \"undefined\") return addressContextMenu.call(this);'>");
				HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(htmlWriter, mailAddressStr.AsSpan());
				htmlWriter.Write("</a>");
				isFirst = false;
			}
		}

		/// <summary>
		/// Dispatches an action name sent from the page for one message. Unknown names fall through
		/// and do nothing.
		/// </summary>
		protected override void HandleAction(MailDisplayInfo displayInfo, string action, string messageId)
		{
			switch (action)
			{
			// Marks the item as verified and clears the recorded blocked URLs so the reload starts
			// fresh. When the mail-tracking feature is restricted (checked without a dialog), the
			// tracking pixel is shown as well. Then the message is reloaded and its banner hidden.
			case "unsafe":
				if (displayInfo.MailItem != null)
				{
					displayInfo.MailItem.Flags |= MailFlags.UnsafeContentVerified;
				}
				displayInfo.AttemptedURLs.Clear();
				displayInfo.DisplayUnsafeContent = true;
				if (Program.LicensingManager.IsFeatureRestricted(null, FeatureRestriction.RestrictedFeature.MailTracking, showDialog: false))
				{
					displayInfo.DisplayTrackingPixel = true;
				}
				parentControl.WebBrowser.ExecuteJavaScript($"reloadMessage('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}'); hideAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_unsafe_content');");
				break;
			// Adds the sender as a contact in the unsafe-content whitelist folder. Every displayed
			// mail not yet showing unsafe content is then switched the same way. One reloadMessage
			// call per such message is batched into a single script run.
			case "unsafe_always":
			{
				IContact contact = new ContactComposer(ContactType.Internet);
				contact.Emails.Add(new ContactEmail(displayInfo.MailEnvelope.From));
				Program.AccountManager.UnsafeContentWhitelistFolder.ContactItems.Add(new ContactItem(contact));
				StringBuilder stringBuilder = new StringBuilder();
				foreach (KeyValuePair<string, MessageDisplayInfo> displayedMessage in parentControl.DisplayedMessages)
				{
					MailDisplayInfo mailDisplayInfo = displayedMessage.Value as MailDisplayInfo;
					if (mailDisplayInfo != null && !mailDisplayInfo.DisplayUnsafeContent)
					{
						mailDisplayInfo.AttemptedURLs.Clear();
						mailDisplayInfo.DisplayUnsafeContent = true;
						if (Program.LicensingManager.IsFeatureRestricted(null, FeatureRestriction.RestrictedFeature.MailTracking, showDialog: false))
						{
							mailDisplayInfo.DisplayTrackingPixel = true;
						}
						stringBuilder.AppendFormat("reloadMessage('{0}');", JsUtils.JavaScriptStringEncodeNoXmlEmbed(displayedMessage.Key));
					}
				}
				parentControl.WebBrowser.ExecuteJavaScript(stringBuilder.ToString());
				break;
			}
			case "tracking_pixel":
				displayInfo.AttemptedTrackingProviders.Clear();
				displayInfo.DisplayTrackingPixel = true;
				parentControl.WebBrowser.ExecuteJavaScript($"reloadMessage('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}'); hideAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_tracking_pixel');");
				break;
			// Opens the signature details dialog modally, owned by the control's dialog owner, and
			// disposes it afterwards. Nothing happens without a decoder.
			case "signed_by":
			case "signature_warning":
				if (displayInfo.Decoder != null)
				{
					using (FormSignatureInfo formSignatureInfo = new FormSignatureInfo(displayInfo.Decoder.Info.Signature))
					{
						formSignatureInfo.ShowDialog(parentControl.DialogOwner);
					}
				}
				break;
			case "encrypted":
			case "encryption_warning":
				if (displayInfo.Decoder != null)
				{
					using (FormEncryptionInfo formEncryptionInfo = new FormEncryptionInfo(displayInfo.Decoder.Info.Encryption))
					{
						formEncryptionInfo.ShowDialog(parentControl.DialogOwner);
					}
				}
				break;
			// Deferred with BeginInvoke onto the control's message queue. It resets the load flags
			// so RefreshMessage rebuilds the message and asks for the password.
			case "encryption_password":
				parentControl.BeginInvoke((MethodInvoker)delegate
				{
					displayInfo.AskForEncryptionPassword = true;
					displayInfo.IsLoaded = false;
					displayInfo.CloudAttachmentsLoaded = false;
					parentControl.RefreshMessage(displayInfo);
				});
				break;
			case "receipt_send":
				if (displayInfo.MailItem != null)
				{
					parentControl.sendReadReceipt(displayInfo.MailItem, messageId);
				}
				break;
			// Hides the receipt banner and sets DispositionNotificationSent, so the message counts
			// as handled without sending a receipt.
			case "receipt_dismiss":
				if (displayInfo.MailItem != null)
				{
					parentControl.WebBrowser.ExecuteJavaScript(string.Format("hideAdditionalInfo('{0}', 'info_receipt')", JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)));
					displayInfo.MailItem.Flags |= MailFlags.DispositionNotificationSent;
				}
				break;
			case "unsubscribe":
				if (displayInfo.MailItem != null)
				{
					parentControl.Unsubscribe(displayInfo.MailItem, messageId);
				}
				break;
			case "download":
				if (displayInfo.MailItem != null)
				{
					parentControl.downloadMessage(displayInfo.MailItem, messageId);
				}
				break;
			// For a draft, Reply opens the draft itself rather than starting a reply.
			case "reply":
				if (displayInfo.MailItem != null && displayInfo.MailItem.IsDraft)
				{
					MailClient.UI.Mail.CommonOperations.Open(parentControl.DialogOwner, displayInfo.MailItem);
				}
				else
				{
					parentControl.PerformMailAction(displayInfo.Mail, MailClient.UI.Mail.CommonOperations.MailActionType.Reply);
				}
				break;
			// flag starts true, so the banner switches to "translating" even when no language was
			// detected or no frame was found. Only a false result from translateFrameContent keeps
			// the original banner.
			case "translate_now":
			{
				bool flag = true;
				if (!string.IsNullOrEmpty(displayInfo.DetectedLanguage))
				{
					CefFrame frameByMessageId = parentControl.getFrameByMessageId(messageId);
					if (frameByMessageId != null)
					{
						flag = parentControl.translateFrameContent(frameByMessageId, displayInfo.DetectedLanguage, displayInfo.TranslationTargetLanguage, messageId);
					}
				}
				if (flag)
				{
					parentControl.WebBrowser.ExecuteJavaScript($"hideAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_translate');showAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_translating');");
				}
				break;
			}
			// Stores a per-language NeverTranslate choice only when a language was detected. The
			// banner is hidden in either case.
			case "translate_never":
				if (!string.IsNullOrEmpty(displayInfo.DetectedLanguage))
				{
					Program.TranslateHelper.TranslateDefaultActions.SetTranslateAction(displayInfo.DetectedLanguage, TranslateDefaultActions.TranslateActionType.NeverTranslate);
				}
				parentControl.WebBrowser.ExecuteJavaScript($"hideAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_translate');");
				break;
			// Turns off the stored translation, or marks an in-memory one to show the original. It
			// then clears the load flags and refreshes so the original content is rendered again.
			case "translate_original":
			{
				parentControl.getFrameByMessageId(messageId);
				ITranslation translation = displayInfo.Translation;
				if (translation != null)
				{
					translation.Show = false;
				}
				else
				{
					parentControl.TryToMarkInMemoryTranslationAsShowOriginal(displayInfo);
				}
				displayInfo.LoadUnreferencedAttachments = true;
				displayInfo.CloudAttachmentsLoaded = false;
				displayInfo.IsLoaded = false;
				parentControl.RefreshMessage(displayInfo);
				parentControl.WebBrowser.ExecuteJavaScript($"hideAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_translated');");
				break;
			}
			// The signature may be null when there is no decoder; it is passed through as is.
			case "import_publickeys":
				MailClient.UI.Security.CommonOperations.AddCertificateFromSignatureToStore(displayInfo.Decoder?.Info.Signature, parentControl.DialogOwner);
				break;
			case "import_publickeys_from_attachment":
				MailClient.UI.Security.CommonOperations.AddCertificateToStore(displayInfo.Mail, parentControl.DialogOwner);
				break;
			case "view_certificates":
			{
				ISignatureInfo signature = displayInfo.Decoder?.Info.Signature;
				MailClient.UI.Security.CommonOperations.ViewCertificates(parentControl.DialogOwner, signature);
				break;
			}
			case "view_certificates_from_attachment":
				MailClient.UI.Security.CommonOperations.ViewCertificates(parentControl.DialogOwner, displayInfo.Mail);
				break;
			case "edit_note":
			{
				MailItem mailItem = displayInfo.MailItem;
				if (mailItem != null)
				{
					FormEditNote.Show(parentControl.DialogOwner, mailItem);
				}
				break;
			}
			// Acts only when the mail carries a non-empty activation-key header and the license
			// source is of this type. Activation runs only with no license or in demo mode. The
			// license form is shown whenever the header check passes.
			case "activate":
			{
				string key;
				if (displayInfo.MailItem != null && displayInfo.MailItem.Headers.TryGetValue("x-zaltavik-activation-key", out key) && !string.IsNullOrEmpty(key) && Program.LicensingManager.Source is zaltaVikLicenseSource licenseSource)
				{
					parentControl.WebBrowser.ExecuteJavaScript($"hideAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_activate');");
					if (licenseSource.License == null || licenseSource.DemoMode)
					{
						licenseSource.Activate(key, true, true);
					}
					licenseSource.ShowLicenseForm();
				}
				break;
			}
			// unflag and mark_as_read set the item properties directly; nothing else happens for a
			// message that has no mail item.
			case "unflag":
			{
				MailItem mailItem = displayInfo.MailItem;
				if (mailItem != null)
				{
					mailItem.Flagged = false;
				}
				break;
			}
			case "mark_as_read":
			{
				MailItem mailItem = displayInfo.MailItem;
				if (mailItem != null)
				{
					mailItem.IsUnread = false;
				}
				break;
			}
			// Saves the setting, removes the fade-in attribute from the main element, and hides
			// the fade-in banner of each displayed message, using one script call per message.
			case "disable_fade_in":
				Program.Settings.EnableEmailFadeInAnimation = false;
				parentControl.WebBrowser.ExecuteJavaScript("document.getElementById('main').removeAttribute('fade-in-enabled')");
				foreach (string key3 in parentControl.DisplayedMessages.Keys)
				{
					parentControl.WebBrowser.ExecuteJavaScript($"hideAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(key3)}', 'info_disable_fade_in');");
				}
				break;
			}
		}
	}
}
