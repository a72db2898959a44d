using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using InternetProtocol;
using MailClient.Attachments;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlToolStrip;
using HtmlEditorControl;
using MailClient.Accounts.IM;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Protocols.Jabber;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.Storage;
using MailClient.UI.Forms;
using MailClient.Settings;
using MailClient.QuickActions;
using MailClient.Utils;
using MailClient.Utils.Text;
using static MailClient.Extensions;
#if OS_WINDOWS
#else
using MacBridge;
#endif
namespace MailClient.UI.Controls.Chat
{
	public partial class ControlChat : UserControl, MailClient.Storage.Views.IUIDispatcher
	{
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlChat));
			this.menuStripWebBrowser = new MailClient.Common.UI.Controls.ContextMenuStripEx(this.components);
			this.menuItem_WebBrowser_OpenImage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_DownloadImage = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_WebBrowser_CopyLinkAddress = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_Copy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_SelectAll = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_ReplyInThread = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_AddReaction = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_Save = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_RemindMe = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_Invite = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_WebBrowser_Delete = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.tableLayoutPanel = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.stripButton_Send = new ControlToolStripButtonSendMessage();
			this.stripButton_CancelEdit = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.timerActivity = new System.Windows.Forms.Timer(this.components);
			this.webBrowser = new MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelOverlay = new System.Windows.Forms.Panel();
			this.menuItem_WebBrowser_Share = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.textMessage = new controlMessageEditor();
			this.controlAttachments = new ControlAttachmentsNonMail();
			this.stripButton_Attachment = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.stripButton_Mentions = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.labelTyping = new MailClient.Common.UI.Controls.LabelEx();
			this.menuStripWebBrowser.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStripWebBrowser
			// 
			this.menuStripWebBrowser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_WebBrowser_OpenImage,
            this.menuItem_WebBrowser_DownloadImage,
            this.menuItem_WebBrowser_CopyLinkAddress,
            this.menuItem_WebBrowser_Copy,
            this.menuItem_WebBrowser_SelectAll,
            this.menuItem_WebBrowser_Separator1,
            this.menuItem_WebBrowser_ReplyInThread,
            this.menuItem_WebBrowser_AddReaction,
            this.menuItem_WebBrowser_Save,
            this.menuItem_WebBrowser_RemindMe,
            this.menuItem_WebBrowser_Invite,
            this.menuItem_WebBrowser_Delete});
			this.menuStripWebBrowser.Name = "menuStripWebBrowser";
			resources.ApplyResources(this.menuStripWebBrowser, "menuStripWebBrowser");
			// 
			// menuItem_WebBrowser_OpenImage
			// 
			this.menuItem_WebBrowser_OpenImage.Name = "menuItem_WebBrowser_OpenImage";
			resources.ApplyResources(this.menuItem_WebBrowser_OpenImage, "menuItem_WebBrowser_OpenImage");
			this.menuItem_WebBrowser_OpenImage.Click += new System.EventHandler(this.MenuItem_WebBrowser_OpenImage_Click);
			// 
			// menuItem_WebBrowser_DownloadImage
			// 
			this.menuItem_WebBrowser_DownloadImage.Name = "menuItem_WebBrowser_DownloadImage";
			resources.ApplyResources(this.menuItem_WebBrowser_DownloadImage, "menuItem_WebBrowser_DownloadImage");
			this.menuItem_WebBrowser_DownloadImage.Click += new System.EventHandler(this.MenuItem_WebBrowser_DownloadImage_Click);
			// 
			// menuItem_WebBrowser_Separator1
			// 
			this.menuItem_WebBrowser_Separator1.Name = "menuItem_WebBrowser_Separator1";
			resources.ApplyResources(this.menuItem_WebBrowser_Separator1, "menuItem_WebBrowser_Separator1");
			// 
			// menuItem_WebBrowser_CopyLinkAddress
			// 
			this.menuItem_WebBrowser_CopyLinkAddress.Name = "menuItem_WebBrowser_CopyLinkAddress";
			resources.ApplyResources(this.menuItem_WebBrowser_CopyLinkAddress, "menuItem_WebBrowser_CopyLinkAddress");
			this.menuItem_WebBrowser_CopyLinkAddress.Click += new System.EventHandler(this.copyLinkAddressToolStripMenuItem_Click);
			// 
			// menuItem_WebBrowser_Copy
			// 
			this.menuItem_WebBrowser_Copy.Name = "menuItem_WebBrowser_Copy";
			resources.ApplyResources(this.menuItem_WebBrowser_Copy, "menuItem_WebBrowser_Copy");
			this.menuItem_WebBrowser_Copy.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
			// 
			// menuItem_WebBrowser_SelectAll
			// 
			this.menuItem_WebBrowser_SelectAll.Name = "menuItem_WebBrowser_SelectAll";
			resources.ApplyResources(this.menuItem_WebBrowser_SelectAll, "menuItem_WebBrowser_SelectAll");
			this.menuItem_WebBrowser_SelectAll.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.controlAttachments, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.textMessage, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.labelTyping, 0, 2);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// stripButton_Send
			// 
			resources.ApplyResources(this.stripButton_Send, "stripButton_Send");
			this.stripButton_Send.IsHighlighted = true;
			this.stripButton_Send.Name = "stripButton_Send";
			this.stripButton_Send.Click += new System.EventHandler(this.stripButton_Send_Click);
			this.stripButton_Send.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Picture;
			// 
			// stripButton_CancelEdit
			// 
			resources.ApplyResources(this.stripButton_CancelEdit, "stripButton_CancelEdit");
			this.stripButton_CancelEdit.Name = "stripButton_CancelEdit";
			this.stripButton_CancelEdit.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Text;
			this.stripButton_CancelEdit.Visible = false;
			this.stripButton_CancelEdit.Click += new System.EventHandler(this.stripButton_CancelEdit_Click);
			// 
			// timerActivity
			// 
			this.timerActivity.Interval = 8000;
			this.timerActivity.Tick += new System.EventHandler(this.timerActivity_Tick);
			// 
			// webBrowser
			// 
			this.webBrowser.ContextMenuStrip = this.menuStripWebBrowser;
			this.webBrowser.DefaultBackColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.webBrowser, "webBrowser");
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.SizeChanged += new System.EventHandler(this.webBrowser_SizeChanged);
			this.webBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowser_PreviewKeyDown);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panelOverlay);
			this.panel1.Controls.Add(this.webBrowser);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panelOverlay
			// 
			resources.ApplyResources(this.panelOverlay, "panelOverlay");
			this.panelOverlay.Name = "panelOverlay";
			// 
			// textMessage
			// 
			this.textMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.textMessage, "textMessage");
			this.textMessage.Name = "textMessage";
			this.textMessage.Tag = "advanced";
			this.textMessage.UseImageEmoticons = false;
			this.textMessage.ShowInsertVariable = false;
			this.textMessage.AllowImageInsertion = false;
			this.textMessage.Visible = false;
			this.textMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textMessage.TextBoxMode = true;
			this.textMessage.Enter += new System.EventHandler(this.textMessage_Enter);
			this.textMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textMessage_KeyDown);
			this.textMessage.Leave += new System.EventHandler(this.textMessage_Leave);
			this.textMessage.PasteNeeded += new System.EventHandler<PasteNeededEventArgs>(this.testMessage_PasteNeeded);
			this.textMessage.ShowPasteAsQuote = false;
			// 
			// controlAttachments
			// 
			this.controlAttachments.AllowDrop = true;
			resources.ApplyResources(this.controlAttachments, "controlAttachments");
			this.controlAttachments.Name = "controlAttachments";
			this.controlAttachments.Tag = "";
			this.controlAttachments.ItemsChanged += new System.EventHandler(this.controlAttachments_AttachmentsChanged);
			// 
			// stripButton_Attachment
			// 
			resources.ApplyResources(this.stripButton_Attachment, "stripButton_Attachment");
			this.stripButton_Attachment.Name = "stripButton_Attachment";
			this.stripButton_Attachment.GroupKey = "nonFormat";
			this.stripButton_Attachment.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Picture;
			this.stripButton_Attachment.Click += new System.EventHandler(this.stripButton_Attachment_Click);
			// 
			// stripButton_Mentions
			// 
			resources.ApplyResources(this.stripButton_Mentions, "stripButton_Mentions");
			this.stripButton_Mentions.Name = "stripButton_Mentions";
			this.stripButton_Mentions.GroupKey = "nonFormat";
			this.stripButton_Mentions.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Picture;
			this.stripButton_Mentions.Click += new System.EventHandler(this.stripButton_Mentions_Click);
			// 
			// menuItem_WebBrowser_ReplyInThread
			// 
			this.menuItem_WebBrowser_ReplyInThread.Name = "menuItem_WebBrowser_ReplyInThread";
			resources.ApplyResources(this.menuItem_WebBrowser_ReplyInThread, "menuItem_WebBrowser_ReplyInThread");
			this.menuItem_WebBrowser_ReplyInThread.Click += new System.EventHandler(this.menuItem_WebBrowser_ReplyInThread_Click);
			// 
			// menuItem_WebBrowser_AddReaction
			// 
			this.menuItem_WebBrowser_AddReaction.Name = "menuItem_WebBrowser_AddReaction";
			resources.ApplyResources(this.menuItem_WebBrowser_AddReaction, "menuItem_WebBrowser_AddReaction");
			this.menuItem_WebBrowser_AddReaction.Click += new System.EventHandler(this.menuItem_WebBrowser_AddReaction_Click);
			// 
			// menuItem_WebBrowser_Share
			// 
			this.menuItem_WebBrowser_Share.Name = "menuItem_WebBrowser_Share";
			resources.ApplyResources(this.menuItem_WebBrowser_Share, "menuItem_WebBrowser_Share");
			// 
			// menuItem_WebBrowser_Save
			// 
			this.menuItem_WebBrowser_Save.Name = "menuItem_WebBrowser_Save";
			resources.ApplyResources(this.menuItem_WebBrowser_Save, "menuItem_WebBrowser_Save");
			this.menuItem_WebBrowser_Save.Click += new System.EventHandler(this.menuItem_WebBrowser_Save_Click);
			// 
			// menuItem_WebBrowser_RemindMe
			// 
			this.menuItem_WebBrowser_RemindMe.Name = "menuItem_WebBrowser_RemindMe";
			resources.ApplyResources(this.menuItem_WebBrowser_RemindMe, "menuItem_WebBrowser_RemindMe");
			this.menuItem_WebBrowser_RemindMe.Click += new System.EventHandler(this.menuItem_WebBrowser_RemindMe_Click);
			// 
			// menuItem_WebBrowser_Invite
			// 
			this.menuItem_WebBrowser_Invite.Name = "menuItem_WebBrowser_Invite";
			resources.ApplyResources(this.menuItem_WebBrowser_Invite, "menuItem_WebBrowser_Invite");
			this.menuItem_WebBrowser_Invite.Click += new System.EventHandler(this.menuItem_WebBrowser_Invite_Click);
			// 
			// menuItem_WebBrowser_Delete
			// 
			this.menuItem_WebBrowser_Delete.Name = "menuItem_WebBrowser_Delete";
			resources.ApplyResources(this.menuItem_WebBrowser_Delete, "menuItem_WebBrowser_Delete");
			this.menuItem_WebBrowser_Delete.Click += new System.EventHandler(this.menuItem_WebBrowser_Delete_Click);
			// 
			// labelTyping
			// 
			resources.ApplyResources(this.labelTyping, "labelTyping");
			this.labelTyping.Name = "labelTyping";
			// 
			// ControlChat
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "ControlChat";
			resources.ApplyResources(this, "$this");
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ControlChat_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlChat_DragEnter);
			this.menuStripWebBrowser.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#region FileTransfers

		private void UpdateFileTransfers()
		{
			foreach (IMFileTransfer fileTransfer in listFileTransfersToBeAdded)
			{
				AddFileTransfer(fileTransfer);

				if (fileTransfer.State == IMFileTransfer.FileTransferState.Completed)
				{
					HandleCompletedFileTransfer(fileTransfer);
				}
			}
		}
		private string getFileTransferHtml(IMFileTransfer transfer)
		{
			string result = string.Empty;;
			string sender = string.Empty;
			string displayName = string.Empty;

			string name = transfer.Direction != FileTransferDirection.Incoming ?
				string.IsNullOrEmpty(chatProperties?.IMAccount.IMConfiguration.Credentials.Username) ? MailClient.Resources.UI.Forms.You : chatProperties.IMAccount.IMConfiguration.Credentials.Username
				: Channel?.Caption ?? "?";

			DateTime now = DateTime.UtcNow;
			string dateString = DateTimeUtils.ToUIString(now.ToLocalTime());

			if (isFirstMessage || (transfer.Direction == FileTransferDirection.Incoming && currentMessageDirection.HasFlag(IMFlags.Outbound) || transfer.Direction == FileTransferDirection.Outgoing && currentMessageDirection.HasFlag(IMFlags.Inbound)))
			{
				string imgUrlMe = ImageProtocol.GetImageUrl("avatar_chatavatarme", new Size(AVATAR_SIZE, AVATAR_SIZE), false);
				string imgUrlOther = ImageProtocol.GetImageUrl("avatar_chatavatarother", new Size(AVATAR_SIZE, AVATAR_SIZE), false);
				if (chatProperties?.IMAccount.SupportsChannels() == true)
				{
					sender = transfer.Direction == FileTransferDirection.Incoming ? $"<img src=\"{imgUrlOther}\" class=\"avatar\">" : $"<img src=\"{imgUrlMe}\" class=\"avatar\">";
				}
				else
				{
					sender = transfer.Direction == FileTransferDirection.Incoming ? $"<img src=\"{imgUrlOther}\" class=\"avatar\">" : $"<img src=\"{imgUrlMe}\" class=\"avatar\">";
				}
				displayName = $"<h1>{HtmlConversion.HtmlConversion.HtmlEscape(name)}</h1>";
			}

			if (isFirstMessage)
				isFirstMessage = false;

			Image icon = IconReader.GetFileIcon(transfer.FileName, IconReader.IconSize.Small, false);
			string commandState = transfer.State == IMFileTransfer.FileTransferState.Preparing || transfer.State == IMFileTransfer.FileTransferState.Performing ? @"class=""filetransfer-command""" : @"class=""hidden""";
			string openState_1 = transfer.State == IMFileTransfer.FileTransferState.Completed && transfer.Direction == FileTransferDirection.Incoming ? string.Empty : @"class=""hidden""";

			StringBuilder stringBuilder1 = StringBuilderCache.Acquire(16);
			stringBuilder1.Append($"<div id=\"container-{transfer.Id}\" class=\"container\">" +
									$"<div id=\"name-{transfer.Id}\" class=\"filetransfer-name\">" +
									$"<span class=\"filetransfer-filetypeicon hyperlink-preview\">");
			TextHelpers.AppendDataURIImage(stringBuilder1, icon, System.Drawing.Imaging.ImageFormat.Png);
			stringBuilder1.Append($"</span>{HtmlConversion.HtmlConversion.HtmlEscape(transfer.Name)} {HtmlConversion.HtmlConversion.HtmlEscape(transfer.Description)}" +
								$"</div>" +
								$"<div class='progress_line'>" +
									$"<progress id=\"progress-{transfer.Id}\" max=\"{transfer.Size}\" value=\"{transfer.BytesReceived}\" ></progress>" +
									$"<span>" +
										$"<a id=\"cancel-{transfer.Id}\" href=\"cancelfiletransfer://{transfer.Id}\" {commandState}>{Controls_base.Cancel.Replace("&", string.Empty)}</a>" +
										$"<a id=\"open-{transfer.Id}\" href=\"openfiletransfer://{transfer.Id}\" {openState_1}>{Controls_base.Open.Replace("&", string.Empty)}</a>" +
									$"</span>" +
								$"</div>" +
								$"<div id=\"status-{transfer.Id}\" class=\"filetransfer-state\">{HtmlConversion.HtmlConversion.HtmlEscape(GetTransferStatusText(transfer))}</div>" +
							$"</div>");

			string text = StringBuilderCache.GetStringAndRelease(stringBuilder1);

			IMFlags direction = transfer.Direction == FileTransferDirection.Incoming ? IMFlags.Inbound : IMFlags.Outbound;
			result += GetBaseMessageHtml(transfer.Id, $"ver_{DateTime.UtcNow.ToBinary().ToString()}", sender, now, displayName, string.Empty,
						text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, true, 0, direction, MailClient.Accounts.MessageType.Normal, false);

			currentMessageDirection = direction;
			currentMessageDateTimeString = dateString;

			return result;
		}
		private void FileTransferManager_TransferError(object sender, FileTransferEventArgs e)
		{
			if (IsTransferInChannel(e.FileTransfer))
			{
				if (loadingFinished)
				{
					string id = JsUtils.JavaScriptStringEncodeNoXmlEmbed(e.FileTransfer.Id);
					string state = JsUtils.JavaScriptStringEncodeNoXmlEmbed(GetTransferStatusText(e.FileTransfer));

					string script = $@"
						try {{
							document.getElementById('cancel-{id}').className='hidden';
							document.getElementById('open-{id}').className='hidden';
							document.getElementById('progress-{id}').className='hidden';
							document.getElementById('status-{id}').innerHTML='{state}';
						}} catch(e) {{ }}
					";

					webBrowser.ExecuteJavaScript(script);
				}
				else
				{
					if (!listFileTransfersToBeAdded.Contains(e.FileTransfer))
					{
						listFileTransfersToBeAdded.Add(e.FileTransfer);
					}
				}
			}
		}
		private void FileTransferManager_TransferCanceled(object sender, FileTransferEventArgs e)
		{
			CancellFileTransfer(e);
		}
		private void FileTransferManager_TransferDeclined(object sender, FileTransferEventArgs e)
		{
			CancellFileTransfer(e);
		}
		private void FileTransferManager_TransferCompleted(object sender, FileTransferEventArgs e)
		{
			if (IsTransferInChannel(e.FileTransfer))
			{
				if (loadingFinished)
				{
					HandleCompletedFileTransfer(e.FileTransfer);
				}
				else
				{
					if (!listFileTransfersToBeAdded.Contains(e.FileTransfer))
					{
						listFileTransfersToBeAdded.Add(e.FileTransfer);
					}
				}
			}
		}
		private void FileTransferManager_TransferProgressChanged(object sender, FileTransferProgressEventArgs e)
		{
			if (IsTransferInChannel(e.FileTransfer))
			{
				if (loadingFinished)
				{
					if (e.FileTransfer.State == IMFileTransfer.FileTransferState.Completed)
					{
						return;
					}
					string id = JsUtils.JavaScriptStringEncodeNoXmlEmbed(e.FileTransfer.Id);
					webBrowser.EvaluateJavaScript("hasFileTransfer('" + id + "')", (result) =>
					{
						if (Convert.ToBoolean(result))
						{
							webBrowser.ExecuteJavaScript($"document.getElementById('progress-{id}').setAttribute('value', {e.FileTransfer.BytesReceived});" +
								$"document.getElementById('status-{id}').innerHTML='{JsUtils.JavaScriptStringEncodeNoXmlEmbed(GetTransferStatusText(e.FileTransfer))}';");
						}
					});
				}
				else
				{
					if (!listFileTransfersToBeAdded.Contains(e.FileTransfer))
					{
						listFileTransfersToBeAdded.Add(e.FileTransfer);
					}
				}
			}
		}
		private void FileTransferManager_TransferAdded(object sender, FileTransferEventArgs e)
		{
			if (IsTransferInChannel(e.FileTransfer))
			{
				if (loadingFinished)
				{
					AddFileTransfer(e.FileTransfer);
				}
				else
				{
					listFileTransfersToBeAdded.Add(e.FileTransfer);
				}
			}
		}
		private void CancellFileTransfer(FileTransferEventArgs e)
		{
			if (IsTransferInChannel(e.FileTransfer))
			{
				if (loadingFinished)
				{

					var script = string.Format("document.getElementById('cancel-{0}').className='hidden';" +
						"document.getElementById('open-{0}').className='hidden';" +
						"document.getElementById('progress-{0}').className='inactive';" +
						"document.getElementById('status-{0}').innerHTML='{1}';", JsUtils.JavaScriptStringEncodeNoXmlEmbed(e.FileTransfer.Id),
						JsUtils.JavaScriptStringEncodeNoXmlEmbed(GetTransferStatusText(e.FileTransfer)));
					webBrowser.ExecuteJavaScript(script);
				}
				else
				{
					if (!listFileTransfersToBeAdded.Contains(e.FileTransfer))
					{
						listFileTransfersToBeAdded.Add(e.FileTransfer);
					}
				}
			}
		}
		private bool IsTransferInChannel(IMFileTransfer fileTransfer)
		{
			return fileTransfer.To == ContactIM?.Uin &&
					((Thread.IsNullOrEmpty() && fileTransfer.Thread.IsNullOrEmpty()) || Thread == fileTransfer.Thread);
		}
		private void AddFileTransfer(IMFileTransfer fileTransfer)
		{
			AddMessageHtml(getFileTransferHtml(fileTransfer),false,false,false);
			UpdateDatesAndAvatars();
		}	
		private void HandleCompletedFileTransfer(IMFileTransfer fileTransfer)
		{
			bool isImagePreview = false;

			if (fileTransfer.Direction == FileTransferDirection.Incoming)
			{
				string fileExtension = string.Empty;
				try
				{
					fileExtension = Path.GetExtension(fileTransfer.FileName).ToLower();
				}
				catch (ArgumentException){ }

				if (BaseUtils.IsImage(fileExtension))
				{
					try
					{
						var imageToDisplay = Image.FromFile(fileTransfer.FileName);

						string id = JsUtils.JavaScriptStringEncodeNoXmlEmbed(fileTransfer.Id);

						var hasFileTransferScript = $"var el = document.getElementById('msg_{id}');if (el) el.remove();";

						webBrowser.ExecuteJavaScript(hasFileTransferScript);
						isImagePreview = true;
					}
					catch
					{
					}
				}
			}

			if (!isImagePreview)
			{
				string id = JsUtils.JavaScriptStringEncodeNoXmlEmbed(fileTransfer.Id);

				if (fileTransfer.Direction == FileTransferDirection.Outgoing && Account?.SupportsChannels() == true)
				{
					var removeProgressScript = $"var el = document.getElementById('msg_{id}');if (el) el.remove();";
					webBrowser.ExecuteJavaScript(removeProgressScript);
					return;
				}

				var script = string.Format("document.getElementById('cancel-{0}').className='hidden';" +
				(fileTransfer.Direction == FileTransferDirection.Incoming || fileTransfer.Account is JabberAccount ? "document.getElementById('open-{0}').className='filetransfer-command';" : string.Empty) +
					"document.getElementById('status-{0}').innerHTML='{1}';", id, JsUtils.JavaScriptStringEncodeNoXmlEmbed(GetTransferStatusText(fileTransfer)));
				webBrowser.ExecuteJavaScript(script);
				webBrowser.ExecuteJavaScript($@"document.getElementById('progress-{id}').setAttribute('value', {fileTransfer.Size})");
			}
		}
		private string GetTransferStatusText(IMFileTransfer fileTransfer)
		{
			string status = string.Empty;

			switch (fileTransfer.State)
			{
				case IMFileTransfer.FileTransferState.Performing:
					status = string.Format(Controls_base.PercentCompleted, fileTransfer.PercentCompleted);
					break;
				case IMFileTransfer.FileTransferState.Preparing:
					status = Controls_base.Preparing;
					break;
				case IMFileTransfer.FileTransferState.Canceled:
					status = Controls_base.TransferCanceled;
					break;
				case IMFileTransfer.FileTransferState.Completed:
					status = Controls_base.TransferCompleted;
					break;
				case IMFileTransfer.FileTransferState.Declined:
					status = Controls_base.TransferDeclined;
					break;
				case IMFileTransfer.FileTransferState.CouldNotConnect:
					status = Controls_base.TransferCouldNotConnect;
					break;
				case IMFileTransfer.FileTransferState.GeneralError:
					status = Controls_base.TransferErrorOccurred;
					break;
			}

			return status;
		}
		private string EncodedImageUriToUrl(Uri uri)
		{
			return Uri.UnescapeDataString(uri.Query.Substring(5)/*remove ?url=*/);
		}
		#endregion
	}
}
