/*
 * Builds the compose window: the constructor assigns toolbar and menu icons and hooks the editor's
 * mention and emoji helpers. The static helpers prepare the starting body of a reply, forward or
 * new message. composeReplyForwardOrMapi fills in a template and signature from the selected
 * address's presets when they are missing, and picks the message format from settings. It then
 * queues attachments onto the form and hands everything to MessageResponseComposer, returning the
 * produced stream. The properties expose the current format, PGP format and sender selection,
 * substituting fallbacks when nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MailClient.Accounts.Mail;
using MailClient.Logging;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Resources;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.Settings.Client;
using MailClient.Security.CertificateStorage;

namespace MailClient.UI.Forms
{
	[AppContextForm]
	public partial class formSendMail : BorderlessBaseFormWithToolbar, Categories.ICategoryGroupEditable, IToolStripEditable, Mail.Composing.IEnvelopeFactory, Mail.Composing.IComposeWindowEncryptionButtons
	{
		internal readonly Storage.Application.ICategorizableItem categoriesContainer = new DummyCategorizableItem();
		/// <summary>
		/// Starts unsignaled; being an AutoResetEvent, each Set releases one waiting thread and
		/// then resets by itself.
		/// </summary>
		private readonly AutoResetEvent htmlLoadedEvent = new AutoResetEvent(false);
		/// <summary>
		/// Starts signaled, unlike pendingCertificateUpdate, so a wait on it passes at once until
		/// something resets it.
		/// </summary>
		private readonly ManualResetEvent pendingCertificateRequests = new ManualResetEvent(true);
		private readonly Dictionary<string, CertificateStatus> encryptionCertificatesStatus = new Dictionary<string, CertificateStatus>();
		/// <summary>
		/// Private and readonly, so no code outside this class can lock on the same object.
		/// </summary>
		private readonly object autoSaveLocker = new object();
		private readonly List<string> temporaryFiles = new List<string>();
		private readonly Dictionary<MailClient.Mail.Attachment, System.IO.Stream> temporaryStreams = new Dictionary<MailClient.Mail.Attachment, System.IO.Stream>();

		private readonly Dictionary<MailClient.Mail.Attachment, string> attachmentPaths = new Dictionary<MailClient.Mail.Attachment, string>();
		private readonly List<MailClient.Mail.Attachment> keyAttachments = new List<MailClient.Mail.Attachment>();
		/// <summary>
		/// Starts at -1 cast to the enum rather than the enum's default of 0.
		/// </summary>
		private Settings.SendLaterOption sendLaterSelectedOption = (Settings.SendLaterOption)(-1);
		/// <summary>
		/// DateTime.MinValue is the starting value until an exact send time is stored.
		/// </summary>
		private System.DateTime sendLaterExactTime = DateTime.MinValue;

		/// <summary>
		/// Like sendLaterSelectedOption, this starts at -1 cast to the enum, not at 0.
		/// </summary>
		public MailClassification Classification { get; set; } = (MailClassification)(-1);

		/// <summary>
		/// Readonly and set to true here; the constructor shown does not change it, so it keeps
		/// that value.
		/// </summary>
		private readonly bool preventCryptoUiUpdate = true;
		private readonly Dictionary<MailClient.Mail.MailAddress, Storage.Application.Contact.ContactItem> currentContacts = new Dictionary<MailClient.Mail.MailAddress, Storage.Application.Contact.ContactItem>();
		/// <summary>
		/// Starts unsignaled, so a wait on it blocks until something calls Set.
		/// </summary>
		private readonly ManualResetEvent pendingCertificateUpdate = new ManualResetEvent(false);

		/// <summary>
		/// Private, so instances can only be created by code inside this class.
		/// </summary>
		private formSendMail()
		{
			InitializeComponent();
			balloonManager = new BalloonDetail.BalloonManager(this);

			// In design mode the constructor stops after InitializeComponent and the balloon
			// manager, so the designer never touches resources, Program.Settings or the browser.
			if (UIUtils.DesignMode)
				return;

			stripButton_ActionButton.ImageList = MultiResImageResources.Send;
			stripButton_Print.ImageList = MultiResImageResources.Print;
			stripButton_Save.ImageList = MultiResImageResources.Save;
			stripButton_Encrypt.ImageList = MultiResImageResources.Encrypt;
			stripButton_Sign.ImageList = MultiResImageResources.Sign;
			stripButton_Flag.ImageList = MultiResImageResources.FlagOutline;
			stripButton_Category.ImageList = MultiResImageResources.TagOutline;
			stripButton_Classification.ImageList = MultiResImageResources.Categories;
			stripButton_Attachment.ImageList = MultiResImageResources.Attachment;
			stripButton_Spellcheck.ImageList = MultiResImageResources.Spellcheck;
			stripButton_Format.ImageList = MultiResImageResources.MessageFormat;
			stripButton_ReceiptDelivery.ImageList = MultiResImageResources.ReceiptDelivery;
			stripButton_ReceiptRead.ImageList = MultiResImageResources.ReceiptRead;
			stripButton_ReplyTo.ImageList = MultiResImageResources.Reply;
			stripButton_Translate.ImageList = MultiResImageResources.Translate;
			stripButton_AI.ImageList = MultiResImageResources.AI;

			menuItem_Main_File_Print.ImageList = MultiResImageResources.Print;
			menuItem_Main_File_Save.ImageList = MultiResImageResources.Save;
			menuItem_Main_File_SaveAs_Save.ImageList = MultiResImageResources.Save;
			menuItem_Main_File_SaveAs_SaveAsQuickText.ImageList = MultiResImageResources.Quicktext;
			menuItem_Main_File_SaveAs_SaveAsTemplate.ImageList = MultiResImageResources.Template;
			menuItem_Main_Message_Tag.ImageList = MultiResImageResources.TagOutline;
			menuItem_Main_Message_Classification.ImageList = MultiResImageResources.Categories;
			menuItem_Main_Message_Delete.ImageList = MultiResImageResources.Trash;
			menuItem_Main_Message_FollowUp.ImageList = MultiResImageResources.FlagOutline;
			menuItem_Main_Edit_Copy.ImageList = MultiResImageResources.Copy;
			menuItem_Main_Edit_Cut.ImageList = MultiResImageResources.Cut;
			menuItem_Main_Edit_Paste.ImageList = MultiResImageResources.Paste;
			menuItem_Main_Edit_Undo.ImageList = MultiResImageResources.Undo;
			menuItem_Main_Edit_Redo.ImageList = MultiResImageResources.Redo;
			menuItem_Main_Tools_SpellCheck.ImageList = MultiResImageResources.SpellcheckLanguage;
			menuItem_Main_Tools_CheckSpelling.ImageList = MultiResImageResources.Spellcheck;
			menuItem_Main_Message_Format.ImageList = MultiResImageResources.MessageFormat;
			menuItem_Main_Message_DeliveryReceipt.ImageList = MultiResImageResources.ReceiptDelivery;
			menuItem_Main_Message_ReadReceipt.ImageList = MultiResImageResources.ReceiptRead;
			menuItem_Main_Message_SendReplies.ImageList = MultiResImageResources.Reply;
			menuItem_Main_Message_Send.ImageList = MultiResImageResources.Send;
			menuItem_AI_Generate.ImageList = MultiResImageResources.GenerateText;
			menuItem_AI_ReplyWithAI.ImageList = MultiResImageResources.AIReply;
			menuItem_AI_Shorten.ImageList = MultiResImageResources.Shorten;
			menuItem_AI_Lengthen.ImageList = MultiResImageResources.Lengthen;
			menuItem_AI_Rephrase.ImageList = MultiResImageResources.Rephrase;
			menuItem_AI_Proofread.ImageList = MultiResImageResources.Proofread;
			menuItem_AI_RewriteInMyVoice.ImageList = MultiResImageResources.Rewrite;
			menuItem_AI_Translate.ImageList = MultiResImageResources.Translate;
			menuItem_AI_ChangeTone.ImageList = MultiResImageResources.Smile;

			// Image sizes in pixels; each size has its own image in the arrays below.
			int[] imageSizes = { 16, 20, 24, 32, 48, 64, 128 };
			Func<Image>[] importanceImages =
			{
				() => Resources_MultiResImages.Importance_16,
				() => Resources_MultiResImages.Importance_20,
				() => Resources_MultiResImages.Importance_24,
				() => Resources_MultiResImages.Importance_32,
				() => Resources_MultiResImages.Importance_48,
				() => Resources_MultiResImages.Importance_64,
				() => Resources_MultiResImages.Importance_128,
			};
			Func<Image>[] signatureImages =
			{
				() => Resources_MultiResImages.Signature_16,
				() => Resources_MultiResImages.Signature_20,
				() => Resources_MultiResImages.Signature_24,
				() => Resources_MultiResImages.Signature_32,
				() => Resources_MultiResImages.Signature_48,
				() => Resources_MultiResImages.Signature_64,
				() => Resources_MultiResImages.Signature_128,
			};
			Func<Image>[] watchImages =
			{
				() => Resources_MultiResImages.watch_filled_16,
				() => Resources_MultiResImages.watch_filled_20,
				() => Resources_MultiResImages.watch_filled_24,
				() => Resources_MultiResImages.watch_filled_32,
				() => Resources_MultiResImages.watch_filled_48,
				() => Resources_MultiResImages.watch_filled_64,
				() => Resources_MultiResImages.watch_filled_128,
			};
			Func<Image>[] quickTextImages =
			{
				() => Resources_MultiResImages.Quicktext_16,
				() => Resources_MultiResImages.Quicktext_20,
				() => Resources_MultiResImages.Quicktext_24,
				() => Resources_MultiResImages.Quicktext_32,
				() => Resources_MultiResImages.Quicktext_48,
				() => Resources_MultiResImages.Quicktext_64,
				() => Resources_MultiResImages.Quicktext_128,
			};
			// Index i ties the four arrays to imageSizes, so every array must keep the same length
			// and order; for example i = 3 pairs size 32 with each *_32 resource. The lambdas are
			// passed along uncalled, so no resource getter runs in this loop.
			for (int i = 0; i < imageSizes.Length; i++)
			{
				// The pixel count is cast straight to the enum, so each size lands on the enum
				// member whose numeric value equals it.
				var size = (MailClient.Common.UI.ImageList.ImageListSize)imageSizes[i];
				stripButton_Important.ImageList.AddImage(importanceImages[i], size);
				stripButton_Signatures.ImageList.AddImage(signatureImages[i], size);
				stripButton_WatchForReply.ImageList.AddImage(watchImages[i], size);
				stripButton_QuickTexts.ImageList.AddImage(quickTextImages[i], size);
			}

			// Both the at-mention and the emoji features are switched on or off from settings read
			// once here, when the form is built.
			controlMessageEditor.AtMentionsEnabled = Program.Settings.EnableAtMentions;
			atMentionPopupHelper.Browser = controlMessageEditor.WebBrowser;
			atMentionPopupHelper.ContactChosen += AtMentionPopupHelper_ContactChosen;
			atMentionPopupHelper.MentionRemoved += AtMentionPopupHelper_MentionRemoved;
			atMentionPopupHelper.MentionAdded += AtMentionPopupHelper_MentionAdded;
			atMentionPopupHelper.DefaultSuggestions += AtMentionPopupHelper_DefaultSuggestions;
			controlMessageEditor.WebBrowser.AtMentionMouseEnter += WebBrowser_AtMentionMouseEnter;
			controlMessageEditor.WebBrowser.AtMentionMouseLeave += WebBrowser_AtMentionMouseLeave;
			controlMessageEditor.WebBrowser.AtMentionMouseClick += WebBrowser_AtMentionMouseClick;
			// LoadEnd is hooked together with the mention mouse events so the editor's browser
			// reports back to this form.
			controlMessageEditor.WebBrowser.LoadEnd += WebBrowser_LoadEnd;

			controlMessageEditor.ColonEmojisEnabled = Program.Settings.UseMailEmojiSuggestions;
			colonEmojiPopupWindowHelper.Browser = controlMessageEditor.WebBrowser;
			// Copies the two-character setting onto the emoji popup so it applies from the first
			// keystroke.
			colonEmojiPopupWindowHelper.AtLeastTwoCharacters = Program.Settings.MailEmojiSuggestionsRequireTwoCharacters;

			// Load the emoji short codes in the background.
			Task.Run(() => MailClient.Emoji.ShortCodes.LangToNameToCode["en"]);
		}

		private static Stream composeReplyForwardOrMapi(SendResponseType responseType, ReplyForwardStyle style, formSendMail NewMail, IMail decodedMail, System.Windows.Forms.IWin32Window parentWindow, Template template, Snippet signatureToUse, out bool anyMessageDecrypted)
		{
			// Assigned first so the out parameter is set on every path; the composer call below
			// overwrites it.
			anyMessageDecrypted = false;

			Snippet signature = signatureToUse;
			Accounts.Mail.SignaturePosition signaturePosition = default;

			// Presets are read only when no template was passed and an account exists. The
			// signature lookup sits inside this block, so a caller that passes a template but no
			// signature gets no signature, and signaturePosition stays at its default.
			if(template == null && NewMail.SelectedAccount != null)
			{
				var preset = NewMail.SelectedAccount.MailConfiguration.GetTemplatePresetForEmailAddress(NewMail.SelectedAddress.Address);

				var templates = Program.Templates;
				// Any response type other than Forward, Reply or New uses the Reply preset; the
				// signature switch below does the same.
				var templateUniqueId = responseType switch
				{
					SendResponseType.Forward => preset.Forward,
					SendResponseType.Reply => preset.Reply,
					SendResponseType.New => preset.New,
					_ => preset.Reply,
				};
				template = templates.GetByUniqueId(templateUniqueId);
				if (signature == null)
				{
					var signaturePreset = NewMail.SelectedAccount.MailConfiguration.GetSignaturePresetForEmailAddress(NewMail.SelectedAddress.Address);
					signaturePosition = signaturePreset.Position;
					var snippets = Program.Snippets;
					var snippetUniqueId = responseType switch
					{
						SendResponseType.Forward => signaturePreset.Forward,
						SendResponseType.Reply => signaturePreset.Reply,
						SendResponseType.New => signaturePreset.New,
						_ => signaturePreset.Reply,
					};
					signature = snippets.GetByUniqueId(snippetUniqueId);
				}
			}

			// The format is adjusted only for replies and forwards; a new message keeps the form's
			// current format.
			if (responseType != SendResponseType.New)
			{
				var preview = new MailView(decodedMail, null);
				// 0 copies the format of the original mail, 1 forces HTML, 2 forces plain text;
				// any other value leaves the format unchanged.
				switch (Program.Settings.ReplyMailFormat)
				{
					case 0:
						NewMail.SetMessageFormat(getMessageFormatFromMail(preview)); break;
					case 1:
						NewMail.SetMessageFormat(MessageFormatType.Html); break;
					case 2:
						NewMail.SetMessageFormat(MessageFormatType.PlainText); break;
				}

				// If plain text resulted without the user forcing it (setting 2), and the
				// signature's unescaped body differs from its plain-text conversion, the format is
				// switched to HTML so the signature's markup is kept.
				if (NewMail.MessageFormat == MessageFormatType.PlainText &&
					Program.Settings.ReplyMailFormat != 2 &&
					signature != null &&
					HtmlConversion.HtmlConversion.HtmlUnescape(signature.Body) != HtmlConversion.HtmlConversion.MakePlainTextFromHtml(signature.Body, false))
				{
					NewMail.SetMessageFormat(MessageFormatType.Html);
				}
			}

			if (style == Mail.Composing.ReplyForwardStyle.Attachment)
			{
				// The original mail becomes an attachment. BeginInvoke queues the add onto the
				// form's thread, so it can happen after this method has returned.
				var att = MailClient.Mail.Attachment.Create(decodedMail);
				Common.UI.Marshalling.SafeBeginInvoke(NewMail, () => NewMail.AddAttachment(att));
			}

			if(template != null)
			{
				// Template attachments are queued the same way, after the forwarded-mail
				// attachment when both apply.
				Common.UI.Marshalling.SafeBeginInvoke(NewMail, () => NewMail.AddAttachmentsFromTemplate(template));
			}

			// Takes NewMail.MessageFormat as it is now, so every format change above must happen
			// before this line.
			var responseComposer = new MessageResponseComposer(responseType, decodedMail, style, NewMail.MessageFormat, template, signature, signaturePosition, AppendEmSignature, Mail.MailCss.Provider);

			var cryptoUi = new Security.PassphraseSourceUIInteraction(NewMail, false);

			// The passphrase UI is tied to NewMail, and the composer reports through
			// anyMessageDecrypted whether it decrypted any message.
			var createdMime = responseComposer.ComposeReplyForwardOrMapi(Program.Settings, cryptoUi, Program.SecurityManager, Program.PassphraseSource, new DefaultFontStyleProvider(), out anyMessageDecrypted);
			// Rewinds the stream so the caller reads it from the start; the null check lets a null
			// result pass through unchanged.
			createdMime?.Seek(0, SeekOrigin.Begin);

			return createdMime;
		}

		/// <summary>
		/// Maps the forward and reply settings onto a compose style; Format exists only for
		/// replies.
		/// </summary>
		private static ReplyForwardStyle getReplyOrForwardStyle(SendResponseType responseType)
		{
			switch (responseType)
			{
				case SendResponseType.Forward:
					switch (Program.Settings.OriginalMessageOnForwardStyleOptions)
					{
						case OriginalMessageOnForwardStyle.AttachAndDelete:
							return Mail.Composing.ReplyForwardStyle.AttachAndDelete;
						case OriginalMessageOnForwardStyle.Attach:
							return Mail.Composing.ReplyForwardStyle.Attachment;
						case OriginalMessageOnForwardStyle.Quoted:
							return Mail.Composing.ReplyForwardStyle.Quote;
					}
					break;
				case SendResponseType.Reply:
					switch (Program.Settings.OriginalMessageOnReplyStyleOptions)
					{
						case OriginalMessageOnReplyStyle.AttachAndDelete:
							return Mail.Composing.ReplyForwardStyle.AttachAndDelete;
						case OriginalMessageOnReplyStyle.Attach:
							return Mail.Composing.ReplyForwardStyle.Attachment;
						case OriginalMessageOnReplyStyle.Quoted:
							return Mail.Composing.ReplyForwardStyle.Quote;
						case OriginalMessageOnReplyStyle.Format:
							return Mail.Composing.ReplyForwardStyle.Format;
					}
					break;
			}
			// Reached for New or any other response type, and for any setting value the inner
			// switches don't match.
			return Mail.Composing.ReplyForwardStyle.Default;
		}

		private static bool AppendEmSignature
		{
			// True only when the branding includes the EmSignature feature and the user setting is
			// also on.
			get
			{
				return BrandingUtils.Features.HasFlag(ApplicationFeatures.EmSignature)
					&& Program.Settings.AttachEmSignature;
			}
		}

		public MessageFormatType MessageFormat => messageFormat;

		public void SetMessageFormat(MessageFormatType messageFormat, Action onFinished = default)
		{
			// Nothing happens when the format is unchanged. In that case onFinished is never
			// called, and it is also skipped when the browser does not exist yet, although the
			// field is still updated.
			if (this.messageFormat != messageFormat)
			{
				setMessageFormat(messageFormat);
				if (controlMessageEditor.WebBrowser.Browser != null)
				{
					switch (messageFormat)
					{
						case MessageFormatType.Html:
							ToHtml(onFinished);
							break;
						case MessageFormatType.PlainText:
							ToPlain(onFinished);
							break;
					}
				}
			}
		}

		public PgpFormatType PgpFormat
		{
			get { return pgpFormat; }
			// An unchanged value leaves the menu alone; otherwise the three checkmarks are reset
			// so only the entry matching the new format is checked.
			set
			{
				if (pgpFormat != value)
				{
					pgpFormat = value;
					menuItem_Main_Message_PgpFormat_Autoselect.Checked = (pgpFormat == PgpFormatType.Autoselect);
					menuItem_Main_Message_PgpFormat_PgpMime.Checked = (pgpFormat == PgpFormatType.PgpMime);
					menuItem_Main_Message_PgpFormat_PgpInline.Checked = (pgpFormat == PgpFormatType.PgpInline);
				}
			}
		}

		/// <summary>
		/// With no selection this returns the account manager's fallback account, so a caller gets
		/// null only if that fallback is null too.
		/// </summary>
		public MailAccount SelectedAccount => stripButton_Accounts.SelectedAccount ?? Program.AccountManager.FallbackMailAccount;
		/// <summary>
		/// Returns MailAddress.Invalid instead of null when nothing is selected.
		/// </summary>
		public MailAddress SelectedAddress => stripButton_Accounts.SelectedMailAddress?.From ?? MailAddress.Invalid;

		public MailAddress SelectedReplyToAddress
		{
			get => replyToAddress;
			// This setter only ever checks the reply-to button. Setting null or the sender's own
			// address leaves the button as it was.
			set
			{
				replyToAddress = value;
				if (replyToAddress != null && replyToAddress != SelectedAddress)
				{
					stripButton_ReplyTo.Checked = true;
				}
			}
		}

		public MailAddressTuple SelectedAddressTuple
		{
			get
			{
				// With no selection a new tuple is built on each call, with both From and Sender
				// set to MailAddress.Invalid.
				var tuple = stripButton_Accounts.SelectedMailAddress ?? new MailAddressTuple()
				{
					From = MailAddress.Invalid,
					Sender = MailAddress.Invalid,
				};
				return tuple;
			}
		}
	}
}
