using System;
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Controls
{
	public class ControlWorkingTask : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private LabelEx labelInfo;
        private ControlButton buttonCancel;
        private ControlWaiting controlWaiting;
        private TableLayoutPanelEx tableLayoutPanelEx1;

        #region Accessors

        public event EventHandler<EventArgs> CancelButtonClicked;

		#endregion

		#region Constructors

		public ControlWorkingTask()
		{
			InitializeComponent();
		}

		public ControlWorkingTask(string info)
		{
			InitializeComponent();

            if (!UIUtils.DesignMode)
            {
                labelInfo.Text = info;
			}
		}
        #endregion

        #region Methods

        private void ControlWorkingTask_Load(object sender, EventArgs e)
		{		
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            CancelButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlWorkingTask));
            this.labelInfo = new LabelEx();
            this.buttonCancel = new ControlButton();
            this.controlWaiting = new ControlWaiting();
            this.tableLayoutPanelEx1 = new TableLayoutPanelEx();
            this.tableLayoutPanelEx1.SuspendLayout();
            this.SuspendLayout();
            this.labelInfo.AutoEllipsis = true;
            this.labelInfo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.controlWaiting.BackColor = System.Drawing.Color.Transparent;
            this.controlWaiting.ImageAlignment = ControlWaiting.ImageAlignmentType.BottomRight;
            resources.ApplyResources(this.controlWaiting, "controlWaiting");
            this.controlWaiting.Name = "controlWaiting";
            this.controlWaiting.ShowInAutomationContentView = false;
            this.controlWaiting.TabStop = false;
            resources.ApplyResources(this.tableLayoutPanelEx1, "tableLayoutPanelEx1");
            this.tableLayoutPanelEx1.Controls.Add(this.buttonCancel, 0, 0);
            this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanelEx1);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.controlWaiting);
            this.Name = "ControlWorkingTask";
            this.Load += new System.EventHandler(this.ControlWorkingTask_Load);
            this.tableLayoutPanelEx1.ResumeLayout(false);
            this.tableLayoutPanelEx1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
