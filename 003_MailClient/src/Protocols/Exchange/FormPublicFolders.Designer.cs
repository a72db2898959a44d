namespace MailClient.Protocols.Exchange
{
	partial class FormPublicFolders
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPublicFolders));
			this.nodeTreeAdditionalMenu = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
			this.subscribeAllSubfoldersItem = new System.Windows.Forms.ToolStripMenuItem();
			this.unsubscribeAllSubfoldersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.OkSaveCancelTableLayoutPanel();
			this.controlTreeView1 = new MailClient.Common.UI.Controls.ControlTreeView.ControlTreeView();
			this.buttonOk = new MailClient.Common.UI.Controls.ControlButton();
			this.buttonCancel = new MailClient.Common.UI.Controls.ControlButton();
			this.nodeTreeAdditionalMenu.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// nodeTreeAdditionalMenu
			// 
			this.nodeTreeAdditionalMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.subscribeAllSubfoldersItem,
            this.unsubscribeAllSubfoldersMenuItem});
			this.nodeTreeAdditionalMenu.Name = "nodeTreeAdditionalMenu";
			resources.ApplyResources(this.nodeTreeAdditionalMenu, "nodeTreeAdditionalMenu");
			this.nodeTreeAdditionalMenu.Opening += new System.ComponentModel.CancelEventHandler(this.nodeTreeAdditionalMenu_Opening);
			this.nodeTreeAdditionalMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.nodeTreeAdditionalMenu_ItemClicked);
			// 
			// subscribeAllSubfoldersItem
			// 
			this.subscribeAllSubfoldersItem.Name = "subscribeAllSubfoldersItem";
			resources.ApplyResources(this.subscribeAllSubfoldersItem, "subscribeAllSubfoldersItem");
			// 
			// unsubscribeAllSubfoldersMenuItem
			// 
			this.unsubscribeAllSubfoldersMenuItem.Name = "unsubscribeAllSubfoldersMenuItem";
			resources.ApplyResources(this.unsubscribeAllSubfoldersMenuItem, "unsubscribeAllSubfoldersMenuItem");
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.controlTreeView1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonOk, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// controlTreeView1
			// 
			this.controlTreeView1.AllowNodeImageInvert = true;
			this.controlTreeView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel1.SetColumnSpan(this.controlTreeView1, 2);
			this.controlTreeView1.ContextMenuStrip = this.nodeTreeAdditionalMenu;
			resources.ApplyResources(this.controlTreeView1, "controlTreeView1");
			this.controlTreeView1.Name = "controlTreeView1";
			this.controlTreeView1.NodeAdditionalMenu = this.nodeTreeAdditionalMenu;
			this.controlTreeView1.SelectedInactiveNodeForeColor = System.Drawing.Color.Empty;
			this.controlTreeView1.SelectedNodeForeColor = System.Drawing.Color.Empty;
			this.controlTreeView1.ShowCheckboxes = true;
			this.controlTreeView1.NodeCheckedChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTreeView.TreeNodeEventArgs>(this.controlTreeView1_NodeCheckedChanged);
			this.controlTreeView1.NodeExpanding += new System.EventHandler<MailClient.Common.UI.Controls.ControlTreeView.TreeViewCancelEventArgs>(this.ControlTreeView_NodeExpanding);
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// FormPublicFolders
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tableLayoutPanel1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPublicFolders";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPublicFolders_FormClosing);
			this.Load += new System.EventHandler(this.FormPublicFolders_Load);
			this.nodeTreeAdditionalMenu.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private MailClient.Common.UI.Controls.OkSaveCancelTableLayoutPanel tableLayoutPanel1;
		private MailClient.Common.UI.Controls.ContextMenuStripEx nodeTreeAdditionalMenu;
		private System.Windows.Forms.ToolStripMenuItem subscribeAllSubfoldersItem;
		private System.Windows.Forms.ToolStripMenuItem unsubscribeAllSubfoldersMenuItem;
		private MailClient.Common.UI.Controls.ControlButton buttonCancel;
		private MailClient.Common.UI.Controls.ControlTreeView.ControlTreeView controlTreeView1;
		private MailClient.Common.UI.Controls.ControlButton buttonOk;
	}
}
