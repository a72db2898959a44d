/*
 * Builds the importer for several import sources in the wizard: an .olm file, a settings XML file,
 * a version 6 database folder, note files and an .emdf data file. Each source page's CloseFromNext
 * handler checks the user's input, creates the importer and sets e.Page to the page to show next.
 * When a check fails, it sets e.Page back to the same page so the wizard stays there after the
 * error message. CloseFromBack handlers return to wizardImportInitial and clear importer fields so
 * a later source choice starts fresh. Browse buttons only fill the text boxes that the
 * CloseFromNext handlers later read.
 */
namespace MailClient.UI.Forms
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Windows.Forms;
  using MailClient.Accounts;
  using MailClient.Collections;
  using MailClient.Common.UI.Controls.ControlButtons;
  using MailClient.Common.UI.Controls.ControlDataGrid;
  using MailClient.Import;
  using MailClient.Import.Settings;
  using MailClient.Import.DataFile;
  using MailClient.Import.Version6;
  using MailClient.Resources;
  using MailClient.Common.UI;
  using MailClient.UI.Wizard;
  using MailClient.UI.FileFolderBrowserDialogEx;
  using MailClient.Storage.Application;
  using MessageBox = MailClient.Common.UI.MessageBox;

  /// <summary>
  /// Represents a Wizard to imports accounts, settings, hotlist, address books and notes from different sources.
  /// </summary>
  public partial class wizardImport : BorderlessBaseForm
  {
    /// <summary>
    /// Picks the .olm file, reusing the current text box value as the starting folder. If the text
    /// is a file path such as C:\Mail\box.olm, its parent C:\Mail exists but the path itself is not
    /// a directory, so the dialog opens in C:\Mail. If the text is a folder such as C:\Mail, that
    /// folder is used directly.
    /// </summary>
    private void button_OlmImportSelectSource_SelectFile_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog ofd = new OpenFileDialog())
      {
        ofd.Filter = string.Format("{0} (*.olm) | *.olm", Resources.Importers.Pst.OutlookPstFile);

        string initialDirecotry = this.text_OlmImportSelectSource_OlmFileLocation.Text;
        if (!string.IsNullOrEmpty(initialDirecotry) && System.IO.Directory.Exists(Path.GetDirectoryName(initialDirecotry)))
          ofd.InitialDirectory = Directory.Exists(initialDirecotry) ? initialDirecotry : Path.GetDirectoryName(initialDirecotry);

        if (ofd.ShowDialog() == DialogResult.OK)
        {
          this.text_OlmImportSelectSource_OlmFileLocation.Text = ofd.FileName;
        }
      }
    }

    /// <summary>
    /// Leaving backwards drops any importer built on this page so that the initial page's next
    /// choice does not reuse it.
    /// </summary>
    private void wizardOlmImportSelectSourcePage_CloseFromBack(object sender, PageEventArgs e)
    {
      e.Page = wizardImportInitial;
      this.importerJob = null;
      this.folderImporter = null;
    }

    /// <summary>
    /// Only sets folderImporter, not importerJob, and then jumps straight to wizardImportPage.
    /// </summary>
    private void wizardOlmImportSelectSourcePage_CloseFromNext(object sender, PageEventArgs e)
    {
      if (!File.Exists(text_OlmImportSelectSource_OlmFileLocation.Text))
      {
        MessageBox.Show(this, Resources.Importers.Pst.FileDoesNotExistsMessage,
         Resources.Importers.Pst.FileDoesNotExistsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.Page = wizardOlmImportSelectSourcePage;
        return;
      }
      this.folderImporter = new OlmFileImporter(this.text_OlmImportSelectSource_OlmFileLocation.Text);
      e.Page = wizardImportPage;
    }

    /// <summary>
    /// Re-enables the browse button each time the page is entered from the previous page.
    /// </summary>
    private void wizardOlmImportSelectSourcePage_ShowFromNext(object sender, EventArgs e)
    {
      this.button_OlmImportSelectSource_SelectFile.Enabled = true;
    }

    /// <summary>
    /// Pre-fills the settings path by searching only the top level of My Documents for an .xml file
    /// whose base name equals "settings" exactly, with case counted. If several match, the last one
    /// returned wins. With no match, the text falls back to the My Documents folder so the browse
    /// dialog can start there. If that folder path is blank, the method returns early and the text
    /// stays empty.
    /// </summary>
    private void wizardSettingsSelectSourcePage_ShowFromNext(object sender, EventArgs e)
    {
      this.text_SettingsImport_SelectFile.Text = string.Empty;

      string myDocumentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
      if (string.IsNullOrWhiteSpace(myDocumentsFolder)) { return; }
      foreach (string fileName in Directory.GetFiles(myDocumentsFolder, "*.xml"))
      {
        if (Path.GetFileNameWithoutExtension(fileName).Equals("settings"))
        {
          this.text_SettingsImport_SelectFile.Text = fileName;

        }
      }

      if (String.IsNullOrEmpty(this.text_SettingsImport_SelectFile.Text))
      {
        this.text_SettingsImport_SelectFile.Text =
          Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
      }
    }

    /// <summary>
    /// On success, no e.Page is set, so the wizard moves on to its default next page with a
    /// settings job that uses ImportTarget.Null.
    /// </summary>
    private void wizardSettingsSelectSourcePage_CloseFromNext(object sender, PageEventArgs e)
    {
      if (File.Exists(this.text_SettingsImport_SelectFile.Text))
      {
        this.importerJob = new ImporterJob(
        UI_base.Import,
        new SettingsImporter(text_SettingsImport_SelectFile.Text, null, null, SilentMode.NormalUI), ImportTarget.Null);
      }
      else
      {
        MessageBox.Show(this, global::MailClient.Resources.Importers.Settings.FileDoesNotExistsMessage,
          global::MailClient.Resources.Importers.Settings.FileDoesNotExistsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.Page = this.wizardSettingsSelectSourcePage;
      }
    }

    private void button_SettingsImport_SelectFile_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog ofd = new OpenFileDialog())
      {
        ofd.Filter = string.Format("{0} (*.xml)|*.xml",
          global::MailClient.Resources.Importers.Settings.XmlFile);
        // Uses the folder part of the current text, so C:\Docs\settings.xml opens the dialog in
        // C:\Docs.
        ofd.InitialDirectory = Path.GetDirectoryName(this.text_SettingsImport_SelectFile.Text);
        if (ofd.ShowDialog() == DialogResult.OK)
        {
          this.text_SettingsImport_SelectFile.Text = ofd.FileName;
        }
      }
    }

    private void wizardSettingsSelectSourcePage_CloseFromBack(object sender, PageEventArgs e)
    {
      e.Page = this.wizardImportInitial;
    }

    /// <summary>
    /// Fills in the detected database location only while the box is empty, so a path the user
    /// typed survives going back and forward.
    /// </summary>
    private void WizardVersion6TypesPage_ShowFromNext(object sender, EventArgs e)
    {
      string databaseLocation = Version6Importer.GetV6DatabaseLocation();

      if (!string.IsNullOrEmpty(databaseLocation) && string.IsNullOrEmpty(this.text_Version6Types_SourceFolder.Text))
      {
        this.text_Version6Types_SourceFolder.Text = databaseLocation;
      }
    }

    private void wizardVersion6TypesPage_CloseFromBack(object sender, PageEventArgs e)
    {
      e.Page = wizardImportInitial;
    }

    /// <summary>
    /// Requires a non-empty path to an existing folder that IsV6Installed accepts; otherwise the
    /// wizard stays on this page with an error.
    /// </summary>
    private void wizardVersion6TypesPage_CloseFromNext(object sender, PageEventArgs e)
    {
      if (string.IsNullOrEmpty(this.text_Version6Types_SourceFolder.Text) || !Directory.Exists(this.text_Version6Types_SourceFolder.Text)
        || !Version6Importer.IsV6Installed(this.text_Version6Types_SourceFolder.Text))
      {
        e.Page = wizardVersion6TypesPage;
        MessageBox.Show(this, string.Format(MailClient.Resources.UI.Forms.DatabaseNotPresentOrTooOld, BrandingUtils.BrandName), MessageBoxIcon.Error);
        return;
      }

      // The next page is chosen before the importer is built so the catch block below can still
      // send the wizard back to this page.
      e.Page = wizardVersion6AccountsPage;

      // A new list is made on every pass, so accounts from an earlier attempt do not pile up.
      this.version6AccountsList = new BindableList<UIAccount>();

      // Any earlier job is disposed, when it is disposable, before it is replaced by the new
      // version 6 job.
      if (this.importerJob is IDisposable disp)
      {
        disp.Dispose();
        this.importerJob = null;
      }

      // The signatures-and-templates checkbox feeds two consecutive constructor arguments; the
      // other flags come from their own checkboxes or fixed values.
      Version6Importer importer = new Version6Importer(
        Program.MailClassifier,
        text_Version6Types_SourceFolder.Text,
        check_Version6Types_Settings.Checked,
        check_Version6Types_Rules.Checked,
        true,
        check_Version6Types_SignaturesAndTemplates.Checked, check_Version6Types_SignaturesAndTemplates.Checked,
        check_Version6Types_SearchFolders.Checked,
        false);

      this.importerJob = new ImporterJob(
        UI_base.Import,
        importer,
        ImportTarget.Null);

      // Get legacy account list
      try
      {
        foreach (Version6Importer.LegacyAccount legacyAccount in importer.GetV6Accounts())
        {
          this.version6AccountsList.Add(new UIAccount(legacyAccount.DisplayName, legacyAccount));
        }
      }
      catch (Exception ex)
      {
        // If reading accounts fails, the wizard returns to this page; the list may hold the
        // accounts added before the failure.
        e.Page = wizardVersion6TypesPage;
        MessageBox.Show(this, string.Format(MailClient.Resources.UI.Forms.ErrorWhenPreparingImport, ex.Message), MessageBoxIcon.Error);
      }

      // Binding runs on both the success and the failure path, so the grid always shows the
      // current list.
      this.controlDataGrid_Version6Accounts_Accounts.SetDataSource(this.version6AccountsList);
    }

    private void wizardVersion6AccountsPage_CloseFromBack(object sender, PageEventArgs e)
    {
      e.Page = wizardVersion6TypesPage;
    }


    private void button_Version6Types_BrowseFolder_Click(object sender, EventArgs e)
    {
      using (FolderBrowserDialogEx fb = new FolderBrowserDialogEx())
      {
        if (Directory.Exists(this.text_Version6Types_SourceFolder.Text))
        {
          fb.SelectedPath = this.text_Version6Types_SourceFolder.Text;
        }
        if (fb.ShowDialog() == DialogResult.OK)
        {
          this.text_Version6Types_SourceFolder.Text = fb.SelectedPath;
        }
      }
    }

    /// <summary>
    /// Splits the bound accounts by their Import flag and passes the ticked and unticked groups to
    /// the importer. The cast relies on importerJob holding the Version6Importer created when
    /// leaving the types page.
    /// </summary>
    private void wizardVersion6AccountsPage_CloseFromNext(object sender, PageEventArgs e)
    {
      ((Version6Importer)this.importerJob.Importer).SetSelectedAccountsForImport(
        version6AccountsList.Where(a => a.Import).Select(a => a.Data),
        version6AccountsList.Where(a => !a.Import).Select(a => a.Data));
    }

    /// <summary>
    /// Sets up two grid columns between BeginUpdate and EndUpdate: a fixed 32-pixel checkbox column
    /// bound to Import, which can be edited on entry, and a read-only column bound to DisplayName.
    /// </summary>
    private void defineVersion6AccountsDatagridColumns()
    {
      this.controlDataGrid_Version6Accounts_Accounts.BeginUpdate();

      DataGridColumn col = new DataGridColumn("", 32);
      col.EditMode = EditModeType.EditOnEnter;
      col.DisplayMode = DataGridColumn.DisplayModeType.ImageAndText;
      col.HorizontalAlign = HorizontalAlignment.Center;
      col.ContentHorizontalAlign = HorizontalAlignment.Center;
      col.ContentVerticalAlign = VerticalAlignment.Middle;

      col.SetBindingCheckBox("Import");
      col.UseFixedWidth = true;
      this.controlDataGrid_Version6Accounts_Accounts.Columns.Add(col);

      col = new DataGridColumn("", 50);
      col.EditMode = EditModeType.Readonly;
      col.Binding = "DisplayName";
      this.controlDataGrid_Version6Accounts_Accounts.Columns.Add(col);

      this.controlDataGrid_Version6Accounts_Accounts.EndUpdate();
    }

    private void button_vNote_SelectFile_Click(object sender, EventArgs e)
    {
      // Starts as an empty array, so cancelling the dialog or an InvalidOperationException leaves
      // the text box set to an empty string.
      string[] selectedFilenames = new string[] { };
      using (OpenFileDialog ofd = new OpenFileDialog())
      {
        ofd.Title = Resources.UI.Forms.SelectImportFiles;
        ofd.Multiselect = true;
        // The filter resource is given the "|*.note" and "|*.*" patterns as its format arguments.
        ofd.Filter = string.Format(Resources.UI.Forms.NoteFileFilter, "|*.note", "|*.*");
        try
        {
          if (ofd.ShowDialog() == DialogResult.OK)
          {
            selectedFilenames = ofd.FileNames;
          }
        }
        catch (InvalidOperationException ex)
        {
          MailClient.Common.UI.MessageBox.Show(
            this,
            string.Format(Resources.UI.Forms.OpeningFilesFailed, ex.Message),
              Resources.UI.Forms.OpeningFilesFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }

      if (selectedFilenames != null)
      {
        // Encapsulate in quotes to prevent breaking multiple select files
        for (int i = 0; i < selectedFilenames.Length; i++)
          selectedFilenames[i] = "\"" + selectedFilenames[i] + "\"";

        // For example, C:\a;b.note and C:\c.note become "C:\a;b.note";"C:\c.note", which the
        // quote-aware split on the next page turns back into two names.
        text_vNote_ImportFile.Text = String.Join(";", selectedFilenames);
      }
    }

    /// <summary>
    /// Opens a note folder picker that starts from selectedContactFolder, has no checkboxes and
    /// shows archives. The picked folder is stored in selectedNoteFolder, and the label is then
    /// refreshed.
    /// </summary>
    private void button_vNote_SelectNoteFolder_Click(object sender, EventArgs e)
    {
      using (formSelectFolder foForm = new formSelectFolder(new formSelectFolder.FormSelectFolderOptions()
      {
        Folder = this.selectedContactFolder,
        FolderType = FolderType.Note,
        Checkboxes = false,
        CheckSubfolders = false,
        DefaultTypeOnly = true,
        ShowArchive = true,
        AllowNewItemContextMenu = false
      }))
      {
        if (foForm.ShowDialog(this) == DialogResult.OK)
        {
          selectedNoteFolder = foForm.SelectedFolder;

          setvNoteFolderName();
        }
      }
    }

    private void wizardICSNotePage_ShowFromNext(object sender, EventArgs e)
    {
      setvNoteFolderName();
    }

    /// <summary>
    /// Going back clears folderImporter, accountImporter and uiImportAccounts.
    /// </summary>
    private void wizardICSNotePage_CloseFromBack(object sender, PageEventArgs e)
    {
      e.Page = wizardImportInitial;
      this.folderImporter = null;
      this.accountImporter = null;
      this.uiImportAccounts = null;
    }

    /// <summary>
    /// Checks that a target folder and at least one file are chosen, then splits the text on ';'
    /// with '"' as the quote character and drops empty entries. The resulting VNoteImport job
    /// writes into selectedNoteFolder. Any exception while building the job keeps the wizard on
    /// this page.
    /// </summary>
    private void wizardICSNotePage_CloseFromNext(object sender, PageEventArgs e)
    {
      if (selectedNoteFolder == null)
      {
        e.Page = wizardICSNotePage;
        MessageBox.Show(this, Resources.UI.Forms.SelectANoteFolderToImport,
        MessageBoxIcon.Information);
        return;
      }

      if (text_vNote_ImportFile.Text == "")
      {
        e.Page = wizardICSNotePage;
        MessageBox.Show(this, Resources.UI.Forms.SelectImportFiles,
        MessageBoxIcon.Information);
        return;
      }

      try
      {
        string[] files = CsvUtility.Split(text_vNote_ImportFile.Text, ';', '"', StringSplitOptions.RemoveEmptyEntries);
        this.importerJob = new ImporterJob(UI_base.Import, new VNoteImport(files),
          new DesktopUIImportTarget(new ImportTargetFolder(selectedNoteFolder)));
      }
      catch (Exception ex)
      {
        e.Page = wizardICSNotePage;
        MessageBox.Show(this, string.Format(Resources.UI.Forms.ErrorWhenPreparingImport, ex.Message),
      MessageBoxIcon.Error);
        return;
      }
    }

    /// <summary>
    /// Shows the chosen note folder's display name, or clears the label when none is chosen.
    /// </summary>
    private void setvNoteFolderName()
    {
      if (selectedNoteFolder != null)
      {
        textBox_vNote_SelectNoteFolder.Text = selectedNoteFolder.DisplayName;
      }
      else
      {
        textBox_vNote_SelectNoteFolder.Text = "";
      }
    }

    /// <summary>
    /// Uses the same starting-folder rule as the .olm picker, with a filter label built from the
    /// brand name.
    /// </summary>
    private void btnSelectEmdfFile_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog ofd = new OpenFileDialog())
      {
        ofd.Filter = string.Format("{0} (*.emdf)|*.emdf", string.Format(DataFile.BrandDataFile,BrandingUtils.BrandName));

        string initialDirecotry = this.text_EmdfImportSelectSource_EmdfFileLocation.Text;
        if (!string.IsNullOrEmpty(initialDirecotry) && System.IO.Directory.Exists(Path.GetDirectoryName(initialDirecotry)))
          ofd.InitialDirectory = Directory.Exists(initialDirecotry) ? initialDirecotry : Path.GetDirectoryName(initialDirecotry);

        if (ofd.ShowDialog() == DialogResult.OK)
        {
          this.text_EmdfImportSelectSource_EmdfFileLocation.Text = ofd.FileName;
        }
      }
    }

    private void wizardEmdfImportSelectSourcePage_CloseFromBack(object sender, PageEventArgs e)
    {
      e.Page = wizardImportInitial;
      this.importerJob = null;
      this.folderImporter = null;
    }

    /// <summary>
    /// Reuses the Pst resource strings for the missing-file message; on success it builds a
    /// DataFileImport with Program.InteractionController and jumps to wizardImportPage.
    /// </summary>
    private void wizardEmdfImportSelectSourcePage_CloseFromNext(object sender, PageEventArgs e)
    {
      if (!File.Exists(text_EmdfImportSelectSource_EmdfFileLocation.Text))
      {
        MessageBox.Show(this, Resources.Importers.Pst.FileDoesNotExistsMessage,
         Resources.Importers.Pst.FileDoesNotExistsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.Page = wizardEmdfImportSelectSourcePage;
        return;
      }
      this.folderImporter = new DataFileImport(this.text_EmdfImportSelectSource_EmdfFileLocation.Text, Program.InteractionController);
      e.Page = wizardImportPage;
    }
    /// <summary>
    /// Disposes the designer components only when called with disposing set, then lets the base
    /// form finish.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
