/*
 * Holds the wizard page handlers for importing from Outlook Express, Windows Address Book, EML
 * folders, TheBat, ICS and VCF files, plus the page that chooses between import and migration and
 * the migration page. Each source page validates its inputs in CloseFromNext and either keeps the
 * wizard on the same page or builds importerJob from a source importer and a DesktopUIImportTarget
 * around the chosen folder. Every CloseFromBack shown returns to wizardImportInitial and clears
 * folderImporter, accountImporter and uiImportAccounts, so the next source choice starts fresh.
 * The selected contact, mail and calendar folders are form fields shared between pages: WAB and
 * VCF share selectedContactFolder, and EML and TheBat share selectedMailFolder. The
 * import-or-migration page polls for full disk access with a timer and builds uiImportAccounts
 * from accountImporter. The migration page then swaps in better account configurations before the
 * wizard moves on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.UI.FileFolderBrowserDialogEx;
using MailClient.UI.Wizard;
using MailClient.Logging;
using MailClient.Collections;
using MailClient.Resources;
using static MailClient.Import.Dbx;
using MailClient.Storage;
using MailClient.Import;
using MailClient.Import.TheBat;
using MailClient.Import.Eml;
using MailClient.UI.Controls;
using System.Net.Mime;
using MessageBox = MailClient.Common.UI.MessageBox;


namespace MailClient.UI.Forms;

public partial class wizardImport
{
    #region Outlook Express

    /// <summary>
    /// Probes the root folders file first and only then builds folderImporter; when the folder
    /// option is off, importPath is null rather than the typed text.
    /// </summary>
    private void wizardOutlookExpressPage1_CloseFromNext(object sender, PageEventArgs e)
    {
        // specify where we are importing from
        importPath = radio_Express_UseFolder.Checked ? text_Express_SourcePath.Text : null;

        // The loop ends only through the break after a probe that raised nothing, or through a
        // return that keeps the user on this page.
        while (true)
        {
            try
            {
                // let's see if we can open it to see if it's valid on users system
                MailClient.Import.Dbx.Importer.TryOpenRootFoldersFile(importPath);
            }
            catch (FileNotFoundException)
            {
                // can't find the file - probably Outlook Express is not installed or we are checking the wrong location
                MessageBox.Show(MailClient.Import.Dbx.Resources.Dbx.CannotFindOutlookExpress, MailClient.Import.Dbx.Resources.Dbx.CouldNotFindFile, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // Pointing e.Page back at the current page keeps the wizard from advancing.
                e.Page = wizardOutlookExpressPage1;
                return;
            }
            catch (Exception)
            {
                // cannot open for any reason
                if (MessageBox.Show(MailClient.Import.Dbx.Resources.Dbx.CannotOpenOutlookExpress, MailClient.Import.Dbx.Resources.Dbx.CouldNotOpenFile, MessageBoxButtons.RetryCancel,
                        MessageBoxIcon.Warning) ==
                    DialogResult.Cancel)
                {
                    e.Page = wizardOutlookExpressPage1;
                    return;
                }

                // Retry runs the probe again with the same importPath, because the text box is not
                // read again inside the loop.
                continue;
            }

            break;
        }

        // A successful probe does not guarantee construction succeeds, so the Importer constructor
        // gets its own handler; choosing Cancel leaves the wizard on this page.
        try
        {
            // open it in the folder importer
            folderImporter = new MailClient.Import.Dbx.Importer(importPath);
        }
        catch (Exception)
        {
            // cannot open the folder for some reason
            if (MessageBox.Show(MailClient.Import.Dbx.Resources.Dbx.CannotOpenOutlookExpress, MailClient.Import.Dbx.Resources.Dbx.CouldNotOpenFile, MessageBoxButtons.RetryCancel,
                    MessageBoxIcon.Warning) ==
                DialogResult.Cancel)
            {
                e.Page = wizardOutlookExpressPage1;
                return;
            }
        }

        // Reached after a successful construction, and also after a failed one when the user does
        // not choose Cancel.
        e.Page = wizardImportPage;
    }

    private void wizardOutlookExpressPage1_ShowFromNext(object sender, EventArgs e)
    {
        // The default location is filled in only when the box is empty, so a path the user typed
        // survives revisiting the page; a null default becomes an empty string.
        if (string.IsNullOrEmpty(text_Express_SourcePath.Text))
            text_Express_SourcePath.Text = MailClient.Import.Dbx.Importer.GetRootFileName() ?? string.Empty;
    }

    /// <summary>
    /// Typing a path and browsing are possible only while the custom-folder option is selected.
    /// </summary>
    private void radio_Express_UseFolder_CheckedChanged(object sender, EventArgs e)
    {
        // enable/disable
        text_Express_SourcePath.Enabled = radio_Express_UseFolder.Checked;
        button_Express_ChooseSourceFolder.Enabled = radio_Express_UseFolder.Checked;
    }

    private void button_Express_ChooseSourceFolder_Click(object sender, EventArgs e)
    {
        using (var folderBrowserDialog = new FolderBrowserDialogEx())
        {
            // The dialog starts at the typed path only when that path is an existing directory.
            if (Directory.Exists(text_Express_SourcePath.Text))
                folderBrowserDialog.SelectedPath = text_Express_SourcePath.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                text_Express_SourcePath.Text = folderBrowserDialog.SelectedPath;
        }
    }
    #endregion

    #region Windows Address Book

    private void wizardWABPage1_ShowFromNext(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(text_WinAddress_file.Text))
            text_WinAddress_file.Text = WabImporter.GetRootFileName() ?? string.Empty;

        // A default local contacts folder is picked only once, so a folder the user already chose
        // is not overwritten when the page is shown again.
        if (selectedContactFolder == null)
            selectedContactFolder = UIUtils.GetDefaultFolderWithFallback(MailClient.Program.AccountManager.DefaultLocalAccount, MailClient.Storage.Application.SpecialFolderType.LocalContacts);

        winAddress_updateSelectedFolder();
    }

    /// <summary>
    /// The contact folder is checked before the source file, so a missing folder is reported even
    /// when the file is also missing.
    /// </summary>
    private void WizardWABPage1CloseFromNext(object sender, PageEventArgs e)
    {
        if (selectedContactFolder == null)
        {
            e.Cancel = true;
            e.Page = wizardWABPage1;

            MessageBox.Show(this, MailClient.Resources.UI.Forms.SelectAContactFolderToImport, MessageBoxIcon.Information);

            return;
        }

        string rootFile;

        // With the specific-file option the typed path is used; otherwise the importer's default
        // root file is used.
        if (radio_WinAddress_SpecificFile.Checked)
        {
            rootFile = text_WinAddress_file.Text;
        }
        else
        {
            rootFile = WabImporter.GetRootFileName();
        }

        if (string.IsNullOrEmpty(rootFile))
        {
            // When no path is known, a file dialog opens as a last chance; cancelling it returns
            // null.
            rootFile = browseWinAddressFile(rootFile);
        }

        // Covers a cancelled browse; both e.Cancel and e.Page keep the wizard on this page.
        if (rootFile == null)
        {
            e.Cancel = true;
            e.Page = wizardWABPage1;
            return;
        }

        // The job is only built here, with the WAB file as the source and the chosen contact
        // folder as the target.
        importerJob = new ImporterJob(Resources.UI_base.Import, new WabImporter(rootFile), new DesktopUIImportTarget(new ImportTargetFolder(selectedContactFolder)));
    }

    /// <summary>
    /// Clearing the importers means the next source choice builds them again instead of reusing an
    /// earlier location.
    /// </summary>
    private void WizardWABPage1CloseFromBack(object sender, PageEventArgs e)
    {
        // go to the initial page - no other options
        e.Page = wizardImportInitial;

        // reset all imports - this will make sure the new location will be browsed again
        folderImporter = null;
        accountImporter = null;
        uiImportAccounts = null;
    }

    private void radio_WinAddress_SpecificFile_CheckedChanged(object sender, EventArgs e)
    {
        text_WinAddress_file.Enabled = radio_WinAddress_SpecificFile.Checked;
        button_WinAddress_Browse.Enabled = radio_WinAddress_SpecificFile.Checked;
    }

    /// <summary>
    /// Returns the chosen file path, or null when the dialog is cancelled; CheckFileExists makes
    /// the dialog accept only existing files.
    /// </summary>
    private string browseWinAddressFile(string file)
    {
        using (var openFileDialog = new OpenFileDialog())
        {
            openFileDialog.FileName = file;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.Title = MailClient.Resources.UI.Forms.SelectWABFileLocation;
            // The resource format string supplies the filter descriptions, and the two arguments
            // add the pipe-separated patterns, one for .wab files and one for all files.
            openFileDialog.Filter = string.Format(MailClient.Resources.UI.Forms.WindowsAddressBookFileFilter,
                "|*.wab|",
                "|*.*");

            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
        }

        return null;
    }

    private void button_WinAddress_Browse_Click(object sender, EventArgs e)
    {
        // The text box is changed only when the user confirms a file.
        var filePath = browseWinAddressFile(text_WinAddress_file.Text);
        if (filePath != null)
            text_WinAddress_file.Text = filePath;
    }

    private void button_WinAddress_Folder_Click(object sender, EventArgs e)
    {
        using (var f = new formSelectFolder(
                           selectedContactFolder,
                           FolderType.Contact,
                           false,
                           false))
        {
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                selectedContactFolder = f.SelectedFolder;
                winAddress_updateSelectedFolder();
            }
        }
    }

    /// <summary>
    /// Shows the folder's display name, or clears the box when no folder is selected.
    /// </summary>
    private void winAddress_updateSelectedFolder()
    {
        if (selectedContactFolder != null)
            text_WinAddress_Folder.Text = selectedContactFolder.DisplayName;
        else
            text_WinAddress_Folder.Text = string.Empty;
    }
    #endregion

    #region EML file

    private void button_EML_Browse_Click(object sender, EventArgs e)
    {
        using (var folderBrowserDialog = new FolderBrowserDialogEx())
        {
            // Unlike the Outlook Express browser, this dialog does not start at the current path.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                text_EML_Path.Text = folderBrowserDialog.SelectedPath;
            }
        }
    }

    private void wizardEmlImportPage_CloseFromBack(object sender, PageEventArgs e)
    {
        e.Page = wizardImportInitial;

        // reset all imports - this will make sure the new location will be browsed again
        folderImporter = null;
        accountImporter = null;
        uiImportAccounts = null;
    }

    /// <summary>
    /// Only a target mail folder is required here; the source path and the subfolder flag go
    /// unchanged to EmlImport.
    /// </summary>
    private void wizardEmlImportPage_CloseFromNext(object sender, PageEventArgs e)
    {
        // Both e.Cancel and e.Page keep the wizard on this page while no target folder is chosen.
        if (selectedMailFolder == null)
        {
            e.Cancel = true;
            e.Page = wizardEmlImportPage;

            MessageBox.Show(this, MailClient.Resources.UI.Forms.SelectAMailFolderToImport, MessageBoxIcon.Information);

            return;
        }

        importerJob = new ImporterJob(
        Resources.UI_base.Import, 
        new EmlImport(text_EML_Path.Text, check_EML_Subfolders.Checked), 
        new DesktopUIImportTarget(new ImportTargetFolder(selectedMailFolder)));
    }

    /// <summary>
    /// selectedMailFolder is shared with the TheBat page, so a folder chosen here also appears
    /// there.
    /// </summary>
    private void button_EML_SelectFolder_Click(object sender, EventArgs e)
    {
        using (var f = new formSelectFolder(
                           selectedMailFolder,
                           FolderType.Mail,
                           false,
                           false))
        {
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                selectedMailFolder = f.SelectedFolder;
                setEmlFolderName();
            }
        }
    }

    private void wizardEmlImportPage_ShowFromNext(object sender, EventArgs e)
    {
        setEmlFolderName();
    }

    private void setEmlFolderName()
    {
        if (selectedMailFolder != null)
            text_EML_Folder.Text = selectedMailFolder.DisplayName;
        else
            text_EML_Folder.Text = "";
    }

    #endregion

    #region TheBat import

    private void wizardTheBatImportPage_CloseFromBack(object sender, PageEventArgs e)
    {
        e.Page = wizardImportInitial;

        // reset all imports - this will make sure the new location will be browsed again
        folderImporter = null;
        accountImporter = null;
        uiImportAccounts = null;
    }

    private void button_BAT_SelectFolder_Click(object sender, EventArgs e)
    {
        using (var f = new formSelectFolder(
                           selectedMailFolder,
                           FolderType.Mail,
                           false,
                           false))
        {
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                selectedMailFolder = f.SelectedFolder;
                setBatFolderName();
            }
        }
    }

    /// <summary>
    /// Unlike the WAB and EML pages, this handler only redirects e.Page and never sets e.Cancel.
    /// </summary>
    private void wizardTheBatImportPage_CloseFromNext(object sender, PageEventArgs e)
    {
        if (selectedMailFolder == null)
        {
            e.Page = wizardTheBatImportPage;

            MessageBox.Show(this, MailClient.Resources.UI.Forms.SelectAMailFolderToImport, MessageBoxIcon.Information);

            return;
        }

        // Building the importer can throw; the exception message is shown and the user stays on
        // this page.
        try
        {
            // TheBatImport takes no source path, so this page contributes only the target folder.
            importerJob = new ImporterJob(
                Resources.UI_base.Import,
                new TheBatImport(),
                new DesktopUIImportTarget(new ImportTargetFolder(selectedMailFolder)));
        }
        catch (Exception ex)
        {
            e.Page = wizardTheBatImportPage;

            MessageBox.Show(this, string.Format(MailClient.Resources.UI.Forms.ErrorWhenPreparingImport, ex.Message), MessageBoxIcon.Error);
        }
    }

    private void wizardTheBatImportPage_ShowFromNext(object sender, EventArgs e)
    {
        setBatFolderName();
    }

    private void setBatFolderName()
    {
        if (selectedMailFolder != null)
            text_Bat_Folder.Text = selectedMailFolder.DisplayName;
        else
            text_Bat_Folder.Text = "";
    }

    #endregion

    #region ICS Import

    private void button_ICS_SelectFile_Click(object sender, EventArgs e)
    {
        // Starts as an empty array, so a cancelled dialog or a caught error clears the text box
        // through the empty Join below.
        string[] files = new string[0];

        using (var ofd = new OpenFileDialog())
        {
            ofd.Title = MailClient.Resources.UI.Forms.SelectImportFiles;
            ofd.Multiselect = true;
            ofd.Filter = String.Format(MailClient.Resources.UI.Forms.CalendarFileFilter, "|*.ICS", "|*.*");
            try
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                    files = ofd.FileNames;
            }
            catch (InvalidOperationException exception)
            {
                MessageBox.Show(this, String.Format(MailClient.Resources.UI.Forms.OpeningFilesFailed, exception.Message), MailClient.Resources.UI.Forms.OpeningFilesFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        if (files != null)
        {
            // Each path is wrapped in double quotes before joining, e.g. C:\a.ics and C:\b;c.ics
            // become "C:\a.ics";"C:\b;c.ics", so a ';' inside a path can be told apart from the
            // separator.
            for (int i = 0; i < files.Length; i++)
                files[i] = "\"" + files[i] + "\"";

            text_ICS_ImportFile.Text = String.Join(";", files);
        }        
    }

    /// <summary>
    /// Restricts the choice to calendar folders of the default type and shows the archive; the
    /// dialog is disposed in finally whatever ShowDialog does.
    /// </summary>
    private void button_ICS_SelectCalendarFolder_Click(object sender, EventArgs e)
    {
        var f = new formSelectFolder(new formSelectFolder.FormSelectFolderOptions
        {
            Folder = selectedEventFolder,
            FolderType = FolderType.CalendarsOnly,
            Checkboxes = false,
            CheckSubfolders = false,
            DefaultTypeOnly = true,
            ShowArchive = true,
            AllowNewItemContextMenu = false
        });

        try
        {
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                selectedEventFolder = f.SelectedFolder;
                setIcsFolderName();
            }
        }
        finally
        {
	        f?.Dispose();
        }
    }

    private void wizardICSImportPage_ShowFromNext(object sender, EventArgs e)
    {
        setIcsFolderName();
    }

    private void wizardICSImportPage_CloseFromBack(object sender, PageEventArgs e)
    {
        e.Page = wizardImportInitial;

        // reset all imports - this will make sure the new location will be browsed again
        folderImporter = null;
        accountImporter = null;
        uiImportAccounts = null;
    }

    /// <summary>
    /// Checks the calendar folder first and the file list second; each failure shows its message
    /// and keeps the user on this page.
    /// </summary>
    private void wizardICSImportPage_CloseFromNext(object sender, PageEventArgs e)
    {
        if (selectedEventFolder == null)
        {
            e.Page = wizardICSImportPage;

            MessageBox.Show(this, MailClient.Resources.UI.Forms.SelectACalendarlFolderToImport, MessageBoxIcon.Information);

            return;
        }

        // Only an exactly empty string is rejected here; other text goes on to the split.
        if (text_ICS_ImportFile.Text == "")
        {
            e.Page = wizardICSImportPage;

            MessageBox.Show(this, MailClient.Resources.UI.Forms.SelectImportFiles, MessageBoxIcon.Information);

            return;
        }

        try
        {
            // The separator ';' and quote character '"' match the format built in
            // button_ICS_SelectFile_Click, and empty entries are dropped.
            string[] files = CsvUtility.Split(text_ICS_ImportFile.Text, ';', '"', StringSplitOptions.RemoveEmptyEntries);
            importerJob = new ImporterJob(
                Resources.UI_base.Import,
                new IcsImport(files),
                new DesktopUIImportTarget(new ImportTargetFolder(selectedEventFolder)));
        }
        catch (Exception ex)
        {
            e.Page = wizardICSImportPage;

            MessageBox.Show(this, string.Format(MailClient.Resources.UI.Forms.ErrorWhenPreparingImport, ex.Message), MessageBoxIcon.Error);
        }
    }

    private void setIcsFolderName()
    {
        if (selectedEventFolder != null)
        {
            textBox_ICS_SelectCalendarFolder.Text = selectedEventFolder.DisplayName;
        }
        else
        {
            textBox_ICS_SelectCalendarFolder.Text = "";
        }
    }
    #endregion 

    #region VCF Import

    /// <summary>
    /// Uses the same default contact folder logic as the WAB page and the same shared
    /// selectedContactFolder.
    /// </summary>
    private void wizardVCFImportPage_ShowFromNext(object sender, EventArgs e)
    {
        if (selectedContactFolder == null)
            selectedContactFolder = UIUtils.GetDefaultFolderWithFallback(MailClient.Program.AccountManager.DefaultLocalAccount, MailClient.Storage.Application.SpecialFolderType.LocalContacts);

        VCF_updateSelectedFolder();
    }

    private void wizardVCFImportPage_CloseFromBack(object sender, PageEventArgs e)
    {
        e.Page = wizardImportInitial;

        // reset all imports - this will make sure the new location will be browsed again
        folderImporter = null;
        accountImporter = null;
        uiImportAccounts = null;
    }

    private void wizardVCFImportPage_CloseFromNext(object sender, PageEventArgs e)
    {
        // The source directory text is checked before the target folder, and each failure keeps
        // the user on this page.
        if (textBox_VCF_SelectFolder.Text == "")
        {
            e.Cancel = true;
            e.Page = wizardVCFImportPage;

            MessageBox.Show(this, MailClient.Resources.UI.Forms.VCFImportSelectFolder, MessageBoxIcon.Information);
            return;
        }

        if (selectedContactFolder == null)
        {
            e.Cancel = true;
            e.Page = wizardVCFImportPage;

            MessageBox.Show(this, MailClient.Resources.UI.Forms.SelectAContactFolderToImport, MessageBoxIcon.Information);

            return;
        }

        // Both checkbox values are passed as they stand, including the preserve-structure value
        // while that checkbox is disabled.
        importerJob = new ImporterJob(
            Resources.UI_base.Import,
            new VcfImport(textBox_VCF_SelectFolder.Text, checkBox_VCF_IncludeSubfolders.Checked, checkBox_VCF_PreserveDirectoryStructure.Checked),
            new DesktopUIImportTarget(new ImportTargetFolder(selectedContactFolder)));        
    }

    private void button_VCF_SelectFolder_Click(object sender, EventArgs e)
    {
        using (var folderBrowserDialog = new FolderBrowserDialogEx())
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                textBox_VCF_SelectFolder.Text = folderBrowserDialog.SelectedPath;
        }
    }

    /// <summary>
    /// Same options as the calendar picker, but limited to contact folders.
    /// </summary>
    private void button_VCF_TargetFolder_Click(object sender, EventArgs e)
    {
        var f = new formSelectFolder(new formSelectFolder.FormSelectFolderOptions
        {
            Folder = selectedContactFolder,
            FolderType = FolderType.Contact,
            Checkboxes = false,
            CheckSubfolders = false,
            DefaultTypeOnly = true,
            ShowArchive = true,
            AllowNewItemContextMenu = false
        });

        try
        {
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                selectedContactFolder = f.SelectedFolder;
                VCF_updateSelectedFolder();
            }
        }
        finally
        {
            f?.Dispose();
        }
    }

    private void VCF_updateSelectedFolder()
    {
        if (selectedContactFolder != null)
            text_VCF_TargetFolder.Text = selectedContactFolder.DisplayName;
        else
            text_VCF_TargetFolder.Text = string.Empty;
    }

    /// <summary>
    /// Preserve-structure can be changed only while include-subfolders is checked; unchecking the
    /// latter does not clear its value.
    /// </summary>
    private void checkBox_VCF_IncludeSubfolders_CheckedChanged(object sender, EventArgs e)
    {
        checkBox_VCF_PreserveDirectoryStructure.Enabled = checkBox_VCF_IncludeSubfolders.Checked;
    }

    #endregion

    /// <summary>
    /// Outlook gets fixed label texts, and any other source has its label formatted into generic
    /// texts. Access is then checked once so that visibility and status agree.
    /// </summary>
    private void wizardImportOrMigrationPage_ShowFromNext(object sender, EventArgs e)
    {
        setImportMigrationHeader();

        var selectedAction = (ImportAction)controlDataGridActions.FocusedItem;
        if (selectedAction.Type == ImportType.Outlook)
        {
            label_WindowsMailImportOrMigration_ImportFolders.Text = MailClient.Resources.UI.Forms.ImportFoldersOutlook;
            label_WindowsMailImportOrMigration_ImportAccounts.Text = MailClient.Resources.UI.Forms.ImportAccountsOutlook;
        }
        else
        {
            label_WindowsMailImportOrMigration_ImportFolders.Text = string.Format(MailClient.Resources.UI.Forms.ImportFolders, selectedAction.Label);
            label_WindowsMailImportOrMigration_ImportAccounts.Text = string.Format(MailClient.Resources.UI.Forms.ImportAccounts, selectedAction.Label);
        }

        bool isFdaGrantingNeeded = IsFullDiskAccessGrantingNeeded;

        ShowFullDiskAccessControls(isFdaGrantingNeeded);

        // When granting is needed, the status starts as Denied and the timer started by
        // ShowFullDiskAccessControls updates it later.
        UpdateFullDiskAccessControls(!isFdaGrantingNeeded);
    }

    /// <summary>
    /// Shows or hides the five access controls together and ties the polling timer to their
    /// visibility.
    /// </summary>
    private void ShowFullDiskAccessControls(bool show)
    {
        (new Control[]{label_FullDiskAccessTitle, label_FullDiskAccessDescription, label_FullDiskAccessStatus, image_FullDiskAccessStatus, button_FullDiskAccessOpen}).ToList()
            .ForEach(x => x.Visible = show);

        EnableFullDiskAccessTimer(show);
    }

    /// <summary>
    /// Creates at most one timer while enabled; each 200 ms tick checks access again, so the status
    /// turns to Allowed as soon as the file opens. Disabling stops the timer and drops it, so a
    /// later enable creates a new one.
    /// </summary>
    private void EnableFullDiskAccessTimer(bool enable)
    {
        if (enable)
        {
            if (fullDiskAccessTimer == null)
            {
                // Passing the components container ties the timer's disposal to the form's.
                fullDiskAccessTimer = new System.Windows.Forms.Timer(components);
                fullDiskAccessTimer.Tick += (sender, e) =>
                {
                    UpdateFullDiskAccessControls(!IsFullDiskAccessGrantingNeeded);
                };
                fullDiskAccessTimer.Interval = 200;
                fullDiskAccessTimer.Start();
            }
        }
        else
        {
            if (fullDiskAccessTimer != null)
            {
                fullDiskAccessTimer.Stop();
                fullDiskAccessTimer = null;
            }
        }
    }

    /// <summary>
    /// accesGranted picks both the green or red icon and the Allowed or Denied text.
    /// </summary>
    private void UpdateFullDiskAccessControls(bool accesGranted)
    {
        image_FullDiskAccessStatus.Image = FullDiskAccessStatusImageFromState(accesGranted);

        label_FullDiskAccessStatus.Text = accesGranted ? MailClient.Resources.UI.Forms.Allowed : MailClient.Resources.UI.Forms.Denied;
    }

    /// <summary>
    /// Returns true only when accountImporter implements IImporterWithFullDiskAccess, its test path
    /// exists, and opening that file for reading throws UnauthorizedAccessException. A null
    /// accountImporter, a null or missing path, or a successful open give false, and other IO
    /// exceptions propagate.
    /// </summary>
    public bool IsFullDiskAccessGrantingNeeded
    {
        get
        {
            if (accountImporter is IImporterWithFullDiskAccess importer)
            {
                var filePath = importer.GetPathForTestingAccessRights();
                if (filePath != null && File.Exists(filePath))
                {
                    try
                    {
                        // Try to open the file
                        using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            // If access is granted, we will be able to open the file
                        }
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // No access to a file = no full disk access
                        return true;
                    }
                }
            }

            return false;
        }
    }

    private Image FullDiskAccessStatusImageFromState(bool granted)
    {
        // Passes the marked icon at 20 by 20 with orange as the source color and green or red as
        // the target color.
        return CommonPaintUtils.RecolorImage(
            MultiResImageResources.Marked.GetSuitableImageForSize(new Size(20, 20)).EnsureNotNull(),
            Color.FromArgb(255, 165, 0),
            granted ? Color.Green : Color.Red);
    }

    /// <summary>
    /// Next stays blocked while access is still needed; after that, accountImporter must be
    /// non-null, because its Accounts are read without a check.
    /// </summary>
    private void wizardImportOrMigrationPage_CloseFromNext(object sender, PageEventArgs e)
    {
        if (IsFullDiskAccessGrantingNeeded)
        {
            MessageBox.Show(this, MailClient.Resources.UI.Forms.AllowFullDiscAccess, MessageBoxIcon.Warning);
            
            e.Page = wizardImportOrMigrationPage;

            return;
        }

        // Just in case the timer has not been stopped by transition back
        EnableFullDiskAccessTimer(false);

        // Built again on every Next, so earlier UIImportAccount objects and their Import choices
        // are replaced.
        uiImportAccounts = accountImporter.Accounts.Select(a => new UIImportAccount(a)).ToList();

        // Check which page to continue to - Migration or Import
        if (radio_ImportOrMigration_Migration.Checked)
        {
            defineMigrationDataGridColumns();

            controlDataGrid_Migration_Accounts.SetDataSource(new BindableList<UIImportAccount>(uiImportAccounts));

            // Groups by ProfileName only when there is more than one distinct profile, e.g.
            // accounts in profiles A and B give two groups, while all accounts in one profile give
            // a flat list.
            if (uiImportAccounts.GroupBy(a => a.ProfileName).Count() > 1)
            {
                controlDataGrid_Migration_Accounts.GroupBinding = "ProfileName";
                controlDataGrid_Migration_Accounts.HandleGroupsAutomatically = true;
                controlDataGrid_Migration_Accounts.UseGroups = true;
            }
            else
            {
                controlDataGrid_Migration_Accounts.UseGroups = false;
            }

            e.Page = wizardMigrationPage;
        }
        else
        {
            e.Page = wizardImportPage;
        }
    }

    /// <summary>
    /// Besides resetting the importers, this stops the access polling timer so it does not keep
    /// running on another page.
    /// </summary>
    private void wizardImportOrMigrationPage_CloseFromBack(object sender, PageEventArgs e)
    {
        e.Page = wizardImportInitial;

        // reset all imports - this will make sure the new location will be browsed again
        folderImporter = null;
        accountImporter = null;
        uiImportAccounts = null;

        EnableFullDiskAccessTimer(false);
    }

    /// <summary>
    /// Going back keeps accountImporter, so Next on the import-or-migration page rebuilds
    /// uiImportAccounts from the same source.
    /// </summary>
    private void wizardMigrationPage_CloseFromBack(object sender, PageEventArgs e)
    {
        e.Page = wizardImportOrMigrationPage;
    }

    /// <summary>
    /// The list is cleared and filled again from the accounts marked for import, inside a Task.Run
    /// handed to the long-operation service.
    /// </summary>
    private void wizardMigrationPage_CloseFromNext(object sender, PageEventArgs e)
    {
        // First update accounts where a better configuration is available
        importAccountBetterConfigurations.Clear();
#pragma warning disable VSTHRD002
        Program.LongOperationService.AwaitTaskAsLongOperation(MailClient.Resources.UI.Controls_base.Account, Task.Run(async () => 
        {
            foreach (var account in uiImportAccounts)
            {
                if (account.Import)
                {
                    // An account replaced on an earlier pass is already a
                    // BetterConfigurationImportAccount and is reused instead of being created
                    // again.
                    var betterConfigurationAccount = account.ImportAccount as BetterConfigurationImportAccount;
                    if (betterConfigurationAccount ==  null)
                        betterConfigurationAccount = await BetterConfigurationImportAccount.TryCreateAsync(account.ImportAccount);

                    if (betterConfigurationAccount != null)
                    {
                        // Grouped as A || ((B && C) || D): kept when POP3 can become IMAP, when
                        // the new SupportedData is non-None and differs from the old one, or when
                        // it uses OAuth.
                        if (betterConfigurationAccount.CanChangeFromPop3ToImap
                            || (betterConfigurationAccount.SupportedData != AccountType.None && betterConfigurationAccount.SupportedData != account.ImportAccount.SupportedData
                            || betterConfigurationAccount.IsOAuth))
                        {
                            importAccountBetterConfigurations.Add(betterConfigurationAccount);

                            // Replacing ImportAccount means later steps see the better
                            // configuration instead of the original account.
                            account.ImportAccount = betterConfigurationAccount;
                        }
                    }
                }
            }

            return true;
        }));
#pragma warning restore VSTHRD002

        // The migration page finishes the wizard only when no account gained a better
        // configuration.
        wizardMigrationPage.IsFinishPage = importAccountBetterConfigurations.Count == 0;

        // Check if there is better account configuration available
        if (importAccountBetterConfigurations.Count > 0)
        {
            displayedBetterConfigurationForAccount = importAccountBetterConfigurations[0];
            // The settings choice counts only when its checkbox is visible; otherwise it is
            // treated as false.
            importSettings = check_ImportSettings.Visible && check_ImportSettings.Checked;

            e.Page = wizardAccountBetterConfiguration;
        }
    }
}
