namespace MailClient.UI.Controls.Contact
{
	partial class ControlContacts
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlContacts));
			this.menuStripContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
			this.menuStripContextGroupHeader = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
			this.menuStripNoDataLocationContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
			this.menuStripFilterContext = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
			this.menuItem_Context_Open = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Context_SendMail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_SendContact = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_SendEventInvitation = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_CreateDistributionList = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Context_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize();
			this.menuItem_Context_Separator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Context_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_CopyToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Separator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Context_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Print = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_PrintSelected = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Separator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Context_Export = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Export_ExportToCSV = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Export_ExportToHTML = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Separator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Context_ShowAsVCard = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_CommunicationHistory = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_AttachmentHistory = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Separator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Context_Properties = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Context_Separator8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_GroupHeader_CollapseAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_ExpandAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_GroupHeader_SendMail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_CreateDistributionList = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_GroupHeader_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripCategorize();
			this.menuItem_GroupHeader_Separator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_GroupHeader_MoveToFolder = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_Copy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_Separator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_GroupHeader_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_PrintSelected = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_Separator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_GroupHeader_ExportList = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_ExportList_ExportToCSV = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_ExportList_ExportToHTML = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_GroupHeader_Separator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_NoData_NewContact = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_NoData_NewDistributionList = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Filter_FilterBy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Filter_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Filter_WithAttachments = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Filter_EmailAddress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Filter_TelephoneNumber = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Filter_PostAddress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Filter_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Filter_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory();
			this.menuItem_Filter_Separator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Filter_Contacts = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Filter_DistributionLists = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.contactSavedPopup = new MailClient.UI.Controls.ControlAnimatedPopUp();
			this.menuStripContext.SuspendLayout();
			this.menuStripContextGroupHeader.SuspendLayout();
			this.menuStripNoDataLocationContext.SuspendLayout();
			this.menuStripFilterContext.SuspendLayout();
			this.SuspendLayout();
			// 
			// controlDataGrid
			// 
			this.controlDataGrid.ContextMenuStrip = this.menuStripContext;
			this.controlDataGrid.FilterContextMenuStrip = this.menuStripFilterContext;
			this.controlDataGrid.GroupHeaderContextMenuStrip = this.menuStripContextGroupHeader;
			this.controlDataGrid.NoDataContextMenuStrip = this.menuStripNoDataLocationContext;
			// 
			// menuStripContext
			// 
			this.menuStripContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Context_Open,
			this.menuItem_Context_Separator1,
			this.menuItem_Context_SendMail,
			this.menuItem_Context_SendContact,
			this.menuItem_Context_SendEventInvitation,
			this.menuItem_Context_CreateDistributionList,
			this.menuItem_Context_Separator2,
			this.menuItem_Context_Tag,
			this.menuItem_Context_Separator3,
			this.menuItem_Context_MoveToFolder,
			this.menuItem_Context_CopyToFolder,
			this.menuItem_Context_Delete,
			this.menuItem_Context_Separator4,
			this.menuItem_Context_SaveAs,
			this.menuItem_Context_Print,
			this.menuItem_Context_PrintSelected,
			this.menuItem_Context_Separator5,
			this.menuItem_Context_Export,
			this.menuItem_Context_Separator6,
			this.menuItem_Context_ShowAsVCard,
			this.menuItem_Context_CommunicationHistory,
			this.menuItem_Context_AttachmentHistory,
			this.menuItem_Context_Separator7,
			this.menuItem_Context_Properties});
			this.menuStripContext.Name = "menuStripContext";
			this.menuStripContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripContext_Opening);
			// 
			// menuStripContextGroupHeader
			// 
			this.menuStripContextGroupHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_GroupHeader_CollapseAll,
			this.menuItem_GroupHeader_ExpandAll,
			this.menuItem_GroupHeader_Separator1,
			this.menuItem_GroupHeader_SendMail,
			this.menuItem_GroupHeader_CreateDistributionList,
			this.menuItem_GroupHeader_Separator2,
			this.menuItem_GroupHeader_Tag,
			this.menuItem_GroupHeader_Separator3,
			this.menuItem_GroupHeader_MoveToFolder,
			this.menuItem_GroupHeader_Copy,
			this.menuItem_GroupHeader_Delete,
			this.menuItem_GroupHeader_Separator4,
			this.menuItem_GroupHeader_SaveAs,
			this.menuItem_GroupHeader_PrintSelected,
			this.menuItem_GroupHeader_Separator5,
			this.menuItem_GroupHeader_ExportList});
			this.menuStripContextGroupHeader.Name = "menuStripContextGroupHeader";
			// 
			// menuStripNoDataLocationContext
			// 
			this.menuStripNoDataLocationContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_NoData_NewContact,
			this.menuItem_NoData_NewDistributionList});
			this.menuStripNoDataLocationContext.Name = "menuStripNoDataLocationContext";
			this.menuStripNoDataLocationContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripNoDataLocationContext_Opening);
			// 
			// menuStripFilterContext
			// 
			this.menuStripFilterContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Filter_FilterBy,
			this.menuItem_Filter_Separator1,
			this.menuItem_Filter_WithAttachments,
			this.menuItem_Filter_EmailAddress,
			this.menuItem_Filter_TelephoneNumber,
			this.menuItem_Filter_PostAddress,
			this.menuItem_Filter_Separator2,
			this.menuItem_Filter_Tag,
			this.menuItem_Filter_Separator3,
			this.menuItem_Filter_Contacts,
			this.menuItem_Filter_DistributionLists});
			this.menuStripFilterContext.Name = "menuStripFilterContext";
			this.menuStripFilterContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripFilterContext_Opening);
			// 
			// menuItem_Context_Open
			// 
			this.menuItem_Context_Open.Name = "menuItem_Context_Open";
			resources.ApplyResources(this.menuItem_Context_Open, "menuItem_Context_Open");
			this.menuItem_Context_Open.Click += new System.EventHandler(this.menuItem_Context_Open_Click);
			// 
			// menuItem_Context_Separator1
			// 
			this.menuItem_Context_Separator1.Name = "menuItem_Context_Separator1";
			// 
			// menuItem_Context_SendMail
			// 
			this.menuItem_Context_SendMail.Name = "menuItem_Context_SendMail";
			resources.ApplyResources(this.menuItem_Context_SendMail, "menuItem_Context_SendMail");
			this.menuItem_Context_SendMail.Click += new System.EventHandler(this.menuItem_Context_SendMail_Click);
			// 
			// menuItem_Context_SendContact
			// 
			this.menuItem_Context_SendContact.Name = "menuItem_Context_SendContact";
			resources.ApplyResources(this.menuItem_Context_SendContact, "menuItem_Context_SendContact");
			this.menuItem_Context_SendContact.Click += new System.EventHandler(this.menuItem_Context_SendContact_Click);
			// 
			// menuItem_Context_SendEventInvitation
			// 
			this.menuItem_Context_SendEventInvitation.Name = "menuItem_Context_SendEventInvitation";
			resources.ApplyResources(this.menuItem_Context_SendEventInvitation, "menuItem_Context_SendEventInvitation");
			this.menuItem_Context_SendEventInvitation.Click += new System.EventHandler(this.menuItem_Context_SendEventInvitation_Click);
			// 
			// menuItem_Context_CreateDistributionList
			// 
			this.menuItem_Context_CreateDistributionList.Name = "menuItem_Context_CreateDistributionList";
			resources.ApplyResources(this.menuItem_Context_CreateDistributionList, "menuItem_Context_CreateDistributionList");
			this.menuItem_Context_CreateDistributionList.Click += new System.EventHandler(this.menuItem_Context_CreateDistributionList_Click);
			// 
			// menuItem_Context_Separator2
			// 
			this.menuItem_Context_Separator2.Name = "menuItem_Context_Separator2";
			// 
			// menuItem_Context_Tag
			// 
			this.menuItem_Context_Tag.Name = "menuItem_Context_Tag";
			resources.ApplyResources(this.menuItem_Context_Tag, "menuItem_Context_Tag");
			// 
			// menuItem_Context_Separator3
			// 
			this.menuItem_Context_Separator3.Name = "menuItem_Context_Separator3";
			// 
			// menuItem_Context_MoveToFolder
			// 
			this.menuItem_Context_MoveToFolder.Name = "menuItem_Context_MoveToFolder";
			resources.ApplyResources(this.menuItem_Context_MoveToFolder, "menuItem_Context_MoveToFolder");
			this.menuItem_Context_MoveToFolder.Click += new System.EventHandler(this.menuItem_Context_MoveToFolder_Click);
			// 
			// menuItem_Context_CopyToFolder
			// 
			this.menuItem_Context_CopyToFolder.Name = "menuItem_Context_CopyToFolder";
			resources.ApplyResources(this.menuItem_Context_CopyToFolder, "menuItem_Context_CopyToFolder");
			this.menuItem_Context_CopyToFolder.Click += new System.EventHandler(this.menuItem_Context_CopyToFolder_Click);
			// 
			// menuItem_Context_Delete
			// 
			this.menuItem_Context_Delete.Name = "menuItem_Context_Delete";
			resources.ApplyResources(this.menuItem_Context_Delete, "menuItem_Context_Delete");
			this.menuItem_Context_Delete.Click += new System.EventHandler(this.menuItem_Context_Delete_Click);
			// 
			// menuItem_Context_Separator4
			// 
			this.menuItem_Context_Separator4.Name = "menuItem_Context_Separator4";
			// 
			// menuItem_Context_SaveAs
			// 
			this.menuItem_Context_SaveAs.Name = "menuItem_Context_SaveAs";
			resources.ApplyResources(this.menuItem_Context_SaveAs, "menuItem_Context_SaveAs");
			this.menuItem_Context_SaveAs.Click += new System.EventHandler(this.menuItem_Context_SaveAs_Click);
			// 
			// menuItem_Context_Print
			// 
			this.menuItem_Context_Print.Name = "menuItem_Context_Print";
			resources.ApplyResources(this.menuItem_Context_Print, "menuItem_Context_Print");
			this.menuItem_Context_Print.Click += new System.EventHandler(this.menuItem_Context_Print_Click);
			// 
			// menuItem_Context_PrintSelected
			// 
			this.menuItem_Context_PrintSelected.Name = "menuItem_Context_PrintSelected";
			resources.ApplyResources(this.menuItem_Context_PrintSelected, "menuItem_Context_PrintSelected");
			this.menuItem_Context_PrintSelected.Click += new System.EventHandler(this.menuItem_Context_PrintSelected_Click);
			// 
			// menuItem_Context_Separator5
			// 
			this.menuItem_Context_Separator5.Name = "menuItem_Context_Separator5";
			// 
			// menuItem_Context_Export
			// 
			this.menuItem_Context_Export.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Context_Export_ExportToCSV,
			this.menuItem_Context_Export_ExportToHTML});
			this.menuItem_Context_Export.Name = "menuItem_Context_Export";
			resources.ApplyResources(this.menuItem_Context_Export, "menuItem_Context_Export");
			// 
			// menuItem_Context_Export_ExportToCSV
			// 
			this.menuItem_Context_Export_ExportToCSV.Name = "menuItem_Context_Export_ExportToCSV";
			resources.ApplyResources(this.menuItem_Context_Export_ExportToCSV, "menuItem_Context_Export_ExportToCSV");
			this.menuItem_Context_Export_ExportToCSV.Click += new System.EventHandler(this.menuItem_Context_Export_ExportToCSV_Click);
			// 
			// menuItem_Context_Export_ExportToHTML
			// 
			this.menuItem_Context_Export_ExportToHTML.Name = "menuItem_Context_Export_ExportToHTML";
			resources.ApplyResources(this.menuItem_Context_Export_ExportToHTML, "menuItem_Context_Export_ExportToHTML");
			this.menuItem_Context_Export_ExportToHTML.Click += new System.EventHandler(this.menuItem_Context_Export_ExportToHTML_Click);
			// 
			// menuItem_Context_Separator6
			// 
			this.menuItem_Context_Separator6.Name = "menuItem_Context_Separator6";
			// 
			// menuItem_Context_ShowAsVCard
			// 
			this.menuItem_Context_ShowAsVCard.Name = "menuItem_Context_ShowAsVCard";
			resources.ApplyResources(this.menuItem_Context_ShowAsVCard, "menuItem_Context_ShowAsVCard");
			this.menuItem_Context_ShowAsVCard.Click += new System.EventHandler(this.menuItem_Context_ShowAsVCard_Click);
			// 
			// menuItem_Context_CommunicationHistory
			// 
			this.menuItem_Context_CommunicationHistory.Name = "menuItem_Context_CommunicationHistory";
			resources.ApplyResources(this.menuItem_Context_CommunicationHistory, "menuItem_Context_CommunicationHistory");
			this.menuItem_Context_CommunicationHistory.Click += new System.EventHandler(this.menuItem_Context_CommunicationHistory_Click);
			// 
			// menuItem_Context_AttachmentHistory
			// 
			this.menuItem_Context_AttachmentHistory.Name = "menuItem_Context_AttachmentHistory";
			resources.ApplyResources(this.menuItem_Context_AttachmentHistory, "menuItem_Context_AttachmentHistory");
			this.menuItem_Context_AttachmentHistory.Click += new System.EventHandler(this.menuItem_Context_AttachmentHistory_Click);
			// 
			// menuItem_Context_Separator7
			// 
			this.menuItem_Context_Separator7.Name = "menuItem_Context_Separator7";
			// 
			// menuItem_Context_Properties
			// 
			this.menuItem_Context_Properties.Name = "menuItem_Context_Properties";
			resources.ApplyResources(this.menuItem_Context_Properties, "menuItem_Context_Properties");
			this.menuItem_Context_Properties.Click += new System.EventHandler(this.menuItem_Context_Properties_Click);
			// 
			// menuItem_Context_Separator8
			// 
			this.menuItem_Context_Separator8.Name = "menuItem_Context_Separator8";
			// 
			// menuItem_GroupHeader_CollapseAll
			// 
			this.menuItem_GroupHeader_CollapseAll.Name = "menuItem_GroupHeader_CollapseAll";
			resources.ApplyResources(this.menuItem_GroupHeader_CollapseAll, "menuItem_GroupHeader_CollapseAll");
			this.menuItem_GroupHeader_CollapseAll.Click += new System.EventHandler(this.menuItem_GroupHeader_CollapseAll_Click);
			// 
			// menuItem_GroupHeader_ExpandAll
			// 
			this.menuItem_GroupHeader_ExpandAll.Name = "menuItem_GroupHeader_ExpandAll";
			resources.ApplyResources(this.menuItem_GroupHeader_ExpandAll, "menuItem_GroupHeader_ExpandAll");
			this.menuItem_GroupHeader_ExpandAll.Click += new System.EventHandler(this.menuItem_GroupHeader_ExpandAll_Click);
			// 
			// menuItem_GroupHeader_Separator1
			// 
			this.menuItem_GroupHeader_Separator1.Name = "menuItem_GroupHeader_Separator1";
			// 
			// menuItem_GroupHeader_SendMail
			// 
			this.menuItem_GroupHeader_SendMail.Name = "menuItem_GroupHeader_SendMail";
			resources.ApplyResources(this.menuItem_GroupHeader_SendMail, "menuItem_GroupHeader_SendMail");
			this.menuItem_GroupHeader_SendMail.Click += new System.EventHandler(this.menuItem_GroupHeader_SendMail_Click);
			// 
			// menuItem_GroupHeader_CreateDistributionList
			// 
			this.menuItem_GroupHeader_CreateDistributionList.Name = "menuItem_GroupHeader_CreateDistributionList";
			resources.ApplyResources(this.menuItem_GroupHeader_CreateDistributionList, "menuItem_GroupHeader_CreateDistributionList");
			this.menuItem_GroupHeader_CreateDistributionList.Click += new System.EventHandler(this.menuItem_GroupHeader_CreateDistributionList_Click);
			// 
			// menuItem_GroupHeader_Separator2
			// 
			this.menuItem_GroupHeader_Separator2.Name = "menuItem_GroupHeader_Separator2";
			// 
			// menuItem_GroupHeader_Tag
			// 
			this.menuItem_GroupHeader_Tag.Name = "menuItem_GroupHeader_Tag";
			resources.ApplyResources(this.menuItem_GroupHeader_Tag, "menuItem_GroupHeader_Tag");
			// 
			// menuItem_GroupHeader_Separator3
			// 
			this.menuItem_GroupHeader_Separator3.Name = "menuItem_GroupHeader_Separator3";
			// 
			// menuItem_GroupHeader_MoveToFolder
			// 
			this.menuItem_GroupHeader_MoveToFolder.Name = "menuItem_GroupHeader_MoveToFolder";
			resources.ApplyResources(this.menuItem_GroupHeader_MoveToFolder, "menuItem_GroupHeader_MoveToFolder");
			this.menuItem_GroupHeader_MoveToFolder.Click += new System.EventHandler(this.menuItem_Context_MoveToFolder_Click);
			// 
			// menuItem_GroupHeader_Copy
			// 
			this.menuItem_GroupHeader_Copy.Name = "menuItem_GroupHeader_Copy";
			resources.ApplyResources(this.menuItem_GroupHeader_Copy, "menuItem_GroupHeader_Copy");
			this.menuItem_GroupHeader_Copy.Click += new System.EventHandler(this.menuItem_Context_CopyToFolder_Click);
			// 
			// menuItem_GroupHeader_Delete
			// 
			this.menuItem_GroupHeader_Delete.Name = "menuItem_GroupHeader_Delete";
			resources.ApplyResources(this.menuItem_GroupHeader_Delete, "menuItem_GroupHeader_Delete");
			this.menuItem_GroupHeader_Delete.Click += new System.EventHandler(this.menuItem_Context_Delete_Click);
			// 
			// menuItem_GroupHeader_Separator4
			// 
			this.menuItem_GroupHeader_Separator4.Name = "menuItem_GroupHeader_Separator4";
			// 
			// menuItem_GroupHeader_SaveAs
			// 
			this.menuItem_GroupHeader_SaveAs.Name = "menuItem_GroupHeader_SaveAs";
			resources.ApplyResources(this.menuItem_GroupHeader_SaveAs, "menuItem_GroupHeader_SaveAs");
			this.menuItem_GroupHeader_SaveAs.Click += new System.EventHandler(this.menuItem_Context_SaveAs_Click);
			// 
			// menuItem_GroupHeader_PrintSelected
			// 
			this.menuItem_GroupHeader_PrintSelected.Name = "menuItem_GroupHeader_PrintSelected";
			resources.ApplyResources(this.menuItem_GroupHeader_PrintSelected, "menuItem_GroupHeader_PrintSelected");
			this.menuItem_GroupHeader_PrintSelected.Click += new System.EventHandler(this.menuItem_Context_PrintSelected_Click);
			// 
			// menuItem_GroupHeader_Separator5
			// 
			this.menuItem_GroupHeader_Separator5.Name = "menuItem_GroupHeader_Separator5";
			// 
			// menuItem_GroupHeader_ExportList
			// 
			this.menuItem_GroupHeader_ExportList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_GroupHeader_ExportList_ExportToCSV,
			this.menuItem_GroupHeader_ExportList_ExportToHTML});
			this.menuItem_GroupHeader_ExportList.Name = "menuItem_GroupHeader_ExportList";
			resources.ApplyResources(this.menuItem_GroupHeader_ExportList, "menuItem_GroupHeader_ExportList");
			// 
			// menuItem_GroupHeader_ExportList_ExportToCSV
			// 
			this.menuItem_GroupHeader_ExportList_ExportToCSV.Name = "menuItem_GroupHeader_ExportList_ExportToCSV";
			resources.ApplyResources(this.menuItem_GroupHeader_ExportList_ExportToCSV, "menuItem_GroupHeader_ExportList_ExportToCSV");
			this.menuItem_GroupHeader_ExportList_ExportToCSV.Click += new System.EventHandler(this.toolStripGroupMenuItemExportToCSV_Click);
			// 
			// menuItem_GroupHeader_ExportList_ExportToHTML
			// 
			this.menuItem_GroupHeader_ExportList_ExportToHTML.Name = "menuItem_GroupHeader_ExportList_ExportToHTML";
			resources.ApplyResources(this.menuItem_GroupHeader_ExportList_ExportToHTML, "menuItem_GroupHeader_ExportList_ExportToHTML");
			this.menuItem_GroupHeader_ExportList_ExportToHTML.Click += new System.EventHandler(this.toolStripGroupMenuItemExportToHTML_Click);
			// 
			// menuItem_GroupHeader_Separator6
			// 
			this.menuItem_GroupHeader_Separator6.Name = "menuItem_GroupHeader_Separator6";
			// 
			// menuItem_NoData_NewContact
			// 
			this.menuItem_NoData_NewContact.Name = "menuItem_NoData_NewContact";
			resources.ApplyResources(this.menuItem_NoData_NewContact, "menuItem_NoData_NewContact");
			this.menuItem_NoData_NewContact.Click += new System.EventHandler(this.menuItem_NoData_NewContact_Click);
			// 
			// menuItem_NoData_NewDistributionList
			// 
			this.menuItem_NoData_NewDistributionList.Name = "menuItem_NoData_NewDistributionList";
			resources.ApplyResources(this.menuItem_NoData_NewDistributionList, "menuItem_NoData_NewDistributionList");
			this.menuItem_NoData_NewDistributionList.Click += new System.EventHandler(this.menuItem_NoData_NewDistributionList_Click);
			// 
			// menuItem_Filter_FilterBy
			// 
			this.menuItem_Filter_FilterBy.Name = "menuItem_Filter_FilterBy";
			resources.ApplyResources(this.menuItem_Filter_FilterBy, "menuItem_Filter_FilterBy");
			// 
			// menuItem_Filter_Separator1
			// 
			this.menuItem_Filter_Separator1.Name = "menuItem_Filter_Separator1";
			// 
			// menuItem_Filter_WithAttachments
			// 
			this.menuItem_Filter_WithAttachments.Name = "menuItem_Filter_WithAttachments";
			resources.ApplyResources(this.menuItem_Filter_WithAttachments, "menuItem_Filter_WithAttachments");
			this.menuItem_Filter_WithAttachments.Click += new System.EventHandler(this.menuItem_Filter_WithAttachments_Click);
			// 
			// menuItem_Filter_EmailAddress
			// 
			this.menuItem_Filter_EmailAddress.Name = "menuItem_Filter_EmailAddress";
			resources.ApplyResources(this.menuItem_Filter_EmailAddress, "menuItem_Filter_EmailAddress");
			this.menuItem_Filter_EmailAddress.Click += new System.EventHandler(this.menuItem_Filter_EmailAddress_Click);
			// 
			// menuItem_Filter_TelephoneNumber
			// 
			this.menuItem_Filter_TelephoneNumber.Name = "menuItem_Filter_TelephoneNumber";
			resources.ApplyResources(this.menuItem_Filter_TelephoneNumber, "menuItem_Filter_TelephoneNumber");
			this.menuItem_Filter_TelephoneNumber.Click += new System.EventHandler(this.menuItem_Filter_TelephoneNumber_Click);
			// 
			// menuItem_Filter_PostAddress
			// 
			this.menuItem_Filter_PostAddress.Name = "menuItem_Filter_PostAddress";
			resources.ApplyResources(this.menuItem_Filter_PostAddress, "menuItem_Filter_PostAddress");
			this.menuItem_Filter_PostAddress.Click += new System.EventHandler(this.menuItem_Filter_PostAddress_Click);
			// 
			// menuItem_Filter_Separator2
			// 
			this.menuItem_Filter_Separator2.Name = "menuItem_Filter_Separator2";
			// 
			// menuItem_Filter_Tag
			// 
			this.menuItem_Filter_Tag.Name = "menuItem_Filter_Tag";
			resources.ApplyResources(this.menuItem_Filter_Tag, "menuItem_Filter_Tag");
			this.menuItem_Filter_Tag.Click += new System.EventHandler(this.menuItem_Filter_Tag_Click);
			// 
			// menuItem_Filter_Separator3
			// 
			this.menuItem_Filter_Separator3.Name = "menuItem_Filter_Separator3";
			// 
			// menuItem_Filter_Contacts
			// 
			this.menuItem_Filter_Contacts.Name = "menuItem_Filter_Contacts";
			resources.ApplyResources(this.menuItem_Filter_Contacts, "menuItem_Filter_Contacts");
			this.menuItem_Filter_Contacts.Click += new System.EventHandler(this.menuItem_Filter_Contacts_Click);
			// 
			// menuItem_Filter_DistributionLists
			// 
			this.menuItem_Filter_DistributionLists.Name = "menuItem_Filter_DistributionLists";
			resources.ApplyResources(this.menuItem_Filter_DistributionLists, "menuItem_Filter_DistributionLists");
			this.menuItem_Filter_DistributionLists.Click += new System.EventHandler(this.menuItem_Filter_DistributionLists_Click);
			this.menuItem_Filter_Tag.CategoryNamesChanged += new System.EventHandler(this.menuItem_Filter_Tag_CategoriesChanged);
			// 
			// contactSavedPopup
			// 
			this.contactSavedPopup.Name = "contactSavedPopup";
			this.contactSavedPopup.Visible = false;
			// 
			// ControlContacts
			// 
			this.Controls.Add(this.contactSavedPopup);
			this.contactSavedPopup.BringToFront();
			this.AllowDrop = true;
			this.controlDataGrid.AllowDrop = true;
			this.controlDataGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlContacts_DragDrop);
			this.Name = "ControlContacts";
			this.menuStripContext.ResumeLayout(false);
			this.menuStripContextGroupHeader.ResumeLayout(false);
			this.menuStripNoDataLocationContext.ResumeLayout(false);
			this.menuStripFilterContext.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
