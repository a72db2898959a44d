/*
 * Converts WinForms tool strip menus into AppKit menus. RecreateMenuBarForMac walks a
 * ToolStripItemCollection and calls one of two RecreateMenuItem overloads for each entry; these
 * wrap the item in a MonoMenuItem, give any submenu a MonoMenuDelegate and recurse into the
 * children. A depth budget passed by reference limits the recursion, and submenus left empty are
 * filled by MonoMenuDelegate.MenuWillOpen when they open. Along the way the File menu gets the
 * new-item button at its top, and the first Help menu is set aside so InjectSharedMenus can append
 * it last.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AppKit;
using ObjCRuntime;
using MailClient.Common.UI;
using MailClient.Common.UI.Forms;
using MailClient.UI.Forms;
using ControlToolStripButton = MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton;

namespace MailClient
{
    public partial class MenuManager
    {
        #region get Menu item for Mac

        /// <summary>
        /// Returns the new item, or a separator when item is null, and appends it to menuBase when
        /// one is given. Children are converted only while maxLevels is above zero. Example: with
        /// maxLevels 1, RecreateMenuBarForMac lowers it to 0 and gives each child a budget of 0, so
        /// the children appear but their own submenus stay empty until they are opened.
        /// </summary>
        public NSMenuItem RecreateMenuItem(ToolStripMenuItem item, NSMenu menuBase, MenuUpdateEventArgs e, ref int maxLevels)
        {
            NSMenuItem macItem = null;
            
            if (item != null)
            {
                macItem = new MonoMenuItem(item, e);
                if (item.HasDropDownItems)
                {
                    NSMenu sub = new NSMenu(macItem.Title);
                    sub.Delegate = new MonoMenuDelegate(this, item);
                    sub.AutoEnablesItems = false;
                    macItem.Submenu = sub;
                    if (maxLevels > 0)
                    {
                        // DropDownOpening is raised first, so handlers that fill or update the
                        // drop-down run before its items are copied.
                        item.Raise("DropDownOpening", EventArgs.Empty);
                        RecreateMenuBarForMac(item.DropDownItems, sub, e, ref maxLevels);
                    }
                }
            }
            else
            {
                macItem = NSMenuItem.SeparatorItem;
            }
            
            if (menuBase != null)
            {
                menuBase.AddItem(macItem);
            }

            // A disabled item is disabled again on a later pass of the main thread. The handle
            // check skips this when the native item has been released by then.
            if (!macItem.Enabled)
            {
                NSApplication.SharedApplication.BeginInvokeOnMainThread(() =>
                {
                    if (macItem.Handle != NativeHandle.Zero)
                    {
                        macItem.Enabled = false;
                    }
                });
            }

            return macItem;

        }

        /// <summary>
        /// Button variant: menuBase must not be null, and a null item adds a separator. This
        /// overload recurses without checking maxLevels; the decrement in RecreateMenuBarForMac
        /// still stops the recursion.
        /// </summary>
        public void RecreateMenuItem(ControlToolStripButton item, NSMenu menuBase, MenuUpdateEventArgs e, ref int maxLevels)
        {
            if (item != null)
            {
                NSMenuItem macItem = new MonoMenuItem(item, e);
                menuBase.AddItem(macItem);
                if (item.HasDropDownItems)
                {
                    NSMenu sub = new NSMenu(macItem.Title);
                    sub.Delegate = new MonoMenuDelegate(this, item);
                    macItem.Submenu = sub;
                    RecreateMenuBarForMac(item.DropDownItems, sub, e, ref maxLevels);
                }
            }
            else
            {
                menuBase.AddItem(NSMenuItem.SeparatorItem);
            }
        }

        public void RecreateMenuBarForMac(ToolStripItemCollection items, NSMenu menuBase, MenuUpdateEventArgs e, ref int maxLevels)
        {
            // The shared counter drops by one for each level entered, and a budget that falls
            // below zero skips the whole collection.
            if (--maxLevels >= 0)
            {
                int index = 0; // add file new
                foreach (ToolStripItem item in items)
                {
                    ToolStripItem ownerItem = item.OwnerItem;
                    // Each sibling starts from the same remaining budget, so one deep item does
                    // not use up the depth of the next.
                    int doNotBotherWithNestingAnyMore = maxLevels;
                    // The new-item button goes in only before the first item of a File menu, and
                    // it gets a fresh full budget of its own.
                    if (index++ == 0 && IsFileMenuItem(ownerItem) && fileNewButton != null)
                    {
                        doNotBotherWithNestingAnyMore = DefaultMaxLevels;
                        RecreateMenuItem(fileNewButton, menuBase, e, ref doNotBotherWithNestingAnyMore);
                    }

                    doNotBotherWithNestingAnyMore = maxLevels;
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    NSMenuItem macItem = RecreateMenuItem(menuItem, menuBase, e, ref doNotBotherWithNestingAnyMore);
                    // The first Help menu that has children is remembered and taken out of this
                    // menu; InjectSharedMenus appends it after the Window menu. While helpMenuItem
                    // is set, any later Help menus stay where they are.
                    if (menuItem != null && menuItem.Name.Contains("Help") && menuItem.DropDownItems.Count > 0 && helpMenuItem == null)
                    {
                        helpMenuItem = macItem;
                        menuBase.RemoveItem(macItem);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the data-files and profiles items from the main form on each call. When no main
        /// form is open, it only removes them.
        /// </summary>
        internal void InjectOrRemoveDataFilesMenuItem()
        {
            var form = Application.OpenForms.OfType<formMain>().FirstOrDefault();
            if (form != null)
            {
                DisposeMenuItem(ref dataFilesItem);
                DisposeMenuItem(ref profilesItem);
                // A budget of 0 creates the two submenus empty; their MonoMenuDelegate fills them
                // when they open.
                int maxLevels = 0;
                dataFilesItem = RecreateMenuItem(form.menuItem_DataAccounts, null, new MenuUpdateEventArgs(), ref maxLevels);
                profilesItem = RecreateMenuItem(form.menuItem_Profiles, null, new MenuUpdateEventArgs(), ref maxLevels);
                profilesItem.Hidden = !(form.menuItem_Profiles.HasDropDownItems && form.menuItem_Profiles.DropDownItems.Count > 0);

                var submenu = AppMenuItem?.Submenu;
                if (submenu != null)
                {
                    // The insert positions are capped at 5 and 6. Example: the basic App menu has
                    // 5 entries, giving min(5, 4) = 4 and then min(6, 5) = 5, so both items land
                    // just above Quit. The 14-entry full layout puts them at 5 and 6, right after
                    // Preferences.
                    int pos = (int)submenu.Count;
                    AddMenuItem(AppMenuItem?.Submenu, dataFilesItem, Math.Min(5, pos++ - 1));
                    AddMenuItem(AppMenuItem?.Submenu, profilesItem, Math.Min(6, pos++ - 1));
                }
            }
            else
            {
                DisposeMenuItem(ref dataFilesItem);
                DisposeMenuItem(ref profilesItem);
            }
        }

        #endregion
    }
}
