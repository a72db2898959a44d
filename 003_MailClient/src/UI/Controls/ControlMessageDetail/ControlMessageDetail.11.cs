/*
 * Lets the user translate one displayed email: it reads the text selected in that email's browser
 * frame, guesses its language, asks for source and target languages, then translates the frame and
 * switches the email's info banner to a translating state through page JavaScript.
 */
using HtmlAgilityPack;
using MailClient.Accounts;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using static MailClient.Common.UI.Marshalling;
using static MailClient.Extensions;
using MailClient.HtmlOperations;
using MailClient.Interop;
using MailClient.Mail;
using MailClient.Settings;
using MailClient.Storage.Mail;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Mail;
using Microsoft.Extensions.DependencyInjection;
using Org.BouncyCastle.Utilities.IO.Pem;
using System.Collections.Concurrent;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Threading;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using MailClient.UI.Themes;

namespace MailClient.UI.Controls.ControlMessageDetail;

#nullable disable

public partial class ControlMessageDetail: AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable {
	/// <summary>
	/// Translate text in another language
	/// 
	/// Asks for the source and target language and translates the content of the given email.
	/// 
	/// </summary>
	/// <param name="messageId">Id of the email to translate</param>
	private void TranslateWithLanguageSelection(string messageId) {
		// A null or unknown message id ends the method silently, with no dialog shown.
		if(messageId == null || !tryGetMail(messageId, out var displayInfo)) {
			return;
		}
		var frame = getFrameByMessageId(messageId);
		// The selection is read from the email's own frame when one is found, otherwise from the
		// main frame, and everything after runs in the callback.
		WebBrowser.GetSelectedText(selectedText => {
			string detectedLanguage = null;
			// Only a non-blank selection is sent for language detection; otherwise the language
			// comes from the translation cache.
			if(!string.IsNullOrWhiteSpace(selectedText)) {
				Program.LongOperationService.InitOperation("", _ => {
					detectedLanguage = Program.TranslateHelper.DetectLanguage(selectedText);
				});
			}
			if(detectedLanguage == null) {
				MailTranslationsCache.TryGetBasicInfo(displayInfo.Mail.Envelope.MessageId, out detectedLanguage,
					out _);
			}
			// The language dialog is shown on the UI thread, so it is marshalled there.
			this.SafeBeginInvoke(() => {
				var (newLang, targetLang) = UI.Forms.FormTranslate.SelectTranslateLanguage(DialogOwner, detectedLanguage);
				// Cancelling, or choosing the same language for source and target, does nothing.
				if(newLang != null && targetLang != null && newLang != targetLang) {
					var success = true;
					// If the mail has no detected language or no frame was found, no translation
					// is attempted but success stays true, so the banners still switch.
					if(!string.IsNullOrEmpty(displayInfo.DetectedLanguage) && frame != null) {
						success = translateFrameContent(frame, newLang, targetLang, messageId);
					}
					if(success) { // if translation seems reasonable/bot fails - update UI:
						// The message id is JavaScript-encoded so it cannot break out of the
						// quoted string arguments.
						WebBrowser.ExecuteJavaScript(
							$"hideAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_translate');showAdditionalInfo('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}', 'info_translating');");
					}
				}
			});
		}, frame ?? WebBrowser.Browser.GetMainFrame());
	}
}
