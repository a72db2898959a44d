using System;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.SettingsControls
{
	/// <summary>
	/// Represents a settings control.
	/// </summary>
	public partial class ControlSettingsAI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailClient.UI.Controls.SettingsControls.ControlSettingsAI));
            this.group_General_General = new MailClient.Common.UI.Controls.SeparatorBox();
            this.flowLayoutPanel23 = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
            this.check_EnableAI = new MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox();
            this.label_Info1 = new MailClient.Common.UI.Controls.LabelEx();
            this.label_Info2 = new MailClient.Common.UI.Controls.LabelEx();
            this.label_Info3 = new MailClient.Common.UI.Controls.LabelEx();
            this.linkLabel_MoreInfo = new MailClient.Common.UI.Controls.LinkLabelEx();
            this.button_CheckQuota = new MailClient.Common.UI.Controls.ControlButton();
            this.group_General_General.SuspendLayout();
            this.flowLayoutPanel23.SuspendLayout();
            this.SuspendLayout();
            // 
            // group_General_General
            // 
            resources.ApplyResources(this.group_General_General, "group_General_General");
            this.group_General_General.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.Bottom;
            this.group_General_General.Controls.Add(this.flowLayoutPanel23);
            this.group_General_General.Name = "group_General_General";
            // 
            // flowLayoutPanel23
            // 
            resources.ApplyResources(this.flowLayoutPanel23, "flowLayoutPanel23");
            this.flowLayoutPanel23.Controls.Add(this.check_EnableAI);
            this.flowLayoutPanel23.Controls.Add(this.label_Info1);
            this.flowLayoutPanel23.Controls.Add(this.label_Info2);
            this.flowLayoutPanel23.Controls.Add(this.label_Info3);
            this.flowLayoutPanel23.Controls.Add(this.linkLabel_MoreInfo);
            this.flowLayoutPanel23.Controls.Add(this.button_CheckQuota);
            this.flowLayoutPanel23.Name = "flowLayoutPanel23";
            this.flowLayoutPanel23.SetFlowBreak(this.check_EnableAI, true);
            // 
            // check_EnableAI
            // 
            resources.ApplyResources(this.check_EnableAI, "check_EnableAI");
            this.check_EnableAI.Name = "check_EnableAI";
            this.check_EnableAI.CheckedChanged += new System.EventHandler(this.check_EnableAI_CheckedChanged);
            // 
            // label_Info1
            // 
            resources.ApplyResources(this.label_Info1, "label_Info1");
            this.label_Info1.Name = "label_Info1";
            // 
            // label_Info2
            // 
            resources.ApplyResources(this.label_Info2, "label_Info2");
            this.label_Info2.Name = "label_Info2";
            // 
            // label_Info3
            // 
            resources.ApplyResources(this.label_Info3, "label_Info3");
            this.label_Info3.Name = "label_Info3";
            // 
            // linkLabel_MoreInfo
            // 
            resources.ApplyResources(this.linkLabel_MoreInfo, "linkLabel_MoreInfo");
            this.flowLayoutPanel23.SetFlowBreak(this.linkLabel_MoreInfo, true);
            this.linkLabel_MoreInfo.Name = "linkLabel_MoreInfo";
            this.linkLabel_MoreInfo.TabStop = true;
            this.linkLabel_MoreInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_MoreInfo_LinkClicked);
            // 
            // button_CheckQuota
            // 
            resources.ApplyResources(this.button_CheckQuota, "button_CheckQuota");
            this.button_CheckQuota.Name = "button_CheckQuota";
            this.button_CheckQuota.Click += new System.EventHandler(this.button_CheckQuota_Click);
            // 
            // ControlSettingsAI
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.group_General_General);
            this.Name = "ControlSettingsAI";
            this.group_General_General.ResumeLayout(false);
            this.group_General_General.PerformLayout();
            this.flowLayoutPanel23.ResumeLayout(false);
            this.flowLayoutPanel23.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion

		private SeparatorBox group_General_General;
		private FlowLayoutPanelEx flowLayoutPanel23;
		private ControlCheckBox check_EnableAI;
        private LabelEx label_Info1;
        private LinkLabelEx linkLabel_MoreInfo;
        private ControlButton button_CheckQuota;
        private LabelEx label_Info2;
        private LabelEx label_Info3;
    }
}
