/*
 * Runs the backup or restore as a window. The constructor reads the switches, settles the database
 * and backup folders, and fails at once when the database folder is missing. OnShown picks the
 * backup to restore, or checks that the backup folder is writable, and then starts the
 * BackgroundWorker. Worker_DoWork runs Backup or Restore off the UI thread, and
 * Worker_ProgressChanged shows its progress. Worker_RunWorkerCompleted turns the outcome into
 * ResultCode, may start the client, and closes. A close while the worker runs becomes a cancel
 * request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using MailClient.Storage.Backup;
using MailClient.Utils;
using AppResources = MailClient.DbBackup.Resources.Application;

namespace MailClient.DbBackup;

/// <summary>
/// The backup tool's window (/dbbackup). With -backup it zips the database folder into the backup
/// folder, with -restore it puts a chosen backup back in place of the database folder. -silence
/// runs without asking anything and without showing the window, -executeClient starts the mail
/// client when the work is done. ResultCode holds the outcome after the window closes.
/// </summary>
public class FormBackup : DPIScalableForm
{
	/// <summary>
	/// DeleteOldBackups removes only files starting with this prefix, so other zips in the folder
	/// are kept.
	/// </summary>
	private const string BackupFilePrefix = "Backup ";

	private readonly bool restore;
	private readonly bool silent;
	private readonly bool executeClient;
	private readonly string databaseDirectory;
	private readonly string backupDirectory;

	private readonly Label labelState;
	private readonly ProgressBar progressBar;
	private readonly Button buttonCancel;
	private readonly BackgroundWorker worker;

	/// <summary>
	/// Set in OnShown before the worker starts and read by Worker_DoWork; stays null on a backup
	/// run.
	/// </summary>
	private BackupZipFile? restoreFile;

	public FormBackup(Dictionary<string, string> arguments)
	{
		restore = arguments.ContainsKey("-restore");
		silent = arguments.ContainsKey("-silence");
		executeClient = arguments.ContainsKey("-executeClient");

		databaseDirectory = GetDatabaseDirectory(arguments);
		// The stored target folder, or else a folder named after the product under the user's
		// Documents.
		backupDirectory = RegistrySettings.GetValue("BackupTargetDirectory",
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), System.Windows.Forms.Application.ProductName));

		// Thrown from the constructor, so the window is never shown when the database folder is
		// missing.
		if (!Directory.Exists(databaseDirectory))
			throw new ExpectedException(AppResources.LogDatabaseDirDoesNotExist, ResultCode.DatabaseDirectoryNotFound);

		Text = restore ? AppResources.RestoreTool : AppResources.BackUpTool;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		StartPosition = FormStartPosition.CenterScreen;
		ClientSize = new Size(420, 110);
		Padding = new Padding(12);

		labelState = new Label { Dock = DockStyle.Top, Height = 36, AutoEllipsis = true };
		progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 20, Minimum = 0, Maximum = 100 };
		buttonCancel = new Button { Text = "Cancel", Anchor = AnchorStyles.Right | AnchorStyles.Bottom, AutoSize = true };
		// Not docked, so it is placed by hand near the bottom-right corner, inside the padding.
		buttonCancel.Location = new Point(ClientSize.Width - Padding.Right - 80, ClientSize.Height - Padding.Bottom - 26);
		buttonCancel.Click += (s, e) => CancelWork();
		Controls.Add(buttonCancel);
		Controls.Add(progressBar);
		// Added last so it docks outermost at the top, with the progress bar below it.
		Controls.Add(labelState);
		CancelButton = buttonCancel;

		// A silent run keeps the form, which drives the worker and its events, but makes it
		// invisible and keeps it off the taskbar.
		if (silent)
		{
			ShowInTaskbar = false;
			Opacity = 0;
		}

		worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
		worker.DoWork += Worker_DoWork;
		worker.ProgressChanged += Worker_ProgressChanged;
		worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
	}

	/// <summary>
	/// The outcome of the run; GeneralError until the work finishes.
	/// </summary>
	public ResultCode ResultCode { get; private set; } = ResultCode.GeneralError;

	/// <summary>
	/// The database folder: -dblocation when given, then the one the client stores in its
	/// settings, then the default profile's folder.
	/// </summary>
	private static string GetDatabaseDirectory(Dictionary<string, string> arguments)
	{
		// An empty -dblocation value falls through to the next source, as does an empty stored
		// setting.
		if (arguments.TryGetValue("-dblocation", out string? location) && !string.IsNullOrEmpty(location))
			return location;
		if (!string.IsNullOrEmpty(MailClient.Program.CliDbLocation))
			return MailClient.Program.CliDbLocation!;
		string registryLocation = RegistrySettings.GetValue("DBLocation", string.Empty);
		return string.IsNullOrEmpty(registryLocation) ? MailClient.Program.DbLocation : registryLocation;
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);

		if (restore)
		{
			// Chosen on the UI thread before the worker starts, because the selector is a dialog.
			restoreFile = SelectRestoreFile();
			if (restoreFile == null)
			{
				ResultCode = ResultCode.Cancelled;
				Close();
				return;
			}
			labelState.Text = AppResources.StateUnzippingStarted;
		}
		else
		{
			if (!EnsureBackupDirectory())
			{
				ResultCode = ResultCode.BackupDirectoryNotAccessible;
				Close();
				return;
			}
			labelState.Text = AppResources.StateCopyingStarted;
		}

		worker.RunWorkerAsync();
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		// The window stays until the worker has stopped, so the database is never left half written.
		if (worker.IsBusy)
		{
			// Cancelling the close keeps the form open. Worker_RunWorkerCompleted calls Close
			// again once IsBusy is false, and that close goes through.
			e.Cancel = true;
			CancelWork();
		}
		base.OnFormClosing(e);
	}

	private void CancelWork()
	{
		// While work runs, a cancel only asks the worker to stop, and the completed handler
		// settles the outcome; with no work running, the window closes as cancelled.
		if (worker.IsBusy)
		{
			labelState.Text = AppResources.Cancelling;
			buttonCancel.Enabled = false;
			worker.CancelAsync();
		}
		else
		{
			ResultCode = ResultCode.Cancelled;
			Close();
		}
	}

	private BackupZipFile? SelectRestoreFile()
	{
		var collection = new BackupFilesCollection(backupDirectory);
		if (silent)
		{
			// The last file the collection lists is used; with no backups, a silent restore fails
			// with NoBackupFiles.
			BackupZipFile? newest = collection.GetBackupFiles().LastOrDefault();
			if (newest == null)
				throw new ExpectedException(AppResources.BackupFilesNotFound, ResultCode.NoBackupFiles);
			return newest;
		}

		using (var selector = new FormBackupVersionSelector(collection, FormStartPosition.CenterScreen, Icon))
		{
			return selector.ShowDialog(this) == DialogResult.OK ? selector.SelectedFile : null;
		}
	}

	/// <summary>
	/// Creates the backup folder when needed; when it cannot be used the user may pick another one
	/// (not in silent mode).
	/// </summary>
	private bool EnsureBackupDirectory()
	{
		// Changes when the user picks another folder; backupDirectory keeps the first one.
		string directory = backupDirectory;
		while (true)
		{
			try
			{
				Directory.CreateDirectory(directory);
				// Writing and deleting a randomly named file proves the folder is writable, not
				// just present.
				string probe = Path.Combine(directory, Path.GetRandomFileName());
				File.WriteAllText(probe, string.Empty);
				File.Delete(probe);
				// A newly picked folder is stored, and Backup reads the stored setting, so the
				// choice applies to this run.
				if (directory != backupDirectory)
					RegistrySettings.SetValue("BackupTargetDirectory", directory);
				return true;
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				// A silent run cannot ask, so the failure is thrown with
				// BackupDirectoryNotAccessible.
				if (silent)
					throw new ExpectedException(string.Format(AppResources.BackupDirectoryNotAccessible, directory), ex, ResultCode.BackupDirectoryNotAccessible);

				if (MessageBox.Show(this, string.Format(AppResources.BackupDirectoryNotAccessible, directory) + Environment.NewLine + AppResources.SelectAnotherLocation,
					Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					return false;

				using (var dialog = new FolderBrowserDialog { SelectedPath = directory })
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return false;
					directory = dialog.SelectedPath;
				}
			}
		}
	}

	private void Worker_DoWork(object? sender, DoWorkEventArgs e)
	{
		// Backup's return value, the archive path or null when cancelled, becomes the worker's
		// result; Restore signals only through e.Cancel.
		if (restore)
			Restore(restoreFile!, e);
		else
			e.Result = Backup(e);
	}

	/// <summary>
	/// Zips every file of the database folder (read while shared, so open databases can be read),
	/// then deletes the oldest backups beyond the number the user keeps.
	/// </summary>
	private string? Backup(DoWorkEventArgs e)
	{
		string targetDirectory = RegistrySettings.GetValue("BackupTargetDirectory", backupDirectory);
		string[] files = Directory.GetFiles(databaseDirectory, "*", SearchOption.AllDirectories);
		// The timestamp uses dashes instead of colons to give a valid file name, and its field
		// order makes the names sort by time.
		string zipPath = Path.Combine(targetDirectory, BackupFilePrefix + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".zip");
		// The archive is written under a .part name and renamed only when complete, so a failed or
		// cancelled run leaves no partial file under the final name.
		string partPath = zipPath + ".part";

		try
		{
			using (var zipStream = new FileStream(partPath, FileMode.Create, FileAccess.Write))
			using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
			{
				for (int i = 0; i < files.Length; i++)
				{
					if (worker.CancellationPending)
					{
						e.Cancel = true;
						break;
					}

					// Entry names are relative to the database folder, e.g. C:\Db\sub\a.dat under
					// C:\Db becomes sub\a.dat, stored as sub/a.dat.
					string relativePath = files[i].Substring(databaseDirectory.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
					// Progress is the share of files started, e.g. index 5 of 20 reports 25.
					worker.ReportProgress(i * 100 / Math.Max(1, files.Length), string.Format(AppResources.LogCompressingFile, relativePath));

					ZipArchiveEntry entry = archive.CreateEntry(relativePath.Replace(Path.DirectorySeparatorChar, '/'), CompressionLevel.Optimal);
					entry.LastWriteTime = File.GetLastWriteTime(files[i]);
					// Sharing ReadWrite and Delete lets a file be read while another process still
					// holds it open for writing.
					using (var source = new FileStream(files[i], FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
					using (Stream target = entry.Open())
					{
						source.CopyTo(target);
					}
				}
			}

			// On cancel the partial file is deleted and nothing is returned, and the last-backup
			// date and old backups are left alone.
			if (e.Cancel)
			{
				File.Delete(partPath);
				return null;
			}

			File.Move(partPath, zipPath);
		}
		catch
		{
			// Any failure removes the partial archive before the exception reaches the completed
			// handler as e.Error.
			if (File.Exists(partPath))
				File.Delete(partPath);
			throw;
		}

		RegistrySettings.SetValue("BackupLastDate", DateTime.Now.ToString());
		DeleteOldBackups(targetDirectory);
		worker.ReportProgress(100, AppResources.StateBackupFinished);
		return zipPath;
	}

	private static void DeleteOldBackups(string directory)
	{
		// At least one backup is kept even when the setting is zero or negative. With keep 3 and
		// five prefixed backups, the first two the collection lists are deleted.
		int keep = Math.Max(1, RegistrySettings.GetValue("BackupPreserveNumber", 1));
		List<BackupZipFile> backups = new BackupFilesCollection(directory).GetBackupFiles()
			.Where(f => Path.GetFileName(f.Path).StartsWith(BackupFilePrefix, StringComparison.OrdinalIgnoreCase))
			.ToList();
		foreach (BackupZipFile old in backups.Take(Math.Max(0, backups.Count - keep)))
			File.Delete(old.Path);
	}

	/// <summary>
	/// Unpacks the backup next to the database folder first; only a complete unpack replaces the
	/// folder's contents, so a broken or cancelled restore leaves the database as it was.
	/// </summary>
	private void Restore(BackupZipFile file, DoWorkEventArgs e)
	{
		// The staging folder sits beside the database folder (Db gives Db.restoring). Trailing
		// separators are cut so the suffix joins the folder name, and any existing staging folder
		// is removed first.
		string stagingDirectory = databaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + ".restoring";
		if (Directory.Exists(stagingDirectory))
			Directory.Delete(stagingDirectory, true);
		Directory.CreateDirectory(stagingDirectory);

		try
		{
			using (ZipArchive archive = ZipFile.OpenRead(file.Path))
			{
				int count = archive.Entries.Count;
				for (int i = 0; i < count; i++)
				{
					if (worker.CancellationPending)
					{
						e.Cancel = true;
						// Returning inside try still runs finally, which removes the staging
						// folder, so the database is untouched.
						return;
					}

					ZipArchiveEntry entry = archive.Entries[i];
					worker.ReportProgress(i * 100 / Math.Max(1, count), string.Format(AppResources.UnzippingFile, entry.FullName));

					// Entries whose resolved path falls outside the staging folder, such as ones
					// climbing out with "..", are skipped.
					string targetPath = Path.GetFullPath(Path.Combine(stagingDirectory, entry.FullName));
					if (!targetPath.StartsWith(Path.GetFullPath(stagingDirectory) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
						continue;
					// Names ending in "/" are folder entries; they only create the folder.
					if (entry.FullName.EndsWith("/"))
					{
						Directory.CreateDirectory(targetPath);
						continue;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(targetPath)!);
					entry.ExtractToFile(targetPath, true);
				}
			}

			// Reached only after every entry is unpacked. The database folder is emptied, then the
			// staged files and folders are moved in.
			foreach (string path in Directory.GetFiles(databaseDirectory))
				File.Delete(path);
			foreach (string path in Directory.GetDirectories(databaseDirectory))
				Directory.Delete(path, true);
			foreach (string path in Directory.GetFiles(stagingDirectory))
				File.Move(path, Path.Combine(databaseDirectory, Path.GetFileName(path)));
			foreach (string path in Directory.GetDirectories(stagingDirectory))
				Directory.Move(path, Path.Combine(databaseDirectory, Path.GetFileName(path)));
		}
		finally
		{
			// Runs in every outcome; after a complete restore the staging folder is empty by now.
			if (Directory.Exists(stagingDirectory))
				Directory.Delete(stagingDirectory, true);
		}

		worker.ReportProgress(100, AppResources.StateRestoreFinished);
	}

	private void Worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
	{
		// Clamped to the bar's range, 0 to 100.
		progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
		if (e.UserState is string state)
			labelState.Text = state;
	}

	private void Worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
	{
		if (e.Cancelled)
		{
			ResultCode = ResultCode.Cancelled;
			if (!silent)
				MessageBox.Show(this, AppResources.OperationCancelledByUser, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		else if (e.Error != null)
		{
			// An ExpectedException keeps its own code; other errors, and an ExpectedException
			// without a code, give GeneralError.
			ResultCode = (e.Error as ExpectedException)?.ResultCode ?? ResultCode.GeneralError;
			if (!silent)
			{
				string failed = restore ? AppResources.RestoreForOperationFailed : AppResources.BackupForOperationFailed;
				MessageBox.Show(this, failed + Environment.NewLine + e.Error.Message, AppResources.OperationFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		else
		{
			ResultCode = ResultCode.Success;
		}

		// The client is started whatever the outcome, including cancel or failure.
		if (executeClient)
			Process.Start(System.Windows.Forms.Application.ExecutablePath);

		Close();
	}
}
