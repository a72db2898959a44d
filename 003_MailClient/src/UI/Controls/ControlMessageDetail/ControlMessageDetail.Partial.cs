/*
 * Hosts the message detail view, which shows mail in an embedded browser, and this part sets up
 * its state, properties and wiring. Most public properties either keep a plain flag or pass
 * straight through to the header panel or the web browser. The constructor must run
 * InitializeComponent first, then create the timer, avatar cache and browser, and only outside
 * design mode attach the global services, behavior handlers and folder-history menus. Handle
 * creation then hooks avatar updates and starts watching contact folders. A contact's avatar
 * change then flows through UpdateAvatar, which moves to the UI thread and pushes new image URLs
 * into the page through JavaScript.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using MailClient.Abstractions;
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Avatar;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using MailClient.Common.UI.Themes;
using MailClient.Filters;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Protocols;
using MailClient.QuickActions;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Views;
using MailClient.UI.BalloonDetail;
using MailClient.Utils;
using MailClient.Widget;
using MailClient.UI.Categories;
using MailClient.Schedule.Itip;
using MailClient.Schedule;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using EventArgs=System.EventArgs;
using Message=System.Windows.Forms.Message;
using MessageBox = System.Windows.Forms.MessageBox;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using Cursors = System.Windows.Forms.Cursors;
using static MailClient.Extensions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using Org.BouncyCastle.Asn1.X509;
using MailClient.Protocols.Slack;
using MailClient.Storage.Application.IM;
using System.Windows.Forms.VisualStyles;
using MailClient.Protocols.CalDav;

namespace MailClient.UI.Controls.ControlMessageDetail
{
	public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
	{
		#region Public Properties

		[DefaultValue(false)]
		public bool DynamicMessagesLoading
        {
			get { return dynamicMessagesLoading; }
			set { dynamicMessagesLoading = value; }
        }

		[DefaultValue(false)]
		public bool ShowFolderInHeader
        {
			get { return showFolder; }
			set { showFolder = value; }
        }

		[DefaultValue(5)]
		public int HeaderRightPadding 
		{
			// Padding is a value type, so the setter builds a new Padding that keeps Left, Top and
			// Bottom and replaces only Right.
			get { return header.Padding.Right; } 
			set { header.Padding = new Padding(header.Padding.Left, header.Padding.Top, value, header.Padding.Bottom); }
		}

		[DefaultValue(10)]
		public virtual int LeftPadding
		{
			get { return leftPadding; }
			set { 
				// Besides the header's left padding, this derives the frame padding as five less,
				// floored at zero: 10 gives 5, which matches the field defaults, and 3 gives 0.
				leftPadding = value;
				header.Padding = new Padding(value, header.Padding.Top, header.Padding.Right, header.Padding.Bottom);
				leftFramePadding = Math.Max(leftPadding - 5, 0);
				// The CSS refresh flag is only raised at run time, never in the designer.
				if(!UIUtils.DesignMode)
					updateCSSNeeded = true;
			}
		}

		public bool IsSeparateWindow
		{
			get { return isSeparateWindow; }
			set { isSeparateWindow = value; }
		}

		public bool AutoMarkAsRead
		{
			get { return autoMarkAsRead; }
			set { 
				// Only a real change does anything: a running mark-read timer is stopped first, so
				// a tick armed under the old setting cannot fire, and proceedMarkAsRead then
				// re-applies the rules under the new value.
				if(autoMarkAsRead != value)
				{
					if(timerMarkRead.Enabled)
						timerMarkRead.Stop();
					autoMarkAsRead = value;
					proceedMarkAsRead();
				}
			}
		}

		[DefaultValue(false)]
		public bool MarkAsReadOnlyCurrent
		{
			get { return markAsReadOnlyCurrent; }
			set { markAsReadOnlyCurrent = value; }
		}

		[DefaultValue(100)]
		public int DefaultZoom
		{
			// DefaultZoom and Zoom are both stored on the browser, and this control keeps no copy
			// of its own.
			get { return webBrowser.DefaultZoom; }
			set { webBrowser.DefaultZoom = value; }
		}

		[DefaultValue(100)]
		public int Zoom
		{
			get { return webBrowser.Zoom; }
			set { webBrowser.Zoom = value; }
		}
		
		[DefaultValue(true)]
		public bool UseConversations
		{
			get { return useConversations; }
			set { useConversations = value; }
		}

		[DefaultValue(true)]
		public bool ExpandUnread
		{
			get { return expandUnread; }
			set { expandUnread = value; }
		}

		[DefaultValue(true)]
		public bool ShowHeader
		{
			// Showing or hiding the header is just the header panel's Visible flag.
			get { return header.Visible; }
			set { header.Visible = value; }
		}

		[DefaultValue(0)]
		public int HeaderHeight
        {
			get
			{
				return headerHeight;
			}
			set
			{
				// PerformLayout runs right after the store, so a new header height takes effect at
				// once rather than on the next resize.
				headerHeight = value;
				PerformLayout();
			}
        }

		[DefaultValue(true)]
		public bool AutoSizedHeader
		{
			get { return header.AutoSize; }
			set { header.AutoSize = value; }
		}

		[DefaultValue(true)]
		public bool ExpandAutomatically
		{
			get { return expandAutomatically; }
			set { expandAutomatically = value; }
		}

		[DefaultValue(false)]
		public bool LatestOnTop
		{
			get;
			set;
		}

		[DefaultValue(true)]
		public bool AllowAutoMarkAsRead
		{
			get;
			set;
		} = true;

		[DefaultValue(false)]
		public bool ISCommunicationHistory { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Control DialogOwner 
		{
			get { return dialogOwner; }
			set { dialogOwner = value; }
		}

		public CefWebBrowserEx WebBrowser
        {
			get { return webBrowser; }
        }

		[Browsable(false)]
		public int MessagesCount
		{
			// This counts allMessages, the full list, which can differ from the entries in
			// displayedMessages.
			get { return allMessages.Count; }
		}

		[DefaultValue(false)]
		public virtual bool ReadOnly
		{
			get; set;
		}
		#endregion

		#region Private fields

		/// <summary>
		/// The lock is protected so derived controls can share it.
		/// </summary>
		protected readonly object refreshLock = new object();
		private readonly object attachmentLock = new object();

		private int leftPadding = 10;
		private int leftFramePadding = 5;
		private List<MessageDisplayInfo> allMessages = new();

		/// <summary>
		/// The three dictionaries below share the same string key: the message itself, its
		/// cancellation source and whether it was shown with the dark theme.
		/// </summary>
		private readonly Dictionary<string, MessageDisplayInfo> displayedMessages = new Dictionary<string, MessageDisplayInfo>();
		private readonly Dictionary<string, CancellationTokenSource> displayedMessagesCTS = new Dictionary<string, CancellationTokenSource>();
		private readonly Dictionary<string, bool> darkThemeMessages = new Dictionary<string, bool>();

		/// <summary>
		/// Each message waiting to be marked read is paired with a time stamp.
		/// </summary>
		private readonly Dictionary<MessageDisplayInfo, DateTime> mailsToMarkAsRead = new Dictionary<MessageDisplayInfo, DateTime>();
		/// <summary>
		/// Contacts for the addresses currently in view; UpdateAvatar only reacts to changed
		/// addresses that appear here.
		/// </summary>
		private readonly Dictionary<MailAddress, ContactItem> currentContacts = new();
		private bool autoMarkAsRead = true;

		private string antiphishingShowWarningUrl = string.Empty;

		private string mainCssJs = string.Empty;

		private string loadingFrameUrl = string.Empty;

		private readonly List<string> loadingMessages = new List<string>();

		private string frameJs = string.Empty;

		private string highlightorClassName = string.Empty;

		private bool useConversations = true;

		private bool expandAutomatically = true;

		private readonly List<ScriptActionDelegate> afterLoadScriptActions = new List<ScriptActionDelegate>();

		/// <summary>
		/// JavaScript callbacks are looked up here by name, each handler receiving the process
		/// message and its argument list.
		/// </summary>
		private readonly Dictionary<string, Action<CefProcessMessage, CefListValue>> jsHandlers = new Dictionary<string, Action<CefProcessMessage, CefListValue>>();

		private bool updateCSSNeeded = true;

		private readonly Dictionary<string, PGPDecodedMessage> pgpBlocks = new Dictionary<string, PGPDecodedMessage>();

		/// <summary>
		/// An empty array rather than null, so readers can enumerate it without a null check.
		/// </summary>
		private string[] selectedAttachmentIDs = new string[0];

		private readonly Dictionary<string, ItipMessage> imipMessages = new();

		/// <summary>
		/// Keys of invitation messages that are still being handled, next to the finished ones in
		/// imipMessages.
		/// </summary>
		private readonly HashSet<string> imipMessagesInProgress = new();

		public ControlMessageDetail()
		{
			// The designer-built header and menus must exist before any code below touches them.
			InitializeComponent();

			ShowInAutomationControlView = false;

			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			timerMarkRead = new System.Windows.Forms.Timer();
			timerMarkRead.Tick += timerMarkRead_Tick;
			// Avatar images are cached at the standard avatar size scaled for this control's DPI.
			avatarCache = new MessageAvatarCache(ScaleUtils.Scale(this, AvatarHelper.StandardAvatarSize));

			// The browser is created before the run-time branch and the menu setup, so webBrowser
			// is non-null from here on, as its MemberNotNull attribute declares.
			createWebBrowser();

			// Global singletons such as Program and the IM and theme managers are only touched at
			// run time; in the designer the services and handlers are left null.
			if(!UIUtils.DesignMode)
			{
				avatarManager = Program.AvatarManager;
				UpdateMarkInterval();
				Program.AccountManager.OnlineChanged += Instance_OnlineChanged;
				MailClient.IM.IMManager.Instance.IMStatusChanged += Instance_IMStatusChanged;
				MailClient.Common.UI.Themes.ThemeManager.Instance.ThemeChanged += ThemeManager_ThemeChanged;
				MailClient.Common.UI.SystemEvents.TimeChanged += SystemEvents_TimeChanged;

				// With conversations Off, both conditions hold: conversations are disabled and
				// marking read is limited to the current message; in List mode neither line runs.
				if(UI.CommonSettings.ConversationsMode == ConversationsModeOptions.Off)
					UseConversations = false;
				if(UI.CommonSettings.ConversationsMode != ConversationsModeOptions.List)
					MarkAsReadOnlyCurrent = true;

				menuItem_Context_Classification.DropDownItems.Add(string.Empty);
				menuItem_Actions_Classification.DropDownItems.Add(string.Empty);


				// All three behavior handlers share one avatar manager and one avatar cache.
				mailHandler = new MailBehaviorHandler(this, avatarManager, avatarCache);
				imHandler = new IMMessageBehaviorHandler(this, avatarManager, avatarCache);
				historyMailHandler = new CommunicationHistoryMailBehaviorHandler(this, avatarManager, avatarCache);

				CultureChanger.Instance.CultureChanged += CultureChanged;
				SystemEvents.LocaleChanged += SystemEvents_LocaleChanged;

				// Each lambda reads its menu's Tag when the folder is picked, so the message key
				// is whatever the menu held when it opened; true means move, false means copy.
				Program.MoveToFolderHistory.SetupMenuItemEvents(menuItem_Context_MoveToFolder, FolderType.MailOrSubfolder, f => moveOrCopyToFolder(menuContext.Tag as string, true, f));
				Program.CopyToFolderHistory.SetupMenuItemEvents(menuItem_Context_CopyToFolder, FolderType.MailOrSubfolder, f => moveOrCopyToFolder(menuContext.Tag as string, false, f));
				Program.MoveToFolderHistory.SetupMenuItemEvents(menuItem_Actions_MoveToFolder, FolderType.MailOrSubfolder, f => moveOrCopyToFolder(menuActions.Tag as string, true, f));
				Program.CopyToFolderHistory.SetupMenuItemEvents(menuItem_Actions_CopyToFolder, FolderType.MailOrSubfolder, f => moveOrCopyToFolder(menuActions.Tag as string, false, f));

			}
			else
			{
				avatarManager = null;
				mailHandler = null;
				imHandler = null;
				historyMailHandler = null;
			}

			// The tag menus are bound to this control as the category editor for mail items; this
			// happens in the designer too.
			menuItem_Context_Tag.SetCategoryGroup(this, ItemType.Mail);
			menuItem_Actions_Tag.SetCategoryGroup(this, ItemType.Mail);

			balloonManager = new BalloonManager(this);

			// The Actions menu reuses the Context menu's handlers, so both menus show the same
			// format state and behave the same way.
			menuItem_Context_Format.DropDownOpening += menuItem_Context_Format_DropDownOpening;
			menuItem_Context_Format_Html.Click += menuItem_Context_Format_Html_Click;
			menuItem_Context_Format_PlainText.Click += menuItem_Context_Format_PlainText_Click;

			menuItem_Actions_Format.DropDownOpening += menuItem_Context_Format_DropDownOpening;
			menuItem_Actions_Format_Html.Click += menuItem_Context_Format_Html_Click;
			menuItem_Actions_Format_PlainText.Click += menuItem_Context_Format_PlainText_Click;

			// Icons use multi-resolution image lists so they render sharply at any DPI.
			menuItem_Actions_Print.ImageList = MultiResImageResources.Print;
			menuItem_Actions_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
			menuItem_Actions_MoveToJunk.ImageList = MultiResImageResources.Junk;
			menuItem_Actions_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
			menuItem_Actions_Tag.ImageList = MultiResImageResources.TagOutline;
			menuItem_Actions_Classification.ImageList = MultiResImageResources.Categories;
			menuItem_Actions_Delete.ImageList = MultiResImageResources.Trash;
			menuItem_Actions_SaveAs.ImageList = MultiResImageResources.Save;
			menuItem_Actions_Reply.ImageList = MultiResImageResources.Reply;
			menuItem_Actions_ReplyAll.ImageList = MultiResImageResources.ReplyAll;
			menuItem_Actions_Forward.ImageList = MultiResImageResources.Forward;
			menuItem_Actions_Forward_Forward.ImageList = MultiResImageResources.Forward;
			menuItem_Actions_Forward_ForwardAsAttachment.ImageList = MultiResImageResources.ForwardAsAttachment;
			menuItem_Actions_Forward_ForwardAsOriginal.ImageList = MultiResImageResources.ForwardAsOriginal;
			menuItem_Actions_Flag.ImageList = MultiResImageResources.FlagOutline;
			menuItem_Actions_Snooze.ImageList = MultiResImageResources.Snooze;
			menuItem_Actions_WatchForReply.ImageList = MultiResImageResources.WatchOutline;
			menuItem_Actions_MoveToArchive.ImageList = MultiResImageResources.Archive;
			menuItem_Actions_MarkAsRead.ImageList = MultiResImageResources.Read;
			menuItem_Actions_MarkAsUnread.ImageList = MultiResImageResources.Unread;
			menuItem_Actions_CreateTaskFromMessage.ImageList = MultiResImageResources.CreateTask;
			menuItem_Actions_CreateMeetingFromMessage.ImageList = MultiResImageResources.CreateEvent;
			menuItem_Actions_EditNote.ImageList = MultiResImageResources.Note;
			menuItem_Actions_OpenDraft.ImageList = MultiResImageResources.Open;
			menuItem_Actions_Translate.ImageList = MultiResImageResources.Translate;

			menuItem_Actions_Reply_ReplyWithAI.ImageList = MultiResImageResources.AIReply;
			menuItem_Actions_ReplyAll_ReplyWithAI.ImageList = MultiResImageResources.AIReply;

      menuItem_Actions_Reply_ReplyWithQuickText.ImageList = MultiResImageResources.Quicktext;
      menuItem_Actions_ReplyAll_ReplyWithQuickText.ImageList = MultiResImageResources.Quicktext;

      menuItem_Context_Print.ImageList = MultiResImageResources.Print;
			menuItem_Context_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
			menuItem_Context_MoveToJunk.ImageList = MultiResImageResources.Junk;
			menuItem_Context_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
			menuItem_Context_Tag.ImageList = MultiResImageResources.TagOutline;
			menuItem_Context_Classification.ImageList = MultiResImageResources.Categories;
			menuItem_Context_Delete.ImageList = MultiResImageResources.Trash;
			menuItem_Context_SaveAs.ImageList = MultiResImageResources.Save;
			menuItem_Context_Reply.ImageList = MultiResImageResources.Reply;
			menuItem_Context_ReplyAll.ImageList = MultiResImageResources.ReplyAll;
			menuItem_Context_Forward.ImageList = MultiResImageResources.Forward;
			menuItem_Context_Forward_Forward.ImageList = MultiResImageResources.Forward;
			menuItem_Context_Forward_ForwardAsAttachment.ImageList = MultiResImageResources.ForwardAsAttachment;
			menuItem_Context_Forward_ForwardAsOriginal.ImageList = MultiResImageResources.ForwardAsOriginal;
			menuItem_Context_Flag.ImageList = MultiResImageResources.FlagOutline;
			menuItem_Context_Snooze.ImageList = MultiResImageResources.Snooze;
			menuItem_Context_WatchForReply.ImageList = MultiResImageResources.WatchOutline;
			menuItem_Context_MoveToArchive.ImageList = MultiResImageResources.Archive;
			menuItem_Context_MarkAsRead.ImageList = MultiResImageResources.Read;
			menuItem_Context_MarkAsUnread.ImageList = MultiResImageResources.Unread;
			menuItem_Context_CreateTaskFromMessage.ImageList = MultiResImageResources.CreateTask;
			menuItem_Context_CreateMeetingFromMessage.ImageList = MultiResImageResources.CreateEvent;
			menuItem_Context_EditNote.ImageList = MultiResImageResources.Note;
			menuItem_Context_Translate.ImageList = MultiResImageResources.Translate;

			menuItem_Context_Reply_ReplyWithAI.ImageList = MultiResImageResources.AIReply;
			menuItem_Context_ReplyAll_ReplyWithAI.ImageList = MultiResImageResources.AIReply;

      menuItem_Context_Reply_ReplyWithQuickText.ImageList = MultiResImageResources.Quicktext;
      menuItem_Context_ReplyAll_ReplyWithQuickText.ImageList = MultiResImageResources.Quicktext;

      menuItem_Address_CommunicationHistory.ImageList = MultiResImageResources.CommunicationHistory;
			menuItem_Address_AttachmentHistory.ImageList = MultiResImageResources.AttachmentHistory;
			menuItem_Context_Forward_Resend.ImageList = MultiResImageResources.Resend;
			menuItem_Actions_Forward_Resend.ImageList = MultiResImageResources.Resend;
		}

		[MemberNotNull(nameof(webBrowser))]
		private void createWebBrowser()
		{
			// The browser uses this control's context menu, so a right-click inside the page opens
			// the same menuContext.
			webBrowser = new CefWebBrowserEx { ContextMenuStrip = menuContext, Name = "webBrowser" };
			webBrowser.ZoomChanged += webBrowser_ZoomChanged;
			webBrowser.Dock = DockStyle.Fill;
			// On macOS the reset-zoom shortcut becomes two combinations, Alt plus an extra key
			// flag with 0 on the main row or the numeric keypad.
			if(RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                webBrowser.ZoomOriginalKeys = new []{ Keys.Alt | (Keys)0x80000 | Keys.D0, Keys.Alt | (Keys)0x80000 | Keys.NumPad0 };
			// The chained assignment gives the browser the theme's panel background and records it
			// in oldThemeBackColor.
			oldThemeBackColor = webBrowser.DefaultBackColor = ThemeManager.Instance.GetActiveTheme(this).MessagePanelBackground;
			Controls.Add(webBrowser);
			// BringToFront keeps the docked browser above the other child controls.
			webBrowser.BringToFront();
			webBrowser.LoadEnd += webBrowser_LoadEnd;
			webBrowser.BeforeBrowse += webBrowser_BeforeBrowse;
			webBrowser.BeforeResourceLoad += webBrowser_BeforeResourceLoad;
			webBrowser.BeforeContextMenuOpen += webBrowser_BeforeContextMenuOpen;
			webBrowser.LoadStarted += webBrowser_LoadStarted;
			webBrowser.ZoomChanging += webBrowser_ZoomChanging;
			webBrowser.ProcessCommandKeys += WebBrowser_ProcessCommandKeys;
			webBrowser.CopyNeeded += WebBrowser_CopyNeeded;
			webBrowser.DocumentChange += WebBrowser_DocumentChange;
			// Function-callback messages coming back from page script are routed to
			// webBrowser_JsFunctionCallback.
			webBrowser.AddMessageReceiveDelegate(CefNamesMsgOut.FunctionCallback, webBrowser_JsFunctionCallback);
			if(OperatingSystem.IsMacOS())
			{
				//Setting the child control in "layered" mode
        CommonUIUtils.SetLayered(webBrowser, true);

        CommonUIUtils.SetLayered(antiphishingLinkView, true);
			}
		}

		private void CultureChanged(object? sender, EventArgs e)
		{
			// A culture change drops the translation cache and the cached main frame HTML and
			// additional-info script so they are rebuilt, but unlike a locale change it does not
			// refresh the view.
			Program.InMemoryTranslationCache.Clear();
			mainFrameHtml = null;
			updateAdditionalInfoJs = null;
		}

		protected void SystemEvents_LocaleChanged(object? sender, EventArgs e)
		{
			// The cached HTML and script are cleared before refresh, so the refresh builds them
			// again with the new locale.
			mainFrameHtml = null;
			updateAdditionalInfoJs = null;
			refresh(false);
		}

		private void AccountRepositoryHelper_RegisterRepository(IAccountWithFolder account, Folder allItems)
		{
			// Only folders carrying the Contact flag are watched; each is subscribed and activated
			// so its item changes are raised.
			if(allItems.Type.HasFlag(FolderType.Contact))
			{
				allItems.ContactItems.RefreshItems += AnyContactFolder_RefreshItems;
				allItems.ContactItems.Activate();
			}
		}

		private void AccountRepositoryHelper_UnregisterRepository(IAccountWithFolder account, Folder allItems)
		{
			// This mirrors registration: unsubscribe and deactivate the same contact folders.
			if(allItems.Type.HasFlag(FolderType.Contact))
			{
				allItems.ContactItems.RefreshItems -= AnyContactFolder_RefreshItems;
				allItems.ContactItems.Deactivate();
			}
		}

		private void AnyContactFolder_RefreshItems(object sender, ItemPropertyChangedEventArgs<ContactItem> e)
		{
			// Only events whose changed properties include the avatar lead to an update; other
			// contact edits are ignored.
			if(currentContacts != null && e.PropertyNames.Contains("avatar"))
			{
				UpdateAvatar(e.Items);
			}
		}

		private void UpdateAvatar(IReadOnlyList<ContactItem> contactItems, bool isRemoveEvent = false)
		{
			// The changed addresses are gathered on the calling thread, before the work is posted
			// to the UI thread.
			List<MailAddress> changedEmails = contactItems.SelectMany(c => c.Emails).Select(em => em.Email).ToList();
			
			try
			{
				// The work is posted to the UI thread, and the control may be disposed before it
				// runs, hence the IsDisposed check inside and the ObjectDisposedException catch
				// around the post.
				this.SafeBeginInvokeNoCheck(() =>
				{
					if(IsDisposed)
						return;

					// Only addresses that both changed and belong to a contact in view are kept.
					List<MailAddress> validChangedEmails = changedEmails.Intersect(currentContacts.Keys).ToList();
					Dictionary<MailAddress, string> addressToUrl = new();

					foreach(KeyValuePair<string, MessageDisplayInfo> message in displayedMessages)
					{
						MessageDisplayInfo messageDisplayInfo = message.Value;
						MailAddress messageAddress = messageDisplayInfo.MailEnvelope.From;
						// Each sender address gets one URL, even when several shown messages come
						// from it; the first message's behavior handler builds it.
						if((!addressToUrl.ContainsKey(messageAddress)) && validChangedEmails.Contains(messageAddress))
						{
							ContactItem contactItem = currentContacts[messageAddress];

							if(contactItem is not null)
							{
								string newAvatarUrl = getBehaviorHandler(messageDisplayInfo).GetContactUrl(contactItem, messageDisplayInfo);
								addressToUrl[messageAddress] = newAvatarUrl;
							}
						}
					}

					foreach(KeyValuePair<MailAddress, string> kvp in addressToUrl)
					{
						// A ticks parameter makes the browser reload the image: "a.png" becomes
						// "a.png?ticks=…", while "a?id=1" already has a query and becomes
						// "a?id=1&ticks=…".
						string invalidationParam = kvp.Value.Contains("?") ? "&" : "?";
						ExecuteJavaScriptWithTest($"updateAvatarForPerson('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(JsUtils.JavaScriptStringEncodeNoXmlEmbed(kvp.Key.Address, false),false)}','{JsUtils.JavaScriptStringEncodeNoXmlEmbed(kvp.Value, false)}{invalidationParam}ticks={DateTime.Now.Ticks}')");
					}
				});
			}
			catch(ObjectDisposedException)
			{
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if(!UIUtils.DesignMode)
			{
				// Avatar updates are hooked once a window handle exists, and the account helper is
				// created at the same point to register and unregister contact folders.
				if(avatarManager != null)
					avatarManager.AvatarUpdated += AvatarManager_AvatarUpdated;

				accountRepositoryHelper = new AccountRepositoryHelper(Program.AccountManager, AccountRepositoryHelper_RegisterRepository, AccountRepositoryHelper_UnregisterRepository);
			}
		}

		protected void OnCurrentMailChanged(object sender, EventArgs args)
		{
			// The event is raised with the caller's sender and arguments, and nothing happens when
			// no one is subscribed.
			CurrentMailChanged?.Invoke(sender, args);
		}

		#endregion

		#region Public event handlers

		public event EventHandler<EventArgs> CurrentMailChanged;
		public event EventHandler<EventArgs> ZoomChanged;

		public event EventHandler<ContactAddressClickedEventArgs> ContactAddressClicked;

		public event EventHandler<FolderEventArgs> SharingInvitationAccepted;

		public event EventHandler BrowserHasBeenRecreated;

		/// <summary>
		/// This returns the live dictionary itself, so callers in the assembly see later changes.
		/// </summary>
		internal Dictionary<string, MessageDisplayInfo> DisplayedMessages
		{
			get { return displayedMessages; }
		}
		#endregion
	}
}
