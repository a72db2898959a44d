/*
 * Previews the conversation list with its classification tab strip. Visualize points the list at
 * the folder from ConversationsProvider and removes the context menus. It makes the list read-only
 * with shortcuts off, then fills the all, primary, promotions, social, updates and forums tabs
 * with keys, titles, tooltips and sample counts. ApplyTheme themes the tab strip and the grid with
 * the main-form setter and sets the background from MainFormBackgroundStart. It then reapplies the
 * common grid styles and clears the mail icon cache.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Mail.Classification;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.ThemeEditor.UI.Controls.MessageList;
using MailClient.UI;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Classification;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class MessageListVisualizer : GenericControlVisualizer<MessageListPreview>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );

			this.control.Size = ScaleUtils.Scale( parent, new Size( 300, 350 ) );
			this.control.controlConversations.Folder = ConversationsProvider.GetMailFolder();

			// Context menus are removed from the panel, the list, and both its group and column
			// headers, so right-clicking anywhere in the preview opens none.
			this.control.ContextMenuStrip = null;
			this.control.controlConversations.ContextMenuStrip = null;
			this.control.controlConversations.GroupHeaderContextMenuStrip = null;
			this.control.controlConversations.ColumnHeaderContextMenuStrip = null;
			this.control.controlConversations.ReadOnly = true;
			this.control.controlConversations.HandleShortcuts = false;

			// Each tab gets its key string, and the same key is passed to GetTabName for its
			// title.
			this.control.stripButton_Classification_All.ClassificationTab = "all";
			this.control.stripButton_Classification_All.Title = MailClient.UI.Mail.Classification.CommonOperations.GetTabName( "all" );
			
			this.control.stripButton_Classification_Primary.ClassificationTab = "primary";
			this.control.stripButton_Classification_Primary.Title = MailClient.UI.Mail.Classification.CommonOperations.GetTabName( "primary" );
			// Sample counts: Primary shows one recent item and Social two unread, so the preview
			// has non-zero numbers to draw.
			this.control.stripButton_Classification_Primary.Recent = 1;

			this.control.stripButton_Classification_Promotions.ClassificationTab = "promotions";
			// Promotions gets a tooltip but no title, unlike the other tabs.
			this.control.stripButton_Classification_Promotions.ToolTipText = MailClassification.Promotions.GetDescription();

			this.control.stripButton_Classification_Social.ClassificationTab = "social";
			this.control.stripButton_Classification_Social.Title = MailClient.UI.Mail.Classification.CommonOperations.GetTabName( "social" );
			this.control.stripButton_Classification_Social.Unread = 2;
			this.control.stripButton_Classification_Social.ToolTipText = MailClassification.Social.GetDescription();

			this.control.stripButton_Classification_Updates.ClassificationTab = "updates";
			this.control.stripButton_Classification_Updates.Title = MailClient.UI.Mail.Classification.CommonOperations.GetTabName( "updates" );
			this.control.stripButton_Classification_Updates.ToolTipText = MailClassification.Updates.GetDescription();

			this.control.stripButton_Classification_Forums.ClassificationTab = "forums";
			this.control.stripButton_Classification_Forums.Title = MailClient.UI.Mail.Classification.CommonOperations.GetTabName( "forums" );
			this.control.stripButton_Classification_Forums.ToolTipText = MailClassification.Forums.GetDescription();
		}

		public override void ApplyTheme( SerializableColorTheme theme )
		{
			ThemeSetter.SetThemeForControlOnMainForm( this.control.controlToolStrip_Classification, theme );

			// Background is set between the two theme setter calls, using the start colour of the
			// main form background.
			this.control.BackColor = theme.MainFormBackgroundStart;
			ThemeSetter.SetThemeForControlOnMainForm( this.control.controlConversations.DataGrid, theme );

			// Common grid styles are applied after the theme setter has run on the grid.
			UIUtils.SetCommonDataGridStyles( this.control.controlConversations.DataGrid );
			// The icon cache is cleared after every theme application, so each new set of colours
			// starts from an empty cache.
			MailClient.UI.Mail.CommonOperations.ClearIconCache();
		}
	}
}
