namespace MailClient.UI.Controls.SettingsControls
{
	partial class ControlSettingsLogging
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettingsLogging));
			group_Logging_Logging = new MailClient.Common.UI.Controls.SeparatorBox();
			tableLayout_logging_LoggingDirectory = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			label_Logging_LoggingDir = new MailClient.Common.UI.Controls.LabelEx();
			text_logging_LoggingDir = new MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox();
			button_logging_ChangeLoggingDir = new MailClient.Common.UI.Controls.ControlButton();
			label_Logging_LogFollowing = new MailClient.Common.UI.Controls.LabelEx();
			dataGrid_Logging_Logging = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
			flowLayout_Logging_ActionButtons = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
			button_Logging_SendLogs = new MailClient.Common.UI.Controls.ControlButton();
			button_Logging_ClearLogs = new MailClient.Common.UI.Controls.ControlButton();
			label_Logging_Note = new MailClient.Common.UI.Controls.LabelEx();
			group_Logging_Logging.SuspendLayout();
			tableLayout_logging_LoggingDirectory.SuspendLayout();
			flowLayout_Logging_ActionButtons.SuspendLayout();
			SuspendLayout();
			// 
			// group_Logging_Logging
			// 
			group_Logging_Logging.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.NoFill;
			group_Logging_Logging.Controls.Add(tableLayout_logging_LoggingDirectory);
			resources.ApplyResources(group_Logging_Logging, "group_Logging_Logging");
			group_Logging_Logging.Name = "group_Logging_Logging";
			// 
			// tableLayout_logging_LoggingDirectory
			// 
			resources.ApplyResources(tableLayout_logging_LoggingDirectory, "tableLayout_logging_LoggingDirectory");
			tableLayout_logging_LoggingDirectory.Controls.Add(label_Logging_LoggingDir, 0, 0);
			tableLayout_logging_LoggingDirectory.Controls.Add(text_logging_LoggingDir, 1, 0);
			tableLayout_logging_LoggingDirectory.Controls.Add(button_logging_ChangeLoggingDir, 2, 0);
			tableLayout_logging_LoggingDirectory.Controls.Add(label_Logging_LogFollowing, 0, 2);
			tableLayout_logging_LoggingDirectory.Controls.Add(dataGrid_Logging_Logging, 0, 3);
			tableLayout_logging_LoggingDirectory.Controls.Add(flowLayout_Logging_ActionButtons, 0, 4);
			tableLayout_logging_LoggingDirectory.Controls.Add(label_Logging_Note, 0, 5);
			tableLayout_logging_LoggingDirectory.Name = "tableLayout_logging_LoggingDirectory";
			// 
			// label_Logging_LoggingDir
			// 
			resources.ApplyResources(label_Logging_LoggingDir, "label_Logging_LoggingDir");
			label_Logging_LoggingDir.Name = "label_Logging_LoggingDir";
			// 
			// text_logging_LoggingDir
			// 
			resources.ApplyResources(text_logging_LoggingDir, "text_logging_LoggingDir");
			text_logging_LoggingDir.BackColor = System.Drawing.SystemColors.Window;
			text_logging_LoggingDir.Name = "text_logging_LoggingDir";
			text_logging_LoggingDir.ReadOnly = true;
			// 
			// button_logging_ChangeLoggingDir
			// 
			resources.ApplyResources(button_logging_ChangeLoggingDir, "button_logging_ChangeLoggingDir");
			button_logging_ChangeLoggingDir.Name = "button_logging_ChangeLoggingDir";
			button_logging_ChangeLoggingDir.Click += button_logging_ChangeLoggingDir_Click;
			// 
			// label_Logging_LogFollowing
			// 
			resources.ApplyResources(label_Logging_LogFollowing, "label_Logging_LogFollowing");
			tableLayout_logging_LoggingDirectory.SetColumnSpan(label_Logging_LogFollowing, 2);
			label_Logging_LogFollowing.Name = "label_Logging_LogFollowing";
			// 
			// dataGrid_Logging_Logging
			// 
			dataGrid_Logging_Logging.AllowGroupHeaderSelection = false;
			dataGrid_Logging_Logging.AutomaticallyResizeColumnsToFit = true;
			dataGrid_Logging_Logging.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			tableLayout_logging_LoggingDirectory.SetColumnSpan(dataGrid_Logging_Logging, 3);
			resources.ApplyResources(dataGrid_Logging_Logging, "dataGrid_Logging_Logging");
			dataGrid_Logging_Logging.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.None;
			dataGrid_Logging_Logging.FullRowSelect = true;
			dataGrid_Logging_Logging.GroupBinding = "GroupID";
			dataGrid_Logging_Logging.HandleGroupsAutomatically = true;
			dataGrid_Logging_Logging.Name = "dataGrid_Logging_Logging";
			dataGrid_Logging_Logging.UseGroups = true;
			dataGrid_Logging_Logging.ProcessCommandKeys += DataGrid_Logging_Logging_ProcessCommandKeys;
			dataGrid_Logging_Logging.NeedGroupTitle += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridNeedGroupTitleEventArgs>(this.dataGrid_Logging_Logging_NeedGroupTitle);
			// 
			// flowLayout_Logging_ActionButtons
			// 
			resources.ApplyResources(flowLayout_Logging_ActionButtons, "flowLayout_Logging_ActionButtons");
			tableLayout_logging_LoggingDirectory.SetColumnSpan(flowLayout_Logging_ActionButtons, 3);
			flowLayout_Logging_ActionButtons.Controls.Add(button_Logging_SendLogs);
			flowLayout_Logging_ActionButtons.Controls.Add(button_Logging_ClearLogs);
			flowLayout_Logging_ActionButtons.Name = "flowLayout_Logging_ActionButtons";
			// 
			// button_Logging_SendLogs
			// 
			resources.ApplyResources(button_Logging_SendLogs, "button_Logging_SendLogs");
			button_Logging_SendLogs.Name = "button_Logging_SendLogs";
			button_Logging_SendLogs.Click += button_Logging_SendLogs_Click;
			// 
			// button_Logging_ClearLogs
			// 
			resources.ApplyResources(button_Logging_ClearLogs, "button_Logging_ClearLogs");
			button_Logging_ClearLogs.Name = "button_Logging_ClearLogs";
			button_Logging_ClearLogs.Click += button_Logging_ClearLogs_Click;
			// 
			// label_Logging_Note
			// 
			tableLayout_logging_LoggingDirectory.SetColumnSpan(label_Logging_Note, 3);
			resources.ApplyResources(label_Logging_Note, "label_Logging_Note");
			label_Logging_Note.Name = "label_Logging_Note";
			// 
			// ControlSettingsLogging
			// 
			Controls.Add(group_Logging_Logging);
			Name = "ControlSettingsLogging";
			resources.ApplyResources(this, "$this");
			group_Logging_Logging.ResumeLayout(false);
			tableLayout_logging_LoggingDirectory.ResumeLayout(false);
			tableLayout_logging_LoggingDirectory.PerformLayout();
			flowLayout_Logging_ActionButtons.ResumeLayout(false);
			flowLayout_Logging_ActionButtons.PerformLayout();
			ResumeLayout(false);
		}

		#endregion

		private Common.UI.Controls.SeparatorBox group_Logging_Logging;
		private Common.UI.Controls.TableLayoutPanelEx tableLayout_logging_LoggingDirectory;
		private Common.UI.Controls.LabelEx label_Logging_Note;
		private Common.UI.Controls.FlowLayoutPanelEx flowLayout_Logging_ActionButtons;
		private Common.UI.Controls.ControlButton button_Logging_SendLogs;
		private Common.UI.Controls.ControlButton button_Logging_ClearLogs;
		private Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGrid_Logging_Logging;
		private Common.UI.Controls.ControlTextBox.ControlTextBox text_logging_LoggingDir;
		private Common.UI.Controls.LabelEx label_Logging_LoggingDir;
		private Common.UI.Controls.ControlButton button_logging_ChangeLoggingDir;
		private Common.UI.Controls.LabelEx label_Logging_LogFollowing;
	}
}
