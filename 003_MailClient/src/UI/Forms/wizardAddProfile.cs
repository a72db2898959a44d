/*
 * A two-page wizard that creates a new profile from a name and a folder. Typing a name fills in a
 * folder under the default Profiles location until a folder elsewhere is chosen. On Finish the
 * name and folder are checked, the folder is created, and the profile is added through
 * ProfileManager.Instance and stored in AddedProfile.
 */
namespace MailClient.UI.Forms
{
    using System;
    using System.IO;
    using System.Linq;
    using MailClient.Common.UI;
    using MailClient.Common.UI.Controls;
    using MailClient.Common.UI.Forms;
    using MailClient.Accounts;
    using static MailClient.Accounts.ProfileManager;
    using MailClient.Resources;
    using UIResources = MailClient.Resources.UI.Forms;
    using DialogResult = System.Windows.Forms.DialogResult;
    using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
    using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

    public sealed partial class wizardAddProfile : BorderlessBaseForm
    {
        /// <summary>
        /// Null until Finish passes every check; the caller reads it after the wizard closes.
        /// </summary>
        internal StartupProfile AddedProfile { get; private set; }

        public wizardAddProfile()
        {
            InitializeComponent();

            label_Intro1.Text = string.Format(UIResources.wizardCreateProfileText1, BrandingUtils.BrandName);
            label_Intro2.Text = string.Format(UIResources.wizardCreateProfileText2, BrandingUtils.BrandName);
            label_Intro3.Text = string.Format(UIResources.wizardCreateProfileText3, BrandingUtils.BrandName);
        }

        private void wizard_Load(object sender, EventArgs e)
        {
            wizard.ActivatePage(wizardIntro, true);
        }

        private void CreateProfile_ShowFromNext(object sender, EventArgs e)
        {
            wizard.BackEnabled = true;
        }

        private void textbox_ProfileName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string profileName = textbox_ProfileName.Text;
            string defaultBricsPath = Path.Combine(CommonSettings.DefaultDBLocationFallbaack, "Profiles");

            // The path follows the name only while it is empty or still under the default Profiles
            // folder, so a folder chosen elsewhere is never overwritten. Example: typing "Work"
            // gives Profiles\Work under DefaultDBLocationFallbaack, and clearing the name clears
            // the path.
            if (string.IsNullOrWhiteSpace(textbox_Path.Text) || textbox_Path.Text.StartsWith(defaultBricsPath, StringComparison.OrdinalIgnoreCase))
            {
                textbox_Path.Text = !string.IsNullOrWhiteSpace(profileName) ? Path.Combine(defaultBricsPath, profileName) : string.Empty;
            }
        }

        private void button_ChooseFolder_Click(object sender, EventArgs e)
        {
            using (var folderDlg = new FileFolderBrowserDialogEx.FolderBrowserDialogEx())
            {
                folderDlg.SelectedPath = textbox_Path.Text;
                if (string.IsNullOrWhiteSpace(folderDlg.SelectedPath))
                {
                    // If no path is set yet, the dialog opens in the roaming application data
                    // folder.
                    folderDlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar;
                }

                if (folderDlg.ShowDialog() == DialogResult.OK)
                {
                    textbox_Path.Text = folderDlg.SelectedPath;
                }
            }
        }

        private void wizard_CloseFromFinish(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string profileName = textbox_ProfileName.Text;
            // Names longer than 255 characters are cut to their first 255.
            profileName = profileName.Substring(0, Math.Min(profileName.Length, 255));

            string profilePath = textbox_Path.Text;

            try
            {
                // Runs before the checks, so the folder may already exist when a later check
                // cancels. Errors, for example an empty path, are ignored here; the Path.Exists
                // test below reports them.
                Directory.CreateDirectory(profilePath);
            }
            catch { }

            if (string.IsNullOrWhiteSpace(profileName) || string.IsNullOrWhiteSpace(profilePath) || Path.Exists(profilePath) == false)
            {
                MessageBox.Show(this, UIResources.ProfileNameAndPathRequired, UIResources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancelling keeps the wizard open on the current page so the input can be fixed.
                e.Cancel = true;
                return;
            }

            // Names are compared without regard to case, so "Work" and "work" clash.
            if (Instance.Profiles.Any(p => p.Name.Equals(profileName, StringComparison.OrdinalIgnoreCase)) == true)
            {
                MessageBox.Show(this, UIResources.ProfileNameExists, UIResources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            // Paths are compared as text without regard to case, so two spellings of the same
            // folder are not seen as equal.
            if (Instance.Profiles.Any(p => p.Path.Equals(profilePath, StringComparison.OrdinalIgnoreCase)) == true)
            {
                MessageBox.Show(this, UIResources.ProfilePathAlreadyExists, UIResources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            this.AddedProfile = Instance.Add(profileName, profilePath, false);

            this.Close();
        }
    }
}
