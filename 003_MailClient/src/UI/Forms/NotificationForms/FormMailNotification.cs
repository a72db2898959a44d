/*
 * Shows incoming-mail notifications one at a time, with the sender's round avatar, a title taken
 * from a contact or the sender, and the subject as content. It also shows a "new mails" count
 * notification, which uses the application icon and hides the per-mail buttons. Previous and Next
 * step through the queued notifications, and a 1-based "n/m" counter tracks the position. Reply,
 * Flag and Delete do no mail work here: they check that a mail is shown and the form is not
 * ReadOnly, then raise events for the owner. The form listens to the avatar manager from handle
 * creation until Dispose, so a sender's avatar that downloads later replaces the one on display.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Avatar;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Resources;
using MailClient.Storage.Mail;
using MailClient.UI.Notifications;
using MailClient.Utils;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;
using MailClient.Common.UI;
using MailClient.Storage.Application.Mail;
using MailClient.Filters;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using System.Net.Http.Headers;
using System.Drawing.Drawing2D;
using MailClient.Common.UI.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Text;

namespace MailClient.UI.Forms.NotificationForms
{
  public class FormMailNotification : FormGenericNotification
  {
    /// <summary>
    /// Carries the notification to delete; MailItem hard-casts its Item, so it is null when the
    /// notification or item is null and throws if the item is some other type.
    /// </summary>
    public class DeleteMailEventArgs : EventArgs
    {
      public DeleteMailEventArgs(Notification notification)
      {
        Notification = notification;
      }

      public Notification Notification { get; set; }

      public MailItem MailItem => (MailItem)Notification?.Item;
    }

    public delegate void DeleteMailEventHandler(object sender, DeleteMailEventArgs e);

    private readonly DesktopAvatarManager avatarManager;

    /// <summary>
    /// Null when nothing is shown or the shown item is not a mail, such as the new-mails count.
    /// </summary>
    public MailItem CurrentMailItemNotification => CurrentNotification?.Item as MailItem;

    /// <summary>
    /// Stays false until the constructor has finished its setup, so OnLayout leaves contentRect
    /// alone during the layout passes that InitializeComponent triggers.
    /// </summary>
    private bool loaded;

    private ControlToolStripButton button_Flag;
    private ControlToolStripButton button_Delete;
    private ControlToolStripButton button_Reply;
    private ControlToolStripButton button_Previous;
    private ControlToolStripButton button_Next;
    private TableLayoutPanelEx tableLayoutPanel1;
    private LabelEx lblCount;

    /// <summary>
    /// Square of ImageHeight on each side; every avatar and icon image is rendered at this size.
    /// </summary>
    private readonly Size avatarSize;

    public event DeleteMailEventHandler DeleteMail;
    public event EventHandler FlagSet;
    public event EventHandler Reply;

    protected virtual void OnDeleteMail(DeleteMailEventArgs e)
    {
      if (DeleteMail != null)
        DeleteMail(this, e);
    }

    protected virtual void OnFlagSet(EventArgs e)
    {
      if (FlagSet != null)
        FlagSet(this, e);
    }

    protected virtual void OnReply(EventArgs e)
    {
      if (Reply != null)
        Reply(this, e);
    }

    /// <summary>
    /// Uses the account that owns the shown mail, and falls back to the base account when there is
    /// no mail or the lookup by AccountId returns null.
    /// </summary>
    public override IAccount CurrentNotificationAccount
    {
      get
      {
        var cn = CurrentNotification;

        if (cn is not null)
          if (cn.Item is MailItem mi)
            return Program.AccountManager.GetAccountById(mi.AccountId) ?? base.CurrentNotificationAccount;

        return base.CurrentNotificationAccount;
      }
    }

    protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.IncomingMail;

    /// <summary>
    /// Gray flag images, used for an unflagged mail; flagImageList2 holds the colored set, and
    /// setFlagImage swaps the two between normal and hover.
    /// </summary>
    private readonly MailClient.Common.UI.ImageList.ImageList flagImageList1 = new MailClient.Common.UI.ImageList.ImageList();
    private readonly MailClient.Common.UI.ImageList.ImageList flagImageList2 = new MailClient.Common.UI.ImageList.ImageList();
    /// <summary>
    /// True only while the delete confirmation is open, so the window does not fade out from under
    /// the prompt.
    /// </summary>
    private bool suppressFadeout;

    /// <summary>
    /// ORed with the base value, so either source can keep the window visible.
    /// </summary>
    protected override bool SuppressFadeout => base.SuppressFadeout || suppressFadeout;

    public FormMailNotification()
    {

      avatarManager = Program.AvatarManager;

      InitializeComponent();

      // For themes
      if (!UIUtils.DesignMode)
      {
        button_Flag.MouseOverImageList = flagImageList2;
        button_Next.ImageList = ImageResources.ArrowRightGray;
        button_Next.MouseOverImageList = ImageResources.ArrowRight;
        button_Previous.ImageList = ImageResources.ArrowLeftGray;
        button_Previous.MouseOverImageList = ImageResources.ArrowLeft;
        // On a dark notification background the arrow images are inverted so they stay visible.
        if (ThemeManager.Instance.GetActiveTheme(this).NotificationWindowBackgroundEnd.IsDarkColor())
        {
          button_Next.AllowImageInvert = button_Previous.AllowImageInvert = true;
          button_Next.ImageInvertBehavior = button_Previous.ImageInvertBehavior = ImageInvertBehavior.DesaturateAndInvert;
        }

        button_Reply.AllowImageInvert = button_Delete.AllowImageInvert = true;
        button_Reply.ImageInvertBehavior = button_Delete.ImageInvertBehavior = ImageInvertBehavior.GrayScaleAndInvert;
        button_Delete.ForeColor = button_Reply.ForeColor = Color.FromArgb(180, 180, 180);
        lblCount.ForeColor = BackColor.IsDarkColor() ? Color.FromArgb(180, 180, 180) : Color.FromArgb(100, 100, 100);
      }

      loaded = true;
      // Ensures room for header, two text lines, 2 px, the button row and padding; e.g. header 30,
      // font 15, button 22, padding 10 gives 30+30+2+22+10 = 94, and the designer height is kept
      // if larger.
      this.Height = Math.Max(this.Height, this.HeaderHeight + 2 * Font.Height + 2 + button_Next.Height + Padding.Vertical);

      avatarSize = new Size(ImageHeight, ImageHeight);

      flagImageList1 = MultiResImageResources.FlagGray;
      flagImageList2 = MultiResImageResources.Flag;
      button_Delete.ImageList = MultiResImageResources.Trash;
      button_Reply.ImageList = MultiResImageResources.Reply;

      updateBackgroundBitmap();
    }

    /// <summary>
    /// Subscribed here and removed in Dispose, so an update can only reach a form that has a
    /// handle.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
      if (!UIUtils.DesignMode)
      {
        avatarManager.AvatarUpdated += AvatarManager_AvatarUpdated;
      }

      base.OnHandleCreated(e);
    }

    protected override void Dispose(bool shouldDisposeManagedObjects)
    {
      if (!UIUtils.DesignMode)
      {
        avatarManager.AvatarUpdated -= AvatarManager_AvatarUpdated;
      }

      base.Dispose(shouldDisposeManagedObjects);
    }

    private void AvatarManager_AvatarUpdated(object sender, AvatarUpdatedEventArgs e)
    {
      if (!IsHandleCreated || IsDisposed)
        return;

      try
      {
        // The form can be disposed between the check above and this delegate running, so
        // IsDisposed is checked again inside, and the two exceptions that race can cause are
        // swallowed below.
        this.SafeInvoke(() =>
        {
          if (IsDisposed)
            return;

          // Null for a count notification, which therefore never takes a downloaded avatar.
          string? email = CurrentMailItemNotification?.Envelope.From?.Address;

          // Update only if the notified mail is present
          if (email is not null && e.Emails.Contains(email))
          {
            // The UIAvatar is disposed once the round image for avatarSize has been produced from
            // it.
            using (UIAvatar avatar = UIAvatar.FromDownloadedAvatar(email, e))
              Image = avatar.GetRoundImage(avatarSize);

            this.Invalidate();
          }
        });
      }
      catch (ObjectDisposedException) { }
      catch (InvalidOperationException) { }
    }

    /// <summary>
    /// Tells nullable analysis that the constructor leaves every control field set.
    /// </summary>
    [MemberNotNull(nameof(button_Flag), nameof(button_Delete), nameof(button_Reply), nameof(button_Previous), nameof(button_Next), nameof(tableLayoutPanel1), nameof(lblCount))]
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMailNotification));
      this.button_Flag = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
      this.button_Delete = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
      this.button_Reply = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
      this.button_Previous = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
      this.button_Next = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
      this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
      this.lblCount = new MailClient.Common.UI.Controls.LabelEx();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // button_Flag
      // 
      resources.ApplyResources(this.button_Flag, "button_Flag");
      this.button_Flag.ColorStyle = MailClient.Common.UI.Controls.ControlToolStrip.Colors.ColorStyle.Blue;
      this.button_Flag.Name = "button_Flag";
      this.button_Flag.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.OnlyImage;
      this.button_Flag.Click += new System.EventHandler(this.Flag);
      // 
      // button_Delete
      // 
      resources.ApplyResources(this.button_Delete, "button_Delete");
      this.button_Delete.ColorStyle = MailClient.Common.UI.Controls.ControlToolStrip.Colors.ColorStyle.Blue;
      this.button_Delete.Name = "button_Delete";
      this.button_Delete.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.OnlyImage;
      this.button_Delete.Click += new System.EventHandler(this.Delete);
      // 
      // button_Reply
      // 
      resources.ApplyResources(this.button_Reply, "button_Reply");
      this.button_Reply.ColorStyle = MailClient.Common.UI.Controls.ControlToolStrip.Colors.ColorStyle.Blue;
      this.button_Reply.Name = "button_Reply";
      this.button_Reply.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.OnlyImage;
      this.button_Reply.Click += new System.EventHandler(this.Replyaction);
      // 
      // button_Previous
      // 
      resources.ApplyResources(this.button_Previous, "button_Previous");
      this.button_Previous.ColorStyle = MailClient.Common.UI.Controls.ControlToolStrip.Colors.ColorStyle.Blue;
      this.button_Previous.Name = "button_Previous";
      this.button_Previous.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.OnlyImage;
      this.button_Previous.Click += new System.EventHandler(this.button_Previous_Click);
      // 
      // button_Next
      // 
      resources.ApplyResources(this.button_Next, "button_Next");
      this.button_Next.ColorStyle = MailClient.Common.UI.Controls.ControlToolStrip.Colors.ColorStyle.Blue;
      this.button_Next.Name = "button_Next";
      this.button_Next.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.OnlyImage;
      this.button_Next.Click += new System.EventHandler(this.button_Next_Click);
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel1.Controls.Add(this.button_Previous, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.lblCount, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.button_Next, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.button_Reply, 4, 0);
      this.tableLayoutPanel1.Controls.Add(this.button_Flag, 5, 0);
      this.tableLayoutPanel1.Controls.Add(this.button_Delete, 6, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // lblCount
      // 
      resources.ApplyResources(this.lblCount, "lblCount");
      this.lblCount.Name = "lblCount";
      // 
      // FormMailNotification
      // 
      this.AutoHeight = false;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.tableLayoutPanel1);
      this.HandCursorOverText = true;
      this.Name = "FormMailNotification";
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private void button_Previous_Click(object sender, EventArgs e)
    {
      showPreviousNotification();
    }

    private void button_Next_Click(object sender, EventArgs e)
    {
      showNextNotification();
    }

    /// <summary>
    /// Handles two cases, a mail or a new-mails count; for any other item it returns before
    /// updating the counter or calling the base method.
    /// </summary>
    protected override void OnDisplayedNotificationChanged(EventArgs e)
    {
      var mi = CurrentMailItemNotification;

      if (mi != null)
      {
        var from = mi.Envelope.From;
        // Among matching contacts, ones with a caption come first, then ones with an avatar; e.g.
        // a contact with only an avatar ranks below one with only a caption.
        var contact = Program.AccountManager.FindContactByEmailAndDisplayName(from.Address, from.Name).OrderBy(ci => ci.BaseCaption is null ? 1 : 0).ThenBy(ci => ci.Avatar is null ? 1 : 0).FirstOrDefault();
        // Contact caption if the setting allows it and the caption exists; otherwise the sender
        // name, or the address when the name is blank, e.g. "  " gives the address.
        Title = (Program.Settings.ShowNameFromContact ? contact?.BaseCaption : null) ?? (from.Name.Trim().Length > 0 ? from.Name : from.Address);
        Content = string.Empty;

        if ((mi as MailItem)?.EverSnoozed == true)
          Content += MailClient.Resources.UI.Notifications.SnoozedMailSubjectPrefix + " ";

        // A blank or whitespace-only subject shows the NoSubject text instead.
        Content += string.IsNullOrEmpty(mi.Envelope.Subject.Trim()) ? MailClient.Resources.UI.Controls_base.NoSubject : mi.Envelope.Subject;

        button_Reply.Show();
        button_Flag.Show();
        button_Delete.Show();

        this.setFlagImage();

        // With notifications queued, the avatar falls back from contact to address to name;
        // otherwise the default avatar is shown.
        if (this.notifications.Count > 0)
        {
          using (UIAvatar uiAvatar = AvatarHelper.GetAvatarWithFallback(contact, from.Address, avatarManager, from.Name))
          {
            this.Image = uiAvatar.GetRoundImage(avatarSize);
          }
        }
        else
        {
          using (UIAvatar avatar = UIAvatar.Default)
            Image = avatar.GetRoundImage(avatarSize);
        }
      }
      else
      {
        var n = CurrentNotification;

        if (n is not null && n.Item is NewMailsCount nmc)
        {
          var count = nmc.Value;
          // Uses the account name, or the short brand name when the account or its configuration
          // is missing.
          Title = n.Account?.Configuration?.AccountName ?? BrandingUtils.ShortBrandName;
          Content = string.Format(MailClient.Resources.UI.Notifications.YouHaveNewEmails, count);

          button_Reply.Hide();
          button_Flag.Hide();
          button_Delete.Hide();

          using (var icon = new Icon(BrandingUtils.ApplicationIcon, avatarSize))
            Image = icon.ToBitmap();
        }
        else
          return;
      }

      // Index is 0-based, so the first of three shows "1/3".
      lblCount.Text = string.Format("{0}/{1}", currentNotificationIndex + 1, this.notifications.Count);

      base.OnDisplayedNotificationChanged(e);
    }

    protected override void OnNotificationCountChanged(EventArgs e)
    {
      base.OnNotificationCountChanged(e);

      // Navigation and counter appear only when more than one notification is queued.
      button_Previous.Visible = lblCount.Visible = button_Next.Visible = this.notifications.Count > 1;
      lblCount.Text = string.Format("{0}/{1}", currentNotificationIndex + 1, this.notifications.Count);

      this.PerformLayout();
    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
      base.OnLayout(levent);

      // Layout moves contentRect.Top so be sure to readjust it after handling it
      if (loaded)
      {
        // Base layout moves contentRect.Top, so the height is reset after it to exactly two text
        // lines plus 2 px.
        contentRect.Height = this.Font.Height * 2 + 2;// only two lines
      }
    }

    /// <summary>
    /// A flagged mail shows the colored flag and gray on hover, and an unflagged one the reverse;
    /// the inversion only applies in the flagged state.
    /// </summary>
    private void setFlagImage()
    {
      bool flag = CurrentMailItemNotification != null && ((CurrentMailItemNotification.Flags & MailFlags.Flagged) == MailFlags.Flagged);

      this.button_Flag.ImageList = flag ? flagImageList2 : flagImageList1;
      this.button_Flag.MouseOverImageList = flag ? flagImageList1 : flagImageList2;

      this.button_Flag.AllowImageInvert = true;
      this.button_Flag.ImageInvertBehavior = flag ? ImageInvertBehavior.DesaturateAndInvert : ImageInvertBehavior.Nothing;
    }

    #region Toolstrip

    private void Replyaction(object sender, EventArgs ea)
    {
      if (CurrentMailItemNotification != null)
        if (!this.ReadOnly)
          OnReply(EventArgs.Empty);
    }

    private void Flag(object sender, EventArgs ea)
    {
      if (CurrentMailItemNotification != null && !this.ReadOnly)
      {
        OnFlagSet(EventArgs.Empty);
        // Refreshed after the event, so it reads Flags after the handler has had its chance to
        // change them.
        this.setFlagImage();
      }
    }

    private void Delete(object sender, EventArgs ea)
    {
      if (CurrentMailItemNotification == null || ReadOnly)
        return;

      // Captured before the prompt, so the event names the notification that was shown when Delete
      // was clicked.
      var notification = new DeleteMailEventArgs(CurrentNotification);

      suppressFadeout = true;

      // Also passes whether Shift alone is held; if deletion is not allowed, fade-out is restored
      // and no event is raised.
      if (!UIUtils.AllowDeleteMails([CurrentMailItemNotification], ModifierKeys == Keys.Shift))
      {
        suppressFadeout = false;
        return;
      }

      suppressFadeout = false;

      OnDeleteMail(notification);
    }
    #endregion

  }
}
