/*
 * Renders the extra parts of a message view inside the embedded Chromium frames: inline PGP
 * blocks, attachment entries, per-frame styles and scripts, and translations. After a frame loads,
 * applyFrameJS injects layout CSS and the shared script bundle. CheckAndAddPgpUI then looks for
 * the first PGP placeholder, and AddPgpUI decodes each inline block into pgpBlocks, keyed by
 * message id plus block id, and writes its UI into the matching placeholder. HandlePgpUserAction
 * reads those same entries back when the user clicks inside a block. addAttachments stores each
 * attachment in the mail's AttachmentIDs and calls addAttachment in the page.
 * translateFrameContent chooses between a cached in-memory translation, a stored translation and a
 * new one, using GetMailId to key the caches.
 */
using MailClient.Abstractions.UI.Security;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Protocols.ZaltaVex;
using MailClient.Resources.UI;
using MailClient.Security;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Data;
using MailClient.Storage.Mail;
using MailClient.Storage.Views;
using MailClient.Streams;
using MailClient.UI.Attachments;
using MailClient.UI.Categories;
using MailClient.UI.Mail;
using MailClient.UI.Schedule.Imip;
using MailClient.UI.Security;
using MailClient.Utils;
using MailClient.Utils.Text;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Xilium.CefGlue;
using static MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail;
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using CommonOperations = MailClient.UI.Mail.CommonOperations;



namespace MailClient.UI.Controls.ControlMessageDetail;

public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
{
	/// <summary>
	/// Asks the frame whether the first PGP placeholder exists and builds the PGP UI only then. The
	/// callback runs in the script-evaluation response whether or not a placeholder was found, and
	/// it runs once AddPgpUI has started, not once it has finished.
	/// </summary>
	private void CheckAndAddPgpUI(CefFrame frame, MailDisplayInfo info, string messageId, bool showPasswordDialog, Action callback)
	{
		// The script evaluates to a boolean. Placeholder ids are numbered from 1, which matches
		// the pre-increment of pgpBlockIndex in AddPgpUI, so "1" is the first block.
		var script = $"document.getElementById('{InternetProtocol.MsgProtocol.PgpMessageId}1') ? true : false";

		webBrowser.EvaluateJavaScript(script, frame, (message) =>
		{
			using (var arguments = message.Arguments)
			{
				var argument = arguments.GetBool(0);

				if (argument)
				{
					AddPgpUI(frame, info, messageId, showPasswordDialog);
				}

				callback.Invoke();
			}
		});
	}

	/// <summary>
	/// Because it is async void, callers cannot await it. The frame is updated block by block as
	/// each decode completes, so a re-run, such as after entering a password, overwrites the same
	/// placeholders and pgpBlocks entries.
	/// </summary>
	private async void AddPgpUI(CefFrame cefFrame, MailDisplayInfo mailDisplayInfo, string messageId, bool showPasswordDialog)
	{
		// The charset of the main part is used to decode the armored PGP text. UTF-8 is used when
		// there is no main part.
		var bestPart = BaseCommonOperations.GetBestDisplayHandler(mailDisplayInfo.View, true, out var mainPart, out _);

		var originalEncoding = mainPart != null
			? CharsetEncoding.GetEncoding(mainPart.ContentType.CharSet)
			: Encoding.UTF8;

		// Only display information that supports inline PGP continues; any other kind returns
		// without touching the frame.
		if (bestPart.GetDisplayInformation(mainPart, false) is not IInlinePgpDisplayInformation displayInfo)
			return;

		var inlinePgpBlocks = new List<string>();
		// The delegate only records each PGP block's text and returns null. The blocks are
		// collected while the returned stream is being read, not when this call returns.
		var contentStream = displayInfo.GetContentStreamAndPgpBlocks(pgpBlock =>
		{
			inlinePgpBlocks.Add(pgpBlock);

			return Task.FromResult<string>(null!);
		});

		try
		{
			// Copying to Stream.Null reads the whole stream so that every block is collected, and
			// the content itself is discarded. A body that has not been downloaded shows one of
			// two info bars, chosen by the NotDownloadedNextTime flag.
			StreamHelper.CopyStream(contentStream, Stream.Null, default, null);
		}
		catch (NotDownloadedException)
		{
			mailDisplayInfo.NotDownloaded = true;

			if ((mailDisplayInfo.MailItem.Flags & Storage.Mail.MailFlags.NotDownloadedNextTime) != 0)
			{
				ExecuteJavaScriptWithTest($"showAdditionalInfo('{messageId}', 'info_download_next_time');");
			}
			else
			{
				ExecuteJavaScriptWithTest($"showAdditionalInfo('{messageId}', 'info_download_message');");
			}

			return;
		}

		// Without blocks, no PGP CSS is injected and no resize happens.
		if (inlinePgpBlocks.Count == 0)
			return;

		// needsPassword is set when the user cancels the passphrase prompt. Once true it stays
		// true, so that block and every later block get the password-needed UI. anyStillEncrypted
		// records whether any block failed to decrypt.
		bool needsPassword = false;
		bool anyStillEncrypted = false;

		var pgpBlockIndex = 0;

		var sb = StringBuilderCache.Acquire(16);

		foreach (var str in inlinePgpBlocks)
		{
			// showPasswordDialog is passed to the passphrase source, so the first render and the
			// "enter_password" action can differ in whether a dialog may appear. Validated
			// passphrases are reported back to the same source.
			var pgpDecodedMessage = await MailClient.Abstractions.UI.Security.CommonOperations.DecodeMessageAsync(str, async (args) =>
			{
				await Program.PassphraseSource.GetPassphraseAsync(args, new PassphraseSourceUIInteraction(DialogOwner), showPasswordDialog).ConfigureAwait(true);

				if (args.Cancel)
					needsPassword = true;

			}, (s, e) =>
			{
				Program.PassphraseSource.ProcessPassphraseValidated(e);
			}, mailDisplayInfo.MailEnvelope.OriginationDate, mailDisplayInfo.MailEnvelope.From, originalEncoding, Program.SecurityManager).ConfigureAwait(true);

			if (!pgpDecodedMessage.IsDecryptedSuccessfuly)
				anyStillEncrypted = true;

			// Example: for messageId "m1", the second block gets id PgpMessageId + "2" and is
			// stored under "m1" + PgpMessageId + "2". That is the element id the script targets
			// and the key HandlePgpUserAction rebuilds from the clicked URI.
			var pgpBlockId = InternetProtocol.MsgProtocol.PgpMessageId + (++pgpBlockIndex).ToString(CultureInfo.InvariantCulture);

			pgpBlocks[messageId + pgpBlockId] = pgpDecodedMessage;

			// Flags are only ever added here, never cleared, so a signed or encrypted block marks
			// the mail item even if decryption failed.
			if (pgpDecodedMessage.IsSigned && mailDisplayInfo.MailItem != null)
			{
				mailDisplayInfo.MailItem.Flags |= Storage.Mail.MailFlags.PgpSigned;
			}

			if (pgpDecodedMessage.IsEncrypted && mailDisplayInfo.MailItem != null)
			{
				mailDisplayInfo.MailItem.Flags |= Storage.Mail.MailFlags.PgpEncrypted;
			}

			// One cached builder is reused for every block, so it must be cleared before each
			// script is built.
			sb.Clear();

			// The script is wrapped in an isLoaded check so it does nothing if the frame script is
			// not there. It also strips 'plain' from the body class before filling the
			// placeholder.
			sb.Append("if (typeof(isLoaded) !== 'undefined') { document.body.className = document.body.className.replace('plain', ''); var el = document.getElementById('");
			sb.Append(pgpBlockId);
			sb.Append("');");

			// The UI markup is written through JsEncodingWriter straight into this single-quoted
			// JavaScript string literal, so it is escaped for that literal.
			sb.Append("el.innerHTML='");

			if (needsPassword)
			{
				UI.Security.BasePGPUserInterface.CreatePasswordNeededUI(new JsEncodingWriter(sb, isXhtml: false), pgpDecodedMessage, messageId, pgpBlockId, mailDisplayInfo.MailEnvelope.From);
			}
			else
			{
				UI.Security.BasePGPUserInterface.CreateInteractiveUI(new JsEncodingWriter(sb, isXhtml: false), pgpDecodedMessage, messageId, pgpBlockId, mailDisplayInfo.MailEnvelope.From);
			}

			sb.Append("';");

			sb.Append("el.style.display = 'block'; }");

			ExecuteJavaScriptWithTestAssert(sb.ToStringRetryOnce(), cefFrame);
		}

		// Set after the loop so that both values reflect every block.
		mailDisplayInfo.NeedsInlinePgpPassword = needsPassword;
		mailDisplayInfo.AnyInlinePgpEncrypted = anyStillEncrypted;

		StringBuilderCache.Release(sb);

		// The style-injection script is generated once and cached in the field. It is still
		// executed in each frame on every call.
		pgpUserInterfaceCssJs ??= WebBrowserJsUtils.GenerateInsertNewStyleJS(UI.Security.PGPUserInterface.GetCSS(this), string.Empty);

		webBrowser.ExecuteJavaScript(pgpUserInterfaceCssJs, cefFrame);

		// Inserted content can break the contrast that was checked earlier, so dark frames run the
		// check again.
		if (frameIsDark(messageId, out _))
		{
			webBrowser.ExecuteJavaScript("checkContrastOfTextAndBackground();", cefFrame);
		}

		ExecuteJavaScriptWithTest("resize(true);");
	}

	/// <summary>
	/// Both ids come from the clicked URI and must resolve, to a stored decoded block and to a
	/// displayed mail, or the click does nothing. Any exception is reported silently instead of
	/// reaching the browser callback.
	/// </summary>
	private void HandlePgpUserAction(Uri address)
	{
		try
		{
			var bid = UI.Security.PGPUserInterface.GetBlockId(address);
			var smid = UI.Security.PGPUserInterface.GetEmailMessageId(address);

            if (pgpBlocks.TryGetValue(smid + bid, out var msg) && tryGetMail(smid, out var monster))
			{
				// The first path segment is compared after a trailing '/' is trimmed, so
				// "enter_password/" matches.
				if (address.Segments[0].AsSpan().TrimEnd('/').Equals("enter_password", StringComparison.Ordinal))
				{
					// With no frame whose URL matches the message id, nothing is redone. Otherwise
					// PGP decoding runs again with the dialog allowed, and the disposition and
					// translation bars are re-added.
					var mframe = getFrameByMessageId(smid);

					if (mframe != null)
					{
						AddPgpUI(mframe, monster, smid, true);

						CheckAndAddDispositionNotifiedUI(monster, smid);

						CheckAndAddTranslationUI(mframe, smid, monster);
					}
				}
				else
				{
					// All other actions are passed on with the decoded block and the mail display
					// info.
					UI.Security.PGPUserInterface.HandleAction(GetDialogOwner(), address, msg, monster);
				}
			}
		}
		catch (Exception ex)
		{
			Program.ErrorReporterFactory.Create().ReportException(ex, MailClient.ErrorReporter.ReporterMode.Silent);
		}
	}

    #region icons

    /// <summary>
    /// Gives each attachment an index key in the mail's AttachmentIDs and emits one addAttachment
    /// call per attachment. Icons for extensions the image protocol does not know yet are
    /// registered before the script runs. Possible smart-attach entries are checked later in the
    /// background.
    /// </summary>
    internal void addAttachments(string mailId, IEnumerable<MailClient.Mail.Attachment> attachments)
	{
		if (!tryGetMail(mailId, out var monster))
			return;

		if (attachments == null)
			return;

		var sb = StringBuilderCache.Acquire(16);
		var imgToAddIntoCache = new Dictionary<string, Image>();
		// The scaled 16×16 icon size is computed on the UI thread. A default size is treated as no
		// result and stops the method before any attachment is registered.
		var imgSize = Marshalling.SafeInvoke(this, () =>
		{
			var newSize = new System.Drawing.Size(16, 16);

			return ScaleUtils.Scale(this, newSize);
		});

		if (imgSize == default(System.Drawing.Size))
			return;

		int count = 0;

		// The closing brace is appended and the script executed only when at least one attachment
		// was added; otherwise the builder is simply released.
		sb.Append("if (typeof(isLoaded) !== 'undefined') {");

		var maybeSmartAttachAttachments = new Dictionary<MimePartAttachment, string>();

		foreach (var att in attachments)
		{
			if (att == null) continue;

			int currentCount;
			lock (attachmentLock)
			{
				// The key is the current entry count, read and written under attachmentLock so
				// concurrent calls do not share an index. Example: with 2 entries, the new
				// attachment is stored under "2" and gets DOM id mailId + "/2".
				monster.AttachmentIDs[(currentCount = monster.AttachmentIDs.Count).ToString()] = att;
			}

			var name = att.DisplayName ?? att.FileName ?? Controls_base.UnnamedAttachment;

			var detail = UI.Attachments.CommonOperations.GetAttachmentDetail(att, Program.CloudStorageManager);

			var hadCloudAdaptiveCard = att is ReceivedCloudAttachment;

			// Example: "Report.PDF" gives "pdf" and key "attachment_pdf". Names without an
			// extension all share "attachment_".
			var ext = Path.GetExtension(PathUtils.ReplaceInvalidPathCharsWithUnderscore(name)).ToLower().TrimStart('.');

			var key = "attachment_" + ext;

			var url = InternetProtocol.ImageProtocol.GetImageUrl(key, imgSize, false);

			// The icon is fetched at most once per extension per call and only if the image
			// protocol lacks it. The URL above already refers to it and stays valid because the
			// image is added before the script executes.
			if (InternetProtocol.ImageProtocol.ContainsKey(key, false) == false && imgToAddIntoCache.ContainsKey(key) == false)
			{
				Marshalling.SafeInvoke(this, () =>
				{
					var icon = CommonOperations.GetAttachmentIcon(att, IconReader.IconSize.Small);

					imgToAddIntoCache.Add(key, icon);
				});
			}
			
			// Names, details and URLs are encoded for single-quoted JavaScript literals. The cloud
			// flag is written as a lowercase true or false.
			sb.Append($"addAttachment('{mailId}', '{name.JavaScriptStringEncodeNoXmlEmbed()}', '{detail.JavaScriptStringEncodeNoXmlEmbed()}', '{mailId + "/" + currentCount}', '{url.JavaScriptStringEncodeNoXmlEmbed()}', {hadCloudAdaptiveCard.ToString().ToLower()}); ");

			count++;

			if (att is MimePartAttachment { } mimePartAttachment)
			{
				// The file name is only a candidate marker, matched case-insensitively. The MIME
				// header check below decides whether the entry is removed.
				if (name.Equals("smartattach.txt", StringComparison.InvariantCultureIgnoreCase))
				{
					maybeSmartAttachAttachments[mimePartAttachment] = mailId + "/" + currentCount;
				}
			}
		}

		foreach (var imgItem in imgToAddIntoCache)
		{
			InternetProtocol.ImageProtocol.AddImage(imgItem.Key, imgItem.Value);
		}


		if (count > 0)
		{
			sb.Append("}");

			ExecuteJavaScriptWithTestAssert(sb.ToStringRetryOnce());
		}

		StringBuilderCache.Release(sb);

		if (maybeSmartAttachAttachments.Any())
		{
			// Reading MIME headers may need undownloaded data, so it runs on the thread pool. The
			// message's cancellation token stops both the scan and the removal, parts that are not
			// downloaded are skipped and stay listed, and confirmed ids are passed to
			// removeAttachment joined by ';'.
			Task.Run(() =>
			{
				var ct = GetMessageCancellationToken(mailId);
				var idsToRemove = new List<string>();

                foreach (var (item, id) in maybeSmartAttachAttachments)
                {
                    if (ct.IsCancellationRequested)
                        break;

					try
					{
                        if (item.MimePart.Headers.ContainsKey("X-ZaltaVex-SmartAttach"))
						{
							idsToRemove.Add(id);
						}
                    }
					catch (NotDownloadedException)
					{
					}
					
                }

				if (idsToRemove.Any() && !ct.IsCancellationRequested)
				{
                    var code = $"if (typeof(isLoaded) !== 'undefined') {{removeAttachment('{mailId}', '{string.Join(';', idsToRemove.ToArray())}');}}";

                    ExecuteJavaScriptWithTestAssert(code);
                }
			});
		}
	}

	#endregion
	/// <summary>
	/// Prepares a message frame. It applies layout CSS for conversation or single view, hides
	/// cloud-attachment and smart-attach blocks unless the mail info says to show them, and adds
	/// the broadcast and highlight styles. It then runs the cached shared script bundle, then a
	/// per-instance script and theme-dependent padding or contrast code.
	/// </summary>
	private void applyFrameJS(CefFrame frame)
	{
		var colorCache = ColorCache.Shared;

		string css;

		if (UseConversations)
		{
			// Conversation view uses the "dots" image for quote expanders, with a separate dark
			// variant for body[dark].
			css = $@"
					body {{ overflow: auto; overflow-y : auto }}
					body {{ margin: 0px 8px 0px 0px !important; padding: {leftFramePadding}px !important; }}
					.blockquote_expander {{ width: 27px !important; height: 19px !important; cursor: pointer; z-index: 10000; position: relative; }}
					.blockquote_expander_content {{ background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("dots", ScaleUtils.Scale(this, new System.Drawing.Size(24, 24)), false)}); filter: invert(0.6); background-size: 24px; height: 100%; background-repeat: no-repeat; background-position: center; }}
					.blockquote_expander_content:hover {{ background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("dots", ScaleUtils.Scale(this, new System.Drawing.Size(24, 24)), false)}); filter: none; }}
					body[dark] .blockquote_expander_content:hover {{ background-image: url({InternetProtocol.ImageProtocol.GetImageUrl("dots", ScaleUtils.Scale(this, new System.Drawing.Size(24, 24)), true)}); filter: none; }}
					";
		}
		else
		{
			css = $"body {{ margin : 8px !important; padding: {leftFramePadding}px !important; overflow : auto; overflow-y : auto }}";
		}

		webBrowser.AppendStyle(css, MailCss.InternalCssId, frame);

		var messageId = getMessageIdFromUrl(frame.Url);

		// If tryGetMail fails, mdi is left null, and the check on the next condition guards
		// against that.
		if (tryGetMail(messageId, out var mdi) && !mdi.CloudAttachmentStyleShouldBeRemoved)
		{
			webBrowser.InsertStyle("div[x-em-cloudAttachments] { display: none; }\r\n" +
				"\t\t\t\t\tdiv[x-em-cloudAttachments] + hr { display: none; }\r\n" +
				"\t\t\t\t\tdiv#OwaReferenceAttachments { display: none; }", "cloud_attachments", frame);
		}

		if (mdi != null && !mdi.SmartAttachmentStyleShouldBeRemoved)
		{
			webBrowser.InsertStyle("div.zaltavex_smartattach { display: none; }", "smart_attachments", frame);
		}

		webBrowser.InsertStyle(MailCss.GetCssText(MailCssType.MessageBroadcast), "body_internal", frame);

		// The Contains checks keep the cleanup lists free of duplicates across repeated calls for
		// many frames.
		if (webBrowser.CustomCleanupCssIds.Contains("body_internal") == false)
			webBrowser.CustomCleanupCssIds.Add("body_internal");

		if (webBrowser.CustomCleanupCssIds.Contains(MailCss.InternalCssId) == false)
			webBrowser.CustomCleanupCssIds.Add(MailCss.InternalCssId);

		if (webBrowser.CustomCleanupClassNames.Contains("image_resize") == false)
			webBrowser.CustomCleanupClassNames.Add("image_resize");

		var defaultMessageTextColor = ColorTranslator.FromHtml(Program.Settings.DefaultMessageTextColor);

		string htmlColor;

		// A dark theme always uses the theme highlight. A light theme uses it only when the
		// default message text color is dark, and the system highlight otherwise.
		if (colorCache.IsDarkTheme)
		{
			htmlColor = ThemeManager.Instance.GetActiveTheme(this).HighlightColor.ToHtml();
		}
		else
		{
			htmlColor = defaultMessageTextColor.IsDarkColor() ? ThemeManager.Instance.GetActiveTheme(this).HighlightColor.ToHtml() : SystemColors.Highlight.ToHtml();
		}

		webBrowser.InsertStyle($@" .{highlightorClassName} {{ background-color: {htmlColor} }} .{highlightorClassName}_helper {{ white-space-collapse: preserve }} ", "highlightor", frame);

		if (!webBrowser.CustomCleanupCssIds.Contains("highlightor"))
		{
			webBrowser.CustomCleanupCssIds.Add("highlightor");
		}

		// The bundle is built once per control from four embedded resources plus the iMIP script,
		// joined in this order, and is then run under the name "message_detail_frame".
		if (string.IsNullOrEmpty(frameJsBase))
		{
			var imipJavaScript = ImipUserInterface.GetJavaScript();

			var jsBuilder = StringBuilderCache.Acquire(16);

			AppendManifestResourceTextFile(jsBuilder, "MailClient.SharedJS.MessageDetail_frame_shared.js");

			AppendManifestResourceTextFile(jsBuilder, "MailClient.UI.Controls.SharedJS.Highlightor.js");

			AppendManifestResourceTextFile(jsBuilder, "MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail_frame.js");

			AppendManifestResourceTextFile(jsBuilder, "MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail_touchZoom.js");

			jsBuilder.Append(imipJavaScript);

			frameJsBase = jsBuilder.GetStringAndRelease();
		}

		webBrowser.ExecuteJavaScript(frameJsBase, "message_detail_frame", frame);

		// Generated only once: the highlight class gets a random suffix of the first 8 hex
		// characters of a new GUID, and the class and its _helper variant are registered for
		// cleanup only here.
		if (string.IsNullOrEmpty(frameJs))
		{
			highlightorClassName = string.Concat("highlite_".AsSpan(), Guid.NewGuid().ToString("N").AsSpan(0, 8));

			frameJs = $@"
					var expanders = document.getElementsByClassName('blockquote_expander');
					if (expanders && expanders.length > 0)
						expanders[0].title = '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(Controls_base.ShowTrimmedContent)}';
					highlightorClassName = '{highlightorClassName}'
					highlightorHelperClassName = '{highlightorClassName}_helper';";

			webBrowser.CustomCleanupClassNames.Add(highlightorClassName);
			webBrowser.CustomCleanupClassNames.Add(highlightorClassName + "_helper");
		}

		var sb = StringBuilderCache.Acquire(frameJs.Length + 100);

		sb.AppendLine(frameJs);


		if (UseConversations == false)
		{
			sb.AppendLine("showAllBlockquotes();");
		}

		// Example: a message stored as light gets a white background plus extra padding. A dark
		// frame checks contrast when the document is ready. An unstored light frame gets padding
		// only when the custom background differs from BackColor by a YIQ contrast above 10.
		bool isDark = frameIsDark(messageId, out var wasStored);

		if (isDark == false && wasStored)
		{
			sb.AppendLine(applyWhiteBackgroundJS);
			sb.AppendLine(increaseLeftPaddingJS);
		}

		if (isDark)
		{
			sb.AppendLine(@"
				if (typeof(docReady) !== 'undefined')
					docReady(function() {
						if (!checkContrastOfTextAndBackground() && document.body)
							// in this case increase the left padding
							document.body.style.paddingLeft = '10px';
					});");
		}
		else if (!Program.Settings.DefaultMessageBackgroudColorUseTheme && ColorTranslator.FromHtml(Program.Settings.DefaultMessageBackgroudColor).GetYiqContrast(BackColor) > 10)
		{
			sb.AppendLine(increaseLeftPaddingJS);
		}

		webBrowser.ExecuteJavaScript(sb.GetStringAndRelease(), "message_detail_frame2", frame);
	}

	/// <summary>
	/// Returns the per-message choice from darkThemeMessages when present, with stored set to true,
	/// and the global theme otherwise, with stored set to false.
	/// </summary>
	private bool frameIsDark(string messageId, out bool stored)
	{
		if (darkThemeMessages.TryGetValue(messageId, out var dark))
		{
			stored = true;
			return dark;
		}

		stored = false;

		return ColorCache.Shared.IsDarkTheme;
	}

	/// <summary>
	/// Builds a script that syncs the message's theme toggle and content background. The background
	/// is white only for a light message while more than one message is shown; otherwise an empty
	/// string clears the inline color.
	/// </summary>
	private string getSwitchThemeForMessageJs(string messageId, bool dark)
	{
		var messageIdEnc = JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId);
		var jsBooleanString = dark.ToString().ToLowerInvariant();

		var whiteMailContainerBackgroundColor = !dark && allMessages.Count > 1 ? "white" : string.Empty;

		return $@"
				var mailContainer = document.getElementById('{messageIdEnc}');
				if (mailContainer)
				{{
					var themeSwitch = mailContainer.querySelector('.switch input[type=""checkbox""]');
					if (themeSwitch)
						themeSwitch.checked = {jsBooleanString};

					var mailContentContainers = mailContainer.getElementsByClassName('mail_content_container');
					if (mailContentContainers.length > 0)
						mailContentContainers[0].style.backgroundColor = '{whiteMailContainerBackgroundColor}';
				}}";
	}

	/// <summary>
	/// Scans every frame of the browser and returns the first whose URL starts with the dummy_read
	/// prefix plus the message id, or null when there is no browser or no match.
	/// </summary>
	internal CefFrame? getFrameByMessageId(string messageId)
	{
		var browser = webBrowser.Browser;

		if (browser != null)
		{
			foreach (var f in browser.GetFrameIdentifiers())
			{
				var cefFrame = browser.GetFrame(f);
				if (cefFrame != null)
				{
					var frameUrl = cefFrame.Url;

					if (frameUrl != null && frameUrl.StartsWith("msg://dummy_read/" + messageId))
					{
						return cefFrame;
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Returns false when translation is off, not allowed by the licence, served from the in-memory
	/// cache, or declined in the PGP prompt, and true when a reload or translation was started.
	/// Mails without a real message id, or with encrypted or inline PGP content, only use the
	/// in-memory cache.
	/// </summary>
	internal bool translateFrameContent(CefFrame frame, string? languageCode, string? targetLanguageCode, string messageId)
	{
		if (!Program.Settings.EnableMessageTranslating || !BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport) || !Program.LicensingManager.CanTranslate(GetDialogOwner(), out var usableRestriction))
		{
			return false;
		}

		if (tryGetMail(messageId, out var info))
		{
			var mailId = GetMailId(info, out var isFallback);

			// Decoded encrypted content exists only in memory, so such mails never use stored
			// translations.
			var hasPgp = info.Decoder?.Info?.IsEncrypted == true || info.ContainsInlinePgp;

			if (mailId == null || isFallback || hasPgp)
			{
				var minTranslationTimestampToUse = DateTime.Now;

				if (mailId == null)
				{
					mailId = messageId; //fallback to original message hash as ID, it wouldn't be cached in memory, we are creating new translation and caching it only in memory

					minTranslationTimestampToUse = minTranslationTimestampToUse.AddHours(-10);
				}

				// A cached translation replaces the body, with the message-id placeholder swapped
				// for messageId in the page. The frame script is applied again because the body
				// was replaced, and the info bars change to "translated".
				if (info.View != null && Program.InMemoryTranslationCache.TryGet(mailId, info.View, ShouldReadInPlainText(), out var translationContentToUse))
				{
					var innerHtmlJsList = webBrowser.GetSetInnerHtmlJsBase(translationContentToUse, (list, _html) =>
					{
						list.Add($"document.body.innerHTML = {_html}.replace(/{replace_message_id}/g, messageId);");
					});
					webBrowser.SetInnerHtml(innerHtmlJsList, frame);
					applyFrameJS(frame);
					ExecuteJavaScriptWithTest($"hideAdditionalInfo('{messageId}', 'info_translate'); showAdditionalInfo('{messageId}', 'info_translated'); resize(true); ");
					return false;
				}

				// The confirmation defaults to No, so pressing Enter does not translate the
				// decrypted content.
				if (hasPgp)// PGP is only supported for in-memory translation (because PGP decodes message in memory only)
				{
					if (Common.UI.MessageBox.Show(this, Resources.UI.Controls_base.AreYouSureYouWantToTranslate,
						Resources.UI.Controls_base.TranslateCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						return false;
					}
				}
			}
			else if (mailId != null && isFallback == false)
			{
                var useOriginallyDisplayedContentAndStylesFromThisFrame = ShouldReadInPlainText();

                //check if translation isn't stored in local storage
                var translation = info.Translation;
                // A stored translation is reused only if its plain-text mode and its source and
                // target languages all match the request. It is then shown by reloading the
                // message through RefreshMessage.
                if (translation != null && translation.IsPlain == useOriginallyDisplayedContentAndStylesFromThisFrame && translation.From == languageCode && translation.To == targetLanguageCode)
                {
                    info.LoadUnreferencedAttachments = true;
                    info.IsLoaded = false;
                    // let's reuse the <iframe> and reload
                    info.CloudAttachmentsLoaded = false;

                    translation.Show = true;
                    RefreshMessage(info);
                }
                else
                {
                    
                    var ignoreStyles = false;

                    // Since ignoreStyles is false, styles are requested from the best display
                    // information.
                    var bestDisplayInformation = BaseCommonOperations.GetBestDisplayInformationWithoutStyles(info.View, useOriginallyDisplayedContentAndStylesFromThisFrame, !ignoreStyles);

                    var currentUrl = frame.Url; //this frame url is still containing data if the message is downloaded and saved in local storage

                    var cancellationToken = GetMessageCancellationToken(messageId);

                    // The translation runs on the thread pool under the message's cancellation
                    // token and does nothing if the message was already cancelled.
                    Task.Run(async () =>
                    {
						if (cancellationToken.IsCancellationRequested)
							return;

                        await new StreamTranslationContext
                        {
                            mailId = mailId,
                            di = bestDisplayInformation,
                            ct = cancellationToken,
                            translationContext = new HtmlTranslationContext { languageCode = languageCode, targetLanguageCode = targetLanguageCode, owner = this, messageId = messageId, usableRestriction = usableRestriction, info = info, frame = frame }
                        }.TranslateContentAsync();
                    });
                }
				return true;
			}
		}

		// The frame's HTML is translated in memory by the translation context, which swaps the
		// message id, applies the result to the frame and updates the info bars.
		webBrowser.GetInnerHtml(new HtmlTranslationContext { languageCode = languageCode, targetLanguageCode = targetLanguageCode, owner = this, messageId = messageId, usableRestriction = usableRestriction, info = info, frame = frame }.ApplyTranslatedHtml, frame);
		// This path is also reached when tryGetMail finds no mail for messageId.
		return true;
	}

    /// <summary>
    /// Uses the Message-ID header. Without one, it uses folder path plus object id when the id is
    /// above 0, with fallback set to true; for example, folder "Inbox" and oid 42 give "Inbox42".
    /// It returns null when neither is available.
    /// </summary>
    private static string? GetMailId(MailDisplayInfo mdi, out bool fallback)
    {
        fallback = false;

        var mailId = mdi.OriginalMail.Envelope.MessageId.Id;

        if (mailId == null)
        {
            string path;
            ulong oid;
            if (mdi.MailItem is {Folder.Path: {} folderPath, DataObject.Oid: >0 and var dataOid})
            {
                path = folderPath;
                oid = dataOid;
                mailId = path + oid;
                fallback = true;
            }
        }

        return mailId;
    }

    /// <summary>
    /// Follows the same rule as the private overload but takes any mail, returns null for a null
    /// mail, and does not report whether the fallback was used.
    /// </summary>
    public static string? GetMailId(IMail? mail)
    {
        if (mail == null)
            return null;

        var storedMessageId = mail.Envelope.MessageId.Id;

        if (storedMessageId != null)
            return storedMessageId;

        if (mail is MailItem { Folder.Path: { } folderPath, DataObject.Oid: > 0 and var dataOid })
            return folderPath + dataOid;

        return null;
    }

    /// <summary>
    /// Uses the same id as the translation cache. Nothing is marked when no id can be formed, and
    /// the fallback flag is ignored.
    /// </summary>
    internal void TryToMarkInMemoryTranslationAsShowOriginal(MailDisplayInfo mdi)
    {
        var mailId = GetMailId(mdi, out var fallback);

        if (mailId == null)
            return;

        Program.InMemoryTranslationCache.MarkInMemoryTranslationAsShowOriginal(mailId);
    }
    /// <summary>
    /// A one-shot timer that disables itself on the first tick. The curtain is shown only if the
    /// HTML has not loaded yet, and the progress animation starts only once the main frame load has
    /// begun.
    /// </summary>
    private void loadingTimer_Tick(object? sender, EventArgs? e)
	{
		if (htmlLoaded == false)
		{
			panelCurtain.Visible = true;
		}

		loadingTimer.Enabled = false;

		if (mainFrameLoadStarted)
		{
			progressBar.StartInfiniteProgress();
		}
	}
}
