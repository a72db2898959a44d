/*
 * Carries the outcome of an avatar lookup: an image if one is available, and whether a download is
 * still running.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MailClient.Avatar
{
    public class LookupResult
    {
        public Image Image { get; set; }
        public bool DownloadInProgress { get; set; }

        public static readonly LookupResult Empty = new LookupResult
        {
            Image = null,
            DownloadInProgress = false
        };
    }
}
