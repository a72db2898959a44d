/*
 * Draws one recipient as a horizontal pill: an avatar with an IM status badge on the left, the
 * display name with an optional bold extra text, an optional grey part-status label, and a close
 * cross on the right. OnLayout divides the control into stored rectangles, working from the right
 * edge leftward, and OnPaint and the mouse handlers reuse them, so layout has to run after
 * anything that changes their widths. The scaled avatar bitmap is cached between paints and
 * dropped when AvatarManager reports a new avatar for this address or the DPI changes. A click on
 * the cross raises NeedsRemove for the owner to handle, and a click on the part status opens the
 * assigned context menu.
 */
using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Drawing;
using MailClient.Common.UI.Controls;
using MailClient.Avatar;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Controls.Automation;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.IM;

namespace MailClient.UI.Controls
{
    /// <summary>
    /// Only the height is preferred, through GetPreferredSizeInternal; the width comes from the
    /// parent, and ControlDisplayContactContainer sets it to its inner width.
    /// </summary>
    public class ControlDisplayContact : PreferredSizeControl, IRoundedCornersControl
    {
        #region Constants

        /// <summary>
        /// Pixel gap around text: doubled, it separates the avatar from the name and the name from
        /// the extra text; single, it separates the part status from the close area.
        /// </summary>
        private const int TEXT_MARGIN = 4;

        #endregion
        #region Fields

        /// <summary>
        /// Cached so the preferred height can be computed without reading Font each time;
        /// OnFontChanged refreshes it.
        /// </summary>
        private int fontHeight;

        private string displayString = string.Empty;
        /// <summary>
        /// Client-coordinate rectangles written by OnLayout; partStatusTextRect and
        /// additionalTextRect are recomputed only while their text is non-empty.
        /// </summary>
        private Rectangle imgRect;
        private Rectangle mainRect;
        private Rectangle closeRect;
        private Rectangle textRect;
        private Rectangle partStatusTextRect;
        private Rectangle additionalTextRect;

        private bool allowRemove = true;

        /// <summary>
        /// Hover flags; OnMouseMove compares them with their previous values so it repaints only
        /// when one of them flips.
        /// </summary>
        private bool mouseOverClose;
        private bool mouseOverPartStatus;

        /// <summary>
        /// Source avatar; scaledAvatar is a bitmap made from it, owned by this control, and null
        /// means "rescale on the next paint".
        /// </summary>
        private UIAvatar avatar;
        private Image scaledAvatar;

        private bool readOnly;

        private string partStatus = string.Empty;
        private ContextMenuStrip partStatusContextMenu;

        private string additionalText = string.Empty;

        /// <summary>
        /// Semibold variant of Font, created lazily by layout or paint and reset to null when the
        /// font changes so it is rebuilt from the new font.
        /// </summary>
        private Font boldFont;

        /// <summary>
        /// Used to match AvatarUpdated events and shown as a tooltip over the name when it differs
        /// from the display string.
        /// </summary>
        private string mailAddress = string.Empty;
        
        /// <summary>
        /// Both are created on the first hover over the name, so they can be null until then.
        /// </summary>
        private ToolTipHelper toolTipHelper;
        private ToolTip toolTipAddress;

        #endregion

        #region Properties

        /// <summary>
        /// Null when the control was built from a plain display string; then no IM status is looked
        /// up.
        /// </summary>
        private readonly ContactItem contact;
        public ContactItem Contact { get { return contact; } }

        /// <summary>
        /// Taken at construction so the same instance is used to subscribe in OnHandleCreated and
        /// unsubscribe in Dispose.
        /// </summary>
        private readonly AvatarManager avatarManager;

        /// <summary>
        /// Gets or sets whether this control can be removed.
        /// </summary>
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                // Layout is not re-run here, so closeRect reflects the new value only after the
                // next OnLayout.
                readOnly = value;
                
            }
        }

        /// <summary>
        /// Gets or sets whether this control has the ability to remove itself.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowRemove
        {
            get
            {
                return allowRemove;
            }
            set
            {
                allowRemove = value;
            }
        }

        /// <summary>
        /// Gets or sets the text displayed in the bottom right corner of the control.
        /// </summary>
        public string PartStatus
        {
            get
            {
                return partStatus;
            }
            set
            {
                partStatus = value;
                // Layout is needed because a part status of a different width moves the right
                // limit of the name area.
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the text displayed next to the display string.
        /// </summary>
        public string AdditionalText
        {
            get
            {
                return additionalText;
            }
            set
            {
                // Unlike PartStatus, nothing is relaid or repainted here; the new text is measured
                // at the next layout.
                additionalText = value;
            }
        }

        internal string DisplayString
        {
            get { return displayString; }
        }

        public ContextMenuStrip PartStatusContextMenu
        {
            get { return partStatusContextMenu; }
            set { partStatusContextMenu = value; }
        }

        /// <summary>
        /// Rounded drawing is used only when this is true and RoundedCornerRadius is above 0; with
        /// the default radius of 0 the pill is square.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowRoundedCorners { get; set; } = true;

        public int RoundedCornerRadius { get; set; }

        #endregion

        public ControlDisplayContact()
        {
            // Everything is painted by OnPaint, double buffered, and redrawn on resize because all
            // rectangles depend on the size.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            fontHeight = Font.Height;
            // The 3-pixel top and bottom padding enters both the preferred height and mainRect,
            // while the avatar still spans the full height.
            Padding = new Padding(0, 3, 0, 3);

            avatarManager = Program.AvatarManager;
        }

        /// <summary>
        /// The name comes from the contact and falls back to the mail address when empty; the IM
        /// subscription lets the status badge repaint.
        /// </summary>
        public ControlDisplayContact(ContactItem contact, string mailAddress)
            : this()
        {
            this.mailAddress = mailAddress;
            this.contact = contact;
            avatar = AvatarHelper.GetAvatarWithFallback(contact, mailAddress, Program.AvatarManager, null);
            displayString = contact.Name.DisplayName;
            if (string.IsNullOrEmpty(displayString))
            {
                displayString = mailAddress;
            }
            
            IMManager.Instance.IMStatusChanged += IMManager_IMStatusChanged;
        }
        
        /// <summary>
        /// A blank display string is replaced by the address before it is handed to the avatar
        /// helper; contact stays null, so the IM status stays Unknown.
        /// </summary>
        public ControlDisplayContact(string displayString, string mailAddress)
            : this()
        {
            this.mailAddress = mailAddress;
            if (string.IsNullOrEmpty(displayString))
            {
                displayString = mailAddress;
            }
            avatar = AvatarHelper.GetAvatarWithFallback(null, mailAddress, Program.AvatarManager, displayString);
            this.displayString = displayString;
        }

        #region Event Handlers
        
        /// <summary>
        /// The avatar subscription is made once a handle exists and skipped in design mode; Dispose
        /// removes it under the same design-mode check.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!UIUtils.DesignMode)
            {
                avatarManager.AvatarUpdated += AvatarManager_AvatarUpdated;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                DisposeAvatar();

                IMManager.Instance.IMStatusChanged -= IMManager_IMStatusChanged;
                
                // The tooltip exists only if the name was ever hovered.
                toolTipAddress?.Dispose();
                
                if (!UIUtils.DesignMode)
                {
                    avatarManager.AvatarUpdated -= AvatarManager_AvatarUpdated;
                }
            }
        }

        protected override System.Windows.Automation.Provider.IRawElementProviderSimple GetUIAutomationProvider()
        {
            return new ControlDisplayContactAutomationProvider(this);
        }
        
        private void DisposeAvatar()
        {
            if (scaledAvatar != null)
            {
                scaledAvatar.Dispose();
                scaledAvatar = null;
            }
        }

        /// <summary>
        /// Returns early without a handle or after disposal; the body passed to SafeInvoke checks
        /// IsDisposed again, replaces the avatar only when e.Emails contains this exact address,
        /// and drops the scaled bitmap so the next paint rescales it.
        /// </summary>
        private void AvatarManager_AvatarUpdated(object sender, Avatar.AvatarUpdatedEventArgs e)
        {
            if (!this.IsHandleCreated || this.IsDisposed)
            {
                return;
            }

            try
            {
                this.SafeInvoke(() =>
                {
                    if (this.IsDisposed)
                    {
                        return;
                    }
                    if (e.Emails.Contains(this.mailAddress))
                    {
                        avatar = UIAvatar.FromDownloadedAvatar(mailAddress, e);
                        scaledAvatar?.Dispose();
                        scaledAvatar = null;
                        Invalidate();
                    }
                });
            }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Repaints only when the changed IM account's SpecificUin matches one of this contact's
        /// messengers, stopping at the first match.
        /// </summary>
        private void IMManager_IMStatusChanged(object sender, IMContactAndStatusEventArgs e)
        {
            if (contact != null)
            {
                foreach (ContactIM im in contact.InstantMessengers)
                {
                    if (im.SpecificUin == e.ContactIM.SpecificUin)
                    {
                        Invalidate();
                        return;
                    }
                }
            }
        }

        #endregion
        #region Public methods

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            fontHeight = Font.Height;
            // The bold font is cleared so the next layout or paint rebuilds it from the new Font.
            boldFont = null;
        }

        protected override Size GetPreferredSizeInternal(Size proposedSize)
        {
            // Width 0 leaves the width to the parent; for example, font height 15 with 3+3 padding
            // gives 15 + 6 + 8 = 29 pixels.
            return new Size(0, fontHeight + Padding.Vertical + TEXT_MARGIN * 2);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            // The avatar square spans the full height, including padding; mainRect is the band
            // inside the vertical padding.
            imgRect = new Rectangle(0, 0, Height, Height);
            mainRect = new Rectangle(0, Padding.Top, Width, Height - Padding.Vertical);
            // When removal is impossible the close area is a zero-size rectangle at the right
            // edge, so the text area extends to the edge and clicks never hit it.
            closeRect = readOnly || !allowRemove ? new Rectangle(mainRect.Right, mainRect.Top, 0, 0) :
                new Rectangle(mainRect.Right - mainRect.Height, mainRect.Top, mainRect.Height, mainRect.Height);

            // Holds the right limit of the name area so far, moved left by each optional element.
            int textWidth = closeRect.Left;
            int textLeft = imgRect.Right + TEXT_MARGIN * 2;
            
            if (!string.IsNullOrEmpty(partStatus))
            {
                // Calculate part status text rect
                int stringWidth = TextRenderer.MeasureText(partStatus, Font).Width;
                // The part status is right-aligned, TEXT_MARGIN left of the close area, at its
                // measured width.
                partStatusTextRect = new Rectangle(closeRect.Left - TEXT_MARGIN - stringWidth, mainRect.Top, stringWidth, mainRect.Height);
                textWidth = partStatusTextRect.Left;
            }

            if (!string.IsNullOrEmpty(additionalText))
            {
                // Calculate additional text rect
                
                boldFont ??= FontCache.TryCreateSemiboldFont(Font);

                int mainStringWidth = TextRenderer.MeasureText(displayString, Font).Width;
                int boldStringWidth = TextRenderer.MeasureText(additionalText, boldFont).Width;
                // The extra text goes right after the name if that fits, otherwise against the
                // right limit: with textLeft 37, name 100, bold 60 and limit 300, min(145, 232)
                // puts it at 145; with a name of 250, min(295, 232) puts it at 232 and the name is
                // ellipsized.
                textWidth = Math.Min(textLeft + mainStringWidth + TEXT_MARGIN * 2, textWidth - boldStringWidth - TEXT_MARGIN * 2);
                additionalTextRect = new Rectangle(textWidth, mainRect.Top, boldStringWidth, mainRect.Height);
            }

            // The name ends 2×TEXT_MARGIN before the limit; EndEllipsis in OnPaint trims text that
            // does not fit.
            textRect = new Rectangle(textLeft, mainRect.Top, textWidth - textLeft - TEXT_MARGIN * 2, mainRect.Height);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hover is tracked only when editable; read-only clears both flags so nothing draws as
            // hovered.
            if (!readOnly)
            {
                bool oldMouseOverClose = mouseOverClose;
                mouseOverClose = closeRect.Contains(e.Location);

                bool oldMouseOverPartStatus = mouseOverPartStatus;
                mouseOverPartStatus = partStatusTextRect.Contains(e.Location);

                if (oldMouseOverClose != mouseOverClose || oldMouseOverPartStatus != mouseOverPartStatus)
                {
                    Invalidate();
                }
            }
            else
            {
                mouseOverPartStatus = mouseOverClose = false;
            }
            
            // The address tooltip appears only over the name and only when the name differs from
            // the address; it is shown only while the helper is in its Initial state, so moving
            // inside the name does not reshow it.
            if (textRect.Contains(e.Location) && displayString != mailAddress)
            {
                if (toolTipAddress == null)
                {
                    toolTipAddress = new ToolTip();
                    toolTipHelper = new ToolTipHelper(toolTipAddress, this);
                }
                if (toolTipHelper.State == ToolTipHelper.TimerState.Initial)
                {
                    toolTipHelper.Show(mailAddress, textRect.Left, textRect.Bottom);
                }
            }
            else
            {
                toolTipHelper?.Hide();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            toolTipHelper?.Hide();

            // Repaints only if something was drawn as hovered.
            if (mouseOverClose || mouseOverPartStatus)
            {
                mouseOverClose = mouseOverPartStatus = false;
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Read-only controls ignore clicks; the close area is checked before the part status.
            if (readOnly) return;

            if (closeRect.Contains(e.Location))
            {
                OnNeedsRemove(e);
            }
            else if (partStatusTextRect.Contains(e.Location) && partStatusContextMenu != null)
            {
                // The menu opens under the label's left edge.
                partStatusContextMenu.Show(this, partStatusTextRect.X, partStatusTextRect.Bottom);

                // Keep the part status text highlighted while the context menu is shown
                ToolStripDropDownClosedEventHandler handler = null;
                // The handler removes itself when the menu closes, so it runs once and is not left
                // attached to the shared menu.
                handler = (sender, e2) =>
                {
                    mouseOverPartStatus = false;
                    partStatusContextMenu.Closed -= handler;
                    Invalidate();
                };
                partStatusContextMenu.Closed += handler;
            }
        }

        public event EventHandler NeedsRemove;

        /// <summary>
        /// Only raises the event; removing the control is up to the subscriber.
        /// </summary>
        protected virtual void OnNeedsRemove(EventArgs e)
        {
            if (NeedsRemove != null)
                NeedsRemove(this, e);
        }

        protected override void OnDpiChangedBeforeParent(EventArgs e)
        {
            base.OnDpiChangedBeforeParent(e);
            
            // The cached bitmap was scaled for the old DPI; clearing it makes the next paint
            // rescale it.
            DisposeAvatar();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle avatarRect = imgRect;
            avatarRect.Width--;
            avatarRect.Height--;

            // Each paint reuses the bitmap until AvatarUpdated, a DPI change or disposal clears
            // it.
            if (scaledAvatar == null)
            { 
                // Only scale the avatar when needed, not 60 times per second
                scaledAvatar = avatar.GetImage(avatarRect.Size);
            }

            // Main colors
            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
            var borderColor = theme.DarkLine;
            var mainColor = theme.TextBoxBackground;
            var textColor = theme.TextBoxForeground;

            // Draw rounded rect of full height
            using (Pen borderPen = new Pen(borderColor))
            {
                using (Brush rectBrush = new SolidBrush(mainColor))
                {
                    Rectangle rect = mainRect;
                    rect.Height--;
                    // The pill starts at half the avatar width so the avatar covers its left end;
                    // e.g. Width 200, Height 29 gives X 14 and width 200 − 15 = 185, so the
                    // border's right edge lands on pixel 199.
                    rect.X = imgRect.Width / 2;
                    rect.Width -= imgRect.Width / 2 + 1;

                    if (AllowRoundedCorners && RoundedCornerRadius > 0)
                    {
                        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        ExtendedGraphics.FillRoundRectangle(e.Graphics, rectBrush, rect.X, rect.Y, rect.Width, rect.Height, RoundedCornerRadius, false, false, true, true);
                        ExtendedGraphics.DrawRoundRectangle(e.Graphics, borderPen, rect.X, rect.Y, rect.Width, rect.Height, RoundedCornerRadius, false, false, true, true);
                        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                    }
                    else
                    {
                        e.Graphics.FillRectangle(rectBrush, rect);
                        e.Graphics.DrawRectangle(borderPen, rect);
                    }

                    // Paint IM status until inside FillRoundRectangle
                    OnlineStatus imStatus = OnlineStatus.Unknown;
                    if (contact != null && contact.InstantMessengers.Count > 0)
                    {
                        // Unknown is kept for a missing contact or one without messengers;
                        // otherwise the highest status among its messengers is used.
                        imStatus = IM.Common.GetHighestIMOnlineStatus(contact);
                    }
                    // The avatar is drawn after the pill so it sits on top of the pill's left end.
                    AvatarPaintUtils.DrawOnlineStatusWithAvatar(e.Graphics, scaledAvatar, imStatus,
                        avatarRect, BackColor, this.GetScaleFactor(), true, 16, 3);
                }
            }

            // Draw close cross
            if (!readOnly && allowRemove)
            {
                using (Pen crossPen = new Pen(mouseOverClose ? Color.Gray : Color.DarkGray, 2.0f))
                {
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // The cross is inset by 2/7 of the close square: a 23-pixel square gives 46 /
                    // 7 = 6 pixels.
                    int penOffset = closeRect.Width * 2 / 7;
                    e.Graphics.DrawLine(crossPen, closeRect.Left + penOffset,     closeRect.Top + penOffset + 1,  closeRect.Right - penOffset - 2,closeRect.Bottom - penOffset - 2);
                    e.Graphics.DrawLine(crossPen, closeRect.Right - penOffset-2,  closeRect.Top + penOffset + 1,  closeRect.Left + penOffset,     closeRect.Bottom - penOffset - 2);
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                }
            }

            // Draw part status text
            if (!string.IsNullOrEmpty(partStatus))
            {
                // Theme text colour only when hovered and a menu is assigned; otherwise dark grey.
                var partStatusColor = mouseOverPartStatus && partStatusContextMenu != null ? textColor : Color.DarkGray;
                TextRenderer.DrawText(e.Graphics, partStatus, Font, partStatusTextRect, partStatusColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
            }

            // Draw additional text
            if (!string.IsNullOrEmpty(additionalText))
            {
                // Also created here in case paint runs before a layout has made it.
                boldFont ??= FontCache.TryCreateSemiboldFont(Font);

                TextRendererEx.DrawText(e.Graphics, additionalText, boldFont, additionalTextRect, textColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
            }

            // Draw contact name
            TextRendererEx.DrawText(e.Graphics, displayString, Font, textRect, textColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
        }

        #endregion
    }
}
