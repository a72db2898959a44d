/*
 * Shows an authorization notification with only a title and content, and fixes the content area at
 * two text lines.
 */
using MailClient.Mail;
using MailClient.UI.Controls;
using MailClient.UI.Notifications;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms.NotificationForms
{
  public class FormOAuthNotification : FormGenericNotification
  {
    public EventHandler Dismiss;

    protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.Authorization;

    public FormOAuthNotification()
    {
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // FormOAuthNotification
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(310, 115);
      this.Name = "FormOAuthNotification";
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
      base.OnLayout(levent);
      if (!UIUtils.DesignMode)
      {
        // Two font heights plus 2 px, e.g. a 15 px font gives 32, reset after base layout has
        // moved contentRect.
        contentRect.Height = this.Font.Height * 2 + 2;// only two lines
      }
    }
   
    private void DismissEventHandler(object sender, EventArgs ea)
    {
      Dismiss?.Invoke(this, EventArgs.Empty);
    }
  }
}
