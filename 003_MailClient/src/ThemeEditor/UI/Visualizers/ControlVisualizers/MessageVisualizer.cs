/*
 * Previews the mail detail view read-only, at a scaled 550 x 500 and with no browser context menu,
 * showing the first conversation in the local Inbox folder.
 */
using System.Linq;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class MessageVisualizer : GenericControlVisualizer<ControlMailDetail>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );

			this.control.WebBrowser.ContextMenuStrip = null;
			this.control.ReadOnly = true;
			this.control.Size = ScaleUtils.Scale( parent, new System.Drawing.Size( 550, 500 ) );

			// When LocalFolders is null, the ?. makes the whole chain null, as does an empty
			// inbox, so Refresh can receive null.
			var conversation = MailClient.Program.AccountManager.LocalFolders?.GetSpecialFolderWithFallback(SpecialFolderType.Inbox)
				.ConversationItems.FirstOrDefault();

			this.control.Refresh( conversation );
		}
	}
}
