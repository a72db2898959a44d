using System;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Import.Version6;
using MailClient.Utils;

namespace MailClient.UI.Controls.SettingsControls
{
    public partial class ControlSettingsStorage : ControlSettingsBase
    {
        #region Constructors

        /// <inheritdoc />
        public ControlSettingsStorage()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public override void LoadSettings()
        {
            // Falls back to the default location when no value is stored.
            text_Storage_DBDir.Text = RegistrySettings.GetValue<string>("DBLocation", CommonSettings.DefaultDBLocation);

            UpdatePreviousVersionUI();
        }

        #endregion

        #region Protected Methods

        /// <inheritdoc />
        public override void SaveSettingsInternal()
        {
            string curDbPath = PathUtils.TrimPath(text_Storage_DBDir.Text.Trim());
            // An empty path or one equal to the default is saved as a cleared value rather than
            // stored, so only a non-default choice is kept in the registry.
            if (CommonSettings.DefaultDBLocation.Equals(curDbPath) || string.IsNullOrEmpty(curDbPath))
                RegistrySettings.SetValue<string>("DBLocation", null); // we are using default database location, so clear the db location value and db manager will build default
            else
                RegistrySettings.SetValue<string>("DBLocation", curDbPath); // write the selected path as a setting in the registry
        }

        #endregion

        #region Private Methods

        private void button_Storage_ChangeDBDir_Click(object sender, EventArgs e)
        {
            using (var dialog = new FileFolderBrowserDialogEx.FolderBrowserDialogEx())
            {
                // Opens the dialog at the folder currently shown.
                dialog.SelectedPath = text_Storage_DBDir.Text; // <-- set the path to the change folder dialog to what we are using already

                var result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // selected new folder
                    if (WinApi.Win32.PathIsNetworkPath(dialog.SelectedPath))
                    {
                        // this is network path, warn the user they might be about to make a mistake
                        if (MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.NetworkDriveSelectedLong, Resources.UI.Forms.NetworkDriveSelected, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                            return; // this is a network path and user doesn't want to keep using it, warn him about slow speeds but let user decide for himself
                    }

                    // Reached only for a local path, or for a network path the user kept by
                    // answering Yes. The text box is read-only, so this dialog is the only way to
                    // change the path.
                    text_Storage_DBDir.Text = dialog.SelectedPath;
                }
            }
        }

        #region Migration Status

        /// <summary>
        /// Updates the UI to indicate the status of the previous version of the software based on whether the version 6 database is installed.
        /// </summary>
        private void UpdatePreviousVersionUI()
        {
            var version6Path = Version6Importer.V6MigrationLocation;
            // This only ever hides the group. It stays hidden once no previous-version path is set
            // or no data is found there.
            if (string.IsNullOrEmpty(version6Path) || !Version6Importer.IsV6Installed(version6Path))
                group_Storage_PreviousVersion.Visible = false;
        }

        private void button_Storage_RemoveOldData_Click(object sender, EventArgs e)
        {
            Version6Importer.RemoveV6Database();

            // Check again after removal so the group hides once the old data is gone, and stays
            // visible if some remains.
            UpdatePreviousVersionUI();
        }

        #endregion

        #endregion
    }
}
