/*
 * Builds the Edit menu for the macOS menu bar: undo and redo, a separator, then cut, copy, paste
 * and select all, each filled from the class resources under its Name. RecreateMenuItem mirrors
 * the tool strip tree into an NSMenuItem. The EditMenuItem property caches the result, and
 * InjectSharedMenus adds it only when the current form calls for it. DisposeItems skips it, so it
 * survives menu-bar rebuilds.
 */
using System.ComponentModel;
using System.Windows.Forms;
using AppKit;
using CoreGraphics;
using Foundation;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Forms;

namespace MailClient
{
    public partial class MenuManager
    {
        private NSMenuItem CreateEditMenuItem(ComponentResourceManager resources, NSMenu menu = null)
        {
            this.menuItem_Edit = new ToolStripMenuItemEx();
            // 
            // menuItem_Edit
            // 
            menuItem_Edit.Name = "menuItem_Edit";
            resources.ApplyResources(this.menuItem_Edit, this.menuItem_Edit.Name);

            this.menuItem_Edit_Undo = new ToolStripMenuItemEx();
            // 
            // menuItem_Edit_Undo
            // 
            this.menuItem_Edit_Undo.Name = "menuItem_Edit_Undo";
            resources.ApplyResources(this.menuItem_Edit_Undo, this.menuItem_Edit_Undo.Name);

            this.menuItem_Edit_Redo = new ToolStripMenuItemEx();
            // 
            // menuItem_Edit_Redo
            // 
            this.menuItem_Edit_Redo.Name = "menuItem_Edit_Redo";
            resources.ApplyResources(this.menuItem_Edit_Redo, this.menuItem_Edit_Redo.Name);

            this.menuItem_Edit_Cut = new ToolStripMenuItemEx();
            // 
            // menuItem_Edit_Cut
            // 
            this.menuItem_Edit_Cut.Name = "menuItem_Edit_Cut";
            resources.ApplyResources(this.menuItem_Edit_Cut, this.menuItem_Edit_Cut.Name);
            this.menuItem_Edit_Copy = new ToolStripMenuItemEx();
            // 
            // menuItem_Edit_Copy
            // 
            this.menuItem_Edit_Copy.Name = "menuItem_Edit_Copy";
            resources.ApplyResources(this.menuItem_Edit_Copy, this.menuItem_Edit_Copy.Name);

            this.menuItem_Edit_Paste = new ToolStripMenuItemEx();
            // 
            // menuItem_Edit_Paste
            // 
            this.menuItem_Edit_Paste.Name = "menuItem_Edit_Paste";
            resources.ApplyResources(this.menuItem_Edit_Paste, this.menuItem_Edit_Paste.Name);

            this.menuItem_Edit_SelectAll = new ToolStripMenuItemEx();
            // 
            // menuItem_Edit_SelectAll
            // 
            this.menuItem_Edit_SelectAll.Name = "menuItem_Edit_SelectAll";
            resources.ApplyResources(this.menuItem_Edit_SelectAll, this.menuItem_Edit_SelectAll.Name);
            // No Click handlers are attached here. MonoMenuItem.ItemActivated routes these items
            // by selector, taken from a sel tag or from a Command key event, to the first
            // responder before it falls back to PerformClick.
            menuItem_Edit.DropDownItems.AddRange(new ToolStripItem[] {
                menuItem_Edit_Undo,
                menuItem_Edit_Redo,
                new ToolStripSeparator(),
                menuItem_Edit_Cut,
                menuItem_Edit_Copy,
                menuItem_Edit_Paste,
                menuItem_Edit_SelectAll,
            });

            // AutoEnablesItems lets AppKit validate these items. When a modal window freezes the
            // menus, DisableAll still keeps the direct children of this menu enabled.
            var maxLevels = DefaultMaxLevels;
            NSMenuItem item = RecreateMenuItem(menuItem_Edit, menu, new MenuUpdateEventArgs(), ref maxLevels);
            item.Submenu.AutoEnablesItems = true;
            return item;
        }
    }
}
