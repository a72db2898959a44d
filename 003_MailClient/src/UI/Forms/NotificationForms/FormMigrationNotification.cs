/*
 * Asks the user, through Yes, No and Later buttons, about a previous version of the branded
 * application. Because autoHide is turned off, the window stays until one of the buttons is used.
 * Each button first removes the current notification and then raises its own event, so a
 * subscriber sees the notification already gone. Layout shrinks the content area to end at the top
 * of the button row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.UI.Controls;
using MailClient.Resources;
using MailClient.Utils;
using MailClient.Properties;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;
using MailClient.Common.UI;

namespace MailClient.UI.Forms.NotificationForms
{
  public class FormMigrationNotification : FormGenericNotification
  {

    public event EventHandler YesClicked;
    public event EventHandler NoClicked;
    public event EventHandler LaterClicked;

    /// <summary>
    /// Set only after the constructor has run, so OnLayout skips contentRect during
    /// InitializeComponent.
    /// </summary>
    private bool loaded = false;

    private System.ComponentModel.IContainer components = null;
    private MailClient.UI.Controls.ControlButtonAutoSize button_Yes;
    private MailClient.UI.Controls.ControlButtonAutoSize button_No;
    private MailClient.UI.Controls.ControlButtonAutoSize button_Later;
    private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel1;

    protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.Updates;

    public FormMigrationNotification()
    {
      InitializeComponent();
      button_Yes.Click += delegate (object sender, EventArgs e) { Yes(); };
      button_No.Click += delegate (object sender, EventArgs e) { No(); };
      button_Later.Click += delegate (object sender, EventArgs e) { Later(); };

      // Keeps the prompt open until a button is chosen, rather than letting it hide on its own.
      this.autoHide = false;

      loaded = true;
    }

    protected override void OnDisplayedNotificationChanged(EventArgs e)
    {
      // With no notification there is nothing to fill in, so the text is left unchanged and the
      // base method is not called.
      if (this.CurrentNotification == null)
        return;

      Title = MailClient.Resources.UI.Notifications.MigrationTitle;
      Content = string.Format(MailClient.Resources.UI.Notifications.PreviousVersion, BrandingUtils.BrandName);
      
      base.OnDisplayedNotificationChanged(e);
    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
      base.OnLayout(levent);

      // Layout moves contentRect.Top so be sure to readjust it after handling it
      if (loaded)
      {
        // Base layout moves contentRect.Top, so the height is recomputed afterwards to stop at the
        // button panel.
        contentRect.Height = tableLayoutPanel1.Top - contentRect.Top;
      }
    }

    protected void Yes()
    {
      // The notification is removed before the event fires, and the same order holds in No and
      // Later.
      removeCurrentNotification();
      if (YesClicked != null)
        YesClicked(this, EventArgs.Empty);
    }

    protected void No()
    {
      removeCurrentNotification();
      if (NoClicked != null)
        NoClicked(this, EventArgs.Empty);
    }

    protected void Later()
    {
      removeCurrentNotification();
      if (LaterClicked != null)
        LaterClicked(this, EventArgs.Empty);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMigrationNotification));
      this.button_Yes = new MailClient.UI.Controls.ControlButtonAutoSize();
      this.button_No = new MailClient.UI.Controls.ControlButtonAutoSize();
      this.button_Later = new MailClient.UI.Controls.ControlButtonAutoSize();
      this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // button_Yes
      // 
      resources.ApplyResources(this.button_Yes, "button_Yes");
      this.button_Yes.BackColor = System.Drawing.Color.Transparent;
      this.button_Yes.BackgroundImageCornerPixels = 5;
      this.button_Yes.BitmapSource = MailClient.Properties.Resources.btnBlue;
      this.button_Yes.DisabledBitmapSource = null;
      this.button_Yes.ForeColor = System.Drawing.Color.White;
      this.button_Yes.Image = null;
      this.button_Yes.Name = "button_Yes";
      this.button_Yes.Type = MailClient.UI.Controls.controlButton.ButtonType.PushAndHighlight;
      // 
      // button_No
      // 
      resources.ApplyResources(this.button_No, "button_No");
      this.button_No.BackColor = System.Drawing.Color.Transparent;
      this.button_No.BackgroundImageCornerPixels = 5;
      this.button_No.BitmapSource = MailClient.Properties.Resources.btnBlue;
      this.button_No.DisabledBitmapSource = null;
      this.button_No.ForeColor = System.Drawing.Color.White;
      this.button_No.Image = null;
      this.button_No.Name = "button_No";
      this.button_No.Type = MailClient.UI.Controls.controlButton.ButtonType.PushAndHighlight;
      // 
      // button_Later
      // 
      resources.ApplyResources(this.button_Later, "button_Later");
      this.button_Later.BackColor = System.Drawing.Color.Transparent;
      this.button_Later.BackgroundImageCornerPixels = 5;
      this.button_Later.BitmapSource = MailClient.Properties.Resources.btnBlue;
      this.button_Later.DisabledBitmapSource = null;
      this.button_Later.ForeColor = System.Drawing.Color.White;
      this.button_Later.Image = null;
      this.button_Later.Name = "button_Later";
      this.button_Later.Type = MailClient.UI.Controls.controlButton.ButtonType.PushAndHighlight;
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel1.Controls.Add(this.button_Yes, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.button_No, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.button_Later, 3, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // FormMigrationNotification
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "FormMigrationNotification";
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

  }
}
