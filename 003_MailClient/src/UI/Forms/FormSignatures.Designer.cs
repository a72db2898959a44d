using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Forms
{
	partial class formSignatures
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formSignatures));
			this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.labelSignatures = new MailClient.Common.UI.Controls.LabelEx();
			this.doubleBufferPanel1 = new MailClient.Common.UI.Controls.DoubleBufferPanel();
			this.controlDataGridSignatures = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
			this.labelSinaturePreview = new MailClient.Common.UI.Controls.LabelEx();
			this.doubleBufferPanel2 = new MailClient.Common.UI.Controls.DoubleBufferPanel();
			this.cefWebBrowserEx = new MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx();
			this.realPosition1 = new MailClient.RestoreState.RealPosition(this.components);
			this.stripButton_Import = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_SaveAs = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_QRExport = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Edit = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Refresh = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Delete = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.toolStrip_Center.SuspendLayout();
			this.panel_Content.SuspendLayout();
			this.toolStrip_Left.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.doubleBufferPanel1.SuspendLayout();
			this.doubleBufferPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.realPosition1)).BeginInit();
			this.SuspendLayout();
			// 
			// stripButton_ActionButton
			// 
			this.stripButton_ActionButton.ImageList.AddImage(global::MailClient.Resources_MultiResImages.New_16, MailClient.Common.UI.ImageList.ImageListSize.Size16x16);
			this.stripButton_ActionButton.ImageList.AddImage(global::MailClient.Resources_MultiResImages.New_20, MailClient.Common.UI.ImageList.ImageListSize.Size20x20);
			this.stripButton_ActionButton.ImageList.AddImage(global::MailClient.Resources_MultiResImages.New_24, MailClient.Common.UI.ImageList.ImageListSize.Size24x24);
			this.stripButton_ActionButton.ImageList.AddImage(global::MailClient.Resources_MultiResImages.New_32, MailClient.Common.UI.ImageList.ImageListSize.Size32x32);
			this.stripButton_ActionButton.ImageList.AddImage(global::MailClient.Resources_MultiResImages.New_48, MailClient.Common.UI.ImageList.ImageListSize.Size48x48);
			this.stripButton_ActionButton.ImageList.AddImage(global::MailClient.Resources_MultiResImages.New_64, MailClient.Common.UI.ImageList.ImageListSize.Size64x64);
			this.stripButton_ActionButton.ImageList.AddImage(global::MailClient.Resources_MultiResImages.New_128, MailClient.Common.UI.ImageList.ImageListSize.Size128x128);
			resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
			this.stripButton_ActionButton.Click += new System.EventHandler(this.stripButton_New_Click);
			this.toolStrip_Center.Controls.Add(this.stripButton_Import);
			this.toolStrip_Center.Controls.Add(this.stripButton_SaveAs);
			this.toolStrip_Center.Controls.Add(this.stripButton_QRExport);
			this.toolStrip_Center.Controls.Add(this.stripButton_Edit);
			this.toolStrip_Center.Controls.Add(this.stripButton_Refresh);
			this.toolStrip_Center.Controls.Add(this.stripButton_Delete);
			this.toolStrip_Center.Items.Add(this.stripButton_Import);
			this.toolStrip_Center.Items.Add(this.stripButton_SaveAs);
			this.toolStrip_Center.Items.Add(this.stripButton_QRExport);
			this.toolStrip_Center.Items.Add(this.stripButton_Edit);
			this.toolStrip_Center.Items.Add(this.stripButton_Refresh);
			this.toolStrip_Center.Items.Add(this.stripButton_Delete);
			resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
			// 
			// panel_Content
			// 
			this.panel_Content.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.panel_Content, "panel_Content");
			// 
			// toolStrip_Left
			// 
			resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelSignatures, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.doubleBufferPanel1, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelSinaturePreview, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.doubleBufferPanel2, 1, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// labelSignatures
			// 
			resources.ApplyResources(this.labelSignatures, "labelSignatures");
			this.labelSignatures.Name = "labelSignatures";
			// 
			// doubleBufferPanel1
			// 
			this.doubleBufferPanel1.Controls.Add(this.controlDataGridSignatures);
			resources.ApplyResources(this.doubleBufferPanel1, "doubleBufferPanel1");
			this.doubleBufferPanel1.Name = "doubleBufferPanel1";
			this.doubleBufferPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.doubleBufferPanel1_Paint);
			// 
			// controlDataGridSignatures
			// 
			this.controlDataGridSignatures.AutomaticallyResizeColumnsToFit = true;
			this.controlDataGridSignatures.AllowRoundedCorners = false;
			this.controlDataGridSignatures.ContentTooltipMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.ToolTipMode.Custom;
			resources.ApplyResources(this.controlDataGridSignatures, "controlDataGridSignatures");
			this.controlDataGridSignatures.GroupHeaderSpacing = new System.Windows.Forms.Padding(0);
			this.controlDataGridSignatures.Name = "controlDataGridSignatures";
			this.controlDataGridSignatures.ShowColumnHeader = false;
			this.controlDataGridSignatures.UseRoundCorners = false;
			this.controlDataGridSignatures.SelectedIndicesChanged += new System.EventHandler<System.EventArgs>(this.controlDataGridSignatures_SelectedIndicesChanged);
			this.controlDataGridSignatures.CellDoubleClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.controlDataGridSignatures_CellDoubleClicked);
			this.controlDataGridSignatures.KeyDown += new System.Windows.Forms.KeyEventHandler(this.controlDataGridSignatures_KeyDown);
			this.controlDataGridSignatures.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.controlDataGridSignatures_PreviewKeyDown);
			// 
			// labelSinaturePreview
			// 
			resources.ApplyResources(this.labelSinaturePreview, "labelSinaturePreview");
			this.labelSinaturePreview.Name = "labelSinaturePreview";
			// 
			// doubleBufferPanel2
			// 
			this.doubleBufferPanel2.Controls.Add(this.cefWebBrowserEx);
			resources.ApplyResources(this.doubleBufferPanel2, "doubleBufferPanel2");
			this.doubleBufferPanel2.Name = "doubleBufferPanel2";
			this.doubleBufferPanel2.Paint += new System.Windows.Forms.PaintEventHandler(this.doubleBufferPanel2_Paint);
			// 
			// cefWebBrowserEx
			// 
			this.cefWebBrowserEx.DefaultBackColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.cefWebBrowserEx, "cefWebBrowserEx");
			this.cefWebBrowserEx.Name = "cefWebBrowserEx";
			this.cefWebBrowserEx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cefWebBrowserEx_KeyDown);
			// 
			// realPosition1
			// 
			this.realPosition1.Parent = this;
			// 
			// stripButton_Import
			// 
			this.stripButton_Import.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Down_16, MailClient.Common.UI.ImageList.ImageListSize.Size16x16);
			this.stripButton_Import.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Down_20, MailClient.Common.UI.ImageList.ImageListSize.Size20x20);
			this.stripButton_Import.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Down_24, MailClient.Common.UI.ImageList.ImageListSize.Size24x24);
			this.stripButton_Import.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Down_32, MailClient.Common.UI.ImageList.ImageListSize.Size32x32);
			this.stripButton_Import.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Down_48, MailClient.Common.UI.ImageList.ImageListSize.Size48x48);
			this.stripButton_Import.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Down_64, MailClient.Common.UI.ImageList.ImageListSize.Size64x64);
			this.stripButton_Import.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Down_128, MailClient.Common.UI.ImageList.ImageListSize.Size128x128);
			resources.ApplyResources(this.stripButton_Import, "stripButton_Import");
			this.stripButton_Import.Name = "stripButton_Import";
			this.stripButton_Import.Click += new System.EventHandler(this.stripButton_Import_Click);
			// 
			// stripButton_SaveAs
			// 
			this.stripButton_SaveAs.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Save_16, MailClient.Common.UI.ImageList.ImageListSize.Size16x16);
			this.stripButton_SaveAs.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Save_20, MailClient.Common.UI.ImageList.ImageListSize.Size20x20);
			this.stripButton_SaveAs.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Save_24, MailClient.Common.UI.ImageList.ImageListSize.Size24x24);
			this.stripButton_SaveAs.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Save_32, MailClient.Common.UI.ImageList.ImageListSize.Size32x32);
			this.stripButton_SaveAs.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Save_48, MailClient.Common.UI.ImageList.ImageListSize.Size48x48);
			this.stripButton_SaveAs.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Save_64, MailClient.Common.UI.ImageList.ImageListSize.Size64x64);
			this.stripButton_SaveAs.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Save_128, MailClient.Common.UI.ImageList.ImageListSize.Size128x128);
			resources.ApplyResources(this.stripButton_SaveAs, "stripButton_SaveAs");
			this.stripButton_SaveAs.Name = "stripButton_SaveAs";
			this.stripButton_SaveAs.Click += new System.EventHandler(this.stripButton_SaveAs_Click);
			// 
			// stripButton_QRExport
			// 
			this.stripButton_QRExport.ImageList.AddImage(global::MailClient.Resources_MultiResImages.qrcode_transparent_16, MailClient.Common.UI.ImageList.ImageListSize.Size16x16);
			this.stripButton_QRExport.ImageList.AddImage(global::MailClient.Resources_MultiResImages.qrcode_transparent_20, MailClient.Common.UI.ImageList.ImageListSize.Size20x20);
			this.stripButton_QRExport.ImageList.AddImage(global::MailClient.Resources_MultiResImages.qrcode_transparent_24, MailClient.Common.UI.ImageList.ImageListSize.Size24x24);
			this.stripButton_QRExport.ImageList.AddImage(global::MailClient.Resources_MultiResImages.qrcode_transparent_32, MailClient.Common.UI.ImageList.ImageListSize.Size32x32);
			this.stripButton_QRExport.ImageList.AddImage(global::MailClient.Resources_MultiResImages.qrcode_transparent_48, MailClient.Common.UI.ImageList.ImageListSize.Size48x48);
			this.stripButton_QRExport.ImageList.AddImage(global::MailClient.Resources_MultiResImages.qrcode_transparent_64, MailClient.Common.UI.ImageList.ImageListSize.Size64x64);
			this.stripButton_QRExport.ImageList.AddImage(global::MailClient.Resources_MultiResImages.qrcode_transparent_128, MailClient.Common.UI.ImageList.ImageListSize.Size128x128);
			resources.ApplyResources(this.stripButton_QRExport, "stripButton_QRExport");
			this.stripButton_QRExport.Name = "stripButton_QRExport";
			this.stripButton_QRExport.Click += new System.EventHandler(this.stripButton_QRExport_Click);
			// 
			// stripButton_Edit
			// 
			this.stripButton_Edit.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Edit_16, MailClient.Common.UI.ImageList.ImageListSize.Size16x16);
			this.stripButton_Edit.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Edit_20, MailClient.Common.UI.ImageList.ImageListSize.Size20x20);
			this.stripButton_Edit.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Edit_24, MailClient.Common.UI.ImageList.ImageListSize.Size24x24);
			this.stripButton_Edit.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Edit_32, MailClient.Common.UI.ImageList.ImageListSize.Size32x32);
			this.stripButton_Edit.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Edit_48, MailClient.Common.UI.ImageList.ImageListSize.Size48x48);
			this.stripButton_Edit.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Edit_64, MailClient.Common.UI.ImageList.ImageListSize.Size64x64);
			this.stripButton_Edit.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Edit_128, MailClient.Common.UI.ImageList.ImageListSize.Size128x128);
			resources.ApplyResources(this.stripButton_Edit, "stripButton_Edit");
			this.stripButton_Edit.Name = "stripButton_Edit";
			this.stripButton_Edit.Click += new System.EventHandler(this.stripButton_Edit_Click);
			// 
			// stripButton_Refresh
			// 
			this.stripButton_Refresh.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Refresh_16, MailClient.Common.UI.ImageList.ImageListSize.Size16x16);
			this.stripButton_Refresh.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Refresh_20, MailClient.Common.UI.ImageList.ImageListSize.Size20x20);
			this.stripButton_Refresh.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Refresh_24, MailClient.Common.UI.ImageList.ImageListSize.Size24x24);
			this.stripButton_Refresh.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Refresh_32, MailClient.Common.UI.ImageList.ImageListSize.Size32x32);
			this.stripButton_Refresh.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Refresh_48, MailClient.Common.UI.ImageList.ImageListSize.Size48x48);
			this.stripButton_Refresh.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Refresh_64, MailClient.Common.UI.ImageList.ImageListSize.Size64x64);
			this.stripButton_Refresh.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Refresh_128, MailClient.Common.UI.ImageList.ImageListSize.Size128x128);
			resources.ApplyResources(this.stripButton_Refresh, "stripButton_Refresh");
			this.stripButton_Refresh.Name = "stripButton_Refresh";
			this.stripButton_Refresh.Click += new System.EventHandler(this.stripButton_Refresh_Click);
			// 
			// stripButton_Delete
			// 
			resources.ApplyResources(this.stripButton_Delete, "stripButton_Delete");
			this.stripButton_Delete.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Trash_16, MailClient.Common.UI.ImageList.ImageListSize.Size16x16);
			this.stripButton_Delete.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Trash_20, MailClient.Common.UI.ImageList.ImageListSize.Size20x20);
			this.stripButton_Delete.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Trash_24, MailClient.Common.UI.ImageList.ImageListSize.Size24x24);
			this.stripButton_Delete.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Trash_32, MailClient.Common.UI.ImageList.ImageListSize.Size32x32);
			this.stripButton_Delete.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Trash_48, MailClient.Common.UI.ImageList.ImageListSize.Size48x48);
			this.stripButton_Delete.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Trash_64, MailClient.Common.UI.ImageList.ImageListSize.Size64x64);
			this.stripButton_Delete.ImageList.AddImage(global::MailClient.Resources_MultiResImages.Trash_128, MailClient.Common.UI.ImageList.ImageListSize.Size128x128);
			this.stripButton_Delete.Name = "stripButton_Delete";
			this.stripButton_Delete.Click += new System.EventHandler(this.stripButton_Delete_Click);
			// 
			// formSignatures
			// 
			resources.ApplyResources(this, "$this");
			this.MinimizeBox = false;
			this.Name = "formSignatures";
			this.realPosition1.SetRestoreLocation(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.formSignatures_Load);
			this.Controls.SetChildIndex(this.panel_Content, 0);
			this.toolStrip_Center.ResumeLayout(false);
			this.toolStrip_Center.PerformLayout();
			this.panel_Content.ResumeLayout(false);
			this.toolStrip_Left.ResumeLayout(false);
			this.toolStrip_Left.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.doubleBufferPanel1.ResumeLayout(false);
			this.doubleBufferPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.realPosition1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private LabelEx labelSignatures;
        private LabelEx labelSinaturePreview;
        private ControlDataGrid controlDataGridSignatures;
        private TableLayoutPanelEx tableLayoutPanel1;
        private MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx cefWebBrowserEx;
        private DoubleBufferPanel doubleBufferPanel2;
        private DoubleBufferPanel doubleBufferPanel1;
        private MailClient.RestoreState.RealPosition realPosition1;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Import;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_SaveAs;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_QRExport;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Edit;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Refresh;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Delete;
	}
}
