/*
 * Backs the backup settings page by moving values between the shared backup manager and the page's
 * controls. The constructor fills the frequency and preserve lists. loadBackupSettings copies the
 * manager's values into the controls, applies server edit locks and takes a snapshot.
 * saveBackupSettings writes the controls back to the manager and reschedules the backup only when
 * a value differs from that snapshot. The base class calls LoadSettings from OnLoad and calls
 * SaveSettingsInternal from SaveSettings only after the page has loaded.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.ErrorReporter;
using MailClient.UI.Backup;
using MailClient.UI.FileFolderBrowserDialogEx;
using System;
using System.Collections.Generic;

namespace MailClient.UI.Controls.SettingsControls
{
    public partial class ControlSettingsBackup : ControlSettingsBase
    {
		/// <summary>
		/// Snapshot of the four control values keyed by name. It is taken after load and after a
		/// successful reschedule, and saveBackupSettings compares against it to decide whether to
		/// reschedule.
		/// </summary>
		Dictionary<string, object> backupOriginalValues = new();
		readonly BackupManager backupManager = Program.BackupManager;
		#region Constructors

		public ControlSettingsBackup()
		{
			InitializeComponent();

			if (!UIUtils.DesignMode)
			{
				setComboBoxItems();
			}
		}

		public override void LoadSettings()
		{
			loadBackupSettings();
		}

		public override void SaveSettingsInternal()
		{
			saveBackupSettings();
		}

		public override void Reload()
		{
			setComboBoxItems();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Rebuilds both lists from resource strings while keeping each previous selected index
		/// when it still fits. On the first fill SelectedIndex is -1, which is below Count, so it
		/// is reassigned unchanged.
		/// </summary>
		void setComboBoxItems()
		{
			int idx_frequency = combo_Backup_Frequency.SelectedIndex;
			combo_Backup_Frequency.Items.Clear();
			// A frequency item's position is the number stored as BackupFrequency, so adding or
			// reordering items changes the meaning of saved values.
			combo_Backup_Frequency.Items.Add(Resources.UI.Forms.BackupFrequency1Day);
			combo_Backup_Frequency.Items.Add(Resources.UI.Forms.BackupFrequency3Days);
			combo_Backup_Frequency.Items.Add(Resources.UI.Forms.BackupFrequency1Week);
			combo_Backup_Frequency.Items.Add(Resources.UI.Forms.BackupFrequency2Weeks);
			combo_Backup_Frequency.Items.Add(Resources.UI.Forms.BackupFrequency1Month);
			combo_Backup_Frequency.Items.Add(Resources.UI.Forms.BackupFrequency2Months);
			combo_Backup_Frequency.Items.Add(Resources.UI.Forms.BackupFrequency3Months);
			combo_Backup_Frequency.Items.Add(Resources.UI.Forms.BackupFrequency6Months);
			if (idx_frequency < combo_Backup_Frequency.Items.Count)
			{
				combo_Backup_Frequency.SelectedIndex = idx_frequency;
			}

			int idx_preserve = combo_Backup_Preserve.SelectedIndex;
			combo_Backup_Preserve.Items.Clear();
			// Index i means i+1 kept backups; the loop adds 2 to 5, giving five items, so index 3
			// shows the text for 4 and is saved as count 4.
			combo_Backup_Preserve.Items.Add(Resources.UI.Forms.OneBackup);
			for (int i = 2; i < 6; i++)
			{
				combo_Backup_Preserve.Items.Add(string.Format(Resources.UI.Forms.TwoOrMoreBackups, i));
			}

			if (idx_preserve < combo_Backup_Preserve.Items.Count)
			{
				combo_Backup_Preserve.SelectedIndex = idx_preserve;
			}
		}

		void InitOriginalValues()
		{
			// Clearing first is needed because Dictionary.Add throws on an existing key, and this
			// runs on every load and every successful save.
			backupOriginalValues.Clear();
			backupOriginalValues.Add("BackupTargetDirectory", text_Backup_TargetDirectory.Text);
			backupOriginalValues.Add("BackupFreq", combo_Backup_Frequency.SelectedIndex);
			backupOriginalValues.Add("BackupPreserveNumber", combo_Backup_Preserve.SelectedIndex);
			backupOriginalValues.Add("BackupIsEnabled", check_PeriodicBackup_Enabled.Checked);
		}

		void loadBackupSettings()
		{
            label_Backup_LastBackupDateValue.Text = this.backupManager.BackupLastDate;            
			text_Backup_TargetDirectory.Text = this.backupManager.BackupTargetDirectory;
            // Clamps a stored frequency above the last item to the last item; for example, 10
            // selects index 7.
            combo_Backup_Frequency.SelectedIndex = Math.Min(this.backupManager.BackupFrequency, combo_Backup_Frequency.Items.Count - 1);
            // The stored count is 1-based and the index is 0-based: a count of 3 selects index 2,
            // and a count of 9 is capped at index 4.
            combo_Backup_Preserve.SelectedIndex = Math.Min(this.backupManager.BackupPreserveCount - 1, combo_Backup_Preserve.Items.Count - 1);
			check_PeriodicBackup_Enabled.Checked = this.backupManager.BackupEnabled;
			// Sets the combo boxes from the check box first, so the server locks below can only
			// narrow that state.
			changeBackupControlStates();

			check_PeriodicBackup_Enabled.Enabled = ServerSettings.Instance.IsSettingAllowedToEdit("Backup_PeriodicBackup");
			// ANDing with the current state keeps a combo box disabled when the check box is off,
			// even if the server allows editing.
			combo_Backup_Frequency.Enabled = combo_Backup_Frequency.Enabled && ServerSettings.Instance.IsSettingAllowedToEdit("Backup_BackupFrequency");
			combo_Backup_Preserve.Enabled = combo_Backup_Preserve.Enabled && ServerSettings.Instance.IsSettingAllowedToEdit("Backup_PreserveLatestBackups");

			// Taken after all values are assigned, so the snapshot matches what the controls show.
			InitOriginalValues();
		}

		void saveBackupSettings()
		{
			bool savePerformed = true;

            // The manager is always updated; only rescheduling depends on whether anything
            // changed.
            this.backupManager.BackupTargetDirectory = text_Backup_TargetDirectory.Text;
            this.backupManager.BackupFrequency = combo_Backup_Frequency.SelectedIndex;
            this.backupManager.BackupPreserveCount = combo_Backup_Preserve.SelectedIndex + 1;
            this.backupManager.BackupEnabled = check_PeriodicBackup_Enabled.Checked;

            // The non-short-circuit & evaluates all four comparisons. If only the frequency moved
            // from 0 to 2, its Equals is false, the conjunction is false, and the negation
            // triggers a reschedule.
            if (savePerformed &
				!(backupOriginalValues["BackupTargetDirectory"].Equals(text_Backup_TargetDirectory.Text) &
				backupOriginalValues["BackupFreq"].Equals(combo_Backup_Frequency.SelectedIndex) &
				backupOriginalValues["BackupPreserveNumber"].Equals(combo_Backup_Preserve.SelectedIndex) &
				backupOriginalValues["BackupIsEnabled"].Equals(check_PeriodicBackup_Enabled.Checked)))
			{
				try
				{
                    this.backupManager.ScheduleBackup();
					// The snapshot is refreshed only after scheduling succeeds, so a failed
					// attempt is retried on the next save even without new edits.
					InitOriginalValues();
				}
				catch (SystemException se)
				{
					Program.ErrorReporterFactory.Create()
						.ReportException(se, ReporterMode.Report | ReporterMode.Log);
					// Every SystemException is reported and logged. Only the message box is
					// skipped, and only for an InvalidOperationException whose message contains
					// AccessibleObject.
					if (!(se is InvalidOperationException
						&& se.Message.Contains("AccessibleObject")))
					{
						MessageBox.Show(string.Format(Resources.UI.Forms.BackupTaskNotCreatedWithReason,
							BrandingUtils.BrandName,
							se.Message),
							Resources.UI.Forms.ErrorTitle,
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
		}

		#endregion

		#region Event Handling

		void button_Backup_TargetDirectory_Click(object sender, EventArgs e)
		{
			// The text box is read-only, so this dialog is the way the path changes. The dialog
			// opens at the current path, and the text is replaced only when the user confirms with
			// OK.
			using (var folderBrowserDialog = new FolderBrowserDialogEx())
			{
				folderBrowserDialog.SelectedPath = text_Backup_TargetDirectory.Text;
				if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					text_Backup_TargetDirectory.Text = folderBrowserDialog.SelectedPath;
				}
			}
		}

		/// <summary>
		/// Only combo boxes whose setting the server allows to edit follow the check box; a locked
		/// one keeps whatever state it had.
		/// </summary>
		void changeBackupControlStates()
		{
			if (ServerSettings.Instance.IsSettingAllowedToEdit("Backup_BackupFrequency"))
				combo_Backup_Frequency.Enabled = check_PeriodicBackup_Enabled.Checked;
			if (ServerSettings.Instance.IsSettingAllowedToEdit("Backup_PreserveLatestBackups"))
				combo_Backup_Preserve.Enabled = check_PeriodicBackup_Enabled.Checked;
		}

		void check_Backup_Enabled_CheckedChanged(object sender, EventArgs e)
		{
			changeBackupControlStates();
		}

		#endregion
	}
}
