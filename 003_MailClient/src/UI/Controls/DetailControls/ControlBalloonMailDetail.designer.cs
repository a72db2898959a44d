using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Controls.DetailControls
{
	partial class ControlBalloonMailDetail
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlBalloonMailDetail));
			flowLayoutPanelMailButtons = new FlowLayoutPanelEx();
			toolStripLookButtonOpen = new ControlToolStripButton();
			toolStripLookButtonSave = new ControlToolStripButton();
			toolStripLookButtonZoomIn = new ControlToolStripButton();
			toolStripLookButtonZoomOut = new ControlToolStripButton();
			toolStripButtonQuickLook = new ControlToolStripButton();
			controlMessageDetail = new MailClient.UI.Controls.ControlMessageDetail.ControlMailDetail();
			flowLayoutPanelMailButtons.SuspendLayout();
			SuspendLayout();
			// 
			// flowLayoutPanelMailButtons
			// 
			resources.ApplyResources(flowLayoutPanelMailButtons, "flowLayoutPanelMailButtons");
			flowLayoutPanelMailButtons.BackColor = System.Drawing.Color.Transparent;
			flowLayoutPanelMailButtons.Controls.Add(toolStripLookButtonOpen);
			flowLayoutPanelMailButtons.Controls.Add(toolStripLookButtonSave);
			flowLayoutPanelMailButtons.Controls.Add(toolStripLookButtonZoomIn);
			flowLayoutPanelMailButtons.Controls.Add(toolStripLookButtonZoomOut);
			flowLayoutPanelMailButtons.Controls.Add(toolStripButtonQuickLook);
			flowLayoutPanelMailButtons.Name = "flowLayoutPanelMailButtons";
			// 
			// toolStripLookButtonOpen
			// 
			resources.ApplyResources(toolStripLookButtonOpen, "toolStripLookButtonOpen");
			toolStripLookButtonOpen.Name = "toolStripLookButtonOpen";
			toolStripLookButtonOpen.Click += toolStripLookButtonOpen_ButtonClicked;
			// 
			// toolStripLookButtonSave
			// 
			resources.ApplyResources(toolStripLookButtonSave, "toolStripLookButtonSave");
			toolStripLookButtonSave.Name = "toolStripLookButtonSave";
			toolStripLookButtonSave.Click += toolStripLookButtonSave_ButtonClicked;
			// 
			// toolStripLookButtonZoomIn
			// 
			resources.ApplyResources(toolStripLookButtonZoomIn, "toolStripLookButtonZoomIn");
			toolStripLookButtonZoomIn.Name = "toolStripLookButtonZoomIn";
			toolStripLookButtonZoomIn.Click += toolStripLookButtonZoomIn_ButtonClicked;
			// 
			// toolStripLookButtonZoomOut
			// 
			resources.ApplyResources(toolStripLookButtonZoomOut, "toolStripLookButtonZoomOut");
			toolStripLookButtonZoomOut.Name = "toolStripLookButtonZoomOut";
			toolStripLookButtonZoomOut.Click += toolStripLookButtonZoomOut_ButtonClicked;
			// 
			// toolStripButtonQuickLook
			// 
			resources.ApplyResources(toolStripButtonQuickLook, "toolStripButtonQuickLook");
			toolStripButtonQuickLook.Name = "toolStripButtonQuickLook";
			toolStripButtonQuickLook.Click += toolStripButtonQuickLook_Click;
			// 
			// controlMessageDetail
			// 
			controlMessageDetail.AutoMarkAsRead = false;
			resources.ApplyResources(controlMessageDetail, "controlMessageDetail");
			controlMessageDetail.IsSeparateWindow = false;
			controlMessageDetail.Name = "controlMessageDetail";
			controlMessageDetail.DefaultZoom = 70;
			controlMessageDetail.ShowFolderInHeader = true;
			resources.ApplyResources(this, "$this");
			Controls.Add(controlMessageDetail);
			Controls.Add(flowLayoutPanelMailButtons);
			Name = "FormBalloonMailDetail";
			flowLayoutPanelMailButtons.ResumeLayout(false);
			flowLayoutPanelMailButtons.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private FlowLayoutPanelEx flowLayoutPanelMailButtons;
		private ControlToolStripButton toolStripLookButtonOpen;
		private ControlToolStripButton toolStripLookButtonSave;
		private MailClient.UI.Controls.ControlMessageDetail.ControlMailDetail controlMessageDetail;
		private ControlToolStripButton toolStripLookButtonZoomIn;
		private ControlToolStripButton toolStripLookButtonZoomOut;
		protected ControlToolStripButton toolStripButtonQuickLook;
	}
}
