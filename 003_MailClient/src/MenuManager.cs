/*
 * Owns the macOS menu bar of a WinForms application hosted on AppKit. Forms raise MenuUpdate, and
 * ActivateSniffer and window notifications trigger updates too. OnMenuUpdate disposes the previous
 * NSMenu, mirrors the first tool strip button's drop-down into a new one, adds the shared App,
 * Edit, Window and Help menus, and installs the result. MonoMenuItem wraps each tool strip item
 * and follows its changes through events, while MonoMenuDelegate rebuilds a submenu from its item
 * each time it opens. AppKit termination and reopen requests are answered by closing forms and
 * calling Program's closing hooks.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using MacApi;
using MacApi.Posix;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Forms;
using MailClient.UI;
using MailClient.UI.Forms;
using MailClient.Updates;
using MailClient.Utils;
using ObjCRuntime;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Mac;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Mac;
using ControlToolStripButton = MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton;
using ToolStripButton = MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton;

namespace MailClient
{
    public partial class MenuManager : NSObject
    {
	    /// <summary>
	    /// Depth budget for full conversion. RecreateMenuBarForMac lowers it by one per level, so
	    /// in practice any nesting is converted.
	    /// </summary>
	    private const int DefaultMaxLevels = Int32.MaxValue;

        #region Field

        /// <summary>
        /// Reason handed to Program's closing hooks. It keeps its default until a power-off
        /// notification or the Quit item sets it, and nothing shown resets it afterwards.
        /// </summary>
        private CloseReason closeReason;

        /// <summary>
        /// Button placed at the top of the File menu. It is kept between updates, so a form without
        /// a button of its own reuses the last one.
        /// </summary>
        private ControlToolStripButton fileNewButton;
        /// <summary>
        /// Submenu of the Window item, also registered as AppKit's Windows menu. MonoMenuDelegate
        /// never rebuilds it.
        /// </summary>
        private NSMenu windowMenu;

        /// <summary>
        /// Help menu taken out of the mirrored bar so InjectSharedMenus can put it last. It is
        /// disposed at the start of each update and captured again.
        /// </summary>
        NSMenuItem helpMenuItem;

        /// <summary>
        /// App menu entries copied from the main form by InjectOrRemoveDataFilesMenuItem and
        /// replaced on every call.
        /// </summary>
        NSMenuItem dataFilesItem;
        NSMenuItem profilesItem;

        private bool showAllItemsInAppMenu;

        /// <summary>
        /// Empty fallback for updates that carry no buttons. It is static and shared, so adding to
        /// it would affect every later update.
        /// </summary>
        private static readonly List<ControlToolStripButton> NoToolStripButtons = new List<ControlToolStripButton>();

        /// <summary>
        /// Tool strip tree behind the App menu. Its layout, full or basic, is fixed when it is
        /// built, so ShowAllItemsInAppMenu discards it when the value changes.
        /// </summary>
        private ToolStripMenuItemEx menuItem_App;
        private ToolStripMenuItemEx menuItem_App_About;
        private ToolStripMenuItemEx menuItem_App_CheckForUpdate;
        private ToolStripMenuItemEx menuItem_App_GcDump;
        private ToolStripMenuItemEx menuItem_App_Preferences;
        private ToolStripMenuItemEx menuItem_App_Accounts;
        private ToolStripMenuItemEx menuItem_App_AddAccount;
        private ToolStripMenuItemEx menuItem_App_Hide;
        private ToolStripMenuItemEx menuItem_App_HideOthers;
        private ToolStripMenuItemEx menuItem_App_ShowAll;
        private ToolStripMenuItemEx menuItem_App_Quit;
        private ToolStripMenuItemEx menuItem_Edit;
        private ToolStripMenuItemEx menuItem_Edit_Undo;
        private ToolStripMenuItemEx menuItem_Edit_Redo;
        private ToolStripMenuItemEx menuItem_Edit_Cut;
        private ToolStripMenuItemEx menuItem_Edit_Copy;
        private ToolStripMenuItemEx menuItem_Edit_Paste;
        private ToolStripMenuItemEx menuItem_Edit_SelectAll;
        private ToolStripMenuItemEx menuItem_Window;
        private ToolStripMenuItemEx menuItem_Window_Minimize;
        private ToolStripMenuItemEx menuItem_Window_Zoom;
        private ToolStripMenuItemEx menuItem_Window_BringAllToFront;
        private ToolStripMenuItemEx menuItem_Window_ToggleFullscreen;
        private ToolStripMenuItemEx menuItem_Window_EnterFullscreen;
        private ToolStripMenuItemEx menuItem_Window_ExitFullscreen;
        private ToolStripMenuItemEx menuItem_Window_ShowMainWindow;

        /// <summary>
        /// Name of the UI culture when the App items were built. A mismatch when the menu opens
        /// triggers a resource rescan.
        /// </summary>
        private string appMenuItemCI;

        /// <summary>
        /// Message filter registered in the constructor and removed in Dispose.
        /// </summary>
        private ActivateSniffer activateSniffer;

        /// <summary>
        /// Notification tokens kept so that Dispose removes exactly these observers from their
        /// centers.
        /// </summary>
        private List<NSObject> observers;
        private List<NSObject> workspaceObservers;

        #region get Menu item for Mac

        ComponentResourceManager resources;

        /// <summary>
        /// Cached AppKit items reused in every menu bar; DisposeItems detaches them but never
        /// disposes them.
        /// </summary>
        private NSMenuItem appMenuItemFull;
        private NSMenuItem appMenuItemBasic;
        private NSMenuItem editMenuItem;
        private NSMenuItem windowMenuItem;

        /// <summary>
        /// Field names that mark a File menu. IsFileMenuItem compares them with an item's Name, and
        /// FindFileItem looks them up as private fields on a form.
        /// </summary>
        static readonly string[] knownFieldNames = new string[]
        {
            "menuItem_File",      // formMain
            "menuItem_Main_File", // Print
            "menuItem_Menu_File", // formSearchMail/Calendar/Contact
        };

        #endregion

        #endregion
        
        #region Constructor & Destructor

        /// <summary>
        /// Hooks every source of menu updates and AppKit's termination and reopen callbacks, and
        /// Dispose undoes each of them. The last line turns off the AppKit default that inserts its
        /// own full-screen item, since the Window menu carries its own toggle.
        /// </summary>
        public MenuManager()
        {
            BorderlessForm.MenuUpdate += OnMenuUpdate;
            CultureChanger.Instance.CultureChanged += OnCultureChanged;
            activateSniffer = new ActivateSniffer(this);
            Application.AddMessageFilter(activateSniffer);
            var app = NSApplication.SharedApplication;
            app.ApplicationShouldTerminate = NSApp_ShouldTerminate;
            app.WillTerminate += NSApp_WillTerminate;
            app.ApplicationShouldHandleReopen = NSApp_ApplicationShouldHandleReopen;
            observers = new List<NSObject>();
            var nc = NSNotificationCenter.DefaultCenter;
            // Fires whenever a window loses key status. HandleWindowDidResignKey rebuilds the menu
            // only once no window is visible.
            observers.Add(nc.AddObserver((NSString)"NSWindowDidResignKeyNotification", HandleWindowDidResignKey));
            workspaceObservers = new List<NSObject>();
            workspaceObservers.Add(NSWorkspace.SharedWorkspace.NotificationCenter.AddObserver(NSWorkspace.WillPowerOffNotification, Workspace_WillPowerOff));
            NSUserDefaults.StandardUserDefaults.SetBool(false, "NSFullScreenMenuItemEverywhere");
        }

        /// <summary>
        /// Undoes the constructor's subscriptions and clears the AppKit delegate callbacks, so
        /// AppKit no longer calls into this object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BorderlessForm.MenuUpdate -= OnMenuUpdate;
                CultureChanger.Instance.CultureChanged -= OnCultureChanged;
                if (activateSniffer != null)
                {
                    Application.RemoveMessageFilter(activateSniffer);
                    activateSniffer = null;
                }
                if (observers != null)
                {
                    NSNotificationCenter.DefaultCenter.RemoveObservers(observers);
                    observers.Clear();
                    observers = null;
                }
                if (workspaceObservers != null)
                {
                    NSWorkspace.SharedWorkspace.NotificationCenter.RemoveObservers(workspaceObservers);
                    workspaceObservers.Clear();
                    workspaceObservers = null;
                }
                {
                    var app = NSApplication.SharedApplication;
                    app.WillTerminate -= NSApp_WillTerminate;
                    app.ApplicationShouldTerminate = null;
                    app.ApplicationShouldHandleReopen = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region App Menu

        /// <summary>
        /// Records a system shutdown, so the closing hooks see WindowsShutDown when termination
        /// follows.
        /// </summary>
        internal void Workspace_WillPowerOff(NSNotification n) {
            closeReason = CloseReason.WindowsShutDown;
        }

        /// <summary>
        /// AppKit asks here before quitting. Before Program.Initialized the answer is Now. After
        /// that, every form must close and Context_LastFormClosing must not cancel; if either
        /// refuses, the answer is Cancel and the app keeps running.
        /// </summary>
        private NSApplicationTerminateReply NSApp_ShouldTerminate(NSApplication sender)
        {
            if (Program.Initialized)
            {
                if (!CloseAllForms())
                {
                    return NSApplicationTerminateReply.Cancel;
                }

                var closingArgs = new FormClosingEventArgs(closeReason, false);
                Program.Context_LastFormClosing(null, closingArgs);
                if (closingArgs.Cancel)
                {
                    return NSApplicationTerminateReply.Cancel;
                }
            }
            return NSApplicationTerminateReply.Now;
        }

        /// <summary>
        /// Called once AppKit has decided to quit; it passes the same close reason to
        /// Context_LastFormClosed.
        /// </summary>
        private void NSApp_WillTerminate(object sender, EventArgs e)
        {
            if (Program.Initialized)
            {
                Program.Context_LastFormClosed(null, new FormClosedEventArgs(closeReason));
            }
        }

        /// <summary>
        /// Handles reopening the running app, such as a click on its dock icon. Every path returns
        /// false, so AppKit adds no handling of its own. The main window is shown only when no open
        /// form is both visible and not minimized.
        /// </summary>
        private bool NSApp_ApplicationShouldHandleReopen(NSApplication sender, bool hasVisibleWindows)
        {
            // hasVisibleWindows: should be checked but apparently it does not mean that windows are not visible but whether
            // main window is usable or not (access token expiration?)
            if (Program.Initialized && !Program.ShuttingDown)
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && form.WindowState != FormWindowState.Minimized)
                    {
                        // do not let default handling happen
                        return false;
                    }
                }
                ShowMainWindow();
            }
            return false;
        }

        /// <summary>
        /// Reuses the open main form if there is one, otherwise creates it. Activate then brings it
        /// to the front.
        /// </summary>
        public void ShowMainWindow()
        {
            formMain main = Application.OpenForms.OfType<formMain>().FirstOrDefault();
            if (main == null)
            {
                main = new formMain();
            }

            main.Show();
            main.Activate();
        }

        /// <summary>
        /// Acts only when no AppKit window is visible any more. The bar is then rebuilt from the
        /// main form's update arguments. If there is no main form with a handle, empty arguments
        /// are used, which give only the App, Edit and Window menus.
        /// </summary>
        private void HandleWindowDidResignKey(NSNotification obj)
        {
            var windows = NSApplication.SharedApplication.DangerousWindows.ToArray<NSWindow>();

            foreach (var w in windows)
            {
                if (w.IsVisible)
                {
                    return;
                }
            }

            var form = UIUtils.FindMainForm() as BorderlessForm;
            if (form != null && form.IsHandleCreated)
            {
                // The rebuild is posted to the form's thread and rechecks the handle there,
                // because the form may be destroyed before it runs.
                form.BeginInvoke(new Action(() =>
                {
                    if (form != null && form.IsHandleCreated)
                    {
                        OnMenuUpdate(this, form.CreateMenuUpdateEvent(false));
                    }
                }));
            }
            else
            {
                OnMenuUpdate(this, new MenuUpdateEventArgs());
            }
        }


        #endregion

        #region Menu

        private ComponentResourceManager Resources => resources ?? (resources = new ComponentResourceManager(typeof(MenuManager)));

        /// <summary>
        /// Each shared item is built on first access and then cached. Comparing against these
        /// properties, as DisposeItems does, also creates them.
        /// </summary>
        private NSMenuItem AppMenuItemFull => appMenuItemFull ?? (appMenuItemFull = CreateAppMenuItem(Resources, null, false));
        private NSMenuItem AppMenuItemBasic => appMenuItemBasic ?? (appMenuItemBasic = CreateAppMenuItem(Resources, null, true));
        private NSMenuItem EditMenuItem => editMenuItem ?? (editMenuItem = CreateEditMenuItem(Resources, null));
        private NSMenuItem WindowMenuItem
        {
            get
            {
                // First access also hands the submenu to AppKit as its Windows menu, where AppKit
                // lists the open windows.
                if (windowMenuItem == null)
                {
                    windowMenuItem = CreateWindowMenuItem(Resources, null);
                    windowMenu = windowMenuItem.Submenu;
                    NSApplication.SharedApplication.WindowsMenu = windowMenu;
                }
                return windowMenuItem;
            }
        }

        internal NSMenuItem AppMenuItem
        {
            get
            {
                // Picks one of the two cached items. Both may exist at once, but only the current
                // one is injected.
                return ShowAllItemsInAppMenu ? AppMenuItemFull : AppMenuItemBasic;
            }
        }
        private void OnCultureChanged(object sender, EventArgs e)
        {
            CultureChanger.Instance.ScanNonControls(this, GetType(), new ComponentResourceManager(GetType()));
        }
        public bool ShowAllItemsInAppMenu
        {
            get
            {
                return showAllItemsInAppMenu;
            }
            set
            {
                // Only a real change discards the tool strip tree. The next CreateAppMenuItem call
                // then rebuilds it with the layout that matches the new value.
                if (value != showAllItemsInAppMenu)
                {
                    showAllItemsInAppMenu = value;
                    menuItem_App?.Dispose();
                    menuItem_App = null;
                }
            }
        }
        /// <summary>
        /// Tears down in this order: the delegate is disposed and detached, then the items and
        /// their submenus recursively, then the menu itself.
        /// </summary>
        private void DisposeNSMenu(NSMenu menu)
        {
            (menu.Delegate as IDisposable)?.Dispose();
            menu.Delegate = null;
            DisposeItems(menu);
            menu.Dispose();
        }
        /// <summary>
        /// Empties the menu from a snapshot, because RemoveAllItems changes Items. Each item and
        /// its submenu is disposed recursively, except the shared App, Window and Edit items, which
        /// are only detached so they can be reused.
        /// </summary>
        private void DisposeItems(NSMenu menu)
        {
            if (menu.Items != null)
            {
                List<NSMenuItem> list = menu.Items.ToList();
                menu.RemoveAllItems();
                foreach (NSMenuItem item in list)
                {
                    if (item != AppMenuItem && item !=  WindowMenuItem && item != EditMenuItem)
                    {
                        var sub = item.Submenu;
                        if (sub != null)
                        {
                            item.Submenu = null;
                            DisposeNSMenu(sub);
                        }
                        item.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the item from the menu that holds it, disposes its submenu tree and the item,
        /// and nulls the caller's field through ref.
        /// </summary>
        private void DisposeMenuItem(ref NSMenuItem item)
        {
            if (item != null)
            {
                item.Menu?.RemoveItem(item);
                var sub = item.Submenu;
                if (sub != null)
                {
                    item.Submenu = null;
                    DisposeNSMenu(sub);
                }
                item.Dispose();
                item = null;
            }
        }

        #region Update Menu

        /// <summary>
        /// Rebuilds the whole menu bar for one form. The args bring the previous menu in through
        /// e.Menu and take the new one out, so the next update for that form can dispose it; with
        /// e.Disposing set, the old menu is only torn down. Example: a non-modal BorderlessForm
        /// with one button gets that button's items as top-level menus, with App first, then Window
        /// and the Help menu if one was found, and no Edit menu.
        /// </summary>
        public void OnMenuUpdate(object sender, MenuUpdateEventArgs e)
        {
            // If the menu being torn down is still AppKit's active bar, it is detached first.
            if (e.Disposing && NSApplication.SharedApplication.Menu == e.Menu)
            {
                NSApplication.SharedApplication.Menu = null;
            }

            // The Help item is disposed here and captured again while the new tool strip is
            // mirrored.
            DisposeMenuItem(ref helpMenuItem);

            if (e.Menu != null)
            {
                DisposeNSMenu(e.Menu);
            }

            if (e.Disposing) {
                e.Menu = null;
                fileNewButton = null;
                return;
            }

            DisableAllIfModal(AppMenuItem?.Submenu);
            DisableAllIfModal(helpMenuItem?.Submenu);

            List<ToolStripButton> toolStripButtons = e.ToolStripButtons?.ToList() ?? NoToolStripButtons;

            // Resolution order: the button named in the args, the form's own, the previous one,
            // then the main form's. FindNewButton returns null for any form other than formMain.
            fileNewButton = e.FileNewButton 
                ?? FindNewButton(e.Form) 
                ?? fileNewButton ?? FindNewButton(UIUtils.FindMainForm());

            NSMenu backup = new NSMenu();
            backup.Delegate = new MonoMenuDelegate(this);
            backup.AutoEnablesItems = false;
            // Only the first button is used. Its items are converted with a full budget and become
            // the top-level menus, and then the loop breaks. With no buttons, the new bar holds
            // only the shared menus.
            foreach (ToolStripButton item in toolStripButtons)
            {
                var maxLevels = DefaultMaxLevels;
                item.Raise("DropDownOpening", new CancelEventArgs());
                RecreateMenuBarForMac(item.DropDown.Items, backup, e, ref maxLevels);
                break;
            }
            e.Menu = backup;
            if (e.Menu != null)
            {               
                // The Edit menu is added for modal forms, for forms that are not a BorderlessForm,
                // and when there are no buttons. A non-modal BorderlessForm with buttons gets
                // none.
                bool showEditMenu = (e.Form != null && e.Form.Modal) || !(e.Form is BorderlessForm) || toolStripButtons.Count == 0;
                InjectSharedMenus(e.Menu, showEditMenu);

                NSApplication.SharedApplication.Menu = e.Menu;
            }
        }
        #endregion
        /// <summary>
        /// The result is App at index 0, then the mirrored menus, then Edit, Window and Help. Help
        /// is removed first because AddMenuItem does nothing for an item already in the target
        /// menu, which would leave Help in its old place.
        /// </summary>
        private void InjectSharedMenus(NSMenu menu, bool injectEditMenu = true)
        {
            RemoveMenuItem(helpMenuItem);
            AddMenuItem(menu, this.AppMenuItem, 0);
            if (injectEditMenu)
            {
                AddMenuItem(menu, this.EditMenuItem);
            }
            AddMenuItem(menu, this.WindowMenuItem);
            AddMenuItem(menu, helpMenuItem);
        }

        private void RemoveMenuItem(NSMenuItem item)
        {
            if (item != null && item.Menu != null)
            {
                item.Menu.RemoveItem(item);
            }
        }

        /// <summary>
        /// Moves rather than copies: an item still attached to another menu is removed from it
        /// first, since an NSMenuItem can belong to only one menu. An item already in this menu
        /// stays where it is, even when an index is given. A null menu or item is ignored, and a
        /// negative index appends.
        /// </summary>
        private void AddMenuItem(NSMenu menu, NSMenuItem item, int index = -1)
        {
            if (menu == null || item == null)
            {
                return;
            }

            if (item.Menu != null)
            {
                if (item.Menu == menu)
                {
                    return;
                }
                item.Menu.RemoveItem(item);
            }

            if (index < 0)
            {
                menu.AddItem(item);
            }
            else
            {
                menu.InsertItem(item, index);
            }
        }

        /// <summary>
        /// Reads the private stripButton_ActionButton field by reflection. Only formMain qualifies,
        /// and a null form or a missing field gives null.
        /// </summary>
        private ControlToolStripButton FindNewButton(Form form)
        {
            var field = form?.GetType().GetField("stripButton_ActionButton", BindingFlags.NonPublic | BindingFlags.Instance);
            if (!(form is formMain))
            {
                return null;
            }
            return field?.GetValue(form) as ControlToolStripButton;
        }

        /// <summary>
        /// Returns the ToolStripItem held by the first of knownFieldNames that exists as a private
        /// instance field on the form, or null if none does. form must not be null.
        /// </summary>
        private ToolStripItem FindFileItem(Form form)
        {
            foreach (string name in knownFieldNames)
            {
                FieldInfo field = form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    ToolStripItem item = field.GetValue(form) as ToolStripItem;
                    if (item != null)
                    {
                        return item;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Makes a case-sensitive comparison of the item's Name with knownFieldNames, so it depends
        /// on the Name equalling one of those field names. A null item gives false.
        /// </summary>
        public static bool IsFileMenuItem(ToolStripItem item)
        {
            if (item == null)
            {
                return false;
            }
            foreach (string fieldName in knownFieldNames)
            {
                if (fieldName.Equals(item.Name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when at least one open form is not modal; an empty OpenForms gives false.
        /// </summary>
        public static bool IsAnyNonModalFormOpened
        {
            get
            {
                var cols = Application.OpenForms;
                //`Any` and `FirstOrDefault` return items not indexes.
                for (int i = 0; i < cols.Count; i++)
                {
                    if(!cols[i].Modal)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// The menu is frozen only while AppKit runs a modal window and some non-modal form is
        /// open. Automatic enabling is then switched off and DisableAll leaves only the exempt
        /// items on. In every other case AppKit validates the items again.
        /// </summary>
        private void DisableAllIfModal(NSMenu menu)
        {
            if (menu == null)
            {
                return;
            }
            if (NSApplication.SharedApplication.ModalWindow != null && IsAnyNonModalFormOpened)
            {
                menu.AutoEnablesItems = false;
                DisableAll(menu);
            }
            else
            {
                menu.AutoEnablesItems = true;
            }
        }

        private void DisableAll(NSMenu menu)
        {
            if (menu == null)
            {
                return;
            }
            for (nint i = 0; i < menu.Count; ++i)
            {
                NSMenuItem item = menu.ItemAt(i);
                // An item stays enabled only if it opens a submenu, sits directly in the Edit
                // menu, or is a MonoMenuItem tagged enabled=always. Submenus are then processed in
                // the same way.
                item.Enabled = item.HasSubmenu || item.ParentItem == editMenuItem || (item is MonoMenuItem mmi && mmi.Tags["enabled"] == "always");
                if (item.HasSubmenu)
                {
                    DisableAll(item.Submenu);
                }
            }
        }

        /// <summary>
        /// The basic flag matters only when the tool strip tree is built; an existing tree keeps
        /// its layout. The tree is then mirrored at full depth, and AppKit validation is turned off
        /// for the submenu, so the enabled states set from the items and their tags stay in force.
        /// </summary>
        private NSMenuItem CreateAppMenuItem(ComponentResourceManager resources, NSMenu menu = null, bool basic = false)
        {
            if (menuItem_App == null)
            {
                menuItem_App = CreateAppToolStripMenuItem(resources, menu, basic);
            }
            var maxLevels = DefaultMaxLevels;
            NSMenuItem item = RecreateMenuItem(menuItem_App, menu, new MenuUpdateEventArgs(), ref maxLevels);

            if (item.Submenu != null)
            {
                item.Submenu.AutoEnablesItems = false;
            }

            return item;
        }
        
        /// <summary>
        /// Every App item is created even for the basic layout, and MenuItem_App_DropDownOpening
        /// reads menuItem_App_About whichever layout is shown. The basic drop-down holds only Hide,
        /// Hide Others, Show All, a separator and Quit.
        /// </summary>
        private ToolStripMenuItemEx CreateAppToolStripMenuItem(ComponentResourceManager resources, NSMenu menu = null, bool basic = false)
        {
            appMenuItemCI = CultureInfo.CurrentUICulture.ToString();
            menuItem_App = new ToolStripMenuItemEx();
            menuItem_App_About = new ToolStripMenuItemEx();
            menuItem_App_CheckForUpdate = new ToolStripMenuItemEx();
            menuItem_App_GcDump = new ToolStripMenuItemEx();
            menuItem_App_Preferences = new ToolStripMenuItemEx();
            menuItem_App_Accounts = new ToolStripMenuItemEx();
            menuItem_App_AddAccount = new ToolStripMenuItemEx();
            menuItem_App_Hide = new ToolStripMenuItemEx();
            menuItem_App_HideOthers = new ToolStripMenuItemEx();
            menuItem_App_ShowAll = new ToolStripMenuItemEx();
            menuItem_App_Quit = new ToolStripMenuItemEx();
            if (!basic)
            {
                menuItem_App.DropDownItems.AddRange(new ToolStripItem[]
                {
                    menuItem_App_About,
                    menuItem_App_CheckForUpdate,
                    menuItem_App_GcDump,
                    new ToolStripSeparator(),
                    menuItem_App_Preferences,
                    menuItem_App_Accounts,
                    new ToolStripSeparator(),
                    menuItem_App_AddAccount,
                    new ToolStripSeparator(),
                    menuItem_App_Hide,
                    menuItem_App_HideOthers,
                    menuItem_App_ShowAll,
                    new ToolStripSeparator(),
                    menuItem_App_Quit
                });
            }
            else
            {
                menuItem_App.DropDownItems.AddRange(new ToolStripItem[]
                {
                    menuItem_App_Hide,
                    menuItem_App_HideOthers,
                    menuItem_App_ShowAll,
                    new ToolStripSeparator(),
                    menuItem_App_Quit
                });
            }

            // 
            // menuItem_App
            // 
            menuItem_App.Name = "menuItem_App";
            resources.ApplyResources(this.menuItem_App, this.menuItem_App.Name);
            // The brand name replaces any text from resources, so this line must stay after
            // ApplyResources.
            menuItem_App.Text = BrandingUtils.ShortBrandName;
            // 
            // menuItem_App_About
            // 
            this.menuItem_App_About.Name = "menuItem_App_About";
            resources.ApplyResources(this.menuItem_App_About, this.menuItem_App_About.Name);
            this.menuItem_App_About.Click += (t, e) => { MailClient.UI.Forms.formAbout.Present(null); };
            // 
            // menuItem_App_CheckForUpdate
            // 
            this.menuItem_App_CheckForUpdate.Name = "menuItem_App_CheckForUpdate";
            resources.ApplyResources(this.menuItem_App_CheckForUpdate, this.menuItem_App_CheckForUpdate.Name);
            this.menuItem_App_CheckForUpdate.Click += (t, e) => { UpdateManager.Instance.CheckAsync(true); };

						// 
						// menuItem_App_GcDump
						// 
						this.menuItem_App_GcDump.Name = "menuItem_App_GcDump";
						resources.ApplyResources(this.menuItem_App_GcDump, this.menuItem_App_GcDump.Name);
						menuItem_App_GcDump.Text = MailClient.Resources.UI_base.MenuHelpDumpHeap;
						this.menuItem_App_GcDump.Click += (t, e) => { MonoProfiling.GcDump(CommonSettings.LogLocation); };
						// The item starts hidden; MonoMenuItem reads this flag and marks the
						// native item hidden.
						this.menuItem_App_GcDump.Visible = false;
            // 
            // menuItem_App_Preferences
            // 
            this.menuItem_App_Preferences.Name = "menuItem_App_Preferences";
            resources.ApplyResources(this.menuItem_App_Preferences, this.menuItem_App_Preferences.Name);
            this.menuItem_App_Preferences.ImageList = MultiResImageResources.Customize;
            this.menuItem_App_Preferences.Click += (t, e) => { UISettingsManager.ShowSettings(String.Empty); };
            // 
            // menuItem_App_Accounts
            // 
            this.menuItem_App_Accounts.Name = "menuItem_App_Accounts";
            resources.ApplyResources(this.menuItem_App_Accounts, this.menuItem_App_Accounts.Name);
            this.menuItem_App_Accounts.ImageList = MultiResImageResources.AccountPolicies;
            this.menuItem_App_Accounts.Click += (t, e) =>
            {
                // With no accounts yet, this opens the new-account wizard instead of the account
                // properties.
                if (!Program.AccountManager.Accounts.Any())
                {
                    wizardInitial.NewAccount(null);
                }
                else
                {
                    formAccounts.ShowAccountProperties(null);
                }
            };
            // 
            // menuItem_App_AddAccount
            // 
            this.menuItem_App_AddAccount.Name = "menuItem_App_AddAccount";
            resources.ApplyResources(this.menuItem_App_AddAccount, this.menuItem_App_AddAccount.Name);
            this.menuItem_App_AddAccount.Click += (t, e) => { wizardInitial.NewAccount(null); };
            // 
            // menuItem_App_Hide
            // 
            this.menuItem_App_Hide.Name = "menuItem_App_Hide";
            resources.ApplyResources(this.menuItem_App_Hide, this.menuItem_App_Hide.Name);
            this.menuItem_App_Hide.Click += (t, e) => { NSApplication.SharedApplication.Hide(NSApplication.SharedApplication); };
            // 
            // menuItem_App_HideOthers
            // 
            this.menuItem_App_HideOthers.Name = "menuItem_App_HideOthers";
            resources.ApplyResources(this.menuItem_App_HideOthers, this.menuItem_App_HideOthers.Name);
            this.menuItem_App_HideOthers.Click += (t, e) => { NSApplication.SharedApplication.HideOtherApplications(NSApplication.SharedApplication); };
            // 
            // menuItem_App_ShowAll
            // 
            this.menuItem_App_ShowAll.Name = "menuItem_App_ShowAll";
            resources.ApplyResources(this.menuItem_App_ShowAll, this.menuItem_App_ShowAll.Name);
            this.menuItem_App_ShowAll.Click += (t, e) => { NSApplication.SharedApplication.UnhideAllApplications(NSApplication.SharedApplication); };
            // 
            // menuItem_App_Quit
            // 
            this.menuItem_App_Quit.Name = "menuItem_App_Quit";
            resources.ApplyResources(this.menuItem_App_Quit, this.menuItem_App_Quit.Name);
            this.menuItem_App_Quit.Click += (t, e) => { OnAppQuit(t, e); };

            return menuItem_App;
        }

				/// <summary>
				/// Called by MonoMenuDelegate.MenuWillOpen when the App submenu opens, before its
				/// items are mirrored. Resources are rescanned if the UI culture has changed since
				/// the build. The About text is formatted with the bundle name when it holds {0},
				/// and each item's enabled state is set from its mac tag.
				/// </summary>
				private void MenuItem_App_DropDownOpening(object sender, EventArgs e)
				{
					var currentCI = CultureInfo.CurrentUICulture.ToString();
					if (appMenuItemCI != currentCI)
					{
						appMenuItemCI = currentCI;
						CultureChanger.Instance.ScanNonControls(this, GetType(), new ComponentResourceManager(GetType()));
					}

					if(NSBundle.MainBundle?.InfoDictionary["CFBundleName"] is NSString appName)
					{
						var text = menuItem_App_About.Text;
						// Example: an About text of "About {0}" with a bundle name of Foo becomes
						// "About Foo".
						if (text.Contains("{0}", StringComparison.InvariantCulture))
							text = string.Format(text, appName);
						menuItem_App_About.Text = text;
					}

					foreach (var item in menuItem_App.DropDownItems)
					{
						if (item is ToolStripMenuItemEx tsmi)
						{
							var tag = Tag.Parse(tsmi.Tag as string, "mac");
							// No enabled tag, or the value always, enables the item; initialized
							// enables it only after Program.Initialized; any other value disables
							// it. Example: an item tagged enabled=initialized stays grey until
							// startup has finished.
							tsmi.Enabled = tag["enabled"] == null || tag["enabled"] == "always" || (tag["enabled"] == "initialized" && Program.Initialized);
						}
					}
				}

        /// <summary>
        /// Before the main form exists, the quit goes through Application.Exit and, unless it is
        /// cancelled, sets Program.QuitBeforeRun. Otherwise the reason is recorded as a user close
        /// and AppKit termination begins, which passes through NSApp_ShouldTerminate.
        /// </summary>
        private void OnAppQuit(object sender, EventArgs e)
        {
            if (Program.Context?.MainForm == null)
            {
                CancelEventArgs cancelArgs = new CancelEventArgs();
                Application.Exit(cancelArgs);
                if (cancelArgs.Cancel)
                {
                    return;
                }
                Program.QuitBeforeRun = true;
                return;
            }
            closeReason = CloseReason.UserClosing;
            NSApplication.SharedApplication.Terminate(this);
        }

        /// <summary>
        /// NSMenu delegate that rebuilds a submenu from its tool strip item each time the submenu
        /// opens. Without a target, or with a ControlToolStripButton target, nothing is rebuilt;
        /// only the separator cleanup and the modal check run.
        /// </summary>
        internal class MonoMenuDelegate : NSMenuDelegate
        {
            private MenuManager menuManager;
            private Component target;

            public MonoMenuDelegate(MenuManager menuManager, Component menuItem = null)
            {
                this.menuManager = menuManager;
                target = menuItem;
                if (target != null)
                {
                    target.Disposed += TargetDisposed;
                }
            }

            /// <summary>
            /// Drops the reference once the tool strip item is disposed, so later openings skip the
            /// rebuild.
            /// </summary>
            public void TargetDisposed(object sender, EventArgs e)
            {
                target.Disposed -= TargetDisposed;
                target = null;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (target != null)
                    {
                        target.Disposed -= TargetDisposed;
                        target = null;
                    }
                }
                base.Dispose(disposing);
            }

            public override void MenuWillHighlightItem(NSMenu menu, NSMenuItem item)
            {
            }

            public override void MenuWillOpen(NSMenu menu)
            {
                // The Window menu is left to AppKit, which keeps its window list there. Every
                // other menu is emptied, its DropDownOpening handlers run, and it is refilled at
                // full depth.
                if (target is ToolStripMenuItem ttmi && menu != menuManager.windowMenu)
                {
                    menuManager.DisposeItems(menu);
                    target?.Raise("DropDownOpening", EventArgs.Empty);

                    // The App menu also gets its culture, About text and enabled-state updates
                    // before mirroring, and its data-files and profiles items afterwards, since
                    // mirroring starts from an emptied menu.
                    if (menu == menuManager.AppMenuItem.Submenu)
                    {
                        menuManager.MenuItem_App_DropDownOpening(menuManager.menuItem_App, EventArgs.Empty);
                    }

                    var maxLevels = DefaultMaxLevels;
                    menuManager.RecreateMenuBarForMac(ttmi.DropDownItems, menu, new MenuUpdateEventArgs(), ref maxLevels);

                    if (menu == menuManager.AppMenuItem.Submenu)
                    {
                        menuManager.InjectOrRemoveDataFilesMenuItem();
                    }
                }

                if (menu == menuManager.windowMenu)
                {
                    // The toggle shows the exit text while in full screen and the enter text
                    // otherwise.
                    bool isFullScreen = (NSApplication.SharedApplication.CurrentSystemPresentationOptions & NSApplicationPresentationOptions.FullScreen) != 0;
                    menuManager.menuItem_Window_ToggleFullscreen.Text = isFullScreen ? menuManager.menuItem_Window_ExitFullscreen.Text : menuManager.menuItem_Window_EnterFullscreen.Text;
                }

                // Runs for every menu, rebuilt or not, so redundant separators are removed and the
                // modal freeze is applied at each opening.
                System.Windows.Forms.Mac.Extensions.RemoveRedundantSeparators(menu);
                menuManager.DisableAllIfModal(menu);
            }

        }

        /// <summary>
        /// NSMenuItem that mirrors a ToolStripMenuItem or a ControlToolStripButton. It copies the
        /// title, enabled state, visibility, shortcut, check state and image at construction and
        /// follows later changes through the item's events; Dispose detaches those handlers. Tags
        /// are parsed from the item's Tag string with the mac key and read for hidden, alternate,
        /// sel, hardSel, enabled and global.
        /// </summary>
        internal sealed class MonoMenuItem : NSMenuItem
        {
            internal StringDictionary Tags;

            private Component guestItem;
            private Form form;
            private KeysConverter keysConverter = new KeysConverter();

            /// <summary>
            /// Reflection handle to ToolStripItem's private visible field. It is read instead of
            /// the Visible property, so the item's own setting is what gets mirrored.
            /// </summary>
            private static FieldInfo visibleField;

            static MonoMenuItem()
            {
                visibleField = typeof(ToolStripItem).GetField("visible", BindingFlags.Instance | BindingFlags.NonPublic);
            }
            /// <summary>
            /// Wraps an existing native handle; it only creates an empty Tags dictionary and
            /// mirrors nothing.
            /// </summary>
            public MonoMenuItem(NativeHandle handle) : base(handle)
            {
                Tags = new StringDictionary();
            }

            public MonoMenuItem(ToolStripMenuItem guestItem, MenuUpdateEventArgs args)
            {
                keysConverter = new KeysConverter();
                Tags = MailClient.Common.UI.Tag.Parse(guestItem.Tag as string, "mac");
                this.guestItem = guestItem;
                this.form = args.Form;
                this.Activated += ItemActivated;
                Title = (guestItem.Text ?? string.Empty).RemoveMnemonic();
                Enabled = GetEnabled(guestItem, args.Form, Tags);
                // A hidden=true tag forces the item hidden. It also skips the VisibleChanged
                // subscription below, so a later visibility change cannot unhide the item.
                bool suppressVisible = Tags["hidden"] == "true";
                Hidden = suppressVisible || (!(bool)visibleField.GetValue(guestItem));
                // alternate=true makes this an AppKit alternate item, shown in place of the item
                // before it while its modifier keys are held.
                Alternate = Tags["alternate"] == "true";
                SetShortcut(guestItem.ShortcutKeys);
                // A hardSel tag binds a fixed AppKit action that is sent through the responder
                // chain.
                SetAction(Tags["hardSel"]);
                if (guestItem is ToolStripMenuItemEx ttmi && ttmi.HasImageList)
                {
                    // The icon size is 14 points scaled by the screen DPI over 72. Example: at 144
                    // DPI the scaling is 2, so an image of 28 by 28 pixels is requested from the
                    // image list.
                    var currentDpi = args.Form.GetScreenDeviceDpi();
                    var iconScaling = new SizeF(currentDpi.Width / 72.0f, currentDpi.Height / 72.0f);
                    var desiredSize = new Size((int)(iconScaling.Width * 14), (int)(iconScaling.Height * 14));
                    var image = ttmi.ImageList.GetSuitableImageForSizeWithScale(null, desiredSize, false)?.ToNSImage();
                    if (image != null)
                    {
                        Image = image;
                        if (ttmi.CanUseImageAsTemplate)
                        {
                            Image.Template = true; // Mac icons expected to be template images
                        }
                        Image.Size = CommonUIUtils.AdjustMenuItemImageSize(Image.Size);
                    }
                }
                else if (guestItem.Image != null)
                {
                    Image = guestItem.Image.ToNSImage();
                    Image.Size = CommonUIUtils.AdjustMenuItemImageSize(Image.Size);
                }

                // Items whose Tag is a CategoryItem do not mirror their checked state.
                if (!(guestItem.Tag is MailClient.Categories.CategoryItem))
                {
                    if (guestItem.Checked) this.State = NSCellStateValue.On;
                    guestItem.CheckedChanged += ItemCheckedChanged;
                }
                if (!suppressVisible)
                {
                    guestItem.VisibleChanged += ItemVisibleChanged;
                }
                guestItem.EnabledChanged += ItemEnabledChanged;
                guestItem.TextChanged += ItemTextChanged;
            }

            /// <summary>
            /// Same mirroring for a ControlToolStripButton, but without the alternate flag or an
            /// image. Its checked state is always mirrored, and Visible is read directly.
            /// </summary>
            public MonoMenuItem(ToolStripButton guestItem, MenuUpdateEventArgs args)
            {
								keysConverter = new KeysConverter();
								this.guestItem = guestItem;
                this.form = args.Form;
                this.Activated += ItemActivated;
                Title = (guestItem.Text ?? string.Empty).RemoveMnemonic();
                Tags = MailClient.Common.UI.Tag.Parse(guestItem.Tag as string, "mac");
                Enabled = GetEnabled(guestItem, args.Form, Tags);
                bool suppressVisible = Tags["hidden"] == "true";
                Hidden = suppressVisible || (!guestItem.Visible);
                SetShortcut(guestItem.ShortcutKeys);
                SetAction(Tags["hardSel"]);
                if (guestItem.Checked) this.State = NSCellStateValue.On;
                guestItem.CheckedChanged += ItemCheckedChanged;
                if (!suppressVisible)
                {
                    guestItem.VisibleChanged += ItemVisibleChanged;
                }
                guestItem.EnabledChanged += ItemEnabledChanged;
                guestItem.TextChanged += ItemTextChanged;
            }

            /// <summary>
            /// Unsubscribes from the tool strip item for either kind of item, disposes the image,
            /// and clears the references.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    Activated -= ItemActivated;
                }
                var image = Image;
                if (image != null)
                {
                    Image = null;
                    image.Dispose();
                }

                if (guestItem is ToolStripMenuItem ttmi)
                {
                    ttmi.CheckedChanged -= ItemCheckedChanged;
                    ttmi.VisibleChanged -= ItemVisibleChanged;
                    ttmi.EnabledChanged -= ItemEnabledChanged;
                    ttmi.TextChanged -= ItemTextChanged;
                }
                else if (guestItem is ToolStripButton tsb)
                {
                    tsb.CheckedChanged -= ItemCheckedChanged;
                    tsb.VisibleChanged -= ItemVisibleChanged;
                    tsb.EnabledChanged -= ItemEnabledChanged;
                    tsb.TextChanged -= ItemTextChanged;
                }
                guestItem = null;
                form = null;
                base.Dispose(disposing);
            }
            /// <summary>
            /// The AppKit route is tried first. A selector from GetSelector goes to the key
            /// window's first responder: through the enclosing WinForms control's container when
            /// the responder is not itself a WinForms control, otherwise through tryToPerform. The
            /// tool strip item is clicked only when there is no selector or first responder,
            /// validation fails, or nothing handles the selector.
            /// </summary>
            private void ItemActivated(object sender, EventArgs e)
            {
                Selector selector = GetSelector();
                
                if (selector != null)
                {
                    var fr = NSApplication.SharedApplication.KeyWindow?.FirstResponder;
                    if (fr != null)
                    {
                        if (Validate(selector, fr))
                        {
                            if (!MenuManager.IsSwfResponder(fr) && MenuManager.SwfContainerDoCommandBySelector(fr, selector))
                            {
                                return;
                            }
                            if (fr.TryToPerformwith(selector, this))
                            {
                                return;
                            }
                        }
                    }
                }

                if (guestItem is ToolStripMenuItem ttmi)
                {
                    ttmi.PerformClick();
                }
                else if (guestItem is ToolStripButton tsb)
                {
                    tsb.PerformClick();
                }
            }
            /// <summary>
            /// Cut, paste and delete aimed at a view inside a WebKit WebView pass only while its
            /// web editor is active; every other case passes.
            /// </summary>
            private bool Validate(Selector selector, NSResponder responder)
            {
                if (selector.Name == "delete:" || selector.Name == "paste:" || selector.Name == "cut:")
                {
                    if (responder is NSView it && it.FindEnclosingWebView() is WebKit.WebView wv)
                    {
                        return wv.IsWebEditorActive();
                    }
                }
                return true;
            }

            /// <summary>
            /// The selector comes from the sel tag. For key-down events whose modifiers are exactly
            /// Command, certain key equivalents override it with the standard edit selectors, and a
            /// colon is appended if missing. Example: Command+C on an item whose key equivalent is
            /// c gives copy:, a sel tag of undo gives undo:, and no tag with no match gives null.
            /// </summary>
            private Selector GetSelector()
            {
                string selector = Tags["sel"];
                if (NSApplication.SharedApplication?.CurrentEvent?.Type == NSEventType.KeyDown && this.KeyEquivalentModifierMask == NSEventModifierMask.CommandKeyMask)
                {
                    switch (KeyEquivalent)
                    {
                        case "⌫":
                            selector = "delete:";
                            break;
                        case "a":
                            selector = "selectAll:";
                            break;
                        case "c":
                            selector = "copy:";
                            break;
                        case "v":
                            selector = "paste:";
                            break;
                        case "x":
                            selector = "cut:";
                            break;
                    }
                }
                if (string.IsNullOrEmpty(selector))
                {
                    return null;
                }
                return new Selector(selector + (selector.EndsWith(":") ? "" : ":"));
            }
            private void ItemCheckedChanged(object sender, EventArgs e)
            {
                bool value = false;
                if (guestItem is ToolStripMenuItem ttmi)
                {
                    value = ttmi.Checked;
                }
                else if (guestItem is ToolStripButton tsb)
                {
                    value = tsb.Checked;
                }
                this.State = value ? NSCellStateValue.On : NSCellStateValue.Off;
            }
            private void ItemVisibleChanged(object sender, EventArgs e)
            {
                bool value = false;
                if (guestItem is ToolStripMenuItem ttmi)
                {
                    value = (bool)visibleField.GetValue(ttmi);
                }
                else if (guestItem is ToolStripButton tsb)
                {
                    value = tsb.Visible;
                }
                Hidden = (!value);
            }
            private void ItemEnabledChanged(object sender, EventArgs e)
            {
                bool value = false;
                if (guestItem is ToolStripMenuItem ttmi)
                {
                    value = GetEnabled(ttmi, form, Tags);
                }
                else if (guestItem is ToolStripButton tsb)
                {
                    value = GetEnabled(tsb, form, Tags);
                }
                Enabled = value;
            }
            private void ItemTextChanged(object sender, EventArgs e)
            {
                if (guestItem is ToolStripMenuItem ttmi)
                {
                    UpdateTitle(ttmi.Text);
                }
                else if (guestItem is ToolStripButton tsb)
                {
                    UpdateTitle(tsb.Text);
                }
            }

            /// <summary>
            /// A disabled item is always off. An enabled item is on when it has children, or when
            /// its form (falling back to the active form, then the main form) is visible or no form
            /// is found; on a hidden form it is on only with global=true. Example: an enabled leaf
            /// item on a hidden form with no global tag gives false.
            /// </summary>
            private bool GetEnabled(ToolStripButton guestItem, Form form, StringDictionary tag)
            {
                form = (form ??Form.ActiveForm ?? UIUtils.FindMainForm());

                if (guestItem.Enabled)
                {
                    if (guestItem.HasDropDownItems || (form?.Visible ?? true))
                    {
                        return true;
                    }
                    else
                    {
                        return tag["global"] == "true";
                    }
                }
                return false;
            }
            /// <summary>
            /// Same rule as the button overload above.
            /// </summary>
            private bool GetEnabled(ToolStripMenuItem guestItem, Form form, StringDictionary tag)
            {
                form = (form ?? Form.ActiveForm ?? UIUtils.FindMainForm());

                if (guestItem.Enabled)
                {
                    if (guestItem.HasDropDownItems || (form?.Visible ?? true))
                    {
                        return true;
                    }
                    else
                    {
                        return tag["global"] == "true";
                    }
                }
                return false;
            }

            /// <summary>
            /// Fills a new image of the given size with the color's swatch; the drawing happens
            /// between LockFocus and UnlockFocus.
            /// </summary>
            private static NSImage NewSwatch(NSColor color, CGSize size)
            {
                NSImage image = new NSImage(size);
                image.LockFocus();
                color.DrawSwatchInRect(new CGRect(0, 0, size.Width, size.Height));
                image.UnlockFocus();
                return image;
            }
            /// <summary>
            /// Keys that cannot be expressed as an AppKit key equivalent leave the item without a
            /// shortcut.
            /// </summary>
            private void SetShortcut(Keys keys)
            {
                if (keys.ToKeyEquivalentAndModifiers(out string equivalentKey, out NSEventModifierMask mask))
                {
                    this.KeyEquivalent = equivalentKey;
                    this.KeyEquivalentModifierMask = mask;
                }
            }
            /// <summary>
            /// Here a colon is always appended, so a hardSel of foo becomes foo:. The nil target
            /// sends the action along the responder chain.
            /// </summary>
            private void SetAction(string sel)
            {
                if (!string.IsNullOrEmpty(sel))
                {
                    Action = new Selector(sel + ":");
                    Target = null;
                }
            }
            /// <summary>
            /// For an item with a submenu, only the submenu title changes.
            /// </summary>
            private void UpdateTitle(string text)
            {
                text = (text ?? string.Empty).RemoveMnemonic();
                if (HasSubmenu)
                {
                    Submenu.Title = text;
                }
                else
                {
                    Title = text;
                }
            }
        }

        /// <summary>
        /// WinForms message filter that rebuilds the menu when a form is activated or when the
        /// LWin, Menu or ControlKey key goes down. Every path returns false, so no message is
        /// consumed.
        /// </summary>
        protected class ActivateSniffer : IMessageFilter
        {
            private MenuManager menuManager;
            public ActivateSniffer(MenuManager mm)
            {
                menuManager = mm;
            }

            public bool PreFilterMessage(ref Message m)
            {                
                // A WM_ACTIVATE with wParam 1 is an activation; activations of a BorderlessForm
                // are skipped here.
                if (m.Msg == (int)Native.Msgs.WM_ACTIVATE && m.WParam == new IntPtr(1))
                {
                    var form = Control.FromHandle(m.HWnd)?.FindForm();
                    if (form is BorderlessForm)
                    {
                        return false;
                    }
                    return InvokeMenuUpdate(form);
                }
                else if (m.Msg == (int)Native.Msgs.WM_KEYDOWN)
                {
                    Keys key = ((Keys)m.WParam.ToInt32()).Code();
                    if (key == Keys.LWin || key == Keys.Menu || key == Keys.ControlKey)
                    {
                        var form = Control.FromHandle(m.HWnd)?.FindForm();
                        return InvokeMenuUpdate(form);
                    }
                }

                return false;
            }

            private bool InvokeMenuUpdate(Form form)
            {
                if (form == null)
                {
                    return false;
                }
                // A BorderlessForm builds its own update through UpdateMenu. Any other form gets
                // an update without buttons, which yields the shared menus including Edit.
                if (form is BorderlessForm frm)
                {
                    frm.UpdateMenu(false);
                }
                else
                {
                    menuManager.OnMenuUpdate(this, new MenuUpdateEventArgs() { ToolStripButtons = new ToolStripButton[0], Form = form });
                }
                return false;
            }
        }

        /// <summary>
        /// Selectors for recognising a WinForms-hosted native control and for asking its container
        /// to run an editing command.
        /// </summary>
        internal static readonly Selector swfControlHandleSel = new Selector("swfControlHandle");
        internal static readonly Selector embeddedControlDoCommandBySelectorSel = new Selector("embeddedControl:doCommandBySelector:");

        internal static bool IsSwfResponder(NSResponder responder)
        {
            return responder.RespondsToSelector(swfControlHandleSel);
        }
        /// <summary>
        /// Finds the WinForms control that owns the responder's handle and asks its native object
        /// to perform the command. Without such a control the container is null and the result is
        /// false.
        /// </summary>
        internal static bool SwfContainerDoCommandBySelector(NSResponder target, Selector command)
        {
            var c = Control.FromChildHandle(target.Handle);
            return SwfContainerDoCommandBySelector(ObjCRuntime.Runtime.GetNSObject(c != null ? c.Handle : IntPtr.Zero) as NSResponder, target, command);
        }
        internal static bool SwfContainerDoCommandBySelector(NSResponder container, NSResponder target, Selector command)
        {
            // Sends embeddedControl:doCommandBySelector: through objc_msgSend only when the
            // container implements it, and returns the container's answer.
            return (container != null && container.RespondsToSelector(embeddedControlDoCommandBySelectorSel) && LibObjc.bool_objc_msgSend_IntPtr_IntPtr(container.Handle, embeddedControlDoCommandBySelectorSel.Handle, target.Handle, command.Handle));
        }

        /// <summary>
        /// Replaces the application menu with a bare bar holding one menu with Quit on Command+Q.
        /// Quit terminates through AppKit while the app is running, and otherwise ends the process
        /// with exit(0).
        /// </summary>
        public static void CreateThemeEditorMenu()
        {
            NSMenu mainMenu = new NSMenu("");
            NSMenuItem appMenuItem = new NSMenuItem("");
            NSMenu appMenu = new NSMenu("Theme Editor");
            NSMenuItem quitTitle = new NSMenuItem("Quit Theme Editor")
            {
                KeyEquivalent = "q"
            };

            quitTitle.Activated += delegate
                {
                    NSApplication app = NSApplication.SharedApplication;
                    if (app.Running)
                    {
                        app.Terminate(NSApplication.SharedApplication);
                    }
                    else
                    {
                        LibC.exit(0);
                    }
                };

            appMenu.AddItem(quitTitle);
            mainMenu.AddItem(appMenuItem);
            mainMenu.SetSubmenu(appMenu, appMenuItem);
            NSApplication.SharedApplication.Menu = mainMenu;
        }
        #endregion
    }
}
