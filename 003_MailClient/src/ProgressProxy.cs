/*
 * Accumulates weighted progress units during an import and forwards the running total and a fixed
 * total to an optional IImportProgress. Each Report method adds a fixed weight: 100 for an
 * account, 10 for settings, 3 for templates and certificates, and smaller weights for the other
 * items. The caller must size totalProgress from the same weights.
 */
using MailClient.Import;

namespace MailClient
{
    internal class ProgressProxy
    {
        private readonly IImportProgress baseProgress;

        public int TotalProgress { get; }
        /// <summary>
        /// Nothing caps this value, so it can exceed TotalProgress if the total was undercounted.
        /// </summary>
        public int Completed { get; private set; }

        public object DialogOwner => baseProgress?.DialogOwner;

        public ProgressProxy(IImportProgress baseProgress, int totalProgress)
        {
            this.baseProgress = baseProgress;
            TotalProgress = totalProgress;
        }

        /// <summary>
        /// With a total of 115, an account followed by settings reports (100, 115) and then (110,
        /// 115); a null base progress only accumulates.
        /// </summary>
        private void ReportProgress(int newProgress)
        {
            Completed += newProgress;
            baseProgress?.Report(Completed, TotalProgress);
        }

        public void ReportAccountCompleted()
        {
            ReportProgress(100);
        }

        public void ReportCategoryCompleted()
        {
            ReportProgress(1);
        }

        public void ReportCertificateCompleted()
        {
            ReportProgress(3);
        }

        public void ReportInternetCalendarCompleted()
        {
            ReportProgress(2);
        }

        public void ReportQuickTextCompleted()
        {
            ReportProgress(2);
        }

        public void ReportRuleCompleted()
        {
            ReportProgress(1);
        }

        public void ReportQuickActionCompleted()
        {
            ReportProgress(2);
        }

        public void ReportSettingsCompleted()
        {
            ReportProgress(10);
        }

        public void ReportSignatureCompleted()
        {
            ReportProgress(2);
        }

        public void ReportTemplateCompleted()
        {
            ReportProgress(3);
        }
    }
}
