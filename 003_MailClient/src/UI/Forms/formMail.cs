/*
 * Shows one mail message or one conversation in its own window, with a toolbar and menus for
 * replying, forwarding, moving, marking, tagging and deleting. The static ShowMailForm methods
 * keep a list of open windows for mails and one for conversations. Opening an item that already
 * has a window restores that window instead of creating a second one, and form_FormClosed takes
 * closed windows off the lists. The constructors chain from the parameterless one, which builds
 * the UI, through the one that stores the view settings, to the ones that set the item. loadMail
 * and loadConversation fill the detail control, the tag button, archive visibility and the flag
 * state from the item. The shared fields mail, conversation, messageItem and storedMail hold the
 * current item, and the loaded flag stops setTheme from re-rendering before OnLoad has run.
 */
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using MailClient.Mail;
using MailClient.Protocols.ZaltaVex;
using MailClient.QuickActions;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Mail;
using CommonOperations = MailClient.UI.Mail.CommonOperations;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using MailClient.Widget;
using Microsoft.Win32;
using MimeKit;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Versioning;
using System.Windows.Forms;
using Message = System.Windows.Forms.Message;
using Xilium.CefGlue.WindowsForms;
using static System.OperatingSystem;
using CefGlue = Xilium.CefGlue;
using MailClient.Common;

namespace MailClient.UI.Forms;

[AppContextForm]
public partial class formMail : BorderlessBaseForm, ICategoryGroupEditable, IUIDispatcher, IToolStripEditable
{
    /// <summary>
    /// Each pair links a toolbar button to the menu item for the same action.
    /// </summary>
    private readonly List<ToolStripPair> mailToolStripPairs = [];
    
	/// <summary>
	/// Builds the UI. Runtime-only wiring (shortcuts, event subscriptions, images, folder history)
	/// is skipped in the designer.
	/// </summary>
	internal formMail()
    {
        InitializeComponent();
        
        if (!UIUtils.DesignMode)
            ShortcutManager.ChangeShortcutsForForm(this);

        // Wraps the Mark button with a category menu. Category changes made through it are handled
        // by StripButton_Category_CategoriesChanged.
        markButtonCategoryMenu = new(stripButton_Mark);
        markButtonCategoryMenu.CategoryChanged += StripButton_Category_CategoriesChanged;
        
        mailToolStripPairs.Add(new(stripButton_ReplyAll, menuItem_Reply_ReplyAll));
        mailToolStripPairs.Add(new(stripButton_Forward, menuItem_Forward_Forward));
        mailToolStripPairs.Add(new(stripButton_ForwardAsAttachment, menuItem_Forward_ForwardAsAttachment));
        mailToolStripPairs.Add(new(stripButton_ForwardAsOriginal, menuItem_Forward_ForwardAsOriginal));
        mailToolStripPairs.Add(new(stripButton_Resend, menuItem_Forward_Resend));
        mailToolStripPairs.Add(new(stripButton_FollowUp, menuItem_Mark_FollowUp));
        mailToolStripPairs.Add(new(stripButton_MarkAsRead, menuItem_Mark_MarkAsRead));
        mailToolStripPairs.Add(new(stripButton_MarkAsUnread, menuItem_Mark_MarkAsUnread));
        mailToolStripPairs.Add(new(stripButton_MoveToArchive, menuItem_Mark_MoveToArchive));
        mailToolStripPairs.Add(new(stripButton_MoveToJunk, menuItem_Mark_MoveToJunk));
        mailToolStripPairs.Add(new(stripButton_MoveToInbox, menuItem_Mark_MoveToInbox));

        BackColor = ProfessionalColors.ToolStripContentPanelGradientEnd;

        if (!UIUtils.DesignMode)
        {
            toolStripItemsLoader_Mail.Load();
            
            // These two handlers are on application-wide events, and Dispose unsubscribes them so
            // the closed form is not kept reachable through those events.
            Utils.CultureChanger.Instance.CultureChanged += CultureChanger_CultureChanged;
            UISettingsManager.SettingsChanged += UISettingsManager_SettingsChanged;
            
            controlMessageDetail1.WebBrowser.LoadEnd += WebBrowser_LoadEnd;

            // Previous and next start disabled here, and OnLoad keeps them disabled when the
            // window has no view provider.
            menuItem_View_Previous.Enabled = false;
            menuItem_View_Next.Enabled = false;
            
            stripButton_Previous.Enabled = false;
            stripButton_Next.Enabled = false;
            
            stripButton_Reply.ImageList = MultiResImageResources.Reply;
            
            stripButton_Forward.ImageList = MultiResImageResources.Forward;
            stripButton_ForwardAsAttachment.ImageList = MultiResImageResources.ForwardAsAttachment;
            stripButton_ForwardAsOriginal.ImageList = MultiResImageResources.ForwardAsOriginal;
            
            stripButton_Delete.ImageList = MultiResImageResources.Trash;
            
            stripButton_Previous.ImageList = MultiResImageResources.Up;
            stripButton_Next.ImageList = MultiResImageResources.Down;
            
            stripButton_Tag.ImageList = MultiResImageResources.TagOutline;
            stripButton_FollowUp.ImageList = MultiResImageResources.FlagOutline;
            
            stripButton_Print.ImageList = MultiResImageResources.Print;
            
            stripButton_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
            stripButton_MoveToInbox.ImageList = MultiResImageResources.MoveToInbox;
            stripButton_MoveToJunk.ImageList = MultiResImageResources.Junk;
            
            stripButton_ReplyAll.ImageList = MultiResImageResources.ReplyAll;
            
            stripButton_CreateTaskFromMessage.ImageList = MultiResImageResources.CreateTask;
            stripButton_CreateEventFromMessage.ImageList = MultiResImageResources.CreateEvent;
            
            stripButton_MoveToArchive.ImageList = MultiResImageResources.Archive;
            
            stripButton_MarkAsRead.ImageList = MultiResImageResources.Read;
            stripButton_MarkAsUnread.ImageList = MultiResImageResources.Unread;
            
            stripButton_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
            
            stripButton_Snooze.ImageList = MultiResImageResources.Snooze;
            stripButton_WatchForReply.ImageList = MultiResImageResources.WatchOutline;
            stripButton_ForwardAsAttachment.ImageList = MultiResImageResources.ForwardAsAttachment;
            stripButton_EditNote.ImageList = MultiResImageResources.Note;
            stripButton_Mark.ImageList = MultiResImageResources.Mark;
            
            stripButton_ForwardAsOriginal.ImageList = MultiResImageResources.ForwardAsOriginal;
            stripButton_Resend.ImageList = MultiResImageResources.Resend;
            
            menuItem_Main_File_Print.ImageList = MultiResImageResources.Print;
            menuItem_Main_File_SaveAs.ImageList = MultiResImageResources.Save;
            
            menuItem_Actions_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
            menuItem_Actions_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
            menuItem_Actions_Tag.ImageList = MultiResImageResources.TagOutline;
            menuItem_Actions_Classification.ImageList = MultiResImageResources.Categories;
            
            menuItem_Actions_Delete.ImageList = MultiResImageResources.Trash;
            menuItem_Actions_Reply.ImageList = MultiResImageResources.Reply;
            menuItem_Actions_ReplyAll.ImageList = MultiResImageResources.ReplyAll;
            menuItem_Actions_Forward.ImageList = MultiResImageResources.Forward;
            
            menuItem_Actions_Forward1.ImageList = MultiResImageResources.Forward;
            menuItem_Actions_Resend.ImageList = MultiResImageResources.Resend;
            
            menuItem_Actions_Flag.ImageList = MultiResImageResources.FlagOutline;
            
            menuItem_Actions_Snooze.ImageList = MultiResImageResources.Snooze;
            
            menuItem_Context_WatchForReply.ImageList = MultiResImageResources.WatchOutline;
            
            menuItem_Actions_MoveToInbox.ImageList = MultiResImageResources.MoveToInbox;
            menuItem_Actions_MoveToJunk.ImageList = MultiResImageResources.Junk;
            menuItem_Actions_MoveToArchive.ImageList = MultiResImageResources.Archive;
            
            menuItem_Actions_MarkAsRead.ImageList = MultiResImageResources.Read;
            menuItem_Actions_MarkAsUnread.ImageList = MultiResImageResources.Unread;
            
            menuItem_Actions_Meeting.ImageList = MultiResImageResources.CreateEvent;
            menuItem_Actions_Task.ImageList = MultiResImageResources.CreateTask;
            
            menuItem_Actions_EditNote.ImageList = MultiResImageResources.Note;
            
            menuItem_Forward_Resend.ImageList = MultiResImageResources.Resend;
            menuItem_Forward_ForwardAsAttachment.ImageList = MultiResImageResources.ForwardAsAttachment;
            menuItem_Forward_ForwardAsOriginal.ImageList = MultiResImageResources.ForwardAsOriginal;
            
            menuItem_Reply_ReplyWithAI.ImageList = MultiResImageResources.AIReply;
            menuItem_ReplyAll_ReplyWithAI.ImageList = MultiResImageResources.AIReply;
            
            menuItem_Reply_ReplyWithQuickText.ImageList = MultiResImageResources.Quicktext;
            menuItem_ReplyAll_ReplyWithQuickText.ImageList = MultiResImageResources.Quicktext;
            
            menuItem_Actions_ForwardAsAttachment.ImageList = MultiResImageResources.ForwardAsAttachment;
            menuItem_Actions_ForwardAsOriginal.ImageList = MultiResImageResources.ForwardAsOriginal;
            
            menuItem_Forward_Forward.ImageList = MultiResImageResources.Forward;
            
            // The move and copy histories both route the chosen folder into MoveOrCopyToFolder;
            // only the move flag differs, true for move and false for copy.
            Program.MoveToFolderHistory.SetupStripButtonEvents(stripButton_MoveToFolder, FolderType.Mail, f => MoveOrCopyToFolder(move: true, f));
            Program.CopyToFolderHistory.SetupStripButtonEvents(stripButton_CopyToFolder, FolderType.Mail, f => MoveOrCopyToFolder(move: false, f));
            
            Program.MoveToFolderHistory.SetupMenuItemEvents(menuItem_Actions_MoveToFolder, FolderType.Mail, f => MoveOrCopyToFolder(move: true, f));
            Program.CopyToFolderHistory.SetupMenuItemEvents(menuItem_Actions_CopyToFolder, FolderType.Mail, f => MoveOrCopyToFolder(move: false, f));
            
            #pragma warning disable MA0140
            menuItem_Actions_Classification.DropDownItems.Add(string.Empty);
            #pragma warning restore MA0140
        }
    }

    /// <summary>
    /// A null sort array becomes an empty one so later code can use sortFields without a null
    /// check. viewProvider may stay null, which keeps previous and next disabled.
    /// </summary>
    private formMail(IViewProvider? viewProvider, ViewModifiers viewModifiers, SortField[]? sortFields) : this()
    {
        this.sortFields = sortFields ?? [];
        this.viewProvider = viewProvider;
        this.viewModifiers = viewModifiers;
    }

    /// <summary>
    /// Stores the mail and refreshes the toolbar state; the content itself is filled in by
    /// loadMail, not here.
    /// </summary>
    private formMail(IMail mail, IViewProvider? viewProvider, ViewModifiers viewModifiers, SortField[]? sortFields) : this(viewProvider, viewModifiers, sortFields)
    {
        this.mail = mail;

        refreshToolStripButtons();
    }

    /// <summary>
    /// messageItem and conversation point to the same object for a conversation window.
    /// </summary>
    private formMail(ConversationItem conversation, IViewProvider? viewProvider, ViewModifiers viewModifiers, SortField[]? sortFields) : this(viewProvider, viewModifiers, sortFields)
    {
        messageItem = this.conversation = conversation;
        
        refreshToolStripButtons();
    }

    /// <summary>
    /// Cleanup runs only when disposing and the designer container exists. Each view's
    /// CollectionChanged handler is detached before the view is disposed and the field cleared.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            ShortcutManager.ShortcutsChanged -= ShortcutManager_ShortcutsChanged;
            
            Utils.CultureChanger.Instance.CultureChanged -= CultureChanger_CultureChanged;
            UISettingsManager.SettingsChanged -= UISettingsManager_SettingsChanged;
            
            components.Dispose();

            if (mailItemsView != null)
            {
                mailItemsView.CollectionChanged -= mailItemsView_CollectionChanged;

                mailItemsView.Dispose();
                mailItemsView = null;
            }

            if (conversationItemsView != null)
            {
                conversationItemsView.CollectionChanged -= conversationItemsView_CollectionChanged;

                conversationItemsView.Dispose();
                conversationItemsView = null;
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Convenience overload with no view provider, so the window has no previous or next
    /// navigation, and with default view modifiers and no sort fields.
    /// </summary>
    public static void ShowMailForm(IMail mail) => ShowMailForm(mail, viewProvider: null, ViewModifiers.Default, sortFields: null);

    /// <summary>
    /// The list is created on first use. Lookup uses Equals on the mail, and on a match the
    /// existing window is restored and the new view arguments are ignored. For example, opening the
    /// same mail twice restores the first window and keeps its original view provider.
    /// </summary>
    public static void ShowMailForm(IMail mail, IViewProvider? viewProvider, ViewModifiers viewModifiers, SortField[]? sortFields)
    {
        formMail? f;

        if (openedMailForms is null)
            openedMailForms = [];
        else
            foreach (var f1 in openedMailForms)
                if (f1.Item1.Equals(mail))
                {
                    f1.Item2.Restore();

                    return;
                }

        // The new window is registered before it is shown; form_FormClosed later removes it by
        // matching the form instance.
        f = new(mail, viewProvider, viewModifiers, sortFields);

        openedMailForms.Add(new(mail, f));

        f.FormClosed += form_FormClosed;

        if (!f.IsDisposed)
            f.Restore();
    }

    /// <summary>
    /// Same flow as the mail overload, keyed by conversation in a separate list, so a mail and a
    /// conversation each get their own window.
    /// </summary>
    public static void ShowMailForm(ConversationItem conversation, IViewProvider? viewProvider, ViewModifiers viewModifiers, SortField[]? sortFields)
    {
        formMail? f;

        if (openedConversationForms is null)
            openedConversationForms = [];
        else
            foreach (var f1 in openedConversationForms)
                if (f1.Item1.Equals(conversation))
                {
                    f1.Item2.Restore();

                    return;
                }

        f = new(conversation, viewProvider, viewModifiers, sortFields);

        openedConversationForms.Add(new(conversation, f));

        f.FormClosed += form_FormClosed;

        f.Restore();
    }

    /// <summary>
    /// Scans both lists for the entry whose form is the sender. The break after Remove is required
    /// because continuing a foreach over a list that was just modified throws
    /// InvalidOperationException.
    /// </summary>
    private static void form_FormClosed(object? sender, FormClosedEventArgs e)
    {
        if (openedMailForms is not null)
            foreach (var f in openedMailForms)
                if (f.Item2 == sender)
                {
                    openedMailForms.Remove(f);
                    break;
                }

        if (openedConversationForms is not null)
            foreach (var f in openedConversationForms)
                if (f.Item2 == sender)
                {
                    openedConversationForms.Remove(f);
                    break;
                }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        controlMessageDetail1.Zoom = Program.Settings.EmailViewZoomFactor;

        // A result of (Keys)(-1) from the custom shortcut lookup is mapped to Keys.None, which
        // leaves the Flag menu item without a shortcut.
        Keys k = ShortcutManager.GetCustomShortcut(GetType(), "FollowUp");
        menuItem_Actions_Flag.ShortcutKeys = k == (Keys)(-1) ? Keys.None : k;

        // Left alignment in settings gives Left; any other setting gives Right.
        toolStrip_Main.ItemsAlignment = CommonSettings.ToolbarAlignment_Other == CommonSettings.MainToolbarAlignment.Left
            ? ToolStripAlignment.Left
            : ToolStripAlignment.Right;

        if (viewProvider is null)
        {
            stripButton_Previous.Enabled = false;
            stripButton_Next.Enabled = false;
        }

        // The AI reply items stay available only when the branding includes the AI feature and the
        // user setting enables it.
        if (!BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) || !Program.Settings.EnableArtificialIntelligence)
        {
            menuItem_Reply_ReplyWithAI.Available = false;
            menuItem_ReplyAll_ReplyWithAI.Available = false;
        }
        
        // Subscribed here rather than in the constructor; Dispose removes it.
        ShortcutManager.ShortcutsChanged += ShortcutManager_ShortcutsChanged;

        // From here on, setTheme re-renders the message content.
        loaded = true;
    }
    
    /// <summary>
    /// Reloads the toolbar items and reapplies the alignment, the same steps the constructor and
    /// OnLoad perform.
    /// </summary>
    private void UISettingsManager_SettingsChanged(object? sender, EventArgs e)
    {
        toolStripItemsLoader_Mail.Load();
        
        toolStrip_Main.ItemsAlignment = CommonSettings.ToolbarAlignment_Other == CommonSettings.MainToolbarAlignment.Left
            ? ToolStripAlignment.Left
            : ToolStripAlignment.Right;
    }

    private void CultureChanger_CultureChanged(object? sender, EventArgs e)
    {
        controlMessageDetail1.ForceRefresh();
    }

    /// <summary>
    /// The background and toolbar colours are always applied. The content is re-rendered only after
    /// load, by refreshing with null and then with the item so the detail control draws it again in
    /// the new theme. The casts pick the conversation or mail overload of Refresh.
    /// </summary>
    protected override void setTheme(IColorTheme theme)
    {
        base.setTheme(theme);

        BackColor = theme.ReadMailFormBackground.EnsureOpaqueOnWindows();
        toolStrip_Main.BackColor = BackColor;

        if (!loaded)
            return;

        if (conversation is not null)
        {
            controlMessageDetail1.Refresh((ConversationItem?)null);
            controlMessageDetail1.Refresh(conversation);
        }
        else if (mail is not null)
        {
            controlMessageDetail1.Refresh((IMail?)null);
            controlMessageDetail1.Refresh(mail);
        }
    }
    

    /// <summary>
    /// Before closing, focus moves to the message browser if that browser is still a child of this
    /// form.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        if (Contains(controlMessageDetail1.WebBrowser))
            ActiveControl = controlMessageDetail1.WebBrowser;
        
        base.OnFormClosing(e);
    }


    /// <summary>
    /// The order of the checks matters. Escape and the new-message shortcut are handled before the
    /// editable-control check, so they work even while typing. Menu shortcuts are checked before
    /// category shortcuts, so a menu shortcut wins when both use the same keys.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        KeyEventArgs a = new(keyData);

        if (a.KeyCode == Keys.Escape && (a.Modifiers == Keys.None))
        {
            Close();

            return true;
        }

        if (a.KeyCode == Keys.N && keyData.IsDisjointModifier())
        {
            UIUtils.ShowNewMessage((formMain?)null);

            return true;
        }

        // On macOS, Delete or Backspace deletes the message. Shift is passed as the first
        // argument, and the second is false when a disjoint modifier is held and null otherwise.
        if (OperatingSystem.IsMacOS()
            && (a.KeyCode is Keys.Delete or Keys.Back))
        {
            bool shouldDelete = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && (ModifierKeys.HasDisjointModifier());
            bool isShiftPressed = ModifierKeys.HasFlag(Keys.Shift);
            delete(isShiftPressed, shouldDelete ? false : null);
            return true;
        }

        Control? c = Control.FromChildHandle(msg.HWnd);

        // A plain key in an editable control returns false so the keystroke reaches the control as
        // text instead of triggering a shortcut.
        if (keyData.IsPlain() && c is not null && UIUtils.IsEditableEx(c)) // We might be typing in a text control.
            return false;

        foreach (object o in toolStripButton_Menu.DropDownItems)
            if (ShortcutManager.FindAndClickOnMenuItemWithShortcut((ToolStripMenuItem)o, a.KeyData))
                return true;

        if (!a.Handled)
        {
            // A key bound to a category toggles that category on the tag button, but only for
            // categories that apply to mail.
            CategoryItem? category = Program.CategoryManager.GetCategory(a.KeyData);

            if (category is not null && category.ParentTypes.HasFlag(ItemType.Mail))
            {
                stripButton_Tag.ToggleCategory(category);

                return true;
            }
        }

        if (!a.Handled && a.Modifiers == Keys.None && a.KeyCode == Keys.F3)
        {
            menuItem_Edit_Find_Click(this, EventArgs.Empty);

            return true;
        }
        
        // Checked last so custom bindings for Delete are honoured. Shift alone passes true as the
        // first argument.
        if (ShortcutManager.IsValidMenuShortcut(typeof(formMail), menuItem_Actions_Delete, keyData))
        {
            delete(ModifierKeys == Keys.Shift, null);
            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Layout is suspended while the title, tag source, archive visibility and flag state change.
    /// storedMail is null when the mail is not a MailItem, and then those toolbar states are not
    /// touched.
    /// </summary>
    private void loadMail(IMail mail)
    {
        SuspendLayout();

        this.mail = mail;
        Text = mail.Envelope.Subject;
        messageItem = storedMail = mail as MailItem;

        // The tag source, archive visibility and flag state are set only for a stored mail in a
        // folder that is not read-only.
        if (storedMail is not null && storedMail.Folder?.IsReadOnly != true)
        {
            stripButton_Tag.Visibility = ToolStripItemVisibility.Normal;
            stripButton_Tag.SetSource(storedMail, ItemType.Mail, storedMail.Folder.Account as ICategoryAccount);

            bool isArchivableMailItem = IsArchivableMailItem(storedMail);
            menuItem_Mark_MoveToArchive.Visible = menuItem_Actions_MoveToArchive.Visible = isArchivableMailItem;
            stripButton_MoveToArchive.Visibility = isArchivableMailItem ? ToolStripItemVisibility.Normal : ToolStripItemVisibility.Hidden;

            menuItem_Mark_FollowUp.Checked = stripButton_FollowUp.Checked = storedMail.Flagged;
        }

        controlMessageDetail1.Refresh(mail);

        refreshToolStripButtons();

        ResumeLayout();
    }
    
    /// <summary>
    /// A mail can be archived when its folder is not read-only and its account supports an Archive
    /// special folder. Its folder must also be archivable itself, or be a Gmail all-mail or label
    /// folder that is associated with \Inbox (case-insensitive) or whose mail carries the \Inbox
    /// category name. For example, a message in a Gmail label folder that carries \Inbox can be
    /// archived, and the same message without it cannot.
    /// </summary>
    private bool IsArchivableMailItem(MailItem mailItem)
    {
        return mailItem.Folder?.IsReadOnly != true
               && mailItem.Folder?.Account is { } account
               && account.CanHaveSpecialFolder(SpecialFolderType.Archive)
               && (mailItem.Folder.IsArchivableFolder() || (mailItem.Folder is { } folder && folder.IsGmailAllOrLabelFolder() && ("\\Inbox".Equals(folder.AssociatedCategoryName, StringComparison.OrdinalIgnoreCase) || mailItem.CategoryNames.Contains("\\Inbox"))));
    }

    /// <summary>
    /// Same steps as loadMail, but taken from the conversation. The tag button is always shown
    /// here, and the flag state comes from the conversation as a whole.
    /// </summary>
    private void loadConversation(ConversationItem conversation)
    {
        SuspendLayout();

        messageItem = this.conversation = conversation;
        Text = conversation.Subject;

        stripButton_Tag.Visibility = ToolStripItemVisibility.Normal;
        stripButton_Tag.SetSource(conversation, ItemType.Mail, conversation.Folder?.Account as ICategoryAccount);

        IAccountWithFolder? account = Program.AccountManager.GetAccountById(conversation.AccountId) as IAccountWithFolder;

        bool isArchivableMailItem = false;
        // The archive actions are shown if any message in the conversation can be archived; the
        // loop stops at the first such message.
        foreach (MailItem m in getConversationMails())
        {
            isArchivableMailItem |= IsArchivableMailItem(m);
            if (isArchivableMailItem) break;
        }
            
        menuItem_Mark_MoveToArchive.Visible = menuItem_Actions_MoveToArchive.Visible = isArchivableMailItem;
        stripButton_MoveToArchive.Visibility = isArchivableMailItem ? ToolStripItemVisibility.Normal : ToolStripItemVisibility.Hidden;

        menuItem_Mark_FollowUp.Checked = stripButton_FollowUp.Checked = conversation.IsFlagged;

        // When the view is a folder, the expansion rule follows its type. Drafts expands drafts,
        // Sent expands sent, and any other folder, such as the Inbox, expands unread messages.
        if (viewProvider is Folder folder)
        {
            controlMessageDetail1.ExpandDraft = folder.SpecialType == SpecialFolderType.Drafts;
            controlMessageDetail1.ExpandSent = folder.SpecialType == SpecialFolderType.Sent;
            controlMessageDetail1.ExpandUnread = !(controlMessageDetail1.ExpandDraft || controlMessageDetail1.ExpandSent);
        }

        controlMessageDetail1.Refresh(conversation);

        refreshToolStripButtons();

        ResumeLayout();
    }

    /// <summary>
    /// The active items are copied before loadNextItem moves to another message, since moving would
    /// change ActiveItems. The copy is archived afterwards, and the window closes if there was no
    /// next item to show.
    /// </summary>
    private void MoveToArchive()
    {
        List<MailItem> deletableMailItems = new(ActiveItems);

        bool isNewSelectionAvailable = loadNextItem();

        CommonOperations.MoveToArchive(deletableMailItems);

        if (!isNewSelectionAvailable)
            Close();
    }

    /// <summary>
    /// The window closes only when the operation reports success.
    /// </summary>
    private void moveToSpam()
    {
        if (CommonOperations.MoveMessagesToSpam(this, ActiveItems))
            Close();
    }

    /// <summary>
    /// This overload closes the window unconditionally after moving the items.
    /// </summary>
    private void moveToSpam(MoveToSpamCommand.MoveToSpamType type)
    {
        CommonOperations.MoveToSpam(ActiveItems, type);
        Close();
    }

    /// <summary>
    /// Like moveToSpam, the window closes only when the move reports success.
    /// </summary>
    private void moveToInbox()
    {
        if (CommonOperations.MoveMessagesToInbox(this, ActiveItems))
            Close();
    }
}
