using MailClient.Attachments;

namespace MailClient.UI.Controls.DetailControls
{
	/// <summary>
	/// Class for showing the PDF attachment as a sidebar
	/// </summary>
	public class ControlSidebarPdfAttachmentDetail : ControlBalloonPdfAttachmentDetail
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlSidebarPdfAttachmentDetail"/> class.
		/// </summary>
		public ControlSidebarPdfAttachmentDetail() : base()
		{
			// The sidebar variant differs from the balloon base only by showing the header; the
			// rest of the PDF preview behaviour is inherited.
			showHeader = true;
		}
	}
}
