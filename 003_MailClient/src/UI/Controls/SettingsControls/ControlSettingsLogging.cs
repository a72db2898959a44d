/*
 * Settings page for logging: it shows the log directory, a grid of on/off switches and buttons to
 * send or delete the log files. The grid is bound to loggingItems, a list of UILoggingItem rows
 * that ReloadLoggingItems rebuilds from GetLoggingItems. The rows are a fixed set of global
 * switches first, then one row per account, grouped by their owning account through GroupID. Each
 * row keeps the value it started with, marks the page dirty when its checkbox changes, and writes
 * itself back in SaveSetting. SaveLoggingSettings calls SaveSetting for every row after storing
 * the directory. The send and clear buttons read the directory from the text box rather than the
 * saved setting, so a folder chosen but not yet saved already applies to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Forms;
using MailClient.Resources.UI;
using MailClient.Settings;
using MailClient.Accounts;
using MailClient.UI.FileFolderBrowserDialogEx;
using MailClient.Protocols.OnlineMeeting.OnlineMeetingManager;
using MailClient.UI.Forms;
using MailClient.Collections;
using MailClient.Utils;
using MailClient.Protocols.CloudStorage.CloudStorageManager;
using MailClient.Common.UI.TaskDialog;
using System.Diagnostics;
using System.IO.Compression;
using System.Runtime.InteropServices;
using MailClient.Streams;
using System.Collections.Generic;
using MailClient.Protocols.RalroVan;
using System.Linq;
using System.Text;
using MessageBox = MailClient.Common.UI.MessageBox;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;

namespace MailClient.UI.Controls.SettingsControls
{
    using Forms = MailClient.Resources.UI.Forms;

    public partial class ControlSettingsLogging : ControlSettingsBase
    {
        /// <summary>
        /// Setting names for three of the global switches. GetLoggingItems passes them as
        /// GlobalSettingName, so they are the keys read and written through Program.Settings.
        /// </summary>
        public const string LogAppHangSettingsKey = @"LogAppHang";
        public const string CaptureStdOutSettingsKey = @"CaptureStdOut";
        public const string CaptureStdErrSettingsKey = @"CaptureStdErr";

        /// <summary>
        /// Supplies search keywords for this page. It builds the same rows as the grid, passing a
        /// null parent so that no row can mark a page dirty.
        /// </summary>
        public class SearchProvider : ISettingsControlSearchProvider
        {
            public IEnumerable<string> GetKeywords()
            {
                List<string> result = new List<string>();

                // Each row's Caption is lowercased and added, including duplicates. Group captions
                // go through a HashSet, so an account name shared by several rows is added once,
                // after all the captions.
                List<UILoggingItem> items = GetLoggingItems(null);

                HashSet<string> groupNames = new HashSet<string>();
                foreach (UILoggingItem uiLoggingItem in items)
                {
                    if (!string.IsNullOrEmpty(uiLoggingItem.Caption))
                    {
                        result.Add(uiLoggingItem.Caption.ToLower());
                    }

                    if (!string.IsNullOrEmpty(uiLoggingItem.GroupCaption))
                    {
                        groupNames.Add(uiLoggingItem.GroupCaption.ToLower());
                    }
                }

                foreach (string groupName in groupNames)
                {
                    result.Add(groupName);
                }

                return result;
            }
        }

        /// <summary>
        /// One grid row. It is either a global switch, stored under GlobalSettingName, or one
        /// account's EnableLog flag. isGlobalSetting decides which fields and which store apply.
        /// </summary>
        private class UILoggingItem
		{
            public IAccount StandaloneAccount
			{
				get
				{
					return this.standaloneAccount;
				}
			}

			public IAccount Account
			{
				get
				{
					return this.account;
				}
			}

			/// <summary>
			/// For account rows the grid shows the protocol name of the inner account. The group
			/// header carries the owning account's name.
			/// </summary>
			public string Caption
			{
				get
				{
					if (!this.isGlobalSetting)
						return this.Account.Configuration.ProtocolName;

					return this.caption;
				}
			}

			/// <summary>
			/// Rows that share a GroupID form one grid group. All global rows share the empty
			/// string. Account rows are keyed by the owning account's priority, zero-padded to 32
			/// characters so that text order follows numeric order. For example, priority 42 gives
			/// floor(log10 42)+1 = 2 digits, so 30 zeros are followed by "42". Priority 0 takes the
			/// one-digit branch.
			/// </summary>
			public string GroupID
			{
				get
				{
					if (this.isGlobalSetting)
						return string.Empty;

					int priority = this.StandaloneAccount.Configuration.Priority;
					int requiredStringLength = priority > 0 ? ((int)Math.Floor(Math.Log(priority, 10))) + 1 : 1;
					int neededZeroes = 32 - requiredStringLength;

					return new string('0', neededZeroes) + priority;
				}
			}

			public string GroupCaption
			{
				get
				{
					if (!this.isGlobalSetting)
						return this.StandaloneAccount.Configuration.AccountName;

					return Forms.Global;
				}
			}

			/// <summary>
			/// The grid's checkbox column binds to this property.
			/// </summary>
			public bool LoggingEnabled
			{
				get
				{
					return this.loggingEnabled;
				}

				set
				{
					this.loggingEnabled = value;

					// The page is marked dirty only when the new value differs from the value at
					// construction. Toggling back does not clear IsDirty. A null parent, as in
					// SearchProvider, skips the marking.
					if (this.parent != null && this.originalValue != value)
					{
						this.parent.IsDirty = true;
					}
				}
			}

			/// <summary>
			/// Account row. standaloneAccount is the account the row is grouped under, and account
			/// is the one whose EnableLog is edited. The two are the same object unless the account
			/// is a binding account.
			/// </summary>
			public UILoggingItem(ControlSettingsLogging parent, IAccount standaloneAccount, IAccount account)
			{
				this.parent = parent;

				this.standaloneAccount = standaloneAccount;
				this.account = account;
				this.loggingEnabled = account.Configuration.EnableLog;
				this.isGlobalSetting = false;
				// originalValue is the baseline for the dirty check and for SaveSetting's account
				// branch. It is set once and is not refreshed after a save.
				this.originalValue = this.LoggingEnabled;
			}

            /// <summary>
            /// Global switch row. GlobalSettingName and fromRegistry must be assigned before
            /// GetValue runs, because GetValue reads both.
            /// </summary>
            public UILoggingItem(ControlSettingsLogging parent, string caption, string globalSettingName, bool fromRegistry = false)
			{
				this.parent = parent;

                this.caption = caption;
                this.GlobalSettingName = globalSettingName;
				this.fromRegistry = fromRegistry;
				this.loggingEnabled = this.GetValue();
				this.isGlobalSetting = true;
				this.originalValue = this.LoggingEnabled;
			}

            public string GlobalSettingName { get; } = string.Empty;

            /// <summary>
            /// Reads the stored switch from RegistrySettings when fromRegistry is set, and from
            /// Program.Settings otherwise. A missing key reads as false.
            /// </summary>
            private bool GetValue()
			{
				if (this.fromRegistry)
				{
					return RegistrySettings.GetValue(this.GlobalSettingName,  false);
				}

				return Program.Settings.GetDynamicKeyBoolValue(this.GlobalSettingName, false);
			}

			private bool isGlobalSetting;
			private bool fromRegistry;
			private bool originalValue;
            private string caption = string.Empty;

            private ControlSettingsLogging parent;
			private IAccount standaloneAccount;
			private IAccount account;
			private bool loggingEnabled;

			/// <summary>
			/// Returns true when something was written or changed. A global switch is compared
			/// against a fresh read of its store, so it is written only if it differs. An account's
			/// EnableLog is always assigned, but only a change from originalValue takes the account
			/// offline. The account then goes back online only if it was online before and the
			/// account manager is online.
			/// </summary>
			public bool SaveSetting()
			{
				if (this.isGlobalSetting)
				{
					if (this.LoggingEnabled != this.GetValue())
					{
						if (!this.fromRegistry)
						{
                            Program.Settings.SetDynamicKeyBoolValue(this.GlobalSettingName, this.LoggingEnabled);
                        }
						else
						{
							RegistrySettings.SetValue(this.GlobalSettingName, this.LoggingEnabled);
						}
						return true;
					}
				}
				else
				{
                    this.Account.Configuration.EnableLog = this.LoggingEnabled;
					if (this.originalValue != this.LoggingEnabled)
					{
						bool wasOnline = this.Account.IsOnline;
						this.Account.GoOffline(OfflineReason.Change);
						if (wasOnline && Program.AccountManager.IsOnline)
							this.Account.GoOnline();
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Backing list for the grid. ReloadLoggingItems replaces its contents, and
		/// SaveLoggingSettings walks it.
		/// </summary>
		private readonly BindableList<UILoggingItem> loggingItems = new BindableList<UILoggingItem>();

		private string defaultLogPath = "";

		public ControlSettingsLogging()
		{
			this.InitializeComponent();

			// Columns are built only at run time. Reload rebuilds them along with the rows.
			if (!UIUtils.DesignMode)
			{
				this.DefineLoggingDataGridColumns();
			}
		}

		public override void LoadSettings()
		{
			this.LoadLoggingSetting();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!UIUtils.DesignMode)
			{
				BorderlessForm.EqualizeButtonWidths(this.button_Logging_SendLogs, this.button_Logging_ClearLogs);
			}
		}

		public override void SaveSettingsInternal()
		{
			this.SaveLoggingSettings();
		}

		public override void Reload()
		{
			this.DefineLoggingDataGridColumns();
			this.ReloadLoggingItems();
		}

		private void LoadLoggingSetting()
		{
			// A null from the settings becomes an empty string, so SaveLoggingSettings can call
			// Equals on the text without a null check.
			this.text_logging_LoggingDir.Text = Program.Settings.GetLoggingDirectory(this.defaultLogPath) ?? string.Empty;
			this.ReloadLoggingItems();
		}

		/// <summary>
		/// Builds every row in display order: the global switches first, two of them only when
		/// their branding feature flag is set, then the accounts sorted by AccountComparer. A
		/// binding account other than CalDav yields one row per inner account, each grouped under
		/// the outer account. Any other account is its own standalone account.
		/// </summary>
		private static List<UILoggingItem> GetLoggingItems(ControlSettingsLogging parent)
		{
			List<UILoggingItem> items = new List<UILoggingItem>();
			items.Add(new UILoggingItem(parent, Forms.Database, @"LogDatabase"));
			items.Add(new UILoggingItem(parent, Forms.Import, @"LogImport"));
			items.Add(new UILoggingItem(parent, Forms.XMPPRegistration, @"LogXMPP"));
			items.Add(new UILoggingItem(parent, Forms.LogFilters, @"LogFilters"));
			items.Add(new UILoggingItem(parent, Forms.Reminder2, @"LogReminders"));

			if (BrandingUtils.Features.HasFlag(ApplicationFeatures.ShowUpdateLoggingOptionInSettings))
			{
				items.Add(new UILoggingItem(parent, Forms.UpdatesLogging, @"LogUpdates"));
			}

			items.Add(new UILoggingItem(parent, Forms.CloudStorageLoggingCheckboxName, CloudStorageManager.LogCloudStorageSettingsKey));
            items.Add(new UILoggingItem(parent, Forms.OnlineMeetingLoggingCheckboxName, OnlineMeetingManager.LogOnlineMeetingsSettingsKey));
            items.Add(new UILoggingItem(parent, Forms.AppHang, LogAppHangSettingsKey));

            items.Add(new UILoggingItem(parent, Forms.StdOut, CaptureStdOutSettingsKey));
            items.Add(new UILoggingItem(parent, Forms.StdErr, CaptureStdErrSettingsKey));

			items.Add(new UILoggingItem(parent, Forms.AttachmentIndexerLoggingCheckboxName, @"LogIndexer"));

			if (BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport))
			{
				items.Add(new UILoggingItem(parent, Forms.TranslationsLogging, @"LogTranslations"));
			}

			items.Add(new UILoggingItem(parent, Forms.LicensingLogging, @"LogLicensing"));
			items.Add(new UILoggingItem(parent, Forms.AutomaticArchivingLoggingCheckboxName, @"LogAutomaticArchiving"));
			items.Add(new UILoggingItem(parent, Forms.LogAuth, @"LogAuth"));
			items.Add(new UILoggingItem(parent, Forms.LogSecurity, @"LogSecurity"));
			items.Add(new UILoggingItem(parent, Forms.LogOperations, @"LogOperations"));

			List<IAccount> sortedAccountList = new List<IAccount>();
			foreach (IAccount account in Program.AccountManager.Accounts)
			{
				sortedAccountList.Add(account);
			}

			sortedAccountList.Sort(AccountComparer.Instance);

			foreach (IAccount account in sortedAccountList)
			{
				if (account is IBindingAccount bindingAccount && !(account is Protocols.CalDav.CalDavAccount))
				{
					foreach (IAccount innerAccount in bindingAccount.Accounts)
					{
						items.Add(new UILoggingItem(parent, account, innerAccount));
					}
				}
				else
				{
					items.Add(new UILoggingItem(parent, account, account));
				}
			}

			return items;
		}

		private void ReloadLoggingItems()
		{
			this.dataGrid_Logging_Logging.BeginUpdate();

            // The grid is detached from its data source before the list is cleared and refilled,
            // then bound again once the update has ended.
            this.dataGrid_Logging_Logging.SetDataSource<UILoggingItem>(null, null);

			this.loggingItems.Clear();
			this.loggingItems.AddRange(GetLoggingItems(this));

			this.dataGrid_Logging_Logging.EndUpdate();

			this.dataGrid_Logging_Logging.SetDataSource(this.loggingItems, null);
		}

		private void DefineLoggingDataGridColumns()
		{
			this.dataGrid_Logging_Logging.BeginUpdate();
			this.dataGrid_Logging_Logging.Columns.Clear();

			// Read-only name column bound to Caption.
			DataGridColumn column = new DataGridColumn(Forms.Module, 220); // same number as for the user accounts list boxes
			column.Binding = "Caption";
			column.CellSpacing = new Padding(7, 1, 4, 1);
			column.EditMode = EditModeType.ReadOnly;
			this.dataGrid_Logging_Logging.Columns.Add(column);

			// Checkbox column bound to LoggingEnabled and toggled by a mouse click. On macOS both
			// horizontal paddings shrink by 4, giving 0 and 1 instead of 4 and 5.
			column = new DataGridColumn(String.Empty, 25);
			column.SetBindingCheckBox("LoggingEnabled");
            column.UseFixedWidth = true;
			column.ContentVerticalAlign = VerticalAlignment.Middle;
			int checkboxSpacing = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? 4 : 0;
			column.CellSpacing = new Padding(4 - checkboxSpacing, 1, 5 - checkboxSpacing, 1);
			column.EditMode = EditModeType.OnMouseClick;
			this.dataGrid_Logging_Logging.Columns.Add(column);

			this.dataGrid_Logging_Logging.EndUpdate();
		}

		/// <summary>
		/// The directory is stored whether or not it changed. Any change, either a directory that
		/// differs from defaultLogPath or a row whose SaveSetting returns true, stamps
		/// LastDisableLoggingAskedTicks with the current UTC ticks.
		/// </summary>
		private void SaveLoggingSettings()
		{
			bool somethingChanged = false;

			string newDir = this.text_logging_LoggingDir.Text;
			if (!newDir.Equals(this.defaultLogPath))
			{
				somethingChanged = true;
			}

			Program.Settings.SetLoggingDirectory(newDir);

			foreach (UILoggingItem loggingItem in this.loggingItems)
			{
				if (loggingItem.SaveSetting())
				{
					somethingChanged = true;
				}
			}

			if (somethingChanged)
			{
				Program.Settings.LastDisableLoggingAskedTicks = DateTime.UtcNow.Ticks;
			}
		}

		/// <summary>
		/// Opens the folder picker at the current text. Only an OK result replaces the text, and
		/// nothing is saved until SaveSettingsInternal runs.
		/// </summary>
		private void button_logging_ChangeLoggingDir_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialogEx dialog = new FolderBrowserDialogEx())
			{
				dialog.SelectedPath = this.text_logging_LoggingDir.Text;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					this.text_logging_LoggingDir.Text = dialog.SelectedPath;
				}
			}
		}

		private void button_Logging_SendLogs_Click(object sender, EventArgs e)
		{
			if (Directory.Exists(this.text_logging_LoggingDir.Text))
			{
				// Flush the stream first so no data gets leaked
				Trace.Flush();
				// Lists every file in the folder, not only *.log files as the clear button does.
				string[] files = Directory.GetFiles(this.text_logging_LoggingDir.Text);

				if (files.Length == 0)
				{
					MessageBox.Show(this, Forms.ThereAreNoLogFiles, Forms.NoFilesFound, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
                    // Up to 6 files are attached to a new mail one by one. More files are first
                    // packed into a single zip inside a long operation.
                    if (files.Length <= 6)
                    {
                        formSendMail form = formSendMail.CreateNewWithAttachments(@"logs@mailvendor.example", files);
                        form.Show();
                    }
                    else
                    {
                        string result = Program.LongOperationService.AwaitTaskAsLongOperation(
						Forms.PreparingLogsTitle,
						async (ct) =>
						{
							// The archive name carries the local time so that repeated sends do
							// not collide, for example logs_2024-01-31_14-05-09.zip with that
							// pattern.
							string zipPath = TemporaryFilesManager.GetTemporaryFileName($"logs_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.zip");
							try
							{
								using (FileStream zfs = File.OpenWrite(zipPath))
								using (ZipArchive zip = new ZipArchive(zfs, ZipArchiveMode.Create))
								{
									foreach (string file in files)
									{
										// Each file is read through SharedFileInputStream and
										// copied with a 64 KB buffer and the operation's
										// cancellation token. The entry keeps the file's last
										// write time.
										using (SharedFileInputStream fs = new SharedFileInputStream(file))
										{
											ZipArchiveEntry entry = zip.CreateEntry(Path.GetFileName(file), CompressionLevel.SmallestSize);
											entry.LastWriteTime = new DateTimeOffset(File.GetLastWriteTimeUtc(file));

											using (Stream es = entry.Open())
											{
												await fs.CopyToAsync(es, 65536, ct);
											}
										}
									}

									return zipPath; // Success
								}
							}
							catch(OperationCanceledException)
							{
							}
							catch (Exception e)
							{
								MessageBox.Show(this, e.Message, Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}

							return null; // Failure
						}
					);

					// A null result means the zip was not made, so no mail window opens.
					if (result != null)
					{
						formSendMail form = formSendMail.CreateNewWithAttachments(@"logs@mailvendor.example", [result], true);
						form.Show();
					}
                    }
				}
			}
			else
			{
				MessageBox.Show(this, Forms.LoggingDirectoryDoesntExist, Forms.DirectoryDoesntExist, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void SendLogsRalroVan(string[] files)
		{
			// denote end of log file, server-side logs can be splitted into files
			const string EndOfLogChar = @"{1625BDFD-769A-4F4B-8C55-BAF8205165EF}";

			FormInputBox messageForm = new FormInputBox(Forms.SendLogs, Forms.Message, null, false);
			do
			{
				if (messageForm.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
			}
			while(String.IsNullOrWhiteSpace(messageForm.Result));

			IOrderedEnumerable<FileInfo> logFiles = files.Select(f => new FileInfo(f)).OrderByDescending(fi => fi.CreationTime);

			int logsCount = 0;
			long outputSize = 0;

			const int RalroVanLogsMaxBytes = 50 * 1024 * 1024;  // 50 MB
			const int RalroVanLogsMaxFiles = 10;  // 10 logs

			string concatenatedName = TemporaryFilesManager.GetTemporaryFileName(@"logs.log");

			FileStream output = new FileStream(concatenatedName, FileMode.OpenOrCreate, FileAccess.Write);

			foreach(FileInfo file in logFiles)
			{
				try
				{
					using (FileStream input = file.OpenRead())
					{
						if (outputSize + file.Length > RalroVanLogsMaxBytes)
						{
							break;
						}

						byte[] headerData = Encoding.UTF8.GetBytes(file.Name + Environment.NewLine);
						output.Write(headerData, 0, headerData.Length);

						input.CopyTo(output);

						byte[] endData = Encoding.UTF8.GetBytes(EndOfLogChar + Environment.NewLine);
						output.Write(endData, 0, endData.Length);

						logsCount++;
						outputSize += file.Length;

						if (logsCount >= RalroVanLogsMaxFiles)
						{
							break;
						}
					}
				}
				catch
				{
					// file could be locked by logger
				}
			}

			output.Close();

			Program.LongOperationService.InitOperation(Forms.SendLogs, (ct) =>
				{
					// The logs go to the first RalroVan account found; if there is none, nothing
					// is sent, yet the success message below is still shown.
					RalroVanAccount account = Program.AccountManager.AllAccounts.OfType<RalroVanAccount>().FirstOrDefault();
					account?.SendLogs(messageForm.Result, new FileInfo(concatenatedName), ct);
				});

			MessageBox.Show(this, Forms.SendLogsSuccess, Forms.SendLogs, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Collects the paths of files that trace listeners are currently writing to, through a
		/// TextWriterTraceListener whose writer is a StreamWriter over a FileStream. Listeners of
		/// any other shape are ignored.
		/// </summary>
		private List<string> GetActiveLogFiles()
		{
			List<string> activeLogFiles = new List<string>();
			foreach (TraceListener traceListener in Trace.Listeners)
			{
				if (traceListener is TextWriterTraceListener textWriterTraceListener)
				{
					if (textWriterTraceListener.Writer is StreamWriter writer)
					{
						if (writer.BaseStream is FileStream fileStream)
						{
							activeLogFiles.Add(fileStream.Name);
						}
					}
				}
			}
			return activeLogFiles;
		}

		/// <summary>
		/// Button Clear logs click.
		/// Clears the logs in the default log folder.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button_Logging_ClearLogs_Click(object sender, EventArgs e)
		{
			if (Directory.Exists(this.text_logging_LoggingDir.Text))
			{
				string[] logFiles = null;

				// Listing the folder or reading the listeners can throw. Any SystemException is
				// shown as a warning and nothing is deleted.
				try
				{
					logFiles = Directory.GetFiles(text_logging_LoggingDir.Text, @"*.log");

					List<string> activeLogFiles = GetActiveLogFiles();
                    if (activeLogFiles.Count > 0)
					{
						// Removed currently used log files
						logFiles = Array.FindAll(logFiles, filename => !activeLogFiles.Contains(filename));
					}
				}
				catch (SystemException eg)
				{
					MessageBox.Show(this, eg.Message, Forms.OperationFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (logFiles.Length == 0)
				{
					MessageBox.Show(this, Forms.ThereAreNoLogFiles, Forms.NoFilesFound, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (Program.Settings.AskBeforeClearingLog)
				{
					TaskDialog dialog = new TaskDialog();
					// More than 8 files are described only by their count. Fewer are named in
					// quotes, joined like "a.log", "b.log".
					if (logFiles.Length > 8)
					{
						dialog.Content = string.Format(Forms.AreYouSureDeleteAllLogFiles, logFiles.Length);
					}
					else
					{
						List<string> logFilesNames = new List<string>(logFiles.Length);
						foreach (string name in logFiles)
						{
							logFilesNames.Add(Path.GetFileName(name));
						}

						dialog.Content = string.Format(Forms.AreYouSureDeleteLogFiles, $"\"{string.Join("\", \"", logFilesNames)}\"");
					}
					dialog.MainIcon = MessageBoxIcon.Question;
					dialog.WindowTitle = Forms.ClearLogFiles;
					dialog.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
					dialog.DefaultButton = (int)DialogResult.Yes;

					dialog.VerificationFlagChecked = false;
					dialog.VerificationText = Controls_base.DontAskMeAgain;

					if (dialog.Show(this) != (int)DialogResult.Yes)
					{
						return;
					}

					// Ticking the verification box turns off the confirmation for later clears.
					// This is stored only after the user answers Yes.
					Program.Settings.AskBeforeClearingLog = !dialog.VerificationFlagChecked;
				}

				// Each file is deleted on its own. A file that cannot be removed is skipped and
				// the rest are still deleted.
				foreach (string file in logFiles)
				{
					try
					{
						File.Delete(file);
					}
					catch (SystemException)
					{
						// Ignored.
					}
				}
			}
			else
			{
				MessageBox.Show(this, Forms.LoggingDirectoryDoesntExistsCannotClear, Forms.DirectoryDoesntExist, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Every row in a group shares one owning account, or is global, so the first row's
		/// GroupCaption names the whole group.
		/// </summary>
		private void dataGrid_Logging_Logging_NeedGroupTitle(object sender, DataGridNeedGroupTitleEventArgs e)
		{
			e.Text = ((UILoggingItem)e.Group[0].EnsureNotNull()).GroupCaption;
		}

		private void DataGrid_Logging_Logging_ProcessCommandKeys(object sender, KeyEventArgs e)
		{
			// Space toggles the focused row's checkbox through the same setter as a click, so the
			// dirty check still applies. Invalidate redraws the grid to show the new state.
			if (e.KeyCode == Keys.Space && this.dataGrid_Logging_Logging.FocusedItem is UILoggingItem itemFocused)
			{
				itemFocused.LoggingEnabled = !itemFocused.LoggingEnabled;

				this.dataGrid_Logging_Logging.Invalidate();
            }
		}
	}
}
