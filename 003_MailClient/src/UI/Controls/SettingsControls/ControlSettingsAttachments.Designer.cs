namespace MailClient.UI.Controls.SettingsControls
{
    partial class ControlSettingsAttachments
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MailClient.Common.UI.Controls.SeparatorBox group_Atachments_Attachments;
        private Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGrid_Confirmations_Attachments;
        private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        private Common.UI.Controls.SeparatorBox group_Attachments_CloudStorage;
        private Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGrid_CloudStorage_Providers;
        private Common.UI.Controls.FlowLayoutPanelEx flowLayouPanelCloudStorageProvidersButtons;
        private Common.UI.Controls.ControlButton controlButton_Add;
        private Common.UI.Controls.ControlButton controlButton_Remove;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Add_Custom;
        private MailClient.Common.UI.Controls.ControlButton controlButton_SetDefault;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettingsAttachments));
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.group_Atachments_Attachments = new MailClient.Common.UI.Controls.SeparatorBox();
            this.dataGrid_Confirmations_Attachments = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
            this.group_Attachments_CloudStorage = new MailClient.Common.UI.Controls.SeparatorBox();
            this.dataGrid_CloudStorage_Providers = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
            this.flowLayouPanelCloudStorageProvidersButtons = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
            this.controlButton_Add = new MailClient.Common.UI.Controls.ControlButton();
            this.menuItem_Add_Custom = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
            this.controlButton_Remove = new MailClient.Common.UI.Controls.ControlButton();
            this.controlButton_SetDefault = new MailClient.Common.UI.Controls.ControlButton();
            this.group_Atachments_Attachments.SuspendLayout();
            this.tableLayoutMain.SuspendLayout();
            this.group_Attachments_CloudStorage.SuspendLayout();
            this.flowLayouPanelCloudStorageProvidersButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // group_Atachments_Attachments
            // 
            resources.ApplyResources(this.group_Atachments_Attachments, "group_Atachments_Attachments");
            this.group_Atachments_Attachments.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.GroupBoxWithoutText;
            this.group_Atachments_Attachments.Controls.Add(this.dataGrid_Confirmations_Attachments);
            this.group_Atachments_Attachments.Name = "group_Atachments_Attachments";
            // 
            // dataGrid_Confirmations_Attachments
            // 
            this.dataGrid_Confirmations_Attachments.AllowGroupHeaderSelection = false;
            this.dataGrid_Confirmations_Attachments.AutomaticallyResizeColumnsToFit = true;
            this.dataGrid_Confirmations_Attachments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.dataGrid_Confirmations_Attachments, "dataGrid_Confirmations_Attachments");
            this.dataGrid_Confirmations_Attachments.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.FromInside;
            this.dataGrid_Confirmations_Attachments.Name = "dataGrid_Confirmations_Attachments";
            this.dataGrid_Confirmations_Attachments.CellClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.dataGrid_Confirmations_Attachments_CellClicked);
            this.dataGrid_Confirmations_Attachments.NeedMasterDetailDataSource += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridNeedMasterDetailDataSourceEventArgs>(this.dataGrid_Confirmations_Attachments_NeedMasterDetailDataSource);
            // 
            // tableLayoutMain
            // 
            resources.ApplyResources(this.tableLayoutMain, "tableLayoutMain");
            this.tableLayoutMain.Controls.Add(this.group_Atachments_Attachments, 0, 0);
            this.tableLayoutMain.Controls.Add(this.group_Attachments_CloudStorage, 0, 1);
            this.tableLayoutMain.Name = "tableLayoutMain";
            // 
            // group_Attachments_CloudStorage
            // 
            resources.ApplyResources(this.group_Attachments_CloudStorage, "group_Attachments_CloudStorage");
            this.group_Attachments_CloudStorage.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.GroupBoxWithoutText;
            this.group_Attachments_CloudStorage.Controls.Add(this.dataGrid_CloudStorage_Providers);
            this.group_Attachments_CloudStorage.Controls.Add(this.flowLayouPanelCloudStorageProvidersButtons);
            this.group_Attachments_CloudStorage.Name = "group_Attachments_CloudStorage";
            // 
            // dataGrid_CloudStorage_Providers
            // 
            this.dataGrid_CloudStorage_Providers.AllowGroupHeaderSelection = false;
            this.dataGrid_CloudStorage_Providers.AutomaticallyResizeColumnsToFit = true;
            this.dataGrid_CloudStorage_Providers.FullRowSelect = true;
            resources.ApplyResources(this.dataGrid_CloudStorage_Providers, "dataGrid_CloudStorage_Providers");
            this.dataGrid_CloudStorage_Providers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataGrid_CloudStorage_Providers.Name = "dataGrid_CloudStorage_Providers";
            this.dataGrid_CloudStorage_Providers.SelectedIndicesChanged += new System.EventHandler<System.EventArgs>(this.dataGrid_CloudStorage_Providers_SelectedIndicesChanged);
            this.dataGrid_CloudStorage_Providers.CellClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.dataGrid_CloudStorage_Providers_CellClicked);
            this.dataGrid_CloudStorage_Providers.CellNeedText += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.dataGrid_CloudStorage_Providers_CellNeedText);
            this.dataGrid_CloudStorage_Providers.CellNeedImage += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.dataGrid_CloudStorage_Providers_CellNeedImage);
            // 
            // flowLayouPanelCloudStorageProvidersButtons
            // 
            resources.ApplyResources(this.flowLayouPanelCloudStorageProvidersButtons, "flowLayouPanelCloudStorageProvidersButtons");
            this.flowLayouPanelCloudStorageProvidersButtons.Controls.Add(this.controlButton_Add);
            this.flowLayouPanelCloudStorageProvidersButtons.Controls.Add(this.controlButton_Remove);
            this.flowLayouPanelCloudStorageProvidersButtons.Controls.Add(this.controlButton_SetDefault);
            this.flowLayouPanelCloudStorageProvidersButtons.Name = "flowLayouPanelCloudStorageProvidersButtons";
            // 
            // controlButton_Add
            // 
            this.controlButton_Add.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Add_Custom});
            this.controlButton_Add.DropDownSplit = false;
            resources.ApplyResources(this.controlButton_Add, "controlButton_Add");
            this.controlButton_Add.Name = "controlButton_Add";
            this.controlButton_Add.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.controlButton_Add_DropDownOpening);
            // 
            // menuItem_Add_Custom
            // 
            this.menuItem_Add_Custom.Name = "menuItem_Add_Custom";
            resources.ApplyResources(this.menuItem_Add_Custom, "menuItem_Add_Custom");
            this.menuItem_Add_Custom.Click += new System.EventHandler(this.menuItem_Add_Custom_Click);
            // 
            // controlButton_Remove
            // 
            resources.ApplyResources(this.controlButton_Remove, "controlButton_Remove");
            this.controlButton_Remove.Name = "controlButton_Remove";
            this.controlButton_Remove.Click += new System.EventHandler(this.controlButton_Remove_Click);
            // 
            // controlButton_SetDefault
            // 
            resources.ApplyResources(this.controlButton_SetDefault, "controlButton_SetDefault");
            this.controlButton_SetDefault.Name = "controlButton_SetDefault";
            this.controlButton_SetDefault.Click += new System.EventHandler(this.controlButton_SetDefault_Click);
            // 
            // ControlSettingsAttachments
            // 
            this.Controls.Add(this.tableLayoutMain);
            this.Name = "ControlSettingsAttachments";
            resources.ApplyResources(this, "$this");
            this.group_Atachments_Attachments.ResumeLayout(false);
            this.tableLayoutMain.ResumeLayout(false);
            this.tableLayoutMain.PerformLayout();
            this.group_Attachments_CloudStorage.ResumeLayout(false);
            this.group_Attachments_CloudStorage.PerformLayout();
            this.flowLayouPanelCloudStorageProvidersButtons.ResumeLayout(false);
            this.flowLayouPanelCloudStorageProvidersButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
