/*
 * Builds the Window menu for the macOS menu bar. It creates the tool strip items, fills each one
 * from the class resources by its Name, and wires the show-main-window click. It then mirrors the
 * whole drop-down into an AppKit NSMenuItem through RecreateMenuItem. The WindowMenuItem property
 * calls this once and registers the resulting submenu as the application's Windows menu.
 * MonoMenuDelegate.MenuWillOpen later copies one of the two unattached enter and exit items' texts
 * onto the fullscreen toggle.
 */
using AppKit;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Forms;
using MailClient.UI;
using MailClient.UI.Forms;
using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient
{
    public partial class MenuManager
    {
        private NSMenuItem CreateWindowMenuItem(ComponentResourceManager resources, NSMenu menu = null)
        {
            this.menuItem_Window = new ToolStripMenuItemEx();
            // 
            // menuItem_Window
            // 
            menuItem_Window.Name = "menuItem_Window";
            // ApplyResources looks up the localized properties stored under the item's Name, so
            // the Name must be set before this call and must match a resource key.
            resources.ApplyResources(this.menuItem_Window, this.menuItem_Window.Name);

            this.menuItem_Window_Minimize = new ToolStripMenuItemEx();
            // 
            // menuItem_Window_Minimize
            // 
            this.menuItem_Window_Minimize.Name = "menuItem_Window_Minimize";
            resources.ApplyResources(this.menuItem_Window_Minimize, this.menuItem_Window_Minimize.Name);
            this.menuItem_Window_Zoom = new ToolStripMenuItemEx();
            // 
            // menuItem_Window_Zoom
            // 
            this.menuItem_Window_Zoom.Name = "menuItem_Window_Zoom";
            resources.ApplyResources(this.menuItem_Window_Zoom, this.menuItem_Window_Zoom.Name);
            this.menuItem_Window_BringAllToFront = new ToolStripMenuItemEx();
            // 
            // menuItem_Window_BringAllToFront
            // 
            this.menuItem_Window_BringAllToFront.Name = "menuItem_Window_BringAllToFront";
            resources.ApplyResources(this.menuItem_Window_BringAllToFront, this.menuItem_Window_BringAllToFront.Name);

            // Only the toggle goes into the drop-down. The enter and exit items are kept as fields
            // only so their localized texts can be copied onto the toggle when the menu opens,
            // depending on whether the app is in full screen.
            this.menuItem_Window_ToggleFullscreen = new ToolStripMenuItemEx();
            this.menuItem_Window_EnterFullscreen = new ToolStripMenuItemEx();
            this.menuItem_Window_ExitFullscreen = new ToolStripMenuItemEx();
            // 
            // menuItem_Window_ToggleFullscreen, menuItem_Window_EnterFullscreen, menuItem_Window_ExitFullscreen
            // 
            this.menuItem_Window_ToggleFullscreen.Name = "menuItem_Window_ToggleFullscreen";
            resources.ApplyResources(this.menuItem_Window_ToggleFullscreen, this.menuItem_Window_ToggleFullscreen.Name);
            this.menuItem_Window_EnterFullscreen.Name = "menuItem_Window_EnterFullscreen";
            resources.ApplyResources(this.menuItem_Window_EnterFullscreen, this.menuItem_Window_EnterFullscreen.Name);
            this.menuItem_Window_ExitFullscreen.Name = "menuItem_Window_ExitFullscreen";
            resources.ApplyResources(this.menuItem_Window_ExitFullscreen, this.menuItem_Window_ExitFullscreen.Name);

            this.menuItem_Window_ShowMainWindow = new ToolStripMenuItemEx();
            this.menuItem_Window_ShowMainWindow.Name = "menuItem_Window_ShowMainWindow";
            resources.ApplyResources(this.menuItem_Window_ShowMainWindow, this.menuItem_Window_ShowMainWindow.Name);
            this.menuItem_Window_ShowMainWindow.Click += (t, e) =>
            {
                // Clicks that arrive before the program has finished initializing are ignored.
                if (Program.Initialized)
                {
                    this.ShowMainWindow();
                }
            };

            menuItem_Window.DropDownItems.AddRange(new ToolStripItem[]
            {
                menuItem_Window_Minimize,
                menuItem_Window_Zoom,
                menuItem_Window_BringAllToFront,
                menuItem_Window_ToggleFullscreen,
                menuItem_Window_ShowMainWindow
            });

            // A full depth budget converts the whole drop-down now. With AutoEnablesItems on,
            // AppKit validates these items itself, unless DisableAllIfModal turns it off while a
            // modal window is up.
            var maxLevels = DefaultMaxLevels;
            NSMenuItem item = RecreateMenuItem(menuItem_Window, menu, new MenuUpdateEventArgs(), ref maxLevels);
            item.Submenu.AutoEnablesItems = true;
            return item;
        }
    }
}
