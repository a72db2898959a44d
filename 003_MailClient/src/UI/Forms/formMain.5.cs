/*
 * Hosts the main window's toolbar editing, theming, background painting and view switching.
 * ActivateFolders expands the left sidebar box for an item type and can restore the last folder or
 * chat contact. It then reaches ActivateView, directly or through RefreshActiveViewByFolder.
 * ActivateView creates each view control the first time it is used, moves event handlers from the
 * old view to the new one, applies toolbar and menu configurations, and shows the view's panel.
 * For painting, AssignControlEvents attaches ctrl_Paint to nested panels, which draw their part of
 * one gradient laid out over panelMain so the backgrounds join without seams.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;

using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.Controls;
using static MailClient.Extensions;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Settings.Client;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Mail;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.Mail;
using MailClient.UI.Controls.Note;
using MailClient.UI.Controls.RightSpine;
using MailClient.UI.Controls.Contact;
using MailClient.UI.Mail;
using MailClient.UI.Themes;
using MailClient.UI.UndoManager.UndoActions;
using MailClient.UI.UndoManager;
using MailClient.Settings;
using MailClient.UI.Controls.MainViewControls;
using System.Threading.Tasks.Sources;
using MailClient.QuickActions;
using MailClient.Accounts;
using System.Windows.Interop;
using System.Collections.Concurrent;
using MailClient.Common.UI.Controls.ControlToolStrip;
using ControlPanelSwitcher = MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.Utils;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;

namespace MailClient.UI.Forms
{
	[AppContextFormAttribute]
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
    {
        /// <summary>
        /// Opens the icon-only toolbar editor for the loader of the active item type. When the
        /// owner is another window, the mail loader is used instead and reloaded first. If no
        /// loader matches, no dialog is shown.
        /// </summary>
        public void EditToolbar(System.Windows.Forms.IWin32Window owner)
        {
            var loader = GetToolStripLoader();

            if (owner != this)
            {
                loader = toolStripItemsLoader_Mail;
                loader.Load();
            }

            if (loader == null)
            {
                return;
            }

            using var form = new FormEditToolStripItemsWithIconsOnly(new[] { loader }) { UseGroups = false };
            form.ShowDialog(owner);
        }

        /// <summary>
        /// Maps activatedItemType to its loader field. A type with no case here returns null, so
        /// callers must check the result, as EditToolbar and ActivateView do.
        /// </summary>
        private ToolStripItemsLoader GetToolStripLoader()
        {
            ToolStripItemsLoader loader = null;

            switch (activatedItemType)
            {
                case DisplayItemType.Mail:
                    loader = toolStripItemsLoader_Mail;
                    break;
                case DisplayItemType.Event:
                    loader = toolStripItemsLoader_Event;
                    break;
                case DisplayItemType.Task:
                    loader = toolStripItemsLoader_Task;
                    break;
                case DisplayItemType.Contact:
                    loader = toolStripItemsLoader_Contact;
                    break;
                case DisplayItemType.Note:
                    loader = toolStripItemsLoader_Note;
                    break;
                case DisplayItemType.IndexedAttachment:
                    loader = toolStripItemsLoader_Attachments;
                    break;
                case DisplayItemType.Chat:
                    loader = toolStripItemsLoader_Chat;
                    break;
            }

            return loader;
        }

        /// <summary>
        /// Calls the base theme first; the assignments below then override the colours it set on
        /// the toolbar buttons and the header.
        /// </summary>
        protected override void setTheme(IColorTheme theme)
        {
            base.setTheme(theme);

            stripButton_Offline.ForeColor = stripButton_Offline.HoverForeColor = stripButton_Offline.PressedForeColor = System.Drawing.Color.FromArgb((int)214, (int)28, (int)19);
            stripButton_Offline.ImageInvertBehavior = Common.UI.Controls.ControlToolStrip.ImageInvertBehavior.NormalImage_PressedImage_DisabledImage;
            DrawHorizontalLine = ThemeManager.Instance.GetActiveTheme(this).ShowMainFormHorizontalTopLine;



            // The icon cache is cleared and the "unread" image is removed before it is added
            // again. The icon is rebuilt at 16x16 scaled for this form's DPI, so the registered
            // image matches the new theme and scale.
            CommonOperations.ClearIconCache();
            InternetProtocol.ImageProtocol.RemoveImageIfExists("unread");
            var unreadIcon = CommonOperations.GetMailIcon(
                this,
                MailFlags.Unread,
                ScaleUtils.Scale(this, new Size(16, 16))
            );
            InternetProtocol.ImageProtocol.AddImage("unread", unreadIcon);

            //ControlToolStrip
            this.InactiveHeaderColor = theme.MainFormHeader;
            this.ActiveHeaderColor = theme.MainFormHeaderActive;
            // BackColor is the reference colour for the header comparison below, so it is set
            // before that comparison runs.
            this.BackColor = CommonPaintUtils.EnsureOpaqueOnWindows(theme.MainFormBackgroundStart);

            //On WINDOWS, different two colors with alpha are visually covered by one color. ARE PROCESSED BY TWO HDC
            //On MAC, they are alpha-blended to create a single color.
            //In theory, we can have toolstrip with custom alpha that result in the same color => that is bad for focus detection, so we need to have different colors here

            headerColorMismatch = (this.InactiveHeaderColor.A > 0 && !this.InactiveHeaderColor.ARGBEquals(this.BackColor))
                                                    ||
                                  (this.ActiveHeaderColor.A > 0 && !this.ActiveHeaderColor.ARGBEquals(this.BackColor));

            // headerColorMismatch is true when either header colour has visible alpha and differs
            // in ARGB from BackColor. For example, an inactive header with alpha 0 and an active
            // header equal to BackColor give false, and the caption strip keeps its current
            // colour.
            if (this.CaptionToolStrip != null && headerColorMismatch) //I TEST THAT WE HAVE DIFFERENT COLORS. so if transparent is used, we dont need to call settoolstripbackcolor
            {
                // The active header colour is used only while the form holds focus and that colour
                // is not fully transparent; otherwise the inactive colour is used.
                this.CaptionToolStrip.BackColor = this.ContainsFocus && this.ActiveHeaderColor.A > 0 ? this.ActiveHeaderColor : this.InactiveHeaderColor;
            }

            stripButton_Operations.ForeColor = stripButton_Operations.HoverForeColor = stripButton_Operations.PressedForeColor = System.Drawing.Color.FromArgb((int)207, (int)2, (int)27);

            // Invalidating the children makes every hooked ctrl_Paint redraw its gradient slice
            // with the new theme colours.
            this.Invalidate(invalidateChildren: true);
        }

        /// <summary>
        /// Walks up from the control to check whether it is, or sits inside, a ControlSidebarBox.
        /// Such controls are skipped. Every other control gets the main-form theming.
        /// </summary>
        protected override void setThemeForControl(Control control, IColorTheme theme)
        {
            var parent = control;
            while (!(parent is ControlSidebarBox) && parent != null)
            {
                parent = parent.Parent;
            }

            if (!(parent is ControlSidebarBox))
            {
                ThemeSetter.SetThemeForControlOnMainForm(control, theme);
            }
        }

        /// <summary>
        /// Empty override: no per-control touch setup runs here, and the base implementation is not
        /// called.
        /// </summary>
        protected override void setTouchForControl(Control control)
        {
        }

        /// <summary>
        /// Only Panels and UserControls get the shared background painter. The listed types, and
        /// everything beneath them, are left to paint themselves. ControlAdded and ControlRemoved
        /// are hooked so children added later are covered too. controlPanelSwitcher1 gets only its
        /// own Paint handler, and its children are not descended into here.
        /// </summary>
        private void AssignControlEvents(Control ctrl)
        {
            if (ctrl is Panel || ctrl is UserControl)
            {
                if (!(ctrl is ControlToolbar) && !(ctrl is BorderPanel) && !(ctrl is ControlWaiting) && !(ctrl is ControlInformationBar) && !(ctrl is controlCalendar) && !(ctrl is ControlToolStripButton) && !(ctrl is ControlNoteDetail))
                {
                    ctrl.Paint += ctrl_Paint;
                    if (ctrl != this.controlPanelSwitcher1)
                    {
                        ctrl.ControlAdded += ctrl_ControlAdded;
                        ctrl.ControlRemoved += ctrl_ControlRemoved;
                        foreach (Control c in ctrl.Controls)
                        {
                            AssignControlEvents(c);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the handlers from the whole subtree without checking the control's type.
        /// Removing a delegate that was never attached does nothing, so this also works for types
        /// AssignControlEvents skipped.
        /// </summary>
        private void RemoveControlEvents(Control ctrl)
        {
            ctrl.Paint -= ctrl_Paint;
            ctrl.ControlAdded -= ctrl_ControlAdded;
            ctrl.ControlRemoved -= ctrl_ControlRemoved;
            foreach (Control c in ctrl.Controls)
            {
                RemoveControlEvents(c);
            }
        }

        /// <summary>
        /// Keeps the subscriptions in step with the control tree. A removed subtree is unhooked so
        /// it no longer paints through this form.
        /// </summary>
        private void ctrl_ControlRemoved(object sender, ControlEventArgs e)
        {
            RemoveControlEvents(e.Control.EnsureNotNull());
        }

        private void ctrl_ControlAdded(object sender, ControlEventArgs e)
        {
            AssignControlEvents(e.Control.EnsureNotNull());
        }

        /// <summary>
        /// The gradient is defined in panelMain's space, from (0,0) to panelMain's size. The origin
        /// is shifted so a control at absolutePos paints only its own slice. Example: a control at
        /// absolute (300,80) with panelMain at (0,40) gives an offset of (-300,-40). The control's
        /// top row therefore takes the gradient colour found 40 px below panelMain's top.
        /// </summary>
        private void DrawBackgroundGradient(Graphics g, Point absolutePos, Rectangle clipRectangle, Color startClr, Color endClr)
        {
            int nXOrig = -absolutePos.X + panelMain.Left;
            int nYOrig = -absolutePos.Y + panelMain.Top;

			WinApi.TRIVERTEX[] arrayOfTriverteces = new WinApi.TRIVERTEX[2];
            Color c1 = startClr;
            Color c2 = endClr;

            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);

            // TRIVERTEX channels are 16-bit, so each 8-bit value is shifted left by 8; for
            // example, red 255 becomes 0xFF00. The macOS branch shifts right by 8 to get the
            // original value back.
            arrayOfTriverteces[0] = new WinApi.TRIVERTEX(0, 0, (ushort)(c1.R << 8), (ushort)(c1.G << 8),
                (ushort)(c1.B << 8), 0x0000);
            arrayOfTriverteces[1] = new WinApi.TRIVERTEX(panelMain.Width, panelMain.Height,
               (ushort)(c2.R << 8), (ushort)(c2.G << 8), (ushort)(c2.B << 8), 0x0000);

            var gradientRect = new WinApi.GRADIENT_RECT[1];
            // Indices 0 and 1 select the two vertices above as the upper-left and lower-right
            // corners of the filled rectangle.
            gradientRect[0] = new WinApi.GRADIENT_RECT(0, 1);

            // On macOS the same vertical fill is drawn through Graphics with a linear gradient
            // brush instead of the Win32 calls. Clipping is left to the Graphics object, and the
            // translation is undone after the fill.
            if (OperatingSystem.IsMacOS())
            {
                foreach (WinApi.GRADIENT_RECT gradientRectangle in gradientRect)
                {
                    // draw it on XOrigin, YOrigin position
                    g.TranslateTransform(nXOrig, nYOrig);
                    var v1 = arrayOfTriverteces[gradientRectangle.UpperLeft];
                    var v2 = arrayOfTriverteces[gradientRectangle.LowerRight];
                    var rect = new Rectangle(v1.x, v1.y, v2.x - v1.x, v2.y - v1.y);
                    using (var brush = CommonPaintUtils.CreateLinearGradientBrush(rect, Color.FromArgb(v1.Red >> 8, v1.Green >> 8, v1.Blue >> 8), Color.FromArgb(v2.Red >> 8, v2.Green >> 8, v2.Blue >> 8), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    g.TranslateTransform(-nXOrig, -nYOrig);
                }
                return;
            }
			else
            {
                // Get DC
                IntPtr nhdc = g.GetHdc();

                // The raw DC is clipped to the invalidated rectangle so that GradientFill, which
                // covers all of panelMain's area, only touches the region being repainted.
                WinApi.Win32.IntersectClipRect(nhdc, clipRectangle.Left, clipRectangle.Top, clipRectangle.Right, clipRectangle.Bottom);

                // Offset the context (like a scrollbar)
                WinApi.POINT pt;
                // Moving the viewport origin lets the vertices stay in panelMain coordinates. The
                // second OffsetViewportOrgEx call below restores the origin, and SelectClipRgn
                // clears the clip before the DC is returned to Graphics.
                WinApi.Win32.OffsetViewportOrgEx(nhdc, nXOrig, nYOrig, out pt);

                // Here is the magic: the gradient fill function
                WinApi.Win32.GradientFill(nhdc, arrayOfTriverteces, (uint)arrayOfTriverteces.Length,
                     gradientRect, (uint)gradientRect.Length, /*GRADIENT_FILL_RECT_V*/ 0x00000001);

                // Restore Viewport
                WinApi.Win32.OffsetViewportOrgEx(nhdc, -nXOrig, -nYOrig, out pt);

                // The clip region added above is removed before ReleaseHdc, so the Graphics object
                // continues without the extra clip.
                WinApi.Win32.SelectClipRgn(nhdc, IntPtr.Zero);

                // Release DC
                g.ReleaseHdc(nhdc);
            }
        }

        /// <summary>
        /// Shared Paint handler for hooked panels. It finds the control's position relative to the
        /// form and checks whether it lies inside either spine. It then paints the sidebar
        /// gradient, the main-form gradient or nothing.
        /// </summary>
        private void ctrl_Paint(object sender, PaintEventArgs e)
        {
            Control ctrl = (Control)sender;

            bool boxFound = false;
            bool leftSpineFound = false;
            bool rightTwoSplitterFound = false; //pozor, jde o objekt ControlTwoSplitter, ktery je i v layoutu v elementu centrRight, ale v inicializaci neni
            // Location is relative to the immediate parent, so each ancestor's Location is added,
            // stopping at the Form. Example: a control at (5,10) inside a panel at (200,40) on the
            // form ends at (205,50).
            var absPos = ctrl.Location;
            Control parent = ctrl.Parent;
            while (!(parent is Form) && parent != null)
            {
                absPos.Offset(parent.Location.X, parent.Location.Y);
                if (parent == rightSpine)
                {
                    boxFound = true;
                }
                if (parent == leftSpine1)
                {
                    leftSpineFound = true;
                }
                parent = parent.Parent;
            }

            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);


            bool normalTransparent = false;
            // When the right spine shows a thread box, controls inside that spine get no
            // background from this handler.
            if (boxFound && rightSpine.ExpandedBox is ControlSidebarBoxThread)
            {
               normalTransparent = false; //vyhrada pro kliky to ma mit
            }
            else if ((ctrl == leftSpine1 || ctrl == rightSpine) || boxFound || leftSpineFound)
            {
                // Scrollbars inside the spines are not painted here.
                if (!(ctrl is MailClient.Common.UI.Controls.ControlScrollbar.ControlScrollBar))
                {
                    // The sidebar gradient is drawn when at least one of its two colours is
                    // visible. When both are transparent, the main-form gradient is painted
                    // instead so the spine blends with its surroundings.
                    if (!theme.SidebarMaximizedBackgroundStart.IsTransparent() || !theme.SidebarMaximizedBackgroundEnd.IsTransparent())
                    {
                        DrawBackgroundGradient(e.Graphics, absPos, e.ClipRectangle, theme.SidebarMaximizedBackgroundStart, theme.SidebarMaximizedBackgroundEnd);
                    }
                    else
                    {
                        normalTransparent = true;
                    }
                }
            }
            else if (!rightTwoSplitterFound)
            {
                //background fills tooltips with ampersand (&) issue;insert+paste
                if (ctrl is ControlLetterSelector && (!theme.ContactsSelectorBackground.IsTransparent()))
                {
                    // A letter selector with an opaque ContactsSelectorBackground of its own gets
                    // no gradient. Any other control outside the spines gets the main-form
                    // gradient.
                    normalTransparent = false;
                }
                else
                {
                    normalTransparent = true;
                }
            }


            if (normalTransparent)
            {
                DrawBackgroundGradient(e.Graphics, absPos, e.ClipRectangle, theme.MainFormBackgroundStart, theme.MainFormBackgroundEnd);
            }
        }

        /// <summary>
        /// The shared background is painted first, so the optional splitter line is drawn on top of
        /// it. The line sits at Width / 2; for a 5 px splitter that is x = 2.
        /// </summary>
        private void splitterLeft_Paint(object sender, PaintEventArgs e)
        {
            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
            this.ctrl_Paint(sender, e);

            if (theme.ShowMainFormVerticalSplitterLines)
            {
                using (Pen p = new Pen(theme.LightLine))
                {
                    e.Graphics.DrawLine(p, splitterLeft.Width / 2, 0, splitterLeft.Width / 2, splitterLeft.Height);
                }
            }
        }

        /// <summary>
        /// Paints the right splitter the same way as splitterLeft_Paint: background first, then the
        /// optional centred line.
        /// </summary>
        private void splitterRight_Paint(object sender, PaintEventArgs e)
        {
            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);

            this.ctrl_Paint(sender, e);

            if (theme.ShowMainFormVerticalSplitterLines)
            {
                using (Pen p = new Pen(theme.LightLine))
                {
                    e.Graphics.DrawLine(p, splitterRight.Width / 2, 0, splitterRight.Width / 2, splitterRight.Height);
                }
            }
        }

        /// <summary>
        /// Returns early when the configuration is already active, so a repeated activation does
        /// not reset the filter. Each item's tag is a list of configuration names separated by
        /// semicolons. An item is shown only when one entry equals the configuration exactly: tag
        /// "mail;calendar" shows for "mail" but not for "mai". Items with no tag keep their
        /// visibility.
        /// </summary>
        private void ActivateToolStripConfiguration(string configuration)
        {
            if (currentToolStripConfiguration == configuration)
            {
                return;
            }

            toolStrip_Center.SuspendLayout();

            foreach (var item in toolStrip_Center.Items)
            {
                var itemTag = item.Tag as string;

                if (string.IsNullOrEmpty(itemTag))
                {
                    continue;
                }

                var tagItems = itemTag.Split(';');

                var containsConfiguration = false;

                foreach (var tagItem in tagItems)
                {
                    if (tagItem.Equals(configuration))
                    {
                        containsConfiguration = true;
                        break;
                    }
                }

                item.Visibility = containsConfiguration ? ToolStripItemVisibility.Visible : ToolStripItemVisibility.Collapsed;
            }

            // Button states are refreshed for the current folder once the visible set is known.
            UpdateToolbarButtons(activeControlFolders.SelectedFolder);

            toolStrip_Center.ResumeLayout();

            ResetFilter();

            // The configuration is recorded only after the toolbar and the filter have been
            // updated.
            currentToolStripConfiguration = configuration;
        }

        /// <summary>
        /// Runs in full on every call, with no early return. A top-level menu item with a string
        /// tag is shown only when its tag contains the configuration and is not hidden. Its
        /// sub-items are updated only if that item ended up visible or has no string tag. Sub-items
        /// without a string tag, and items below the second level, are not touched.
        /// </summary>
        private void ActivateMainMenuConfiguration(string configuration)
        {
            toolStripButton_Menu.DropDown.SuspendLayout();

            foreach (var item in toolStripButton_Menu.DropDownItems)
            {
                if (item is ToolStripMenuItem menuItem)
                {
                    var tagOfMenuItemHasTagsInBothSides = true;

                    if (menuItem.Tag is string tag)
                    {
                        menuItem.Visible = tag.ContainsConfiguration(configuration) && !tag.IsHidden();
                        tagOfMenuItemHasTagsInBothSides = menuItem.Visible;
                    }

                    if (tagOfMenuItemHasTagsInBothSides)
                    {
                        foreach (System.Windows.Forms.ToolStripItem itemOfDropDownMenu in menuItem.DropDownItems)
                        {
                            if (itemOfDropDownMenu.Tag is string fileMenuItemTag)
                            {
                                if (fileMenuItemTag.ContainsConfiguration(configuration) && !fileMenuItemTag.IsHidden())
                                {
                                    itemOfDropDownMenu.Visible = true;
                                }
                                else
                                {
                                    itemOfDropDownMenu.Visible = false;
                                }
                            }
                        }
                    }
                }
            }

            toolStripButton_Menu.DropDown.ResumeLayout();
        }       

        /// <summary>
        /// Returns early only when this view is already active and the switcher's current panel is
        /// tagged with it. A view activated earlier with switchViewPanel false therefore still gets
        /// its panel shown on a later call.
        /// </summary>
        private void ActivateView(DisplayItemView displayItemView, bool switchViewPanel = true)
        {
            if (activatedItemView == displayItemView)
            {
                if (displayItemView.Equals(controlPanelSwitcher1.CurrentPanel?.Tag))
                {
                    return;
                }
            }

            // Both lookups must succeed for the search type and the activated item type to change.
            // Otherwise the search type becomes Unknown and activatedItemType keeps its old value.
            if (displayItemViewToDisplayItemType.TryGetValue(displayItemView, out var displayItemType) && displayItemTypeToItemType.TryGetValue(displayItemType, out var itemType))
            {
                if (itemType == ItemType.Chat)
                {
                    // activeViewControl still refers to the view being left at this point, so the
                    // Slack or Teams type comes from that view's selected account.
                    if (activeViewControl is ControlMainViewChat viewChat)
                    {
                        itemType = viewChat.SelectedAccount switch
                        {
                            SlackAccount _ => ItemType.ChatSlack,
                            TeamsAccount _ => ItemType.ChatTeams,
                            _ => ItemType.Chat,
                        };
                    }
                }
                controlSearchHeader.SearchedItemType = itemType;
                SetActivatedItemType(displayItemType);
            }
            else
            {
                controlSearchHeader.SearchedItemType = ItemType.Unknown;
            }

            // The outgoing view is deactivated and its handlers removed before the reference is
            // cleared, so it no longer raises events into this form.
            activatedItemView = displayItemView;
            if (activeViewControl != null)
            {
                activeViewControl.Deactivated();
                activeViewControl.EventOccurred -= ActiveViewControl_EventOccurred;
                if (activeViewControl is IItemsViewControl)
                {
                    ((IItemsViewControl)activeViewControl).SelectedItemsChanged -= activeViewControl_SelectedItemsChanged;
                    ((IItemsViewControl)activeViewControl).FolderChanged -= activeViewControl_FolderChanged;
                }
            }
            activeViewControl = null;

            ControlPanelSwitcher.SwitchPanel switchPanel = null;
            var panelActivationRequired = false;

            // Each entry pairs a control type with its instance. A null instance means the view
            // has never been shown. In that case the control is created through its parameterless
            // constructor and stored back into the dictionary for reuse. It is wrapped in a hidden
            // SwitchPanel whose Tag is what the early-return check compares, then themed and
            // scaled before layout resumes.
            if (displayItemViewToControl.TryGetValue(displayItemView, out var controlTypeControl))
            {
                if (controlTypeControl.Item1 != null && controlTypeControl.Item2 == null)
                {
                    var childControl = (Control)Activator.CreateInstance(controlTypeControl.Item1);

                    displayItemViewToControl[displayItemView] = new Tuple<Type, Control>(controlTypeControl.Item1, childControl);

                    childControl.SuspendLayout();
                    childControl.Dock = System.Windows.Forms.DockStyle.Fill;

                    controlPanelSwitcher1.SuspendLayout();

                    switchPanel = new ControlPanelSwitcher.SwitchPanel();
                    switchPanel.SuspendLayout();
                    switchPanel.Controls.Add(childControl);
                    switchPanel.Tag = displayItemView;
                    switchPanel.ShowInAutomationControlView = false;

                    switchPanel.Visible = false;

                    controlPanelSwitcher1.Controls.Add(switchPanel);

                    var theme = ThemeManager.Instance.GetActiveTheme(this);
                    setThemeForControl(switchPanel, theme);
                    setThemeForChildControl(switchPanel, theme);

                    CommonUIUtils.ScaleNewlyCreatedControl(switchPanel);

                    childControl.ResumeLayout();
                    switchPanel.ResumeLayout();
                    controlPanelSwitcher1.ResumeLayout();

                    panelActivationRequired = true;
                }
                else
                {
                    // For a view that already exists, its SwitchPanel is found by walking up its
                    // parents. If the view has no entry, or both parts of the entry are null,
                    // switchPanel stays null. Then only the search box visibility is updated.
                    for (var control = controlTypeControl.Item2?.Parent; control != null; control = control.Parent)
                    {
                        if (control is ControlPanelSwitcher.SwitchPanel panel)
                        {
                            switchPanel = panel;
                            break;
                        }
                    }
                }
            }

            if (switchPanel != null)
            {
                toolStrip_Center.SuspendLayout();

                // displayItemViewToConfiguration must contain every view that has a panel. Its
                // indexer throws otherwise.
                ActivateToolStripConfiguration(displayItemViewToConfiguration[displayItemView]);
                ActivateMainMenuConfiguration(displayItemViewToConfiguration[displayItemView]);

                GetToolStripLoader()?.Load();

                // The panel's first child must implement IMainViewControl. On first creation the
                // "Created" event is raised and the view modifiers are applied before the
                // selection handlers are attached and the view is activated and refreshed.
                if (switchPanel.Controls.Count > 0 && switchPanel.Controls[0] is IMainViewControl targetControl)
                {
                    activeViewControl = targetControl;
                    activeViewControl.EventOccurred += ActiveViewControl_EventOccurred;
                    if (panelActivationRequired)
                    {
                        this.ActiveViewControl_EventOccurred(activeViewControl, new MainViewControlEventArgs("Created"));
                        activeViewControl.SetViewModifiers(viewModifiers);
                    }
                    if (activeViewControl is IItemsViewControl)
                    {
                        ((IItemsViewControl)activeViewControl).SelectedItemsChanged += activeViewControl_SelectedItemsChanged;
                        ((IItemsViewControl)activeViewControl).FolderChanged += activeViewControl_FolderChanged;
                    }
                    activeViewControl.Activated();
                    activeViewControl.RefreshView();
                    updateButtonsEnabledState();
                }

                // With switchViewPanel false, the visible panel stays as it was. The switch then
                // happens on a later ActivateView call, for example from
                // RefreshActiveViewByFolder.
                if (switchViewPanel)
                {
                    controlPanelSwitcher1.SuspendLayout();
                    controlPanelSwitcher1.ActivatePanel(switchPanel);
                    this.AfterPanelActivated();
                    controlPanelSwitcher1.ResumeLayout();

                    this.Invalidate(invalidateChildren: true);
                }

                toolStrip_Center.ResumeLayout();
            }

            // The search box is hidden when no view control is active or the view does not request
            // it.
            controlSearchHeader.Visible = activeViewControl?.ShowSearchBox ?? false;
        }
		/// <summary>
		/// Only item types with sidebar info are handled. If expanding does not leave a box of the
		/// expected type, nothing else runs. The view is the first one mapped to the type; if none
		/// is mapped, the Key is the enum's default value.
		/// </summary>
		internal void ActivateFolders(DisplayItemType displayItemType, bool ensureFolderSelected = false)
		{
			if (displayTypeToSidebarInfo.TryGetValue(displayItemType, out var sidebarBoxInfo))
			{
				expandLeftSidebarBox(sidebarBoxInfo);
                if (expandedLeftBox == null || sidebarBoxInfo.SidebarBoxType != expandedLeftBox.GetType())
                {
                    return;
                }

				var displayItemView = displayItemViewToDisplayItemType.Where(kvp => kvp.Value == displayItemType).FirstOrDefault().Key;

				// Changing to a different view resets the filter, the undo history and the
				// hide-selection state. Staying on the same view keeps all three.
				if (activatedItemView != displayItemView)
				{
					this.ResetFilter();

					UndoManager.UndoManager.Instance.Reset();

					UpdateHideSelections(displayItemType);
				}

				// The view is prepared without switching panels while the folder is resolved. The
				// current selection is used first. Otherwise the saved path is looked up as a
				// virtual path in the folder control, then through the account manager.
				// SelectFolderOrDefault receives the result even when it is null.
				if (ensureFolderSelected)
				{
					SuspendLayout();

					ActivateView(displayItemView, false);

					var folder = expandedLeftBox.ControlFolders?.SelectedFolder;

					if (folder == null)
					{
						var folderPath = Program.Settings.GetDynamicKeyStringValue(lastSelectedFolderSettingsKeys[displayItemType], string.Empty);
						Folder folderFromPath = null;
						if (!string.IsNullOrEmpty(folderPath))
						{
							folderFromPath = expandedLeftBox.ControlFolders?.GetFolderFromVirtualPath(folderPath);
							if (folderFromPath == null)
							{
								folderFromPath = Program.AccountManager.GetFolder(folderPath);
							}
						}
						expandedLeftBox.ControlFolders?.SelectFolderOrDefault(folderFromPath);

						folder = expandedLeftBox.ControlFolders?.SelectedFolder;
					}

					// The saved chat is restored only if the saved account still exists as an
					// IIMAccount. First() requires that account to have at least one chat home
					// set. lastChatAccountFound is set even when the saved contact is gone, so the
					// first-contact fallback runs only when the account itself is missing.
					if (displayItemType == DisplayItemType.Chat)
					{
						if (expandedLeftBox.ControlFolders is controlChatFolders dynChat)
						{
							var chatAccountId = Program.Settings.GetDynamicKeyStringValue("LastSelectedChatAccount", string.Empty);
							var chatComponentUid = Program.Settings.GetDynamicKeyStringValue("LastSelectedChatFolder", string.Empty);
							var lastChatAccountFound = false;

							//select contact
							if (!chatAccountId.IsNullOrEmpty() && !chatComponentUid.IsNullOrEmpty())
							{
								if (Program.AccountManager.GetAccountById(chatAccountId) is IIMAccount iimAccount)
								{
									var contact = iimAccount.GetHomeSet(FolderType.Chat).First().ContactItems.FindItemByComponentUid(chatComponentUid);
									if (contact != null)
									{
										dynChat.SelectContact(contact);
									}
									lastChatAccountFound = true;
								}
							}

							//select first contact if the last chat account was not found
							if (!lastChatAccountFound)
							{
								var chatContact = dynChat.FindFirstContact();
								if (chatContact != null)
								{
									dynChat.SelectContact(chatContact);
								}
							}
						}
					}

					// A folder-select handler registered for the folder type may replace the
					// folder chosen above.
					if (displayItemTypeToItemType.TryGetValue(displayItemType, out var itemType) && itemTypeToFolderType.TryGetValue(itemType, out var folderType))
					{
						var folderSelectHandler = GetFolderSelectHandlerByType(folderType);
						if (folderSelectHandler != null)
						{
							// allow provider to override folder to select
							folder = folderSelectHandler.OverrideFolder(folder);
						}
					}

					// Performs the panel switch postponed above, either to the type's view or to
					// NoItems, once the final folder is known.
					RefreshActiveViewByFolder(folder);

					ResumeLayout();

				}
				else
				{
					ActivateView(displayItemView);
				}

				// Runs on both paths, after the view has been activated or refreshed.
				this.AfterFoldersSelected(expandedLeftBox.ControlFolders);
			}
		}

		/// <summary>
		/// Besides storing the type, this activates the matching left spine box when sidebar info
		/// exists for it.
		/// </summary>
		private void SetActivatedItemType(DisplayItemType itemType)
        {
            activatedItemType = itemType;

            if (displayTypeToSidebarInfo.TryGetValue(itemType, out var sidebarBoxInfo))
            {
                this.leftSpine1.Activate(sidebarBoxInfo);
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, a Labels folder type activates the view
        /// whatever the folder is, even null. Otherwise the folder's type flags must overlap
        /// folderType. Example: a folder with Mail flags and a mail folderType is non-zero after
        /// &amp;, so the view activates. A failing check shows NoItems and returns false. A failed
        /// lookup changes nothing and also returns false.
        /// </summary>
        private bool RefreshActiveViewByFolder(Folder folder)
        {
            if (displayItemTypeToItemType.TryGetValue(activatedItemType, out var itemType) && itemTypeToFolderType.TryGetValue(itemType, out var folderType))
            {
                if (folder != null && (folder.Type & folderType) > 0  || folderType == FolderType.Labels)
                {
                    var kvp = displayItemViewToDisplayItemType.FirstOrDefault(kvp => kvp.Value == activatedItemType);

                    ActivateView(kvp.Key);

                    return true;
                }

                this.ActivateView(DisplayItemView.NoItems);
            }

            return false;
        }

        /// <summary>
        /// Runs after the switcher has activated the panel. The panel and both splitters are
        /// invalidated so their gradient slices are redrawn for the new layout.
        /// </summary>
        private void AfterPanelActivated()
        {
            SetInformationBar();

            tryShowSidebar();

            SetFocusedControl();

            this.updateButtonsEnabledState();

            FolderSelectHandlersAfterPanelActivated();

            this.panelMain.Invalidate();
            this.splitterLeft.Invalidate();
            this.splitterRight.Invalidate();

            this.SetDatagridsStyles();

            this.UpdateActionsMenuTitle();
        }

        /// <summary>
        /// The indexer throws if activatedItemType has no ItemType mapping.
        /// </summary>
        public ItemType CurrentItemType()
        {
            return displayItemTypeToItemType[activatedItemType];
        }

        /// <summary>
        /// Sets ForceShowOutbox on the left spine's mail folder control.
        /// </summary>
        public void ForceShowOutbox()
        {
            leftSpine1.ControlMailFolders.ForceShowOutbox = true;
        }
    }
}
