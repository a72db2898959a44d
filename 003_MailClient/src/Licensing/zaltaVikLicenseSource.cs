/*
 * Keeps the application's license, feature restrictions and subscriptions both in memory and in
 * Program.Settings, and refreshes them from the update manager's licensing payload or from the
 * remote licensing service. Encrypted payloads pass through ProcessLicense, which verifies them,
 * splits out the license, restrictions, subscription, translation and client-tag elements, and
 * hands each one to a store or update method. Validate is the periodic entry point. It decides
 * whether a server check is forced, reacts to the UpdateResult, warns about expiry, and ends in
 * VerifyCurrentLicense, which sets the forced-offline flag. The shared license, restrictions and
 * subscriptions fields are guarded by licenseLock, and dialogs are posted to the form thread
 * through Marshalling.
 */
using System.Windows.Forms;

namespace MailClient.Licensing
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using System.Xml;

    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Logging;

    using MailClient.Accounts;
    using MailClient.Common.UI;
    using MailClient.Common.UI.ImageList;
    using MailClient.Common.UI.TaskDialog;
    using MailClient.Logging;
    using MailClient.Protocols.AI;
    using MailClient.Remote;
    using MailClient.Resources;
    using MailClient.Settings;
    using MailClient.UI;
    using MailClient.UI.Forms;
    using MailClient.Updates;
    using MailClient.Utils;
    using UpdateManager = MailClient.Updates.UpdateManager;

    public class zaltaVikLicenseSource : ILicenseSource, IDisposable
    {
        /// <summary>
        /// ProcessLicense compares the whole decrypted payload with this text, ignoring case. An
        /// exact match means the server reports no license, so the stored license is cleared and
        /// LicenseRemoved is returned. This check runs before the client tag is compared.
        /// </summary>
        public const string EmptyLicense = "<licensing />";

        /// <summary>
        /// Names of settings values. ExecuteRequestTrial deletes the value under
        /// RequestTrialSettingsKey once the license is not Free, or after one trial request
        /// completes without throwing.
        /// </summary>
        public const string RequestTrialSettingsKey = "RequestV9Trial";
        public const string RequestTrialSuccessSettingsKey = "RequestV9TrialSuccess";

        /// <summary>
        /// Outcome of one license refresh. It is created by ProcessLicense, StoreLicense and
        /// UpdateFromService and passed up through UpdateLicense to Validate, which chooses its
        /// reaction from Result. For Failed results, Error is inserted into the unreachable-server
        /// warnings.
        /// </summary>
        public class UpdateResult
        {
            /// <summary>
            /// Updated means a license was parsed and stored. LicenseRemoved means local license
            /// state was cleared because the server reported no license. Failed covers decryption,
            /// tag, parse, network and "nothing to process" outcomes.
            /// </summary>
            public enum ResultState
            {
                Updated,
                Failed,
                LicenseRemoved,
            }

            public readonly ResultState Result;
            public string Error;

            public UpdateResult(ResultState result, string error)
            {
                this.Result = result;
                this.Error = error;
            }
        }

        /// <summary>
        /// Guards license, restrictions and subscriptions. The C# lock is reentrant on the same
        /// thread, so Activate can hold it while UpdateFromService, ProcessLicense and StoreLicense
        /// lock it again.
        /// </summary>
        private readonly object licenseLock = new object();

        /// <summary>
        /// ShowVersionForm fills {0} with LastActivationKey, or with an empty string when no key
        /// has been saved.
        /// </summary>
        protected const string RenewUrl = "https://www.zaltavik.com/renew-license?key={0}";

        /// <summary>
        /// A null value means no license. In demo mode, the License getter lazily fills this field
        /// with a Demo license.
        /// </summary>
        private License license;
        /// <summary>
        /// Can be null. The Restrictions getter replaces null with an empty list.
        /// </summary>
        private List<MailClient.Licensing.Restrictions.Restriction> restrictions;
        /// <summary>
        /// LoadSubscription and UpdateSubscription replace the whole list rather than changing it
        /// in place, so a reference handed out earlier keeps its old contents.
        /// </summary>
        private List<Subscription> subscriptions = new List<Subscription>();

        /// <summary>
        /// Set only in the constructor, and only when this is not the first run. Otherwise it keeps
        /// default(DateTime), which is DateTime.MinValue. In that case every "days since attempt"
        /// check in Validate sees a huge number: "&lt; 10" and "&lt; 14" are false and "&gt;= 1" is
        /// true.
        /// </summary>
        private readonly DateTime lastUpdateCheckAttempt;

        private readonly LicensingManager licensingManager;
        /// <summary>
        /// Its ForcedOffline flag is the lever this class uses to cut off or restore network use.
        /// </summary>
        private readonly IForcedOfflineController accountManager;

        private readonly ILogger<zaltaVikLicenseSource> logger = new TraceBasedLogger<zaltaVikLicenseSource>(MailClient.Utils.Tracing.LicensingTrace);

        /// <summary>
        /// Set by the first ShowVersionForm call and never reset, so the version dialog is queued
        /// at most once per instance.
        /// </summary>
        private bool renewDialogShown;
        /// <summary>
        /// The Demo license is created under the lock from DemoModeStart and DemoModeExpiration,
        /// and the HighestAllowedVersion registry value is cleared. After that the cached object is
        /// returned, so later changes to the demo start are not seen until something sets license
        /// back to null.
        /// </summary>
        public virtual License License
        {
            get
            {
                lock (this.licenseLock)
                {
                    if (this.license == null && this.DemoMode)
                    {
                        this.license = new License("Trial", "", DemoModeStart, DemoModeExpiration, 1, "", LicenseType.Demo);
                        RegistrySettings.SetValue("HighestAllowedVersion", "");
                    }
                    return this.license;
                }
            }
        }

        /// <summary>
        /// True when at least one subscription has type V8Trial. An empty list gives false.
        /// </summary>
        public bool IsV8Trial
        {
            get
            {
                lock (this.licenseLock)
                {
                    Subscription subscription = this.subscriptions
                        .Where(x => x.Type == SubscriptionType.V8Trial)
                        .ToList()
                        .FirstOrDefault();

                    return subscription != null && subscription.Type == SubscriptionType.V8Trial;
                }
            }
        }

        /// <summary>
        /// True when at least one subscription has type V9Trial. An empty list gives false.
        /// </summary>
        public bool IsV9Trial
        {
            get
            {
                lock (this.licenseLock)
                {
                    Subscription? subscription = this.subscriptions
                        .Where(x => x.Type == SubscriptionType.V9Trial)
                        .ToList()
                        .FirstOrDefault();

                    return subscription != null && subscription.Type == SubscriptionType.V9Trial;
                }
            }
        }

        /// <summary>
        /// Returns the field's list itself. Updates swap in a new list instead of changing this
        /// one, so a caller's reference is a stable snapshot even though it is used outside the
        /// lock.
        /// </summary>
        public List<Subscription> Subscriptions
        {
            get
            {
                lock (this.licenseLock)
                {
                    return this.subscriptions;
                }
            }
        }

        public zaltaVikLicenseSource(LicensingManager licensingManager, IForcedOfflineController accountManager)
        {
            this.licensingManager = licensingManager;
            this.accountManager = accountManager;

            // When demo mode is already active, construction stops here. Nothing is loaded from
            // settings and no trial request is made, because the License getter supplies the Demo
            // license on demand.
            if (this.DemoMode)
            {
                return;
            }

            // On the first run, or when the licensing flag is missing, demo mode is started and
            // stored licenses are wiped. LicensingExists is then set so this happens only once.
            if (Program.Settings.FirstExecution || Program.Settings.LicensingExists == false)
            {
                this.SetupDemoMode();
                Program.Settings.LicensingExists = true;
            }
            else
            {
                // The stored last update check is converted from ticks to a UTC DateTime. Validate
                // later compares it with DateTime.UtcNow.
                this.lastUpdateCheckAttempt = new DateTime(Program.Settings.GetLastUpdateCheck(0), DateTimeKind.Utc);
            }

            try
            {
                // Restrictions and subscriptions are loaded only when a decoded license was found.
                // With no license they keep their initial values: null restrictions and an empty
                // subscription list.
                if (this.LoadLicense(loadDecoded: true))
                {
                    this.LoadRestrictions();
                    this.LoadSubscription();
                }
            }
            catch (InvalidLicenseException ex)
            {
                // A corrupt stored license, restriction set or subscription set is logged here and
                // does not stop construction, so RequestTrial still runs.
                this.logger.LogError(ex, "Unhandled exception in zaltaVikLicenseSource");
            }

            // Runs on every non-demo start, including the first run right after SetupDemoMode.
            this.RequestTrial();
        }

        public void Dispose()
        {
        }

        public void SetInitialOnlineState()
        {
            // Forces offline when an active demo has expired, or when there is no license outside
            // demo mode. Otherwise the flag is left as it is rather than cleared. In demo mode
            // License is never null, because the getter creates the Demo license.
            if ((this.DemoMode && this.License.Expired) || (this.DemoMode == false && this.License == null))
            {
                this.accountManager.ForcedOffline = true;
            }
        }

        public virtual void Validate()
        {
            // Evaluated before any refresh, so the version check uses the license as it was
            // loaded. A too-high version forces the server check below.
            bool hasInvalidVersion = this.IsCurrentVersionTooHighLicense(out _);

            bool checkServer = this.License == null;
            // The check is forced when no license is loaded. It is also forced when the last
            // successful retrieval is more than 10 days old while the last update check attempt is
            // under 10 days old. Example: retrieval 12 days ago and attempt 3 days ago force it.
            // If the attempt is still MinValue, only the null-license and version conditions can
            // force it.
            checkServer |= (DateTime.UtcNow - LicenseLastRetrieval).TotalDays > 10 && (DateTime.UtcNow - lastUpdateCheckAttempt).TotalDays < 10;

            // When no update check is pending and forced is false, UpdateLicense returns Failed
            // without contacting anything. Validate then takes the Failed branch below.
            zaltaVikLicenseSource.UpdateResult result = this.UpdateLicense(checkServer || hasInvalidVersion);

            // Demo mode skips all result handling and subscription warnings. It only warns about
            // the coming demo expiry.
            if (this.DemoMode == false)
            {
                switch (result.Result)
                {
                    case zaltaVikLicenseSource.UpdateResult.ResultState.Updated:
                        // Both values are persisted immediately by their property setters.
                        LicenseLastRetrieval = DateTime.UtcNow;
                        this.UnreachableLicenseCount = 0;
                        break;
                    case zaltaVikLicenseSource.UpdateResult.ResultState.LicenseRemoved:
                        // A saved activation key means the machine was activated before, so
                        // reactivation is offered. Without a key the no-license dialog is shown.
                        // The return skips the subscription warnings and VerifyCurrentLicense.
                        if (string.IsNullOrEmpty(LastActivationKey) == false)
                        {
                            this.ShowReactivateForm();
                        }
                        else
                        {
                            this.ShowNoLicenseForm();
                        }
                        return;
                    case zaltaVikLicenseSource.UpdateResult.ResultState.Failed:
                        // The failure counter rises only while the last update check attempt is at
                        // least a day old. Because that field is fixed at construction, every
                        // failed validation in such a session adds one.
                        if ((DateTime.UtcNow - lastUpdateCheckAttempt).TotalDays >= 1)
                        {
                            UnreachableLicenseCount++;
                        }

                        // Strong tier. There has been no successful retrieval for over 14 days,
                        // the update check attempt is under 14 days old, and at least 3 failures
                        // are counted. The client goes offline with a warning and the method
                        // returns. Example: retrieval 15 days ago, attempt 2 days ago, count 3.
                        if ((DateTime.UtcNow - LicenseLastRetrieval).TotalDays > 14)
                        {
                            if ((DateTime.UtcNow - lastUpdateCheckAttempt).TotalDays < 14 && this.UnreachableLicenseCount >= 3)
                            {
                                Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                            () =>
                                                            {
                                                                this.accountManager.ForcedOffline = true;
                                                                MessageBox.Show(UIUtils.FindTopLevelForm(), string.Format(Licensing_base.zaltaVikUnableToContact2, BrandingUtils.BrandFullName, result.Error), BrandingUtils.BrandFullName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                            });
                                return;
                            }
                        }

                        // Weak tier. Past 10 days with a recent attempt and at least 2 failures,
                        // only a warning is queued, and execution goes on to the reload. Example:
                        // retrieval 12 days ago, attempt 5 days ago, count 2.
                        if ((DateTime.UtcNow - LicenseLastRetrieval).TotalDays > 10)
                        {
                            if ((DateTime.UtcNow - lastUpdateCheckAttempt).TotalDays < 10 && this.UnreachableLicenseCount >= 2)
                            {
                                Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                            () => MessageBox.Show(UIUtils.FindTopLevelForm(), string.Format(Licensing_base.zaltaVikUnableToContact1, BrandingUtils.BrandFullName, result.Error), BrandingUtils.BrandFullName, MessageBoxButtons.OK, MessageBoxIcon.Warning));
                            }
                        }

                        // reload from database in case something changed while server was not reachable
                        try
                        {
                            // This path reprocesses the stored encrypted payload through
                            // ProcessLicense, or the legacy LicenseInfo copy, rather than the
                            // decoded copy. Any result other than Updated leaves license null.
                            // Exceptions come back as InvalidLicenseException and are ignored.
                            this.LoadLicense(loadDecoded: false);
                        }
                        catch (InvalidLicenseException)
                        {
                        }
                        break;
                }

                // A subscription's remaining time runs to the end of its expiration day: date plus
                // one day, minus now. Entries under 7 days are sorted ascending and only the
                // soonest is shown. Already expired subscriptions give negative spans, so they
                // qualify on every validation.
                if (this.subscriptions.Count > 0)
                {
                    List<(Subscription subscription, TimeSpan timeRemaining)> expiringSubscriptions = this.subscriptions
                        .Select(x => (x, x.ExpirationDate.Date.AddDays(1) - DateTime.UtcNow))
                        .Where(x => x.Item2.TotalDays < 7)
                        .OrderBy(x => x.Item2.TotalDays)
                        .ToList();

                    if (expiringSubscriptions.Count > 0)
                    {
                        (Subscription subscription, TimeSpan timeRemaining) = expiringSubscriptions.First();

                        Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                            () =>
                            {
                                // Floors the remaining days and clamps them at zero. Example: 9
                                // hours left is 0.375 days and shows as 0, and an expired entry
                                // also shows 0.
                                int daysRemaining = Math.Max(0, Convert.ToInt32(Math.Floor(timeRemaining.TotalDays)));
                                FormLicensesInfo.ShowLicenseInfo(
                                    UIUtils.FindTopLevelForm(),
                                    string.Format(Licensing_base.zaltaVikBuyProLicense, daysRemaining),
                                    daysRemaining,
                                    subscription.TypeAsString);
                            });
                    }
                }
            }
            else
            {
                // The remaining demo time is measured to DemoModeExpiration. The dialog is offered
                // only while the Demo license is not expired and under 7 days remain.
                TimeSpan timeSpan = DemoModeExpiration - DateTime.UtcNow;
                if (this.License.Expired == false && timeSpan.TotalDays < 7)
                {
                    Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                () =>
                                                {
                                            // Flooring means 6.9 remaining days is shown as 6.
                                            int daysRemaining = Convert.ToInt32(Math.Floor(timeSpan.TotalDays));
                                            FormLicensesInfo.ShowLicenseInfo(UIUtils.FindTopLevelForm(),
                                                                    string.Format(Licensing_base.DemoWillExpire, daysRemaining),
                                                                    daysRemaining, source: this);
                                });
                }
            }

            // Reached on every path except LicenseRemoved and the 14-day offline return.
            this.VerifyCurrentLicense();
        }

        /// <summary>
        /// With a license, the license's HighestAllowedVersion is passed to UpgradePreCheck.
        /// Without one, the executing assembly's version is reported and the result is false. In
        /// demo mode License yields the Demo license, so the first branch is taken.
        /// </summary>
        private bool IsCurrentVersionTooHighLicense(out string? highestAllowedVersion)
        {
            if (this.License != null)
            {
                highestAllowedVersion = this.License.HighestAllowedVersion;
                return UpgradePreCheck.IsCurrentVersionTooHigh(highestAllowedVersion);
            }

            highestAllowedVersion = Assembly.GetExecutingAssembly().GetName().Version?.ToString();
            return false;
        }

        virtual public bool DemoMode
        {
            get
            {
                // Any nonzero stored demo start counts as demo mode being active.
                return MailClient.Program.Settings.LicenseDemoStart != 0;
            }
            // The assigned value is ignored, so assigning either true or false ends demo mode by
            // storing 0. Demo mode is started only through the DemoModeStart setter.
            private set
            {
                MailClient.Program.Settings.LicenseDemoStart = 0;
                MailClient.Program.Settings.ForceSave();
            }
        }
        public DateTime DemoModeStart
        {
            get
            {
                // The start is stored as DateTime.ToBinary. A start later than now is replaced by
                // now and persisted, so DemoModeExpiration is never more than 30 days ahead of the
                // current time.
                DateTime result = DateTime.FromBinary(MailClient.Program.Settings.LicenseDemoStart);
                if (result > DateTime.UtcNow)
                {
                    result = DemoModeStart = DateTime.UtcNow;
                }
                return result;
            }
            private set
            {
                // ToBinary of a real UTC time is nonzero, so setting the start also turns DemoMode
                // on.
                MailClient.Program.Settings.LicenseDemoStart = value.ToBinary();
                MailClient.Program.Settings.ForceSave();
            }
        }

        public DateTime DemoModeExpiration
        {
            get
            {
                return DemoModeStart.AddDays(30);
            }
        }

        /// <summary>
        /// Persisted in ToBinary form. An unset value of 0 decodes to DateTime.MinValue, so before
        /// any successful retrieval the age checks in Validate see a huge number of days.
        /// </summary>
        private DateTime LicenseLastRetrieval
        {
            get
            {
                return DateTime.FromBinary(MailClient.Program.Settings.LicenseLastRetrieval);
            }
            set
            {
                MailClient.Program.Settings.LicenseLastRetrieval = value.ToBinary();
                MailClient.Program.Settings.ForceSave();
            }
        }

        /// <summary>
        /// Persisted on every assignment. Validate resets it to 0 after a successful update and
        /// raises it on failures.
        /// </summary>
        private int UnreachableLicenseCount
        {
            get
            {
                return Program.Settings.LicenseUnreachableLicenseCount;
            }
            set
            {
                Program.Settings.LicenseUnreachableLicenseCount = value;
                Program.Settings.ForceSave();
            }
        }

        /// <summary>
        /// Static and persisted. It is written after a successful activation and read for
        /// reactivation, the renew link and the AI purchase parameters. It can be null when no
        /// activation has happened.
        /// </summary>
        static public string? LastActivationKey
        {
            get
            {
                return Program.Settings.LastActivationKey;
            }
            set
            {
                Program.Settings.LastActivationKey = value;
                Program.Settings.ForceSave();
            }
        }

        private bool LoadLicense(bool loadDecoded)
        {
            try
            {
                lock (this.licenseLock)
                {
                    // The decoded path parses the plain XML copy saved by StoreLicense. If that
                    // copy is empty, the field keeps its previous value rather than being reset.
                    if (loadDecoded == true)
                    {
                        string? data = MailClient.Program.Settings.DecodedLicenseInfo;
                        if (!string.IsNullOrEmpty(data))
                        {
                            this.license = License.ParseFromXml(data);
                        }

                        return this.license != null;
                    }
                    else
                    {
                        //Check if new license is avaiable
                        string? data = MailClient.Program.Settings.LicenseInfo1;

                        // LicenseInfo1 holds the raw encrypted payload and LicenseClientTag holds
                        // the tag saved with it. ProcessLicense then redoes the full verification
                        // and storage.
                        if (!string.IsNullOrEmpty(data))
                        {
                            string licenseClientTag = MailClient.Program.Settings.LicenseClientTag;
                            var updateResult = this.ProcessLicense(data, licenseClientTag);
                            if (updateResult.Result == zaltaVikLicenseSource.UpdateResult.ResultState.Updated)
                            {
                                return this.license != null;
                            }

                            // A payload that no longer yields Updated, such as a tag mismatch or
                            // removal, leaves no license in memory.
                            this.license = null;
                            return false;
                        }

                        // Fallback for the legacy LicenseInfo copy, which is decrypted with the V1
                        // routine. StoreLicense clears this copy once a newer result is stored.
                        data = MailClient.Program.Settings.LicenseInfo;
                        if (!string.IsNullOrEmpty(data))
                        {
                            string decodedSettings;
                            if (new DecryptAndVerify(BrandingUtils.ServerPublicKey, BrandingUtils.ClientPrivateKey).DecryptAndVerifyStringV1(data, out decodedSettings))
                            {
                                this.license = License.ParseFromXml(decodedSettings);
                                return this.license != null;
                            }
                        }

                        this.license = null;
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including parse errors, is surfaced to callers as
                // InvalidLicenseException with an empty message and the original as the inner
                // exception.
                throw new InvalidLicenseException("", ex);
            }
        }

        private zaltaVikLicenseSource.UpdateResult StoreLicense(string? newLicenseString)
        {
            try
            {
                lock (this.licenseLock)
                {
                    // A non-empty string must parse. On a parse failure all stored license copies
                    // are wiped and the exception is rethrown to the outer handler, which reports
                    // it and returns Failed. A successful parse ends demo mode.
                    if (string.IsNullOrEmpty(newLicenseString) == false)
                    {
                        try
                        {
                            this.license = License.ParseFromXml(newLicenseString);
                        }
                        catch (Exception)
                        {
                            this.RemoveLicenseFromDb();
                            throw;
                        }
                        this.DemoMode = false;
                    }
                    else
                    {
                        this.license = null;
                    }

                    // The decoded copy becomes the source for the next start, and the legacy copy
                    // is cleared. The registry value mirrors the license's HighestAllowedVersion,
                    // or is empty when there is no license.
                    MailClient.Program.Settings.DecodedLicenseInfo = newLicenseString ?? string.Empty;
                    MailClient.Program.Settings.LicenseInfo = string.Empty;
                    MailClient.Program.Settings.ForceSave();

                    RegistrySettings.SetValue("HighestAllowedVersion", this.license != null ? this.license.HighestAllowedVersion : "");
                }

                // Runs after the lock is released and is posted to the form thread, so an open
                // license form is refreshed asynchronously.
                RefreshLicenseForm();
                // A null license after storing reports LicenseRemoved. Any other outcome reports
                // Updated.
                return this.license == null ? new zaltaVikLicenseSource.UpdateResult(zaltaVikLicenseSource.UpdateResult.ResultState.LicenseRemoved, "") : new zaltaVikLicenseSource.UpdateResult(zaltaVikLicenseSource.UpdateResult.ResultState.Updated, "");
            }
            catch (Exception ex)
            {
                // Errors from parsing and from saving settings both end here. The message box is
                // queued and the caller receives Failed.
                Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                            () => MessageBox.Show(UIUtils.FindTopLevelForm(), string.Format(Licensing_base.zaltaVikRetrievedLicenseIsInvalid, ex.Message), BrandingUtils.BrandFullName));
                return new zaltaVikLicenseSource.UpdateResult(zaltaVikLicenseSource.UpdateResult.ResultState.Failed, "Ended in UpdateLicense: " + ex.ToString());
            }
        }

        private bool LoadRestrictions()
        {
            lock (this.licenseLock)
            {
                // Cleared first, so when no restrictions are stored the field ends up null. A
                // parser result of null is treated as corrupt data and raises
                // InvalidLicenseException. The returned flag tells whether stored restrictions
                // existed.
                this.restrictions = null;
                string? restrictionsXml = MailClient.Program.Settings.RestrictionsInfo;
                if (!string.IsNullOrEmpty(restrictionsXml))
                {
                    this.restrictions = this.licensingManager.ParseRestrictionsXml(restrictionsXml, MailClient.Licensing.Restrictions.RestrictionSource.License);
                    if (this.restrictions == null)
                    {
                        throw new InvalidLicenseException(Licensing_base.zaltaVikRestrictionsStoredInDatabase, null);
                    }
                    return true;
                }
                return false;
            }
        }

        private void LoadSubscription()
        {
            lock (this.licenseLock)
            {
                // Starts from an empty list, so missing stored data means no subscriptions. A null
                // parse result raises InvalidLicenseException, which the constructor logs.
                this.subscriptions = new List<Subscription>();
                string? subscriptionXml = MailClient.Program.Settings.SubscriptionInfo;
                if (!string.IsNullOrEmpty(subscriptionXml))
                {
                    this.subscriptions = Subscription.ParseMultipleFromXml(subscriptionXml);
                    if (this.subscriptions == null)
                    {
                        throw new InvalidLicenseException(Licensing_base.zaltaVikSubscriptionStoredInDatabase, null);
                    }
                }
            }
        }

        private void UpdateRestrictions(List<Restrictions.Restriction> newRestrictions, string newRestrictionsXml)
        {
            lock (this.licenseLock)
            {
                // The previous stored XML is captured so the restriction reset runs only when the
                // text actually changes. A null new XML is stored as empty. Example: receiving the
                // same restrictions twice triggers no reset.
                string currentRestrictions = MailClient.Program.Settings.RestrictionsInfo;

                this.restrictions = newRestrictions;
                MailClient.Program.Settings.RestrictionsInfo = newRestrictionsXml ?? string.Empty;
                MailClient.Program.Settings.ForceSave();

                if (currentRestrictions != MailClient.Program.Settings.RestrictionsInfo)
                {
                    this.licensingManager.ResetRestrictions();
                }
            }
        }

        private void UpdateSubscription(List<string> newSubscriptions)
        {
            lock (this.licenseLock)
            {
                // Entries that fail to parse are dropped from the in-memory list. Example: three
                // raw entries with one invalid give two subscriptions.
                this.subscriptions = newSubscriptions
                    .Select(x => Subscription.ParseFromXML(x))
                    .Where(x => x != null)
                    .Cast<Subscription>()
                    .ToList();

                // Built from all raw strings, including any that failed to parse, so the stored
                // text can hold more entries than memory.
                string newSubscriptionXml = Subscription.ToXml(newSubscriptions);

                MailClient.Program.Settings.SubscriptionInfo = newSubscriptionXml;
                MailClient.Program.Settings.ForceSave();
            }
        }

        private void UpdateTranslation(string newTranslationXml)
        {
            // A payload without a translation element passes null here and leaves the stored
            // secret unchanged.
            if (newTranslationXml == null)
            {
                return;
            }

            using var reader = new XmlTextReader(new StringReader(newTranslationXml));
            var currentNodeName = string.Empty;
            // Tracks the name of the most recent start element. Text under an element named Key
            // replaces TranslationClientSecret unless it is blank. currentNodeName only changes at
            // start elements, so text that follows a closed Key element still counts until the
            // next element begins.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        currentNodeName = reader.Name;
                        break;

                    case XmlNodeType.Text when currentNodeName == "Key":
                        if(!string.IsNullOrWhiteSpace(reader.Value))
                            MailClient.Program.Settings.TranslationClientSecret = reader.Value;
                        break;
                }
            }
        }

        /// <returns>True is the license is active and the demo is still running or the license is demo and it has not expired, false otherwise</returns>
        private bool VerifyCurrentLicense()
        {
            // In demo mode, an expired Demo license queues going offline and the expiry dialog. An
            // unexpired one falls through to clearing forced offline. Outside demo mode, a missing
            // license and a too-new version each queue their dialog and return false. The dialogs
            // and the final ForcedOffline change are queued, so the return value reflects only the
            // decision.
            if (this.DemoMode)
            {
                if (this.License.Expired)
                {
                    Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                () =>
                                                {
                                                    // Going offline runs as a long operation before the
                                                    // dialog appears, so the client is already offline
                                                    // whichever button is chosen.
                                                    FormLongOperation.InitOperation(Resources.UI.Forms.GoingOffline, () => this.accountManager.ForcedOffline = true);
                                                    var taskForm = new TaskDialog
                                                    {
                                                        WindowTitle = Licensing_base.zaltaVikTaskDialogDemoExpiredTitle,
                                                        MainInstruction = Licensing_base.zaltaVikTaskDialogDemoExpiredDescriptionLine,
                                                        Content = string.Format(Licensing_base.zaltaVikTaskDialogDemoExpiredMoreInformationWithBrandName, BrandingUtils.BrandFullName),
                                                        Buttons = new[]
                                                        {
                                                            new TaskDialogButton (TaskDialogResults.Ok, Licensing_base.zaltaVikGetALicense),
                                                            new TaskDialogButton (TaskDialogResults.Cancel,  Resources.UI.Forms.Close),
                                                        },
                                                        MainIcon = MessageBoxIcon.Information,
                                                    };

                                                    int result = taskForm.Show(UIUtils.FindTopLevelForm());
                                                    // Only the get-license button acts. Close leaves the
                                                    // client offline.
                                                    if (result == TaskDialogResults.Ok)
                                                    {
                                                        this.OpenGetLicenseLink();
                                                    }
                                                });
                    return false;
                }
            }
            else if (this.License == null)
            {
                this.ShowNoLicenseForm();
                return false;
            }
            else if (this.IsCurrentVersionTooHighLicense(out _))
            {
                this.ShowVersionForm();
                return false;
            }
            // Clearing forced offline is posted rather than done inline, so callers on other
            // threads see the change only after the form thread runs it.
            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                        () => this.accountManager.ForcedOffline = false);

            return true;
        }

        private void StoreLicensingData(string? data, string? clientTag)
        {
            // Keeps the raw encrypted payload and its tag so LoadLicense(false) can reprocess them
            // later. Nulls are stored as empty strings, which LoadLicense treats as no stored
            // payload.
            MailClient.Program.Settings.LicenseInfo1 = data ?? string.Empty;
            MailClient.Program.Settings.LicenseClientTag = clientTag ?? string.Empty;
            MailClient.Program.Settings.ForceSave();
        }

        private void RemoveLicenseFromDb()
        {
            // Clears all three stored license copies. Restrictions, subscriptions and the client
            // tag are left untouched.
            MailClient.Program.Settings.DecodedLicenseInfo = string.Empty;
            MailClient.Program.Settings.LicenseInfo = string.Empty;
            MailClient.Program.Settings.LicenseInfo1 = string.Empty;
            MailClient.Program.Settings.ForceSave();
        }

        private UpdateResult ProcessLicense(string data, string clientTag)
        {
            try
            {
                DecryptAndVerify decryptor = new DecryptAndVerify(BrandingUtils.ServerPublicKey, BrandingUtils.ClientPrivateKey);
                string decodedLicenseString;

                // A payload that fails decryption or verification skips everything below and ends
                // in the final Failed result.
                if (decryptor.DecryptAndVerifyString(data, out decodedLicenseString))
                {
                    string? licenseXmlToStore = null;
                    string? restrictionsXml = null;
                    string? receivedClientTag = null;
                    List<string> subscriptions = new List<string>();
                    string? translationXml = null;

                    // Read XML content from string to determine license and restrictions content
                    using (XmlReader reader = XmlReader.Create(new StringReader(decodedLicenseString)))
                    {
                        // Read moves to the first node. The named cases consume their whole
                        // element and already advance the reader, so only other nodes call Read.
                        // This is why the root element is stepped into and its children are still
                        // seen. Several subscription elements are collected, while a repeated
                        // license, restrictions or translation element replaces the earlier one.
                        reader.Read();
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                switch (reader.LocalName)
                                {
                                    case "clienttag":
                                        receivedClientTag = reader.ReadElementContentAsString();
                                        break;
                                    case "license":
                                        licenseXmlToStore = reader.ReadOuterXml();
                                        break;
                                    case "restrictions":
                                        restrictionsXml = reader.ReadOuterXml();
                                        break;
                                    case "subscription":
                                        string subscriptionXml = reader.ReadOuterXml();
                                        subscriptions.Add(subscriptionXml);
                                        break;
                                    case "translation":
                                        translationXml = reader.ReadOuterXml();
                                        break;
                                    default:
                                        reader.Read();
                                        break;
                                }
                            }
                            else
                            {
                                reader.Read();
                            }
                        }
                    }

                    // Compared with the whole decrypted text before the tag check, so a removal
                    // payload is honored even without a matching client tag.
                    bool removeLicense = string.Equals(decodedLicenseString, EmptyLicense, StringComparison.OrdinalIgnoreCase);
                    if (removeLicense)
                    {
                        StoreLicense(null);
                        return new UpdateResult(UpdateResult.ResultState.LicenseRemoved, "License removed.");
                    }

                    // The received tag must equal the expected one exactly. A null tag never
                    // matches a non-null expected tag. UpdateFromService passes its request
                    // timestamp as the expected tag, so the service must echo that timestamp back.
                    // A mismatch clears the license and reports Failed.
                    if (!string.Equals(receivedClientTag, clientTag))
                    {
                        StoreLicense(null);
                        return new UpdateResult(UpdateResult.ResultState.Failed, "Tags not matching.");
                    }

                    // The license is stored first, then restrictions, subscriptions and
                    // translation are applied, and only then are feature restrictions applied and
                    // the license verified. The returned result comes from StoreLicense alone, so
                    // a Failed parse still lets the other parts be applied.
                    var storeResult = this.StoreLicense(licenseXmlToStore);
                    var newRestrictions = this.licensingManager.ParseRestrictionsXml(restrictionsXml, MailClient.Licensing.Restrictions.RestrictionSource.License);

                    UpdateRestrictions(newRestrictions, restrictionsXml);
                    UpdateSubscription(subscriptions);
                    UpdateTranslation(translationXml);
                    licensingManager.ApplyFeatureRestriction();
                    VerifyCurrentLicense();
                    return storeResult;
                }
            }
            catch (FormatException ex)
            {
                // A malformed payload clears the license, so a bad server response removes local
                // access.
                logger.LogError(ex, "Exception in ProcessLicense");
                StoreLicense(null);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                // A cryptographic failure only logs, and the current license stays in place.
                logger.LogError(ex, "Exception in ProcessLicense");
            }
            // Also reached when DecryptAndVerifyString returns false.
            return new UpdateResult(UpdateResult.ResultState.Failed, "Ended in Update(data).");
        }

        private UpdateResult UpdateLicense(bool forced)
        {
            UpdateResult result = new UpdateResult(UpdateResult.ResultState.Failed, "Ended in Update.");
            // The update manager's payload is used only when a check is pending. The calling
            // thread blocks on UpdateFinishedEvent until that check completes.
            if (UpdateManager.Instance.UpdateCheckPending)
            {
                UpdateManager.Instance.UpdateFinishedEvent.WaitOne();

                if (UpdateManager.Instance.UpdateServerReached)
                {
                    string? licensingData = UpdateManager.Instance.LicensingData;

                    if (licensingData != null)
                    {
                        string? licensingClientTag = UpdateManager.Instance.ClientTag;

                        // Captured before processing so the upsell dialog fires only on the
                        // transition from some trial subscription to none.
                        bool wasTrial = this.IsV8Trial || this.IsV9Trial;

                        result = this.ProcessLicense(licensingData, licensingClientTag);
                        // The raw payload is saved even when processing failed, so a later
                        // LoadLicense(false) retries the same data.
                        StoreLicensingData(licensingData, licensingClientTag);

                        // Upsell pro version after trial expiration
                        if (wasTrial && this.IsV8Trial == false && this.IsV9Trial == false)
                        {
                            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                        () =>
                                                        {
                                                            var taskForm = new TaskDialog
                                                            {
                                                                WindowTitle = Licensing_base.zaltaVikTaskDialogProLicenseTrialExpiredTitle,
                                                                MainInstruction = Licensing_base.zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLine,
                                                                Content = string.Format(Licensing_base.zaltaVikTaskDialogProLicenseTrialExpiredDescriptionLineMoreInformationWithBrandName, BrandingUtils.BrandFullName),
                                                                MainIcon = MessageBoxIcon.Warning,
                                                                Buttons = new[]
                                                                {
                                                                    new TaskDialogButton(TaskDialogResults.Ok, Licensing_base.zaltaVikBuyProLicense),
                                                                    new TaskDialogButton(TaskDialogResults.Cancel, Common.UI.Resources.TaskDialog.CloSe),
                                                                },
                                                            };

                                                            int result = taskForm.Show(UIUtils.FindTopLevelForm());
                                                            if (result == TaskDialogResults.Ok)
                                                            {
                                                                UIUtils.OpenUrl(BrandingUtils.UpsellUrl);
                                                            }
                                                        });
                        }
                    }
                    else
                    {
                        result = new UpdateResult(UpdateResult.ResultState.Failed, "No licensing data.");
                    }
                }
                else
                {
                    result = new UpdateResult(UpdateResult.ResultState.Failed, "Update server not reached. " + UpdateManager.Instance.UpdateServerError);
                }
            }

            // When the update manager gave nothing usable and the caller forced a check, the
            // licensing service is asked directly. Without forcing, the Failed result is returned
            // as is.
            if (result.Result == UpdateResult.ResultState.Failed && forced)
            {
                //Nepovedlo se ziskat novou aktualizaci, ktera by v sobe obsahovala i licencni info. Zkontroluji jeste licencni subsystem.
                result = this.UpdateFromService();
            }



            return result;
        }

        private UpdateResult UpdateFromService()
        {
            try
            {
                var remote = Program.ServiceProvider.GetService<IRemoteCalls>();
                // The local time in sortable "s" format serves both as a request parameter and as
                // the client tag expected in the reply. It is stored together with the payload for
                // later reprocessing.
                var requestTime = DateTime.Now.ToString("s");
                var (resultCode, licenseXmlResultData) = remote.RetrieveLicenseXml(BrandingUtils.BrandName, LicensingManager.Guid, LicensingManager.HwGuid, requestTime);

                // Success processes and stores the encrypted XML. LicenseNotFound wipes the raw
                // payload and the license and returns LicenseRemoved. InternalError and any
                // unlisted code end in Failed.
                switch (resultCode)
                {
                    case RetrieveLicenseResult.Success:
                        var updateResult = ProcessLicense(licenseXmlResultData.EncryptedLicenseXml, requestTime);
                        StoreLicensingData(licenseXmlResultData.EncryptedLicenseXml, requestTime);
                        return updateResult;
                    case RetrieveLicenseResult.LicenseNotFound:
                        this.StoreLicensingData(null, null);
                        this.StoreLicense(null);
                        return new UpdateResult(UpdateResult.ResultState.LicenseRemoved, "");
                    case RetrieveLicenseResult.InternalError:
                        return new UpdateResult(UpdateResult.ResultState.Failed, "Received RetrieveLicenseResult.InternalError response.");
                }
            }
            catch (RemoteCallException ex)
            {
                // Only RemoteCallException is turned into Failed with its message. Other
                // exceptions propagate to the caller.
                logger.LogError(ex, "Unhandled exception in UpdateFromService");
                return new UpdateResult(UpdateResult.ResultState.Failed, ex.Message);
            }
            return new UpdateResult(UpdateResult.ResultState.Failed, "Ended in UpdateFromService");
        }

        internal void Activate(string activationCode, bool verify = true, bool invokeUpdate = true)
        {
            // The lock is held for the whole remote round trip and the follow-up UpdateFromService
            // call. Other threads that need the license fields wait until activation finishes.
            lock (this.licenseLock)
            {
                try
                {
                    var remote = Program.ServiceProvider.GetService<IRemoteCalls>();
                    String version = BrandingUtils.ShortVersion;

                    var activationResult = remote.ActivateLicenseFromApplication(LicensingManager.Guid, LicensingManager.HwGuid, activationCode, BrandingUtils.BrandName, version).Item1;

                    switch (activationResult)
                    {
                        case LicenseActivationResult.Success:
                            // When activation succeeds but the follow-up license fetch does not
                            // return Updated, nothing further happens and no message is shown.
                            if (this.UpdateFromService().Result == UpdateResult.ResultState.Updated)
                            {
                                LicenseLastRetrieval = DateTime.UtcNow;
                                this.DemoMode = false;
                                LastActivationKey = activationCode;
                                // ShowReactivateForm passes false here and calls
                                // VerifyCurrentLicense itself after its progress dialog closes.
                                if (verify)
                                {
                                    VerifyCurrentLicense();
                                }

                                Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                            () => {
                                                                // Captures the current ForcedOffline value, goes
                                                                // offline while the restrictions are reset, then
                                                                // restores that same value. The privacy tracking
                                                                // option is set in the same posted action.
                                                                bool wasOnline = this.accountManager.ForcedOffline;
                                                                FormLongOperation.InitOperation(Resources.UI.Forms.GoingOffline, () => this.accountManager.ForcedOffline = true);
                                                                this.licensingManager.ResetRestrictions();
                                                                FormLongOperation.InitOperation(Resources.UI.Forms.GoingOnline, () => this.accountManager.ForcedOffline = wasOnline);
                                                                Program.Settings.PrivacyTrackingOption = PrivacyTrackingOptions.EnableTracking;
                                                            });

                                if (invokeUpdate)
                                {
                                    // Queues a fresh update check so its payload can refresh the
                                    // license again.
                                    Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                                () => UpdateManager.Instance.CheckAsync(false, true));
                                }
                            }
                            break;
                        // Each failure code shows its own message. A result code not listed in
                        // this switch is ignored without feedback.
                        case LicenseActivationResult.InvalidActivationKey:
                            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                                () => MessageBox.Show(UIUtils.FindTopLevelForm(), Licensing_base.zaltaVikProvidedActivationKeyNotValid, BrandingUtils.BrandFullName));
                            break;
                        case LicenseActivationResult.InternalError:
                            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                                () => MessageBox.Show(UIUtils.FindTopLevelForm(), Licensing_base.zaltaVikLicensingServer, BrandingUtils.BrandFullName));
                            break;
                        case LicenseActivationResult.MissingRequiredFields:
                            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                                () => MessageBox.Show(UIUtils.FindTopLevelForm(), Licensing_base.zaltaVikMissingFields, BrandingUtils.BrandFullName));
                            break;

                        case LicenseActivationResult.MaxUsersReached:
                            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                                () => MessageBox.Show(UIUtils.FindTopLevelForm(), Licensing_base.zaltaVikLicenseHasReached, BrandingUtils.BrandFullName));
                            break;

                        case LicenseActivationResult.Banned:
                            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                                () => MessageBox.Show(UIUtils.FindTopLevelForm(), Licensing_base.zaltaVikLicenseBanned, BrandingUtils.BrandFullName));
                            break;
                    }
                }
                catch (RemoteCallException ex)
                {
                    logger.LogError(ex, "Unhandled exception in Activate");
                    Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                () => MessageBox.Show(UIUtils.FindTopLevelForm(), string.Format(Licensing_base.zaltaVikProblemHasOccurred, ex.Message), BrandingUtils.BrandFullName, MessageBoxButtons.OK, MessageBoxIcon.Warning));
                }
            }
        }

        internal void Deactivate(bool silent)
        {
            lock (this.licenseLock)
            {
                try
                {
                    var remote = Program.ServiceProvider.GetService<IRemoteCalls>();

                    // LastActivationKey is kept after deactivation, so a later LicenseRemoved
                    // result can still offer reactivation.
                    var deactivationResult = remote.DeactivateLicense(BrandingUtils.BrandName, LicensingManager.Guid, LicensingManager.HwGuid);

                    switch (deactivationResult)
                    {
                        case LicenseDeactivationResult.Success:
                        // Success and ActivationNotFound are handled the same way. StoreLicense
                        // clears the decoded and legacy copies, RemoveLicenseFromDb also clears
                        // the encrypted payload, and restrictions are reset.
                        case LicenseDeactivationResult.ActivationNotFound:
                            this.StoreLicense(null);
                            this.RemoveLicenseFromDb();
                            if (silent == false)
                            {
                                this.ShowNoLicenseForm();
                            }
                            this.licensingManager.ResetRestrictions();
                            break;
                        case LicenseDeactivationResult.InternalError:
                            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                            () => MessageBox.Show(UIUtils.FindTopLevelForm(), Licensing_base.zaltaVikLicensingServer1, BrandingUtils.BrandFullName));
                            break;
                        case LicenseDeactivationResult.MissingRequiredFields:
                            // Not caught by the RemoteCallException handler, so it propagates to
                            // the caller of Deactivate.
                            throw new InvalidOperationException("LicenseActivationResult.MissingRequiredFields");
                    }
                    return;
                }
                catch (RemoteCallException ex)
                {
                    logger.LogError(ex, "Unhandled exception in Deactivate");
                    Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                                () => MessageBox.Show(UIUtils.FindTopLevelForm(), string.Format(Licensing_base.zaltaVikProblemHasOccurred, ex.Message), BrandingUtils.BrandFullName, MessageBoxButtons.OK, MessageBoxIcon.Warning));
                }
            }
        }

        private void SetupDemoMode()
        {
            lock (this.licenseLock)
            {
                // The start time is set only when demo mode is not already running, so repeating
                // setup does not extend the 30 days. Stored and in-memory license and restrictions
                // are cleared, but subscriptions are kept.
                if (this.DemoMode == false)
                {
                    this.DemoModeStart = DateTime.UtcNow;
                }
                this.RemoveLicenseFromDb();
                this.license = null;
                this.restrictions = null;
            }
        }

        private void RefreshLicenseForm()
        {
            // Refreshes only the first open license form found. With none open, nothing happens.
            Action showForm = delegate ()
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is formLicense formLicense)
                    {
                        formLicense.RefreshLicense();
                        return;
                    }
                }
            };
            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, showForm);
        }

        private void ShowNoLicenseForm()
        {
            Action showForm = delegate ()
            {
                // Goes offline before showing the dialog. Only the get-license button acts
                // further, and the offline state remains either way.
                FormLongOperation.InitOperation(Resources.UI.Forms.GoingOffline, () => this.accountManager.ForcedOffline = true);
                var taskForm = new TaskDialog
                {
                    WindowTitle = Licensing_base.LicenseIsNotValid,
                    MainInstruction = Licensing_base.zaltaVikTaskDialogNoLicenseFoundDescriptionLine,
                    Content = string.Format(Licensing_base.zaltaVikTaskDialogNoLicenseMoreInformationWithBrandName, BrandingUtils.BrandFullName),
                    MainIcon = MessageBoxIcon.Error,
                    Buttons = new[]
                    {
                                new TaskDialogButton(TaskDialogResults.Ok,  Licensing_base.zaltaVikGetALicense),
                                new TaskDialogButton(TaskDialogResults.Cancel, Common.UI.Resources.TaskDialog.CloSe),
                            },
                };

                int result = taskForm.Show(UIUtils.FindTopLevelForm());

                if (result == TaskDialogResults.Ok)
                {
                    this.OpenGetLicenseLink();
                }
            };
            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, showForm);
        }

        private void ShowReactivateForm()
        {
            Action product = delegate ()
            {
                var taskForm = new TaskDialog
                {
                    WindowTitle = NullabilityExtensions.EnsureNotNull(Application.ProductName),
                    MainInstruction = string.Format(Licensing_base.zaltaVikDoesntHave, Application.ProductName),
                    Content = string.Format(Licensing_base.zaltaVikThisSituation, Application.ProductName),
                    Buttons = new[]
                    {
                                new TaskDialogButton(TaskDialogResults.Ok, Licensing_base.zaltaVikReactivate),
                                new TaskDialogButton(TaskDialogResults.Skip, Licensing_base.zaltaVikSkip),
                            },
                    MainIcon = MessageBoxIcon.Warning,
                };
                int reactivationAnswer;
                // When a modal form is active, the dialog is shown without an owner. Otherwise the
                // top-level form owns it.
                if (Form.ActiveForm != null && Form.ActiveForm.Modal == true)
                {
                    reactivationAnswer = taskForm.Show();
                }
                else
                {
                    reactivationAnswer = taskForm.Show(UIUtils.FindTopLevelForm());
                }

                if (reactivationAnswer == TaskDialogResults.Ok)
                {                    
                    // Runs Activate with the saved key inside a progress dialog. Verification is
                    // deferred until the dialog closes.
                    using (var form = new formProgress(string.Format(Licensing_base.zaltaVikLicense, Application.ProductName),
                        Licensing_base.zaltaVikActivateLicense,
                        (parent, bgWorker, args, cancellationToken) => this.Activate(LastActivationKey, verify: false, invokeUpdate: true),
                            showProgress: false,
                            subscribeProgressChanged: true,
                            showCloseButton: false))
                    {
                        form.ShowDialog(UIUtils.FindTopLevelForm());
                    }

                    // After a successful reactivation, the license form is opened unless one is
                    // already open. Skip, a failed activation or a failed verification all fall
                    // through to the no-license dialog.
                    if (this.License != null && this.VerifyCurrentLicense())
                    {
                        foreach (Form form in Application.OpenForms)
                        {
                            // There is a form with license form already (we are in a dialog)
                            if (form is formLicense)
                            {
                                return;
                            }
                        }

                        this.ShowLicenseForm();
                        return;
                    }
                }

                this.ShowNoLicenseForm();
            };
            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, product);
        }

        public void ShowLicenseForm()
        {
            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm,
                                        () =>
                                        {
                                            // The form is modal and is disposed when it closes,
                                            // because of the using declaration.
                                            using var form = new formLicense(this);
                                            form.ShowDialog(UIUtils.FindTopLevelForm());
                                        });
        }

        private void ShowVersionForm()
        {
            // Only the first call queues the dialog, even if that dialog later aborts.
            if (this.renewDialogShown)
            {
                return;
            }

            this.renewDialogShown = true;

            Action showForm = () =>
            {
                FormLongOperation.InitOperation(Resources.UI.Forms.GoingOffline, () => this.accountManager.ForcedOffline = true);
                var taskForm = new TaskDialog
                {
                    WindowTitle = Application.ProductName,
                    MainInstruction = Licensing_base.zaltaVikThisVersion,
                    Content = Licensing_base.zaltaVikInOrderToContinue,
                    Buttons = new[]
                    {
                                new TaskDialogButton(TaskDialogResults.Ok, Licensing_base.zaltaVikRenewLicense),
                                new TaskDialogButton(TaskDialogResults.Cancel, Licensing_base.zaltaVikWorkOffline)
                            },
                    MainIcon = MessageBoxIcon.Warning,
                };
                int result;

                if (Form.ActiveForm != null && Form.ActiveForm.Modal == true)
                {
                    // A disposed active modal form aborts without a dialog, leaving the client
                    // offline.
                    if (Form.ActiveForm.IsDisposed)
                    {
                        return;
                    }
                    result = taskForm.Show();
                }
                else
                {
                    // Uses the synchronous SafeInvoke so the button result is available before
                    // continuing.
                    result = Marshalling.SafeInvoke(Marshalling.InvokeForm,
                                                    () =>
                                                    {
                                                        return taskForm.Show(UIUtils.FindTopLevelForm());
                                                    });
                }

                // Renew opens the renewal page with the saved key and then shows a follow-up
                // message. The offline button does nothing further, so the client stays offline.
                if (result == TaskDialogResults.Ok)
                {
                    UIUtils.OpenUrl(string.Format(RenewUrl, LastActivationKey ?? ""));
                    Marshalling.SafeInvoke(Marshalling.InvokeForm,
                                           () => MessageBox.Show(UIUtils.FindTopLevelForm(), Licensing_base.zaltaVikOnceYouHaveRenewed, BrandingUtils.BrandFullName, MessageBoxButtons.OK));
                }
            };
            Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, showForm);
        }

        public IEnumerable<MailClient.Licensing.Restrictions.Restriction> Restrictions
        {
            get
            {
                lock (this.licenseLock)
                {
                    // A null field is replaced by an empty list and cached, so this getter never
                    // returns null.
                    if (this.restrictions == null)
                    {
                        this.restrictions = new List<Restrictions.Restriction>();
                    }
                    return this.restrictions;
                }
            }
        }

        public TRestrictionType GetRestriction<TRestrictionType>()
            where TRestrictionType : Restrictions.Restriction
        {
            // Without a license, requests for a FeatureRestriction or ChatRestriction receive
            // built-in defaults instead of a search. In demo mode License returns the Demo
            // license, so these defaults do not apply there.
            if (this.License == null && typeof(TRestrictionType) == typeof(Restrictions.FeatureRestriction))
            {
                return new Restrictions.FeatureRestriction
                {
                    AttachmentView = string.Empty,
                    MassMail = string.Empty,
                    Notes = string.Empty,
                    SendLater = string.Empty,
                    Snooze = string.Empty,
                    WatchForReply = string.Empty,
                    MailTracking = string.Empty,
                    UndoSend = string.Empty,
                    QuickNote = string.Empty,
                    ThreadView = string.Empty,
                    QuickActions = string.Empty,
                    AI = string.Empty,
                    ProfileManager = string.Empty,
                    SignatureLibrary = string.Empty,
                    QuickTextLibrary = string.Empty
                } as TRestrictionType;
            }
            if (this.License == null && typeof(TRestrictionType) == typeof(Restrictions.ChatRestriction))
            {
                // The ".*" pattern matches any host name.
                return new Restrictions.ChatRestriction { AllowedHostRegExp = ".*", Slack = string.Empty, MSTeams = string.Empty, RocketChat = string.Empty } as TRestrictionType;
            }
            // Returns the first restriction assignable to the requested type, including
            // subclasses. Null is returned when none matches.
            foreach (Restrictions.Restriction restriction in this.Restrictions)
            {
                TRestrictionType? typedRestriction = restriction as TRestrictionType;
                if (typedRestriction != null)
                {
                    return typedRestriction;
                }
            }
            return null;
        }

        public static string GetFeatureText(Restrictions.FeatureRestriction.RestrictedFeature feature)
        {
            // Maps a feature to its display text. Mass mail and Gmail reclassification take their
            // text from other resource sets, and an unlisted feature gives an empty string.
            switch (feature)
            {
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.AttachmentView:
                    return Licensing_base.zaltaVikRestrictedFeatureAttachmentsView;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.MassMail:
                    return Resources.UI.Forms.MassMail;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.Notes:
                    return Licensing_base.zaltaVikRestrictedFeatureNotes;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.SendLater:
                    return Licensing_base.zaltaVikRestrictedFeatureSendLater;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.Snooze:
                    return Licensing_base.zaltaVikRestrictedFeatureSnooze;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply:
                    return Licensing_base.zaltaVikRestrictedFeatureWatchForReply;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.UndoSend:
                    return Licensing_base.zaltaVikRestrictedFeatureUndoSend;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.QuickNote:
                    return Licensing_base.zaltaVikRestrictedFeatureQuickNote;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.ThreadView:
                    return Licensing_base.zaltaVikRestrictedFeatureThreadView;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.MailTracking:
                    return Licensing_base.zaltaVikRestrictedFeatureMailTracking;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.QuickActions:
                    return Licensing_base.zaltaVikRestrictedFeatureQuickActions;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.AI:
                    return Licensing_base.zaltaVikRestrictedFeatureAI;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.GmailReclassification:
                    return MailClient.Resources.Classification.GmailRecategorizationRestriction;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.ProfileManager:
                    return Licensing_base.zaltaVikRestrictedFeatureProfileManager;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.SignatureLibrary:
                    return Licensing_base.zaltaVikRestrictedFeatureSignatureLibrary;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.QuickTextLibrary:
                    return Licensing_base.zaltaVikRestrictedFeatureQuickTextLibrary;
            }
            return string.Empty;
        }

        public static ImageList GetCustomIconForRestrictedFeature(Restrictions.FeatureRestriction.RestrictedFeature feature)
        {
            // MassMail and SendLater deliberately yield null, meaning no custom icon. A feature
            // missing from this switch throws, unlike GetFeatureText, which falls back to empty.
            switch (feature)
            {
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.AttachmentView:
                    return MultiResImageResources.Attachment;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.MassMail:
                    return null;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.Notes:
                    return MultiResImageResources.Note;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.SendLater:
                    return null;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.Snooze:
                    return MultiResImageResources.Reminder;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply:
                    return MultiResImageResources.WatchOutline;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.UndoSend:
                    return MultiResImageResources.Undo;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.QuickNote:
                    return MultiResImageResources.Note;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.ThreadView:
                    return MultiResImageResources.ThreadView;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.MailTracking:
                    return MultiResImageResources.TrackingPixel;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.QuickActions:
                    return MultiResImageResources.QuickAction;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.AI:
                    return MultiResImageResources.AI;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.GmailReclassification:
                    return MultiResImageResources.CategoriesGoogle;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.ProfileManager:
                    return MultiResImageResources.DistributionList;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.SignatureLibrary:
                    return MultiResImageResources.Signature;
                case MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.QuickTextLibrary:
                    return MultiResImageResources.Quicktext;
            }
            throw new InvalidOperationException($"Uncovered feature {feature}");
        }

        public void ShowRestrictedFeatureMessage(IWin32Window owner, Restrictions.FeatureRestriction.RestrictedFeature feature)
        {
            // Shown directly on the calling thread, without marshalling.
            // GetCustomIconForRestrictedFeature runs while the dialog is built, so an uncovered
            // feature throws before anything is shown.
            var taskForm = new TaskDialog
            {
                WindowTitle = Licensing_base.zaltaVikTaskDialogFeatureRestrictedTitle,
                MainInstruction = string.Format(Licensing_base.zaltaVikTaskDialogFeatureRestrictedDescriptionLineWithFeature, GetFeatureText(feature)),
                Content = Licensing_base.zaltaVikTaskDialogFeatureRestrictedMoreInformation,
                MainIcon = MessageBoxIcon.Warning,
                CustomMainIconList = GetCustomIconForRestrictedFeature(feature),
                Buttons = new[]
                {
                        new TaskDialogButton(TaskDialogResults.Ok, Licensing_base.zaltaVikBuyProLicense),
                        new TaskDialogButton(TaskDialogResults.Cancel, MailClient.Common.UI.Resources.TaskDialog.CloSe)
                    },
            };

            // A null owner falls back to the top-level form. Only the buy button opens the upsell
            // page.
            int result = taskForm.Show(owner ?? UIUtils.FindTopLevelForm());
            if (result == TaskDialogResults.Ok)
            {
                UIUtils.OpenUrl(BrandingUtils.UpsellUrl);
            }
        }

        public void ShowAccountCountRestrictedMessage(IWin32Window owner, int accountCount)
        {
            var taskForm = new TaskDialog
            {
                WindowTitle = Licensing_base.zaltaVikTaskDialogFeatureRestrictedTitle,
                MainInstruction = Licensing_base.zaltaVikTaskDialogAccountCountRestrictionDescriptionLine,
                Content = string.Format(Licensing_base.zaltaVikTaskDialogAddAccountCountRestrictionMoreInformationWithBrandNameAndCount, BrandingUtils.BrandFullName, accountCount),
                MainIcon = MessageBoxIcon.Warning,
                Buttons = new[]
                    {
                            new TaskDialogButton(TaskDialogResults.Ok, Licensing_base.zaltaVikBuyProLicense),
                            new TaskDialogButton(TaskDialogResults.Cancel, Resources.UI.Forms.Close)
                        },
            };

            // A null owner falls back to the top-level form. accountCount is only inserted into
            // the message, and only the buy button opens the upsell page.
            int result = taskForm.Show(owner ?? UIUtils.FindTopLevelForm());
            if (result == TaskDialogResults.Ok)
            {
                UIUtils.OpenUrl(BrandingUtils.UpsellUrl);
            }
        }

        public void RequestTrial()
        {
            // Does nothing unless the trial request flag is set in settings.
            if (!Program.Settings.RequestV9Trial)
            {
                return;
            }

            // Uses Program.AccountManager rather than the injected controller. When offline, it
            // subscribes once and waits for the next online transition.
            if(Program.AccountManager.IsOnline)
            {
                ExecuteRequestTrial();
            }
            else
            {
                Program.AccountManager.OnlineChanged += AccountManager_OnlineChanged_TrialRequest;
            }
        }

        public virtual void OpenGetLicenseLink()
        {
            // Appends the branding query string to the get-license page address. The method is
            // virtual, so subclasses can change the target.
            var queryString = BrandingUtils.GetFreeLicenseQueryString();
            UIUtils.OpenUrl($"https://www.zaltavik.com/getlicense{queryString}");
        }

        private void AccountManager_OnlineChanged_TrialRequest(object sender, OnlineStatusEventArgs e)
        {
            // Offline transitions are ignored. The handler detaches before running, so the trial
            // request is attempted at most once per subscription.
            if (!e.Online)
                return;

            Program.AccountManager.OnlineChanged -= AccountManager_OnlineChanged_TrialRequest;
            ExecuteRequestTrial();
        }

        private void ExecuteRequestTrial()
        {
            // Reads the field directly rather than the License getter, so no Demo license is
            // created here. With no license it returns and keeps the request flag, leaving the
            // request for a later RequestTrial call.
            if (this.license == null)
            {
                return;
            }

            // Only Free licenses request a trial. Any other type drops the request flag.
            if (this.license.Type != LicenseType.Free)
            {
                Program.Settings.DeleteValue(RequestTrialSettingsKey);
                return;
            }

            // Runs on a thread-pool thread, so the remote call and UpdateLicense do not block the
            // caller.
            Task.Run(() =>
            {
                var remote = Program.ServiceProvider.GetService<IRemoteCalls>();

                try
                {
                    var isTrial = remote.ActivateFreeTrial(BrandingUtils.BrandName, LicensingManager.Guid, LicensingManager.HwGuid, BrandingUtils.ShortVersion);
                    if (isTrial)
                    {
                        // The success time is recorded in ticks. Any pending update check is
                        // awaited before a new one starts, and then UpdateLicense(true) forces a
                        // fallback to the licensing service if the update manager path fails.
                        Program.Settings.RequestV9TrialSuccess = DateTime.UtcNow.Ticks;
                        Program.Settings.ForceSave();

                        if (UpdateManager.Instance.UpdateCheckPending)
                        {
                            UpdateManager.Instance.UpdateFinishedEvent.WaitOne();
                        }

                        UpdateManager.Instance.CheckAsync(false, true);

                        this.UpdateLicense(true);
                    }

                    // Try only once
                    Program.Settings.DeleteValue(RequestTrialSettingsKey);
                    Program.Settings.ForceSave();
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Unhandled exception in ExecuteRequestTrial");
                }
            });
        }

        public static void ShowAIFeatureRestrictedDialog(IWin32Window owner)
        {
            var taskForm = new TaskDialog
            {
                WindowTitle = Licensing_base.zaltaVikAIFeatureRestrictedTitle,
                Content = Licensing_base.zaltaVikAIFeatureRestrictedDescription,
                MainIcon = MessageBoxIcon.Warning,
                Buttons = new[]
                {
                    new TaskDialogButton(TaskDialogResults.Cancel, Resources.UI.Forms.Close)
                },
            };

            // Shows the message with a single close button and ignores the result. A null owner
            // falls back to the top-level form.
            taskForm.Show(owner ?? UIUtils.FindTopLevelForm());
        }

        public static List<(string HeaderName, string HeaderValue)> GetActivatedLicenseAdditionalParameters()
        {
            const int HeaderCount = 3;
            // The list is sized to three entries with SetCount and filled through a span in a
            // fixed order: hwguid, appguid, key. The key entry is null when nothing was activated.
            // The GUIDs come from Program.InteractionController, not LicensingManager.
            var parameters = new List<(string HeaderName, string HeaderValue)>(HeaderCount);
            CollectionsMarshal.SetCount(parameters, HeaderCount);
            var span = CollectionsMarshal.AsSpan(parameters);

            var currentIndex = 0;
            span[currentIndex] = ("hwguid", Program.InteractionController.HwGuid);
            ++currentIndex;
            span[currentIndex] = ("appguid", Program.InteractionController.ApplicationGUID);
            ++currentIndex;
            span[currentIndex] = ("key", LastActivationKey);

            return parameters;
        }
        public void ShowAIError(IWin32Window owner, AIException exception)
        {
            TaskDialogButton[] buttons;
            string content;
            string title;
            // Each supported error gets its own result code on the buy button: Ok, Yes or Retry.
            // The switch below can then route to the right purchase page. Any other error throws
            // before a dialog is created.
            switch (exception.AIError)
            {
                case AIError.TrialOutOfCredits:
                    title = Licensing_base.zaltaVikTaskDialogAIRestrictedTrialOutOfTokensTitle;
                    content = Licensing_base.zaltaVikTaskDialogAIRestrictedTrialOutOfTokensDescription;

                    buttons = new[] {
                        new TaskDialogButton(TaskDialogResults.Ok, Licensing_base.zaltaVikTaskDialogAIButtonBuyLicense),
                        new TaskDialogButton(TaskDialogResults.Cancel, Licensing_base.zaltaVikTaskDialogAIButtonContinueTrial),
                    };
                    break;
                case AIError.SubscriptionOutOfCredits:
                    title = Licensing_base.zaltaVikTaskDialogAIRestrictedOutOfTokensTitle;
                    // A null CreditRefreshDate formats as an empty placeholder.
                    content = string.Format(Licensing_base.zaltaVikTaskDialogAIRestrictedOutOfTokensDescription, exception.CreditRefreshDate?.ToShortDateString());

                    buttons = new[] {
                        new TaskDialogButton(TaskDialogResults.Yes, Licensing_base.zaltaVikTaskDialogAIButtonBuyExtraCredits),
                        new TaskDialogButton(TaskDialogResults.No, Licensing_base.zaltaVikTaskDialogAIButtonBuyAICancel),
                    };
                    break;
                case AIError.SubscriptionMissing:
                    title = Licensing_base.zaltaVikTaskDialogAIRestrictedMissingAddonTitle;
                    content = Licensing_base.zaltaVikTaskDialogAIRestrictedMissingAddonDescription;

                    buttons = new[] {
                        new TaskDialogButton(TaskDialogResults.Retry, Licensing_base.zaltaVikTaskDialogAIButtonBuyAIAddOn),
                        new TaskDialogButton(TaskDialogResults.No, Licensing_base.zaltaVikTaskDialogAIButtonBuyAICancel),
                    };
                    break;
                default:
                    throw new NotImplementedException();
            }

            var taskForm = new TaskDialog
            {
                WindowTitle = title,
                MainInstruction = title,
                Content = content,
                MainIcon = MessageBoxIcon.Warning,
                Buttons = buttons
            };

            try
            {
                // The trial purchase link adds only the standard query. The extra-credits and
                // add-on links also carry the activation parameters. Cancel-style results return
                // without action.
                var result = taskForm.Show(owner ?? UIUtils.FindTopLevelForm());
                switch (result)
                {
                    case TaskDialogResults.Ok:
                        UIUtils.OpenUrl(MailClient.UI.UIUtils.AddStandardUrlQuery(BrandingUtils.BuyAiAddonForTrialUrl));
                        break;
                    case TaskDialogResults.Yes:
                        UIUtils.OpenUrl(MailClient.UI.UIUtils.AddStandardUrlQuery(BrandingUtils.BuyExtraAICreditsUrl, GetActivatedLicenseAdditionalParameters()));
                        break;
                    case TaskDialogResults.Retry:
                        UIUtils.OpenUrl(MailClient.UI.UIUtils.AddStandardUrlQuery(BrandingUtils.BuyAIAddonUrl, GetActivatedLicenseAdditionalParameters()));
                        break;
                    default:
                        return;
                }
            }
            catch
            {
            }
        }
    }
}
