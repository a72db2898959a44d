#pragma warning disable IDE1006

namespace MailClient.UI.Forms
{
	partial class formSendMail
	{
		/// <summary>
		/// A kötelező tervezői változó.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

	#region Windows Form Designer generated code

		/// <summary>
		/// Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formSendMail));
			MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemGroup toolStripItemGroup_Mail = new MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemGroup();
			MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemGroup toolStripItemGroup_HtmlEditor = new MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemGroup();
			this.tableLayoutPanel = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.toolStripLookButtonTo = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.textTo = new MailClient.UI.Controls.TextBox.ControlContactTextBoxWithLinkLabelAndMentions();
			this.toolStripLookButtonCc = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.textCC = new MailClient.UI.Controls.TextBox.ControlContactTextBox();
			this.toolStripLookButtonBcc = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.textBCC = new MailClient.UI.Controls.TextBox.ControlContactTextBox();
			this.labelSubject = new MailClient.Common.UI.Controls.RightAlignedLabel();
			this.label_AddingImages = new System.Windows.Forms.Label();
			this.textSubject = new MailClient.UI.Controls.TextBox.ControlSpellCheckTextBoxWithVariable();
			this.controlAttachments = new MailClient.UI.Controls.ControlAttachmentsMail();
			this.timerAutoSave = new System.Windows.Forms.Timer(this.components);
			this.realPosition1 = new MailClient.RestoreState.RealPosition(this.components);
			this.toolStripButton_Menu = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMenu();
			this.menuItem_Main_File = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_File_Save = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_File_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_File_SaveAs_Save = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_File_SaveAs_SeparatorSaveAs = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_File_SaveAs_SaveAsQuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_File_SaveAs_SaveAsTemplate = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_File_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_File_Print = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_File_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_File_Close = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_Undo = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_Redo = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Edit_Cut = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_Copy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_Paste = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_PasteAsText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_PasteAsQuote = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_SelectAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Edit_Find = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_Replace = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Edit_Separator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Edit_EditHtml = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Send = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_SendMassMail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_DelayedSend = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Message_FollowUp = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Tag = new MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory();
			this.menuItem_Main_Message_Classification = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Separator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Message_SendReplies = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Separator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Message_ReadReceipt = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_DeliveryReceipt = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Separator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Message_Format = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Format_HTML = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Format_PlainText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_PgpFormat = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_PgpFormat_Autoselect = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_PgpFormat_PgpInline = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_PgpFormat_PgpMime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Message_Separator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Message_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_Signature = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_QuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_DateTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_File = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_Image = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_ImageAsLink = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_Link = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_InstantQuickText = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_Text = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_HTML = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_Table = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_Symbol = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_Line = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_Variable = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Insert_SMime_Key = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Main_Insert_PGP_Key = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Main_Tools = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Tools_SpellCheck = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Tools_UseAutomaticSpellCheck = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Tools_CheckSpelling = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Tools_NextMisspelled = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Tools_MarkAllMisspelled = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Tools_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Main_Tools_Translate = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Help = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Main_Help_Content = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Send_SendAsMassMail = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Send_SendNow = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Send_DelayedSend = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.stripButton_Accounts = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMailAccounts();
			this.toolStrip_Dummy = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip();
			this.stripButton_Save = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Spellcheck = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Print = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Format = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.menuItem_Format_Html = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Format_Plaintext = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.stripButton_Attachment = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Important = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Signatures = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_WatchForReply = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.menuItem_WatchForReply_NotifyWhenReplied = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WatchForReply_NotifyWhenNotReplied = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotRepliedSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification = new System.Windows.Forms.ToolStripMenuItem();
			this.stripButton_AI = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.menuItem_AI_Generate = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_Reply = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_ThankYou = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_TellMeMore = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_TellMeMore_Interested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_TellMeMore_NotSure = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_NotInterested = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_NotInterested_Never = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_Shorten = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_Lengthen = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_Proofread = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_Rephrase = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ChangeTone = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ChangeTone_Friendly = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ChangeTone_Formal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_ChangeTone_Strict = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_RewriteInMyVoice = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_AI_Translate = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.stripButton_QuickTexts = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Encrypt = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Sign = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripSeparator_Mail1 = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripSeparator();
			this.stripButton_Flag = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Category = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonCategory();
			this.stripButton_Classification = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripSeparator_Mail2 = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripSeparator();
			this.stripButton_ReceiptRead = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_ReceiptDelivery = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_ReplyTo = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Translate = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.controlToolStrip_Caption = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip();
			this.controlMessageEditor = new MailClient.UI.Controls.controlMessageEditor();
			this.toolStripItemsLoader_MailItems = new ToolStripItemsLoader(this.components);
			this.toolStripItemsLoader_EditorItems = new ToolStripItemsLoader(this.components);
			this.certificateLoader = new System.ComponentModel.BackgroundWorker();
			this.atMentionPopupHelper = new MailClient.UI.Controls.Mail.MailAtMentionPopupWindowHelper(this.components);
			this.colonEmojiPopupWindowHelper = new MailClient.UI.Controls.Mail.MailColonEmojiPopupWindowHelper(this.components);
			this.menuItem_Important_Low = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Important_Normal = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Important_High = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.toolStrip_Left.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.realPosition1)).BeginInit();
			this.toolStrip_Dummy.SuspendLayout();
			this.controlToolStrip_Caption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// stripButton_ActionButton
			// 
			this.stripButton_ActionButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Send_SendNow,
            this.menuItem_Send_SendAsMassMail,
            this.menuItem_Send_DelayedSend});
			resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
			this.stripButton_ActionButton.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.stripButton_Send_DropDownOpening);
			this.stripButton_ActionButton.Click += new System.EventHandler(this.stripButton_Send_Click);
			// 
			// toolStrip_Center
			// 
			resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
			this.toolStrip_Center.TabStop = false;
			// 
			// panel_Content
			// 
			resources.ApplyResources(this.panel_Content, "panel_Content");
			// 
			// toolStrip_Left
			// 
			this.toolStrip_Left.Controls.Add(this.stripButton_Accounts);
			this.toolStrip_Left.Items.Add(this.stripButton_Accounts);
			resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
			this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_Accounts, 0);
			this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_ActionButton, 0);
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.toolStripLookButtonTo, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.textTo, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.toolStripLookButtonCc, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.textCC, 2, 1);
			this.tableLayoutPanel.Controls.Add(this.toolStripLookButtonBcc, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.textBCC, 2, 2);
			this.tableLayoutPanel.Controls.Add(this.labelSubject, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.textSubject, 2, 3);
			this.tableLayoutPanel.Controls.Add(this.controlAttachments, 0, 4);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// toolStripLookButtonTo
			// 
			this.toolStripLookButtonTo.CanUseNativeControl = false;
			resources.ApplyResources(this.toolStripLookButtonTo, "toolStripLookButtonTo");
			this.toolStripLookButtonTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.toolStripLookButtonTo.Name = "toolStripLookButtonTo";
			this.toolStripLookButtonTo.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.ImageAndText;
			this.toolStripLookButtonTo.TabStop = false;
			this.toolStripLookButtonTo.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.toolStripLookButtonTo.Click += new System.EventHandler(this.buttonTo_Click);
			// 
			// textTo
			// 
			resources.ApplyResources(this.textTo, "textTo");
			this.textTo.AllowDrop = true;
			this.textTo.AllowSuggestionWidthExceed = true;
			this.textTo.BackColor = System.Drawing.SystemColors.Control;
			this.textTo.ClipboardNewLineReplaceString = "; ";
			this.textTo.Multiline = true;
			this.textTo.Name = "textTo";
			this.textTo.DragDrop += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragDrop);
			this.textTo.DragEnter += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragEnter);
			this.textTo.Leave += new System.EventHandler(this.RecipientsModified);
			// 
			// toolStripLookButtonCc
			// 
			this.toolStripLookButtonCc.CanUseNativeControl = false;
			resources.ApplyResources(this.toolStripLookButtonCc, "toolStripLookButtonCc");
			this.toolStripLookButtonCc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.toolStripLookButtonCc.Name = "toolStripLookButtonCc";
			this.toolStripLookButtonCc.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.ImageAndText;
			this.toolStripLookButtonCc.TabStop = false;
			this.toolStripLookButtonCc.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.toolStripLookButtonCc.Click += new System.EventHandler(this.buttonCc_Click);
			// 
			// textCC
			// 
			resources.ApplyResources(this.textCC, "textCC");
			this.textCC.AllowDrop = true;
			this.textCC.AllowSuggestionWidthExceed = true;
			this.textCC.ClipboardNewLineReplaceString = "; ";
			this.textCC.Multiline = true;
			this.textCC.Name = "textCC";
			this.textCC.Leave += new System.EventHandler(this.RecipientsModified);
			this.textCC.DragEnter += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragEnter);
			this.textCC.DragDrop += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragDrop);
			// 
			// toolStripLookButtonBcc
			// 
			this.toolStripLookButtonBcc.CanUseNativeControl = false;
			resources.ApplyResources(this.toolStripLookButtonBcc, "toolStripLookButtonBcc");
			this.toolStripLookButtonBcc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.toolStripLookButtonBcc.Name = "toolStripLookButtonBcc";
			this.toolStripLookButtonBcc.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.ImageAndText;
			this.toolStripLookButtonBcc.TabStop = false;
			this.toolStripLookButtonBcc.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.toolStripLookButtonBcc.Click += new System.EventHandler(this.buttonBcc_Click);
			// 
			// textBCC
			// 
			resources.ApplyResources(this.textBCC, "textBCC");
			this.textBCC.AllowDrop = true;
			this.textBCC.AllowSuggestionWidthExceed = true;
			this.textBCC.ClipboardNewLineReplaceString = "; ";
			this.textBCC.Multiline = true;
			this.textBCC.Name = "textBCC";
			this.textBCC.DragDrop += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragDrop);
			this.textBCC.DragEnter += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragEnter);
			this.textBCC.Leave += new System.EventHandler(this.RecipientsModified);
			// 
			// label_AddingImages
			// 
			resources.ApplyResources(this.label_AddingImages, "label_AddingImages");
			this.label_AddingImages.Name = "label_AddingImages";
			this.label_AddingImages.Visible = false;
			// 
			// labelSubject
			// 
			resources.ApplyResources(this.labelSubject, "labelSubject");
			this.tableLayoutPanel.SetColumnSpan(this.labelSubject, 2);
			this.labelSubject.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.labelSubject.Name = "labelSubject";
			// 
			// textSubject
			// 
			this.textSubject.AllowDrop = true;
			resources.ApplyResources(this.textSubject, "textSubject");
			this.textSubject.Name = "textSubject";
			this.textSubject.DragEnter += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragEnter);
			this.textSubject.DragDrop += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragDrop);
			this.textSubject.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textSubject_TextChanged);
			// 
			// controlAttachments
			// 
			this.tableLayoutPanel.SetColumnSpan(this.controlAttachments, 3);
			resources.ApplyResources(this.controlAttachments, "controlAttachments");
			this.controlAttachments.Name = "controlAttachments";
			this.controlAttachments.ItemsChanged += new System.EventHandler(this.controlHeaderAttachments_AttachmentsChanged);
			// 
			// timerAutoSave
			// 
			this.timerAutoSave.Tick += new System.EventHandler(this.timerAutoSave_Tick);
			// 
			// realPosition1
			// 
			this.realPosition1.Parent = this;
			this.realPosition1.SettingsPath = "formSendMail";
			// 
			// toolStripButton_Menu
			// 
			this.toolStripButton_Menu.DropDownArrowVisible = false;
			this.toolStripButton_Menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_File,
            this.menuItem_Main_Edit,
            this.menuItem_Main_Message,
            this.menuItem_Main_Insert,
            this.menuItem_Main_Tools,
            this.menuItem_Main_Help});
			resources.ApplyResources(this.toolStripButton_Menu, "toolStripButton_Menu");
			this.toolStripButton_Menu.Name = "toolStripButton_Menu";
			this.toolStripButton_Menu.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			// 
			// menuItem_Main_File
			// 
			this.menuItem_Main_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_File_Save,
            this.menuItem_Main_File_SaveAs,
            this.menuItem_Main_File_Separator1,
            this.menuItem_Main_File_Print,
            this.menuItem_Main_File_Separator2,
            this.menuItem_Main_File_Close});
			this.menuItem_Main_File.Name = "menuItem_Main_File";
			resources.ApplyResources(this.menuItem_Main_File, "menuItem_Main_File");
			// 
			// menuItem_Main_File_Save
			// 
			this.menuItem_Main_File_Save.Name = "menuItem_Main_File_Save";
			resources.ApplyResources(this.menuItem_Main_File_Save, "menuItem_Main_File_Save");
			this.menuItem_Main_File_Save.Click += new System.EventHandler(this.menuItem_Main_File_Save_Click);
			// 
			// menuItem_Main_File_SaveAs
			// 
			this.menuItem_Main_File_SaveAs.Name = "menuItem_Main_File_SaveAs";
			this.menuItem_Main_File_SaveAs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_File_SaveAs_Save,
            this.menuItem_Main_File_SaveAs_SeparatorSaveAs,
            this.menuItem_Main_File_SaveAs_SaveAsQuickText,
            this.menuItem_Main_File_SaveAs_SaveAsTemplate});
			resources.ApplyResources(this.menuItem_Main_File_SaveAs, "menuItem_Main_File_SaveAs");
			this.menuItem_Main_File_SaveAs.Click += new System.EventHandler(this.menuItem_Main_File_SaveAs_Click);
			// 
			// menuItem_Main_File_SaveAs_Save
			// 
			this.menuItem_Main_File_SaveAs_Save.Name = "menuItem_Main_File_SaveAs_Save";
			resources.ApplyResources(this.menuItem_Main_File_SaveAs_Save, "menuItem_Main_File_SaveAs_Save");
			this.menuItem_Main_File_SaveAs_Save.Click += new System.EventHandler(this.menuItem_Main_File_SaveAs_Click);
			// 
			// menuItem_Main_File_SaveAs_SeparatorSaveAs
			// 
			this.menuItem_Main_File_SaveAs_SeparatorSaveAs.Name = "menuItem_Main_Message_SeparatorSaveAs";
			resources.ApplyResources(this.menuItem_Main_File_SaveAs_SeparatorSaveAs, "menuItem_Main_File_SaveAs_SeparatorSaveAs");
			// 
			// menuItem_Main_File_SaveAs_SaveAsQuickText
			// 
			this.menuItem_Main_File_SaveAs_SaveAsQuickText.Name = "menuItem_Main_Message_SaveAsQuickText";
			resources.ApplyResources(this.menuItem_Main_File_SaveAs_SaveAsQuickText, "menuItem_Main_File_SaveAs_SaveAsQuickText");
			this.menuItem_Main_File_SaveAs_SaveAsQuickText.Click += new System.EventHandler(this.menuItem_Main_Message_SaveAsQuickText_Clicked);
			// 
			// menuItem_Main_File_SaveAs_SaveAsTemplate
			// 
			this.menuItem_Main_File_SaveAs_SaveAsTemplate.Name = "menuItem_Main_Message_SaveAsTemplate";
			resources.ApplyResources(this.menuItem_Main_File_SaveAs_SaveAsTemplate, "menuItem_Main_File_SaveAs_SaveAsTemplate");
			this.menuItem_Main_File_SaveAs_SaveAsTemplate.Click += new System.EventHandler(this.menuItem_Main_Message_SaveAsTemplate_Clicked);
			// 
			// menuItem_Main_File_Separator1
			// 
			this.menuItem_Main_File_Separator1.Name = "menuItem_Main_File_Separator1";
			resources.ApplyResources(this.menuItem_Main_File_Separator1, "menuItem_Main_File_Separator1");
			// 
			// menuItem_Main_File_Print
			// 
			this.menuItem_Main_File_Print.Name = "menuItem_Main_File_Print";
			resources.ApplyResources(this.menuItem_Main_File_Print, "menuItem_Main_File_Print");
			this.menuItem_Main_File_Print.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			// 
			// menuItem_Main_File_Separator2
			// 
			this.menuItem_Main_File_Separator2.Name = "menuItem_Main_File_Separator2";
			resources.ApplyResources(this.menuItem_Main_File_Separator2, "menuItem_Main_File_Separator2");
			// 
			// menuItem_Main_File_Close
			// 
			this.menuItem_Main_File_Close.Name = "menuItem_Main_File_Close";
			resources.ApplyResources(this.menuItem_Main_File_Close, "menuItem_Main_File_Close");
			this.menuItem_Main_File_Close.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit
			// 
			this.menuItem_Main_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_Edit_Undo,
            this.menuItem_Main_Edit_Redo,
            this.menuItem_Main_Edit_Separator1,
            this.menuItem_Main_Edit_Cut,
            this.menuItem_Main_Edit_Copy,
            this.menuItem_Main_Edit_Paste,
            this.menuItem_Main_Edit_PasteAsText,
            this.menuItem_Main_Edit_PasteAsQuote,
            this.menuItem_Main_Edit_SelectAll,
            this.menuItem_Main_Edit_Separator2,
            this.menuItem_Main_Edit_Find,
            this.menuItem_Main_Edit_Replace,
            this.menuItem_Main_Edit_Separator3,
            this.menuItem_Main_Edit_EditHtml});
			this.menuItem_Main_Edit.Name = "menuItem_Main_Edit";
			resources.ApplyResources(this.menuItem_Main_Edit, "menuItem_Main_Edit");
			// 
			// menuItem_Main_Edit_Undo
			// 
			this.menuItem_Main_Edit_Undo.Name = "menuItem_Main_Edit_Undo";
			resources.ApplyResources(this.menuItem_Main_Edit_Undo, "menuItem_Main_Edit_Undo");
			this.menuItem_Main_Edit_Undo.Tag = "mac:sel=undo";
			this.menuItem_Main_Edit_Undo.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit_Redo
			// 
			this.menuItem_Main_Edit_Redo.Name = "menuItem_Main_Edit_Redo";
			resources.ApplyResources(this.menuItem_Main_Edit_Redo, "menuItem_Main_Edit_Redo");
			this.menuItem_Main_Edit_Redo.Tag = "mac:sel=redo";
			this.menuItem_Main_Edit_Redo.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit_Separator1
			// 
			this.menuItem_Main_Edit_Separator1.Name = "menuItem_Main_Edit_Separator1";
			resources.ApplyResources(this.menuItem_Main_Edit_Separator1, "menuItem_Main_Edit_Separator1");
			// 
			// menuItem_Main_Edit_Cut
			// 
			this.menuItem_Main_Edit_Cut.Name = "menuItem_Main_Edit_Cut";
			resources.ApplyResources(this.menuItem_Main_Edit_Cut, "menuItem_Main_Edit_Cut");
			this.menuItem_Main_Edit_Cut.Tag = "mac:sel=cut";
			this.menuItem_Main_Edit_Cut.Click += new System.EventHandler(this.menuItem_Main_Edit_Cut_Click);
			// 
			// menuItem_Main_Edit_Copy
			// 
			this.menuItem_Main_Edit_Copy.Name = "menuItem_Main_Edit_Copy";
			resources.ApplyResources(this.menuItem_Main_Edit_Copy, "menuItem_Main_Edit_Copy");
			this.menuItem_Main_Edit_Copy.Tag = "mac:sel=copy";
			this.menuItem_Main_Edit_Copy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit_Paste
			// 
			this.menuItem_Main_Edit_Paste.Name = "menuItem_Main_Edit_Paste";
			resources.ApplyResources(this.menuItem_Main_Edit_Paste, "menuItem_Main_Edit_Paste");
			this.menuItem_Main_Edit_Paste.Tag = "mac:sel=paste";
			this.menuItem_Main_Edit_Paste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit_PasteAsText
			// 
			this.menuItem_Main_Edit_PasteAsText.Name = "menuItem_Main_Edit_PasteAsText";
			resources.ApplyResources(this.menuItem_Main_Edit_PasteAsText, "menuItem_Main_Edit_PasteAsText");
			this.menuItem_Main_Edit_PasteAsText.Click += new System.EventHandler(this.pasteAsTextToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit_PasteAsQuote
			// 
			this.menuItem_Main_Edit_PasteAsQuote.Name = "menuItem_Main_Edit_PasteAsQuote";
			resources.ApplyResources(this.menuItem_Main_Edit_PasteAsQuote, "menuItem_Main_Edit_PasteAsQuote");
			this.menuItem_Main_Edit_PasteAsQuote.Click += new System.EventHandler(this.pasteAsQuoteToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit_SelectAll
			// 
			this.menuItem_Main_Edit_SelectAll.Name = "menuItem_Main_Edit_SelectAll";
			resources.ApplyResources(this.menuItem_Main_Edit_SelectAll, "menuItem_Main_Edit_SelectAll");
			// 
			// menuItem_Main_Edit_Separator2
			// 
			this.menuItem_Main_Edit_Separator2.Name = "menuItem_Main_Edit_Separator2";
			resources.ApplyResources(this.menuItem_Main_Edit_Separator2, "menuItem_Main_Edit_Separator2");
			// 
			// menuItem_Main_Edit_Find
			// 
			this.menuItem_Main_Edit_Find.Name = "menuItem_Main_Edit_Find";
			resources.ApplyResources(this.menuItem_Main_Edit_Find, "menuItem_Main_Edit_Find");
			this.menuItem_Main_Edit_Find.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit_Replace
			// 
			this.menuItem_Main_Edit_Replace.Name = "menuItem_Main_Edit_Replace";
			resources.ApplyResources(this.menuItem_Main_Edit_Replace, "menuItem_Main_Edit_Replace");
			this.menuItem_Main_Edit_Replace.Click += new System.EventHandler(this.replaceToolStripMenuItem_Click);
			// 
			// menuItem_Main_Edit_Separator3
			// 
			this.menuItem_Main_Edit_Separator3.Name = "menuItem_Main_Edit_Separator3";
			resources.ApplyResources(this.menuItem_Main_Edit_Separator3, "menuItem_Main_Edit_Separator3");
			// 
			// menuItem_Main_Edit_EditHtml
			// 
			this.menuItem_Main_Edit_EditHtml.Name = "menuItem_Main_Edit_EditHtml";
			resources.ApplyResources(this.menuItem_Main_Edit_EditHtml, "menuItem_Main_Edit_EditHtml");
			this.menuItem_Main_Edit_EditHtml.Click += new System.EventHandler(this.menuItem_Main_Edit_EditHtml_Click);
			// 
			// menuItem_Main_Message
			// 
			this.menuItem_Main_Message.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_Message_Send,
            this.menuItem_Main_Message_SendMassMail,
            this.menuItem_Main_Message_DelayedSend,
            this.menuItem_Main_Message_Separator1,
            this.menuItem_Main_Message_FollowUp,
            this.menuItem_Main_Message_Tag,
            this.menuItem_Main_Message_Classification,
            this.menuItem_Main_Message_Separator2,
            this.menuItem_Main_Message_SendReplies,
            this.menuItem_Main_Message_Separator5,
            this.menuItem_Main_Message_ReadReceipt,
            this.menuItem_Main_Message_DeliveryReceipt,
            this.menuItem_Main_Message_Separator3,
            this.menuItem_Main_Message_Format,
            this.menuItem_Main_Message_PgpFormat,
            this.menuItem_Main_Message_Separator4,
            this.menuItem_Main_Message_Delete});
			this.menuItem_Main_Message.Name = "menuItem_Main_Message";
			resources.ApplyResources(this.menuItem_Main_Message, "menuItem_Main_Message");
			this.menuItem_Main_Message.DropDownOpening += new System.EventHandler(this.menuItem_Main_Message_DropDownOpening);
			// 
			// menuItem_Main_Message_Send
			// 
			this.menuItem_Main_Message_Send.Name = "menuItem_Main_Message_Send";
			resources.ApplyResources(this.menuItem_Main_Message_Send, "menuItem_Main_Message_Send");
			this.menuItem_Main_Message_Send.Click += new System.EventHandler(this.menuItem_Main_Message_Send_Click);
			// 
			// menuItem_Main_Message_SendMassMail
			// 
			this.menuItem_Main_Message_SendMassMail.Name = "menuItem_Main_Message_SendMassMail";
			resources.ApplyResources(this.menuItem_Main_Message_SendMassMail, "menuItem_Main_Message_SendMassMail");
			this.menuItem_Main_Message_SendMassMail.Click += new System.EventHandler(this.menuItem_Main_Message_SendMassMail_Click);
			// 
			// menuItem_Main_Message_DelayedSend
			// 
			this.menuItem_Main_Message_DelayedSend.Name = "menuItem_Main_Message_DelayedSend";
			resources.ApplyResources(this.menuItem_Main_Message_DelayedSend, "menuItem_Main_Message_DelayedSend");
			this.menuItem_Main_Message_DelayedSend.Click += new System.EventHandler(this.menuItem_Main_Message_DelaySend_Click);
			// 
			// menuItem_Main_Message_Separator1
			// 
			this.menuItem_Main_Message_Separator1.Name = "menuItem_Main_Message_Separator1";
			resources.ApplyResources(this.menuItem_Main_Message_Separator1, "menuItem_Main_Message_Separator1");
			// 
			// menuItem_Main_Message_FollowUp
			// 
			this.menuItem_Main_Message_FollowUp.Name = "menuItem_Main_Message_FollowUp";
			resources.ApplyResources(this.menuItem_Main_Message_FollowUp, "menuItem_Main_Message_FollowUp");
			this.menuItem_Main_Message_FollowUp.Click += new System.EventHandler(this.menuItem_Main_Message_FollowUp_Click);
			// 
			// menuItem_Main_Message_Tag
			// 
			this.menuItem_Main_Message_Tag.Name = "menuItem_Main_Message_Tag";
			resources.ApplyResources(this.menuItem_Main_Message_Tag, "menuItem_Main_Message_Tag");
			this.menuItem_Main_Message_Tag.CategoriesChanged += new System.EventHandler<MailClient.UI.Categories.CategoryChangedEventArgs>(this.menuItem_Main_Message_Tag_CategoriesChanged);
			// 
			// menuItem_Main_Message_Classification
			// 
			this.menuItem_Main_Message_Classification.Name = "menuItem_Main_Message_Classification";
			resources.ApplyResources(this.menuItem_Main_Message_Classification, "menuItem_Main_Message_Classification");
			this.menuItem_Main_Message_Classification.DropDownOpening += new System.EventHandler(this.menuItem_Main_Message_Classification_DropDownOpening);
			this.menuItem_Main_Message_Classification.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuItem_Main_Message_Classification_DropDownItemClicked);
			// 
			// menuItem_Main_Message_Separator2
			// 
			this.menuItem_Main_Message_Separator2.Name = "menuItem_Main_Message_Separator2";
			resources.ApplyResources(this.menuItem_Main_Message_Separator2, "menuItem_Main_Message_Separator2");
			// 
			// menuItem_Main_Message_SendReplies
			// 
			this.menuItem_Main_Message_SendReplies.Name = "menuItem_Main_Message_SendReplies";
			resources.ApplyResources(this.menuItem_Main_Message_SendReplies, "menuItem_Main_Message_SendReplies");
			this.menuItem_Main_Message_SendReplies.DropDownOpening += new System.EventHandler(this.menuItem_Main_Message_SendReplies_DropDownOpening);
			this.menuItem_Main_Message_SendReplies.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ReplyTo_DropDownItemClicked);
			// 
			// menuItem_Main_Message_Separator5
			// 
			this.menuItem_Main_Message_Separator5.Name = "menuItem_Main_Message_Separator5";
			resources.ApplyResources(this.menuItem_Main_Message_Separator5, "menuItem_Main_Message_Separator5");
			// 
			// menuItem_Main_Message_ReadReceipt
			// 
			this.menuItem_Main_Message_ReadReceipt.CheckOnClick = true;
			this.menuItem_Main_Message_ReadReceipt.Name = "menuItem_Main_Message_ReadReceipt";
			resources.ApplyResources(this.menuItem_Main_Message_ReadReceipt, "menuItem_Main_Message_ReadReceipt");
			this.menuItem_Main_Message_ReadReceipt.CheckedChanged += new System.EventHandler(this.menuItem_Main_Tools_ReadReceipt_CheckedChanged);
			// 
			// menuItem_Main_Message_DeliveryReceipt
			// 
			this.menuItem_Main_Message_DeliveryReceipt.CheckOnClick = true;
			this.menuItem_Main_Message_DeliveryReceipt.Name = "menuItem_Main_Message_DeliveryReceipt";
			resources.ApplyResources(this.menuItem_Main_Message_DeliveryReceipt, "menuItem_Main_Message_DeliveryReceipt");
			this.menuItem_Main_Message_DeliveryReceipt.CheckedChanged += new System.EventHandler(this.menuItem_Main_Tools_DeliveryReceipt_CheckedChanged);
			// 
			// menuItem_Main_Message_Separator3
			// 
			this.menuItem_Main_Message_Separator3.Name = "menuItem_Main_Message_Separator3";
			resources.ApplyResources(this.menuItem_Main_Message_Separator3, "menuItem_Main_Message_Separator3");
			// 
			// menuItem_Main_Message_Format
			// 
			this.menuItem_Main_Message_Format.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_Message_Format_HTML,
            this.menuItem_Main_Message_Format_PlainText});
			this.menuItem_Main_Message_Format.Name = "menuItem_Main_Message_Format";
			resources.ApplyResources(this.menuItem_Main_Message_Format, "menuItem_Main_Message_Format");
			// 
			// menuItem_Main_Message_Format_HTML
			// 
			this.menuItem_Main_Message_Format_HTML.Checked = true;
			this.menuItem_Main_Message_Format_HTML.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menuItem_Main_Message_Format_HTML.Name = "menuItem_Main_Message_Format_HTML";
			resources.ApplyResources(this.menuItem_Main_Message_Format_HTML, "menuItem_Main_Message_Format_HTML");
			this.menuItem_Main_Message_Format_HTML.Click += new System.EventHandler(this.menuItem_Main_Tools_Format_HTML_Click);
			// 
			// menuItem_Main_Message_Format_PlainText
			// 
			this.menuItem_Main_Message_Format_PlainText.Name = "menuItem_Main_Message_Format_PlainText";
			resources.ApplyResources(this.menuItem_Main_Message_Format_PlainText, "menuItem_Main_Message_Format_PlainText");
			this.menuItem_Main_Message_Format_PlainText.Click += new System.EventHandler(this.menuItem_Main_Tools_Format_PlainText_Click);
			// 
			// menuItem_Main_Message_PgpFormat
			// 
			this.menuItem_Main_Message_PgpFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_Message_PgpFormat_Autoselect,
            this.menuItem_Main_Message_PgpFormat_PgpInline,
            this.menuItem_Main_Message_PgpFormat_PgpMime});
			this.menuItem_Main_Message_PgpFormat.Name = "menuItem_Main_Message_PgpFormat";
			resources.ApplyResources(this.menuItem_Main_Message_PgpFormat, "menuItem_Main_Message_PgpFormat");
			// 
			// menuItem_Main_Message_PgpFormat_Autoselect
			// 
			this.menuItem_Main_Message_PgpFormat_Autoselect.Checked = true;
			this.menuItem_Main_Message_PgpFormat_Autoselect.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menuItem_Main_Message_PgpFormat_Autoselect.Name = "menuItem_Main_Message_PgpFormat_Autoselect";
			resources.ApplyResources(this.menuItem_Main_Message_PgpFormat_Autoselect, "menuItem_Main_Message_PgpFormat_Autoselect");
			this.menuItem_Main_Message_PgpFormat_Autoselect.Click += new System.EventHandler(this.menuItem_Main_Tools_PgpFormat_Autoselect_Click);
			// 
			// menuItem_Main_Message_PgpFormat_PgpInline
			// 
			this.menuItem_Main_Message_PgpFormat_PgpInline.Name = "menuItem_Main_Message_PgpFormat_PgpInline";
			resources.ApplyResources(this.menuItem_Main_Message_PgpFormat_PgpInline, "menuItem_Main_Message_PgpFormat_PgpInline");
			this.menuItem_Main_Message_PgpFormat_PgpInline.Click += new System.EventHandler(this.menuItem_Main_Tools_PgpFormat_PgpInline_Click);
			// 
			// menuItem_Main_Message_PgpFormat_PgpMime
			// 
			this.menuItem_Main_Message_PgpFormat_PgpMime.Name = "menuItem_Main_Message_PgpFormat_PgpMime";
			resources.ApplyResources(this.menuItem_Main_Message_PgpFormat_PgpMime, "menuItem_Main_Message_PgpFormat_PgpMime");
			this.menuItem_Main_Message_PgpFormat_PgpMime.Click += new System.EventHandler(this.menuItem_Main_Tools_PgpFormat_PgpMime_Click);
			// 
			// menuItem_Main_Message_Separator4
			// 
			this.menuItem_Main_Message_Separator4.Name = "menuItem_Main_Message_Separator4";
			resources.ApplyResources(this.menuItem_Main_Message_Separator4, "menuItem_Main_Message_Separator4");
			// 
			// menuItem_Main_Message_Delete
			// 
			this.menuItem_Main_Message_Delete.Name = "menuItem_Main_Message_Delete";
			resources.ApplyResources(this.menuItem_Main_Message_Delete, "menuItem_Main_Message_Delete");
			this.menuItem_Main_Message_Delete.Click += new System.EventHandler(this.menuItem_Main_Edit_Delete_Click);
			// 
			// menuItem_Main_Insert
			// 
			this.menuItem_Main_Insert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_Insert_Signature,
            this.menuItem_Main_Insert_QuickText,
            this.menuItem_Main_Insert_DateTime,
            this.menuItem_Main_Insert_File,
            this.menuItem_Main_Insert_Image,
            this.menuItem_Main_Insert_ImageAsLink,
            this.menuItem_Main_Insert_Link,
            this.menuItem_Main_Insert_InstantQuickText,
            this.menuItem_Main_Insert_Text,
            this.menuItem_Main_Insert_HTML,
            this.menuItem_Main_Insert_Table,
            this.menuItem_Main_Insert_Symbol,
            this.menuItem_Main_Insert_Line,
            this.menuItem_Main_Insert_Variable,
            this.menuItem_Main_Insert_SMime_Key,
            this.menuItem_Main_Insert_PGP_Key});
			this.menuItem_Main_Insert.Name = "menuItem_Main_Insert";
			resources.ApplyResources(this.menuItem_Main_Insert, "menuItem_Main_Insert");
			// 
			// menuItem_Main_Insert_Signature
			// 
			this.menuItem_Main_Insert_Signature.Name = "menuItem_Main_Insert_Signature";
			resources.ApplyResources(this.menuItem_Main_Insert_Signature, "menuItem_Main_Insert_Signature");
			// 
			// menuItem_Main_Insert_QuickText
			// 
			this.menuItem_Main_Insert_QuickText.Name = "menuItem_Main_Insert_QuickText";
			resources.ApplyResources(this.menuItem_Main_Insert_QuickText, "menuItem_Main_Insert_QuickText");
			this.menuItem_Main_Insert_QuickText.Click += new System.EventHandler(this.menuItem_Main_Insert_QuickText_Click);
			// 
			// menuItem_Main_Insert_DateTime
			// 
			this.menuItem_Main_Insert_DateTime.Name = "menuItem_Main_Insert_DateTime";
			resources.ApplyResources(this.menuItem_Main_Insert_DateTime, "menuItem_Main_Insert_DateTime");
			this.menuItem_Main_Insert_DateTime.Click += new System.EventHandler(this.dateAndTimeToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_File
			// 
			this.menuItem_Main_Insert_File.Name = "menuItem_Main_Insert_File";
			resources.ApplyResources(this.menuItem_Main_Insert_File, "menuItem_Main_Insert_File");
			this.menuItem_Main_Insert_File.Click += new System.EventHandler(this.fileToolStripMenuItem2_Click);
			// 
			// menuItem_Main_Insert_Image
			// 
			this.menuItem_Main_Insert_Image.Name = "menuItem_Main_Insert_Image";
			resources.ApplyResources(this.menuItem_Main_Insert_Image, "menuItem_Main_Insert_Image");
			this.menuItem_Main_Insert_Image.Click += new System.EventHandler(this.imageToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_ImageAsLink
			// 
			this.menuItem_Main_Insert_ImageAsLink.Name = "menuItem_Main_Insert_ImageAsLink";
			resources.ApplyResources(this.menuItem_Main_Insert_ImageAsLink, "menuItem_Main_Insert_ImageAsLink");
			this.menuItem_Main_Insert_ImageAsLink.Click += new System.EventHandler(this.menuItem_Main_Insert_ImageAsLink_Click);
			// 
			// menuItem_Main_Insert_Link
			// 
			this.menuItem_Main_Insert_Link.Name = "menuItem_Main_Insert_Link";
			resources.ApplyResources(this.menuItem_Main_Insert_Link, "menuItem_Main_Insert_Link");
			this.menuItem_Main_Insert_Link.Click += new System.EventHandler(this.linkToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_InstantQuickText
			// 
			this.menuItem_Main_Insert_InstantQuickText.Name = "menuItem_Main_Insert_InstantQuickText";
			resources.ApplyResources(this.menuItem_Main_Insert_InstantQuickText, "menuItem_Main_Insert_InstantQuickText");
			this.menuItem_Main_Insert_InstantQuickText.Click += new System.EventHandler(this.menuItem_Main_Insert_QuickText_Click);
			// 
			// menuItem_Main_Insert_Text
			// 
			this.menuItem_Main_Insert_Text.Name = "menuItem_Main_Insert_Text";
			resources.ApplyResources(this.menuItem_Main_Insert_Text, "menuItem_Main_Insert_Text");
			this.menuItem_Main_Insert_Text.Click += new System.EventHandler(this.textToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_HTML
			// 
			this.menuItem_Main_Insert_HTML.Name = "menuItem_Main_Insert_HTML";
			resources.ApplyResources(this.menuItem_Main_Insert_HTML, "menuItem_Main_Insert_HTML");
			this.menuItem_Main_Insert_HTML.Click += new System.EventHandler(this.htmlToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_Table
			// 
			this.menuItem_Main_Insert_Table.Name = "menuItem_Main_Insert_Table";
			resources.ApplyResources(this.menuItem_Main_Insert_Table, "menuItem_Main_Insert_Table");
			this.menuItem_Main_Insert_Table.Click += new System.EventHandler(this.tableToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_Symbol
			// 
			this.menuItem_Main_Insert_Symbol.Name = "menuItem_Main_Insert_Symbol";
			resources.ApplyResources(this.menuItem_Main_Insert_Symbol, "menuItem_Main_Insert_Symbol");
			this.menuItem_Main_Insert_Symbol.Click += new System.EventHandler(this.symbolToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_Line
			// 
			this.menuItem_Main_Insert_Line.Name = "menuItem_Main_Insert_Line";
			resources.ApplyResources(this.menuItem_Main_Insert_Line, "menuItem_Main_Insert_Line");
			this.menuItem_Main_Insert_Line.Click += new System.EventHandler(this.lineToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_Variable
			// 
			this.menuItem_Main_Insert_Variable.Name = "menuItem_Main_Insert_Variable";
			resources.ApplyResources(this.menuItem_Main_Insert_Variable, "menuItem_Main_Insert_Variable");
			this.menuItem_Main_Insert_Variable.Click += new System.EventHandler(this.variableToolStripMenuItem_Click);
			// 
			// menuItem_Main_Insert_SMime_Key
			// 
			this.menuItem_Main_Insert_SMime_Key.Name = "menuItem_Main_Insert_SMime_Key";
			resources.ApplyResources(this.menuItem_Main_Insert_SMime_Key, "menuItem_Main_Insert_SMime_Key");
			this.menuItem_Main_Insert_SMime_Key.Click += new System.EventHandler(this.SMimeKeyToolStripMenu_Click);
			// 
			// menuItem_Main_Insert_PGP_Key
			// 
			this.menuItem_Main_Insert_PGP_Key.Name = "menuItem_Main_Insert_PGP_Key";
			resources.ApplyResources(this.menuItem_Main_Insert_PGP_Key, "menuItem_Main_Insert_PGP_Key");
			this.menuItem_Main_Insert_PGP_Key.Click += new System.EventHandler(this.PgpKeyToolStripMenu_Click);
			// 
			// menuItem_Main_Tools
			// 
			this.menuItem_Main_Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_Tools_SpellCheck,
            this.menuItem_Main_Tools_UseAutomaticSpellCheck,
            this.menuItem_Main_Tools_CheckSpelling,
            this.menuItem_Main_Tools_NextMisspelled,
            this.menuItem_Main_Tools_MarkAllMisspelled,
            this.menuItem_Main_Tools_Separator1,
            this.menuItem_Main_Tools_Translate});
			this.menuItem_Main_Tools.Name = "menuItem_Main_Tools";
			resources.ApplyResources(this.menuItem_Main_Tools, "menuItem_Main_Tools");
			this.menuItem_Main_Tools.DropDownOpening += new System.EventHandler(this.menuItem_Main_Tools_DropDownOpening);
			// 
			// menuItem_Main_Tools_SpellCheck
			// 
			this.menuItem_Main_Tools_SpellCheck.Name = "menuItem_Main_Tools_SpellCheck";
			resources.ApplyResources(this.menuItem_Main_Tools_SpellCheck, "menuItem_Main_Tools_SpellCheck");
			// 
			// menuItem_Main_Tools_UseAutomaticSpellCheck
			// 
			this.menuItem_Main_Tools_UseAutomaticSpellCheck.Name = "menuItem_Main_Tools_UseAutomaticSpellCheck";
			resources.ApplyResources(this.menuItem_Main_Tools_UseAutomaticSpellCheck, "menuItem_Main_Tools_UseAutomaticSpellCheck");
			this.menuItem_Main_Tools_UseAutomaticSpellCheck.Click += new System.EventHandler(this.menuItem_Main_Tools_UseAutomaticSpellCheck_Click);
			// 
			// menuItem_Main_Tools_CheckSpelling
			// 
			this.menuItem_Main_Tools_CheckSpelling.Name = "menuItem_Main_Tools_CheckSpelling";
			resources.ApplyResources(this.menuItem_Main_Tools_CheckSpelling, "menuItem_Main_Tools_CheckSpelling");
			this.menuItem_Main_Tools_CheckSpelling.Click += new System.EventHandler(this.checkSpellingToolStripMenuItem_Click);
			// 
			// menuItem_Main_Tools_NextMisspelled
			// 
			this.menuItem_Main_Tools_NextMisspelled.Name = "menuItem_Main_Tools_NextMisspelled";
			resources.ApplyResources(this.menuItem_Main_Tools_NextMisspelled, "menuItem_Main_Tools_NextMisspelled");
			this.menuItem_Main_Tools_NextMisspelled.Click += new System.EventHandler(this.nextMisspelledToolStripMenuItem_Click);
			// 
			// menuItem_Main_Tools_MarkAllMisspelled
			// 
			this.menuItem_Main_Tools_MarkAllMisspelled.Name = "menuItem_Context_CheckSpelling";
			resources.ApplyResources(this.menuItem_Main_Tools_MarkAllMisspelled, "menuItem_Main_Tools_MarkAllMisspelled");
			this.menuItem_Main_Tools_MarkAllMisspelled.Click += new System.EventHandler(this.markAllMisspelledToolStripMenuItem_Click);
			// 
			// menuItem_Main_Tools_Separator1
			// 
			this.menuItem_Main_Tools_Separator1.Name = "menuItem_Main_Tools_Separator1";
			resources.ApplyResources(this.menuItem_Main_Tools_Separator1, "menuItem_Main_Tools_Separator1");
			// 
			// menuItem_Main_Tools_Translate
			// 
			this.menuItem_Main_Tools_Translate.Name = "menuItem_Main_Tools_Translate";
			resources.ApplyResources(this.menuItem_Main_Tools_Translate, "menuItem_Main_Tools_Translate");
			this.menuItem_Main_Tools_Translate.Click += new System.EventHandler(this.menuItem_Main_Tools_Translate_Click);
			// 
			// menuItem_Main_Help
			// 
			this.menuItem_Main_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Main_Help_Content});
			this.menuItem_Main_Help.Name = "menuItem_Main_Help";
			resources.ApplyResources(this.menuItem_Main_Help, "menuItem_Main_Help");
			// 
			// menuItem_Main_Help_Content
			// 
			this.menuItem_Main_Help_Content.Name = "menuItem_Main_Help_Content";
			resources.ApplyResources(this.menuItem_Main_Help_Content, "menuItem_Main_Help_Content");
			this.menuItem_Main_Help_Content.Click += new System.EventHandler(this.menuItem_Main_Help_Content_Click);
			// 
			// menuItem_Send_SendAsMassMail
			// 
			this.menuItem_Send_SendAsMassMail.Name = "menuItem_Send_SendAsMassMail";
			resources.ApplyResources(this.menuItem_Send_SendAsMassMail, "menuItem_Send_SendAsMassMail");
			this.menuItem_Send_SendAsMassMail.Click += new System.EventHandler(this.menuItem_Send_SendAsMassMail_Click);
			// 
			// menuItem_Send_SendNow
			// 
			this.menuItem_Send_SendNow.Name = "menuItem_Send_SendNow";
			resources.ApplyResources(this.menuItem_Send_SendNow, "menuItem_Send_SendNow");
			this.menuItem_Send_SendNow.Click += new System.EventHandler(this.menuItem_Send_SendNow_Click);
			// 
			// menuItem_Send_DelayedSend
			// 
			this.menuItem_Send_DelayedSend.Name = "menuItem_Send_DelayedSend";
			resources.ApplyResources(this.menuItem_Send_DelayedSend, "menuItem_Send_DelayedSend");
			this.menuItem_Send_DelayedSend.Click += new System.EventHandler(this.menuItem_Send_DelayedSend_Click);
			// 
			// stripButton_Accounts
			// 
			this.stripButton_Accounts.AllowImageInvert = false;
			this.stripButton_Accounts.DropDownSplit = false;
			resources.ApplyResources(this.stripButton_Accounts, "stripButton_Accounts");
			this.stripButton_Accounts.Name = "stripButton_Accounts";
			this.stripButton_Accounts.NoAccountImage = null;
			this.stripButton_Accounts.AccountChanging += new System.EventHandler(this.toolStripButton_Accounts_AccountChanging);
			this.stripButton_Accounts.AccountChanged += new System.EventHandler(this.toolStripButton_Accounts_AccountChanged);
			// 
			// toolStrip_Dummy
			// 
			resources.ApplyResources(this.toolStrip_Dummy, "toolStrip_Dummy");
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Save);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Spellcheck);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Print);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Format);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Attachment);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Important);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Signatures);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_WatchForReply);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_AI);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_QuickTexts);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Encrypt);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Sign);
			this.toolStrip_Dummy.Controls.Add(this.stripSeparator_Mail1);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Flag);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Category);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_Classification);
			this.toolStrip_Dummy.Controls.Add(this.stripSeparator_Mail2);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_ReceiptRead);
			this.toolStrip_Dummy.Controls.Add(this.stripButton_ReceiptDelivery);
			toolStripItemGroup_Mail.GroupName = "mail";
			toolStripItemGroup_HtmlEditor.GroupName = "htmlEditor";
			this.toolStrip_Dummy.ItemGroups.Add(toolStripItemGroup_Mail);
			this.toolStrip_Dummy.ItemGroups.Add(toolStripItemGroup_HtmlEditor);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Save);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Spellcheck);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Print);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Format);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Attachment);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Important);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Signatures);
			this.toolStrip_Dummy.Items.Add(this.stripButton_WatchForReply);
			this.toolStrip_Dummy.Items.Add(this.stripButton_AI);
			this.toolStrip_Dummy.Items.Add(this.stripButton_QuickTexts);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Encrypt);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Sign);
			this.toolStrip_Dummy.Items.Add(this.stripSeparator_Mail1);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Flag);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Category);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Classification);
			this.toolStrip_Dummy.Items.Add(this.stripSeparator_Mail2);
			this.toolStrip_Dummy.Items.Add(this.stripButton_ReceiptRead);
			this.toolStrip_Dummy.Items.Add(this.stripButton_ReceiptDelivery);
			this.toolStrip_Dummy.Items.Add(this.stripButton_ReplyTo);
			this.toolStrip_Dummy.Items.Add(this.stripButton_Translate);
			this.toolStrip_Dummy.Name = "toolStrip_Dummy";
			this.toolStrip_Dummy.TabStop = false;
			// 
			// stripButton_Save
			// 
			this.stripButton_Save.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Save, "stripButton_Save");
			this.stripButton_Save.Name = "stripButton_Save";
			this.stripButton_Save.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_Save.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Save.Click += new System.EventHandler(this.stripButton_Save_Click);
			// 
			// stripButton_Spellcheck
			// 
			this.stripButton_Spellcheck.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Spellcheck, "stripButton_Spellcheck");
			this.stripButton_Spellcheck.Name = "stripButton_Spellcheck";
			this.stripButton_Spellcheck.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_Spellcheck.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Spellcheck.Click += new System.EventHandler(this.stripButton_Spellcheck_Click);
			// 
			// stripButton_Print
			// 
			this.stripButton_Print.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Print, "stripButton_Print");
			this.stripButton_Print.Name = "stripButton_Print";
			this.stripButton_Print.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_Print.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Print.Click += new System.EventHandler(this.stripButton_Print_Click);
			// 
			// stripButton_Format
			// 
			this.stripButton_Format.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Format_Html,
            this.menuItem_Format_Plaintext});
			this.stripButton_Format.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Format, "stripButton_Format");
			this.stripButton_Format.Name = "stripButton_Format";
			this.stripButton_Format.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_Format.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Format.Click += new System.EventHandler(this.stripButton_Format_Click);
			// 
			// menuItem_Format_Html
			// 
			this.menuItem_Format_Html.Checked = true;
			this.menuItem_Format_Html.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menuItem_Format_Html.Name = "menuItem_Format_Html";
			resources.ApplyResources(this.menuItem_Format_Html, "menuItem_Format_Html");
			this.menuItem_Format_Html.Click += new System.EventHandler(this.menuItem_Format_Html_Click);
			// 
			// menuItem_Format_Plaintext
			// 
			this.menuItem_Format_Plaintext.Name = "menuItem_Format_Plaintext";
			resources.ApplyResources(this.menuItem_Format_Plaintext, "menuItem_Format_Plaintext");
			this.menuItem_Format_Plaintext.Click += new System.EventHandler(this.menuItem_Format_Plaintext_Click);
			// 
			// stripButton_Attachment
			// 
			this.stripButton_Attachment.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Attachment, "stripButton_Attachment");
			this.stripButton_Attachment.Name = "stripButton_Attachment";
			this.stripButton_Attachment.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Attachment.Click += new System.EventHandler(this.stripButton_Attachment_Click);
			// 
			// stripButton_Important
			// 
			this.stripButton_Important.GroupKey = "mail";
			this.stripButton_Important.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Important_Low,
            this.menuItem_Important_Normal,
            this.menuItem_Important_High});
			resources.ApplyResources(this.stripButton_Important, "stripButton_Important");
			this.stripButton_Important.Name = "stripButton_Important";
			this.stripButton_Important.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Important.Click += new System.EventHandler(this.stripButton_Priority_Click);
			// 
			// menuItem_Important_Low
			// 
			this.menuItem_Important_Low.Name = "menuItem_Important_Low";
			resources.ApplyResources(this.menuItem_Important_Low, "menuItem_Important_Low");
			this.menuItem_Important_Low.Tag = MailClient.Mail.MailImportance.Low;
			this.menuItem_Important_Low.Click += new System.EventHandler(this.menuItem_Priority_Click);
			// 
			// menuItem_Important_Normal
			// 
			this.menuItem_Important_Normal.Name = "menuItem_Important_Normal";
			resources.ApplyResources(this.menuItem_Important_Normal, "menuItem_Important_Normal");
			this.menuItem_Important_Normal.Tag = MailClient.Mail.MailImportance.Normal;
			this.menuItem_Important_Normal.Checked = true;
			this.menuItem_Important_Normal.Click += new System.EventHandler(this.menuItem_Priority_Click);
			// 
			// menuItem_Important_High
			// 
			this.menuItem_Important_High.Name = "menuItem_Important_High";
			resources.ApplyResources(this.menuItem_Important_High, "menuItem_Important_High");
			this.menuItem_Important_High.Tag = MailClient.Mail.MailImportance.High;
			this.menuItem_Important_High.Click += new System.EventHandler(this.menuItem_Priority_Click);
			// 
			// stripButton_Signatures
			// 
			this.stripButton_Signatures.DropDownSplit = false;
			this.stripButton_Signatures.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Signatures, "stripButton_Signatures");
			this.stripButton_Signatures.Name = "stripButton_Signatures";
			this.stripButton_Signatures.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			// 
			// stripButton_WatchForReply
			// 
			this.stripButton_WatchForReply.CheckOnClick = true;
			this.stripButton_WatchForReply.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_WatchForReply_NotifyWhenReplied,
            this.menuItem_WatchForReply_NotifyWhenNotReplied});
			this.stripButton_WatchForReply.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_WatchForReply, "stripButton_WatchForReply");
			this.stripButton_WatchForReply.Name = "stripButton_WatchForReply";
			this.stripButton_WatchForReply.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_WatchForReply.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.WatchForReplyDropDownOpening);
			this.stripButton_WatchForReply.CheckedChanged += new System.EventHandler(this.WatchForReplyCheckedChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenReplied
			// 
			this.menuItem_WatchForReply_NotifyWhenReplied.CheckOnClick = true;
			this.menuItem_WatchForReply_NotifyWhenReplied.Name = "menuItem_WatchForReply_NotifyWhenReplied";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenReplied, "menuItem_WatchForReply_NotifyWhenReplied");
			this.menuItem_WatchForReply_NotifyWhenReplied.Click += new System.EventHandler(this.WatchForReplyNotifyWhenRepliedChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied.Name = "menuItem_WatchForReply_NotifyWhenNotReplied";
			this.menuItem_WatchForReply_NotifyWhenNotReplied.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NotRepliedSeparator,
            this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification});
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied, "menuItem_WatchForReply_NotifyWhenNotReplied");
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes, "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NotifyIn30Minutes;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour, "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NotifyIn1Hour;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours, "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NotifyIn3Hours;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday, "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NotifyLaterToday;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow, "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NotifyTomorrow;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days, "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NotifyIn3days;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek, "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek.Tag = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.NotifyInAWeek;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime, "menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NotRepliedSeparator
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NotRepliedSeparator.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NotRepliedSeparator";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NotRepliedSeparator, "menuItem_WatchForReply_NotifyWhenNotReplied_NotRepliedSeparator");
			// 
			// menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification
			// 
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked = true;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Name = "menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification";
			resources.ApplyResources(this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification, "menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification");
			this.menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Click += new System.EventHandler(this.WatchForReplyNotifyTimeChanged);
			// 
			// stripButton_AI
			// 
			this.stripButton_AI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_AI_Generate,
            this.menuItem_AI_ReplyWithAI,
            this.menuItem_AI_Shorten,
            this.menuItem_AI_Lengthen,
            this.menuItem_AI_Proofread,
            this.menuItem_AI_Rephrase,
            this.menuItem_AI_ChangeTone,
            this.menuItem_AI_RewriteInMyVoice,
            this.menuItem_AI_Translate});
			this.stripButton_AI.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_AI, "stripButton_AI");
			this.stripButton_AI.Name = "stripButton_AI";
			this.stripButton_AI.Tag = MailClient.Protocols.AI.AIInstruction.None;
			this.stripButton_AI.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_AI.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_Generate
			// 
			this.menuItem_AI_Generate.Name = "menuItem_AI_Generate";
			resources.ApplyResources(this.menuItem_AI_Generate, "menuItem_AI_Generate");
			this.menuItem_AI_Generate.Tag = MailClient.Protocols.AI.AIInstruction.None;
			this.menuItem_AI_Generate.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_ReplyWithAI
			// 
			this.menuItem_AI_ReplyWithAI.Name = "menuItem_AI_ReplyWithAI";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI, "menuItem_AI_ReplyWithAI");
			this.menuItem_AI_ReplyWithAI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_AI_ReplyWithAI_Reply,
            this.menuItem_AI_ReplyWithAI_ThankYou,
            this.menuItem_AI_ReplyWithAI_NotInterested,
            this.menuItem_AI_ReplyWithAI_TellMeMore,
            this.menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse});
			this.menuItem_AI_ReplyWithAI.Tag = MailClient.Protocols.AI.ReplyWithAI.Reply;
			// 
			// menuItem_AI_ReplyWithAI_Reply
			// 
			this.menuItem_AI_ReplyWithAI_Reply.Name = "menuItem_AI_ReplyWithAI_Reply";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_Reply, "menuItem_AI_ReplyWithAI_Reply");
			this.menuItem_AI_ReplyWithAI_Reply.Tag = MailClient.Protocols.AI.ReplyWithAI.Reply;
			this.menuItem_AI_ReplyWithAI_Reply.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_ReplyWithAI_ThankYou
			// 
			this.menuItem_AI_ReplyWithAI_ThankYou.Name = "menuItem_AI_ReplyWithAI_ThankYou";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_ThankYou, "menuItem_AI_ReplyWithAI_ThankYou");
			this.menuItem_AI_ReplyWithAI_ThankYou.Tag = MailClient.Protocols.AI.ReplyWithAI.ThankYou;
			this.menuItem_AI_ReplyWithAI_ThankYou.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_ReplyWithAI_TellMeMore
			// 
			this.menuItem_AI_ReplyWithAI_TellMeMore.Name = "menuItem_AI_ReplyWithAI_TellMeMore";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_TellMeMore, "menuItem_AI_ReplyWithAI_TellMeMore");
			this.menuItem_AI_ReplyWithAI_TellMeMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_AI_ReplyWithAI_TellMeMore_Interested,
            this.menuItem_AI_ReplyWithAI_TellMeMore_NotSure});
			this.menuItem_AI_ReplyWithAI_TellMeMore.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMore;
			this.menuItem_AI_ReplyWithAI_TellMeMore.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_ReplyWithAI_TellMeMore_Interested
			// 
			this.menuItem_AI_ReplyWithAI_TellMeMore_Interested.Name = "menuItem_AI_ReplyWithAI_TellMeMore_Interested";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_TellMeMore_Interested, "menuItem_AI_ReplyWithAI_TellMeMore_Interested");
			this.menuItem_AI_ReplyWithAI_TellMeMore_Interested.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMore;
			this.menuItem_AI_ReplyWithAI_TellMeMore_Interested.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_ReplyWithAI_TellMeMore_NotSure
			// 
			this.menuItem_AI_ReplyWithAI_TellMeMore_NotSure.Name = "menuItem_AI_ReplyWithAI_TellMeMore_NotSure";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_TellMeMore_NotSure, "menuItem_AI_ReplyWithAI_TellMeMore_NotSure");
			this.menuItem_AI_ReplyWithAI_TellMeMore_NotSure.Tag = MailClient.Protocols.AI.ReplyWithAI.TellMeMoreNotSure;
			this.menuItem_AI_ReplyWithAI_TellMeMore_NotSure.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_ReplyWithAI_NotInterested
			// 
			this.menuItem_AI_ReplyWithAI_NotInterested.Name = "menuItem_AI_ReplyWithAI_NotInterested";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_NotInterested, "menuItem_AI_ReplyWithAI_NotInterested");
			this.menuItem_AI_ReplyWithAI_NotInterested.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime,
            this.menuItem_AI_ReplyWithAI_NotInterested_Never});
			this.menuItem_AI_ReplyWithAI_NotInterested.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterested;
			this.menuItem_AI_ReplyWithAI_NotInterested.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime
			// 
			this.menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime.Name = "menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime, "menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime");
			this.menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterestedMaybeNextTime;
			this.menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_ReplyWithAI_NotInterested_Never
			// 
			this.menuItem_AI_ReplyWithAI_NotInterested_Never.Name = "menuItem_AI_ReplyWithAI_NotInterested_Never";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_NotInterested_Never, "menuItem_AI_ReplyWithAI_NotInterested_Never");
			this.menuItem_AI_ReplyWithAI_NotInterested_Never.Tag = MailClient.Protocols.AI.ReplyWithAI.NotInterested;
			this.menuItem_AI_ReplyWithAI_NotInterested_Never.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse
			// 
			this.menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse.Name = "menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse";
			resources.ApplyResources(this.menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse, "menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse");
			this.menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse.Tag = MailClient.Protocols.AI.ReplyWithAI.ResolveWithSomeoneElse;
			this.menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse.Click += new System.EventHandler(this.menuItem_AI_ReplyWithAI_Click);
			// 
			// menuItem_AI_Shorten
			// 
			this.menuItem_AI_Shorten.Name = "menuItem_AI_Shorten";
			resources.ApplyResources(this.menuItem_AI_Shorten, "menuItem_AI_Shorten");
			this.menuItem_AI_Shorten.Tag = MailClient.Protocols.AI.AIInstruction.Shorten;
			this.menuItem_AI_Shorten.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_Lengthen
			// 
			this.menuItem_AI_Lengthen.Name = "menuItem_AI_Lengthen";
			resources.ApplyResources(this.menuItem_AI_Lengthen, "menuItem_AI_Lengthen");
			this.menuItem_AI_Lengthen.Tag = MailClient.Protocols.AI.AIInstruction.Lengthen;
			this.menuItem_AI_Lengthen.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_Proofread
			// 
			this.menuItem_AI_Proofread.Name = "menuItem_AI_Proofread";
			resources.ApplyResources(this.menuItem_AI_Proofread, "menuItem_AI_Proofread");
			this.menuItem_AI_Proofread.Tag = MailClient.Protocols.AI.AIInstruction.Proofread;
			this.menuItem_AI_Proofread.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_Rephrase
			// 
			this.menuItem_AI_Rephrase.Name = "menuItem_AI_Rephrase";
			resources.ApplyResources(this.menuItem_AI_Rephrase, "menuItem_AI_Rephrase");
			this.menuItem_AI_Rephrase.Tag = MailClient.Protocols.AI.AIInstruction.Rephrase;
			this.menuItem_AI_Rephrase.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_ChangeTone
			// 
			this.menuItem_AI_ChangeTone.Name = "menuItem_AI_ChangeTone";
			resources.ApplyResources(this.menuItem_AI_ChangeTone, "menuItem_AI_ChangeTone");
			this.menuItem_AI_ChangeTone.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_AI_ChangeTone_Friendly,
            this.menuItem_AI_ChangeTone_Formal,
            this.menuItem_AI_ChangeTone_Strict});
			// 
			// menuItem_AI_ChangeTone_Friendly
			// 
			this.menuItem_AI_ChangeTone_Friendly.Name = "menuItem_AI_ChangeTone_Friendly";
			resources.ApplyResources(this.menuItem_AI_ChangeTone_Friendly, "menuItem_AI_ChangeTone_Friendly");
			this.menuItem_AI_ChangeTone_Friendly.Tag = MailClient.Protocols.AI.AIInstruction.Rephrase;
			this.menuItem_AI_ChangeTone_Friendly.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_ChangeTone_Formal
			// 
			this.menuItem_AI_ChangeTone_Formal.Name = "menuItem_AI_ChangeTone_Formal";
			resources.ApplyResources(this.menuItem_AI_ChangeTone_Formal, "menuItem_AI_ChangeTone_Formal");
			this.menuItem_AI_ChangeTone_Formal.Tag = MailClient.Protocols.AI.AIInstruction.Rephrase;
			this.menuItem_AI_ChangeTone_Formal.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_ChangeTone_Strict
			// 
			this.menuItem_AI_ChangeTone_Strict.Name = "menuItem_AI_ChangeTone_Strict";
			resources.ApplyResources(this.menuItem_AI_ChangeTone_Strict, "menuItem_AI_ChangeTone_Strict");
			this.menuItem_AI_ChangeTone_Strict.Tag = MailClient.Protocols.AI.AIInstruction.Rephrase;
			this.menuItem_AI_ChangeTone_Strict.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_RewriteInMyVoice
			// 
			this.menuItem_AI_RewriteInMyVoice.Name = "menuItem_AI_RewriteInMyVoice";
			resources.ApplyResources(this.menuItem_AI_RewriteInMyVoice, "menuItem_AI_RewriteInMyVoice");
			this.menuItem_AI_RewriteInMyVoice.Tag = MailClient.Protocols.AI.AIInstruction.RewriteInMyVoice;
			this.menuItem_AI_RewriteInMyVoice.Click += new System.EventHandler(this.AIAction);
			// 
			// menuItem_AI_Translate
			// 
			this.menuItem_AI_Translate.Name = "menuItem_AI_Translate";
			resources.ApplyResources(this.menuItem_AI_Translate, "menuItem_AI_Translate");
			this.menuItem_AI_Translate.Tag = MailClient.Protocols.AI.AIInstruction.Translate;
			this.menuItem_AI_Translate.Click += new System.EventHandler(this.AIAction);
			// 
			// stripButton_QuickTexts
			// 
			this.stripButton_QuickTexts.DropDownSplit = false;
			this.stripButton_QuickTexts.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_QuickTexts, "stripButton_QuickTexts");
			this.stripButton_QuickTexts.Name = "stripButton_QuickTexts";
			this.stripButton_QuickTexts.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			// 
			// stripButton_Encrypt
			// 
			this.stripButton_Encrypt.CheckOnClick = true;
			this.stripButton_Encrypt.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Encrypt, "stripButton_Encrypt");
			this.stripButton_Encrypt.Name = "stripButton_Encrypt";
			this.stripButton_Encrypt.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Encrypt.CheckedChanged += new System.EventHandler(this.StripButton_Encrypt_CheckedChanged);
			// 
			// stripButton_Sign
			// 
			this.stripButton_Sign.CheckOnClick = true;
			this.stripButton_Sign.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Sign, "stripButton_Sign");
			this.stripButton_Sign.Name = "stripButton_Sign";
			this.stripButton_Sign.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Sign.CheckedChanged += new System.EventHandler(this.StripButton_Sign_CheckedChanged);
			// 
			// stripSeparator_Mail1
			// 
			this.stripSeparator_Mail1.GroupKey = "mail";
			resources.ApplyResources(this.stripSeparator_Mail1, "stripSeparator_Mail1");
			this.stripSeparator_Mail1.Name = "stripSeparator_Mail1";
			// 
			// stripButton_Flag
			// 
			this.stripButton_Flag.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Flag, "stripButton_Flag");
			this.stripButton_Flag.Name = "stripButton_Flag";
			this.stripButton_Flag.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_Flag.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Flag.Click += new System.EventHandler(this.stripButton_Flag_Click);
			// 
			// stripButton_Category
			// 
			this.stripButton_Category.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			resources.ApplyResources(this.stripButton_Category, "stripButton_Category");
			this.stripButton_Category.GroupKey = "mail";
			this.stripButton_Category.Name = "stripButton_Category";
			this.stripButton_Category.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_Category.CategoriesChanged += new System.EventHandler<MailClient.UI.Categories.CategoryChangedEventArgs>(this.stripButton_Category_CategoriesChanged);
			// 
			// stripButton_Classification
			// 
			this.stripButton_Classification.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Classification, "stripButton_Classification");
			this.stripButton_Classification.Name = "stripButton_Classification";
			this.stripButton_Classification.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_Classification.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Classification.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.menuItem_Main_Message_Classification_DropDownOpening);
			this.stripButton_Classification.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuItem_Main_Message_Classification_DropDownItemClicked);
			// 
			// stripSeparator_Mail2
			// 
			this.stripSeparator_Mail2.GroupKey = "mail";
			resources.ApplyResources(this.stripSeparator_Mail2, "stripSeparator_Mail2");
			this.stripSeparator_Mail2.Name = "stripSeparator_Mail2";
			this.stripSeparator_Mail2.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			// 
			// stripButton_ReceiptRead
			// 
			this.stripButton_ReceiptRead.CheckOnClick = true;
			this.stripButton_ReceiptRead.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_ReceiptRead, "stripButton_ReceiptRead");
			this.stripButton_ReceiptRead.Name = "stripButton_ReceiptRead";
			this.stripButton_ReceiptRead.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_ReceiptRead.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_ReceiptRead.Click += new System.EventHandler(this.stripButton_ReceiptRead_Click);
			// 
			// stripButton_ReceiptDelivery
			// 
			this.stripButton_ReceiptDelivery.CheckOnClick = true;
			this.stripButton_ReceiptDelivery.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_ReceiptDelivery, "stripButton_ReceiptDelivery");
			this.stripButton_ReceiptDelivery.Name = "stripButton_ReceiptDelivery";
			this.stripButton_ReceiptDelivery.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_ReceiptDelivery.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_ReceiptDelivery.Click += new System.EventHandler(this.stripButton_ReceiptDelivery_Click);
			// 
			// stripButton_ReplyTo
			// 
			this.stripButton_ReplyTo.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_ReplyTo, "stripButton_ReplyTo");
			this.stripButton_ReplyTo.Name = "stripButton_ReplyTo";
			this.stripButton_ReplyTo.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_ReplyTo.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_ReplyTo.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.stripButton_ReplyTo_DropDownOpening);
			this.stripButton_ReplyTo.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ReplyTo_DropDownItemClicked);
			this.stripButton_ReplyTo.Click += new System.EventHandler(this.StripButton_ReplyTo_Click);
			// 
			// stripButton_Translate
			// 
			this.stripButton_Translate.GroupKey = "mail";
			resources.ApplyResources(this.stripButton_Translate, "stripButton_Translate");
			this.stripButton_Translate.Name = "stripButton_Translate";
			this.stripButton_Translate.Position = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.stripButton_Translate.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Translate.Click += new System.EventHandler(this.stripButton_Translate_Click);
			// 
			// controlToolStrip_Caption
			// 
			resources.ApplyResources(this.controlToolStrip_Caption, "controlToolStrip_Caption");
			this.controlToolStrip_Caption.Controls.Add(this.toolStripButton_Menu);
			this.controlToolStrip_Caption.Items.Add(this.toolStripButton_Menu);
			this.controlToolStrip_Caption.Name = "controlToolStrip_Caption";
			this.controlToolStrip_Caption.MoreButtonKind = MailClient.Common.UI.Controls.ControlToolStrip.MoreButtonVisibility.Right;
			// 
			// controlMessageEditor
			// 
			this.controlMessageEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.controlMessageEditor, "controlMessageEditor");
			this.controlMessageEditor.Name = "controlMessageEditor";
			this.controlMessageEditor.ToolBarCustomizeNeeded += new System.EventHandler(this.controlMessageEditor_ToolBarCustomizeNeeded);
			this.controlMessageEditor.ToolBarChanged += new System.EventHandler(this.controlMessageEditor_ToolBarChanged);
			this.controlMessageEditor.FormattingApplied += new System.EventHandler(this.controlMessageEditor_FormattingApplied);
			this.controlMessageEditor.Paint += new System.Windows.Forms.PaintEventHandler(this.controlMessageEditor_Paint);
			this.controlMessageEditor.ZoomChanged += new System.EventHandler<System.EventArgs>(this.controlMessageEditor_ZoomChanged);
			// 
			// toolStripItemsLoader_MailItems
			// 
			this.toolStripItemsLoader_MailItems.HiddenItemPosition = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.toolStripItemsLoader_MailItems.IgnoredGroups = "customize";
			this.toolStripItemsLoader_MailItems.SettingsKey = "toolStripItems_formSendMail";
			// 
			// toolStripItemsLoader_EditorItems
			// 
			this.toolStripItemsLoader_EditorItems.HiddenItemPosition = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.CenterRight;
			this.toolStripItemsLoader_EditorItems.IgnoredGroups = "customize;mail";
			this.toolStripItemsLoader_EditorItems.SettingsKey = "toolStripItems_HtmlEditor";
			// 
			// certificateLoader
			// 
			this.certificateLoader.WorkerSupportsCancellation = true;
			this.certificateLoader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.certificateLoader_DoWork);
			this.certificateLoader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.certificateLoader_RunWorkerCompleted);
			// 
			// atMentionPopupHelper
			// 
			this.atMentionPopupHelper.DropShadowEnabled = false;
			this.atMentionPopupHelper.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.atMentionPopupHelper.Name = "atMentionPopupHelper";
			// 
			// colonEmojiPopupWindowHelper
			// 
			this.colonEmojiPopupWindowHelper.DropShadowEnabled = false;
			this.colonEmojiPopupWindowHelper.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.colonEmojiPopupWindowHelper.Name = "colonEmojiPopupWindowHelper";
			// 
			// formSendMail
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.CaptionToolStrip = this.controlToolStrip_Caption;
			this.ShowIcon = false;
			this.Controls.Add(this.stripButton_ReplyTo);
			this.Controls.Add(this.controlMessageEditor);
			this.Controls.Add(this.controlToolStrip_Caption);
			this.Controls.Add(this.toolStrip_Dummy);
			this.Controls.Add(this.tableLayoutPanel);
			this.DrawHorizontalLine = false;
			this.IconLight = ((System.Drawing.Icon)(resources.GetObject("$this.IconLight")));
			this.KeyPreview = true;
			this.Name = "formSendMail";
			this.realPosition1.SetRestoreLocation(this, true);
			this.Activated += new System.EventHandler(this.formSendMail_Activated);
			this.Deactivate += new System.EventHandler(this.formSendMail_Deactivate);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formSendMail_FormClosing);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.formSendMail_DragEnter);
			this.Controls.SetChildIndex(this.tableLayoutPanel, 0);
			this.Controls.SetChildIndex(this.toolStrip_Dummy, 0);
			this.Controls.SetChildIndex(this.controlToolStrip_Caption, 0);
			this.Controls.SetChildIndex(this.controlMessageEditor, 0);
			this.Controls.SetChildIndex(this.panel_Content, 0);
			this.Controls.SetChildIndex(this.stripButton_ReplyTo, 0);
			this.toolStrip_Left.ResumeLayout(false);
			this.toolStrip_Left.PerformLayout();
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.realPosition1)).EndInit();
			this.toolStrip_Dummy.ResumeLayout(false);
			this.toolStrip_Dummy.PerformLayout();
			this.controlToolStrip_Caption.ResumeLayout(false);
			this.controlToolStrip_Caption.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	#endregion

		private ToolStripItemsLoader toolStripItemsLoader_MailItems;
		private ToolStripItemsLoader toolStripItemsLoader_EditorItems;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Print;
		private MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMailAccounts stripButton_Accounts;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_ReplyTo;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Format;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Translate;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Encrypt;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip toolStrip_Dummy;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Save;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Attachment;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Spellcheck;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip controlToolStrip_Caption;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Sign;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Important;
		public MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Signatures;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_QuickTexts;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_ReceiptRead;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_ReceiptDelivery;
		public MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Flag;
		public MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Classification;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripSeparator stripSeparator_Mail1;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripSeparator stripSeparator_Mail2;
		private MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonCategory stripButton_Category;
		private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel;
		private MailClient.Common.UI.Controls.RightAlignedLabel labelSubject;
		private System.Windows.Forms.Label label_AddingImages;
		public MailClient.UI.Controls.TextBox.ControlSpellCheckTextBoxWithVariable textSubject;
		private MailClient.UI.Controls.controlMessageEditor controlMessageEditor;
		private MailClient.UI.Controls.ControlAttachmentsMail controlAttachments;
		private System.Windows.Forms.Timer timerAutoSave;
		private MailClient.RestoreState.RealPosition realPosition1;
		private MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMenu toolStripButton_Menu;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_File_SaveAs_SeparatorSaveAs;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_File_Separator1;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_File_Separator2;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Edit_Separator1;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Edit_Separator2;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Edit_Separator3;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Tools_Separator1;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Message_Separator1;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Message_Separator2;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Message_Separator3;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Message_Separator5;
		private System.Windows.Forms.ToolStripSeparator menuItem_Main_Message_Separator4;
		public MailClient.UI.Controls.TextBox.ControlContactTextBoxWithLinkLabelAndMentions textTo;
		public MailClient.UI.Controls.TextBox.ControlContactTextBox textCC;
		public MailClient.UI.Controls.TextBox.ControlContactTextBox textBCC;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton toolStripLookButtonTo;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton toolStripLookButtonCc;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton toolStripLookButtonBcc;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_File;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_File_Save;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_File_SaveAs;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_File_SaveAs_Save;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_File_SaveAs_SaveAsQuickText;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_File_SaveAs_SaveAsTemplate;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_File_Print;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_File_Close;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_Undo;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_Redo;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_Cut;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_Copy;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_Paste;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_PasteAsText;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_PasteAsQuote;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_SelectAll;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_Find;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_Replace;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Edit_EditHtml;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_Send;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_SendMassMail;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_DelayedSend;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_FollowUp;
		public MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory menuItem_Main_Message_Tag;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_Classification;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_SendReplies;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_ReadReceipt;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_DeliveryReceipt;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_Format;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_Format_HTML;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_Format_PlainText;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_PgpFormat;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_PgpFormat_Autoselect;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_PgpFormat_PgpInline;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_PgpFormat_PgpMime;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Message_Delete;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_Signature;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_QuickText;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_DateTime;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_File;
		internal MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_Image;
		internal MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_ImageAsLink;
		internal MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_Link;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_InstantQuickText;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_Text;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_HTML;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_Table;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_Symbol;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_Line;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Insert_Variable;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Main_Insert_SMime_Key;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Main_Insert_PGP_Key;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Tools;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Tools_SpellCheck;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Tools_UseAutomaticSpellCheck;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Tools_CheckSpelling;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Tools_NextMisspelled;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Tools_MarkAllMisspelled;
		internal MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Tools_Translate;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Help;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Main_Help_Content;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Send_SendAsMassMail;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Send_SendNow;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Send_DelayedSend;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Format_Html;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Format_Plaintext;
		private MailClient.UI.Controls.Mail.MailAtMentionPopupWindowHelper atMentionPopupHelper;
		private System.ComponentModel.BackgroundWorker certificateLoader;
		private MailClient.UI.Controls.Mail.MailColonEmojiPopupWindowHelper colonEmojiPopupWindowHelper;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_WatchForReply;
		public MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenReplied;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_WatchForReply_NotifyWhenNotReplied;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn30Minutes;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn1Hour;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3Hours;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NotifyLaterToday;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NotifyTomorrow;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NotifyIn3days;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NotifyInAWeek;
		public System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NotifyPickDateAndTime;
		private System.Windows.Forms.ToolStripSeparator menuItem_WatchForReply_NotifyWhenNotReplied_NotRepliedSeparator;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_AI;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_Generate;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_Reply;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_ThankYou;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_TellMeMore;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_TellMeMore_Interested;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_TellMeMore_NotSure;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_NotInterested;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_NotInterested_MaybeNextTime;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_NotInterested_Never;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ReplyWithAI_ResolveWithSomeoneElse;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_Shorten;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_Lengthen;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_Proofread;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_Rephrase;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ChangeTone;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ChangeTone_Friendly;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ChangeTone_Formal;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_ChangeTone_Strict;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_RewriteInMyVoice;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AI_Translate;
		public MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Important_Low;
		public MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Important_Normal;
		public MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Important_High;

	}
}

#pragma warning restore IDE1006
