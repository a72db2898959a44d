namespace MailClient.UI.Controls.SettingsControls
{
    public partial class ControlSettingsStorage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be
        /// disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components is not null))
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettingsStorage));
            this.tableLayoutPanel8 = new Common.UI.Controls.TableLayoutPanelEx();
            this.group_Storage_DBLocation = new Common.UI.Controls.SeparatorBox();
            this.tableLayout_Storage_DBDirectory = new Common.UI.Controls.TableLayoutPanelEx();
            this.label_Storage_Note = new Common.UI.Controls.LabelEx();
            this.label_Storage_DBDir = new Common.UI.Controls.LabelEx();
            this.text_Storage_DBDir = new Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.button_Storage_ChangeDBDir = new Common.UI.Controls.ControlButton();
            this.group_Storage_PreviousVersion = new Common.UI.Controls.SeparatorBox();
            this.button_Storage_RemoveOldData = new Common.UI.Controls.ControlButton();
            this.label1 = new Common.UI.Controls.LabelEx();
            this.tableLayoutPanel8.SuspendLayout();
            this.group_Storage_DBLocation.SuspendLayout();
            this.tableLayout_Storage_DBDirectory.SuspendLayout();
            this.group_Storage_PreviousVersion.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.group_Storage_DBLocation, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.group_Storage_PreviousVersion, 0, 1);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // group_Storage_DBLocation
            // 
            resources.ApplyResources(this.group_Storage_DBLocation, "group_Storage_DBLocation");
            this.group_Storage_DBLocation.BoxStyle = Common.UI.Controls.SeparatorBox.Style.Borderless_Larger;
            this.group_Storage_DBLocation.Controls.Add(this.tableLayout_Storage_DBDirectory);
            this.group_Storage_DBLocation.Name = "group_Storage_DBLocation";
            // 
            // tableLayout_Storage_DBDirectory
            // 
            resources.ApplyResources(this.tableLayout_Storage_DBDirectory, "tableLayout_Storage_DBDirectory");
            this.tableLayout_Storage_DBDirectory.Controls.Add(this.label_Storage_DBDir, 0, 0);
            this.tableLayout_Storage_DBDirectory.Controls.Add(this.text_Storage_DBDir, 1, 0);
            this.tableLayout_Storage_DBDirectory.Controls.Add(this.button_Storage_ChangeDBDir, 2, 0);
            this.tableLayout_Storage_DBDirectory.Controls.Add(this.label_Storage_Note, 0, 1);
            this.tableLayout_Storage_DBDirectory.Name = "tableLayout_Storage_DBDirectory";
            // 
            // label_Storage_Note
            // 
            resources.ApplyResources(this.label_Storage_Note, "label_Storage_Note");
            this.tableLayout_Storage_DBDirectory.SetColumnSpan(this.label_Storage_Note, 3);
            this.label_Storage_Note.Name = "label_Storage_Note";
            // 
            // label_Storage_DBDir
            // 
            resources.ApplyResources(this.label_Storage_DBDir, "label_Storage_DBDir");
            this.label_Storage_DBDir.Name = "label_Storage_DBDir";
            // 
            // text_Storage_DBDir
            // 
            resources.ApplyResources(this.text_Storage_DBDir, "text_Storage_DBDir");
            this.text_Storage_DBDir.BackColor = System.Drawing.SystemColors.Window;
            this.text_Storage_DBDir.Name = "text_Storage_DBDir";
            this.text_Storage_DBDir.ReadOnly = true;
            // 
            // button_Storage_ChangeDBDir
            // 
            resources.ApplyResources(this.button_Storage_ChangeDBDir, "button_Storage_ChangeDBDir");
            this.button_Storage_ChangeDBDir.Name = "button_Storage_ChangeDBDir";
            this.button_Storage_ChangeDBDir.Click += new System.EventHandler(this.button_Storage_ChangeDBDir_Click);
            // 
            // group_Storage_PreviousVersion
            // 
            this.group_Storage_PreviousVersion.BoxStyle = Common.UI.Controls.SeparatorBox.Style.Borderless_Larger;
            this.group_Storage_PreviousVersion.Controls.Add(this.button_Storage_RemoveOldData);
            this.group_Storage_PreviousVersion.Controls.Add(this.label1);
            resources.ApplyResources(this.group_Storage_PreviousVersion, "group_Storage_PreviousVersion");
            this.group_Storage_PreviousVersion.Name = "group_Storage_PreviousVersion";
            // 
            // button_Storage_RemoveOldData
            // 
            resources.ApplyResources(this.button_Storage_RemoveOldData, "button_Storage_RemoveOldData");
            this.button_Storage_RemoveOldData.Name = "button_Storage_RemoveOldData";
            this.button_Storage_RemoveOldData.Click += new System.EventHandler(this.button_Storage_RemoveOldData_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ControlSettingsStorage
            // 
            this.Controls.Add(this.tableLayoutPanel8);
            this.Name = "ControlSettingsStorage";
            resources.ApplyResources(this, "$this");
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.group_Storage_DBLocation.ResumeLayout(false);
            this.group_Storage_DBLocation.PerformLayout();
            this.tableLayout_Storage_DBDirectory.ResumeLayout(false);
            this.tableLayout_Storage_DBDirectory.PerformLayout();
            this.group_Storage_PreviousVersion.ResumeLayout(false);
            this.group_Storage_PreviousVersion.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel8;
        private Common.UI.Controls.SeparatorBox group_Storage_PreviousVersion;
        private Common.UI.Controls.ControlButton button_Storage_RemoveOldData;
        private Common.UI.Controls.LabelEx label1;
        private Common.UI.Controls.SeparatorBox group_Storage_DBLocation;
        private Common.UI.Controls.LabelEx label_Storage_Note;
        private Common.UI.Controls.TableLayoutPanelEx tableLayout_Storage_DBDirectory;
        private Common.UI.Controls.ControlTextBox.ControlTextBox text_Storage_DBDir;
        private Common.UI.Controls.LabelEx label_Storage_DBDir;
        private Common.UI.Controls.ControlButton button_Storage_ChangeDBDir;
    }
}
