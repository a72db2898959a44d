/*
 * Lists the startup profiles from ProfileManager.Instance in a one-column grid and lets the user
 * start, create, rename or delete one. On load the form builds the column, binds the profiles
 * through ReloadProfiles and reselects the profile whose path matches the registry value
 * "LastStartedProfilePath". Each change goes through ProfileManager.Instance and is followed by
 * ReloadProfiles. ReloadProfiles rebinds a fresh copy of the list, selects the first row and
 * enables Start only when exactly one row is selected. Callers read SelectedProfile and Offline
 * once the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.TaskDialog;
using MailClient.Utils;
using static MailClient.Accounts.ProfileManager;
using static MailClient.Resources.UI.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;
using TaskDialogButton = MailClient.Common.UI.TaskDialog.TaskDialogButton;

namespace MailClient.UI.Forms
{

    /// <summary>
    /// Multiple client profile selection dialog window.
    /// </summary>
    partial class FormProfileManager : BorderlessBaseForm
    {

        #region properties
        /// <summary>
        /// Uses LINQ First, which throws when the selection holds no StartupProfile, so callers
        /// need a selected row before reading this.
        /// </summary>
        public StartupProfile SelectedProfile
        {
            get
            {
                return dataGridProfiles.SelectedItems.OfType<StartupProfile>().First();
            }
        }

        /// <summary>
        /// Reads the checkbox live, so it gives whatever state the box has when the caller asks.
        /// </summary>
        public bool Offline
        {
            get
            {
                return checkbox_WorkOffline.Checked;
            }
        }
        #endregion properties

        #region Constructor

        public FormProfileManager()
        {
            InitializeComponent();
            // Inserts the brand name into the localized title format string.
            Text = string.Format(FormProfileManagerTitle, BrandingUtils.BrandName);
            Icon = BrandingUtils.ApplicationIcon;
            TitlebarIcon = BrandingUtils.ApplicationTitlebarIcon;
        }

        #endregion Constructor

        #region Event Handling

        private void FormProfileManager_Load(object? sender, EventArgs e)
        {
            // Updates stay suspended while the column is added and the data is bound, so the grid
            // redraws once at EndUpdate.
            dataGridProfiles.BeginUpdate();
            // Create a header column for the single column on the DataGrid
            var column = new DataGridColumn(MailClient.Resources.UI.Forms.Name, 100)
            {
                Binding = nameof(StartupProfile.DisplayName),
            };
            dataGridProfiles.Columns.Add(column);

            // Reload the profiles in the datagrid
            ReloadProfiles();

            dataGridProfiles.EndUpdate();

            // Restore previous selection
            string previouslySelectedProfilePath = RegistrySettings.GetValue<string>("LastStartedProfilePath", string.Empty);

            // An empty or whitespace registry value skips the restore. The first-row selection
            // made by ReloadProfiles then stays.
            if (!string.IsNullOrWhiteSpace(previouslySelectedProfilePath) && dataGridProfiles.DataSource != null)
            {
                // Paths are compared ignoring case; when no profile matches, the selection is left
                // unchanged.
                var profileToSelect = dataGridProfiles.DataSource.OfType<StartupProfile>().FirstOrDefault(p => p.Path.Equals(previouslySelectedProfilePath, StringComparison.OrdinalIgnoreCase));
                if (profileToSelect != null)
                {
                    dataGridProfiles.SelectedItems = [profileToSelect];
                }
            }
        }

        /// <summary>
        /// Each call wraps a new ToList copy of the manager's profiles, so the grid does not see
        /// later changes until this runs again.
        /// </summary>
        private void ReloadProfiles()
        {
            // Provide a binding data source
            dataGridProfiles.SetDataSource(
                new MailClient.Collections.BindableList<StartupProfile>(ProfileManager.Instance.Profiles.ToList())
            );

            // Select the first element
            dataGridProfiles.SelectFirst();

            // Enable the start button if an item is selected
            buttonStart.Enabled = dataGridProfiles.SelectedRows.Count == 1;
        }

        private void buttonStart_Click(object? sender, EventArgs e)
        {
            // The double-click handler calls this method directly, so setting OK here makes that
            // path close the same way as the button.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonAdd_Click(object? sender, EventArgs e)
        {
            // The wizard is disposed by the using block. The grid is reloaded whatever the wizard
            // returned, and a newly added profile replaces the first-row selection.
            using (wizardAddProfile wndProf = new wizardAddProfile())
            {
                wndProf.ShowDialog(this);
                ReloadProfiles();

                if (wndProf.AddedProfile != null)
                {
                    dataGridProfiles.SelectedItems = [wndProf.AddedProfile];
                }
            }
        }

        /// <summary>
        /// The input box is shown again until the user cancels or enters a name that no profile
        /// has, compared ignoring case. A rename is done as an Add with the new name and the same
        /// path, then a Remove of the old entry.
        /// </summary>
        private void contextMenuItem_RenameProfile_Click(object? sender, EventArgs e)
        {
            while (true)
            {
                using (FormInputBox formInput = new FormInputBox(RenameProfileWindowTitle, RenameProfileDescription, null, false))
                {
                    if (formInput.ShowDialog(this) == DialogResult.OK)
                    {
                        // While the name does exist a message will be shown
                        if (ProfileManager.Instance.Profiles.Any(p => p.Name.Equals(formInput.Result, StringComparison.OrdinalIgnoreCase)))
                        {
                            // The profile name exists, ProfileManager will not allow this. Give error feedback.
                            MessageBox.Show(this, ProfileNameExists, ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            // Start over
                            continue;
                        }

                        // There name doesn't exist yet so add the profile with the new name and same path
                        var oldProfile = SelectedProfile;
                        // The grid still holds the old snapshot at this point, so SelectedProfile
                        // in the Remove call below still returns the old entry.
                        ProfileManager.Instance.Add(formInput.Result, oldProfile.Path);

                        // Remove the previous one
                        ProfileManager.Instance.Remove(SelectedProfile);

                        // Reload the profiles and listing
                        ReloadProfiles();
                    }
                }
                // Reached after a successful rename or a cancel; only a duplicate name goes back
                // round the loop.
                break;
            }
        }

        private void contextMenuItem_DeleteProfile_Click(object? sender, EventArgs e)
        {
            DeleteFocusedProfile();
        }

        private void DeleteFocusedProfile()
        {
            if (!dataGridProfiles.SelectedItems.OfType<StartupProfile>().Any())
            {
                return;
            }

            // The Any check above makes this First call find a profile.
            var profile = SelectedProfile;

            // The two delete choices use custom ids 100 and 101; 2 is the id used here for cancel.
            const int buttonKeepData = 100;
            const int buttonDeleteData = 101;
            const int buttonCancel = 2;

            TaskDialog dialog = new TaskDialog()
            {
                Content = string.Format(ProfilesDeleteQuestion, profile.Path),
                MainIcon = MessageBoxIcon.Question,
                WindowTitle = DeleteProfile,
                DefaultButton = 102,
                Buttons = new TaskDialogButton[]
                {
                    new TaskDialogButton(buttonKeepData, ProfilesDeleteQuestionDoNotDeleteData),
                    new TaskDialogButton(buttonDeleteData, ProfilesDeleteQuestionDeleteData),
                    new TaskDialogButton(buttonCancel, MailClient.Common.UI.Resources.TaskDialog.Cancel),
                }
            };

            // Any result other than cancel or delete-data, such as keep-data, removes the entry
            // from the manager but leaves its folder on disk.
            int result = dialog.Show(this);

            // Cancelling deletion request
            if(result == buttonCancel )
            {
                return;
            }
            
            
            if (result == buttonDeleteData)
            {
                // Delete profile from hard drive
                try
                {
                    // Deletes the profile folder recursively. Failures are swallowed, so the entry
                    // is removed from the list even if files remain.
                    Directory.Delete(profile.Path, true);
                }
                catch { }
            }

            // Delete profile from profilemanager
            ProfileManager.Instance.Remove(SelectedProfile);

            // Reload profiles
            ReloadProfiles();
        }
        /// <summary>
        /// A double-click on a cell acts like the Start button.
        /// </summary>
        private void dataGridProfiles_CellDoubleClicked(object? sender, DataGridCellClickedEventArgs e)
        {
            buttonStart_Click(this, new EventArgs());
        }

        private void dataGridProfiles_CellNeedToolTip(object? sender, DataGridNeedToolTipEventArgs e)
        {
            // Rows bound to a StartupProfile show its path as the tooltip; other rows keep the
            // grid's default.
            if (e.BoundObject is StartupProfile profile)
            {
                e.Action = CustomToolTipAction.Default;
                e.Text = profile.Path;
            }
        }
        #endregion Event Handling

        #region Keyboard handling

        /// <summary>
        /// Delete is caught at form level, before the focused control sees it, and returning true
        /// consumes it. All other keys go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Check if the key event was triggered, keypad delete key codes
            switch (keyData.Compat())
            {
                case Keys.Delete: // Delete key
                    // Delete the selected profile from the datagrid and profile manager
                    DeleteFocusedProfile();
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion Keyboard handling
    }
}
