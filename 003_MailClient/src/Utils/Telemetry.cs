/*
 * Records a time-stamped log of UI actions, window messages and usage statistics into a local
 * key-value store during a telemetry session announced through remote settings, and uploads it
 * compressed once the session is over. UpdateSessionState decides from the stored session id,
 * deadline, submitted flag and user consent whether recording is on. Switching from off to on
 * opens the store, flushes entries queued while off and installs a message filter that logs
 * clicks, pointer events and shortcut keys. After the deadline, SubmitSession either adds a
 * notification asking for consent or queues SubmitWorker. SubmitWorker appends settings and
 * account, database and system statistics, gzips the store file, posts it with a JSON header, then
 * empties the store. AddEntry, AddTimedEntry and the session logic share submitLock, and writers
 * take it with TryEnter, so entries made while another thread holds it are dropped rather than
 * waited for.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Forms;
using MailClient.Filters.UserRules;
using MailClient.Licensing;
using MailClient.Logging;
using MailClient.Mail;
using MailClient.Protocols.AirSync;
using MailClient.Protocols.CalDav;
using MailClient.Protocols.Gdata;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.Smtp;
using MailClient.Security;
using MailClient.Storage;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Backup;
using MailClient.Storage.Data;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query;
using MailClient.Storage.Snippet.Data;
using MailClient.Updates;
using MailClient.UI;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Notifications;
using MailClient.Widget;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinApi;
using Message = System.Windows.Forms.Message;

namespace MailClient.Utils {

    /// <summary>
    /// Collects telemetry and takes part in live backups through DoLiveBackup, which copies the
    /// open telemetry store, and TotalSize, which always reports 0.
    /// </summary>
    internal class Telemetry:  ILiveBackupCapable
    {
        /// <summary>
        /// Stored as an int in settings; NotResponded is also the default read back when no consent
        /// has been saved.
        /// </summary>
        public enum UserConsent {NotResponded, Allow, Forbid}
        private const string TelemetryFilename = "telemetry.dat";

        /// <summary>
        /// Decides whether a key-down is worth logging: a function key or any key with a modifier
        /// held, excluding the Ctrl and Shift keys themselves and any key pressed with Alt as the
        /// only modifier. Examples: F5 alone passes; Ctrl+S passes with key S and modifier Control;
        /// plain A fails; Shift+A passes because Shift counts as a modifier; Alt+F4 fails because
        /// the modifiers are exactly Alt.
        /// </summary>
        public static bool IsRelevatKeyMessage(Message m)
        {
            var key = (Keys)m.WParam;
            // Reads the live modifier state at the moment the message is filtered, not a value
            // carried in the message.
            var modifiers = Control.ModifierKeys;

            bool isRelevant =
                (
                    // F1–F12
                    (key >= Keys.F1 && key <= Keys.F12)
                    // or modified key (shortcut)
                    || modifiers != Keys.None
                )
                // Ignore pure modifier keys and Alt alone
                && key != Keys.ControlKey
                && key != Keys.ShiftKey
                && modifiers != Keys.Alt;

            return isRelevant;
        }
        /// <summary>
        /// Application-wide message filter that turns mouse, pointer and key-down messages into
        /// timed entries; it never swallows a message because every path returns false.
        /// </summary>
        private class TelemetryFilter : IMessageFilter
        {
            const int WM_KEYDOWN = 0x100;
            const int WM_LBUTTONDBLCLK = 0x0203;
            const int WM_LBUTTONDOWN = 0x0201;
            const int WM_RBUTTONDOWN = 0x0204;
            const int WM_POINTERDOWN = 0x0246;
            const int WM_POINTERUP = 0x0247;
            public bool PreFilterMessage(ref Message m)
            {

                if (m.Msg != WM_KEYDOWN &&
                    m.Msg != WM_LBUTTONDBLCLK &&
                    m.Msg != WM_LBUTTONDOWN &&
                    m.Msg != WM_RBUTTONDOWN &&
                    m.Msg != WM_POINTERDOWN &&
                    m.Msg != WM_POINTERUP
                )
                    return false;
                string additionalInfo = "";
                // Messages can target a child window with no Control of its own, so the owning
                // control is looked up through its child handle as a fallback; messages for
                // windows with no control at all are not logged.
                Control c = Control.FromHandle(m.HWnd);
                if (c == null)
                    c = Control.FromChildHandle(m.HWnd);
                if (c == null)
                    return false;

                Point clickPoint = Point.Empty;
                if (m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_POINTERDOWN || m.Msg == WM_POINTERUP)
                {
                    // Mouse messages pack the point into lParam as two signed 16-bit words, with X
                    // in the low word and Y in the high word; pointer messages are decoded by
                    // Gestures instead.
                    if (m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN)
                        clickPoint = new Point(
                            (short)CommonUIUtils.SignedLoWord(m.LParam),
                            (short)CommonUIUtils.SignedHiWord(m.LParam)
                        );
                    else
                        clickPoint = Gestures.GetCoordsFromPointerMessage(m.LParam);


                    additionalInfo = $"({clickPoint.X}, {clickPoint.Y})";
                }
                else if (m.Msg == WM_KEYDOWN)
                {
                    var key = (Keys)m.WParam;
                    var modifiers = Control.ModifierKeys;

                    if (!IsRelevatKeyMessage(m))
                        return false;

                    // Folds the modifiers into the key so Keys formats both, e.g. Ctrl+S is logged
                    // as "(S, Control)".
                    key |= modifiers;

                    additionalInfo = $"({key})";

                }
                // Entry text is "UI.", the message name from UIUtils.Messages, the control chain
                // and the extra info, e.g. a click ending in "(12, 40)" or a shortcut ending in
                // "(S, Control)".
                Program.Telemetry?.AddTimedEntry($"UI.{UIUtils.Messages[m.Msg]} {Program.Telemetry.GetControlNameChain(c, clickPoint)}{additionalInfo}");
                return false;
            }
        }

        /// <summary>
        /// Setter raises SessionStateChanged only when the value actually changes, so repeated
        /// UpdateSessionState calls with the same outcome stay silent.
        /// </summary>
        public TelemetrySessionState SessionState
        {
            get => sessionState;
            set {
                if (sessionState != value)
                {
                    sessionState = value;
                    SessionStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// True while a session is being recorded; when false, only forced entries are kept, in
        /// queuedEntries, and all others are dropped.
        /// </summary>
        public bool Enabled { get; private set; }

        public event EventHandler SessionStateChanged;

        /// <summary>
        /// JSON part of the upload: application name, hardware id, short version and UI culture
        /// name.
        /// </summary>
        private class UsageAnalyticsDto
        {
            public string ApplicationName { get; set; } = string.Empty;
            public string HwGuid { get; set; } = string.Empty;
            public string Version { get; set; } = string.Empty;
            public string Culture { get; set; } = string.Empty;
        }

        /// <summary>
        /// Open while recording is enabled and while SubmitWorker packs the data; null otherwise,
        /// and the methods that use it with ?. then do nothing.
        /// </summary>
        private KeyValueStore dataStore;
        /// <summary>
        /// Once set, AddEntry, AddTimedEntry and SubmitWorker return without doing anything.
        /// </summary>
        private bool uninitializing;
        private System.Threading.Timer submitTimer;

        /// <summary>
        /// Forced entries written while disabled, keyed like the store; a later write with the same
        /// key replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, string> queuedEntries = new Dictionary<string, string>();
        private readonly HttpClient httpClient;
        private TelemetrySessionState sessionState;
        /// <summary>
        /// Guards the session state, the store and the queue. Monitor is reentrant, so nested
        /// TryEnter calls from a thread already holding it, such as SubmitWorker calling
        /// UpdateSessionState or AddEntry, succeed.
        /// </summary>
        private readonly object submitLock = new object();

        public Telemetry() : this(new HttpClient())
        {
            
        }

        public Telemetry(HttpClient httpClient)
        {
            this.httpClient = httpClient;
        }

        public void Initialize()
        {
            UpdateSessionState();
        }

        /// <summary>
        /// Taking the lock waits for any SubmitWorker in progress to finish, and the flag then
        /// stops later submissions and writes.
        /// </summary>
        public void Uninitialize()
        {
            lock (submitLock)
            {
                uninitializing = true;
            }

            // If we were enabled, dump statistics and uninitialize data store
            if (Enabled)
            {
                AddTimedEntry("Program.End");

                var currentProcess = Process.GetCurrentProcess();

                AddTimedEntry("Program.PeakWorkingSet " + currentProcess.PeakWorkingSet64.ToString(CultureInfo.InvariantCulture));
                AddTimedEntry("Program.PeakPagedMemorySize " + currentProcess.PeakPagedMemorySize64.ToString(CultureInfo.InvariantCulture));
                AddTimedEntry("Program.TotalCPUTime " + currentProcess.TotalProcessorTime.TotalSeconds.ToString(CultureInfo.InvariantCulture));

                // Saves pending cached values and closes the store so the file is complete on
                // disk.
                DisposeDataStore();
            }
        }

        /// <summary>
        /// Recomputes Enabled from settings. With a session id set: before the deadline recording
        /// is on; after it, if the session was submitted or consent was forbidden, a new remote
        /// session is looked for; if the deadline passed but the session was neither submitted nor
        /// forbidden, Enabled keeps its current value. Without a session id a new remote session is
        /// looked for. Returns at once if another thread holds submitLock.
        /// </summary>
        public void UpdateSessionState()
        {
            // Avoid syncing with settings upload
            if (!Monitor.TryEnter(submitLock))
                return;
            try
            {
                var wasEnabled = Enabled;

                // The "2" settings hold the local session; the RemoteSettings ones hold what the
                // server last announced.
                if (!string.IsNullOrEmpty(Program.Settings.TelemetrySessionId2))
                {
                    var sessionDeadline = new DateTime(Program.Settings.TelemetrySessionDeadline2);
                    var sessionSent = Program.Settings.TelemetrySessionSubmitted2;
                    var userConsent = (UserConsent)Program.Settings.GetTelemetrySessionUserConsent2((int)UserConsent.NotResponded);

                    // We are in session, must be enabled, session still in progress
                    if (DateTime.Now < sessionDeadline)
                        Enabled = true;
                    else if (sessionSent ||  // We are in new session (otherwise would be handled in previous condition), but we submitted this one, ether way we need to check if a new session was issued remotely
                             userConsent == UserConsent.Forbid)  // Or if user forbids telemetry synchronization
                        Enabled = CheckForNewSession();
                }
                else
                    Enabled = CheckForNewSession();

                // Only the off-to-on edge does this setup, so repeated calls while enabled do not
                // reopen the store or flush again.
                if (Enabled && !wasEnabled)
                {
                    // Transition off -> on, need to flush cached entries
                    InitializeDataStore();
                    // Writes entries queued while disabled, such as the Telemetry.Session.Start
                    // entry that CheckForNewSession adds just before Enabled becomes true.
                    FlushQueuedEntries();
                    
                    Application.AddMessageFilter(new TelemetryFilter());
                    // The flushed entries may already fill the cache past the save threshold, so
                    // the size check is run here too.
                    CacheUpdated();

                }

            }
            finally
            {
                // Runs even on the early paths, so SessionState always reflects the settings: a
                // pending, unsubmitted session that is not recording reports NoUsersConsent, and
                // without one it reports NoSession.
                var sessionSent = Program.Settings.TelemetrySessionSubmitted2;
                var sessionId = Program.Settings.TelemetrySessionId2;
                if (!string.IsNullOrEmpty(sessionId) && !sessionSent)
                    SessionState = Enabled ? TelemetrySessionState.InProgress : TelemetrySessionState.NoUsersConsent;
                else
                    SessionState = Enabled ? TelemetrySessionState.InProgress : TelemetrySessionState.NoSession;

                Monitor.Exit(submitLock);
            }
        }


        void InitializeDataStore()
        {
            dataStore = new KeyValueStore(Program.DataStore, TelemetryFilename, "TelemetryData", "key", "value");
        }

        /// <summary>
        /// The checkpoint flag is passed straight to ForceSave; SubmitWorker uses true before
        /// packing the file.
        /// </summary>
        void DisposeDataStore(bool checkpoint = false)
        {
            if (dataStore != null)
            {
                dataStore.ForceSave(checkpoint);
                dataStore.Dispose();
                dataStore = null;
            }
        }

        /// <summary>
        /// Writes directly to the store, bypassing AddEntry, so it works even after Enabled was set
        /// to false; if the store is closed the queued entries are discarded, but the queue is
        /// always cleared.
        /// </summary>
        void FlushQueuedEntries()
        {
            foreach (var entry in queuedEntries)
                 dataStore?.SetValue(entry.Key, entry.Value);

            queuedEntries.Clear();
        }

        /// <summary>
        /// Starts a session only when the announced remote id differs from the local one and a
        /// duration can be read. Example: remote id differs and duration is 3, so the local id is
        /// replaced, consent resets to NotResponded, the deadline becomes now plus three days,
        /// submitted becomes false, and the method returns true. An unchanged id, including after a
        /// session was submitted, returns false.
        /// </summary>
        bool CheckForNewSession()
        {
            var remoteSettingSessionId = Program.Settings.RemoteSettingsTelemetrySessionId2;
            if (remoteSettingSessionId != Program.Settings.TelemetrySessionId2)
            {
                // New session
                if (!Program.Settings.TryGetRemoteSettingsTelemetryDuration2(out int duration))
                    return false;

                Program.Settings.TelemetrySessionId2 = remoteSettingSessionId;
                Program.Settings.SetTelemetrySessionUserConsent2((int) UserConsent.NotResponded);
                Program.Settings.TelemetrySessionDeadline2 = DateTime.Now.AddDays(duration).Ticks;
                Program.Settings.TelemetrySessionSubmitted2 = false;

                // Forced because Enabled is still false here; the entry goes to queuedEntries and
                // is flushed when UpdateSessionState switches recording on.
                AddTimedEntry("Telemetry.Session.Start " + remoteSettingSessionId, true);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs on a thread-pool thread and holds submitLock for the whole submission, so recording
        /// and session updates wait or drop entries meanwhile.
        /// </summary>
        void SubmitWorker(object state)
        {
            lock (submitLock)
            {
                if (uninitializing)
                    return;
                
                try
                {

                    // Recording may have stopped at the deadline with the store closed, so it is
                    // reopened to collect the final statistics.
                    if (!Enabled)
                        InitializeDataStore();

                    CopySettings();

                    // Resetting consent means the next session asks the user again.
                    Program.Settings.SetTelemetrySessionUserConsent2((int) UserConsent.NotResponded);
                    Program.Settings.ForceSave();

                    try
                    {
                        // Statistics gathering is capped at five seconds; a timeout is reported in
                        // Inform mode and the submission continues with whatever entries were
                        // added before it.
                        var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
                        AddAdditionalStats(cts.Token);
                    }
                    catch (OperationCanceledException e)
                    {
                        Program.ErrorReporterFactory.Create().ReportException(e, ErrorReporter.ReporterMode.Inform);
                    }

                    // Stops recording before the file is packed; from here on only the direct
                    // writes of FlushQueuedEntries reach the store.
                    Enabled = false;

                    // When the worker started with recording off, the forced settings and
                    // statistics entries went to the queue and are written to the still-open store
                    // here.
                    FlushQueuedEntries();
                    DisposeDataStore(true);

                    // The archive name carries the local time in yyyy-MM-dd HH-mm-ss form, keeping
                    // successive uploads apart.
                    var archiveName = $"telemetry.{DateTime.Now:yyyy-MM-dd HH-mm-ss}.gz";
                    PackDatabase(archiveName);
                    // Starts the upload and returns at once; the upload reads only the archive, so
                    // the store file can be cleared below without affecting it.
                    UploadData(archiveName);

                    // reinitialize database
                    InitializeDataStore();
                    dataStore?.ClearStore();
                    DisposeDataStore();
                }
                catch (Exception e)
                {
                    Program.ErrorReporterFactory.Create().ReportException(e, ErrorReporter.ReporterMode.Inform);
                }
                finally
                {
                    // Marked submitted even when the submission failed, so the same session is not
                    // retried; UpdateSessionState then sees a submitted, expired session and looks
                    // for a new one.
                    Program.Settings.TelemetrySessionSubmitted2 = true;
                    Program.Settings.ForceSave();
                    UpdateSessionState();
                }
            }
        }

        /// <summary>
        /// Gzips the raw store file into a sibling file named archiveName; it runs after
        /// DisposeDataStore so the store's contents have been saved to that file.
        /// </summary>
        void PackDatabase(string archiveName)
        {
            using (var dbStream = new FileStream(Path.Combine(Program.DataStore.Location, TelemetryFilename), FileMode.Open))
            using (var fileStream = File.Create(Path.Combine(Program.DataStore.Location, archiveName)))
            using (var zipStream = new GZipStream(fileStream, CompressionMode.Compress))
                Streams.StreamHelper.CopyStream(dbStream, zipStream);
        }

        /// <summary>
        /// Fire-and-forget multipart POST with a "json" part and a "file" part; the file part is
        /// named like the store file, not like the archive.
        /// </summary>
        void UploadData(string archiveName)
        {
            Task.Run(async () =>
            {
                try
                {
                    var json = JsonSerializer.Serialize(new UsageAnalyticsDto
                    {
                        ApplicationName = BrandingUtils.BrandFullName,
                        HwGuid = LicensingManager.HwGuid,
                        Version = BrandingUtils.ShortVersion,
                        Culture = Thread.CurrentThread.CurrentUICulture.Name
                    });

                    using var content = new MultipartFormDataContent();

                    using var jsonContent = new StringContent(json, Encoding.UTF8, "application/json");
                    using var fs = File.OpenRead(Path.Combine(Program.DataStore.Location, archiveName));
                    using var fileContent = new StreamContent(fs);

                    content.Add(jsonContent, "json");
                    content.Add(fileContent, "file", TelemetryFilename);

                    var uri = "https://reporting.example" + "/api/report-telemetry";
                    // The response is disposed without its status being checked; only
                    // HttpRequestException is caught, and other exceptions end the task.
                    using var response = await httpClient.PostAsync(uri, content).ConfigureAwait(false);
                }
                catch (HttpRequestException e)
                {
                    Program.ErrorReporterFactory.Create().ReportException(e, ErrorReporter.ReporterMode.Inform);
                }
                finally
                {
                    try
                    {
                        // With /fastTelemetryStart on the command line the archive is kept on disk
                        // after the upload; otherwise it is deleted and any failure to delete is
                        // ignored.
                        if (!Environment.GetCommandLineArgs().Contains("/fastTelemetryStart", StringComparer.OrdinalIgnoreCase))
                            File.Delete(Path.Combine(Program.DataStore.Location, archiveName));
                    }
                    catch {} // ignored removing file, it may be at the used by another process (RTP)
                }
            });
        }

        /// <summary>
        /// Records every setting as "Settings.&lt;key&gt;" except the names in the blacklist,
        /// forced so the values are queued when recording is off.
        /// </summary>
        void CopySettings()
        {
            var blacklist = new[]
            {
                "StartupPasswordHash",
                "decodedLicenseInfo",
                "LeftSpineEventFolders",
                "LeftSpineEventFoldersChecked",
                "LastSelectedEventFolder",
                "LeftSpineMailFolders",
                "licenseInfo1",
                "LoggingDirectory",
                "LastSelectedMailFolder",
                "TrackingIds",
                "LastSelectedFolder",
            };
            
            foreach (var setting in Program.Settings.GetAllValues(true))
                if (!blacklist.Contains(setting.Key))
                    AddEntry("Settings."+setting.Key, setting.Value, true);
        }

        /// <summary>
        /// Adds account, database, certificate and system statistics, checking the token after each
        /// entry so the caller's five-second limit can stop it midway.
        /// </summary>
        void AddAdditionalStats(CancellationToken token)
        {
            // Holds folder-backed accounts first, followed by every entry of
            // AccountManager.Accounts, all serialized as one JSON object under "AccountStats".
            List<object> accsWithFolders = new List<object>();

            foreach (var account in Program.AccountManager.AccountsWithFolders)
                accsWithFolders.Add(GetAccountWithFolderInfo(account, token));
            
            foreach (var account in Program.AccountManager.Accounts)
            {
                accsWithFolders.Add(GetAccountInfo(account));
                token.ThrowIfCancellationRequested();
            }

            AddEntry("AccountStats", JsonSerializer.Serialize(new { list = accsWithFolders }), true, token);
            
            AddEntry("HWGuid", LicensingManager.HwGuid, true, token);
            AddEntry("WidgetCount", Program.WidgetList.Count(), true, token);

            AddEntry("BrandFullName", BrandingUtils.BrandFullName, true, token);

            AddEntry("Application.AssemblyVersion", "10.4.5674.0", true, token);
            AddEntry("Application.ProductVersion", Application.ProductVersion, true, token);

            AddEntry("Database.Size", GetDirectorySize(Program.DataStore.Location, SearchOption.AllDirectories), true, token);
            AddEntry("Database.Date", GetDatabaseDate(), true, token);

            AddEntry("Program.MailFilterManager.UserRules.Count", Program.MailFilterManager.UserRules.GetRules().Count(), true, token);
            AddEntry("Program.Templates.Count", Program.Templates.Count, true, token);

            AddEntry("Program.Snippets.Signatures.Count", Program.Snippets.Where(s => s.Type == SnippetType.Signature).Count(), true, token);
            AddEntry("Program.Snippets.QuickText.Count", Program.Snippets.Where(s => s.Type == SnippetType.QuickText).Count(), true, token);

            AddEntry("Program.SecurityManager.PersonalCertificates_PgpCertificates.Count", Program.SecurityManager.PersonalCertificates.Where(s => s.IsPgpCertificate).Count(), true, token);
            AddEntry("Program.SecurityManager.PersonalCertificates_SMimeCertificates.Count", Program.SecurityManager.PersonalCertificates.Where(s => !s.IsPgpCertificate).Count(), true, token);
            AddEntry("Program.SecurityManager.OtherCertificates_PgpCertificates.Count", Program.SecurityManager.OtherCertificates.Where(s => s.IsPgpCertificate).Count(), true, token);
            AddEntry("Program.SecurityManager.OtherCertificates_SMimeCertificate.Count", Program.SecurityManager.OtherCertificates.Where(s => !s.IsPgpCertificate).Count(), true, token);
            AddEntry("Program.SecurityManager.SystemPersonalCertificates.Count", Program.SecurityManager.SystemPersonalCertificates.Count(), true, token);
            AddEntry("SystemInfo", JsonSerializer.Serialize(GetSystemStatistics()), true, token);

            // Not forced, unlike the entries above, so it is kept only while Enabled is true.
            AddEntry("MaximumTouches", CommonTouchManager.MaximumTouches, false, token);
        }

        /// <summary>
        /// Ticks of main.dat's creation time, or of the current time when that file does not exist.
        /// </summary>
        long GetDatabaseDate()
        {
            var mainDataPath = Path.Combine(Program.DataStore.Location, "main.dat");
            var dt = DateTime.Now;
            if (File.Exists(mainDataPath))
                dt = File.GetCreationTime(mainDataPath);
            return dt.Ticks;
        }

        /// <summary>
        /// Sums the lengths of every file found; the store location is scanned recursively, while
        /// account repositories use TopDirectoryOnly.
        /// </summary>
        private long GetDirectorySize(string directory, SearchOption searchOption)
        {
            var files = Directory.GetFiles(directory, "*.*", searchOption);

            long size = 0;
            foreach (var fileName in files)
                size += (new FileInfo(fileName)).Length;

            return size;
        }

        /// <summary>
        /// Drops entries whose value is "0" or empty so only non-trivial counters are sent, e.g.
        /// {"Unread":"0","Total":"12"} becomes {"Total":"12"}; null values are kept.
        /// </summary>
        private static Dictionary<string, string> TrimDic(IDictionary<string, string> dic)
        {
            return dic.Where(kvp => kvp.Value != "0" && kvp.Value != "").ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// Builds one JSON-ready dictionary per folder-backed account: identity, host, online flag,
        /// top-level repository size, and then only the sections whose interface or repository
        /// exists.
        /// </summary>
        Dictionary<string, object> GetAccountWithFolderInfo(IAccountWithFolder accountWithFolder, CancellationToken token)
        {
            var configurationUid = accountWithFolder.Configuration.ConfigurationUID;
            var bindingConfigurationUid = (accountWithFolder.Configuration as IBindableAccountConfiguration)?.BindingConfigurationUID;
            var relativeRepositoryPath = accountWithFolder.GetAccountRepositoryPath();
            var repositoryPath = Path.Combine(Program.DataStore.Location, relativeRepositoryPath);
            // Counts only files directly in the repository folder, and 0 when the folder does not
            // exist.
            var dbWholeFolderSize = Directory.Exists(repositoryPath) ? GetDirectorySize(repositoryPath, SearchOption.TopDirectoryOnly) : 0;
            var accountStats = new Dictionary<string, object>
            {
                ["type"] = accountWithFolder.GetType().Name,
                ["host"] = GetAccountHost(accountWithFolder.Configuration),
                ["configurationUID"] = configurationUid,
                ["bindingConfigurationUID"] = bindingConfigurationUid,
                ["isOnline"] = accountWithFolder.IsOnline.ToString(),
                ["dbFolderSize"] = dbWholeFolderSize.ToString()

            };

            if (accountWithFolder is ILimitedSyncAccount limAccount)
            {
                var limitedSyncVariant = new Dictionary<string, object>
                {
                    ["Enabled"] = limAccount.LimitedTimeSyncEnabled,
                    ["Window"] = (int)limAccount.LimitedSyncWindow.TotalDays
                };

                accountStats.Add("LimitedSync", limitedSyncVariant);
            }

            if (accountWithFolder is IAccountWithTelemetryStatistics pfAccount)
            {
                var protocolStats = pfAccount.GetTelemetryStatistics();
                if (protocolStats != null)
                {
                    accountStats.Add("Protocol.Statistics", protocolStats);
                    token.ThrowIfCancellationRequested();
                }
            }

            if (accountWithFolder.ItemRepositories.FolderRepository != null)
            {
                accountStats.Add("FolderRepository.GetCount", accountWithFolder.ItemRepositories.FolderRepository.GetCount());
                token.ThrowIfCancellationRequested();
            }
                

            // Statistics calls receive the token themselves, so a timeout can also surface from
            // inside them.
            if (accountWithFolder.ItemRepositories.MailRepository != null)
                accountStats.Add("MailRepository.Statistics", TrimDic(accountWithFolder.ItemRepositories.MailRepository.GetStatistics(token)));

            if (accountWithFolder.ItemRepositories.EventRepository != null)
                accountStats.Add("EventRepository.Statistics", TrimDic(accountWithFolder.ItemRepositories.EventRepository.GetStatistics(token)));

            if (accountWithFolder.ItemRepositories.TaskRepository != null)
                accountStats.Add("TaskRepository.Statistics", TrimDic(accountWithFolder.ItemRepositories.TaskRepository.GetStatistics(token)));

            if (accountWithFolder.ItemRepositories.ContactRepository != null)
                accountStats.Add("ContactRepository.Statistics", TrimDic(accountWithFolder.ItemRepositories.ContactRepository.GetStatistics(token)));
            
            if (accountWithFolder.ItemRepositories.ConversationRepository != null)
                accountStats.Add("ConversationRepository.Statistics", TrimDic(accountWithFolder.ItemRepositories.ConversationRepository.GetStatistics(token)));

            if (accountWithFolder.ItemRepositories.IMMessageRepository != null)
            {
                accountStats.Add("IMMessageRepository.GetCount", accountWithFolder.ItemRepositories.IMMessageRepository.GetCount());
                token.ThrowIfCancellationRequested();
            }

            return accountStats;
        }

        /// <summary>
        /// Summary for any account; mail accounts additionally get configuration flags, address
        /// count and signing and encryption presets.
        /// </summary>
        Dictionary<string, object> GetAccountInfo(IAccount account)
        {
            Dictionary<string, object> accountStats = new Dictionary<string, object>
            {
                ["type"] = account.GetType().Name,
                ["host"] = GetAccountHost(account.Configuration),
                ["configurationUID"] = account.Configuration.ConfigurationUID,
                ["bindingConfigurationUID"] = (account.Configuration as IBindableAccountConfiguration)?.BindingConfigurationUID,
                ["isOnline"] = account.IsOnline.ToString(), 
            };

            if (account is MailAccount mailAccount)
            {
                accountStats["MailConfiguration.IncludeInGlobalOperations"] = mailAccount.MailConfiguration.IncludeInGlobalOperations;
                accountStats["MailConfiguration.UseSeparateFolderTree"] = mailAccount.MailConfiguration.UseSeparateFolderTree;
                accountStats["MailAccount.MailAddresses.Length"] = mailAccount.MailAddresses.Length;
                var signingEncryptionPresetsData = new List<Dictionary<string, object>>();
                foreach (var signingEncryptionPreset in mailAccount.MailConfiguration.SigningEncryptionPresets)
                {
                    // Thumbprints are reduced to "set" or "" so only their presence is recorded;
                    // isPrimary compares the preset key with the account address ignoring case.
                    signingEncryptionPresetsData.Add(new Dictionary<string, object>
                    {
                        ["isPrimary"] = string.Equals(mailAccount.MailConfiguration.EmailAddress.Address, signingEncryptionPreset.Key, StringComparison.InvariantCultureIgnoreCase),
                        ["SignMessages"] = signingEncryptionPreset.Value.SignMessages,
                        ["EncryptMessages"] = signingEncryptionPreset.Value.EncryptMessages,
                        ["IncludeCertificates"] = signingEncryptionPreset.Value.IncludeCertificates,
                        ["SmimeEncryptionCertificateThumbprint"] = string.IsNullOrEmpty(signingEncryptionPreset.Value.SmimeEncryptionCertificateThumbprint) ? "" : "set",
                        ["PgpEncryptionCertificateThumbprint"] = string.IsNullOrEmpty(signingEncryptionPreset.Value.PgpEncryptionCertificateThumbprint) ? "" : "set",
                        ["SigningCertificateThumbprint"] = string.IsNullOrEmpty(signingEncryptionPreset.Value.SigningCertificateThumbprint) ? "" : "set"
                    });
                }

                accountStats["MailConfiguration.SigningEncryptionPresets"] = signingEncryptionPresetsData;
            }

            return accountStats;
        }

        /// <summary>
        /// Picks the host by configuration type, first match wins: mail configurations use the host
        /// of the email address, CalDav parses its Host as a URI, Gdata parses the username as an
        /// address, and unknown types give an empty string.
        /// </summary>
        public static string GetAccountHost(IAccountConfiguration accountConfiguration)
        {
            switch (accountConfiguration)
            {
                case MailAccountConfiguration maconf:
                    return maconf.EmailAddress.Host;
                case ImapAccountConfiguration imapconf:
                    return imapconf.Host;
                case Pop3AccountConfiguration popconf:
                    return popconf.Host;
                case SmtpAccountConfiguration smtpconf:
                    return smtpconf.Host;
                case JabberAccountConfiguration jabbconf:
                    return jabbconf.Host;
                case CalDavAccountConfiguration calDavAccountConfiguration:
                    // UriFormatException derives from FormatException, so a malformed CalDav host
                    // yields an empty string instead of failing the statistics.
                    try
                    {
                        var uri = new Uri(calDavAccountConfiguration.Host);
                        return uri.Host;
                    }
                    catch (FormatException)
                    {
                        return string.Empty;
                    }
                case AirSyncAccountConfiguration airSyncAccountConfiguration:
                    return airSyncAccountConfiguration.Server;
                case GdataAccountConfiguration gdataAccountConfiguration:
                    try
                    {
                        var emailAddress = MailAddress.Create(gdataAccountConfiguration.Credentials.Username);
                        return emailAddress.Host;
                    }
                    catch (FormatException)
                    {
                        return string.Empty;
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Subscribes to remote-settings updates and evaluates the session once immediately.
        /// </summary>
        public void RegisterSettingsChange()
        {
            UpdateManager.Instance.RemoteSettingsUpdated += Instance_RemoteSettingsUpdated;

            UpdateSessionState();
        }

        void Instance_RemoteSettingsUpdated()
        {
            // The update event may arrive on another thread; the session check is posted to the
            // invoke form through Marshalling.SafeBeginInvoke.
            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, UpdateSessionState);
        }

        /// <summary>
        /// Schedules the end-of-session action once the deadline has passed, for a session that is
        /// neither submitted nor forbidden.
        /// </summary>
        public void SubmitSession()
        {
            // A remote force-submit moves the deadline one day into the past so the checks below
            // treat the session as expired; the flag is cleared so this happens only once.
            if (Program.Settings.RemoteSettingsTelemetryForceSubmit)
            {
                Log.WriteLine("Force submitting telemetry");
                Program.Settings.TelemetrySessionDeadline2 = DateTime.Now.AddDays(-1).Ticks;
                Program.Settings.RemoteSettingsTelemetryForceSubmit = false;
                Program.Settings.ForceSave();
            }

            var sessionId = Program.Settings.TelemetrySessionId2;
            var sessionDeadline = new DateTime(Program.Settings.TelemetrySessionDeadline2);
            var sessionSent = Program.Settings.TelemetrySessionSubmitted2;
            var userConsent = (UserConsent)Program.Settings.GetTelemetrySessionUserConsent2((int) UserConsent.NotResponded);
            if ((string.IsNullOrEmpty(sessionId) || sessionDeadline > DateTime.Now) || sessionSent || userConsent == UserConsent.Forbid)
                return;

            // A period of -1 ms is the infinite period, so the timer fires exactly once.
            var delay = TimeSpan.FromMilliseconds(-1);
            
            submitTimer = new System.Threading.Timer(_ =>
                {
                   // Uses the consent read when the timer was scheduled: NotResponded shows a
                   // notification, Allow starts the submission, and the timer disposes itself
                   // either way.
                   if (userConsent == UserConsent.NotResponded)
                       Notifier.Instance.AddNotification(this);
                   else if (userConsent == UserConsent.Allow)
                       ThreadPool.QueueUserWorkItem(SubmitWorker);

                   submitTimer?.Dispose();
                }, 
                null, 
                Environment.GetCommandLineArgs().Contains("/fastTelemetryStart", StringComparer.OrdinalIgnoreCase) ? TimeSpan.FromSeconds(5) : TimeSpan.FromMinutes(5), 
                delay);
        }

        /// <summary>
        /// Calls to this method are compiled only in DEBUG builds; it submits immediately and
        /// clears the remote session id within the same lock.
        /// </summary>
        [Conditional("DEBUG")]
        public void DebugSubmitSession()
        {
            if (!string.IsNullOrEmpty(Program.Settings.TelemetrySessionId2))
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    lock (submitLock)
                    {
                        SubmitWorker(null);
                        Program.Settings.RemoteSettingsTelemetrySessionId2 = string.Empty;
                    }
                });
        }

        /// <summary>
        /// DEBUG only: announces a random three-day session. A currently recording session with a
        /// future deadline keeps running, because UpdateSessionState only looks for new sessions
        /// after the deadline or without one.
        /// </summary>
        [Conditional("DEBUG")]
        public void DebugCreateNewSession()
        {
            Program.Settings.RemoteSettingsTelemetrySessionId2 = Guid.NewGuid().ToString();
            Program.Settings.SetRemoteSettingsTelemetryDuration2(3);
            UpdateSessionState();
        }

        /// <summary>
        /// Same as DebugCreateNewSession with the caller's id and duration; the session starts only
        /// under the same conditions.
        /// </summary>
        public void CreateNewSession(string id, int durationInDays)
        {
            Program.Settings.RemoteSettingsTelemetrySessionId2 = id;
            Program.Settings.SetRemoteSettingsTelemetryDuration2(durationInDays);
            UpdateSessionState();
        }

        /// <summary>
        /// Allow starts the submission immediately; Forbid takes effect the next time
        /// UpdateSessionState or SubmitSession reads the setting.
        /// </summary>
        public void SetUserConsent(UserConsent userConsent)
        {
            Program.Settings.SetTelemetrySessionUserConsent2((int) userConsent);
            if (userConsent == UserConsent.Allow)
                ThreadPool.QueueUserWorkItem(SubmitWorker);
        }

        /// <summary>
        /// Stores eventData under the current tick count as key. If that key is already taken it
        /// probes upward: two events in tick T are stored under T and T+1. While disabled only
        /// forced events are queued; others, and any event made while submitLock is held by another
        /// thread, are dropped.
        /// </summary>
        public void AddTimedEntry(string eventData, bool force = false)
        {
            if (!Monitor.TryEnter(submitLock))
                return;

            // The lock was taken before the try block, so this early return must release it
            // itself.
            if (uninitializing)
            {
                Monitor.Exit(submitLock);
                return;
            }

            try
            {
                // In case we are adding entries at the same hundred of nanoseconds (DateTime.Now resolution), increment the key
                long key = DateTime.Now.Ticks;
                string existingValue = null;
                if (Enabled)
                {
                    // Increment until we get a new unique key
                    while (dataStore.TryGetCachedValue<string>(key.ToString(CultureInfo.InvariantCulture), ref existingValue))
                        key++;
                    AddEntry(key.ToString(CultureInfo.InvariantCulture), eventData, force);
                }
                else if (force)
                {
                    // Increment until we get a new unique key
                    while (queuedEntries.TryGetValue(key.ToString(CultureInfo.InvariantCulture), out existingValue))
                        key++;
                    AddEntry(key.ToString(CultureInfo.InvariantCulture), eventData, force);
                }
            }
            finally
            {
                Monitor.Exit(submitLock);
            }
        }


        /// <summary>
        /// The entry is recorded before the token is checked, so the value being added when time
        /// runs out is still kept.
        /// </summary>
        private void AddEntry(string key, object value, bool force, CancellationToken token)
        {
            AddEntry(key, value, force);
            token.ThrowIfCancellationRequested();
        }
        /// <summary>
        /// Converts the value with ToString, writing "null" for a null value, and logs every key
        /// and value. When enabled it writes to the store; when disabled and forced it queues the
        /// value; otherwise it is dropped.
        /// </summary>
        public void AddEntry(string key, object value, bool force = false)
        {
            if (!Monitor.TryEnter(submitLock))
                return;

            if (uninitializing)
            {
                Monitor.Exit(submitLock);
                return;
            }

            string cacheValue = value?.ToString() ?? "null";

            try
            {
                Log.WriteLine(key+":"+cacheValue);
                if (Enabled)
                {
                    dataStore.SetValue(key, cacheValue);
                    CacheUpdated();
                }
                else if (force)
                    queuedEntries[key] = cacheValue;
            }
            finally
            {
                Monitor.Exit(submitLock);
            }
        }

        /// <summary>
        /// Saves and empties the store cache once it holds 100 or more values, e.g. the 100th
        /// SetValue triggers a save.
        /// </summary>
        void CacheUpdated()
        {
            if (dataStore.CacheSize >= 100)
            {
                dataStore.ForceSave();
                dataStore.ClearCache();
            }
        }

        /// <summary>
        /// Builds a dotted path from the outermost parent down to the control, e.g.
        /// "MainForm.pnlTop.btnSend"; unnamed controls appear as "type:&lt;class&gt;" plus "_text:"
        /// and up to 10 characters of their text. A context menu, having no parent, continues
        /// through its SourceControl. Details follow: the tool-strip item or folder-tree spot at
        /// the point, then the form's telemetry tag in brackets.
        /// </summary>
        public string GetControlNameChain(Control control, Point screenPoint)
        {
            if (control == null)
                return "null";
            var sb = new StringBuilder();
            var current = control;
            while (current != null)
            {
                var name = current.Name;
                if (string.IsNullOrEmpty(name))
                {
                    name = $"type:{current.GetType().Name}";
                    var controlText = current.Text;
                    if (!string.IsNullOrEmpty(controlText))
                        name += $"_text:{controlText.Substring(0, Math.Min(10, controlText.Length))}";
                }

                sb.Insert(0, name + ".");

                var contextMenu = current as ContextMenuStrip;
                current = current.Parent ?? contextMenu?.SourceControl;
            }
            // The loop always runs at least once for a non-null control, so there is always a
            // trailing dot to remove.
            sb.Remove(sb.Length - 1, 1);

            // Point.Empty stands for no point, as for keys and window messages; a click exactly at
            // (0, 0) is therefore treated the same way.
            if (screenPoint != Point.Empty)
            {
                if (control is ToolStrip toolStrip)
                {
                    var item = toolStrip.GetItemAt(screenPoint);
                    string itemName = "";

                    if (item != null)
                    {
                        itemName = item.Name;
                        if (string.IsNullOrEmpty(itemName))
                        {
                            itemName = $"type:{item.GetType().Name}";
                            // Unlike control text, item text is appended in full.
                            if (!string.IsNullOrEmpty(item.Text))
                                itemName += $"_text:{item.Text}";
                        }
                    }

                    sb.Append($".{itemName}");
                }
                else if (control.Parent is controlFolders folders)
                {
                    sb.Append($".{folders.TelemetryGetPointDescription(screenPoint)}");
                }
            }


            // A context menu's form is that of the control it opened from.
            var form = control is ContextMenuStrip strip ? strip.SourceControl?.FindForm() : control.FindForm();
            if (form is ThemeForm themeForm)
            {
                var telemetryTag = themeForm.GetTelemetryTag(control);
                if (!string.IsNullOrEmpty(telemetryTag))
                    sb.Append($"[{telemetryTag}]");
            }

            return sb.ToString();
        }


        /// <summary>
        /// Logs only WM_CREATE and WM_ACTIVATE, and only while recording.
        /// </summary>
        public void ProcessMessage(Message msg)
        {
            if (!Enabled)
                return;

            switch (msg.Msg)
            {
                case (int) WinMsg.WM_CREATE:
                    ProcessMessageInternal(msg, "");
                    break;
                case (int) WinMsg.WM_ACTIVATE:
                    string stateStr;
                    // The activation state is the low word of wParam: 1 maps to WA_ACTIVE, 2 to
                    // WA_CLICKACTIVE and 0 to WA_INACTIVE.
                    switch ((uint)msg.WParam & 0xFFFF)
                    {
                        case 1:
                            stateStr = "WA_ACTIVE";
                            break;
                        case 2:
                            stateStr = "WA_CLICKACTIVE";
                            break;
                        case 0:
                            stateStr = "WA_INACTIVE";
                            break;
                        default:
                            stateStr = "UNKNOWN";
                            break;
                    }
                    ProcessMessageInternal(msg, $"({stateStr})");
                    break;

            }
        }
        
        private void ProcessMessageInternal(Message msg, string additionalInfo)
        {
            Control c = Control.FromHandle(msg.HWnd);
            if (c == null)
                c = Control.FromChildHandle(msg.HWnd);
            if (c == null)
                return;
            // Unlike the message filter, unknown message ids fall back to "UNKNOWN".
            if (!UIUtils.Messages.TryGetValue(msg.Msg, out string msgCode))
                msgCode = "UNKNOWN";
            AddTimedEntry($"{msgCode} {Program.Telemetry?.GetControlNameChain(c, Point.Empty)}{additionalInfo}");
        }


        /// <summary>
        /// Copies the telemetry store only while it is open; a closed store is left out of the
        /// backup.
        /// </summary>
        public void DoLiveBackup(DataStore targetDataStore, CancellationToken token, TransferredSizeUpdated progressTracker)
        {
            if (dataStore != null)
                dataStore.Backup(targetDataStore, token);
        }

        public long TotalSize => 0;

        /// <summary>
        /// Memory is reported in kilobytes as returned by GetPhysicallyInstalledSystemMemory.
        /// </summary>
        Dictionary<string, object> GetSystemStatistics()
        {
            WinApi.Win32.GetPhysicallyInstalledSystemMemory(out var physMemKb);

            return new Dictionary<string, object>()
            {
                { "OsVersion", Environment.OSVersion.ToString() },
                { "Region", RegionInfo.CurrentRegion.TwoLetterISORegionName },
                { "TotalPhysicalMemory", physMemKb.ToString() },
                { "ProcessorCount", Environment.ProcessorCount },
                { "NetworkAdapters", DumpAdaptersState() },
                { "Screens", DumpScreensState() },
                { "IsTouchEnabled", IsTouchEnabled().ToString() }
            };
        }


        /// <summary>
        /// True when the system reports support for at least one simultaneous touch point.
        /// </summary>
        bool IsTouchEnabled()
        {
            return Win32.GetSystemMetrics(SystemMetric.SM_MAXIMUMTOUCHES) > 0;
        }


        List<Dictionary<string, string>> DumpScreensState()
        {
            Screen[] scrns = null;
            // Reads the screen list through the invoke form, since this runs on the submission
            // worker thread.
            Marshalling.SafeInvoke(Marshalling.InvokeForm, () => scrns = Screen.AllScreens);

            var screenBag = new List<Dictionary<string, string>>();

            foreach (var screen in scrns)
            {
                var bounds = screen.Bounds;
                var workingArea = screen.WorkingArea;
                var screenInfo = new Dictionary<string, string>
                {
                    { "DeviceName", screen.DeviceName },
                    { "Bounds", bounds.ToString() },
                    { "WorkingArea", workingArea.ToString() },
                    { "PrimaryScreen", screen.Primary.ToString() }
                };

                screenBag.Add(screenInfo);
            }

            return screenBag;
        }

        /// <summary>
        /// Builds id, name, type and status for every interface, but adds only those that are up
        /// and neither tunnel nor loopback to the result.
        /// </summary>
        List<Dictionary<string, string>> DumpAdaptersState()
        {
            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            var networkBag = new List<Dictionary<string, string>>();

            for (var i = 0; i < networkInterfaces.Length; i++)
            {
                var networkInterface = networkInterfaces[i];

                var networkInterfaceData = new Dictionary<string, string>
                {
                    {"Id", networkInterface.Id},
                    {"Name", networkInterface.Name},
                    {"Type", networkInterface.NetworkInterfaceType.ToString()},
                    {"Status", networkInterface.OperationalStatus.ToString()}
                };
                
                var addressesList = new List<Dictionary<string, string>>();
                
                // Only consider enabled devices that are neither tunnels nor loopback
                if (networkInterface.OperationalStatus == OperationalStatus.Up &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    var networkInterfaceProperties = networkInterface.GetIPProperties();
                    var validAddress = false;
                    foreach (var addressInformation in networkInterfaceProperties.UnicastAddresses)
                    {
                        var addressData = new Dictionary<string, string> { { "Address", addressInformation.Address.ToString() } };
                        
                        try
                        {
                            // We have .NET versions where this property is not available
                            addressData.Add("IsTransient", addressInformation.IsTransient.ToString());
                        }
                        catch (PlatformNotSupportedException)
                        {
                        }
                        
                        addressesList.Add(addressData);
                        
                        if (addressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            var addrData = addressInformation.Address.GetAddressBytes();
                            if (addrData.Length == 4 && !(addrData[0] == 169 && addrData[1] == 254)) // Not an auto-configured (169.254.x.x) IPv4 address
                                validAddress = true;
                        }
                    }

                    networkInterfaceData.Add("ValidAddress", validAddress.ToString());
                    networkBag.Add(networkInterfaceData);
                }
            }

            return networkBag;
        }

    }
}
