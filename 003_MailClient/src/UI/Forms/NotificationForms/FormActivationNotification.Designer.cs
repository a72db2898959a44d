namespace MailClient.UI.Forms.NotificationForms
{
    partial class FormActivationNotification
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormActivationNotification));
            this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.button_Yes = new MailClient.UI.Controls.ControlButtonAutoSize();
            this.button_No = new MailClient.UI.Controls.ControlButtonAutoSize();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.Controls.Add(this.button_Yes, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.button_No, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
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
            // FormActivationNotification
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FormActivationNotification";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel1;
        private MailClient.UI.Controls.ControlButtonAutoSize button_Yes;
        private MailClient.UI.Controls.ControlButtonAutoSize button_No;
    }
}
