namespace MailClient.UI.Controls
{
    partial class ControlAccountTesterItem
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlAccountTesterItem));
            this.groupMain = new MailClient.Common.UI.Controls.SeparatorBox();
            this.tableMain = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.panelImage = new System.Windows.Forms.PictureBox();
            this.controlWaiting = new MailClient.Common.UI.Controls.ControlWaiting();
            this.labelStatus = new MailClient.Common.UI.Controls.LabelEx();
            this.buttonFix = new MailClient.Common.UI.Controls.ControlButton();
            this.groupMain.SuspendLayout();
            this.tableMain.SuspendLayout();
            this.panelStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelImage)).BeginInit();
            this.SuspendLayout();
            // 
            // groupMain
            // 
            resources.ApplyResources(this.groupMain, "groupMain");
            this.groupMain.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.Group;
            this.groupMain.Controls.Add(this.tableMain);
            this.groupMain.Name = "groupMain";
            // 
            // tableMain
            // 
            resources.ApplyResources(this.tableMain, "tableMain");
            this.tableMain.Controls.Add(this.panelStatus, 0, 0);
            this.tableMain.Controls.Add(this.labelStatus, 1, 0);
            this.tableMain.Controls.Add(this.buttonFix, 2, 0);
            this.tableMain.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableMain.Name = "tableMain";
            this.tableMain.Layout += new System.Windows.Forms.LayoutEventHandler(this.tableMain_Layout);
            // 
            // panelStatus
            // 
            resources.ApplyResources(this.panelStatus, "panelStatus");
            this.panelStatus.Controls.Add(this.panelImage);
            this.panelStatus.Controls.Add(this.controlWaiting);
            this.panelStatus.Name = "panelStatus";
            // 
            // panelImage
            // 
            resources.ApplyResources(this.panelImage, "panelImage");
            this.panelImage.Name = "panelImage";
            this.panelImage.TabStop = false;
            // 
            // controlWaiting
            // 
            this.controlWaiting.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.controlWaiting, "controlWaiting");
            this.controlWaiting.Name = "controlWaiting";
            this.controlWaiting.ShowInAutomationContentView = false;
            this.controlWaiting.TabStop = false;
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.NoClipping = false;
            // 
            // buttonFix
            // 
            resources.ApplyResources(this.buttonFix, "buttonFix");
            this.buttonFix.Name = "buttonFix";
            this.buttonFix.Click += new System.EventHandler(this.buttonFix_Click);
            // 
            // ControlAccountTesterItem
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupMain);
            this.Name = "ControlAccountTesterItem";
            this.groupMain.ResumeLayout(false);
            this.groupMain.PerformLayout();
            this.tableMain.ResumeLayout(false);
            this.tableMain.PerformLayout();
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MailClient.Common.UI.Controls.SeparatorBox groupMain;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableMain;
        private MailClient.Common.UI.Controls.ControlButton buttonFix;
        private MailClient.Common.UI.Controls.LabelEx labelStatus;
        private MailClient.Common.UI.Controls.ControlWaiting controlWaiting;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.PictureBox panelImage;
    }
}
