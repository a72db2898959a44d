/*
 * Paints a strip for a chat channel: a row of overlapping member avatars, the member count, a
 * vertical separator and a tinted add-member icon. Setting Account and Channel hooks their change
 * events. Their handlers post to the control's thread and call UpdateAvatarsCount, which awaits
 * the count from the account and then calls PerformLayout. OnLayout runs UpdateClientSize, which
 * resizes and invalidates the control. The width arithmetic in UpdateClientSize mirrors the x
 * advances in OnPaint, so the two change together.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using static MailClient.MultiResImageResources;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Themes;

using ContactApp = MailClient.Storage.Application.Contact;
using MailClient.Common.UI.Controls.ControlToolStrip;

#nullable enable

namespace MailClient.UI.Controls
{
    public class ControlChannelMembers : Control
    {
        /// <summary>
        /// Keyed by contact ComponentUid. The images belong to this control and are disposed in
        /// ClearAvatarCache.
        /// </summary>
        private readonly Dictionary<string, Image> avatarCache = new Dictionary<string, Image>();

        ContactItem? channel;
        int maxAvatars;
        int avatarSize;
        /// <summary>
        /// Background restored on mouse leave. It is set on theme change and captured on mouse
        /// enter.
        /// </summary>
        Color defaultBackColor;
        int avatarDistance;
        /// <summary>
        /// Logical size of the add-member icon, scaled for DPI wherever it is measured or drawn.
        /// </summary>
        Size addUserImageSize = new Size(20, 20);
        /// <summary>
        /// Tinted copy of the icon. OnPaint builds it lazily, and theme or DPI changes drop it so
        /// it is rebuilt.
        /// </summary>
        Image? addUserImage;
        /// <summary>
        /// Member total reported by the account and shown as text. It is not the number of avatars
        /// drawn.
        /// </summary>
        int avatarsCount;
        IIMAccount? account;
        private System.ComponentModel.IContainer? components;
        #region Properties
        [System.ComponentModel.DefaultValue(3)]
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("Maximum number of avatars to render")]
        public int MaxAvatars
        {
            get => this.maxAvatars;
            set
            {
                // Like the other size setters, this one resizes only when the value actually
                // changes.
                if (this.maxAvatars != value)
                {
                    this.maxAvatars = value;
                    this.UpdateClientSize();
                }
            }
        }
        [System.ComponentModel.DefaultValue(24)]
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("Avatar size")]
        public int AvatarSize
        {
            get => this.avatarSize;
            set
            {
                if (this.avatarSize != value)
                {
                    this.avatarSize = value;
                    this.UpdateClientSize();
                }
            }
        }
        [System.ComponentModel.DefaultValue(15)]
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("Avatar distance")]
        public int AvatarDistance
        {
            get => this.avatarDistance;
            set
            {
                if (this.avatarDistance != value)
                {
                    this.avatarDistance = value;
                    this.UpdateClientSize();
                }
            }
        }

        public IIMAccount? Account
        {
            get => this.account;
            set
            {
                // Moves the members-changed handler from the old account to the new one. Assigning
                // the same account does nothing, so the handler is never attached twice.
                if (this.account != value)
                {
                    if (this.account != null)
                    {
                        this.account.ChannelMembersChanged -= this.Account_ChannelMembersChanged;
                    }
                    this.account = value;
                    if (this.account != null)
                    {
                        this.account.ChannelMembersChanged += this.Account_ChannelMembersChanged;
                    }
                }
            }
        }

        private SizeF ScaleFactor => ScaleUtils.GetScaleFactor(this);

        /// <summary>
        /// The cast truncates: 15 at 125% scale gives 18.75, so the result is 18.
        /// </summary>
        private int AvatarDistanceDpi => (int)(ScaleFactor.Width * this.AvatarDistance);

        public ContactItem? Channel
        {
            get => this.channel;
            set
            {
                // The order matters: unhook the old folder, drop the old channel's avatars, hook
                // the new folder, store the value, then refresh. UpdateAvatarsCount is not
                // awaited. It lays out again once the count arrives, while UpdateClientSize
                // resizes now for the new members.
                if (this.channel != value)
                {
                    if (this.channel != null)
                    {
                        this.channel.Folder.ContactItems.RefreshItems -= this.ContactItems_RefreshItems;
                    }
                    this.ClearAvatarCache();
                    if (value != null)
                    {
                        value.Folder.ContactItems.RefreshItems += this.ContactItems_RefreshItems;
                    }
                    this.channel = value;
                    this.UpdateAvatarsCount();
                    this.UpdateClientSize();
                }
            }
        }
        #endregion
        #region Events
        private void ContactItems_RefreshItems(object? sender, ItemPropertyChangedEventArgs<ContactApp.ContactItem> e)
        {
            // Acts only when the changed items include this channel, matched by ComponentUid, and
            // one of the two named properties changed.
            var itemChanged = e.Items.FirstOrDefault(c => c.ComponentUid == this.channel?.ComponentUid) != null;
            if (itemChanged && (e.PropertyNames.Contains("sendCount") || e.PropertyNames.Contains("homePages")))
            {
                // The refresh is posted through Marshalling.SafeBeginInvoke so it runs on the
                // control's thread. The returned task is discarded.
                _ = Marshalling.SafeBeginInvoke(this, async () =>
                {
                    await this.UpdateAvatarsCount();
                });
            }
        }

        private void Account_ChannelMembersChanged(object? sender, IMChannelMembersChangedEventArgs e)
        {
            _ = Marshalling.SafeBeginInvoke(this, async () =>
            {
                // These checks run inside the posted delegate, so they compare against the
                // control's state at that time. If neither channel has a PrimaryIM, both Uin
                // values are null and compare equal, so the count still refreshes.
                if (e.Account == this.Account)
                {
                    if (e.Channel?.PrimaryIM?.Uin == this.Channel?.PrimaryIM?.Uin)
                    {
                        await this.UpdateAvatarsCount();
                    }
                }
            });
        }
        protected override void OnCreateControl()
        {

            base.OnCreateControl();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Removes every handler attached in the constructor and the setters so their sources
            // stop referencing this control. It then frees the cached avatars.
            if (disposing)
            {
                ThemeManager.Instance.ThemeChanged -= this.ThemeManager_ThemeChanged;
                if (this.account != null)
                {
                    this.account.ChannelMembersChanged -= this.Account_ChannelMembersChanged;
                }
                if (this.channel != null)
                {
                    this.channel.Folder.ContactItems.RefreshItems -= this.ContactItems_RefreshItems;
                }
                this.ClearAvatarCache();
            }
            base.Dispose(disposing);
        }

        private void ClearAvatarCache()
        {
            foreach (var item in this.avatarCache)
            {
                // The cache owns these images, so they are disposed before the entries are
                // removed.
                item.Value.Dispose();
            }
            this.avatarCache.Clear();
        }
        #endregion

        #region Initialization
        public ControlChannelMembers()
        {
            // In design mode no theme handler is attached.
            if (!UIUtils.DesignMode)
            {
                ThemeManager.Instance.ThemeChanged += this.ThemeManager_ThemeChanged;
            }

            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.InitializeComponent();
        }

        private void ThemeManager_ThemeChanged(object? sender, EventArgs e)
        {
            // Dropping the icon makes the next paint rebuild it with the new theme's
            // ChatAddMemberIconColor.
            this.addUserImage?.Dispose();
            this.addUserImage = null;
            Themes.ThemeSetter.SetThemeForControl(this);
            var mainForm = Program.Context.MainForm;
            if (mainForm != null)
            {
                // The background follows the theme only once a main form exists. defaultBackColor
                // is updated as well, so mouse leave restores the themed colour.
                this.defaultBackColor = ThemeManager.Instance.GetActiveTheme(this).FormBackground;
                this.BackColor = this.defaultBackColor;
            }
            this.Invalidate();
        }
        #endregion

        #region Rendering
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Every layout pass recomputes the size, which is how the PerformLayout call in
            // UpdateAvatarsCount reaches UpdateClientSize.
            this.UpdateClientSize();
        }

        private async Task UpdateAvatarsCount()
        {
            // Copies the properties into locals so the null checks and the await use the same
            // instances.
            var account = this.Account;
            var channel = this.Channel;
            if (account != null && channel != null)
            {
                this.avatarsCount = await account.GetChannelMembersCount(channel);
                this.PerformLayout();
            }
        }

        private void UpdateClientSize()
        {
            // Counts only members that resolve to contacts, so fewer than MaxAvatars may be drawn.
            var avatars = this.GetMembers(this.MaxAvatars).Count();
            var countTextSize = TextRenderer.MeasureText(this.avatarsCount.ToString(), this.Font);
            // Follows OnPaint's steps: start at Padding.Left + 1, one AvatarDistanceDpi per
            // avatar, 10 before the count, the text width, then 5 to the separator. For example,
            // with 3 avatars at distance 15, no padding and text 20 wide, this gives 81. Adding 5
            // + 20 for the icon makes the client width 106.
            var width = this.Padding.Left + 1 + avatars * this.AvatarDistanceDpi + 10 + countTextSize.Width + 5;

            var addUserSize = ScaleUtils.Scale(this, this.addUserImageSize.Width);
            var height = Math.Max(countTextSize.Height, ScaleUtils.Scale(this, this.addUserImageSize.Height)); ;
            var plusSeparatorWidth = 5 + addUserSize + this.Padding.Right;

            // Takes the taller of AvatarSize and the text or icon height, then adds the vertical
            // padding and 4 px.
            var clientHeight = Math.Max(this.AvatarSize, height) + this.Padding.Top + this.Padding.Bottom + 4;
            this.SetClientSizeCore(width + plusSeparatorWidth, clientHeight);

            this.Invalidate();
        }

        protected override void OnDpiChangedAfterParent(EventArgs e)
        {
            // The icon was rasterized for the old DPI, so it is dropped before resizing.
            this.addUserImage?.Dispose();
            this.addUserImage = null;
            this.UpdateClientSize();
            base.OnDpiChangedAfterParent(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            var penColor = this.ForeColor;
            var radius = 5;
            // Design mode uses ForeColor and a radius of 5 instead of the active theme.
            if (!UIUtils.DesignMode)
            {
                var theme = ThemeManager.Instance.GetActiveTheme(this);
                penColor = theme.DarkLine;
                radius = theme.RoundedCornersRadius;
            }

            using (var pen = new Pen(penColor))
            using (var brush = new SolidBrush(this.BackColor))
            {
                int y;
                var x = this.Padding.Left + 1;
                var padding = 2;
                var account = this.Account;
                var channel = this.Channel;
                // Without both an account and a channel, only the base paint runs (outside design
                // mode).
                if ((account != null && channel != null) || UIUtils.DesignMode)
                {
                    CommonPaintUtils.DrawControlBorder(pe.Graphics, this, radius, BorderStyle.FixedSingle, () => base.OnPaintBackground(pe));

                    var avatarSize = ScaleUtils.Scale(this.ScaleFactor, new Size(this.AvatarSize, this.AvatarSize));

                    // The smoothing mode is saved here and restored after the avatars, so only the
                    // ellipses and avatars are anti-aliased.
                    var smothingMode = pe.Graphics.SmoothingMode;
                    pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    foreach (var contact in this.GetMembers(this.MaxAvatars))
                    {
                        var image = this.GetAvatar(contact, avatarSize);
                        y = this.GetCenter(avatarSize.Height);
                        // A disc in BackColor, 2 px larger on every side, makes a ring around each
                        // avatar. Because each avatar is drawn over the previous one, the ring
                        // hides the overlapped edge.
                        pe.Graphics.FillEllipse(brush, x - padding, y - padding, avatarSize.Width + padding * 2, avatarSize.Height + padding * 2);
                        AvatarPaintUtils.DrawAvatar(pe.Graphics, image, new Rectangle(new Point(x, y), avatarSize));

                        // When the distance is smaller than the avatar width, neighbouring avatars
                        // overlap.
                        x += this.AvatarDistanceDpi;
                    }
                    pe.Graphics.SmoothingMode = smothingMode;

                    x += 10;
                    var countText = this.avatarsCount.ToString();
                    var countTextSize = TextRenderer.MeasureText(countText, this.Font);
                    y = this.GetCenter(countTextSize.Height);
                    TextRenderer.DrawText(pe.Graphics, countText, this.Font, new Point(x, y), this.ForeColor);
                    x += countTextSize.Width + 5;

                    var firstSepStartX = x;

                    // The separator runs from the top to 2 px above the client bottom, at the same
                    // x that UpdateClientSize reserved.
                    pe.Graphics.DrawLine(pen, firstSepStartX, 0, firstSepStartX, this.ClientSize.Height - 2);

                    x += 5;

                    var size = ScaleUtils.Scale(this.ScaleFactor, this.addUserImageSize);
                    // Built only once per theme or DPI and tinted with the theme colour. OnPaint
                    // reuses it until a theme or DPI change drops it.
                    if (this.addUserImage == null)
                    {
                        var img = MultiResImageResources.NewContact.GetSuitableImageForSize(pe.Graphics, size, false);
                        this.addUserImage = CommonPaintUtils.MakeTintedImage(img, ThemeManager.Instance.GetActiveTheme(this).ChatAddMemberIconColor);
                    }

                    y = this.GetCenter(size.Height);

                    // The icon is centred in the area right of the separator. For example, a
                    // separator at 81 in a control 106 wide gives a 25 px area, so a 20 px icon
                    // lands at 81 + 12.5 - 10 = 83.5, truncated to 83.
                    var clientRectangle = new Rectangle(firstSepStartX, 0, this.Width - firstSepStartX, this.Height);

                    var x1 = (int)(clientRectangle.Left + (clientRectangle.Width / 2f) - (size.Width / 2f));
                    var y1 = (int)(clientRectangle.Top + (clientRectangle.Height / 2f) - (size.Height / 2f));

                    var plusLocation = new Rectangle(new Point(x1, y1), size);
                    pe.Graphics.DrawImage(this.addUserImage, plusLocation);
                    x += this.Padding.Right + size.Width;
                }

                base.OnPaint(pe);
            }
        }
        #endregion
        #region Helpers
        /// <summary>
        /// Lazily yields the contacts for the channel's first limit URIs. It looks each URI up by
        /// Url in the account's first contact home set. It yields nothing without an account, a
        /// channel or such a folder.
        /// </summary>
        private IEnumerable<IContact> GetMembers(int limit)
        {
            var account = this.Account;
            if (account != null)
            {
                var channel = this.Channel;
                if (channel == null)
                {
                    yield break;
                }

                var folder = account.GetHomeSet(FolderType.Contact).FirstOrDefault();
                if (folder == null)
                {
                    yield break;
                }

                // Take is applied before the lookup, so URIs with no matching contact reduce the
                // result rather than pulling in later members.
                foreach (var member in channel.URIs.Take(limit))
                {
                    var contact = folder.ContactItems.FindItemByComponentUid(member.Url);
                    if (contact != null)
                    {
                        yield return contact;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the top y that centres height inside the client area, with 1 px extra kept at
        /// the top and bottom. For example, client height 32, no padding and height 24 give 30 / 2
        /// - 12 + 1 = 4.
        /// </summary>
        private int GetCenter(int height)
        {
            var top = this.Padding.Top + 1;
            var bottom = this.Padding.Bottom + 1;

            return ((this.ClientSize.Height - top - bottom) / 2) - (height / 2) + top;
        }

        /// <summary>
        /// The cache is keyed only by ComponentUid, so the first size rendered for a contact is
        /// kept until ClearAvatarCache runs.
        /// </summary>
        private Image GetAvatar(IContact contact, Size size)
        {
            if (this.avatarCache.TryGetValue(contact.ComponentUid, out var avatar))
            {
                return avatar;
            }

            // The source avatar is disposed after rasterizing. The resulting image is stored and
            // owned by the cache.
            using (var img = AvatarHelper.GetChatAvatar(contact))
            {
                var image = img.GetImage(size);
                this.avatarCache[contact.ComponentUid] = image;
                return image;
            }
        }
        #endregion

        #region Animation
        protected override void OnMouseEnter(EventArgs e)
        {
            // Remembers the current background, then switches to the hover colour only when a
            // channel is set. Invalidate is needed because OnPaint fills the avatar rings with
            // BackColor.
            this.defaultBackColor = BackColor;
            if(this.Channel != null)
            {
                this.BackColor = ThemeManager.Instance.GetActiveTheme(this).ButtonColors.ButtonHoverBackColor;
            }
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.BackColor = this.defaultBackColor;
            this.Invalidate();
            base.OnMouseLeave(e);
        }
        #endregion

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    } // class ControlChannelMembers

} // namespace MailClient.UI.Controls
