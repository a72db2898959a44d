/*
 * Shows a reminder notification with a single dismiss button pinned to the bottom-right corner.
 * Layout keeps the content area ending at the button's top edge. Clicking the button invokes the
 * public Dismiss delegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using MailClient.Mail;
using MailClient.Resources;
using MailClient.UI.Controls;
using MailClient.Utils;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;
using MailClient.Common.UI;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace MailClient.UI.Forms.NotificationForms
{
  public class FormMailReminderNotification : FormGenericNotification
  {
    private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton button_dismiss;

    public EventHandler Dismiss;
    protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.Reminder;

    public FormMailReminderNotification()
    {
      InitializeComponent();

      button_dismiss.ImageList = MultiResImageResources.Dismiss;
    }

    [MemberNotNull(nameof(button_dismiss))]
    private void InitializeComponent()
    {
      this.button_dismiss = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // button_dismiss
      // 
      this.button_dismiss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button_dismiss.Location = new System.Drawing.Point(289, 84);
      this.button_dismiss.Name = "button_dismiss";
      this.button_dismiss.Size = new System.Drawing.Size(22, 22);
      this.button_dismiss.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.OnlyImage;
      this.button_dismiss.TabIndex = 1;
      this.button_dismiss.Click += new System.EventHandler(this.DismissEventHandler);
      // 
      // FormMailReminderNotification
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(310, 115);
      this.Controls.Add(this.button_dismiss);
      this.Name = "FormMailReminderNotification";
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
      base.OnLayout(levent);
      if (!UIUtils.DesignMode)
      {
        // Right edge minus padding, width and 1 px; e.g. width 310, padding 8, button 22 gives 310
        // − 8 − 22 − 1 = 279.
        this.button_dismiss.Left = this.Width - this.Padding.Right - this.button_dismiss.Width - 1;
        this.button_dismiss.Top = this.Height - this.Padding.Bottom - this.button_dismiss.Height;

        // Content ends where the button starts, so the text never overlaps it.
        this.contentRect.Height = this.button_dismiss.Top - this.contentRect.Top;
      }
    }

    private void DismissEventHandler(object sender, EventArgs ea)
    {
      Dismiss?.Invoke(this, EventArgs.Empty);
    }
  }
}
