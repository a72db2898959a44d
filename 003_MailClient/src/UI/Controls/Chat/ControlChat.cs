/*
 * Builds the chat view: a Chromium-based browser shows the message history, and an HTML editor
 * (textMessage) is the composer, with popups for @ mentions, # channels and colon emojis. The
 * constructor creates the helpers and customizes the composer toolbar. Outside design mode it
 * subscribes to global IM, file-transfer, theme, settings and clock events. It registers image
 * lists with the internal image protocol and applies theme colors. The first time the history
 * browser starts loading, it shows an empty-state page and registers the JavaScript callbacks that
 * the page sends back through the "FunctionCallback" channel. The composer browser gets its own
 * script, theme style and callbacks once its document reports Ready.
 */
using MailClient.Abstractions;
using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using static MailClient.Common.UI.Controls.LinkLabelEx;
using MailClient.Common.UI.Themes;
using MailClient.Attachments;
using MailClient.Contact;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Storage;
using MailClient.Storage.Application.IM;
using MailClient.Storage.Views;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Controls.Emoticons;
using MailClient.UI.Forms;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using static MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx;
using ToolStripItem = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem;

namespace MailClient.UI.Controls.Chat
{
    public partial class ControlChat : UserControl, IUIDispatcher
    {
        private const int AVATAR_SIZE = 32;
        private const int PageSize = 30;

        public event EventHandler<EventArgs> EscKey;

        public event EventHandler<IIMMessage> SelectedMessageChanged;

        public event EventHandler<EventArgs> SelectedChannelChanged;

        public bool SendMessageOnEnter => Program.Settings.SendMessageOnEnter;

        private int currentMessageID = 1;
        private string currentMessageDateTimeString = string.Empty;
        private bool canUpdateLastRead = true;
        private List<string> availableAvatars = new List<string>();
        /// <summary>
        /// Its "nonFormat" group key matches the group placed first in the composer toolbar and
        /// listed in the loader's IgnoredGroups, so this separator is not saved or restored with
        /// the user's toolbar layout.
        /// </summary>
        private ControlToolStripSeparator toolStripSeparator = new ControlToolStripSeparator() { GroupKey = "nonFormat" };
        private bool isFirstMessage = true;
        private ChatStateType ownChatState;
        /// <summary>
        /// Messages loaded into the view; the Ctrl+Up handler searches this list for the newest own
        /// message to edit.
        /// </summary>
        private readonly List<IIMMessage> messages;
        private readonly List<IIMMessage> threadReplies;
        private readonly BalloonManager balloonManager;
        private readonly BalloonManager tooltipManager;
        private readonly ToolStripItemsLoader toolStripItemsLoader_HtmlEditor;
        private readonly ChatAtMentionPopupWindowHelper atMentionPopupHelper;
        private readonly ChatHashChannelPopupWindowHelper hashChannelPopupHelper;
        private readonly ChatColonEmojiPopupWindowHelper emojiPopupHelper;
        private readonly ControlTypingLabel controlTyping;
        private readonly TextMessageDebouncer textMessageDebouncer;
        private ChatProperties chatProperties;
        private IMessageHistoryProvider historyProvider;
        private IMFlags currentMessageDirection = IMFlags.None;
        private bool loadingFinished;
        private bool scrolledToEnd;
        private bool focusInEditControl;
        private string editingMessageId;
        private bool updateComposing;
        private DateTime? lastComposing;
        private int sendingMessages;
        private bool deletePassphraseOnClose;
        private bool shouldActivateTextBox;
        private ICollectionView<IMMessage> chatMessagesView;
        private IIMMessage hoveredReactionMessage;
        private CancellationTokenSource tokenSource;

        #region Constant variables
        private const string showOlderMessagesClass = "showoldermessages";
        private const string showLaterMessagesClass = "showlatermessages";
        private const string loadingClass = "loading";
        private const string loadingLaterClass = "loadinglater";
        private const string threadMessageClass = "threadmessage";
        private const string errorOccurredClass = "erroroccurred";
        #endregion

        private bool textMessageInitialized;
        private bool scriptsCreated;
        private CancellationTokenSource markLastMessageCancellationTokenSource;
        private Task lastMessageTask;
        private bool dontScroll;

        private IContainer components;
		private System.Windows.Forms.Timer timerActivity;
		private CefWebBrowserEx webBrowser;
		private ContextMenuStripEx menuStripWebBrowser;
		private ToolStripMenuItemEx menuItem_WebBrowser_Copy;
		private ToolStripMenuItemEx menuItem_WebBrowser_SelectAll;
        private ToolStripMenuItemEx menuItem_WebBrowser_CopyLinkAddress;
        private ToolStripMenuItemEx menuItem_WebBrowser_OpenImage;
        private ToolStripMenuItemEx menuItem_WebBrowser_DownloadImage;
        private ToolStripSeparator menuItem_WebBrowser_Separator1;
        private TableLayoutPanelEx tableLayoutPanel;
		private ControlToolStripButtonSendMessage stripButton_Send;
        private ControlToolStripButton stripButton_CancelEdit;
        private Panel panel1;
		private Panel panelOverlay;
        private ToolStripMenuItemEx menuItem_WebBrowser_ReplyInThread;
        private ToolStripMenuItemEx menuItem_WebBrowser_AddReaction;
        private ToolStripMenuItemEx menuItem_WebBrowser_Share;
        private ToolStripMenuItemEx menuItem_WebBrowser_Save;
        private ToolStripMenuItemEx menuItem_WebBrowser_RemindMe;
        private ToolStripMenuItemEx menuItem_WebBrowser_Invite;
        private ToolStripMenuItemEx menuItem_WebBrowser_Delete;
        private controlMessageEditor textMessage;
        private readonly List<Accounts.IM.IMFileTransfer> listFileTransfersToBeAdded;
        private ControlAttachmentsNonMail controlAttachments;
        private ControlToolStripButton stripButton_Attachment;
        private ControlToolStripButton stripButton_Mentions;
        private LabelEx labelTyping;
        private WebClient webClient;

        public ChatProperties Properties => chatProperties;

        public IMessageHistoryProvider HistoryProvider => historyProvider;

        public controlMessageEditor TextBox => textMessage;

        public IContact Channel => chatProperties?.Contact;

        public MailClient.Contact.ContactIM ContactIM => chatProperties?.ContactIM;

        public string Thread => chatProperties?.Thread;

        public bool IsThread => !string.IsNullOrEmpty(Thread);

        public IIMAccount Account => chatProperties?.IMAccount;
        
        public IIMMessage SelectedMessage { get; private set; }

        /// <summary>
        /// False while an existing message is being edited (editingMessageId set), so files can
        /// only be attached to new messages.
        /// </summary>
        public bool SupportsAttachments => Account != null && Account.Capabilities.HasFlag(IMAccountCapabilities.Attachments) && editingMessageId == null;

        /// <summary>
        /// Asks the account which actions the channel allows, passing the channel info or an empty
        /// one and a null second argument; sending is refused when the BlockForDemoAccount flag is
        /// returned, and also when there is no account.
        /// </summary>
        public bool CanSendMessage => Account != null && !Account.GetSupportedChannelActions((Channel as Storage.Application.Contact.ContactItem).GetChannelInfoOrEmpty(), null).HasFlag(ChatChannelActionType.BlockForDemoAccount);

        // Text saved in the textMessage field of the chat
        public string TextMessageText { get; private set; } = string.Empty;
        private readonly Dictionary<string, Size> imageSizeCache = new Dictionary<string, Size>();

        /// <summary>
        /// Uses the non-sidebar layout, so the background is always the theme's FormBackground.
        /// </summary>
        public ControlChat() : this(false)
        {
        }

		public ControlChat(bool isSidebar)
        {
			// Runs first because the designer-created members used below, such as components,
			// textMessage, webBrowser and the menu items, are set up by it.
			InitializeComponent();

			// Balloons stay open when the mouse leaves and take focus, so the user can interact
			// with their content.
			balloonManager = new BalloonManager(this);
			balloonManager.HideBalloonOnMouseLeave = false;
			balloonManager.FocusBalloon = true;
			balloonManager.DetailPadding = new Padding(6);
			// On platforms other than macOS the history browser is disabled while a balloon is
			// shown and enabled again when it hides.
			if (!OperatingSystem.IsMacOS())
			{
				balloonManager.BalloonHidden += (s, e) => { webBrowser.Enabled = true; };
				balloonManager.BalloonShown += (s, e) => { webBrowser.Enabled = false; };
			}

			// A second manager for hover tooltips: it hides as soon as the mouse leaves and never
			// takes focus.
			tooltipManager = new BalloonManager(this)
			{
				HideBalloonOnMouseLeave = true,
				FocusBalloon = false
			};
			// The three popup helpers share the same flow layout and attach to the composer's
			// browser, not the history browser; @ mentions and # channels get default suggestion
			// providers, while the emoji helper has none.
			atMentionPopupHelper = new ChatAtMentionPopupWindowHelper(components)
            {
                DropShadowEnabled = false,
                LayoutStyle = ToolStripLayoutStyle.Flow,
                Browser = textMessage.WebBrowser
            };
            atMentionPopupHelper.DefaultSuggestions += GetDefaultContactSuggestions;

			hashChannelPopupHelper = new ChatHashChannelPopupWindowHelper(components)
            {
                DropShadowEnabled = false,
                LayoutStyle = ToolStripLayoutStyle.Flow,
                Browser = textMessage.WebBrowser
            };
            hashChannelPopupHelper.DefaultSuggestions += GetDefaultChannelSuggestions;

			emojiPopupHelper = new ChatColonEmojiPopupWindowHelper(components)
            {
                DropShadowEnabled = false,
                LayoutStyle = ToolStripLayoutStyle.Flow,
                Browser = textMessage.WebBrowser
            };

            // Icons for the history context menu items; Copy, Select All and the link/image items
            // get none here.
            menuItem_WebBrowser_AddReaction.ImageList = MultiResImageResources.Smile;
            menuItem_WebBrowser_Delete.ImageList = MultiResImageResources.Trash;
            menuItem_WebBrowser_Invite.ImageList = MultiResImageResources.NewContact;
            menuItem_WebBrowser_Save.ImageList = MultiResImageResources.Save;
            menuItem_WebBrowser_RemindMe.ImageList = MultiResImageResources.Reminder;
            menuItem_WebBrowser_ReplyInThread.ImageList = MultiResImageResources.Threads;
            menuItem_WebBrowser_Share.ImageList = MultiResImageResources.Share;
            // Wraps labelTyping to show typing status.
            controlTyping = new ControlTypingLabel(labelTyping);
            textMessageDebouncer = new TextMessageDebouncer(textMessage);

            // The handler detaches itself on first call, so the empty-state setup and callback
            // registration happen once.
            webBrowser.LoadStarted += webBrowser_LoadStarted;
            webBrowser.LoadError += (s, e) =>
            {
            };

            // Used for downloads; completion is handled by WebClient_DownloadFileCompleted.
            webClient = new WebClient();
            webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;

            toolStripItemsLoader_HtmlEditor = new ToolStripItemsLoader(components)
            {
                HiddenItemPosition = ToolStripItemPosition.Added
            };
            // Composer toolbar buttons that are set to the Removed position below; every other
            // button, apart from the "customize" group, is regrouped into "simpleFormat".
            string[] itemsToAddAtEnd = new[]
                {
                    "stripButton_PaintFormat",
                    "stripButton_Font",
                    "stripButton_Outdent",
                    "stripButton_Indent",
                    "stripButton_TextAlign",
                    "stripButton_LeftToRight",
                    "stripButton_RightToLeft",
                    "stripButton_InsertTable",
                    "stripButton_InsertImage"
			};

            foreach (ToolStripItem item in textMessage.Toolbar.Items)
            {
                // Items in the "customize" group keep their group and position.
                if (item.GroupKey == "customize")
                {
                    continue;
                }

                if (!itemsToAddAtEnd.Contains(item.Name))
                {
                    item.GroupKey = "simpleFormat";
                }
                else
                {
                    item.Position = ToolStripItemPosition.Removed;
                }
            }

            // The groups are inserted at index 0 and 1 so that "nonFormat" (attachment, mentions,
            // separator) comes before "simpleFormat"; they must exist before the loader runs Load.
            textMessage.Toolbar.ItemGroups.Insert(0, new ToolStripItemGroup() { GroupName = "nonFormat" });
            textMessage.Toolbar.ItemGroups.Insert(1, new ToolStripItemGroup() { GroupName = "simpleFormat" });

            // The layout is stored under the given settings key; "customize" and "nonFormat" are
            // excluded, so only formatting buttons are user-configurable.
            toolStripItemsLoader_HtmlEditor.ToolStrip = textMessage.Toolbar;
            toolStripItemsLoader_HtmlEditor.SettingsKey = "toolStripItems_ChatMessageComposer";
            toolStripItemsLoader_HtmlEditor.IgnoredGroups = "customize;nonFormat";
            toolStripItemsLoader_HtmlEditor.Load();

            // Every toolbar change is saved right away, and the customization dialog is shown
            // modally over this control.
            textMessage.ToolBarChanged += (s, e) => toolStripItemsLoader_HtmlEditor.Save();
            textMessage.ToolBarCustomizeNeeded += (s, e) => { using (var form = new MailClient.UI.Forms.FormEditToolStripItems(new[] { toolStripItemsLoader_HtmlEditor })) form.ShowDialog(this); };

            messages = new List<IIMMessage>();
            threadReplies = new List<IIMMessage>();
            listFileTransfersToBeAdded = new List<Accounts.IM.IMFileTransfer>();

            textMessage.ShowEditItemsInContextMenu = false; // Not desirable in chat text editor
            textMessage.stripButton_Emoticons.DropDownDirection = ToolStripDropDownDirection.AboveRight;
            textMessage.stripButton_Emoticons.ItemSelected += StripButton_Emoticons_ItemSelected;

            // The theme is read once here; it fixes both the background color and the recolored
            // mention icons for the lifetime of the control.
            IColorTheme currentTheme = ThemeManager.Instance.GetActiveTheme(this);

            // In the designer no global event handlers or image lists are registered.
            if (!UIUtils.DesignMode)
            {
                ThemeManager.Instance.ThemeChanged += ThemeManager_ThemeChanged;

                SystemEvents.TimeChanged += SystemEvents_TimeChanged;

                Program.Settings.ValueStored += Settings_ValueStored;
                IMManager.Instance.IMHistoryDeleted += IMManager_IMHistoryDeleted;
                IMManager.Instance.IMChatStateChanged += IMManager_IMChatStateChanged;
                IMManager.Instance.IMMessageSent += IMManager_IMMessageSent;
                IMManager.Instance.IMMessagesReceived += IMManager_IMMessagesReceived;
                IMManager.Instance.LastReadChanged += IMManager_LastReadChanged;

                IMManager.Instance.FileTransferManager.TransferAdded += FileTransferManager_TransferAdded;
                IMManager.Instance.FileTransferManager.TransferProgressChanged += FileTransferManager_TransferProgressChanged;
                IMManager.Instance.FileTransferManager.TransferCompleted += FileTransferManager_TransferCompleted;
                IMManager.Instance.FileTransferManager.TransferDeclined += FileTransferManager_TransferDeclined;
                IMManager.Instance.FileTransferManager.TransferError += FileTransferManager_TransferError;
                IMManager.Instance.FileTransferManager.TransferCanceled += FileTransferManager_TransferCanceled;

                // Image lists are registered under these keys with the internal image protocol, so
                // HTML rendered in the browsers can refer to them by name.
                global::InternetProtocol.ImageProtocol.AddImageList("smile_menuitem", MultiResImageResources.Smile);
                global::InternetProtocol.ImageProtocol.AddImageList("reply_menuitem", MultiResImageResources.Threads);
                global::InternetProtocol.ImageProtocol.AddImageList("remindme_menuitem", MultiResImageResources.Reminder);
                global::InternetProtocol.ImageProtocol.AddImageList("delete_menuitem", MultiResImageResources.Trash);
                global::InternetProtocol.ImageProtocol.AddImageList("save_menuitem", MultiResImageResources.Star);
                global::InternetProtocol.ImageProtocol.AddImageList("edit_menuitem", MultiResImageResources.Edit);
                global::InternetProtocol.ImageProtocol.AddImageList("encrypted_menuitem", MultiResImageResources.Encrypt);
                global::InternetProtocol.ImageProtocol.AddImageList("openfile_menuitem", MultiResImageResources.Open);
                global::InternetProtocol.ImageProtocol.AddImageList("download_menuitem", MultiResImageResources.Save);

                // The black parts of the lock and topic icons are recolored to the theme's mention
                // color for private and public channel mentions.
                global::InternetProtocol.ImageProtocol.AddImageList("private_channel_mention", MultiResImageResources.EncryptSmall.Recolored(Color.Black, currentTheme.ChatMentionForeColor));
                global::InternetProtocol.ImageProtocol.AddImageList("public_channel_mention", MultiResImageResources.Topic.Recolored(Color.Black, currentTheme.ChatMentionForeColor));

                // Set emoji settings
                textMessage.WebBrowser.ColonEmojisEnabled = Program.Settings.UseChatEmojiSuggestions;
                // Only set when not in design mode; the emoji helper then waits for a second
                // character if the setting asks for it.
                emojiPopupHelper.AtLeastTwoCharacters = Program.Settings.ChatEmojiSuggestionsRequireTwoCharacters;
			}

			tokenSource = new CancellationTokenSource();
			// The overlay covers the control until the history browser starts loading;
			// webBrowser_LoadStarted hides it.
			this.panelOverlay.Visible = true;
            // A sidebar in a dark theme uses SidebarMaximizedBackgroundStart; every other case,
            // including a sidebar in a light theme, uses FormBackground.
            Color bgColor = isSidebar && currentTheme.IsDarkTheme ? currentTheme.SidebarMaximizedBackgroundStart : currentTheme.FormBackground;
            this.BackColor = bgColor;
			// Minimum and maximum zoom are both 100, so the history cannot be zoomed.
			webBrowser.MaxZoom = webBrowser.MinZoom = 100;
            // CefColor takes alpha, red, green, blue in that order, so the page background matches
            // the control before any HTML is drawn.
            webBrowser.BrowserSettings.BackgroundColor = new CefColor(bgColor.A, bgColor.R, bgColor.G, bgColor.B);
			webBrowser.BeforeBrowse += webBrowser_BrowserLinkClicked;
			webBrowser.BeforeContextMenuOpen += webBrowser_BeforeContextMenuOpen;
			webBrowser.ClientSizeChanged += webBrowser_ClientSizeChanged;
			webBrowser.KeyDown += webBrowser_KeyDown;

			// JavaScript callbacks from the history page arrive as "FunctionCallback" messages;
			// the callback names are registered in webBrowser_LoadStarted.
			webBrowser.AddMessageReceiveDelegate("FunctionCallback", webBrowser_JsFunctionCallback);

			tableLayoutPanel.BackColor = bgColor;
            textMessage.WebBrowser.ChangeColorsWhenDark = true;
			textMessage.WebBrowser.InsertImagesAsBase64Encoded = false;
            textMessage.WebBrowser.DisableEmbedStickers = true;
            // This runs after the settings-based assignment in the non-design block, so colon
            // emojis end up enabled whatever UseChatEmojiSuggestions holds.
            textMessage.WebBrowser.ColonEmojisEnabled = true; // Enable emoji
            stripButton_Attachment.ImageList = MultiResImageResources.Attachment;
            stripButton_Mentions.ImageList = MultiResImageResources.Mention;
            toolStripSeparator.Visibility = ToolStripItemVisibility.Forced;
            stripButton_Mentions.Visibility = ToolStripItemVisibility.Forced;
            stripButton_Attachment.Visibility = ToolStripItemVisibility.Forced;
            // Each insert goes to index 0, so the final order is Attachment, Mentions, then the
            // separator, ahead of the formatting buttons.
            textMessage.Toolbar.Items.Insert(0, toolStripSeparator);
            textMessage.Toolbar.Items.Insert(0, stripButton_Mentions);
            textMessage.Toolbar.Items.Insert(0, stripButton_Attachment);
            // Cancel-edit is added before Send, so it appears to the left of it.
            textMessage.ToolbarButtons.Items.Add(stripButton_CancelEdit);
            textMessage.ToolbarButtons.Items.Add(stripButton_Send);
            textMessage.stripButton_Emoticons.CustomEmojis.Enabled = true;
            // Roughly 48 scaled pixels for the text area plus the full toolbar height.
            textMessage.Height = ScaleUtils.Scale(this, 48) + textMessage.Toolbar.Height;
            // Loading an empty composer document is what later raises the DocumentChange Ready
            // event that injects the composer scripts.
            textMessage.WebBrowser.BrowserCreated += (s, e) =>
            {
                textMessage.LoadDocument(string.Empty, controlMessageEditor.CssAppendType.Composer, true);
            };

			textMessage.WebBrowser.Modified += textMessage_TextChanged;
			textMessage.WebBrowser.PreviewKeyDown += (s, e) =>
			{
				// Escape only counts with no modifiers; besides cancelling an edit it runs
				// removeLastReadLine() in the history page.
				if (e.Modifiers == Keys.None && e.KeyCode == Keys.Escape)
				{
					// Cancel message editing
					stripButton_CancelEdit_Click(s, e);
					((CefWebBrowserEx)webBrowser).ExecuteJavaScript("removeLastReadLine();");
				}
                else if (e.Modifiers.HasFlag(Keys.Control) && e.KeyCode == Keys.Up && chatProperties?.Contact != null)
                {
                    // Start editing last user-created message
                    var lastMessageFromUser = messages.Where(m => m.Flags.HasFlag(IMFlags.Self)).MaxBy(m => m.Time);
	                // Editing starts only if the account reports the Edit action for that message;
	                // a null Account makes the comparison false.
	                if (lastMessageFromUser != null && Account?.GetSupportedMessageActions(lastMessageFromUser).HasFlag(ChatMessageActionType.Edit) == true)
	                {
		                StartMessageEditing(lastMessageFromUser);
	                }
  				}
			};
            textMessage.WebBrowser.DocumentChange += (s, e) => 
            {
                // The about:blank frame is skipped. For the real document it injects the composer
                // script, marks the composer initialized, applies the theme style, registers
                // composerHeightChanged and passes the send-on-Enter setting to the script.
                if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.Ready && e.Frame.Url != "about:blank")
                {
                    AddScriptsFile("MailClient.UI.Controls.Chat.ControlChat.ComposerScripts.js", "text_composer", textMessage.WebBrowser);
                    textMessageInitialized = true;
                    string theme = GetComposerThemeStyle();
                    UpdateControlStyles(textMessage.WebBrowser, "chat_theme", theme);
                    textMessage.WebBrowser.RegisterFunctionCallback("composerHeightChanged");
                    textMessage.WebBrowser.ExecuteJavaScript($"sendOnEnter = {JsUtils.ToJS(SendMessageOnEnter)};");
                }
            };
            // Files dropped on the composer use the same drag handlers as the message body.
            textMessage.WebBrowser.DragDrop += controlBody_DragDrop;
            textMessage.WebBrowser.DragEnter += controlBody_DragEnter;
            // Composer callbacks use their own handler, separate from the history page's
            // FunctionCallback handler.
            textMessage.WebBrowser.AddMessageReceiveDelegate("FunctionCallback", textMessage_JsFunctionCallback);
		}
        
        private void webBrowser_LoadStarted(object sender, LoadStartEventArgs e)
        {
            // Unsubscribing here makes every later navigation of the history browser skip this
            // setup.
            webBrowser.LoadStarted -= webBrowser_LoadStarted;
            
            // The "no messages" page is shown first; the composer stays hidden until a chat has
            // been assigned.
            SetEmptyState();
            this.panelOverlay.Visible = false;
            if (chatProperties == null)
            {
                textMessage.Visible = false;
            }

            // The main frame is required by RegisterHandler for the DOM-event handlers below.
            var frame = webBrowser.Browser.GetMainFrame(); 

            // Register handlers
            webBrowser.RegisterFunctionCallback("scrollCallback");
            webBrowser.RegisterFunctionCallback("sendThreadReply");
            webBrowser.RegisterFunctionCallback("textareaFocusChanged");
            webBrowser.RegisterFunctionCallback("reactionHover");
            webBrowser.RegisterFunctionCallback("reactionLeave");
            webBrowser.RegisterFunctionCallback("menuTooltipShow");
            webBrowser.RegisterFunctionCallback("menuTooltipHide");
            webBrowser.RegisterFunctionCallback("contactHover");
            webBrowser.RegisterFunctionCallback("contactLeave");
            // Selecting a message and opening its context menu both go to OnMessageEnter with the
            // same element properties: innerHTML, id, innerText, href and className.
            RegisterHandler(OnMessageEnter, frame, "messageSelected", "innerHTML", "id", "innerText", "href", "className");
            RegisterHandler(OnMessageEnter, frame, "messageContextMenu", "innerHTML", "id", "innerText", "href", "className");
        }
        
		/// <summary>
		/// Replaces the history page with a centered "no messages" line using the active theme's
		/// foreground and background colors.
		/// </summary>
		private void SetEmptyState()
		{
			IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);

			string style = $"font-family: Segoe UI, Helvetica, Tahoma;" +
				$" font-size: 12px;" +
				$" text-align: center;" +
				$" margin-top: 10px;" +
				$" color: {theme.FormForeground.ToHtml()};" +
				$" background-color: {theme.FormBackground.ToHtml()};";

			// The localized NoMessagesToShow text is placed directly in the body, styled by the
			// inline style built above.
			string html = $"<html>\n\t<body style=\"{style}\">\n\t\t{MailClient.Resources.UI.Controls_base.NoMessagesToShow}\n\t</body>\n</html>";

            webBrowser.SetDocumentHtml(html);
		}
    }
}
