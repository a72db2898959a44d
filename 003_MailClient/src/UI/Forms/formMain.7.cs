/*
 * Handles keyboard shortcuts, search-box placement and a few state handlers for the main window.
 * ProcessCmdKey passes every command key to handleShortcut. That method tries a fixed chain of
 * checks: mail actions, note save, delete, theme reload, touch toggle, handleCustomShortcut, menu
 * shortcuts, search, sidebars, snippets, space-scrolling, categories and F6 pane cycling. The
 * first match acts and returns true. OnLayout centres the search header in the caption area and,
 * once the GUI is initialised, moves the splitters so the middle panel keeps its minimum width.
 * The welcome mail goes into one inbox, found now or later through a path-change event, and a
 * locked flag lets this happen only once.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.ErrorReporter;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Snippet.Data;
using MailClient.UI.Controls;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.UI.Controls.LeftSpine;
using MailClient.UI.Controls.RightSpine;
using MailClient.Common.UI.Controls.SplitterEx;
using MailClient.QuickActions;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Categories;
using MailClient.Categories;
using static MailClient.Common.UI.Marshalling;

namespace MailClient.UI.Forms
{
    public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
    {
        /// <summary>
        /// Handled keys are recorded in telemetry with the control name chain and key, except
        /// messages that Telemetry.IsRelevatKeyMessage matches. Returning true stops the key here;
        /// unhandled keys go to the base form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // handleShortcut runs before base processing, so form-level shortcuts win over the
            // base form's own key handling.
            bool handled = handleShortcut(ref msg, keyData);
            if (handled && !Telemetry.IsRelevatKeyMessage(msg))
            {
                Program.Telemetry?.AddTimedEntry(
                    $"UI.WM_KEYDOWN {Program.Telemetry.GetControlNameChain(this, Point.Empty)}" +
                        $"({keyData})", false);
            }
            if (handled)
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Checks run in a fixed order and the first match returns true, so an earlier check
        /// shadows a later one bound to the same keys. Returning false lets ProcessCmdKey fall back
        /// to the base implementation.
        /// </summary>
        private bool handleShortcut(ref Message msg, Keys keyData)
        {
            // The control owning the message's window handle; it is null when the handle does not
            // belong to a WinForms control. It is used below for the editable test, Space
            // scrolling and F6 pane selection.
            var hwndSource = Control.FromChildHandle(msg.HWnd);
            // Keys that IsPlain accepts are left to an editable control, so typing in a text box
            // is not swallowed by shortcuts.
            if (keyData.IsPlain() && hwndSource != null && hwndSource.IsEditableEx())
            {
                return false;
            }

            // Everything in this block applies only while the mail view is active.
            if (activatedItemView == DisplayItemView.Mail)
            {
                // Move-to-junk is offered only outside the spam folder and move-to-inbox only
                // inside it, so at most one of these two checks can match for a given folder.
                if (ShortcutManager.IsValidMenuShortcut(
                        typeof(formMain), menuItem_Actions_MoveToJunk, keyData) &&
                    !leftSpine1.ControlMailFolders.SelectedFolder.IsFolderSpamFolder())
                {
                    activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk);
                    return true;
                }

                if (ShortcutManager.IsValidMenuShortcut(
                        typeof(formMain), menuItem_Actions_MoveToInbox, keyData) &&
                    leftSpine1.ControlMailFolders.SelectedFolder.IsFolderSpamFolder())
                {
                    activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox);
                    return true;
                }


                // Forward uses the shortcut assigned to the Forward menu item and sends the
                // command to the active view.
                if (ShortcutManager.IsValidMenuShortcut(
                        typeof(formMain), menuItem_Actions_Forward, keyData))
                {
                    activeViewControl?.PerformCommand(FormMainCommand.Forward);
                    return true;
                }

                // Ctrl+Shift+Alt+R - Repair Emails
                const Keys repairMailsKeys = Keys.R | Keys.Control | Keys.Shift | Keys.Alt;
                // The repair command needs the concrete mail view. After it runs there is no
                // return, so the key still goes through the remaining checks.
                var mainViewMail = activeViewControl as ControlMainViewMail;
                if (mainViewMail != null && keyData == repairMailsKeys)
                {
                    mainViewMail.PerformRepairMailsCommand();
                }                

                // Quick actions are matched by comparing their stored integer shortcut with the
                // raw key value. The first match is passed to the view along with the QuickAction
                // command.
                foreach (var quickAction in Program.QuickActionsManager.GetQuickActions())
                {
                    if (quickAction.Shortcut == (int) keyData)
                    {
                        activeViewControl?.PerformCommand(FormMainCommand.QuickAction, quickAction);
                        return true;
                    }
                }
            }

            // Ctrl+S saves only in the note view; in other views it continues to the later checks,
            // including menu shortcuts.
            if ((activatedItemView == DisplayItemView.Note) && (keyData == (Keys.Control | Keys.S)))
            {
                activeViewControl?.PerformCommand(FormMainCommand.Save);
                return true;
            }

            // The Shift bit is cleared after Compat(), so the Delete menu shortcut matches with or
            // without Shift, for example Shift+Delete is tested as Delete.
            Keys kd = keyData.Compat() & ~Keys.Shift;
            // Widgets are excluded from the Delete menu shortcut.
            if (activatedItemType != DisplayItemType.Widget
                && ShortcutManager.IsValidMenuShortcut(
                    typeof(formMain), menuItem_Actions_Delete, kd))
            {      
                activeViewControl?.PerformCommand(FormMainCommand.Delete);
                return true;
            }
            //workaround for macOS core - shift + delete
            if(OperatingSystem.IsMacOS())
            {
                // On macOS, Delete or Backspace, with or without Shift, always deletes, whatever
                // the item type, because this check does not test activatedItemType.
                if((kd == Keys.Delete) || (kd == Keys.Back))
                {
                    activeViewControl?.PerformCommand(FormMainCommand.Delete);
                    return true;
                }
            }

            // Skins reload
            if (keyData == (Keys.Control | Keys.Shift | Keys.F12))
            {
                // InitTheme runs before ReloadTheme, so the reload uses freshly initialised theme
                // data.
                ThemeManager.Instance.InitTheme();
                ThemeManager.Instance.ReloadTheme();
                return true;
            }

            // Touch input toggle
            if (keyData == (Keys.Control | Keys.F11))
            {
                switchTouchInput();
                return true;
            }

            // Custom shortcuts are tried before the menu, so they win when a menu item carries the
            // same keys.
            if (handleCustomShortcut(keyData))
            {
                return true;
            }

            // Intercept any shortcuts from menu
            if (ShortcutManager.FindAndClickOnMenuItemWithShortcut(toolStripButton_Menu.DropDown, keyData))
            {
                return true;
            }

            if (keyData == Keys.F3)
            {
                controlSearchHeader.Focus();
                return true;
            }

            // Each sidebar toggle flips between minimized and expanded based on the spine's
            // current state.
            if (ShortcutManager.IsValidShortcut(typeof(formMain), "SidebarLeftToggle", keyData))
            {
                if (leftSpine1.Minimized)
                {
                    leftSpine1.Expand(true);
                }
                else
                {
                    leftSpine1.Minimize();
                }
                return true;
            }

            if (ShortcutManager.IsValidShortcut(typeof(formMain), "SidebarRightToggle", keyData))
            {
                if (rightSpine.Minimized)
                {
                    rightSpine.Expand(true);
                }
                else
                {
                    rightSpine.Minimize();
                }
                return true;
            }

            if (ShortcutManager.IsValidShortcut(typeof(formMain), "QuickTexts", keyData))
            {
                // The snippet dialog is queued through SafeBeginInvokeNoCheck instead of being
                // shown inside key processing. It is modal to this form and disposed when closed.
                MailClient.Common.UI.Marshalling.SafeBeginInvokeNoCheck(this, 
                    delegate
                    {
                        using (var formSnippets = new formSignatures(SnippetType.Text))
                        {
                            formSnippets.ShowDialog(this);
                        }
                    });

                return true;
            }

            // Space pages through the message detail only when focus sits inside the message list
            // panel of the mail view.
            if ((keyData == Keys.Space) &&
                (activeViewControl is ControlMainViewMail) &&
                (hwndSource != null))
            {
                var controlView = (ControlMainViewMail) activeViewControl;
                var parent = hwndSource;
                // Walks up the parent chain from the source control and stops at the form itself,
                // so controls outside PanelMessages do not match.
                while (parent != null && parent != this && !parent.Equals(controlView.PanelMessages))
                {
                    parent = parent.Parent;
                }

                if (parent != null && parent.Equals(controlView.PanelMessages))
                {
                    controlView.MessageDetail.ScrollToNextView();
                    return true;
                }
            }

            // A category bound to these keys applies only if its ParentTypes include the current
            // item type. It is then toggled on the active view's selected items. Views that do not
            // support category editing let the key fall through.
            var category = Program.CategoryManager.GetCategory(keyData);
            if (category != null && category.ParentTypes.HasFlag(CurrentItemType()))
            {
                var control = activeViewControl as ICategoryGroupEditable;
                if (control != null)
                {
                    control.GroupToggleCategory(
                        ((ICategoryGroupEditable)activeViewControl).SelectedCategoriesItems, category);
                    return true;
                }
            }

            // F6 cycles forward through the main panes from the focused control, and Shift+F6
            // cycles backward.
            if (keyData == Keys.F6)
            {
                SelectMainUIView(hwndSource, true);
                return true;
            }

            if (keyData == (Keys.Shift | Keys.F6))
            {
                SelectMainUIView(hwndSource, false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles Ctrl+Alt+digit view switching and the named shortcuts looked up through
        /// ShortcutManager. It returns true when the key was used.
        /// </summary>
        private bool handleCustomShortcut(Keys keyData)
        {
            // Ctrl+Alt+1 to 6
            const Keys modifierMask = Keys.Control | Keys.Alt;
            // XOR strips Ctrl and Alt only when both are held: Ctrl+Alt+3 becomes D3. If either is
            // missing, XOR sets its bit, and any extra modifier such as Shift stays. Both push the
            // value above D9, so the range test fails.
            Keys customKeyData = keyData ^ modifierMask;
            // The range admits 1 to 9, but only 1 to 6 are mapped per item type. Unmapped digits
            // fall through to the named shortcuts below.
            if (customKeyData >= Keys.D1 && customKeyData <= Keys.D9)
            {
                // With the "noItems" toolbar configuration, digit view switching is disabled.
                if (currentToolStripConfiguration != "noItems")
                {
                    switch (activatedItemType)
                    {
                        // Digits call the same click handlers as the toolbar view buttons, with a
                        // null sender. Item types without a case ignore the digits.
                        case DisplayItemType.Event:
                            switch (customKeyData)
                            {
                                case Keys.D1:
                                    stripButton_Day_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D2:
                                    stripButton_WorkWeek_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D3:
                                    stripButton_Week_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D4:
                                    stripButton_UpcomingDays_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D5:
                                    stripButton_Month_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D6:
                                    stripButton_Agenda_Click(null, EventArgs.Empty);
                                    return true;
                            }
                            break;
                        case DisplayItemType.Contact:
                            switch (customKeyData)
                            {
                                case Keys.D1:
                                    stripButton_People_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D2:
                                    stripButton_BusinessCards_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D3:
                                    stripButton_PhoneList_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D4:
                                    stripButton_ByCompany_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D5:
                                    stripButton_ByLocation_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D6:
                                    stripButton_CustomView_Click(null, EventArgs.Empty);
                                    return true;
                            }
                            break;
                        case DisplayItemType.Task:
                            switch (customKeyData)
                            {
                                case Keys.D1:
                                    stripButton_TaskDetail_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D2:
                                    stripButton_TaskList_Click(null, EventArgs.Empty);
                                    return true;
                            }
                            break;
                        case DisplayItemType.IndexedAttachment:
                            switch (customKeyData)
                            {
                                case Keys.D1:
                                    stripButton_AttachmentsList_Click(null, EventArgs.Empty);
                                    return true;
                                case Keys.D2:
                                    stripButton_AttachmentsCards_Click(null, EventArgs.Empty);
                                    return true;
                            }
                            break;
                        default:
                            break;
                    }

                }
            }

            // Named shortcuts here are looked up by the form's runtime type, whereas
            // handleShortcut uses typeof(formMain).
            var thisType = GetType();

            if (ShortcutManager.IsValidShortcut(thisType, "SearchHeader", keyData))
            {
                controlSearchHeader.Focus();
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "LayoutMail", keyData))
            {
                ActivateFolders(DisplayItemType.Mail, true);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "LayoutEvent", keyData))
            {
                ActivateFolders(DisplayItemType.Event, true);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "LayoutTask", keyData))
            {
                ActivateFolders(DisplayItemType.Task, true);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "LayoutContact", keyData))
            {
                ActivateFolders(DisplayItemType.Contact, true);
                return true;
            }

            // When the licensing check reports the feature as restricted, the key is still
            // consumed but the view is not switched.
            if (ShortcutManager.IsValidShortcut(thisType, "LayoutNotes", keyData))
            {
                if (Program.LicensingManager.IsFeatureRestricted(this,
                        Licensing.Restrictions.FeatureRestriction.RestrictedFeature.Notes, true))
                {
                    return true;
                }

                ActivateFolders(DisplayItemType.Note, true);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "LayoutAttachments", keyData))
            {
                if (Program.LicensingManager.IsFeatureRestricted(this,
                        Licensing.Restrictions.FeatureRestriction.RestrictedFeature.AttachmentView, true))
                {
                    return true;
                }

                ActivateFolders(DisplayItemType.IndexedAttachment, true);
                return true;
            }

            // Widgets and chat are views rather than folder types, so they go through
            // ActivateView.
            if (ShortcutManager.IsValidShortcut(thisType, "LayoutWidgets", keyData))
            {
                ActivateView(DisplayItemView.Widget, true);
                return true;
            }

            // The chat shortcut matches only when the build's features include Chat; otherwise the
            // key continues down the chain.
            if (ShortcutManager.IsValidShortcut(thisType, "LayoutChat", keyData) &&
                BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat))
            {
                ActivateView(DisplayItemView.Chat, true);
                return true;
            }

            // Expands the sidebar, then tries to show the box of the given type. If no box comes
            // back, only the sidebar is expanded, but the key still counts as handled.
            if (ShortcutManager.IsValidShortcut(thisType, "SidebarContactDetails", keyData))
            {
                SideBar.Expand(true);
                var currentBox = SideBar.TryShowSidebarBox(typeof(ControlSidebarBoxTabs));
                if (currentBox != null)
                    currentBox.Expand();
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "SidebarAgenda", keyData))
            {
                SideBar.Expand(true);
                var currentBox = SideBar.TryShowSidebarBox(typeof(ControlSidebarBoxToDo));
                if (currentBox != null)
                    currentBox.Expand();
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "SidebarInvitations", keyData))
            {
                SideBar.Expand(true);
                var currentBox = SideBar.TryShowSidebarBox(typeof(ControlSidebarBoxInvitations));
                if (currentBox != null)
                    currentBox.Expand();
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "SidebarChat", keyData) &&
                BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat))
            {
                SideBar.Expand(true);
                var currentBox = SideBar.TryShowSidebarBox(typeof(ControlSidebarBoxThread));
                if (currentBox != null)
                    currentBox.Expand();
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "SidebarCalendar", keyData))
            {

                SideBar.Expand(true);
                var currentBox = SideBar.TryShowSidebarBox(typeof(ControlSidebarBoxCalendar));
                if (currentBox != null)
                    currentBox.Expand();
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "NewMail", keyData))
            {
                UIUtils.ShowNewMessage(this);
                return true;
            }

            // New events start at the event view's NewEventDate when that view is active,
            // otherwise at the current time.
            if (ShortcutManager.IsValidShortcut(thisType, "NewEvent", keyData))
            {
                var dateTime = activeViewControl is ControlMainViewEvent
                    ? ((ControlMainViewEvent) activeViewControl).NewEventDate
                    : DateTime.Now;
                UIUtils.ShowNewEvent(false, dateTime, this);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "NewEventAllDay", keyData))
            {
                var dateTime = activeViewControl is ControlMainViewEvent
                    ? ((ControlMainViewEvent) activeViewControl).NewEventDate
                    : DateTime.Now;
                UIUtils.ShowNewEvent(true, dateTime, this);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "NewTask", keyData))
            {
                UIUtils.ShowNewTask(this);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "NewContact", keyData))
            {
                UIUtils.ShowNewContact(this);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "NewNote", keyData))
            {
                UIUtils.ShowNewNote(this);
                return true;
            }

            if (ShortcutManager.IsValidShortcut(thisType, "NewDistributionList", keyData))
            {
                UIUtils.ShowNewDistributionList(this);
                return true;
            }

            // Opens a new item matching the active item type; attachments open a new message.
            // Types without a case, such as Widget, do nothing but still consume the key.
            if (ShortcutManager.IsValidShortcut(thisType, "NewItem", keyData))
            {
                switch (activatedItemType)
                {
                    case DisplayItemType.Mail:
                    case DisplayItemType.IndexedAttachment:
                        UIUtils.ShowNewMessage(this);
                        break;
                    case DisplayItemType.Event:
                        var dateTime = activeViewControl is ControlMainViewEvent
                            ? ((ControlMainViewEvent) activeViewControl).NewEventDate
                            : DateTime.Now;
                        UIUtils.ShowNewEvent(false, dateTime, this);
                        break;
                    case DisplayItemType.Task:
                        UIUtils.ShowNewTask(this);
                        break;
                    case DisplayItemType.Contact:
                        UIUtils.ShowNewContact(this);
                        break;
                    case DisplayItemType.Note:
                        UIUtils.ShowNewNote(this);
                        break;
                    case DisplayItemType.Chat:
                        var chatControl = activeViewControl as ControlMainViewChat;
                        // chatControl is null unless the chat view is active, so SelectedAccount
                        // is passed as null in that case.
                        UIUtils.ShowNewChatMessage(this, chatControl?.SelectedAccount);
                        break;
                }

                return true;
            }

            // Available only for Events or contacts.
            if (ShortcutManager.IsValidShortcut(thisType, "NewItemAdvanced", keyData))
            {
                // For item types other than Event and Contact this shortcut is not consumed and
                // falls through to the send/receive check.
                if (activatedItemType == DisplayItemType.Event)
                {
                    var dateTime = activeViewControl is ControlMainViewEvent
                        ? ((ControlMainViewEvent) activeViewControl).NewEventDate
                        : DateTime.Now;
                    UIUtils.ShowNewEvent(true, dateTime, this);
                    return true;
                }

                if (activatedItemType == DisplayItemType.Contact)
                {
                    UIUtils.ShowNewDistributionList(this);
                    return true;
                }
            }

            // Send/receive is the last check; any other key returns false.
            if (ShortcutManager.IsValidShortcut(thisType, "SendReceiveAll", keyData))
            {
                sendReceiveAll();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the base layout first, then handles restore-from-minimize, places the search header
        /// and enforces the middle panel's minimum width.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // While minimized, the rest of the layout is skipped, and the flag remembers it for
            // the restore pass.
            if (WindowState == FormWindowState.Minimized)
            {
                wasMinimized = true;
                return;
            }

            // After a restore, the form is made visible and the flag cleared only once the client
            // area has a non-zero size.
            if (wasMinimized)
            {
                if (ClientSize.Width > 0)
                {
                    if (ClientSize.Height > 0)
                    {
                        Visible = true;
                        wasMinimized = false;
                    }
                }
            }

            if (controlSearchHeader != null)
            {
                // The width is the scaled maximum width, plus 200 while the search is focused or
                // active, capped at the caption width minus the header's horizontal margins. The
                // scale is applied to the sum.
                var searchWidth = Math.Min(
                    ScaleUtils.Scale(this, maxSearchBarWidth + (controlSearchHeader.SearchFocusedOrActive ? 200 : 0)),
                    CaptionRect.Width - controlSearchHeader.Margin.Horizontal);
                if (searchWidth > 0)
                {
                    // Two candidate left edges: centred on the whole window, or centred in the
                    // caption area.
                    int searchMarginFront = (Width - searchWidth) / 2;
                    int searchMarginBack = CaptionRect.Left + (CaptionRect.Width - searchWidth) / 2;
                    // Blends the two by the caption's spare width over 200, capped at 1. Example:
                    // caption 500 and search 400 give 100 spare, factor 0.5, so the left edge
                    // lands halfway between the two centres; with 200 or more spare it is
                    // window-centred.
                    double interpolationConstant = Math.Min(1, (CaptionRect.Width - searchWidth) / (double) 200);
                    int searchLeft = (int) (searchMarginBack + (interpolationConstant * (searchMarginFront - searchMarginBack)));
                    // Clamps the box inside the caption area: not left of the caption plus the
                    // left margin, and shifted back if its right edge passes the caption's right
                    // edge.
                    searchLeft = Math.Max(searchLeft,
                        CaptionRect.Left + controlSearchHeader.Margin.Left);
                    if (searchLeft + searchWidth > CaptionRect.Right)
                    {
                        searchLeft = CaptionRect.Right - searchWidth - controlSearchHeader.Margin.Right;
                    }

                    // Vertical offset is one scaled pixel on Windows 11, one pixel otherwise, and
                    // zero when maximized.
                    int win11OffsetY = IsWin11 ? ScaleUtils.Scale(this, 1) : 1;
                    if (WindowState == FormWindowState.Maximized)
                        win11OffsetY = 0;
                    var headerHeight = HeaderHeight - win11OffsetY;
                    // The box is bottom-aligned in the header, or centred when headerColorMismatch
                    // is set.
                    var searchTop = headerHeight - controlSearchHeader.Height;
                    if (headerColorMismatch)
                    {
                        searchTop = (headerHeight - controlSearchHeader.Height) / 2;
                    }

                    // When the space above is smaller than the space below, the box moves down a
                    // pixel. Example: header 40 and box 25 give centred top 7 with 8 below, so the
                    // top becomes 8; bottom alignment leaves 0 below and is unchanged.
                    if (searchTop < (headerHeight - controlSearchHeader.Height - searchTop))
                    {
                        searchTop++;
                    }

                    controlSearchHeader.Bounds =
                        new Rectangle(searchLeft, win11OffsetY + searchTop, searchWidth, controlSearchHeader.Height);
                }
            }

            // This condition resolves some issues with the toolbar when starting
            // with the default window size.
            if (!wasMinimized && controlPanelSwitcher1 != null && 
                controlPanelSwitcher1.Width < minPanelWidth &&
                guiInitialized)
            {
                // The shortfall of the middle panel is taken from one side when a spine is
                // minimized or hidden. Each early return only skips the remaining splitter
                // adjustments, because search placement is already done.
                if (rightSpine != null && splitterLeft != null)
                {
                    if (rightSpine.Minimized || !rightSpine.Visible)
                    {
                        splitterLeft.SplitPosition -= minPanelWidth - controlPanelSwitcher1.Width;
                        return;
                    }
                }

                if (leftSpine1 != null && splitterRight != null)
                {
                    if (leftSpine1.Minimized)
                    {
                        splitterRight.SplitPosition -= minPanelWidth - controlPanelSwitcher1.Width;
                        return;
                    }
                }

                // When both spines are open, the left spine absorbs the whole shortfall if it has
                // that much room above its minimized width boundary. Otherwise the shortfall is
                // split by spine widths with integer division. Example: shortfall 60, left 300
                // with boundary 280, right 200 gives 300*60/500 = 36 from splitterLeft and 24 from
                // splitterRight.
                if (leftSpine1 != null && splitterLeft != null && splitterRight != null)
                {
                    var diff = minPanelWidth - controlPanelSwitcher1.Width;
                    int part1;
                    if (diff < leftSpine1.Width - leftSpine1.MinimizedWidthBoundary)
                    {
                        part1 = diff;
                    }
                    else
                    {
                        part1 = leftSpine1.Width*diff / (rightSpine.Width + leftSpine1.Width);
                    }
                    splitterLeft.SplitPosition -= part1;
                    splitterRight.SplitPosition -= diff - part1;
                }
            }
        }

        /// <summary>
        /// Puts the welcome mail into the inbox of the first account that has one; accounts whose
        /// inbox is not known yet get it when their inbox path is set (the injection runs once).
        /// </summary>
        private void InjectWelcomeMail()
        {
            // The account list is copied with ToList before iterating. The first account that
            // already has an inbox receives the mail, and the method returns.
            foreach (IAccountWithFolder account in Program.AccountManager.AllAccounts.OfType<IAccountWithFolder>().ToList())
            {
                Folder inbox = account.GetSpecialFolder(SpecialFolderType.Inbox);
                if (inbox != null)
                {
                    InjectWelcomeMailToFolder(inbox);
                    return;
                }
            }

            // Reached only when no account has an inbox yet. Every account that can have one is
            // subscribed, and the done flag lets only the first inbox reported get the mail.
            foreach (IAccountWithFolder account in Program.AccountManager.AllAccounts.OfType<IAccountWithFolder>().ToList())
            {
                if (account.CanHaveSpecialFolder(SpecialFolderType.Inbox))
                {
                    account.SpecialFolderPathChanged += InjectCustomerEmails_SpecialFolderPathChanged;
                }
            }
        }

        private void InjectWelcomeMailToFolder(Folder targetFolder)
        {
            // The lock makes the check and set of the done flag atomic between callers. The flag
            // is set before injecting, so an empty welcome text or a failed insert is not retried.
            lock (injectCustomerEmailsLock)
            {
                if (injectCustomerEmailsDone)
                {
                    return;
                }

                injectCustomerEmailsDone = true;
            }

            if (string.IsNullOrWhiteSpace(BrandingUtils.WelcomeMail))
            {
                return;
            }

            // The branding text is parsed as UTF-8 and given a newly generated Message-Id header.
            // The bool result of the insert is stored in the CustomerEmail2 setting.
            var parsedEmail = new MailClient.Mail.MailParser(System.Text.Encoding.UTF8.GetBytes(BrandingUtils.WelcomeMail));
            parsedEmail.Headers["Message-Id"] = MailClient.Mail.MessageId.GenerateNewId();
            Program.Settings.CustomerEmail2 = InjectParsedEmailIntoFolder(targetFolder, parsedEmail);
        }

        /// <summary>
        /// Builds a mail item from the parsed message and adds it to the folder. It returns true on
        /// success and false after reporting an OperationException.
        /// </summary>
        private bool InjectParsedEmailIntoFolder(Folder targetFolder, MailClient.Mail.MailParser mail)
        {
            var toCollection = new MailClient.Mail.MailAddressCollection();
            // The recipient is the bound mail account's address. When there is no bound account,
            // or it is the fallback account, a localized "You" entry with an empty address is
            // used.
            var account = AccountUtils.GetBindingAccount<MailAccount>(targetFolder.Account);
            if (account != null && account != Program.AccountManager.FallbackMailAccount)
            {
                toCollection.Add(account.MailConfiguration.EmailAddress);
            }
            else
            {
                toCollection.Add(MailClient.Mail.MailAddress.Create(MailClient.Resources.UI.Forms.You, ""));
            }

            // The envelope is dated now and takes subject, From, Sender, Reply-To and message id
            // from the parsed envelope. Cc, Bcc and both message-id collections are empty,
            // importance is normal and there is no classification.
            var item = new MailClient.Storage.Application.Mail.MailItem(new MailClient.Mail.MailComposer(
                new MailClient.Mail.MailEnvelope(DateTime.Now, mail.Envelope.Subject, mail.Envelope.From,
                    mail.Envelope.Sender,
                    mail.Envelope.ReplyTo, toCollection, new MailClient.Mail.MailAddressCollection(),
                    new MailClient.Mail.MailAddressCollection(),
                    new MailClient.Mail.MessageIdCollection(), new MailClient.Mail.MessageIdCollection(),
                    mail.Envelope.MessageId,
                    MailClient.Mail.MailImportance.Normal),
                mail.Headers, mail.MimeStructure), MailClient.Mail.Classification.MailClassification.None);
            // The injected mail is marked unread.
            item.Flags |= MailClient.Storage.Mail.MailFlags.IsUnread;

            try
            {
                targetFolder.MailItems.Add(item);

                return true;
            }
            catch (OperationException e)
            {
                // Only OperationException is caught and reported standalone; other exceptions
                // propagate to the caller.
                Program.ErrorReporterFactory.Create().ReportException(e, ReporterMode.StandAlone);
                return false;
            }
        }

        /// <summary>
        /// Handles only Inbox path changes on accounts with folders. The handler unsubscribes
        /// itself on the first one, even if no folder is found for the new path.
        /// </summary>
        private void InjectCustomerEmails_SpecialFolderPathChanged(IAccount account, SpecialFolderType type,
            string oldPath,
            string newPath)
        {
            var pAccount = account as IAccountWithFolder;
            if (pAccount != null) 
                if (type == SpecialFolderType.Inbox)
                {
                    pAccount.SpecialFolderPathChanged -= InjectCustomerEmails_SpecialFolderPathChanged;

                    var folder = Program.AccountManager.GetFolder(newPath);
                    if (folder != null)
                    {
                        InjectWelcomeMailToFolder(folder);
                    }
                }
        }

        /// <summary>
        /// The menu update is marshalled through SafeBeginInvoke onto the form, and the items
        /// reflect CanUndo and CanRedo when the delegate runs.
        /// </summary>
        private void UndoManager_UndoRedoStateChanged(object sender, EventArgs e)
        {
           MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
            {
                menuItem_Edit_Undo.Enabled = UndoManager.UndoManager.Instance.CanUndo;
                menuItem_Edit_Redo.Enabled = UndoManager.UndoManager.Instance.CanRedo;
            });
        }

        /// <summary>
        /// Marshalled onto the form. While the user is offline, Work Offline is checked and the
        /// offline button shows in both modes; while online it shows only in compact mode.
        /// </summary>
        private void AccountManager_OnlineChanged(object sender, OnlineStatusEventArgs e)
        {
            MailClient.Common.UI.Marshalling.SafeBeginInvoke(this, delegate
            {
                menuItem_File_WorkOffline.Checked = !Program.AccountManager.UserOnline;
                stripButton_Offline.Visibility = Program.AccountManager.UserOnline
                    ? ToolStripItemVisibility.Compact
                    : ToolStripItemVisibility.Both;
            });
        }

        /// <summary>
        /// Binds the sidebar to the best contact found for the address. Preference goes first to a
        /// single contact of the currently selected mail account that is outside any
        /// shared-contacts folder. Failing that it uses a shared contact, then the first single
        /// contact, then the first non-single entry, and finally the bare address.
        /// </summary>
        internal void SetSidebarContact(MailClient.Mail.MailAddress mailAddress)
        {
            var set = false;
            var contacts = Program.AccountManager.FindContactByEmailAndDisplayName(mailAddress.Address, mailAddress.Name, true, true);
            var currentlySelectedMailAccount = GetCurrentlySelectedMailAccount();

            ContactItem primaryContact = null;
            ContactItem sharedContact = null;
            ContactItem book = null;

            foreach (var item in contacts)
            {
                if (item.Type == ContactType.Single)
                {
                    // The first single contact is always recorded. The loop stops at the first
                    // single contact when no mail account is selected, or at a contact belonging
                    // to another account.
                    primaryContact ??= item;
                    if (currentlySelectedMailAccount == null)
                    {
                        break;
                    }

                    if (!Equals(item.GetMailAccount(), currentlySelectedMailAccount))
                    {
                        break;
                    }

                    var isInSharedFolder = false;
                    var folder = item.Folder;
                    // Walks up the folder's ancestors; any MailSharedContacts folder on the path
                    // marks the contact as shared.
                    while (folder != null)
                    {
                        if (folder.SpecialType == SpecialFolderType.MailSharedContacts)
                        {
                            isInSharedFolder = true;
                            break;
                        }

                        folder = folder.ParentFolder;
                    }

                    if (!isInSharedFolder)
                    {
                        SideBar.BoundObject = item;
                        set = true;
                        break;
                    }
                    else
                    {
                        sharedContact ??= item;
                    }
                }
                else
                {
                    book ??= item;
                }
            }

            if (!set)
            {
                if (book != null || primaryContact != null || sharedContact != null)
                {
                    // Fallback order is shared contact, then first single contact, then the first
                    // non-single entry, because all three may be set.
                    SideBar.BoundObject = sharedContact ?? primaryContact ?? book;
                    set = true;
                }
            }

            if (!set)
            {
                SideBar.BoundObject = mailAddress;
            }
        }

        /// <summary>
        /// Forces online mode first, so the folder sync and send/receive are not skipped for being
        /// offline. It then syncs the selected folder, if any, before all accounts.
        /// </summary>
        private void sendReceiveAll()
        {
            Program.AccountManager.UserOnline = true;
            leftSpine1.ControlMailFolders.SelectedFolder?.Synchronize(true, true);
            Program.AccountManager.SendAndReceiveAll(true);
        }

        /// <summary>
        /// Both flags stay false when the active view is not an IItemsViewControl.
        /// </summary>
        private void getFlaggedState(out bool hasFlagged, out bool hasUnflagged)
        {
            hasFlagged = hasUnflagged = false;
            (activeViewControl as IItemsViewControl)?.GetFlaggedState(out hasFlagged, out hasUnflagged);
        }

        /// <summary>
        /// Returns null when the active view does not support category editing.
        /// </summary>
        private ICategoryGroupEditable getCategorizableControl()
        {
            return activeViewControl as ICategoryGroupEditable;
        }
    }

}
