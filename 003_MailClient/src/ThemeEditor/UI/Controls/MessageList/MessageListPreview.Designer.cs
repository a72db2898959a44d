using System.Drawing;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI.Themes;
using MailClient.Settings;
using MailClient.UI;
using MailClient.UI.Mail.Classification;
using MailClient.UI.Controls.Mail;

namespace MailClient.ThemeEditor.UI.Controls.MessageList
{
    public class MessageListPreview : UserControl
	{


		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageListPreview));
			this.controlToolStrip_Classification = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip();
			this.stripButton_Classification_All = new MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Primary = new MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Promotions = new MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Social = new MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Updates = new MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton();
			this.stripButton_Classification_Forums = new MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton();
			this.controlConversations = new MailClient.UI.Controls.Mail.controlConversations();
			this.controlToolStrip_Classification.SuspendLayout();
			this.SuspendLayout();
			// 
			// controlToolStrip_Classification
			// 
			resources.ApplyResources(this.controlToolStrip_Classification, "controlToolStrip_Classification");
			this.controlToolStrip_Classification.Controls.Add(this.stripButton_Classification_All);
			this.controlToolStrip_Classification.Controls.Add(this.stripButton_Classification_Primary);
			this.controlToolStrip_Classification.Controls.Add(this.stripButton_Classification_Promotions);
			this.controlToolStrip_Classification.Controls.Add(this.stripButton_Classification_Social);
			this.controlToolStrip_Classification.Controls.Add(this.stripButton_Classification_Updates);
			this.controlToolStrip_Classification.Controls.Add(this.stripButton_Classification_Forums);
			this.controlToolStrip_Classification.Items.Add(this.stripButton_Classification_All);
			this.controlToolStrip_Classification.Items.Add(this.stripButton_Classification_Primary);
			this.controlToolStrip_Classification.Items.Add(this.stripButton_Classification_Promotions);
			this.controlToolStrip_Classification.Items.Add(this.stripButton_Classification_Social);
			this.controlToolStrip_Classification.Items.Add(this.stripButton_Classification_Updates);
			this.controlToolStrip_Classification.Items.Add(this.stripButton_Classification_Forums);
			this.controlToolStrip_Classification.ItemsMargin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.controlToolStrip_Classification.ItemsPadding = new System.Windows.Forms.Padding(10, 9, 10, 9);
			this.controlToolStrip_Classification.Name = "controlToolStrip_Classification";
			this.controlToolStrip_Classification.Paint += new System.Windows.Forms.PaintEventHandler(this.controlToolStrip_Classification_Paint);
			// 
			// stripButton_Classification_All
			// 
			this.stripButton_Classification_All.AllowRoundedCorners = false;
			this.stripButton_Classification_All.FocusRingPadding = new System.Windows.Forms.Padding(0, 0, 0, 8);
			resources.ApplyResources(this.stripButton_Classification_All, "stripButton_Classification_All");
			this.stripButton_Classification_All.Name = "stripButton_Classification_All";
			this.stripButton_Classification_All.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextAndIcon;
			this.stripButton_Classification_All.PreviewMode = true;
			this.stripButton_Classification_All.Visibility = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.ByFocus;
			// 
			// stripButton_Classification_Primary
			// 
			this.stripButton_Classification_Primary.AllowRoundedCorners = false;
			this.stripButton_Classification_Primary.FocusRingPadding = new System.Windows.Forms.Padding(0, 0, 0, 8);
			resources.ApplyResources(this.stripButton_Classification_Primary, "stripButton_Classification_Primary");
			this.stripButton_Classification_Primary.Name = "stripButton_Classification_Primary";
			this.stripButton_Classification_Primary.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextAndIcon;
			this.stripButton_Classification_Primary.PreviewMode = true;
			// 
			// stripButton_Classification_Promotions
			// 
			this.stripButton_Classification_Promotions.AllowRoundedCorners = false;
			this.stripButton_Classification_Promotions.FocusRingPadding = new System.Windows.Forms.Padding(0, 0, 0, 8);
			resources.ApplyResources(this.stripButton_Classification_Promotions, "stripButton_Classification_Promotions");
			this.stripButton_Classification_Promotions.Name = "stripButton_Classification_Promotions";
			this.stripButton_Classification_Promotions.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextAndIcon;
			this.stripButton_Classification_Promotions.PreviewMode = true;
			this.stripButton_Classification_Promotions.Visibility = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.ByFocus;
			// 
			// stripButton_Classification_Social
			// 
			this.stripButton_Classification_Social.AllowRoundedCorners = false;
			this.stripButton_Classification_Social.FocusRingPadding = new System.Windows.Forms.Padding(0, 0, 0, 8);
			resources.ApplyResources(this.stripButton_Classification_Social, "stripButton_Classification_Social");
			this.stripButton_Classification_Social.Name = "stripButton_Classification_Social";
			this.stripButton_Classification_Social.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextAndIcon;
			this.stripButton_Classification_Social.PreviewMode = true;
			// 
			// stripButton_Classification_Updates
			// 
			this.stripButton_Classification_Updates.AllowRoundedCorners = false;
			this.stripButton_Classification_Updates.FocusRingPadding = new System.Windows.Forms.Padding(0, 0, 0, 8);
			resources.ApplyResources(this.stripButton_Classification_Updates, "stripButton_Classification_Updates");
			this.stripButton_Classification_Updates.Name = "stripButton_Classification_Updates";
			this.stripButton_Classification_Updates.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextAndIcon;
			this.stripButton_Classification_Updates.PreviewMode = true;
			// 
			// stripButton_Classification_Forums
			// 
			this.stripButton_Classification_Forums.AllowRoundedCorners = false;
			this.stripButton_Classification_Forums.FocusRingPadding = new System.Windows.Forms.Padding(0, 0, 0, 8);
			resources.ApplyResources(this.stripButton_Classification_Forums, "stripButton_Classification_Forums");
			this.stripButton_Classification_Forums.Name = "stripButton_Classification_Forums";
			this.stripButton_Classification_Forums.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.TextAndIcon;
			this.stripButton_Classification_Forums.PreviewMode = true;
			this.stripButton_Classification_Forums.Visibility = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.ByFocus;
			// 
			// controlConversations
			// 
			this.controlConversations.AllowDrop = true;
			this.controlConversations.AllowFlagUndo = false;
			this.controlConversations.AutomaticallyResizeColumnsToFit = true;
			this.controlConversations.BoundMessageDetail = null;
			resources.ApplyResources(this.controlConversations, "controlConversations");
			this.controlConversations.Editable = true;
			this.controlConversations.FirstColumn = null;
			this.controlConversations.FullRowSelect = true;
			this.controlConversations.GridRowHeight = 32;
			this.controlConversations.GridStyle = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.GridStyleFormat.ClassicWithLines;
			this.controlConversations.HighLightedFontStyle = MailClient.Common.UI.FontStyleEx.Bold;
			this.controlConversations.HighlightQuery = null;
			this.controlConversations.Name = "controlConversations";
			this.controlConversations.ShowInAutomationControlView = false;
			// 
			// MessageListPreview
			// 
			this.Controls.Add(this.controlConversations);
			this.Controls.Add(this.controlToolStrip_Classification);
			this.Name = "MessageListPreview";
			resources.ApplyResources(this, "$this");
			this.controlToolStrip_Classification.ResumeLayout(false);
			this.controlToolStrip_Classification.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Code Events

		public MessageListPreview()
		{
			this.InitializeComponent();

			if (!UIUtils.DesignMode)
			{
				var menu = new ContextMenuStripEx();
				menu.Items.Add(string.Empty);
				this.controlToolStrip_Classification.ContextMenuStrip = menu;
				menu.Opening += this.ControlToolStrip_Classification_Menu_Opening;
			}
        }

		private void ControlToolStrip_Classification_Menu_Opening(object sender, CancelEventArgs e)
		{
			if (sender is not ContextMenuStripEx menu)
			{
				e.Cancel = true;
				return;
			}

			menu.Items.Clear();

			var itemPrimaryInbox = new ToolStripMenuItemEx("Style");

			var itemTopLine = new ToolStripMenuItemEx("Badge", null, (s, g) => MailClient.Program.Settings.MailClassificationTabsCountStyleOptions = MailClassificationTabsCountStyleOptions.Badge);
			var itemParenthesis = new ToolStripMenuItemEx("Parenthesis", null, (s, h) => MailClient.Program.Settings.MailClassificationTabsCountStyleOptions = MailClassificationTabsCountStyleOptions.Parenthesis) { Checked = MailClient.Program.Settings.MailClassificationTabsCountStyleOptions == MailClassificationTabsCountStyleOptions.Parenthesis };
			var itemDot = new ToolStripMenuItemEx("Dot", null, (s, i) => MailClient.Program.Settings.MailClassificationTabsCountStyleOptions = MailClassificationTabsCountStyleOptions.Dot) { Checked = MailClient.Program.Settings.MailClassificationTabsCountStyleOptions == MailClassificationTabsCountStyleOptions.Dot };

			itemTopLine.Checked = !itemParenthesis.Checked && !itemDot.Checked;

			itemPrimaryInbox.DropDownItems.Add(itemTopLine);
			itemPrimaryInbox.DropDownItems.Add(itemParenthesis);
			itemPrimaryInbox.DropDownItems.Add(itemDot);

			menu.Items.Add(itemPrimaryInbox);

		}
		private void controlToolStrip_Classification_Paint(object sender, PaintEventArgs e)
		{
			using (Pen linePen = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine))
				e.Graphics.DrawLine(linePen, 0, this.controlToolStrip_Classification.Height - 1, this.controlToolStrip_Classification.Width, this.controlToolStrip_Classification.Height - 1);
		}
        #endregion

        public MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip controlToolStrip_Classification;
        public MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton stripButton_Classification_All;
        public MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton stripButton_Classification_Primary;
        public MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton stripButton_Classification_Promotions;
        public MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton stripButton_Classification_Social;
        public MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton stripButton_Classification_Updates;
        public MailClient.UI.Mail.Classification.ControlToolStripUnderlinedClassificationButton stripButton_Classification_Forums;
        public MailClient.UI.Controls.Mail.controlConversations controlConversations;

    }
}
