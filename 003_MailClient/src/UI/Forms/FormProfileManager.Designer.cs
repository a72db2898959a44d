using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Forms
{

    /// <summary>
    /// Multiple client profile selection dialog window.
    /// </summary>
    partial class FormProfileManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProfileManager));
            this.buttonStart = new MailClient.Common.UI.Controls.ControlButton();
            this.buttonCancel = new MailClient.Common.UI.Controls.ControlButton();
            this.dataGridProfiles = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
            this.contextMenuDatagrid = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
            this.contextMenuItem_RenameProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_DeleteProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCreateProfile = new MailClient.Common.UI.Controls.ControlButton();
            this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
            this.label_ProfileManager = new MailClient.Common.UI.Controls.LabelEx();
            this.checkbox_WorkOffline = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.contextMenuDatagrid.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonStart
            // 
            resources.ApplyResources(this.buttonStart, "buttonStart");
            this.buttonStart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // dataGridProfiles
            // 
            this.dataGridProfiles.AutomaticallyResizeColumnsToFit = true;
            resources.ApplyResources(this.dataGridProfiles, "dataGridProfiles");
            this.dataGridProfiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.dataGridProfiles, 4);
            this.dataGridProfiles.ContentTooltipMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.ToolTipMode.ShowOnPath;
            this.dataGridProfiles.ContextMenuStrip = this.contextMenuDatagrid;
            this.dataGridProfiles.FullRowSelect = true;
            this.dataGridProfiles.Name = "dataGridProfiles";
            this.dataGridProfiles.ShowColumnHeader = false;
            this.dataGridProfiles.CellDoubleClicked += this.dataGridProfiles_CellDoubleClicked;
            this.dataGridProfiles.CellNeedToolTip += this.dataGridProfiles_CellNeedToolTip;
            // 
            // contextMenuDatagrid
            // 
            this.contextMenuDatagrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItem_RenameProfile,
            this.contextMenuItem_DeleteProfile});
            this.contextMenuDatagrid.Name = "contextMenuStripEx1";
            resources.ApplyResources(this.contextMenuDatagrid, "contextMenuDatagrid");
            // 
            // contextMenuItem_RenameProfile
            // 
            this.contextMenuItem_RenameProfile.Name = "contextMenuItem_RenameProfile";
            resources.ApplyResources(this.contextMenuItem_RenameProfile, "contextMenuItem_RenameProfile");
            this.contextMenuItem_RenameProfile.Click += this.contextMenuItem_RenameProfile_Click;
            // 
            // contextMenuItem_DeleteProfile
            // 
            this.contextMenuItem_DeleteProfile.Name = "contextMenuItem_DeleteProfile";
            resources.ApplyResources(this.contextMenuItem_DeleteProfile, "contextMenuItem_DeleteProfile");
            this.contextMenuItem_DeleteProfile.Click += this.contextMenuItem_DeleteProfile_Click;
            // 
            // buttonCreateProfile
            // 
            resources.ApplyResources(this.buttonCreateProfile, "buttonCreateProfile");
            this.buttonCreateProfile.Name = "buttonCreateProfile";
            this.buttonCreateProfile.Click += this.buttonAdd_Click;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.dataGridProfiles, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonCreateProfile, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonStart, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.label_ProfileManager, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkbox_WorkOffline, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label_ProfileManager
            // 
            resources.ApplyResources(this.label_ProfileManager, "label_ProfileManager");
            this.tableLayoutPanel1.SetColumnSpan(this.label_ProfileManager, 4);
            this.label_ProfileManager.Name = "label_ProfileManager";
            // 
            // checkbox_WorkOffline
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.checkbox_WorkOffline, 4);
            resources.ApplyResources(this.checkbox_WorkOffline, "checkbox_WorkOffline");
            this.checkbox_WorkOffline.Name = "checkbox_WorkOffline";
            // 
            // FormProfileManager
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.buttonStart;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProfileManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += this.FormProfileManager_Load;
            this.contextMenuDatagrid.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGridProfiles;
        private MailClient.Common.UI.Controls.ControlButton buttonStart;
        private MailClient.Common.UI.Controls.ControlButton buttonCancel;
        private MailClient.Common.UI.Controls.ControlButton buttonCreateProfile;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel1;
        private MailClient.Common.UI.Controls.LabelEx label_ProfileManager;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox checkbox_WorkOffline;
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenuDatagrid;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem_RenameProfile;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem_DeleteProfile;
    }
}
