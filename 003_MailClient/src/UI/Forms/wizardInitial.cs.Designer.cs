using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Properties;
using MailClient.UI.Controls;
using MailClient.UI.Wizard;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
	public partial class wizardInitial
	{
		void InitializeComponentPart4()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(wizardInitial));

			((System.Windows.Forms.TableLayoutPanel)(this.tableLayout_AI)).SetRowSpan(this.pictureBox_Ai, 3);
			this.pictureBox_Ai.TabStop = false;

			resources.ApplyResources(this.wizardPage_WhatsNew, "wizardPage_WhatsNew");
			this.wizardPage_WhatsNew.CaptionMargin = new Padding(18, 7, 12, 15);
			this.wizardPage_WhatsNew.ContentControl = this.tableLayoutPanel_WhatsNew;
			this.wizardPage_WhatsNew.Controls.Add(this.tableLayoutPanel_WhatsNew);
			this.wizardPage_WhatsNew.IsFinishPage = true;
			this.wizardPage_WhatsNew.Name = "wizardPage_WhatsNew";
			this.wizardPage_WhatsNew.ShowFromNext += WizardPage_WhatsNew_ShowFromNext;

			resources.ApplyResources(this.tableLayoutPanel_WhatsNew, "tableLayoutPanel_WhatsNew");
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.label_WhatsNew_Description, 0, 0);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.linkLabel_WhatsNew, 0, 1);

			this.tableLayoutPanel_WhatsNew.Controls.Add(this.pictureBox_ChatSupport, 1, 2);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.flowLayout_ChatSupport, 2, 2);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.pictureBox_QuickActions, 4, 2);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.flowLayout_QuickActions, 5, 2);

			this.tableLayoutPanel_WhatsNew.Controls.Add(this.pictureBox_Mentions, 1, 3);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.flowLayout_Mentions, 2, 3);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.pictureBox_ConversationsSync, 4, 3);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.flowLayout_ConversationsSync, 5, 3);

			this.tableLayoutPanel_WhatsNew.Controls.Add(this.pictureBox_FolderColors, 1, 4);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.flowLayout_FolderColors, 2, 4);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.pictureBox_PdfPreview, 1, 5);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.flowLayoutPanel_PdfPreview, 2, 5);

			this.tableLayoutPanel_WhatsNew.Controls.Add(this.pictureBox_FolderFilter, 4, 4);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.flowLayout_FolderFilter, 5, 4);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.pictureBox_TableEditing, 4, 5);
			this.tableLayoutPanel_WhatsNew.Controls.Add(this.flowLayout_TableEditing, 5, 5);
			this.tableLayoutPanel_WhatsNew.Name = "tableLayoutPanel_WhatsNew";

			resources.ApplyResources(this.label_WhatsNew_Description, "label_WhatsNew_Description");
			this.tableLayoutPanel_WhatsNew.SetColumnSpan(this.label_WhatsNew_Description, 7);
			this.label_WhatsNew_Description.Name = "label_WhatsNew_Description";

			resources.ApplyResources(this.linkLabel_WhatsNew, "linkLabel_WhatsNew");
			this.tableLayoutPanel_WhatsNew.SetColumnSpan(this.linkLabel_WhatsNew, 6);
			this.linkLabel_WhatsNew.Name = "linkLabel_WhatsNew";
			this.linkLabel_WhatsNew.TabStop = true;
			this.linkLabel_WhatsNew.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_WhatsNew_LinkClicked);

			this.pictureBox_ChatSupport.Image = MailClient.Properties.Resources.Wizard_MultiChat;
			resources.ApplyResources(this.pictureBox_ChatSupport, "pictureBox_ChatSupport");
			this.pictureBox_ChatSupport.Name = "pictureBox_ChatSupport";
			this.pictureBox_ChatSupport.TabStop = false;

			resources.ApplyResources(this.flowLayout_ChatSupport, "flowLayout_ChatSupport");
			this.flowLayout_ChatSupport.Controls.Add(this.label_ChatSupport);
			this.flowLayout_ChatSupport.Controls.Add(this.label_ChatSupportDetail);
			this.flowLayout_ChatSupport.Name = "flowLayout_ChatSupport";

			resources.ApplyResources(this.label_ChatSupport, "label_ChatSupport");
			this.label_ChatSupport.Name = "label_ChatSupport";
			this.label_ChatSupport.Tag = "Caption";

			resources.ApplyResources(this.label_ChatSupportDetail, "label_ChatSupportDetail");
			this.flowLayout_ChatSupport.SetFlowBreak(this.label_ChatSupportDetail, true);
			this.label_ChatSupportDetail.Name = "label_ChatSupportDetail";
			this.label_ChatSupportDetail.Tag = "Detail";

			this.pictureBox_QuickActions.Image = MailClient.Properties.Resources.Wizard_QuickActions;
			resources.ApplyResources(this.pictureBox_QuickActions, "pictureBox_QuickActions");
			this.pictureBox_QuickActions.Name = "pictureBox_QuickActions";
			this.pictureBox_QuickActions.TabStop = false;

			resources.ApplyResources(this.flowLayout_QuickActions, "flowLayout_QuickActions");
			this.flowLayout_QuickActions.Controls.Add(this.label_QuickActions);
			this.flowLayout_QuickActions.Controls.Add(this.label_QuickActionsDetail);
			this.flowLayout_QuickActions.Name = "flowLayout_QuickActions";

			resources.ApplyResources(this.label_QuickActions, "label_QuickActions");
			this.label_QuickActions.Name = "label_QuickActions";
			this.label_QuickActions.Tag = "Caption";

			resources.ApplyResources(this.label_QuickActionsDetail, "label_QuickActionsDetail");
			this.flowLayout_QuickActions.SetFlowBreak(this.label_QuickActionsDetail, true);
			this.label_QuickActionsDetail.Name = "label_QuickActionsDetail";
			this.label_QuickActionsDetail.Tag = "Detail";

			this.pictureBox_Mentions.Image = MailClient.Properties.Resources.Wizard_Mentions;
			resources.ApplyResources(this.pictureBox_Mentions, "pictureBox_Mentions");
			this.pictureBox_Mentions.Name = "pictureBox_Mentions";
			this.pictureBox_Mentions.TabStop = false;

			resources.ApplyResources(this.flowLayout_Mentions, "flowLayout_Mentions");
			this.flowLayout_Mentions.Controls.Add(this.label_Mentions);
			this.flowLayout_Mentions.Controls.Add(this.label_MentionsDetail);
			this.flowLayout_Mentions.Name = "flowLayout_Mentions";

			resources.ApplyResources(this.label_Mentions, "label_Mentions");
			this.label_Mentions.Name = "label_Mentions";
			this.label_Mentions.Tag = "Caption";

			resources.ApplyResources(this.label_MentionsDetail, "label_MentionsDetail");
			this.flowLayout_Mentions.SetFlowBreak(this.label_MentionsDetail, true);
			this.label_MentionsDetail.Name = "label_MentionsDetail";
			this.label_MentionsDetail.Tag = "Detail";

			this.pictureBox_ConversationsSync.Image = MailClient.Properties.Resources.Wizard_Conv_Sync;
			resources.ApplyResources(this.pictureBox_ConversationsSync, "pictureBox_ConversationsSync");
			this.pictureBox_ConversationsSync.Name = "pictureBox_ConversationsSync";
			this.pictureBox_ConversationsSync.TabStop = false;

			resources.ApplyResources(this.flowLayout_ConversationsSync, "flowLayout_ConversationsSync");
			this.flowLayout_ConversationsSync.Controls.Add(this.label_ConversationsSync);
			this.flowLayout_ConversationsSync.Controls.Add(this.label_ConversationsSyncDetail);
			this.flowLayout_ConversationsSync.Name = "flowLayout_ConversationsSync";

			resources.ApplyResources(this.label_ConversationsSync, "label_ConversationsSync");
			this.label_ConversationsSync.Name = "label_ConversationsSync";
			this.label_ConversationsSync.Tag = "Caption";

			resources.ApplyResources(this.label_ConversationsSyncDetail, "label_ConversationsSyncDetail");
			this.flowLayout_ConversationsSync.SetFlowBreak(this.label_ConversationsSyncDetail, true);
			this.label_ConversationsSyncDetail.Name = "label_ConversationsSyncDetail";
			this.label_ConversationsSyncDetail.Tag = "Detail";

			this.pictureBox_FolderColors.Image = MailClient.Properties.Resources.Wizard_Folder_Color;
			resources.ApplyResources(this.pictureBox_FolderColors, "pictureBox_FolderColors");
			this.pictureBox_FolderColors.Name = "pictureBox_FolderColors";
			this.pictureBox_FolderColors.TabStop = false;

			resources.ApplyResources(this.flowLayout_FolderColors, "flowLayout_FolderColors");
			this.flowLayout_FolderColors.Controls.Add(this.label_FolderColors);
			this.flowLayout_FolderColors.Controls.Add(this.label_FolderColorsDetail);
			this.flowLayout_FolderColors.Name = "flowLayout_FolderColors";

			resources.ApplyResources(this.label_FolderColors, "label_FolderColors");
			this.flowLayout_FolderColors.SetFlowBreak(this.label_FolderColors, true);
			this.label_FolderColors.Name = "label_FolderColors";
			this.label_FolderColors.Tag = "Caption";

			resources.ApplyResources(this.label_FolderColorsDetail, "label_FolderColorsDetail");
			this.flowLayout_FolderColors.SetFlowBreak(this.label_FolderColorsDetail, true);
			this.label_FolderColorsDetail.Name = "label_FolderColorsDetail";
			this.label_FolderColorsDetail.Tag = "Detail";

			this.pictureBox_PdfPreview.Image = MailClient.Properties.Resources.Wizard_PDF_preview;
			resources.ApplyResources(this.pictureBox_PdfPreview, "pictureBox_PdfPreview");
			this.pictureBox_PdfPreview.Name = "pictureBox_PdfPreview";
			this.pictureBox_PdfPreview.TabStop = false;

			resources.ApplyResources(this.flowLayoutPanel_PdfPreview, "flowLayoutPanel_PdfPreview");
			this.flowLayoutPanel_PdfPreview.Controls.Add(this.label_PdfPreview);
			this.flowLayoutPanel_PdfPreview.Controls.Add(this.label_PdfPreviewDetail);
			this.flowLayoutPanel_PdfPreview.Name = "flowLayoutPanel_PdfPreview";

			resources.ApplyResources(this.label_PdfPreview, "label_PdfPreview");
			this.flowLayoutPanel_PdfPreview.SetFlowBreak(this.label_PdfPreview, true);
			this.label_PdfPreview.Name = "label_PdfPreview";
			this.label_PdfPreview.Tag = "Caption";

			resources.ApplyResources(this.label_PdfPreviewDetail, "label_PdfPreviewDetail");
			this.flowLayoutPanel_PdfPreview.SetFlowBreak(this.label_PdfPreviewDetail, true);
			this.label_PdfPreviewDetail.Name = "label_PdfPreviewDetail";
			this.label_PdfPreviewDetail.Tag = "Detail";

			this.pictureBox_FolderFilter.Image = MailClient.Properties.Resources.Wizard_Folder_filter;
			resources.ApplyResources(this.pictureBox_FolderFilter, "pictureBox_FolderFilter");
			this.pictureBox_FolderFilter.Name = "pictureBox_FolderFilter";
			this.pictureBox_FolderFilter.TabStop = false;

			resources.ApplyResources(this.flowLayout_FolderFilter, "flowLayout_FolderFilter");
			this.flowLayout_FolderFilter.Controls.Add(this.label_FolderFilter);
			this.flowLayout_FolderFilter.Controls.Add(this.label_FolderFilterDetail);
			this.flowLayout_FolderFilter.Name = "flowLayout_FolderFilter";

			resources.ApplyResources(this.label_FolderFilter, "label_FolderFilter");
			this.label_FolderFilter.Name = "label_FolderFilter";
			this.label_FolderFilter.Tag = "Caption";

			resources.ApplyResources(this.label_FolderFilterDetail, "label_FolderFilterDetail");
			this.flowLayout_FolderFilter.SetFlowBreak(this.label_FolderFilterDetail, true);
			this.label_FolderFilterDetail.Name = "label_FolderFilterDetail";
			this.label_FolderFilterDetail.Tag = "Detail";

			this.pictureBox_TableEditing.Image = MailClient.Properties.Resources.Wizard_Improved_Table;
			resources.ApplyResources(this.pictureBox_TableEditing, "pictureBox_TableEditing");
			this.pictureBox_TableEditing.Name = "pictureBox_TableEditing";
			this.pictureBox_TableEditing.TabStop = false;

			resources.ApplyResources(this.flowLayout_TableEditing, "flowLayout_TableEditing");
			this.flowLayout_TableEditing.Controls.Add(this.label_TableEditing);
			this.flowLayout_TableEditing.Controls.Add(this.label_TableEditingDetail);
			this.flowLayout_TableEditing.Name = "flowLayout_TableEditing";

			resources.ApplyResources(this.label_TableEditing, "label_TableEditing");
			this.flowLayout_TableEditing.SetFlowBreak(this.label_TableEditing, true);
			this.label_TableEditing.Name = "label_TableEditing";
			this.label_TableEditing.Tag = "Caption";

			resources.ApplyResources(this.label_TableEditingDetail, "label_TableEditingDetail");
			this.flowLayout_TableEditing.SetFlowBreak(this.label_TableEditingDetail, true);
			this.label_TableEditingDetail.Name = "label_TableEditingDetail";
			this.label_TableEditingDetail.Tag = "Detail";

			resources.ApplyResources(this.wizardPage_Oauth, "wizardPage_Oauth");
			this.wizardPage_Oauth.CaptionMargin = new Padding(18, 7, 12, 15);
			this.wizardPage_Oauth.ContentControl = this.tableLayoutPanel_Oauth;
			this.wizardPage_Oauth.Controls.Add(this.tableLayoutPanel_Oauth);
			this.wizardPage_Oauth.IsFinishPage = true;
			this.wizardPage_Oauth.Name = "wizardPage_Oauth";
			this.wizardPage_Oauth.CloseFromNext += new MailClient.UI.Wizard.PageEventHandler(this.wizardPage_Oauth_CloseFromNext);

			resources.ApplyResources(this.tableLayoutPanel_Oauth, "tableLayoutPanel_Oauth");
			this.tableLayoutPanel_Oauth.Controls.Add(this.label_Oauth, 0, 0);
			this.tableLayoutPanel_Oauth.Controls.Add(this.controlDataGrid_Oauth_Accounts, 0, 1);
			this.tableLayoutPanel_Oauth.Controls.Add(this.button_Oauth_Authenticate, 1, 1);
			this.tableLayoutPanel_Oauth.Controls.Add(this.button_Oauth_Ignore, 1, 2);
			this.tableLayoutPanel_Oauth.Controls.Add(this.button_Oauth_IgnoreAll, 1, 3);
			this.tableLayoutPanel_Oauth.Name = "tableLayoutPanel_Oauth";

			//
			// label_Oauth
			//
			resources.ApplyResources(this.label_Oauth, "label_Oauth");
			this.tableLayoutPanel_Oauth.SetColumnSpan(this.label_Oauth, 2);
			this.label_Oauth.Name = "label_Oauth";

			//
			// controlDataGrid_Oauth_Accounts
			//
			this.controlDataGrid_Oauth_Accounts.AutomaticallyResizeColumnsToFit = true;
			this.controlDataGrid_Oauth_Accounts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.controlDataGrid_Oauth_Accounts.ContentTooltipMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.ToolTipMode.EllipsisWithDetail;
			resources.ApplyResources(this.controlDataGrid_Oauth_Accounts, "controlDataGrid_Oauth_Accounts");
			this.controlDataGrid_Oauth_Accounts.EditableMode = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.EditableModeType.None;
			this.controlDataGrid_Oauth_Accounts.FullRowSelect = true;
			this.controlDataGrid_Oauth_Accounts.HideSelection = true;
			this.controlDataGrid_Oauth_Accounts.MultiLine = true;
			this.controlDataGrid_Oauth_Accounts.MultilineLineHeight = 21;
			this.controlDataGrid_Oauth_Accounts.Name = "controlDataGrid_Oauth_Accounts";

			this.tableLayoutPanel_Oauth.SetRowSpan(this.controlDataGrid_Oauth_Accounts, 3);
			this.controlDataGrid_Oauth_Accounts.ShowColumnHeader = false;
			this.controlDataGrid_Oauth_Accounts.ProcessCommandKeys += new System.EventHandler<System.Windows.Forms.KeyEventArgs>(this.controlDataGrid_Oauth_Accounts_ProcessCommandKeys);
			this.controlDataGrid_Oauth_Accounts.CellDoubleClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs>(this.controlDataGrid_Oauth_Accounts_CellDoubleClicked);
			this.controlDataGrid_Oauth_Accounts.CellNeedText += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.controlDataGrid_Oauth_Accounts_CellNeedText);
			this.controlDataGrid_Oauth_Accounts.CellNeedImage += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs>(this.controlDataGrid_Oauth_Accounts_CellNeedImage);
			this.controlDataGrid_Oauth_Accounts.RefreshMultilineContentPosition += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridRefreshMultilineContentPositionsEventArgs>(this.controlDataGrid_Oauth_Accounts_RefreshMultilineContentPosition);
			this.controlDataGrid_Oauth_Accounts.CellNeedForegroundColor += new System.EventHandler<MailClient.Common.UI.Controls.ControlDataGrid.DataGridCellNeedColorEventArgs>(this.ControlDataGrid_Oauth_Accounts_CellNeedForegroundColor);

			//
			// button_Oauth_Authenticate
			//
			resources.ApplyResources(this.button_Oauth_Authenticate, "button_Oauth_Authenticate");
			this.button_Oauth_Authenticate.Name = "button_Oauth_Authenticate";
			this.button_Oauth_Authenticate.Click += new System.EventHandler(this.button_Oauth_Authenticate_Click);

			//
			// button_Oauth_Ignore
			//
			resources.ApplyResources(this.button_Oauth_Ignore, "button_Oauth_Ignore");
			this.button_Oauth_Ignore.Name = "button_Oauth_Ignore";
			this.button_Oauth_Ignore.Click += new System.EventHandler(this.button_Oauth_Ignore_Click);
			//
			// button_Oauth_IgnoreAll
			//

			resources.ApplyResources(this.button_Oauth_IgnoreAll, "button_Oauth_IgnoreAll");
			this.button_Oauth_IgnoreAll.Name = "button_Oauth_IgnoreAll";
			this.button_Oauth_IgnoreAll.Click += new System.EventHandler(this.button_Oauth_IgnoreAll_Click);
			
			resources.ApplyResources(this.panelLeft, "panelLeft");
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Paint += new PaintEventHandler(this.panelLeft_Paint);
			resources.ApplyResources(this, "$this");

			this.Controls.Add(this.panelLeft);
			
			this.Controls.Add(this.wizard);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "wizardInitial";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new FormClosingEventHandler(this.wizardInitial_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.WizardInitial_FormClosed);
			this.wizard.ResumeLayout(false);
			this.wizard.PerformLayout();
			this.themeWizardPage.ResumeLayout(false);
			this.themeWizardPage.PerformLayout();
			this.tableLayoutPanelEx2.ResumeLayout(false);
			this.tableLayoutPanelEx2.PerformLayout();
			this.slackWizardPage.ResumeLayout(false);
			this.slackWizardPage.PerformLayout();
			this.tableLayoutPanelEx_Slack.ResumeLayout(false);
			this.tableLayoutPanelEx_Slack.PerformLayout();
			this.teamsWizardPage.ResumeLayout(false);
			this.teamsWizardPage.PerformLayout();
			this.tableLayoutPanelEx_Teams.ResumeLayout(false);
			this.tableLayoutPanelEx_Teams.PerformLayout();
			this.rocketChatWizardPage.ResumeLayout(false);
			this.rocketChatWizardPage.PerformLayout();
			this.tableLayoutPanelEx_rocketchat.ResumeLayout(false);
			this.tableLayoutPanelEx_rocketchat.PerformLayout();
			this.teamChatWizardPage.ResumeLayout(false);
			this.teamChatWizardPage.PerformLayout();
			this.tableLayoutPanelEx_TeamChat.ResumeLayout(false);
			this.tableLayoutPanelEx_TeamChat.PerformLayout();
			this.exchangeWizardPage.ResumeLayout(false);
			this.exchangeWizardPage.PerformLayout();
			this.tableLayout_Exchange_Information.ResumeLayout(false);
			this.tableLayout_Exchange_Information.PerformLayout();
			this.tableLayoutPanelEx8.ResumeLayout(false);
			this.tableLayoutPanelEx8.PerformLayout();
			this.pgpWizardPage.ResumeLayout(false);
			this.pgpWizardPage.PerformLayout();
			this.tableLayout_Pgp.ResumeLayout(false);
			this.tableLayout_Pgp.PerformLayout();
			this.oxAppSuiteWizardPage.ResumeLayout(false);
			this.oxAppSuiteWizardPage.PerformLayout();
			this.panel_OXAppSuite.ResumeLayout(false);
			this.panel_OXAppSuite.PerformLayout();
			this.cardDavOnlyWizardPage.ResumeLayout(false);
			this.cardDavOnlyWizardPage.PerformLayout();
			this.panel_CardDav.ResumeLayout(false);
			this.panel_CardDav.PerformLayout();
			this.calDavOnlyWizardPage.ResumeLayout(false);
			this.calDavOnlyWizardPage.PerformLayout();
			this.panel_CalDav.ResumeLayout(false);
			this.panel_CalDav.PerformLayout();
			this.finishWizardPage.ResumeLayout(false);
			this.finishWizardPage.PerformLayout();
			this.tableLayout_Finish.ResumeLayout(false);
			this.tableLayout_Finish.PerformLayout();
			this.separatorBox_AccountAvatar.ResumeLayout(false);
			this.separatorBox_AccountAvatar.PerformLayout();
			this.tableLayoutPanelEx3.ResumeLayout(false);
			this.tableLayoutPanelEx3.PerformLayout();
			this.separatorBox_Sync.ResumeLayout(false);
			this.separatorBox_Sync.PerformLayout();
			this.flowLayoutPanel_Services.ResumeLayout(false);
			this.flowLayoutPanel_Services.PerformLayout();
			this.separatorBox_Finish_Synchronization.ResumeLayout(false);
			this.separatorBox_Finish_Synchronization.PerformLayout();
			this.tableLayoutSynchronization.ResumeLayout(false);
			this.tableLayoutSynchronization.PerformLayout();
			this.tableLayoutPanelEx10.ResumeLayout(false);
			this.tableLayoutPanelEx10.PerformLayout();
			this.tablePOP3Folders.ResumeLayout(false);
			this.tablePOP3Folders.PerformLayout();
			this.accountDetailsWizardPage.ResumeLayout(false);
			this.accountDetailsWizardPage.PerformLayout();
			this.tableLayout_AccountDetails.ResumeLayout(false);
			this.tableLayout_AccountDetails.PerformLayout();
			this.jabberWizardPageRegisterForm.ResumeLayout(false);
			this.jabberWizardPageRegisterForm.PerformLayout();
			this.panel_jabberRegisterForm_Main.ResumeLayout(false);
			this.panel_jabberRegisterForm_Main.PerformLayout();
			this.table_jabberRegisterForm_Waiting.ResumeLayout(false);
			this.table_jabberRegisterForm_Waiting.PerformLayout();
			this.jabberWizardPageRegisterNewAccount.ResumeLayout(false);
			this.jabberWizardPageRegisterNewAccount.PerformLayout();
			this.tableLayout_JabberRegister.ResumeLayout(false);
			this.tableLayout_JabberRegister.PerformLayout();
			this.tableLayoutPanelEx5.ResumeLayout(false);
			this.tableLayoutPanelEx5.PerformLayout();
			this.tableLayoutPanelEx9.ResumeLayout(false);
			this.jabberWizardPageUseExisting.ResumeLayout(false);
			this.jabberWizardPageUseExisting.PerformLayout();
			this.tableLayout_JabberExisting.ResumeLayout(false);
			this.tableLayout_JabberExisting.PerformLayout();
			this.jabberWizardPage.ResumeLayout(false);
			this.jabberWizardPage.PerformLayout();
			this.tableLayout_NewJabber.ResumeLayout(false);
			this.tableLayout_NewJabber.PerformLayout();
			this.calDavWizardPage.ResumeLayout(false);
			this.calDavWizardPage.PerformLayout();
			this.testConfigurationWizardPage.ResumeLayout(false);
			this.testConfigurationWizardPage.PerformLayout();
			this.tableLayout_TestConfiguration.ResumeLayout(false);
			this.tableLayout_TestConfiguration.PerformLayout();
			this.outgoingServerWizardPage.ResumeLayout(false);
			this.outgoingServerWizardPage.PerformLayout();
			this.tableLayout_Outgoing.ResumeLayout(false);
			this.tableLayout_Outgoing.PerformLayout();
			this.separatorBox_Outgoing_ServerAddress.ResumeLayout(false);
			this.separatorBox_Outgoing_ServerAddress.PerformLayout();
			this.tableLayoutPanelEx12.ResumeLayout(false);
			this.tableLayoutPanelEx12.PerformLayout();
			this.separatorBox_Outgoing_Authentication.ResumeLayout(false);
			this.separatorBox_Outgoing_Authentication.PerformLayout();
			this.tableLayoutPanelEx13.ResumeLayout(false);
			this.tableLayoutPanelEx13.PerformLayout();
			this.incomingServerWizardPage.ResumeLayout(false);
			this.incomingServerWizardPage.PerformLayout();
			this.tableLayout_IncomingServer.ResumeLayout(false);
			this.tableLayout_IncomingServer.PerformLayout();
			this.separatorBox_Incoming_ServerType.ResumeLayout(false);
			this.separatorBox_Incoming_ServerType.PerformLayout();
			this.tableLayoutPanelEx1.ResumeLayout(false);
			this.tableLayoutPanelEx1.PerformLayout();
			this.flowLayoutPanelEx1.ResumeLayout(false);
			this.flowLayoutPanelEx1.PerformLayout();
			this.separatorBox_Incoming_ServerAddress.ResumeLayout(false);
			this.separatorBox_Incoming_ServerAddress.PerformLayout();
			this.tableLayoutPanelEx4.ResumeLayout(false);
			this.tableLayoutPanelEx4.PerformLayout();
			this.separatorBox_Incoming_Authentication.ResumeLayout(false);
			this.separatorBox_Incoming_Authentication.PerformLayout();
			this.tableLayoutPanelEx6.ResumeLayout(false);
			this.tableLayoutPanelEx6.PerformLayout();
			this.identityWizardPage.ResumeLayout(false);
			this.identityWizardPage.PerformLayout();
			this.tableLayoutPanel_Identity.ResumeLayout(false);
			this.tableLayoutPanel_Identity.PerformLayout();
			this.accountTypeWizardPage.ResumeLayout(false);
			this.accountTypeWizardPage.PerformLayout();
			this.tableLayoutPanelEx7.ResumeLayout(false);
			this.expandablePanelContainer_AccountType.ResumeLayout(false);
			this.betterConfigurationWizardPage.ResumeLayout(false);
			this.betterConfigurationWizardPage.PerformLayout();
			this.tableLayout_BetterConfiguration.ResumeLayout(false);
			this.tableLayout_BetterConfiguration.PerformLayout();
			this.group_BetterConfiguration_PopImap.ResumeLayout(false);
			this.group_BetterConfiguration_PopImap.PerformLayout();
			this.accountsMigrationWizardPage.ResumeLayout(false);
			this.accountsMigrationWizardPage.PerformLayout();
			this.tableLayout_AccountsMigration.ResumeLayout(false);
			this.tableLayout_AccountsMigration.PerformLayout();
			this.migrationWizardPage.ResumeLayout(false);
			this.migrationWizardPage.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.pgpCreateWizardPage.ResumeLayout(false);
			this.pgpCreateWizardPage.PerformLayout();
			this.tableLayout_CreatePgp.ResumeLayout(false);
			this.tableLayout_CreatePgp.PerformLayout();
			this.pgpSaveWizardPage.ResumeLayout(false);
			this.pgpSaveWizardPage.PerformLayout();
			this.tableLayoutPanel_SavePgp.ResumeLayout(false);
			this.tableLayoutPanel_SavePgp.PerformLayout();
			this.tableLayoutPanel_Save_Top.ResumeLayout(false);
			this.tableLayoutPanel_Save_Top.PerformLayout();
			this.pgpShareWizardPage.ResumeLayout(false);
			this.pgpShareWizardPage.PerformLayout();
			this.tableLayoutPanel_SharePgp.ResumeLayout(false);
			this.tableLayoutPanel_SharePgp.PerformLayout();
			this.tableLayout_Share_Top.ResumeLayout(false);
			this.tableLayout_Share_Top.PerformLayout();
			this.wizardPage_Welcome.ResumeLayout(false);
			this.wizardPage_Welcome.PerformLayout();
			this.tableLayout_Welcome.ResumeLayout(false);
			this.tableLayout_Welcome.PerformLayout();
			this.wizardPage_Layout.ResumeLayout(false);
			this.wizardPage_Layout.PerformLayout();
			this.tableLayout_Layout.ResumeLayout(false);
			this.tableLayout_Layout.PerformLayout();
			this.wizardPage_Conversations.ResumeLayout(false);
			this.wizardPage_Conversations.PerformLayout();
			this.tableLayout_Conversations.ResumeLayout(false);
			this.tableLayout_Conversations.PerformLayout();
			this.wizardPage_Categories.ResumeLayout(false);
			this.wizardPage_Categories.PerformLayout();
			this.tableLayout_Categories.ResumeLayout(false);
			this.tableLayout_Categories.PerformLayout();
			this.wizardPage_Badges.ResumeLayout(false);
			this.wizardPage_Badges.PerformLayout();
			this.tableLayout_Badges.ResumeLayout(false);
			this.tableLayout_Badges.PerformLayout();
			this.wizardPage_AI.ResumeLayout(false);
			this.wizardPage_AI.PerformLayout();
			this.tableLayout_AI.ResumeLayout(false);
			this.tableLayout_AI.PerformLayout();
			this.wizardPage_WhatsNew.ResumeLayout(false);
			this.wizardPage_WhatsNew.PerformLayout();
			this.tableLayoutPanel_WhatsNew.ResumeLayout(false);
			this.tableLayoutPanel_WhatsNew.PerformLayout();
			this.flowLayout_ChatSupport.ResumeLayout(false);
			this.flowLayout_ChatSupport.PerformLayout();
			this.flowLayout_QuickActions.ResumeLayout(false);
			this.flowLayout_QuickActions.PerformLayout();
			this.flowLayout_Mentions.ResumeLayout(false);
			this.flowLayout_Mentions.PerformLayout();
			this.flowLayout_ConversationsSync.ResumeLayout(false);
			this.flowLayout_ConversationsSync.PerformLayout();
			this.flowLayout_FolderColors.ResumeLayout(false);
			this.flowLayout_FolderColors.PerformLayout();
			this.flowLayoutPanel_PdfPreview.ResumeLayout(false);
			this.flowLayoutPanel_PdfPreview.PerformLayout();
			this.flowLayout_FolderFilter.ResumeLayout(false);
			this.flowLayout_FolderFilter.PerformLayout();
			this.flowLayout_TableEditing.ResumeLayout(false);
			this.flowLayout_TableEditing.PerformLayout();
			this.wizardPage_Oauth.ResumeLayout(false);
			this.wizardPage_Oauth.PerformLayout();
			this.tableLayoutPanel_Oauth.ResumeLayout(false);
			this.tableLayoutPanel_Oauth.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
