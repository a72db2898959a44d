/*
 * Checks a remote update server for newer versions and applies whatever else the server's XML
 * answer carries. CheckAsync queues the work on the thread pool. There, CheckAsyncProc loads the
 * XML through the lazy xmlUpdateDocument property and builds the list of files whose server
 * version is higher than the local one. It then applies server settings, configuration files,
 * remote settings and translation settings from that same document. Any UI (version history, "no
 * update" message, banner, invite dialog) is posted back to the SynchronizationContext captured by
 * CheckAsync. RunSetup later launches the downloaded installer: an .msi through the shell,
 * anything else through the workspace plus a copied relauncher helper.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using MailClient.Storage;
using MailClient.UI;
using System.ComponentModel;
using MailClient.Remote;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Net;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms.VisualStyles;
using MailClient.Accounts.Mail;
using MailClient.Licensing;
using MailClient.Utils;
using MailClient.Logging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MailClient.Security;
using System.Runtime.InteropServices;
using MacApi.AppKit;

namespace MailClient.Updates
{
    /// <summary>
    /// Shared through Instance. Per-check state is overwritten at the start of each check while
    /// holding a lock on Instance. The volatile result fields are read by other threads while a
    /// check runs.
    /// </summary>
    public class UpdateManager : IUpdateManager
    {
        protected static readonly string SetupPackageExtension = ".pkg";
        /// <summary>
        /// Name given to the master setup entry. It is the brand's short name with ".pkg" appended,
        /// and it is used both by CreateFileList and by ShowUpdateDialog.
        /// </summary>
        protected static readonly string SetupPackageFilename = BrandingUtils.ShortBrandName + SetupPackageExtension;

        /// <summary>
        /// Ends with a separator, so CreateFileList can append a random file name directly to build
        /// each download target.
        /// </summary>
        private static string DefaultUpdatesPath => Utils.Utils.GetDownloadsPath() + Path.DirectorySeparatorChar;
        /// <summary>
        /// Sent as the "os" query parameter in every update request.
        /// </summary>
        protected static readonly string PlatformIdentifier = "mac";
        /// <summary>
        /// Names both the helper bundle (with ".app" appended) under Contents/Helpers and its
        /// executable under Contents/MacOS.
        /// </summary>
        protected static readonly string RelauncherName = "Relauncher";

        /// <summary>
        /// Windows Installer imports, used only by TryGetSetupName and TryGetProductCode when
        /// RunSetup handles an .msi. Callers treat a return of 0 as success. MsiEnumProducts
        /// returns nonzero once the index passes the last product, which ends the enumeration loop.
        /// </summary>
        [DllImport("msi.dll", SetLastError = true)]
        static extern int MsiEnumProducts(
          int iProductIndex,
          [Out] StringBuilder lpProductBuf);

        [DllImport("msi.dll")]
        static extern int MsiGetProductInfo(string product, string property,
           [Out] StringBuilder valueBuf, ref int len);

        [DllImport("msi.dll")]
        static extern int MsiOpenPackage(string szPackagePath, out IntPtr hProduct);

        [DllImport("msi.dll")]
        static extern int MsiGetProperty(IntPtr hProduct, string szName,
            [Out] StringBuilder szValueBuf, ref int pchValueBuf);

        [DllImport("msi.dll")]
        static extern int MsiCloseHandle(IntPtr hProduct);

        /// <summary>
        /// Built once during type initialization. CheckAsync also uses this object as its lock, so
        /// checks on it run one at a time.
        /// </summary>
        public static IUpdateManager Instance { get; } = GetUpdateManager();

        /// <summary>
        /// Reset when a check is queued and set in the worker's finally block. A waiter is
        /// therefore released whether the check succeeded or threw.
        /// </summary>
        public ManualResetEvent UpdateFinishedEvent { get; } = new ManualResetEvent(false);

        /// <summary>
        /// Captured on the caller's thread and read on the pool thread, hence volatile. When it is
        /// null, every UI step of the check is skipped; remote settings, config files and
        /// translation settings are still applied.
        /// </summary>
        private volatile SynchronizationContext? context;

        private bool userInvoked;
        private bool silent;
        private UpdateReason updateReason;
        private bool simulateLowerVersion;

        private XmlDocument? _xmlUpdateDocument = null;

        /// <summary>
        /// Loads on first read after being cleared. If loading throws after the XmlDocument was
        /// created, the field keeps that empty document. Later reads in the same check then return
        /// it without a new request, and their node lookups yield null.
        /// </summary>
        private XmlDocument xmlUpdateDocument
        {
            get
            {
                if (_xmlUpdateDocument == null)
                {
                    LoadUpdateDocument();
                }
                return _xmlUpdateDocument;
            }
        }

        /// <summary>
        /// Set to true when a non-usage check is queued; exposed as UpdateCheckPending.
        /// </summary>
        private volatile bool updatePending = false;

        public bool UpdateCheckPending => updatePending;

        /// <summary>
        /// Reset to false at the start of each check and set to true only after the server's XML
        /// has parsed.
        /// </summary>
        private volatile bool updateServerReached = false;

        public bool UpdateServerReached => updateServerReached;

        /// <summary>
        /// Holds the message of the last load failure; cleared to "" at the start of each check.
        /// </summary>
        private volatile string updateServerError = string.Empty;

        public string UpdateServerError => updateServerError;

        /// <summary>
        /// Inner XML of /root/licensing from the latest document. It stays null for a check whose
        /// document has no such node or failed to load.
        /// </summary>
        private volatile string? licensingData = null;

        public string? LicensingData => licensingData;
        /// <summary>
        /// Rewritten by every GeneratePersonalString call, so it equals the timestamp embedded in
        /// the most recently built request string.
        /// </summary>
        protected volatile string clientTag;
        public string ClientTag => clientTag;

        /// <summary>
        /// Base address to which GetUpdateURL appends "?" and the query parameters.
        /// </summary>
        public virtual string UpdateUrl
        {
            [return: NotNull]
            get;

            set;
        }

        /// <summary>
        /// Chooses the implementation from the branding feature flags: without EmUpdateManager,
        /// every caller gets a NullUpdateManager instead.
        /// </summary>
        private static IUpdateManager GetUpdateManager()
        {
            if (!BrandingUtils.Features.HasFlag(ApplicationFeatures.EmUpdateManager))
            {
                IUpdateManager updateManager = new NullUpdateManager();
                return updateManager;
            }

            return GetBrandedUpdateManager();
        }

        private static IUpdateManager GetBrandedUpdateManager()
        {
            return new UpdateManager();
        }

        /// <summary>
        /// ManualReportUsage only sends a usage report. It captures no context and does not touch
        /// updatePending or UpdateFinishedEvent.
        /// </summary>
        public void CheckAsync(bool userInvoked, bool silent, UpdateReason reason)
        {
            if (reason == UpdateReason.ManualReportUsage)
            {
                ReportUsageAsync();
                return;
            }

            // Taken before queuing, because the pool thread has no UI context of its own.
            context = SynchronizationContext.Current;

            updatePending = true;
            // Reset happens on the caller's thread before queuing, so a waiter that checks right
            // after CheckAsync returns cannot see the previous check's signal.
            UpdateFinishedEvent.Reset();

            logger.LogDebug($"Update - {nameof(UpdateManager)}.{nameof(CheckAsync)} entered updatePending = true;updateFinishedEvent.Reset();");

            ThreadPool.QueueUserWorkItem(_ =>
            {
                logger.LogDebug($"Update - {nameof(UpdateManager)}.{nameof(CheckAsync)} async block entered");
                try
                {
                    // A second check queued while one runs waits here, then overwrites all
                    // per-check fields with its own arguments.
                    lock (Instance)
                    {
                        updateServerReached = false;
                        updateServerError = "";
                        licensingData = null;

                        this.userInvoked = userInvoked;
                        this.silent = silent;
                        this.updateReason = reason;
                        this.simulateLowerVersion = userInvoked && UIUtils.IsOptionPressed;
                        // Clearing the cached document forces this check to fetch fresh XML on its
                        // first access.
                        this._xmlUpdateDocument = null;

                        // Asynchronous work started inside, such as the banner download, does not
                        // inherit this thread's execution context (including AsyncLocal values).
                        using (ExecutionContext.SuppressFlow())
                        {
                            CheckAsyncProc();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including UpdateManagerException from loading or listing, is
                    // only logged. The finally block still signals completion.
                    logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(CheckAsync)} Exception");
                }
                finally
                {
                    logger.LogDebug($"Update - {nameof(UpdateManager)}.{nameof(CheckAsync)} updateFinishedEvent.Set();");
                    UpdateFinishedEvent.Set();
                }

                logger.LogDebug($"Update - {nameof(UpdateManager)}.{nameof(CheckAsync)} async block leaving");
            });

            logger.LogDebug($"Update - {nameof(UpdateManager)}.{nameof(CheckAsync)} leaving");
        }

        /// <summary>
        /// Sends the full update URL with reportusage=1 appended. Errors are only logged, and none
        /// of the check state or completion event is involved.
        /// </summary>
        protected virtual void ReportUsageAsync()
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    string url = GetUpdateURL() + "&reportusage=1";
                    Program.ServiceProvider.GetRequiredService<IRemoteCalls>().ReportUsage(url);
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(ReportUsageAsync)} Exception");
                }
            });
        }

        private void CheckAsyncProc()
        {
            _xmlUpdateDocument = null;
            // The pool thread takes the application's culture, so the lang parameter and any
            // resource strings follow it.
            Thread.CurrentThread.CurrentUICulture = CultureChanger.Instance.CurrentCulture;

            try
            {
                // This is the first read of xmlUpdateDocument in the check, so the network request
                // happens here. If it throws, the outer catch skips every later step, including
                // settings and config files.
                var files = CreateFileList();
                // Branch trace: with updates found, not silent and a context present, the version
                // history form is shown. Every other case, including found-but-silent, goes to the
                // else branch. Server settings are handled only in that else branch.
                if (files.Count > 0 && !silent && context != null)
                {
                    context.Post(_ =>
                    {
                        UI.Forms.formVersionHistory formVersionHistory = new UI.Forms.formVersionHistory(
                            new UpdateInfo(files[1].Version.ToString(), files).Files);
                        formVersionHistory.Show();
                    }, null);
                }
                else
                {
                    // Only a user-invoked, non-silent check with no updates tells the user there
                    // is nothing new. Background checks never show this box.
                    if (userInvoked && !silent && context != null)
                    {
                        context.Post(_ =>
                        {
                            MailClient.Common.UI.MessageBox.Show(UIUtils.FindTopLevelForm(),
                                    Resources.UpdateManager.ThereIsNoUpdate, Resources.UpdateManager.NoAvailableUpdate,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }, null);
                    }
                    else
                    {
                        bool bBannerShown = false;

                        // show banner only if not silent check or if silent check happens on launch
                        if (!silent || updateReason == UpdateReason.OnAppLaunch)
                        {
                            // Example: silent=true with OnAppLaunch still tries the banner, while
                            // silent=true with any other reason skips it. The result is true when
                            // a download was started, not when a banner was actually shown.
                            bBannerShown = CheckBanner();
                        }

                        if (!silent)
                        {
                            if (!bBannerShown)
                            {
                                // Runs only when the banner step did not start, so a non-silent
                                // check offers at most one of the two dialogs.
                                CheckForcedInviteFriends();
                            }
                        }
                    }

                    // server configuration can be send in updates r no need to wait for full list creation
                    if (ServerSettings.Instance.IsServerSettingsRemoved(xmlUpdateDocument) && context != null)
                    {
                        // Removal takes priority over loading. When the context is null, this
                        // branch is not taken even if the document marks settings as removed, and
                        // control falls through to CheckSettings instead.
                        context.Post(_ =>
                        {
                            ServerSettings.Instance.RemoveServerSettings();
                        }, null);
                    }
                    else
                    {
                        string serverSettingsHash;
                        // CheckSettings decides from the document whether settings should load and
                        // returns the hash that identifies them. The load itself is posted to the
                        // UI context.
                        if (ServerSettings.Instance.CheckSettings(xmlUpdateDocument, out serverSettingsHash))
                        {
                            if (context != null)
                            {
                                context.Post(_ =>
                                {
                                    ServerSettings.Instance.LoadServerSettings(serverSettingsHash);
                                }, null);
                            }
                        }
                    }
                }

                // These three steps run for every check that gets here, whichever branch ran
                // above. Each one catches its own exceptions, so a failure in one does not stop
                // the next.
                CheckConfigFiles();
                LoadRemoteSettings();
                ConfigureTranslationProvider();

                // Raised on the UI context whenever updates exist and a context was captured,
                // including for silent checks that showed no form.
                if (files.Count > 0 && context != null)
                {
                    context.Post(_ =>
                    {
                        UpdateCheckFinished?.Invoke(this, new UpdateCheckFinishedEventArgs(new UpdateInfo(files[1].Version.ToString(), files)));
                    }, null);
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(CheckAsyncProc)} Exception");
            }
        }

        protected void ConfigureTranslationProvider()
        {
            try
            {
                // Reads /root/translation. Key and ProviderUrl overwrite the stored settings only
                // when non-empty, but Provider is always written when the node exists. Example: a
                // node holding only a Key sets the client secret and stores "Azure" as the
                // provider, leaving the provider URL unchanged.
                var translationNode = xmlUpdateDocument["root"]?["translation"];
                if (translationNode != null)
                {
                    if (!string.IsNullOrEmpty(translationNode["Key"]?.InnerText)) Program.Settings.TranslationClientSecret = translationNode["Key"]?.InnerText;
                    string provider = !string.IsNullOrEmpty(translationNode["Provider"]?.InnerText) ? translationNode["Provider"]?.InnerText : "Azure";
                    Program.Settings.TranslationProvider = provider;

                    if (!string.IsNullOrEmpty(translationNode["ProviderUrl"]?.InnerText)) Program.Settings.TranslationProviderUrl = translationNode["ProviderUrl"]?.InnerText;
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(ConfigureTranslationProvider)} Exception");
            }
        }

        protected virtual void CheckConfigFiles()
        {
            try
            {
                // Hands the configuration-files node to ConfigFilesUpdater, which is disposed when
                // done. A document without the node changes nothing, and errors are only logged.
                var configFilesNode = xmlUpdateDocument["root"]?["configuration-files"];
                if (configFilesNode != null)
                {
                    using (ConfigFilesUpdater updater = new ConfigFilesUpdater())
                    {
                        updater.UpdateConfigFiles(configFilesNode);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(CheckConfigFiles)} Exception");
            }
        }

        /// <summary>
        /// Synchronous path that asks the remote service directly for the latest release URL
        /// instead of reading update XML. RemoteCallException becomes a warning box; any other
        /// exception propagates to the caller.
        /// </summary>
        public virtual void UpdateByService()
        {
            try
            {
                var (success, url) = MakeUpdateRequest();
                if (!success)
                {
                    MailClient.Common.UI.MessageBox.Show(UIUtils.FindTopLevelForm(),
                            Resources.UpdateManager.ThereIsNoUpdate, Resources.UpdateManager.NoAvailableUpdate,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                ShowUpdateDialog(url);
            }
            catch (RemoteCallException ex)
            {
                MailClient.Common.UI.MessageBox.Show(UIUtils.FindTopLevelForm(),
                                        string.Format(MailClient.Resources.Licensing_base.zaltaVikProblemHasOccurred, ex.Message), MailClient.Resources.UI.Forms.ErrorTitle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        protected virtual System.Tuple<bool, string> MakeUpdateRequest()
        {
            // Sends the full brand name, an empty second argument, the hardware id and the short
            // version. The tuple's flag tells UpdateByService whether an update URL came back.
            var res = Program.ServiceProvider.GetRequiredService<IRemoteCalls>().GetHeadReleaseVersionUrl(BrandingUtils.BrandFullName, "", LicensingManager.HwGuid, BrandingUtils.ShortVersion);

            return res;
        }

        protected void ShowUpdateDialog(string url)
        {
            // Builds an entry shaped like the master setup item that CreateFileList prepends:
            // order 0, empty versions and no history. Path.GetTempFileName creates an empty temp
            // file, and the download target is that path with ".pkg" appended.
            UpdateFileItem updateItem = new UpdateFileItem(
                0, new Version(), 0, url, SetupPackageFilename, new List<VersionHistoryItem>(), new Version(), Path.GetTempFileName() + SetupPackageExtension);
            List<UpdateFileItem> files = new List<UpdateFileItem>();
            files.Add(updateItem);

            using (UI.Forms.formDownloadVersion f = new UI.Forms.formDownloadVersion(files))
            {
                f.StartPosition = FormStartPosition.CenterParent;
                DialogResult res = f.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // Launches the installer with basic UI and with exit=false, so the application
                    // is not asked to quit afterwards.
                    RunSetup(files, false, false);
                }
            }
        }

        [MemberNotNull(nameof(_xmlUpdateDocument))]
        protected void LoadUpdateDocument()
        {
            try
            {
                logger.LogDebug($"Update - {nameof(UpdateManager)}.{nameof(LoadUpdateDocument)} entered");

                // The document object exists before the request is made, which satisfies
                // MemberNotNull even when the fetch or parse later throws.
                _xmlUpdateDocument = new XmlDocument();

                var updateXml = GetUpdateXml();
                _xmlUpdateDocument.LoadXml(updateXml);
                // Licensing data rides along in the same response and is kept as raw inner XML for
                // other consumers.
                var licensingNode = _xmlUpdateDocument.SelectSingleNode("/root/licensing");

                if (licensingNode != null)
                {
                    licensingData = licensingNode.InnerXml;
                }

                // Set only after LoadXml succeeds, so an unreachable server and an unparsable
                // reply both leave it false.
                updateServerReached = true;

                // The doubled braces leave a literal {LicensingData} placeholder in the message,
                // which the logger fills from the extra argument.
                logger.LogDebug($"Update - {nameof(UpdateManager)}.{nameof(LoadUpdateDocument)} licensingData = {{LicensingData}}, updateServerReached = true", licensingData);
            }
            catch (XmlException ex)
            {
                logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(LoadUpdateDocument)} XmlException");
                updateServerError = ex.Message;
                throw new UpdateManagerException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(LoadUpdateDocument)} Exception");
                updateServerError = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// Building the URL regenerates the personal string and therefore clientTag on every fetch.
        /// </summary>
        protected virtual string GetUpdateXml()
        {
            var url = GetUpdateURL();
            var result = Program.ServiceProvider.GetRequiredService<IRemoteCalls>().GetUpdates(url);

            logger.LogDebug($"Update - {nameof(UpdateManager)}.{nameof(GetUpdateXml)} url = {{Url}}", url);
            return result;
        }
        public string GetAfterUpgradeVersionCheckURL()
        {
            // Uses the branding update address rather than the UpdateUrl property, skips the
            // stored fields and sends no email list.
            return BrandingUtils.UpdateUrl + "?" + GetBasicUpdateRequestParams(true) + "&afterupgradecheck=1";
        }

        [MemberNotNull(nameof(clientTag))]
        public virtual string GetBasicUpdateRequestParams(bool skipFieldsFromDb = false)
        {
            // Fixed parameter order. Example tail:
            // "...&formatVersion=1&productsubname=...&tbr=0&os=mac&architecture=Arm64", where the
            // architecture is the name of the OSArchitecture value, such as X64 or Arm64.
            // MemberNotNull holds because GeneratePersonalString assigns clientTag.
            StringBuilder sb = new StringBuilder();
            sb.Append($"n={GeneratePersonalString(skipFieldsFromDb)}");
            sb.Append($"&productname={Uri.EscapeDataString(BrandingUtils.BrandName)}");
            sb.Append($"&lang={Thread.CurrentThread.CurrentUICulture.Name}");
            sb.Append("&formatVersion=1");
            sb.Append($"&productsubname={Uri.EscapeDataString(BrandingUtils.BrandSubName)}");
            sb.Append("&tbr=0");

            // for mac add "os" & "architecture" parameters
            sb.Append($"&os={Uri.EscapeDataString(PlatformIdentifier)}");
            sb.Append($"&architecture={Uri.EscapeDataString(System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString())}");

            return sb.ToString();
        }

        [MemberNotNull(nameof(clientTag))]
        public virtual string GetUpdateURL()
        {
            // Example: with two accounts whose addresses are a@x and b@y, the result ends in
            // "&emails=a%40x;b%40y;". Each address is escaped and followed by ';'. When no account
            // qualifies, an empty "&emails=" is still sent.
            StringBuilder sb = new StringBuilder();
            sb.Append($"{UpdateUrl}?");
            sb.Append(GetBasicUpdateRequestParams());

            if (Program.Settings.SendAllEmailAddressesInUpdateRequest)
            {
                sb.Append("&emails=");
                foreach (var account in Program.AccountManager.Accounts)
                {
                    // Only mail accounts whose configuration has an address contribute; any other
                    // account type is passed over.
                    if (account is MailAccount mailAccount &&
                        mailAccount.Configuration is MailAccountConfiguration mailAccountConfiguration &&
                        mailAccountConfiguration.EmailAddress != null)
                    {
                        sb.Append(Uri.EscapeDataString(mailAccountConfiguration.EmailAddress.Address));
                        sb.Append(";");
                    }
                }
            }

            return sb.ToString();
        }

        protected void CheckTrackingIds()
        {
        }

        /// <summary>
        /// Calculates clinet hash and signature
        /// </summary>
        /// <returns>checksum and signature</returns>
        public string Checksum()
        {
            // Produces 40 uppercase hex characters from the SHA-1 of the assembly containing this
            // code, then ";1" or ";0" from Wintrust.IsTrusted. Example: "3F...A9;1".
            using (SHA1 sha1 = SHA1.Create())
            {
                string executablePath = Assembly.GetExecutingAssembly().Location;

                using (FileStream stream = File.OpenRead(executablePath))
                {
                    byte[] checksum = sha1.ComputeHash(stream);
                    StringBuilder result = new StringBuilder();
                    foreach (byte b in checksum)
                    {
                        result.Append(b.ToString("X2"));
                    }
                    result.Append(";" + (Wintrust.IsTrusted(executablePath) ? "1" : "0"));

                    return result.ToString();
                }
            }
        }

        private List<VersionHistoryItem> CreateVersionList(XmlNode fileNode)
        {
            // Versions that fail to parse, and dates not in the exact yyyy-MM-ddTHH:mm:ss form,
            // are skipped instead of failing the list. The final order comes from
            // VersionHistoryItem's own comparison.
            List<VersionHistoryItem> versionList = new List<VersionHistoryItem>();
            try
            {
                XmlNodeList? history = fileNode.SelectNodes("history/version");
                if (history == null)
                {
                    return versionList;
                }

                foreach (XmlNode node in history)
                {
                    Version version;
                    if (!Version.TryParse(node["versionnumber"]?.InnerText, out version)) continue;

                    DateTime time;
                    if (!DateTime.TryParseExact(node["date"]?.InnerText, "s", null, System.Globalization.DateTimeStyles.None, out time)) continue;

                    // A missing caption or text becomes empty, so each kept entry always has
                    // non-null strings.
                    VersionHistoryItem vhi = new VersionHistoryItem(version, node["caption"]?.InnerText ?? string.Empty, time, node["text"]?.InnerText ?? string.Empty);
                    versionList.Add(vhi);
                }

                versionList.Sort();

                return versionList;
            }
            catch (XmlException ex)
            {
                logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(CreateVersionList)} XmlException");
                // Failures are rethrown as UpdateManagerException, which CreateFileList wraps
                // again in its own catch.
                throw new UpdateManagerException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(CreateVersionList)} Exception");
                throw new UpdateManagerException(ex.Message, ex);
            }
        }

        private List<UpdateFileItem> CreateFileList()
        {
            List<UpdateFileItem> updateList = new List<UpdateFileItem>();
            try
            {
                // Each /root/files/file entry becomes an UpdateFileItem only if it has a filename,
                // a parsable version and a version higher than the local copy.
                XmlNodeList? fileNodes = xmlUpdateDocument.SelectNodes("/root/files/file");
                if (fileNodes == null)
                {
                    return updateList;
                }

                foreach (XmlNode node in fileNodes)
                {
                    string? filenameNode = node["filename"]?.InnerText;
                    if (string.IsNullOrWhiteSpace(filenameNode)) continue;

                    var installPath = Program.Directory;
                    string filename;
                    Version fileVer;
                    // The main-executable marker maps to the running executable and is compared
                    // against a fixed version string instead of the file's own version resource.
                    if (filenameNode == "%INSTALLPATH%\\MailClient.exe")
                    {
                        filename = Program.ExecutablePath;
                        fileVer = new Version("10.4.5674.0");
                    }
                    else
                    {
                        // Example: "%INSTALLPATH%\\lib\\a.dll" with a program directory of
                        // /opt/app becomes "/opt/app/lib/a.dll".
                        filename = filenameNode.Replace("%INSTALLPATH%", installPath).Replace('\\', Path.DirectorySeparatorChar);
                        fileVer = GetFileVersion(filename);
                    }

                    Version version;
                    if (!Version.TryParse(node["versionnumber"]?.InnerText, out version)) continue;

                    if (!((version > fileVer) || simulateLowerVersion)) continue;

                    // there is no point checking dlls
                    // dlls are not regular forms of appdata
                    // dlls can be added, removed, replaced, ...
                    // there is no literally point in updating a dll which do not exists
                    // again there is no point in updating the dll that client needs to download because API did not map it (yet)
                    if (!(File.Exists(filename) || (Path.GetExtension(filename) != ".dll"))) continue;

                    List<VersionHistoryItem> versionList = CreateVersionList(node);

                    UpdateFileItem item;
                    int outValue;
                    // A missing or unparsable showorder defaults to 99 and size to 0, and a
                    // missing url becomes empty. Each item downloads to a fresh random name in the
                    // downloads folder.
                    item = new UpdateFileItem(
                        int.TryParse(node["showorder"]?.InnerText, out outValue) ? outValue : 99,
                        version,
                        int.TryParse(node["size"]?.InnerText, out outValue) ? outValue : 0,
                        node["url"]?.InnerText ?? "",
                        filename, versionList, fileVer, DefaultUpdatesPath + Path.GetRandomFileName());

                    updateList.Add(item);
                }

                // The master setup entry is added only when at least one file needs updating and
                // the master URL is non-blank. It goes at index 0, which is the entry RunSetup
                // launches through First().
                if (updateList.Count > 0)
                {
                    string? url = xmlUpdateDocument.SelectSingleNode("/root/setup/master")?["url"]?.InnerText;
                    if (url != null && !string.IsNullOrWhiteSpace(url))
                    {
                        updateList.Insert(0, new UpdateFileItem(
                            0, new Version(), 0, url, SetupPackageFilename, new List<VersionHistoryItem>(), new Version(), Path.GetTempFileName() + SetupPackageExtension));
                        return updateList;
                    }
                }

                return updateList;
            }
            catch (Exception ex)
            {
                logger.LogError(ex, $"Update - {nameof(UpdateManager)}.{nameof(CreateFileList)} Exception");
                // Every failure, including the already wrapped ones from CreateVersionList, is
                // wrapped again so CheckAsync's catch logs it.
                throw new UpdateManagerException(ex.Message, ex);
            }
        }

        private Version GetFileVersion(string filename)
        {
            if (!File.Exists(filename) || simulateLowerVersion)
            {
                return new Version(0, 0, 0, 0);
            }

            FileVersionInfo version = FileVersionInfo.GetVersionInfo(filename);
            // A file reporting major and minor parts of 0, such as one without version info,
            // borrows the application executable's version instead.
            if (version.FileMajorPart == 0 && version.FileMinorPart == 0)
            {
                version = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            }
            return new Version(version.FileMajorPart, version.FileMinorPart, version.FileBuildPart, version.FilePrivatePart);
        }

        public void CleanupUpdateFiles(IEnumerable<UpdateFileItem> files)
        {
            foreach (var file in files)
            {
                // Up to four attempts per file: count takes the values 1 to 4 before the loop
                // condition fails at 5. A failure waits one second before the next try. A file
                // that no longer exists counts as done, and a file still locked after four tries
                // is left in place without error.
                int count = 0;
                while (++count < 5)
                {
                    try
                    {
                        if (File.Exists(file.TemporaryFileName))
                        {
                            File.Delete(file.TemporaryFileName);
                        }
                        break;
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                }
            }
        }

        public virtual string GeneratePersonalString(bool skipFieldsFromDb = false)
        {
            StringBuilder sb = new StringBuilder();
            // Fields are joined by ';': application id (or Guid.Empty when skipping stored
            // fields), hardware id, product version, execution count (0 when skipping), clientTag,
            // and email (omitted when skipping, which leaves an empty field). The checksum and its
            // trust flag follow, with the brand suffix appended directly. The whole string is sent
            // as Base64 of its UTF-8 bytes.
            sb.Append(skipFieldsFromDb ? Guid.Empty : Program.Settings.ApplicationGUID);
            sb.Append(";");
            sb.Append(LicensingManager.HwGuid);
            sb.Append(";");
            sb.Append(AdjustProductVersion("10.4.5674.0"));
            sb.Append(";");
            sb.Append(skipFieldsFromDb ? 0 : Program.Settings.ExecutionCount);
            sb.Append(";");
            // Local time in the sortable "s" pattern, which carries no time zone.
            clientTag = DateTime.Now.ToString("s");
            sb.Append(clientTag);
            sb.Append(";");
            if (!skipFieldsFromDb)
            {
                string emailAddress = string.Empty;
                // Stays empty when there is no default local account.
                if (Program.AccountManager.DefaultLocalAccount != null)
                {
                    emailAddress = Program.AccountManager.DefaultLocalAccount.MailConfiguration.EmailAddress.Address;
                }
                sb.Append(emailAddress);
            }
            sb.Append($";{Checksum()}");
            sb.Append(BrandingUtils.PersonalStringSuffix);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sb.ToString()));
        }

        protected string AdjustProductVersion(string version)
        {
            if (simulateLowerVersion)
            {
                int idx = version.IndexOf('.');
                if (idx > 0)
                {
                    return string.Concat(version.AsSpan(0, idx), ".0.0.0".AsSpan());
                }
            }
            return version;
        }

        public bool TryGetSetupName([NotNullWhen(true)] out string? name, [NotNullWhen(true)] out string? productCodeOut)
        {
            int index = 0;
            // Product codes are braced GUID strings of 38 characters, so 39 leaves room for the
            // terminator.
            StringBuilder sb = new StringBuilder(39);
            string directory = Program.Directory;

            while (MsiEnumProducts(index++, sb) == 0)
            {
                // The length is reset before every query because the call writes the actual value
                // length back through the ref parameter.
                int length = 2048;
                var installLocation = new StringBuilder(length);
                MsiGetProductInfo(sb.ToString(), "InstallLocation", installLocation, ref length);

                // Exact, case-sensitive match of the install location (trailing separators
                // trimmed) against the program directory. The first matching product wins.
                if (installLocation.ToString().TrimEnd(Path.DirectorySeparatorChar) == directory)
                {
                    length = 2048;
                    StringBuilder pName = new StringBuilder(length);
                    MsiGetProductInfo(sb.ToString(), "PackageName", pName, ref length);

                    name = pName.ToString();
                    productCodeOut = sb.ToString();
                    return true;
                }
            }

            name = null;
            productCodeOut = null;
            return false;
        }

        public bool TryGetProductCode(string msiName, [NotNullWhen(true)] out string? productCodeOut)
        {
            IntPtr packageHandle;
            // The package handle is closed in finally whenever opening succeeded, whether or not
            // the property read worked.
            if (MsiOpenPackage(msiName, out packageHandle) == 0)
            {
                try
                {
                    StringBuilder valueBuffer = new StringBuilder(39);
                    int bufferSize = valueBuffer.MaxCapacity;
                    if (MsiGetProperty(packageHandle, "ProductCode", valueBuffer, ref bufferSize) == 0)
                    {
                        productCodeOut = valueBuffer.ToString();
                        return true;
                    }
                }
                finally
                {
                    MsiCloseHandle(packageHandle);
                }
            }

            productCodeOut = null;
            return false;
        }

        public void RunSetup(IEnumerable<UpdateFileItem> files, bool fullUI, bool exit = true)
        {
            // Always takes the first entry. For a list from CreateFileList that has a master URL,
            // this is the setup package.
            string installerFileName = files.First().TemporaryFileName;
            try
            {
                // The extension check is case-sensitive, so ".MSI" falls to the non-MSI branch.
                if (Path.GetExtension(installerFileName).Equals(".msi"))
                {
                    string productCode = "";
                    if (TryGetSetupName(out var setupName, out var productCodeOut))
                    {
                        try
                        {
                            // The download is moved into a fresh temp folder under the installed
                            // product's original package name. If the move fails, it is ignored
                            // and the original path is kept.
                            string tmpFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                            string newFilename = Path.Combine(tmpFolder, setupName);
                            Directory.CreateDirectory(tmpFolder);
                            File.Delete(newFilename);
                            File.Move(installerFileName, newFilename);
                            installerFileName = newFilename;
                        }
                        catch
                        {
                        }

                        // The reinstall properties are added only when the downloaded package
                        // carries the same product code as the installed one.
                        if (TryGetProductCode(installerFileName, out var pc) && pc == productCodeOut)
                        {
                            productCode = " REINSTALL=ALL REINSTALLMODE=vomus";
                        }
                    }

                    // "/qb" selects basic UI unless full UI was requested. INAPPUPDATE=1 is always
                    // passed.
                    var uiParam = fullUI ? "" : "/qb";
                    Process.Start(new ProcessStartInfo(installerFileName, $"{uiParam} INAPPUPDATE=1{productCode}") { UseShellExecute = true });
                }
                else
                {
                    // Starts the package and keeps the returned process id, which the relauncher
                    // receives together with the bundle identifier.
                    int myPid = NSWorkspaceEx.LaunchApplicationForPath(installerFileName, Array.Empty<string>(), true);

                    string relauncherName = RelauncherName + ".app";
                    string sourceRelauncherPath = Path.Combine(Utils.Utils.GetMainBundlePath(), "Contents/Helpers", relauncherName);
                    string tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    Directory.CreateDirectory(tempFolder);
                    string targetRelauncherPath = Path.Combine(tempFolder, relauncherName);
                    // The helper is copied out of Contents/Helpers into a fresh temp folder, and
                    // the copy is the one that is started.
                    Utils.Utils.CopyItem(sourceRelauncherPath, targetRelauncherPath);
                    Utils.Utils.LaunchTask(Path.Combine(targetRelauncherPath, "Contents/MacOS", RelauncherName), new string[] { myPid.ToString(), Utils.Utils.GetBundleIdentifier() });
                }

                if (exit)
                {
                    // The exit is posted to the calling thread's context. On a thread without one,
                    // nothing is posted and the application keeps running.
                    SynchronizationContext.Current?.Post(_ =>
                    {
                        UI.UIUtils.SafeExit(new CancelEventArgs(), true);
                    }, null);
                }
            }
            catch (Win32Exception)
            {
                MailClient.Common.UI.MessageBox.Show(UIUtils.FindTopLevelForm(),
                                MailClient.Resources.UI.Forms.ErrorOccurredDuringUpdateInstallation,
                                MailClient.Resources.UI.Forms.UpdateInstallation, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool CheckBanner()
        {
            // Returns true once a download has been started, not once a banner is shown.
            var banner = xmlUpdateDocument["root"]?["banner"];
            if (banner == null)
            {
                return false;
            }

            try
            {
                // On app launch, a banner with the already stored hash is shown again; for any
                // other reason it is skipped.
                if (banner["hash"]?.InnerText == Program.Settings.BannerHash && updateReason != UpdateReason.OnAppLaunch)
                {
                    // already displayed
                    return false;
                }

                // cpr appends the guid and productname query parameters, or returns null for a
                // missing link.
                string? link = cpr(banner["link"]?.InnerText);
                if (string.IsNullOrWhiteSpace(link))
                {
                    // link is missing, cannot display banner
                    return false;
                }

                try
                {
                    using (var client = new WebClient())
                    {
                        client.Encoding = UTF8Encoding.UTF8;
                        client.DownloadStringCompleted += OnBannerDataDownloaded;
                        var uri = new Uri(link);
                        // The download runs asynchronously, and OnBannerDataDownloaded does the
                        // rest. An exception while starting it is only logged and the method still
                        // returns true, so no invite dialog follows in this check.
                        client.DownloadStringAsync(uri);
                    }
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, $"Unhandled exception in {nameof(CheckBanner)}");
                }

                return true;
            }
            catch
            {
                // something went really wrong
            }

            return false;
        }

        private void OnBannerDataDownloaded(object? sender, DownloadStringCompletedEventArgs e)
        {
            // On cancel or error nothing is stored, so the same banner is tried again on a later
            // check.
            if (e.Cancelled || e.Error != null)
            {
                // something went wrong
                return;
            }
            // The banner node is re-read from the current document rather than captured when the
            // download started.
            var banner = xmlUpdateDocument["root"]?["banner"];
            context.Post((_) =>
            {
                // The banner is skipped, without storing its hash, while any modal dialog is open
                // or the app is shutting down. It will be offered again later.
                if (IsSomeModalDialogActive())
                {
                    return;
                }

                if (Program.ShuttingDown)
                {
                    return;
                }

                // Non-integer width or height values cancel the display.
                if (!int.TryParse(banner?["width"]?.InnerText, out var width))
                {
                    return;
                }

                if (!int.TryParse(banner?["height"]?.InnerText, out var height))
                {
                    return;
                }

                using (UI.Forms.FormBanner bannerForm = new UI.Forms.FormBanner(e.Result, width, height))
                {
                    bannerForm.ShowDialog(UIUtils.FindTopLevelForm());
                }
                try
                {
                    // The hash is saved only after display, and ForceSave persists it at once, so
                    // later checks that are not at launch skip this banner.
                    Program.Settings.BannerHash = banner?["hash"]?.InnerText ?? string.Empty;
                    Program.Settings.ForceSave();
                }
                catch
                {
                    // something is wrong.
                }
            }, null);
        }

        /// <summary>
        /// Shows form for wait applying of simple offer
        /// </summary>
        /// <returns>true when offer is displayed</returns>
        private bool CheckForcedInviteFriends()
        {
            // The dialog is offered when the stored hash differs from the document's, or on app
            // closure regardless of the hash. The method returns true as soon as the work is
            // posted.
            var inviteFriends = xmlUpdateDocument["root"]?["invite-friends"];
            if (inviteFriends == null) return false;

            try
            {
                if (inviteFriends["hash"]?.InnerText != Program.Settings.InviteFriendsHash || updateReason == UpdateReason.OnAppClosure)
                {
                    context.Post((_) =>
                    {
                        using (UI.Forms.FormShareWithFriends inviteFriendForm = new UI.Forms.FormShareWithFriends(false))
                        {
                            // The form is shown only after its background finishes loading, in
                            // inviteFriendsForm_BackgroundLoaded.
                            inviteFriendForm.BackgroundLoaded += this.inviteFriendsForm_BackgroundLoaded;
                            inviteFriendForm.LoadBackgroundAsync();
                        }
                    }, null);
                    return true;
                }
            }
            catch
            {
                // something is wrong.
            }
            return false;
        }

        private void inviteFriendsForm_BackgroundLoaded(object? sender, UI.Forms.ShareWithFriendsLoadedEventArgs e)
        {
            var form = sender as UI.Forms.FormShareWithFriends;
            // The form is disposed on both paths. The hash is stored only when the dialog was
            // actually shown.
            if (e.Success)
            {
                if (!IsSomeModalDialogActive() && !Program.ShuttingDown)
                {

                    form?.ShowDialog(UIUtils.FindTopLevelForm());

                    try
                    {
                        // The hash is read again from the current update document, so a repeat
                        // with the same hash is skipped except on app closure.
                        Program.Settings.InviteFriendsHash = xmlUpdateDocument["root"]?["invite-friends"]?["hash"]?.InnerText ?? string.Empty;
                        Program.Settings.ForceSave();
                    }
                    catch
                    {
                        // something is wrong.
                    }
                }

                form?.Dispose();
            }
            else
            {
                form?.Dispose();
            }
        }

        static bool IsSomeModalDialogActive()
        {
            // Scans every open form; any modal one blocks the banner and the invite dialog.
            foreach (Form f in Application.OpenForms)
            {
                // if some dialog is modal, we don't want to 
                // show our own modal dialog over it!
                if (f.Modal) return true;
            }
            return false;
        }

        protected void LoadRemoteSettings()
        {
            try
            {
                XmlNodeList? settingsNodes = xmlUpdateDocument.SelectNodes("/root/settings/setting");
                if (settingsNodes != null)
                {
                    foreach (XmlNode node in settingsNodes)
                    {
                        // Each setting needs a non-blank key attribute; a missing value attribute
                        // is stored as an empty string.
                        string key = node.Attributes?["key"]?.Value;
                        if (!string.IsNullOrWhiteSpace(key))
                        {
                            Program.Settings.SetDynamicKeyStringValue(key, node.Attributes?["value"]?.Value ?? string.Empty);
                        }
                    }
                }
                // Raised on the check's worker thread, even when the document has no settings.
                // Exceptions, including those thrown by handlers, are swallowed.
                RemoteSettingsUpdated?.Invoke();
            }
            catch { }
        }

        /// <summary>
        /// RemoteSettingsUpdated fires on the pool thread. UpdateCheckFinished fires on the
        /// captured UI context.
        /// </summary>
        public event System.Action? RemoteSettingsUpdated;
        public event EventHandler<UpdateCheckFinishedEventArgs>? UpdateCheckFinished;

        /// <summary>
        /// Appends the standard query parameters to a link.
        /// </summary>
        /// <param name="url">link to extend</param>
        internal static string? cpr(string? url)
        {
            // A null or empty input returns null, which CheckBanner treats as a missing link.
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            return UIUtils.AddStandardUrlQuery(url,
                                               ("guid", LicensingManager.HwGuid),
                                               ("productname", BrandingUtils.BrandName)).AbsoluteUri;
        }

        /// <summary>
        /// Field initializer that sends all update logging to the update trace, including from pool
        /// threads and download callbacks.
        /// </summary>
        private readonly ILogger<UpdateManager> logger = new TraceBasedLogger<UpdateManager>(Tracing.UpdateTrace);
    }
}
