/*
 * Reports whether classification and reclassification are available. It combines the branding
 * feature flag with the licensing manager's classification restriction, and a null restriction
 * disables nothing. The constructor caches the starting Enabled value and subscribes to the
 * licensing reset event. Each reset recomputes Enabled and raises EnabledChanged only when the
 * value differs from the cached one.
 */
using System;
using MailClient.Licensing;
using MailClient.Accounts;

namespace MailClient
{
    internal sealed class MailClassificationFeature
    {
        private readonly LicensingManager licensingManager;

        private bool lastEnabledValue;

        public bool Enabled => BrandingUtils.Features.HasFlag(ApplicationFeatures.Classification) && (licensingManager.GetClassificationRestriction()?.ClassificationDisabled != true);
        public bool ReclassificationEnabled => Enabled && licensingManager.GetClassificationRestriction()?.ReclassificationDisabled != true;

        public bool ReclassificationEnabledForAccount(IAccount account, bool allowNull = false)
        {
            if (!Enabled || licensingManager.GetClassificationRestriction()?.ReclassificationDisabled == true)
            {
                return false;
            }

            if (account == null)
            {
                // Once the feature checks pass, a null account yields allowNull, so (null) gives
                // false and (null, true) gives true.
                return allowNull;
            }

            return true;
        }

        public MailClassificationFeature(LicensingManager licensingManager)
        {
            this.licensingManager = licensingManager;

            lastEnabledValue = Enabled;
            licensingManager.Reset += LicensingManager_Reset;
        }

        private void LicensingManager_Reset(object sender, EventArgs e)
        {
            bool currentEnabled = Enabled;
            if (currentEnabled != lastEnabledValue)
            {
                lastEnabledValue = currentEnabled;

                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EnabledChanged;
    }
}
