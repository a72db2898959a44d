using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Import;
using MailClient.Import.Mbox;
using MailClient.Resources;
using MailClient.Storage.Application;
using MailClient.UI.Wizard;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms;

/// <summary>
/// The file imports of the wizard that come without a page of their own elsewhere: Outlook data
/// files (*.pst), Outlook rules (*.rwz), mbox files and contacts from CSV files (choosing the
/// file and target folder, then assigning the columns to contact fields).
/// </summary>
public partial class wizardImport
{
	#region Outlook data file (pst)

	private void btnSelectPstFile_Click(object sender, EventArgs e)
	{
		string path = SelectFile(text_PstImportSelectSource_PstFileLocation.Text,
			string.Format("{0} (*.pst)|*.pst", Resources.Importers.Pst.OutlookPstFile));
		if (path != null)
			text_PstImportSelectSource_PstFileLocation.Text = path;
	}

	private void wizardPstImportSelectSourcePage_ShowFromNext(object sender, EventArgs e)
	{
		button_PstImportSelectSource_SelectPstFile.Enabled = true;
	}

	private void wizardPstImportSelectSourcePage_CloseFromBack(object sender, PageEventArgs e)
	{
		e.Page = wizardImportInitial;
		// Going back drops the prepared importer, so another route starts from nothing.
		DisposeFolderImporter();
		importerJob = null;
		importPstFileBelongedToOutlook = false;
	}

	private void wizardPstImportSelectSourcePage_CloseFromNext(object sender, PageEventArgs e)
	{
		string path = text_PstImportSelectSource_PstFileLocation.Text;
		if (!File.Exists(path))
		{
			MessageBox.Show(this, Resources.Importers.Pst.FileDoesNotExistsMessage,
				Resources.Importers.Pst.FileDoesNotExistsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			e.Cancel = true;
			e.Page = wizardPstImportSelectSourcePage;
			return;
		}

		DisposeFolderImporter();
		importPstFileBelongedToOutlook = false;
		// The folders of the file are read by the import page that follows.
		folderImporter = new PstImporter(path);
		e.Page = wizardImportPage;
	}

	#endregion

	#region Outlook rules (rwz)

	private void btnSelectRwzFile_Click(object sender, EventArgs e)
	{
		string path = SelectFile(text_RwzImportSelectSource_PstFileLocation.Text, "Outlook rules (*.rwz)|*.rwz");
		if (path != null)
			text_RwzImportSelectSource_PstFileLocation.Text = path;
	}

	private void wizardRwzImportSelectSourcePage_ShowFromNext(object sender, EventArgs e)
	{
		button_RwzImportSelectSource_SelectPstFile.Enabled = true;
	}

	private void wizardRwzImportSelectSourcePage_CloseFromBack(object sender, PageEventArgs e)
	{
		e.Page = wizardImportInitial;
		importerJob = null;
	}

	private void wizardRwzImportSelectSourcePage_CloseFromNext(object sender, PageEventArgs e)
	{
		string path = text_RwzImportSelectSource_PstFileLocation.Text;
		if (!File.Exists(path))
		{
			MessageBox.Show(this, Resources.Importers.Pst.FileDoesNotExistsMessage,
				Resources.Importers.Pst.FileDoesNotExistsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			e.Cancel = true;
			e.Page = wizardRwzImportSelectSourcePage;
			return;
		}

		// Rules belong to no folder or account: the importer gets the null target. The job runs
		// when the wizard finishes.
		importerJob = new ImporterJob(UI_base.Import, new RwzImport(path), ImportTarget.Null);
	}

	#endregion

	#region Mbox

	private void button_Mbox_Browse_Click(object sender, EventArgs e)
	{
		string path = SelectFile(text_Mbox_Path.Text, "Mailbox files (*.mbox;*.mbx;*.mbs)|*.mbox;*.mbx;*.mbs|All files (*.*)|*.*");
		if (path != null)
			text_Mbox_Path.Text = path;
	}

	private void button_Mbox_SelectFolder_Click(object sender, EventArgs e)
	{
		using (var f = new formSelectFolder(selectedMailFolder, FolderType.Mail, false, false))
		{
			if (f.ShowDialog(this) == DialogResult.OK)
			{
				selectedMailFolder = f.SelectedFolder;
				setMboxFolderName();
			}
		}
	}

	private void wizardMboxImportPage_ShowFromNext(object sender, EventArgs e)
	{
		setMboxFolderName();
	}

	private void wizardMboxImportPage_CloseFromBack(object sender, PageEventArgs e)
	{
		e.Page = wizardImportInitial;
		importerJob = null;
	}

	private void wizardMboxImportPage_CloseFromNext(object sender, PageEventArgs e)
	{
		string path = MboxFilePath(text_Mbox_Path.Text.Trim());
		if (path == null)
		{
			e.Cancel = true;
			e.Page = wizardMboxImportPage;
			MessageBox.Show(this, MailClient.Resources.UI.Forms.PleaseSelectAnExistingfile, MessageBoxIcon.Information);
			return;
		}
		if (selectedMailFolder == null)
		{
			e.Cancel = true;
			e.Page = wizardMboxImportPage;
			MessageBox.Show(this, MailClient.Resources.UI.Forms.SelectAMailFolderToImport, MessageBoxIcon.Information);
			return;
		}

		importerJob = new ImporterJob(UI_base.Import, new MboxImport(path), new DesktopUIImportTarget(new ImportTargetFolder(selectedMailFolder)));
	}

	/// <summary>
	/// The mbox file to read: the file itself, or the "mbox" file inside a mailbox folder as Apple
	/// Mail exports it (Name.mbox/mbox). Null when there is none.
	/// </summary>
	private static string MboxFilePath(string path)
	{
		if (string.IsNullOrEmpty(path))
			return null;
		if (File.Exists(path))
			return path;
		if (Directory.Exists(path))
		{
			string inner = Path.Combine(path, "mbox");
			if (File.Exists(inner))
				return inner;
		}
		return null;
	}

	private void setMboxFolderName()
	{
		text_Mbox_Folder.Text = selectedMailFolder != null ? selectedMailFolder.DisplayName : string.Empty;
	}

	#endregion

	#region CSV

	private void button_Csv_SelectFile_Click(object sender, EventArgs e)
	{
		string path = SelectFile(textBox_Csv_SelectFile.Text, "CSV (*.csv;*.txt)|*.csv;*.txt|All files (*.*)|*.*");
		if (path != null)
			textBox_Csv_SelectFile.Text = path;
	}

	private void button_Csv_TargetFolder_Click(object sender, EventArgs e)
	{
		using (var f = new formSelectFolder(new formSelectFolder.FormSelectFolderOptions
		{
			Folder = selectedContactFolder,
			FolderType = FolderType.Contact,
			DefaultTypeOnly = true,
			ShowArchive = true,
		}))
		{
			if (f.ShowDialog(this) == DialogResult.OK)
			{
				selectedContactFolder = f.SelectedFolder;
				CSV_updateSelectedFolder();
			}
		}
	}

	private void CSV_updateSelectedFolder()
	{
		textBox_Csv_TargetFolder.Text = selectedContactFolder != null ? selectedContactFolder.DisplayName : string.Empty;
	}

	private void check_Csv_AutoDetectDelimiter_CheckedChanged(object sender, EventArgs e)
	{
		// The delimiter is chosen by hand only when it is not detected.
		check_Csv_SemicolonDelimiter.Enabled = !check_Csv_AutoDetectDelimiter.Checked;
	}

	private void wizardCsvImportPage_CloseFromBack(object sender, PageEventArgs e)
	{
		e.Page = wizardImportInitial;
		importerJob = null;
		importedCsvFile = null;
	}

	private void wizardCsvImportPage2_ShowFromNext(object sender, EventArgs e)
	{
		if (importedCsvFile == null)
			return;

		settingCheckedItem = true;
		try
		{
			check_Csv_ResolveFirstLine.Checked = importedCsvFile.FirstLineIsHeader;
		}
		finally
		{
			settingCheckedItem = false;
		}
		GuessCsvFieldTypes();
		FillCsvGrid();
	}

	private void wizardCsvImportPage2_CloseFromBack(object sender, PageEventArgs e)
	{
		e.Page = wizardCsvImportPage1;
	}

	private void wizardCsvImportPage2_CloseFromNext(object sender, PageEventArgs e)
	{
		// The assignments live in the file the importer has loaded, so they go with the job.
		if (importedCsvFile == null || !importedCsvFile.MappedColumns.Any())
		{
			e.Cancel = true;
			e.Page = wizardCsvImportPage2;
			MessageBox.Show(this, "Click the column headers to choose which contact field each column holds.", MessageBoxIcon.Information);
		}
	}

	private void check_Csv_ResolveFirstLine_CheckedChanged(object sender, EventArgs e)
	{
		if (settingCheckedItem || importedCsvFile == null)
			return;
		importedCsvFile.FirstLineIsHeader = check_Csv_ResolveFirstLine.Checked;
		if (importedCsvFile.FirstLineIsHeader)
			GuessCsvFieldTypes();
		FillCsvGrid();
	}

	private void check_Csv_HideEmptyColumns_CheckedChanged(object sender, EventArgs e)
	{
		FillCsvGrid();
	}

	private void combo_Csv_Encoding_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Files without a byte order mark can be read again with the encoding the user picks.
		if (importedCsvFile == null || combo_Csv_Encoding.SelectedItem is not UIEncodingInfo info || info.Encoding == importedCsvFile.Encoding)
			return;
		try
		{
			importedCsvFile.Reload(info.Encoding);
		}
		catch (IOException ex)
		{
			MessageBox.Show(this, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenOpeningFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}
		FillCsvGrid();
	}

	/// <summary>Shows the records, one grid column per CSV column (empty ones left out on request).</summary>
	private void FillCsvGrid()
	{
		if (importedCsvFile == null)
			return;

		dataGrid_Csv_ImportContacts.BeginUpdate();
		try
		{
			dataGrid_Csv_ImportContacts.Columns.Clear();
			foreach (var column in importedCsvFile.Columns)
			{
				if (check_Csv_HideEmptyColumns.Checked && column.IsEmpty && string.IsNullOrEmpty(column.FieldType))
					continue;
				dataGrid_Csv_ImportContacts.Columns.Add(new DataGridColumn(CsvColumnName(column.Index), CsvColumnCaption(column), 120)
				{
					UseCustomBinding = true,
				});
			}
			dataGrid_Csv_ImportContacts.SetDataSource(importedCsvFile.Records.ToList());
		}
		finally
		{
			dataGrid_Csv_ImportContacts.EndUpdate();
		}
		dataGrid_Csv_ImportContacts.Invalidate();
	}

	private static string CsvColumnName(int index) => "csv" + index.ToString(System.Globalization.CultureInfo.InvariantCulture);

	private CsvColumn CsvColumnOf(DataGridColumn column)
	{
		if (importedCsvFile == null || column?.Name == null || !column.Name.StartsWith("csv", StringComparison.Ordinal))
			return null;
		return int.TryParse(column.Name.Substring(3), out int index) && index >= 0 && index < importedCsvFile.Columns.Count
			? importedCsvFile.Columns[index]
			: null;
	}

	/// <summary>The header of a column: its name from the file and the field it goes to.</summary>
	private string CsvColumnCaption(CsvColumn column)
	{
		string caption = column.ToString();
		string field = CsvFieldDisplayName(column.FieldType);
		return field == null ? caption : caption + " \u2192 " + field;
	}

	private void dataGrid_Csv_ImportContacts_CellNeedText(object sender, DataGridCellNeedValueEventArgs e)
	{
		var column = CsvColumnOf(e.Column);
		if (column != null && e.BoundObject is string[] record)
			e.Value = CsvFile.GetValue(record, column.Index);
	}

	/// <summary>Columns that go to a contact field get a highlighted header.</summary>
	private void dataGrid_Csv_ImportContacts_DrawColumnHeader(object sender, DrawDataGridColumnHeaderEventArgs e)
	{
		var column = CsvColumnOf(e.Column);
		if (column == null || string.IsNullOrEmpty(column.FieldType))
			return;

		using (var back = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight)))
			e.Graphics.FillRectangle(back, e.Bounds);
		var textBounds = Rectangle.Inflate(e.Bounds, -4, 0);
		TextRenderer.DrawText(e.Graphics, CsvColumnCaption(column), Font, textBounds, ForeColor,
			TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		e.Handled = true;
	}

	/// <summary>A click on a column header offers the contact fields for that column.</summary>
	private void dataGrid_Csv_ImportContacts_ColumnHeaderClicked(object sender, DataGridColumnHeaderClickedEventArgs e)
	{
		var column = CsvColumnOf(e.Column);
		if (column == null)
			return;

		dataGridColumnContextMenuIndex = column.Index;
		settingCheckedItem = true;
		try
		{
			foreach (var item in CsvFieldMenuItems())
				item.Checked = string.Equals(item.Tag as string ?? string.Empty, column.FieldType, StringComparison.OrdinalIgnoreCase);
		}
		finally
		{
			settingCheckedItem = false;
		}
		contextCsvFieldType.Show(Cursor.Position);
	}

	/// <summary>The user picked a field for the column whose header was clicked (or "not imported").</summary>
	private void context_Csv_Item_CheckedChanged(object sender, EventArgs e)
	{
		if (settingCheckedItem || importedCsvFile == null || sender is not ToolStripMenuItem menuItem)
			return;
		if (dataGridColumnContextMenuIndex < 0 || dataGridColumnContextMenuIndex >= importedCsvFile.Columns.Count)
			return;

		var column = importedCsvFile.Columns[dataGridColumnContextMenuIndex];
		column.FieldType = menuItem.Checked ? menuItem.Tag as string ?? string.Empty : string.Empty;

		// Only one field is checked at a time.
		settingCheckedItem = true;
		try
		{
			foreach (var item in CsvFieldMenuItems())
			{
				if (!ReferenceEquals(item, menuItem))
					item.Checked = false;
			}
		}
		finally
		{
			settingCheckedItem = false;
		}
		FillCsvGrid();
	}

	/// <summary>Every item of the field menu, submenus included.</summary>
	private IEnumerable<ToolStripMenuItem> CsvFieldMenuItems()
	{
		IEnumerable<ToolStripMenuItem> Walk(ToolStripItemCollection items)
		{
			foreach (var item in items.OfType<ToolStripMenuItem>())
			{
				yield return item;
				foreach (var child in Walk(item.DropDownItems))
					yield return child;
			}
		}
		return Walk(contextCsvFieldType.Items);
	}

	/// <summary>The menu text of a field (with the text of its group for the items of a submenu), or null for none.</summary>
	private string CsvFieldDisplayName(string fieldType)
	{
		if (string.IsNullOrEmpty(fieldType))
			return null;
		foreach (var item in CsvFieldMenuItems())
		{
			if (!string.Equals(item.Tag as string, fieldType, StringComparison.OrdinalIgnoreCase))
				continue;
			string text = item.Text.Replace("&", string.Empty);
			if (item.OwnerItem is ToolStripMenuItem parent && parent.Tag != null)
				text = parent.Text.Replace("&", string.Empty) + ": " + text;
			return text;
		}
		return fieldType;
	}

	/// <summary>
	/// Assigns fields to the columns not yet assigned whose header names a field: the header is
	/// compared with the fields' names and menu texts, ignoring case, spaces and punctuation
	/// ("E-mail Address" finds Email, "First Name" FirstName).
	/// </summary>
	private void GuessCsvFieldTypes()
	{
		if (importedCsvFile == null || !importedCsvFile.FirstLineIsHeader)
			return;

		static string Normalize(string text) => new string((text ?? string.Empty).Where(char.IsLetterOrDigit).Select(char.ToLowerInvariant).ToArray());

		var candidates = new List<(string Key, string Field)>();
		foreach (var item in CsvFieldMenuItems())
		{
			if (item.Tag is not string field || field.Length == 0)
				continue;
			candidates.Add((Normalize(field), field));
			candidates.Add((Normalize(item.Text), field));
			if (item.OwnerItem is ToolStripMenuItem parent)
				candidates.Add((Normalize(item.Text + parent.Text), field));
		}

		foreach (var column in importedCsvFile.Columns.Where(c => string.IsNullOrEmpty(c.FieldType)))
		{
			string header = Normalize(column.Header);
			if (header.Length == 0)
				continue;
			string match = candidates.FirstOrDefault(c => c.Key == header).Field;
			if (match == null && header.EndsWith("address", StringComparison.Ordinal) && header.StartsWith("email", StringComparison.Ordinal))
				match = "Email";
			if (match != null)
				column.FieldType = match;
		}
	}

	/// <summary>
	/// Encodings offered for files without a byte order mark: ones a browser can show, other than
	/// UTF-7 and the UTF-16/32 encodings (a file in those has a byte order mark).
	/// </summary>
	private static bool isSupportedEncoding(Encoding encoding)
	{
		if (encoding == null)
			return false;
		switch (encoding.CodePage)
		{
			case 65000: // UTF-7
			case 1200:  // UTF-16
			case 1201:  // UTF-16 big endian
			case 12000: // UTF-32
			case 12001: // UTF-32 big endian
				return false;
		}
		return IsBrowserDisplayEncoding(encoding);
	}

	#endregion

	/// <summary>Asks for an existing file, starting where the current path points; null when cancelled.</summary>
	private string SelectFile(string currentPath, string filter)
	{
		using (var dialog = new OpenFileDialog { Filter = filter, CheckFileExists = true })
		{
			try
			{
				if (!string.IsNullOrEmpty(currentPath))
				{
					string folder = Directory.Exists(currentPath) ? currentPath : Path.GetDirectoryName(currentPath);
					if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
						dialog.InitialDirectory = folder;
				}
			}
			catch (ArgumentException)
			{
			}
			return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
		}
	}

	private void DisposeFolderImporter()
	{
		(folderImporter as IDisposable)?.Dispose();
		folderImporter = null;
	}
}
